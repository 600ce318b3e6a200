/*
 * Builds a condition from its XML model: the base class gets selectors for money, description and
 * id. The constructor then looks up the lake and fish species through the shared catalog managers.
 */
namespace ZennoNix.Catalog {

public class RemoveFishFromLakeQC : BaseQCWithoutParams<Catalog.XMLModel.RemoveFishFromLakeQC> {

  public Lake Lake { get; private set; }

  public FishSpecies FishSpecies { get; private set; }

  public RemoveFishFromLakeQC (Catalog.XMLModel.RemoveFishFromLakeQC xmlModel) :
    base (xmlModel,
        qc => qc.CompleteForMoneySpecified ? (int?)qc.CompleteForMoney : null,
    qc => qc.Description,
        qc => qc.id) {

    // Each link is optional; if it is absent, its property stays null, and ToString reads null as
    // "any".
    if (xmlModel.FishSpeciesLink != null) {
      FishSpecies = CatalogManager.Shared.FishSpeciesManager.GetFishSpecies (xmlModel.FishSpeciesLink.id);
    }
    if (xmlModel.LakeLink != null) {
      Lake = CatalogManager.Shared.PlayerSiteManager.GetLake (xmlModel.LakeLink.id);
    }

  }

  public override string ToString () {
    // With no lake link and species X, this gives "RemoveFishFromLakeQC: Any Lake/X".
    return GetType ().Name + ": " + (Lake != null ? Lake.XmlModel.Name : "Any Lake") + "/" + (FishSpecies != null ? FishSpecies.XmlModel.Name : "Any FishSpecies");
  }
}

}
