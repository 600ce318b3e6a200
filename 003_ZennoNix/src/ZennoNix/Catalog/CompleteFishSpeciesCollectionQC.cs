/*
 * Hands the base class the price selector (null unless specified), the description and id, a test
 * for a missing collection link, the FishSpeciesCollection lookup by that link's id, and the
 * count.
 */
using System;
using XMLModel = ZennoNix.Catalog.XMLModel;


namespace ZennoNix.Catalog
{
    public class CompleteFishSpeciesCollectionQC : BaseQCWithCustomObjectAndNumber<XMLModel.CompleteFishSpeciesCollectionQC, FishSpeciesCollection>
    {
        public CompleteFishSpeciesCollectionQC(XMLModel.CompleteFishSpeciesCollectionQC xmlModel) : base(xmlModel,
            qc => qc.CompleteForMoneySpecified ? (int?)qc.CompleteForMoney : null, qc => qc.Description, qc => qc.id,
            qc => qc.FishSpeciesCollectionLink == null, qc => CatalogManager.Shared.FishSpeciesCollectionManager.GetFishSpeciesCollection(qc.FishSpeciesCollectionLink.id),
            qc => qc.Count)
        {
        }
    }
}
