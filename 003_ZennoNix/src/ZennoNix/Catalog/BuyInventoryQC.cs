/*
 * Adapts an XML condition for buying some number of one inventory item, resolving the item through
 * the shared inventory manager by the link's id and flagging a missing link separately.
 */
using System;
using System.Linq;

namespace ZennoNix.Catalog
{
    public class BuyInventoryQC: BaseQCWithCustomObjectAndNumber<
        ZennoNix.Catalog.XMLModel.BuyInventoryQC,
        BaseInventoryItem>
    {
        public BuyInventoryQC(ZennoNix.Catalog.XMLModel.BuyInventoryQC xmlModel)
            : base(
                xmlModel,
                qc => qc.CompleteForMoneySpecified ? qc.CompleteForMoney : (int?)null,
                qc => qc.Description,
                qc => qc.id,
                qc => qc.InventoryItemLink == null,
                qc => CatalogManager.Shared.InventoryManager.GetItem(qc.InventoryItemLink.id),
                qc => qc.Count
        )
        {
        }
    }
}
