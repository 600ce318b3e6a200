/*
 * Shop cell for support items that buys the item into the inventory and plays the buy sound. It
 * locks the cell with the property-item lock reasons from the shared helper.
 */
using ZennoNix.Catalog;
using iGUI;

namespace ZennoNix.ShopAndInventory
{
	public class SupportShopCellController : ShopItemCellController<Support>
	{
		public SupportShopCellController(Support support)
			:base(support, new SupportDataProvider(support))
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
