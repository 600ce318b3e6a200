/*
 * Adapts an XML condition for buying a fish species, with no count, passing selectors whose lookup
 * resolves the linked species by id through the shared fish species manager.
 */
namespace ZennoNix.Catalog
{
    public class BuyFishSpeciesQC: BaseQCWithCustomObject<
        ZennoNix.Catalog.XMLModel.BuyFishSpeciesQC,
        FishSpecies>
    {
        public BuyFishSpeciesQC(ZennoNix.Catalog.XMLModel.BuyFishSpeciesQC xmlModel)
            : base(
                xmlModel,
                qc => qc.CompleteForMoneySpecified ? qc.CompleteForMoney : (int?)null,
                qc => qc.Description,
                qc => qc.id,
                qc => qc.FishSpeciesLink == null,
                qc => CatalogManager.Shared.FishSpeciesManager.GetFishSpecies(qc.FishSpeciesLink.id)
        )
        {
        }
    }
}
