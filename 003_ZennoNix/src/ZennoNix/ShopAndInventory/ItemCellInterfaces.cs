using System;
using UnityEngine;
using iGUI;
using ZennoNix.Catalog;
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.ShopAndInventory
{
	/// <summary>
	/// What a shop or inventory cell shows of an item.
	/// </summary>
	public interface IItemCellDataProvider
	{
		string GetName();

		ItemParameterGUI[] GetParams();

		ItemParameterGUI[] GetDetails();

		UnlockConditionVariants GetUnlockConditions();

		void GetCost(out int amount, out Currency currency);

		/// <summary>
		/// Null means the cell shows GetImageTexture instead.
		/// </summary>
		Asset GetImageAsset();

		Texture2D GetImageTexture();

		bool DisplayCaviar();

		bool DisplayBroken();
	}

	/// <summary>
	/// An inventory item that isn't a catalog item (a caught fish, a record, a fish stock, a loot).
	/// </summary>
	public interface ICustomInventoryItem : IItemCellDataProvider
	{
		bool IsCountable();

		int GetCount();

		bool IsSellable();

		bool IsUsable();

		bool CanUse();

		void GetSellPrice(int count, out int amount, out Currency currency);
	}

	/// <summary>
	/// Fills one cell of the shop or inventory popup.
	/// </summary>
	public interface IItemCellController
	{
		object GetData();

		void SetupItemCell(SmartPrefab<iGUISmartPrefab_ItemObject> itemCell);
	}

	public interface IInventoryItemCellController
	{
		event Action ManipulateClicked;
		event Action NotEnoughCoins;
		event Action NotEnoughMoney;

		void SetupActionSheet(SmartPrefab<iGUISmartPrefab_ActionSheet> actionSheet);

		void SetupDetailsSheet(SmartPrefab<iGUISmartPrefab_ActionSheet> actionSheet);
	}

	public interface IShopItemCellController
	{
		event Action NotEnoughCoins;
		event Action NotEnoughMoney;

		void SetupDetailsSheet(SmartPrefab<iGUISmartPrefab_ActionSheet> actionSheet);

		void SetupLockedSheet(SmartPrefab<iGUISmartPrefab_ActionSheet> actionSheet);
	}
}
