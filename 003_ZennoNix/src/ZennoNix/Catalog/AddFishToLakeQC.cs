/*
 * Wraps the XML model of a condition for adding fish to a lake. The constructor resolves the
 * optional lake and species links once, through the shared catalog managers, and ToString shows
 * each unset side as a wildcard.
 */
namespace ZennoNix.Catalog
{
    public class AddFishToLakeQC: BaseQCWithoutParams<ZennoNix.Catalog.XMLModel.AddFishToLakeQC>
    {
        public AddFishToLakeQC(ZennoNix.Catalog.XMLModel.AddFishToLakeQC xmlModel)
            : base(
                xmlModel,
                qc => qc.CompleteForMoneySpecified ? qc.CompleteForMoney : (int?)null,
                qc => qc.Description,
                qc => qc.id
        )
        {
            if(xmlModel.FishSpeciesLink != null)
            {
                FishSpecies = CatalogManager.Shared.FishSpeciesManager.GetFishSpecies(xmlModel.FishSpeciesLink.id);
            }
            if(xmlModel.LakeLink != null)
            {
                Lake = CatalogManager.Shared.PlayerSiteManager.GetLake(xmlModel.LakeLink.id);
            }
        }

        public Lake Lake
        {
            get;
            private set;
        }

        public FishSpecies FishSpecies
        {
            get;
            private set;
        }

        public override string ToString()
        {
            // With no lake link and a species named Trout, this yields the base text followed by
            // ": Any Lake/Trout".
            return base.ToString() + ": " + (Lake != null ? Lake.XmlModel.Name : "Any Lake") + "/" + (FishSpecies != null ? FishSpecies.XmlModel.Name : "Any FishSpecies");
        }
    }
}
