/*
 * Passes the base class selectors for the price (null when CompleteForMoney is not specified), the
 * description, the id and the required count.
 */
using System;
using XMLModel = ZennoNix.Catalog.XMLModel;


namespace ZennoNix.Catalog
{
    public class ClearingFindingsQC : BaseQCWithNumber<XMLModel.ClearingFindingsQC>
    {
        public ClearingFindingsQC(XMLModel.ClearingFindingsQC xmlModel) : base(xmlModel,
            qc => qc.CompleteForMoneySpecified ? (int?)qc.CompleteForMoney : null, qc => qc.Description, qc => qc.id, qc => qc.Count)
        {
        }
    }
}
