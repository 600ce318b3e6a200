/*
 * Shop cell for transport that buys the item into the inventory and plays the buy sound. It locks
 * the cell with the property-item lock reasons from the shared helper.
 */
using iGUI;
using ZennoNix.Catalog;

namespace ZennoNix.ShopAndInventory
{
	public class TransportShopCellController : ShopItemCellController<Transport>
	{
		public TransportShopCellController(Transport transport)
			: base(transport, new TransportDataProvider(transport))
		{
		}
		
		protected override void Buy()
		{
			UserProfileManager.GetInstance().Inventory.BuyItem(m_itemData);
			AudioManager.GetInstance().PlaySound(AudioManager.Effects.ButtonBuy);
		}
		
		protected override AdditionalLockReason[] GetAdditionalLockReasons()
		{
			return ShopAndInventoryHelper.GetAdditionalLocksForPropertyItem(m_itemData);
		}
	}
}
