/*
 * Shop cell for buildings. Instead of buying, it hands the chosen building to whoever subscribed
 * to BuyBuildingClicked. It also locks the cell when the profile has no valid empty slot for that
 * building.
 */
using System;
using UnityEngine;
using ZennoNix.Catalog;

namespace ZennoNix.ShopAndInventory
{
	public class BuildingShopCellController : ShopItemCellController<Building>
	{
		public Action<Building> BuyBuildingClicked;
		
		public BuildingShopCellController(Building building)
			:base(building, new BuildingDataProvider(building))
		{
			
		}
		
		protected override void Buy()
		{
			// With no subscriber, pressing buy does nothing.
			if (BuyBuildingClicked != null)
				BuyBuildingClicked(m_itemData);
		}
		
		protected override AdditionalLockReason[] GetAdditionalLockReasons()
		{
			AdditionalLockReason[] additionalLocks = null;
			if (!UserProfileManager.GetInstance().Buildings.AreThereValidEmptySlotsForBuilding(m_itemData))
			{
				additionalLocks = new AdditionalLockReason[]
					{
						new AdditionalLockReason(Localization.Translate("IDS_UNLOCK_CONDITION_NO_SLOTS_SHORT"), Localization.Translate("IDS_UNLOCK_CONDITION_NO_SLOTS_LONG"))
					};
			}
			// Null means no extra lock, so the base class goes on to check unlock conditions and
			// funds.
			return additionalLocks;
		}
	}
}
