/*
 * Gives the base class selectors for the optional price, the description, the id and the count
 * read from the XML model.
 */
using System;
using XMLModel = ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class EarnCoinsQC : BaseQCWithNumber<XMLModel.EarnCoinsQC>
    {
        public EarnCoinsQC(XMLModel.EarnCoinsQC xmlModel) : base(xmlModel,
            qc => qc.CompleteForMoneySpecified ? (int?)qc.CompleteForMoney : null, qc => qc.Description, qc => qc.id, qc => qc.Count)
        {
        }
    }
}
