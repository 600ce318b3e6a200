/*
 * Shop cell in which the resource pack is its own data provider and buys itself, then the buy
 * sound plays.
 */
namespace ZennoNix.ShopAndInventory
{
	public class ResourcePackShopCellController : ShopItemCellController<ResourcePack>
	{
		public ResourcePackShopCellController(ResourcePack resourcePack)
			: base(resourcePack, resourcePack)
		{
		}
		
		protected override void Buy()
		{
			m_itemData.Buy();
			AudioManager.GetInstance().PlaySound(AudioManager.Effects.ButtonBuy);
		}
	}
}
