/*
 * Shop pack that always grants Money; the ResourcePack base class stores the amount and price, and
 * this class adds only the title, the icon and the purchase call.
 */
using UnityEngine;



using iGUI;



using ZennoNix.UserProfile;

namespace ZennoNix.ShopAndInventory
{
	public class MoneyPack : ResourcePack
	{
		public MoneyPack(int amount, int price, Currency priceCurrency) : base(amount, Currency.Money, price, priceCurrency)
		{
		}
		
		public override string GetName()
		{
			return Localization.Translate("IDS_ITEM_TITLE_MONEY_PACK");
		}
		
		public override Texture2D GetImageTexture()
		{
			return CurrencyIconResourceLoader.GetTextureForCurrency(Currency.Money, CurrencyResourceSize.Medium);
		}
		
		public override void Buy()
		{
			// Hands the stored amount, price and price currency to the profile's resource manager,
			// which carries out the purchase.
			GameObjectGameSingleton<UserProfileManager>.GetInstance().Resource.BuyMoney(Amount, Price, PriceCurrency);
		}
	}
}
