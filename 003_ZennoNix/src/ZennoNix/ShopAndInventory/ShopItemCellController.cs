/*
 * Generic shop cell controller that fills a cell from an IItemCellDataProvider and decides whether
 * its buy button works. SetupItemCell stores the cell and sets its name, parameters, image and
 * icon. It then checks, in order, the additional lock reasons from subclasses, the item's unlock
 * conditions and whether the profile can pay; the first check that fails locks the cell.
 * Subclasses supply the item and the provider, and override Buy and GetAdditionalLockReasons.
 * Clicking the cell or a locked button opens an action sheet positioned from the stored cell, so
 * SetupItemCell must run before either sheet is built.
 */
using UnityEngine;
using System;
using iGUI;
using ZennoNix.Catalog;
using ZennoNix.ShopAndInventory;
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.ShopAndInventory
{
	public class ShopItemCellController<T> : IItemCellController, IShopItemCellController
	{
		/// <summary>
		/// Raised when the locked sheet's helper calls back for missing money or coins; with no
		/// subscriber, nothing happens.
		/// </summary>
		public event Action NotEnoughMoney;
		public event Action NotEnoughCoins;
		
		protected T m_itemData;
		private IItemCellDataProvider m_dataProvider;
		private SmartPrefab<iGUISmartPrefab_ItemObject> m_itemCell;
		
		public ShopItemCellController(T itemData, IItemCellDataProvider itemCellDataProvider)
		{
			m_itemData = itemData;
			m_dataProvider = itemCellDataProvider;
		}
		
		public object GetData()
		{
			return m_itemData;
		}
		
		public void SetupItemCell(SmartPrefab<iGUISmartPrefab_ItemObject> itemCell)
		{
			m_itemCell = itemCell;
			itemCell.Script.SetItemName(m_dataProvider.GetName());
			itemCell.Script.SetItemParams(m_dataProvider.GetParams());
			var imageAsset = m_dataProvider.GetImageAsset();
			// The asset takes priority when present; the texture is used only when it is null.
			if (imageAsset != null)
			{
				itemCell.Script.SetItemImage(imageAsset);
			}
			else
			{
				itemCell.Script.SetItemImage(m_dataProvider.GetImageTexture());
			}
			
			if (m_dataProvider.DisplayCaviar())
				itemCell.Script.SetIcon(iGUISmartPrefab_ItemObject.ItemIcon.Roe);
			else
				itemCell.Script.SetIcon(iGUISmartPrefab_ItemObject.ItemIcon.None);
			
			bool locked = false;
			string lockedText = null;
			
			int costAmount;
			Currency costCurrency;
			m_dataProvider.GetCost(out costAmount, out costCurrency);
			
			// Lock checks run in priority order, and each is skipped once the cell is locked. A
			// building without slots therefore shows the no-slots text even if it is also
			// unaffordable.
			if (!locked)
			{
				AdditionalLockReason[] additionalLockReasons = GetAdditionalLockReasons();
				if (additionalLockReasons != null && additionalLockReasons.Length > 0)
				{
					locked = true;
					// Only the first reason's short text appears on the button; the locked sheet
					// receives all of them.
					lockedText = additionalLockReasons[0].ShortDescription;
				}
			}
			
			if (!locked)
			{
				UnlockConditionVariants unlockConditions = m_dataProvider.GetUnlockConditions();
				UnlockConditionCheckingResult unlockConditionsResult = ShopAndInventoryHelper.CheckUnlockConditionVariantsNullable(unlockConditions);
				// A null result counts as unlocked.
				if (unlockConditionsResult != null && !unlockConditionsResult.Result)
				{
					locked = true;
					lockedText = ShopAndInventoryHelper.GetLockedButtonTitle(unlockConditionsResult);
				}
			}
			
			
			if (!locked)
			{
				bool haveEnough = UserProfileManager.GetInstance().Resource.HaveEnoughMoneyOrCoins(costAmount, costCurrency);
				if (!haveEnough)
				{
					locked = true;
					// A null text makes the red button show the price instead, so an unaffordable
					// item still displays its cost.
					lockedText = null;
				}
			}

			if (locked)
			{
				itemCell.Script.SetBackColor(iGUISmartPrefab_ItemObject.BackColor.Red);
				if (lockedText == null)
					itemCell.Script.SetButton(iGUISmartPrefab_ItemObject.ButtonColor.Red, costAmount, costCurrency, Locked);
				else
					itemCell.Script.SetButton(iGUISmartPrefab_ItemObject.ButtonColor.Red, lockedText, Locked);
			}	
			else
			{
				itemCell.Script.SetBackColor(iGUISmartPrefab_ItemObject.BackColor.Green);
				itemCell.Script.SetButton(iGUISmartPrefab_ItemObject.ButtonColor.Green, costAmount, costCurrency, Buy);
			}
			itemCell.Script.SetItemClickAction(ShowDetails);
		}
		
		public void SetupDetailsSheet(SmartPrefab<iGUISmartPrefab_ActionSheet> actionSheet)
		{
			// Uses m_itemCell from SetupItemCell to place the sheet at the cell's item button.
			ShopAndInventoryHelper.FillActionSheetWithDetailsAndShow(actionSheet.Script, m_dataProvider.GetDetails(), m_itemCell.Script.GetItemButtonAbsoluteRect());		
		}
		
		public void SetupLockedSheet(SmartPrefab<iGUISmartPrefab_ActionSheet> actionSheet)
		{
			int costAmount;
			Currency costCurrency;
			// Cost and lock reasons are fetched again here rather than reused from SetupItemCell,
			// so the sheet reflects the state at the moment it opens.
			m_dataProvider.GetCost(out costAmount, out costCurrency);
			ShopAndInventoryHelper.FillActionSheetForBuyableEntity(actionSheet.Script, 
			                                                       GetAdditionalLockReasons(), 
			                                                       m_dataProvider.GetUnlockConditions(), 
			                                                       costAmount, costCurrency,
			                                                       OnNotEnoughMoney, OnNotEnoughCoins);
			
			actionSheet.Script.AutoSize();
			actionSheet.Script.SetPosition(m_itemCell.Script.GetActionButtonAbsoluteRect());
		}
		
		protected virtual AdditionalLockReason[] GetAdditionalLockReasons()
		{
			return null;
		}
				
		protected virtual void Buy()
		{
		}
		
		protected virtual void Locked()
		{
			var actionSheet = PopupBase.Create<iGUISmartPrefab_ActionSheet>();
			SetupLockedSheet(actionSheet);
		}
		
		protected virtual void ShowDetails()
		{
			var actionSheet = PopupBase.Create<iGUISmartPrefab_ActionSheet>();
			SetupDetailsSheet(actionSheet);
		}
		
		private void OnNotEnoughMoney()
		{
			if (NotEnoughMoney != null)
				NotEnoughMoney();
		}
		
		private void OnNotEnoughCoins()
		{
			if (NotEnoughCoins != null)
				NotEnoughCoins();
		}
	}
}
