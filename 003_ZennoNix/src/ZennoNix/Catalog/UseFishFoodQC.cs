/*
 * Supplies the base class with money, description and id selectors, a missing-link test, and a
 * fish food lookup by link id through the inventory manager, with Count as the number.
 */
namespace ZennoNix.Catalog {

public class UseFishFoodQC : BaseQCWithCustomObjectAndNumber<Catalog.XMLModel.UseFishFoodQC, FishFood> {

  public UseFishFoodQC (Catalog.XMLModel.UseFishFoodQC xmlModel) :
    base (xmlModel,
        qc => qc.CompleteForMoneySpecified ? (int?)qc.CompleteForMoney : null,
    qc => qc.Description,
        qc => qc.id,
        qc => qc.FishFoodLink == null,
        qc => CatalogManager.Shared.InventoryManager.GetFishFood (qc.FishFoodLink.id),
    qc => qc.Count) {
  }
}

}
