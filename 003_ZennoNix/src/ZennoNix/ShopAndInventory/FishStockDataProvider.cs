/*
 * Supplies a shop cell for buying fish stock: the species name, cost, unlock conditions and image.
 */
using UnityEngine;
using iGUI;
using ZennoNix.Catalog.XMLModel;
using FishSpecies = ZennoNix.Catalog.FishSpecies;
using ZennoNix.Catalog;

namespace ZennoNix.ShopAndInventory
{
	public class FishStockDataProvider : IItemCellDataProvider
	{
		private FishSpecies m_fish;
		
		public FishStockDataProvider(FishSpecies fish)
		{
			m_fish = fish;
		}
		
		public string GetName()
		{
			// Species carry Name rather than Title, as buildings do.
			return m_fish.XmlModel.Name;
		}

		public ItemParameterGUI[] GetParams()
		{
			// Null parameters, as for fish food.
			return null;
		}
		
		public ItemParameterGUI[] GetDetails()
		{
			return null;
		}
		
		public void GetCost(out int amount, out Currency currency)
		{
			// The price is the species' buying price, not a plain Cost field as on other items.
			ShopAndInventoryHelper.ExtractCost(m_fish.XmlModel.BuyingPrice.Cost, out amount, out currency);
		}
		
		public UnlockConditionVariants GetUnlockConditions()
		{
			return m_fish.UnlockConditionVariants;
		}
		
		public Asset GetImageAsset()
		{
			return m_fish.XmlModel.Image;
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
