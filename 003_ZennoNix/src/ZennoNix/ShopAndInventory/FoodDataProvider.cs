/*
 * Supplies a cell with a food item's title, one energy-bonus line, its cost, unlock conditions and
 * catalog image. It has no details, texture, roe icon or broken state.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using iGUI;
using ZennoNix.Catalog.XMLModel;
using ZennoNix.Catalog;

namespace ZennoNix.ShopAndInventory
{
	public class FoodDataProvider : IItemCellDataProvider
	{
		Food m_food;
		public FoodDataProvider(Food food)
		{
			m_food = food;
		}
		
		public string GetName()
		{
			return m_food.XmlModel.Title;
		}
		
		public ItemParameterGUI[] GetParams()
		{
			List<ItemParameterGUI> paramsList = new List<ItemParameterGUI>();
			// EnergyBonus is formatted into the translated text, and the line is tagged with the
			// Energy currency rather than Stamina.
			paramsList.Add(new ItemParameterGUI(Localization.Translate("IDS_ITEM_DESC_FOOD", m_food.XmlModel.EnergyBonus), Currency.Energy));
			return paramsList.ToArray();
		}
		
		public ItemParameterGUI[] GetDetails()
		{
			// No details; null goes to the details sheet helper.
			return null;
		}
		
		public void GetCost(out int amount, out Currency currency)
		{
			ShopAndInventoryHelper.ExtractCost(m_food.XmlModel.Cost, out amount, out currency);
		}
		
		public UnlockConditionVariants GetUnlockConditions()
		{
			return m_food.UnlockConditionVariants;
		}
		
		public Asset GetImageAsset()
		{
			return m_food.XmlModel.Image;
		}
		
		public Texture2D GetImageTexture()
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
