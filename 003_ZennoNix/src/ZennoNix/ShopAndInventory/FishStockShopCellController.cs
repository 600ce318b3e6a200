/*
 * Shop cell for fish species that buys the species into the inventory and then plays the buy
 * sound.
 */
using UnityEngine;
using ZennoNix.Catalog;

namespace ZennoNix.ShopAndInventory
{
	public class FishStockShopCellController : ShopItemCellController<FishSpecies>
	{
		public FishStockShopCellController(FishSpecies fishSpecies)
			: base(fishSpecies, new FishStockDataProvider(fishSpecies))
		{
		}
		
		protected override void Buy()
		{
			UserProfileManager.GetInstance().Inventory.BuyItem(m_itemData);
			AudioManager.GetInstance().PlaySound(AudioManager.Effects.ButtonBuy);
		}
	}
}
