/*
 * Supplies a shop or inventory cell with bait data: the title, an optional pack-size line, fish
 * details taken from the bait's species, the cost, the unlock conditions and the catalog image. It
 * never supplies a texture, a roe icon or a broken state.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using iGUI;
using ZennoNix.Catalog.XMLModel;
using ZennoNix.Catalog;

namespace ZennoNix.ShopAndInventory
{
	public class BaitsDataProvider : IItemCellDataProvider
	{
		private Baits m_baits;
		/// <summary>
		/// When false, GetParams returns an empty array instead of the pack-size line.
		/// </summary>
		private bool m_displayPackSize;
		
		public BaitsDataProvider(Baits baits, bool displayPackSize)
		{
			m_baits = baits;
			m_displayPackSize = displayPackSize;
		}
		
		public string GetName()
		{
			return m_baits.XmlModel.Title;
		}
		
		public ItemParameterGUI[] GetParams()
		{
			List<ItemParameterGUI> paramsList = new List<ItemParameterGUI>();
			if (m_displayPackSize)
				paramsList.Add(new ItemParameterGUI(Localization.Translate("IDS_ITEM_DESC_PACK_SIZE", m_baits.XmlModel.Number)));
			return paramsList.ToArray();	
		}
		
		public ItemParameterGUI[] GetDetails()
		{
			// Details come from the fish species this bait targets, through the same helper that
			// lures use.
			return ShopAndInventoryHelper.GetFishDetailsForBaitsOrLures(m_baits.FishSpecies);
		}
		
		public void GetCost(out int amount, out Currency currency)
		{
			ShopAndInventoryHelper.ExtractCost(m_baits.XmlModel.Cost, out amount, out currency);
		}
		
		public UnlockConditionVariants GetUnlockConditions()
		{
			return m_baits.UnlockConditionVariants;
		}
		
		public Asset GetImageAsset()
		{
			return m_baits.XmlModel.Image;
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
