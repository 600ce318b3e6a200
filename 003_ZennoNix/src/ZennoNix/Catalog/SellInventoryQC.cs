/*
 * Passes the base class selectors for money, description, id, and a test for a missing inventory
 * link.
 */
namespace ZennoNix.Catalog {

/// <summary>
/// The item is found by the link's id through the inventory manager, and the Count field is the
/// number.
/// </summary>
public class SellInventoryQC : BaseQCWithCustomObjectAndNumber<Catalog.XMLModel.SellInventoryQC, BaseInventoryItem> {

  public SellInventoryQC (Catalog.XMLModel.SellInventoryQC xmlModel) :
    base (xmlModel,
        qc => qc.CompleteForMoneySpecified ? (int?)qc.CompleteForMoney : null,
    qc => qc.Description,
        qc => qc.id,
        qc => qc.InventoryItemLink == null,
        qc => CatalogManager.Shared.InventoryManager.GetItem (qc.InventoryItemLink.id),
    qc => qc.Count) {

  }
}

}
