/*
 * Supplies a cell with fish food's title, cost, unlock conditions and catalog image only.
 */
using UnityEngine;
using iGUI;
using ZennoNix.Catalog.XMLModel;
using ZennoNix.Catalog;

namespace ZennoNix.ShopAndInventory
{
	public class FishFoodDataProvider : IItemCellDataProvider
	{
		private FishFood m_fishFood;

		public FishFoodDataProvider(FishFood fishFood)
		{
			m_fishFood = fishFood;
		}
		
		public string GetName()
		{
			return m_fishFood.XmlModel.Title;
		}
		
		public ItemParameterGUI[] GetParams()
		{
			// Returns null rather than an empty array, so the cell's SetItemParams receives null
			// for this item, unlike the providers that build a list.
			return null;	
		}

		public ItemParameterGUI[] GetDetails()
		{
			return null;
		}
		
		public void GetCost(out int amount, out Currency currency)
		{
			ShopAndInventoryHelper.ExtractCost(m_fishFood.XmlModel.Cost, out amount, out currency);
		}
		
		public UnlockConditionVariants GetUnlockConditions()
		{
			return m_fishFood.UnlockConditionVariants;
		}
		
		public Asset GetImageAsset()
		{
			return m_fishFood.XmlModel.Image;
		}
		
		public Texture2D GetImageTexture()
		{
			// Used only if GetImageAsset returns null.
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
