/*
 * Adapts a single caught fish (UPFish) for an inventory cell. The species' catalog data gives the
 * name, image and unlock conditions, and the fish itself gives its weight and roe flag. Selling is
 * allowed and is priced by the profile inventory. Using the fish and asking its purchase cost are
 * not.
 */
using UnityEngine;

using System.Collections.Generic;

using System;
using iGUI;


using ZennoNix.UserProfile;
using ZennoNix.Catalog;
using XMLModel = ZennoNix.Catalog.XMLModel;

namespace ZennoNix.ShopAndInventory
{
	public class FishInventoryItem : IItemCellDataProvider, ICustomInventoryItem
	{
		private UPFish m_fish = null;
		
		public FishInventoryItem(UPFish fish)
		{
			m_fish = fish;
		}

		public UPFish Fish
		{
			get {return m_fish;}
		}

		/// <summary>
		/// Each fish is its own cell, so there is no stack count; GetCount is fixed at 1 to match.
		/// </summary>
		public bool IsCountable()
		{
			return false;
		}
		
		public int GetCount()
		{
			return 1;
		}
		
		public bool IsSellable()
		{
			return true;
		}
		
		public void GetSellPrice(int count, out int amount, out Currency currency)
		{
			// The count argument is ignored, because a single fish is priced as a whole by the
			// inventory.
			GameObjectGameSingleton<UserProfileManager>.GetInstance().Inventory.GetSellPrice(m_fish, out amount, out currency);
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
			return m_fish.Species.XmlModel.Name;
		}
		
		public ItemParameterGUI[] GetParams()
		{
			List<ItemParameterGUI> parameterList = new List<ItemParameterGUI>();
			// The only parameter shown is this fish's weight, formatted by the GUI helper.
			parameterList.Add(new ItemParameterGUI(iGUIZennoNixHelper.FormatWeightString(m_fish.Weight)));
			return parameterList.ToArray();
		}

        public ItemParameterGUI[] GetDetails()
		{
			return null;
		}

		public void GetCost(out int amount, out Currency currency)
		{
			// Inventory fish have no purchase price, so callers must not ask for one; the call
			// throws.
			throw new System.NotSupportedException();
		}

		public UnlockConditionVariants GetUnlockConditions()
		{
			return m_fish.Species.UnlockConditionVariants;
		}

		public XMLModel.Asset GetImageAsset()
		{
			return m_fish.Species.XmlModel.Image;
		}

		public Texture2D GetImageTexture()
		{
			return null;
		}

		public bool DisplayCaviar()
		{
			// The caviar marker is shown only when this fish carries roe.
			return m_fish.Roe;
		}
		
		public bool DisplayBroken()
		{
			return false;
		}
	}
}
