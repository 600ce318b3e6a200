/*
 * Gives the same base wiring for loot collections: price (null unless specified), description, id,
 * a missing-link test, a LootsCollection lookup by LootCollectionLink id, and the count.
 */
using System;
using XmlModel = ZennoNix.Catalog.XMLModel;


namespace ZennoNix.Catalog
{
    public class CompleteLootsCollectionQC : BaseQCWithCustomObjectAndNumber<XmlModel.CompleteLootsCollectionQC, LootsCollection>
    {
        public CompleteLootsCollectionQC(XmlModel.CompleteLootsCollectionQC xmlModel) : base(xmlModel,
            qc => qc.CompleteForMoneySpecified ? (int?)qc.CompleteForMoney : null, qc => qc.Description, qc => qc.id,
            qc => qc.LootCollectionLink == null, qc => CatalogManager.Shared.LootsCollectionsManager.GetLootsCollection(qc.LootCollectionLink.id),
            qc => qc.Count)
        {
        }
    }
}
