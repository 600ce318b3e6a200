/*
 * Shop cell for rods that buys the rod into the inventory and then plays the buy sound.
 */
using UnityEngine;
using ZennoNix.Catalog;

namespace ZennoNix.ShopAndInventory
{
	public class RodShopCellController : ShopItemCellController<Rod>
	{
		public RodShopCellController(Rod rod)
			: base(rod, new RodDataProvider(rod))
		{
		}
		
		protected override void Buy()
		{
			UserProfileManager.GetInstance().Inventory.BuyItem(m_itemData);
			AudioManager.GetInstance().PlaySound(AudioManager.Effects.ButtonBuy);
		}
	}
}
