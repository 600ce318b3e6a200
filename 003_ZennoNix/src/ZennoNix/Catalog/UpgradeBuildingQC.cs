/*
 * Passes the base class selectors for money, description and id, a missing-link test, a lookup of
 * the building by link id, and Count as the number.
 */
namespace ZennoNix.Catalog {

public class UpgradeBuildingQC : BaseQCWithCustomObjectAndNumber<Catalog.XMLModel.UpgradeBuildingQC, Building> {
  public UpgradeBuildingQC (Catalog.XMLModel.UpgradeBuildingQC xmlModel) :
    base (xmlModel,
        qc => qc.CompleteForMoneySpecified ? (int?)qc.CompleteForMoney : null,
    qc => qc.Description,
        qc => qc.id,
        qc => qc.BuildingLink == null,
        qc => CatalogManager.Shared.BuildingManager.GetBuilding (qc.BuildingLink.id),
    qc => qc.Count) {
  }
}

}
