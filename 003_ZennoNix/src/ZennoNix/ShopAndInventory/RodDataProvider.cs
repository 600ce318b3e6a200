/*
 * Supplies a cell with a rod's title, a power-and-length line, an action description line, its
 * cost, unlock conditions and catalog image. It has no details, texture, roe icon or broken state.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using iGUI;
using ZennoNix.Catalog.XMLModel;
using ZennoNix.Catalog;

namespace ZennoNix.ShopAndInventory
{
	public class RodDataProvider : IItemCellDataProvider
	{
		private Rod m_rod;
		public RodDataProvider(Rod rod)
		{
			m_rod = rod;
		}

		public string GetName()
		{
			return m_rod.XmlModel.Title;
		}
		
		public ItemParameterGUI[] GetParams()
		{
			List<ItemParameterGUI> paramsList = new List<ItemParameterGUI>();
			// Power and Length are passed in that order, so the translated text must expect power
			// first.
			paramsList.Add(new ItemParameterGUI(Localization.Translate("IDS_ITEM_DESC_ROD", m_rod.XmlModel.Power, m_rod.XmlModel.Length)));
			// Action is matched against the thresholds 1.0, 1.5 and 2.0, paired with four keys.
			// The helper returns a key, which is translated on the next line.
			string action = ShopAndInventoryHelper.GetValueDescriptionFromRange(m_rod.XmlModel.Action,
				new float[] { 1.0f, 1.5f, 2.0f },
				new string[] { "IDS_ITEM_DESC_ROD_ACTION_1", "IDS_ITEM_DESC_ROD_ACTION_2", "IDS_ITEM_DESC_ROD_ACTION_3", "IDS_ITEM_DESC_ROD_ACTION_4" });
			paramsList.Add(new ItemParameterGUI(Localization.Translate(action)));
			
			return paramsList.ToArray();
		}

		public ItemParameterGUI[] GetDetails()
		{
			return null;
		}
		
		public void GetCost(out int amount, out Currency currency)
		{
			ShopAndInventoryHelper.ExtractCost(m_rod.XmlModel.Cost, out amount, out currency);
		}
		
		public UnlockConditionVariants GetUnlockConditions()
		{
			return m_rod.UnlockConditionVariants;
		}
		
		public Asset GetImageAsset()
		{
			return m_rod.XmlModel.Image;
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
