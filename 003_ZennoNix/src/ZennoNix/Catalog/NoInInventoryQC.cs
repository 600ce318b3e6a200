/*
 * Wraps its XML model for the base class, which takes selectors for the optional reward money,
 * description, id, a missing-link test and an inventory item lookup by link id.
 */
namespace ZennoNix.Catalog {

public class NoInInventoryQC : BaseQCWithCustomObject<Catalog.XMLModel.NoInInventoryQC, BaseInventoryItem> {

  public NoInInventoryQC (Catalog.XMLModel.NoInInventoryQC xmlModel) :
    base (xmlModel,
        qc => qc.CompleteForMoneySpecified ? (int?)qc.CompleteForMoney : null,
    qc => qc.Description,
        qc => qc.id,
        qc => qc.InventoryItemLink == null,
        qc => CatalogManager.Shared.InventoryManager.GetItem (qc.InventoryItemLink.id)) {

  }
}

}
