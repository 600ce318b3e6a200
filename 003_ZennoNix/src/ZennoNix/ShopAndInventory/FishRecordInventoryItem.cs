/*
 * Adapts a per-species catch record (UPStatsFishSpecies) for an inventory cell. The name and image
 * come from the species' catalog data, and the only parameter is the heaviest weight recorded. A
 * record cannot be sold, used or bought, and it has no unlock conditions or extra markers.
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
	public class FishRecordInventoryItem : IItemCellDataProvider, ICustomInventoryItem
	{
		private UPStatsFishSpecies m_fishStats = null;
		
		public FishRecordInventoryItem(UPStatsFishSpecies fishStats)
		{
			m_fishStats = fishStats;
		}

		public UPStatsFishSpecies FishStats
		{
			get {return m_fishStats;}
		}

		public bool IsCountable()
		{
			return false;
		}
		
		public int GetCount()
		{
			// Records are not countable, so the count is reported as 0, unlike a single fish,
			// which reports 1.
			return 0;
		}
		
		public bool IsSellable()
		{
			return false;
		}
		
		/// <summary>
		/// The out parameters must be assigned even though records are not sellable, so they are
		/// set to zero Coins.
		/// </summary>
		public void GetSellPrice(int count, out int amount, out Currency currency)
		{
			amount = 0;
			currency = Currency.Coins;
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
			return m_fishStats.Species.XmlModel.Name;
		}
		
		public ItemParameterGUI[] GetParams()
		{
			List<ItemParameterGUI> parameterList = new List<ItemParameterGUI>();
			// Shows MaxWeight, the record's best weight, not the weight of any single fish.
			parameterList.Add(new ItemParameterGUI(iGUIZennoNixHelper.FormatWeightString(m_fishStats.MaxWeight)));
			return parameterList.ToArray();
		}

        public ItemParameterGUI[] GetDetails()
		{
			return null;
		}

		public void GetCost(out int amount, out Currency currency)
		{
			// Records have no purchase price, so this call throws.
			throw new System.NotSupportedException();
		}

		public UnlockConditionVariants GetUnlockConditions()
		{
			// Returns null, so no unlock conditions apply to a record, unlike a fish, which uses
			// its species' conditions.
			return null;
		}

		public XMLModel.Asset GetImageAsset()
		{
			return m_fishStats.Species.XmlModel.Image;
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
