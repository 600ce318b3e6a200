/*
 * Supplies the base class with selectors for the optional complete-for-money price, description,
 * id and count, and adds no state or behaviour of its own.
 */
using System;
using XMLModel = ZennoNix.Catalog.XMLModel;


namespace ZennoNix.Catalog
{
    public class CollectBaitsFromBuildingsQC : BaseQCWithNumber<XMLModel.CollectBaitsFromBuildingsQC>
    {
        public CollectBaitsFromBuildingsQC(XMLModel.CollectBaitsFromBuildingsQC xmlModel) : base(xmlModel,
            qc => qc.CompleteForMoneySpecified ? (int?)qc.CompleteForMoney : null, qc => qc.Description, qc => qc.id, qc => qc.Count)
        {
        }
    }
}
