/*
 * Supplies a cell with a lure's title, one fixed description line, fish details for the species it
 * affects, its cost, unlock conditions and catalog image.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using iGUI;
using ZennoNix.Catalog.XMLModel;
using ZennoNix.Catalog;

namespace ZennoNix.ShopAndInventory
{
	public class LureDataProvider : IItemCellDataProvider
	{
		private Lure m_lure;
		
		public LureDataProvider(Lure lure)
		{
			m_lure = lure;
		}
		
		public string GetName()
		{
			return m_lure.XmlModel.Title;
		}
		
		public ItemParameterGUI[] GetParams()
		{
			List<ItemParameterGUI> paramsList = new List<ItemParameterGUI>();
			// This is one fixed translated line with no arguments, so every lure shows the same
			// text.
			paramsList.Add(new ItemParameterGUI(Localization.Translate("IDS_ITEM_DESC_LURE")));
			return paramsList.ToArray();
		}

		public ItemParameterGUI[] GetDetails()
		{
			// Details list the fish species the lure affects, through the same helper that bait
			// uses.
			return ShopAndInventoryHelper.GetFishDetailsForBaitsOrLures(m_lure.AffectedFishSpecies);
		}
		
		public void GetCost(out int amount, out Currency currency)
		{
			ShopAndInventoryHelper.ExtractCost(m_lure.XmlModel.Cost, out amount, out currency);
		}
		
		public UnlockConditionVariants GetUnlockConditions()
		{
			return m_lure.UnlockConditionVariants;
		}
		
		public Asset GetImageAsset()
		{
			return m_lure.XmlModel.Image;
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
