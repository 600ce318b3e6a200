/*
 * Adapts a looted item stack (UPLoot) for an inventory cell. The title and image come from the
 * loot's catalog entry, and the stack size comes from the loot itself. Loot is countable but
 * cannot be sold, used or bought, and it has no unlock conditions.
 */
using UnityEngine;


using System;
using iGUI;


using ZennoNix.UserProfile;
using ZennoNix.Catalog;
using XMLModel = ZennoNix.Catalog.XMLModel;

namespace ZennoNix.ShopAndInventory
{
	public class LootInventoryItem : IItemCellDataProvider, ICustomInventoryItem
	{
		private UPLoot m_loot = null;
		
		public LootInventoryItem(UPLoot loot)
		{
			m_loot = loot;
		}

		public bool IsCountable()
		{
			return true;
		}
		
		public int GetCount()
		{
			// Read from the loot each call, so the cell and the pack-size parameter always agree.
			return m_loot.Count;
		}
		
		public bool IsSellable()
		{
			return false;
		}
		
		/// <summary>
		/// The out parameters must be assigned even though loot is not sellable, so they are set to
		/// zero Experience.
		/// </summary>
		public void GetSellPrice(int count, out int amount, out Currency currency)
		{
			amount = 0;
			currency = Currency.Experience;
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
			return m_loot.LootItem.XmlModel.Title;
		}
		
		public ItemParameterGUI[] GetParams()
		{
			// The single parameter row is a translated pack-size line built from GetCount, for
			// example a stack of 5 yields the size 5.
			return new ItemParameterGUI[]
			{
				new ItemParameterGUI(Localization.Translate("IDS_ITEM_DESC_PACK_SIZE", GetCount()))
			};
		}

        public ItemParameterGUI[] GetDetails()
		{
			return null;
		}

		public void GetCost(out int amount, out Currency currency)
		{
			// Loot has no purchase price, so this call throws.
			throw new System.NotSupportedException();
		}

		public UnlockConditionVariants GetUnlockConditions()
		{
			return null;
		}

		public XMLModel.Asset GetImageAsset()
		{
			return m_loot.LootItem.XmlModel.Image;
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
