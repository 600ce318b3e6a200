/*
 * Shop pack that always grants Experience; the ResourcePack base class stores the amount and
 * price, and this class adds only the title, the icon and the purchase call.
 */
using UnityEngine;



using iGUI;



using ZennoNix.UserProfile;

namespace ZennoNix.ShopAndInventory
{
	public class ExperiencePack : ResourcePack
	{
		public ExperiencePack(int amount, int price, Currency priceCurrency) : base(amount, Currency.Experience, price, priceCurrency)
		{
		}
		
		public override string GetName()
		{
			return Localization.Translate("IDS_ITEM_TITLE_EXPERIENCE_PACK");
		}
		
		public override Texture2D GetImageTexture()
		{
			return CurrencyIconResourceLoader.GetTextureForCurrency(Currency.Experience, CurrencyResourceSize.Medium);
		}
		
		public override void Buy()
		{
			// Hands the stored amount, price and price currency to the profile's resource manager,
			// which carries out the purchase.
			GameObjectGameSingleton<UserProfileManager>.GetInstance().Resource.BuyExperience(Amount, Price, PriceCurrency);
		}
	}
}
