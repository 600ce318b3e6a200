/*
 * Adapts a stack of fish of one species (UPLargeStockOfFishes) for an inventory cell. Unlike a
 * single fish, the stack is countable and can be sold in part: the requested count goes to the
 * profile inventory, which prices it. The title is a translated template that takes the species
 * name. The cell shows no parameter rows.
 */
using UnityEngine;


using System;
using iGUI;


using ZennoNix.UserProfile;
using ZennoNix.Catalog;
using XMLModel = ZennoNix.Catalog.XMLModel;

namespace ZennoNix.ShopAndInventory
{
	public class FishStockInventoryItem : IItemCellDataProvider, ICustomInventoryItem
	{
		private UPLargeStockOfFishes m_fishStock = null;
		
		public FishStockInventoryItem(UPLargeStockOfFishes fishStock)
		{
			m_fishStock = fishStock;
		}

		public UPLargeStockOfFishes FishStock
		{
			get {return m_fishStock;}
		}

		public bool IsCountable()
		{
			return true;
		}
		
		public int GetCount()
		{
			// The count is read live from the stock, so it follows later changes to the stack.
			return m_fishStock.Count;
		}
		
		public bool IsSellable()
		{
			return true;
		}
		
		public void GetSellPrice(int count, out int amount, out Currency currency)
		{
			// Passes the chosen count so that only part of the stack can be priced, for example 3
			// out of 10.
			GameObjectGameSingleton<UserProfileManager>.GetInstance().Inventory.GetSellPrice(m_fishStock, count, out amount, out currency);
		}
			
		public bool IsUsable()
		{
			return false;
		}
		
		public bool CanUse()
		{
			return false;
		}

		public string GetName()
		{
			// The species name is passed as a format argument to the translated fish-stock title.
			return Localization.Translate("IDS_ITEM_TITLE_FISH_STOCK", m_fishStock.Species.XmlModel.Name);
		}
		
		public ItemParameterGUI[] GetParams()
		{
			return null;
		}

        public ItemParameterGUI[] GetDetails()
		{
			return null;
		}

		public void GetCost(out int amount, out Currency currency)
		{
			// Stocks have no purchase price, so this call throws.
			throw new System.NotSupportedException();
		}

		public UnlockConditionVariants GetUnlockConditions()
		{
			return m_fishStock.Species.UnlockConditionVariants;
		}

		public XMLModel.Asset GetImageAsset()
		{
			return m_fishStock.Species.XmlModel.Image;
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
