/*
 * Gives the base class selectors for money, description and id, a missing-link test, and a lookup
 * of the fishing location by the link's id.
 */
namespace ZennoNix.Catalog {

public class TravelToLocationQC : BaseQCWithCustomObject<Catalog.XMLModel.TravelToLocationQC, FishingLocation> {

  public TravelToLocationQC (Catalog.XMLModel.TravelToLocationQC xmlModel) :
    base (xmlModel,
        qc => qc.CompleteForMoneySpecified ? (int?)qc.CompleteForMoney : null,
    qc => qc.Description,
        qc => qc.id,
        qc => qc.LocationLink == null,
        qc => CatalogManager.Shared.FishingLocationsManager.GetFishingLocation (qc.LocationLink.id)) {

  }
}

}
