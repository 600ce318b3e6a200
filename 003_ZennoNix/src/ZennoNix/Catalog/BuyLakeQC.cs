/*
 * Wraps the XML model for buying a lake, passing the base lambdas that read its money cost,
 * description, id and linked lake.
 */
using ZennoNix.Catalog;
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class BuyLakeQC : BaseQCWithCustomObject<ZennoNix.Catalog.XMLModel.BuyLakeQC, Lake>
    {
        /// <summary>
        /// The money cost is null unless CompleteForMoneySpecified is set, and the lake is fetched
        /// by LakeLink.id.
        /// </summary>
        public BuyLakeQC(ZennoNix.Catalog.XMLModel.BuyLakeQC xmlModel) : base(xmlModel, qc => qc.CompleteForMoneySpecified ? qc.CompleteForMoney : (int?)null, qc => qc.Description, qc => qc.id, qc => qc.LakeLink == null, qc => CatalogManager.Shared.PlayerSiteManager.GetLake(qc.LakeLink.id))
        { }
    }
}
