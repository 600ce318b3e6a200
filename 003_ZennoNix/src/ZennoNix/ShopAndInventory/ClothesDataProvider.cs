/*
 * Supplies a cell with a clothing item's title, one stamina-bonus line, its cost, unlock
 * conditions and catalog image. It has no details, texture, roe icon or broken state.
 */
using System.Collections.Generic;
using System.Linq;
using iGUI;
using ZennoNix.Catalog.XMLModel;
using ZennoNix.Catalog;

namespace ZennoNix.ShopAndInventory
{
	public class ClothesDataProvider : IItemCellDataProvider
	{
		private Cloth m_clothes;

		public ClothesDataProvider(Cloth clothes)
		{
			m_clothes = clothes;
		}
		
		public string GetName()
		{
			return m_clothes.XmlModel.Title;
		}
		
		public ItemParameterGUI[] GetParams()
		{
			List<ItemParameterGUI> paramsList = new List<ItemParameterGUI>();
			// The single line formats MaximumStaminaBonus into the translated text and is tagged
			// with the Stamina currency.
			paramsList.Add(new ItemParameterGUI(Localization.Translate("IDS_ITEM_DESC_CLOTHES", m_clothes.XmlModel.MaximumStaminaBonus), Currency.Stamina));
			return paramsList.ToArray();
		}
		
		public ItemParameterGUI[] GetDetails()
		{
			return null;
		}
		
		public void GetCost(out int amount, out Currency currency)
		{
			ShopAndInventoryHelper.ExtractCost(m_clothes.XmlModel.Cost, out amount, out currency);
		}
		
		public UnlockConditionVariants GetUnlockConditions()
		{
			return m_clothes.UnlockConditionVariants;
		}
		
		public Asset GetImageAsset()
		{
			return m_clothes.XmlModel.Image;
		}
		
		public UnityEngine.Texture2D GetImageTexture()
		{
			// The base controller falls back to this texture only when GetImageAsset returns null.
			return null;
		}
		
		public bool DisplayCaviar()
		{
			return false;
		}
		
		public bool DisplayBroken()
		{
			return false;
		}
	}
}
