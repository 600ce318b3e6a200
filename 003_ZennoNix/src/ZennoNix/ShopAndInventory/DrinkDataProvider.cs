/*
 * Supplies a cell with a drink's title, one stamina-bonus line, its cost, unlock conditions and
 * catalog image. It has no details, texture, roe icon or broken state.
 */
using System.Collections.Generic;
using System.Linq;
using iGUI;
using ZennoNix.Catalog.XMLModel;
using ZennoNix.Catalog;

namespace ZennoNix.ShopAndInventory
{
	public class DrinkDataProvider : IItemCellDataProvider
	{
		private Drink m_drink;

		public DrinkDataProvider(Drink drink)
		{
			m_drink = drink;
		}
		
		public string GetName()
		{
			return m_drink.XmlModel.Title;
		}
		
		public ItemParameterGUI[] GetParams()
		{
			List<ItemParameterGUI> paramsList = new List<ItemParameterGUI>();
			// StaminaBonus is formatted into the translated text, and the line is tagged with the
			// Stamina currency.
			paramsList.Add(new ItemParameterGUI(Localization.Translate("IDS_ITEM_DESC_DRINK", m_drink.XmlModel.StaminaBonus), Currency.Stamina));
			return paramsList.ToArray();
		}
		
		public ItemParameterGUI[] GetDetails()
		{
			// Null details are handed unchanged to the details sheet helper when the cell is
			// clicked.
			return null;
		}
		
		public void GetCost(out int amount, out Currency currency)
		{
			ShopAndInventoryHelper.ExtractCost(m_drink.XmlModel.Cost, out amount, out currency);
		}
		
		public UnlockConditionVariants GetUnlockConditions()
		{
			return m_drink.UnlockConditionVariants;
		}
		
		public Asset GetImageAsset()
		{
			return m_drink.XmlModel.Image;
		}
		
		public UnityEngine.Texture2D GetImageTexture()
		{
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
