/*
 * Drives one lake cell: it shows a fish picture, an income bonus and an optional timer, and
 * switches the cell between four button layouts. Init must run first, because it builds the nine
 * buttons into four gizmo containers that the layouts share. The fish, bonus and timer widgets are
 * instead built on the first matching Set call. Each layout method hides every button, shows the
 * green or red variant of the ones it needs, stores the caller's Action in a field and tints the
 * panel. Button clicks go through private On handlers, which call whatever Action the last layout
 * stored.
 */
using System;
using iGUI;
using UnityEngine;

public class iGUISmartPrefab_ObjLakeCellObject : SmartObjectBase
{
	[HideInInspector]
	public iGUIPanel objLakeCellObjectPanel;

	[HideInInspector]
	public iGUIContainer gizmoObjFishSmall;

	[HideInInspector]
	public iGUIContainer gizmoObjResourceIncome;

	[HideInInspector]
	public iGUIContainer gizmoObjTimer;

	[HideInInspector]
	public iGUIContainer quantityContainer;

	[HideInInspector]
	public iGUILabel labelQuantity;

	[HideInInspector]
	public iGUILabel labelQuantityValue;

	[HideInInspector]
	public iGUIContainer buttonsContainer;

	[HideInInspector]
	public iGUIContainer gizmoBuyBreedButton;

	[HideInInspector]
	public iGUIContainer gizmoSpeedupButton;

	[HideInInspector]
	public iGUIContainer gizmoAddRemoveButton;

	[HideInInspector]
	public iGUIContainer gizmoCancelButton;

	/// <summary>
	/// The fish, timer and bonus widgets stay null until SetFishImage, SetTimer or SetFishBonus
	/// first needs them.
	/// </summary>
	private SmartPrefab<iGUISmartPrefab_ObjFishSmallObject> m_fishObject;

	private SmartPrefab<iGUISmartPrefab_InGameTimerObject> m_timer;

	private SmartPrefab<iGUISmartPrefab_IncomeResourceObject> m_resourceBonus;

	/// <summary>
	/// The green and red variants of a button share one gizmo container. A layout enables at most
	/// one of a pair, and it picks green when the matching can flag is true.
	/// </summary>
	private SmartPrefab<iGUISmartPrefab_ButtonSmallLongGreenCurrencyObject> m_buyBreedButtonGreen;

	private SmartPrefab<iGUISmartPrefab_ButtonSmallLongRedCurrencyObject> m_buyBreedButtonRed;

	private SmartPrefab<iGUISmartPrefab_ButtonSmallLongGreenCurrencyObject> m_speedupButtonGreen;

	private SmartPrefab<iGUISmartPrefab_ButtonSmallLongRedCurrencyObject> m_speedupButtonRed;

	private SmartPrefab<iGUISmartPrefab_ButtonSmallLongGreenCurrencyObject> m_removeButtonGreen;

	private SmartPrefab<iGUISmartPrefab_ButtonSmallLongRedCurrencyObject> m_removeButtonRed;

	private SmartPrefab<iGUISmartPrefab_ButtonSmallGreenObject> m_addButtonGreen;

	private SmartPrefab<iGUISmartPrefab_ButtonSmallRedObject> m_addButtonRed;

	private SmartPrefab<iGUISmartPrefab_ButtonSmallRedObject> m_cancelButton;

	/// <summary>
	/// These callbacks are stored by the layout methods and invoked by the On handlers. A null
	/// field makes its handler do nothing.
	/// </summary>
	private Action m_breedAction;

	private Action m_removeAction;

	private Action m_finishAction;

	private Action m_cancelAction;

	private Action m_addAction;

	private Action m_buyAction;

	/// <summary>
	/// White is used for the add/buy layout and for view-only cells that are neither normal nor
	/// abundant. The other tint is used for the breed and breeding layouts and for normal or
	/// abundant view-only cells.
	/// </summary>
	private static Color PANEL_NOT_OWNED_COLOR = Color.white;

	private static Color PANEL_PURCHASED_COLOR = new Color(0.3254902f, 0.7921569f, 1f, 1f);

	protected override void Init()
	{
		// Each button is placed at its container's origin with width 1. All of them must exist
		// before any layout method runs, because HideAllButtons touches all nine with no null
		// checks.
		base.Init();
		m_buyBreedButtonGreen = SmartPrefab<iGUISmartPrefab_ButtonSmallLongGreenCurrencyObject>.Create(gizmoBuyBreedButton);
		m_buyBreedButtonGreen.GuiElement.setPosition((Vector2)Vector3.zero);
		m_buyBreedButtonGreen.GuiElement.setWidth(1f);
		m_buyBreedButtonRed = SmartPrefab<iGUISmartPrefab_ButtonSmallLongRedCurrencyObject>.Create(gizmoBuyBreedButton);
		m_buyBreedButtonRed.GuiElement.setPosition((Vector2)Vector3.zero);
		m_buyBreedButtonRed.GuiElement.setWidth(1f);
		m_speedupButtonGreen = SmartPrefab<iGUISmartPrefab_ButtonSmallLongGreenCurrencyObject>.Create(gizmoSpeedupButton);
		m_speedupButtonGreen.GuiElement.setPosition((Vector2)Vector3.zero);
		m_speedupButtonGreen.GuiElement.setWidth(1f);
		m_speedupButtonRed = SmartPrefab<iGUISmartPrefab_ButtonSmallLongRedCurrencyObject>.Create(gizmoSpeedupButton);
		m_speedupButtonRed.GuiElement.setPosition((Vector2)Vector3.zero);
		m_speedupButtonRed.GuiElement.setWidth(1f);
		// The green and red add and remove buttons all live in gizmoAddRemoveButton, so
		// GetAddButtonRect and GetRemoveButtonRect report the same area.
		m_addButtonGreen = SmartPrefab<iGUISmartPrefab_ButtonSmallGreenObject>.Create(gizmoAddRemoveButton);
		m_addButtonGreen.GuiElement.setPosition((Vector2)Vector3.zero);
		m_addButtonGreen.GuiElement.setWidth(1f);
		m_addButtonRed = SmartPrefab<iGUISmartPrefab_ButtonSmallRedObject>.Create(gizmoAddRemoveButton);
		m_addButtonRed.GuiElement.setPosition((Vector2)Vector3.zero);
		m_addButtonRed.GuiElement.setWidth(1f);
		m_cancelButton = SmartPrefab<iGUISmartPrefab_ButtonSmallRedObject>.Create(gizmoCancelButton);
		m_cancelButton.GuiElement.setPosition((Vector2)Vector3.zero);
		m_cancelButton.GuiElement.setWidth(1f);
		m_removeButtonGreen = SmartPrefab<iGUISmartPrefab_ButtonSmallLongGreenCurrencyObject>.Create(gizmoAddRemoveButton);
		m_removeButtonGreen.GuiElement.setPosition((Vector2)Vector3.zero);
		m_removeButtonGreen.GuiElement.setWidth(1f);
		m_removeButtonRed = SmartPrefab<iGUISmartPrefab_ButtonSmallLongRedCurrencyObject>.Create(gizmoAddRemoveButton);
		m_removeButtonRed.GuiElement.setPosition((Vector2)Vector3.zero);
		m_removeButtonRed.GuiElement.setWidth(1f);
	}

	/// <summary>
	/// Hides the timer if it was ever created, and SetTimer shows it again. Before the first
	/// SetTimer there is nothing to hide, so the null check skips the call.
	/// </summary>
	public void Reset()
	{
		if (m_timer != null)
		{
			m_timer.GuiElement.enabled = false;
		}
	}

	public void SetFishImage(string name, ZennoNix.Catalog.XMLModel.Asset image, ZennoNix.Catalog.XMLModel.FishSpeciesAmount amount)
	{
		// The fish widget is built on first use and reused afterwards, so later calls only refresh
		// the fish shown.
		if (m_fishObject == null)
		{
			m_fishObject = SmartPrefab<iGUISmartPrefab_ObjFishSmallObject>.Create(gizmoObjFishSmall);
			m_fishObject.GuiElement.setPosition(new Vector2(0f, 0.5f));
			m_fishObject.GuiElement.setWidth(1f);
		}
		m_fishObject.Script.SetFishFromAsset(name, image, amount);
	}

	public void SetFishBonus(string bonusAmount, Currency currency, bool enabled)
	{
		if (m_resourceBonus == null)
		{
			m_resourceBonus = SmartPrefab<iGUISmartPrefab_IncomeResourceObject>.Create(gizmoObjResourceIncome);
			m_resourceBonus.GuiElement.setPosition(new Vector2(0f, 0.5f));
			m_resourceBonus.GuiElement.setWidth(1f);
		}
		m_resourceBonus.Script.SetValue(bonusAmount, currency);
		// Passing false for enabled switches the bonus to its disabled look. The value is updated
		// in either case.
		m_resourceBonus.Script.SetDisabledView(!enabled);
	}

	public void SetTimer(string text, TimeSpan timeLeft, TimeSpan timeTotal)
	{
		if (m_timer == null)
		{
			m_timer = SmartPrefab<iGUISmartPrefab_InGameTimerObject>.Create(gizmoObjTimer);
			// The timer sits at y 6 inside its container, unlike the fish and bonus widgets, which
			// sit at y 0.5.
			m_timer.GuiElement.setPosition(new Vector2(0f, 6f));
			m_timer.GuiElement.setWidth(1f);
		}
		m_timer.Script.SetText(text);
		m_timer.Script.SetTimeLeft(timeLeft, timeTotal);
		// Enabling the timer here undoes an earlier Reset.
		m_timer.GuiElement.setEnabled(true);
	}

	/// <summary>
	/// Every layout method calls this first, so buttons from the previous layout never stay
	/// visible.
	/// </summary>
	private void HideAllButtons()
	{
		m_buyBreedButtonGreen.GuiElement.setEnabled(false);
		m_buyBreedButtonRed.GuiElement.setEnabled(false);
		m_speedupButtonGreen.GuiElement.setEnabled(false);
		m_speedupButtonRed.GuiElement.setEnabled(false);
		m_addButtonGreen.GuiElement.setEnabled(false);
		m_addButtonRed.GuiElement.setEnabled(false);
		m_cancelButton.GuiElement.setEnabled(false);
		m_removeButtonGreen.GuiElement.setEnabled(false);
		m_removeButtonRed.GuiElement.setEnabled(false);
	}

	/// <summary>
	/// Layout for a cell with fish that are not breeding: an optional breed button, plus a remove
	/// button that is shown in every case, green when canRemove is true and red otherwise.
	/// </summary>
	public void SetBreedButtons(bool showBreed, bool canBreed, int breedCost, Currency breedCurrency, Action breedAction, bool canRemove, int removeCost, Currency removeCurrency, Action removeAction)
	{
		HideAllButtons();
		if (showBreed)
		{
			m_breedAction = breedAction;
			string labelText = ZennoNix.Localization.Translate("IDS_DIALOG_LAKE_BUTTON_BREED");
			if (canBreed)
			{
				m_buyBreedButtonGreen.GuiElement.setEnabled(true);
				m_buyBreedButtonGreen.Script.SetLabel(labelText, breedCost.ToString(), breedCurrency);
				m_buyBreedButtonGreen.Script.SetClickAction(OnBreed);
			}
			else
			{
				// The red button also gets the click handler; the can flag only picks the colour,
				// not whether a click does anything.
				m_buyBreedButtonRed.GuiElement.setEnabled(true);
				m_buyBreedButtonRed.Script.SetLabel(labelText, breedCost.ToString(), breedCurrency);
				m_buyBreedButtonRed.Script.SetClickAction(OnBreed);
			}
		}
		else
		{
			// Clearing the action turns a leftover breed click into a no-op once the breed button
			// is dropped.
			m_breedAction = null;
		}
		m_removeAction = removeAction;
		string labelText2 = ZennoNix.Localization.Translate("IDS_DIALOG_LAKE_BUTTON_REMOVE");
		// A cost of 1000 or more switches to the short remove label. For example, 999 keeps the
		// full label and 1000 gets the short one.
		if (removeCost >= 1000)
		{
			labelText2 = ZennoNix.Localization.Translate("IDS_DIALOG_LAKE_BUTTON_REMOVE_SHORT");
		}
		if (canRemove)
		{
			m_removeButtonGreen.GuiElement.setEnabled(true);
			m_removeButtonGreen.Script.SetLabel(labelText2, removeCost.ToString(), removeCurrency);
			m_removeButtonGreen.Script.SetClickAction(OnRemove);
		}
		else
		{
			m_removeButtonRed.GuiElement.setEnabled(true);
			m_removeButtonRed.Script.SetLabel(labelText2, removeCost.ToString(), removeCurrency);
			m_removeButtonRed.Script.SetClickAction(OnRemove);
		}
		objLakeCellObjectPanel.setColor(PANEL_PURCHASED_COLOR);
	}

	/// <summary>
	/// Layout while breeding runs: a finish button in the speed-up slot, green or red according to
	/// canFinish, plus a cancel button that is always shown.
	/// </summary>
	public void SetBreedingButtons(bool canFinish, int finishCost, Currency finishCurrency, Action finishAction, Action cancelAction)
	{
		HideAllButtons();
		m_finishAction = finishAction;
		string labelText = ZennoNix.Localization.Translate("IDS_DIALOG_LAKE_BUTTON_FINISH");
		if (canFinish)
		{
			m_speedupButtonGreen.GuiElement.setEnabled(true);
			m_speedupButtonGreen.Script.SetLabel(labelText, finishCost.ToString(), finishCurrency);
			m_speedupButtonGreen.Script.SetClickAction(OnFinishBreed);
		}
		else
		{
			m_speedupButtonRed.GuiElement.setEnabled(true);
			m_speedupButtonRed.Script.SetLabel(labelText, finishCost.ToString(), finishCurrency);
			m_speedupButtonRed.Script.SetClickAction(OnFinishBreed);
		}
		m_cancelAction = cancelAction;
		m_cancelButton.GuiElement.setEnabled(true);
		m_cancelButton.Script.SetLabel(ZennoNix.Localization.Translate("IDS_DIALOG_LAKE_BUTTON_CANCEL"));
		m_cancelButton.Script.SetClickAction(OnCancelBreed);
		objLakeCellObjectPanel.setColor(PANEL_PURCHASED_COLOR);
	}

	/// <summary>
	/// Layout for a cell that is not owned: an add button with no price, and a buy button with a
	/// price that reuses the buy/breed slot. The panel turns white.
	/// </summary>
	public void SetAddButtons(bool canAdd, Action addAction, bool canBuy, int buyCost, Currency buyCurrency, Action buyAction)
	{
		HideAllButtons();
		m_addAction = addAction;
		string labelText = ZennoNix.Localization.Translate("IDS_DIALOG_LAKE_BUTTON_ADD");
		if (canAdd)
		{
			m_addButtonGreen.GuiElement.setEnabled(true);
			m_addButtonGreen.Script.SetLabel(labelText);
			m_addButtonGreen.Script.SetClickAction(OnAddFish);
		}
		else
		{
			m_addButtonRed.GuiElement.setEnabled(true);
			m_addButtonRed.Script.SetLabel(labelText);
			m_addButtonRed.Script.SetClickAction(OnAddFish);
		}
		m_buyAction = buyAction;
		string labelText2 = ZennoNix.Localization.Translate("IDS_DIALOG_LAKE_BUTTON_BUY");
		if (canBuy)
		{
			m_buyBreedButtonGreen.GuiElement.setEnabled(true);
			m_buyBreedButtonGreen.Script.SetLabel(labelText2, buyCost.ToString(), buyCurrency);
			m_buyBreedButtonGreen.Script.SetClickAction(OnBuyFish);
		}
		else
		{
			m_buyBreedButtonRed.GuiElement.setEnabled(true);
			m_buyBreedButtonRed.Script.SetLabel(labelText2, buyCost.ToString(), buyCurrency);
			m_buyBreedButtonRed.Script.SetClickAction(OnBuyFish);
		}
		objLakeCellObjectPanel.setColor(PANEL_NOT_OWNED_COLOR);
	}

	/// <summary>
	/// Shows no buttons, and only the tint reflects the amount: normal or abundant get the
	/// purchased colour, and every other amount gets white.
	/// </summary>
	public void SetViewOnlyButtons(ZennoNix.Catalog.XMLModel.FishSpeciesAmount amount)
	{
		HideAllButtons();
		if (amount == ZennoNix.Catalog.XMLModel.FishSpeciesAmount.normal || amount == ZennoNix.Catalog.XMLModel.FishSpeciesAmount.abundant)
		{
			objLakeCellObjectPanel.setColor(PANEL_PURCHASED_COLOR);
		}
		else
		{
			objLakeCellObjectPanel.setColor(PANEL_NOT_OWNED_COLOR);
		}
	}

	/// <summary>
	/// Buttons are wired to these fixed methods, which read the action field at click time. A later
	/// layout call therefore changes what a button does without rewiring it.
	/// </summary>
	private void OnBreed()
	{
		if (m_breedAction != null)
		{
			m_breedAction();
		}
	}

	private void OnRemove()
	{
		if (m_removeAction != null)
		{
			m_removeAction();
		}
	}

	private void OnFinishBreed()
	{
		if (m_finishAction != null)
		{
			m_finishAction();
		}
	}

	private void OnCancelBreed()
	{
		if (m_cancelAction != null)
		{
			m_cancelAction();
		}
	}

	private void OnAddFish()
	{
		if (m_addAction != null)
		{
			m_addAction();
		}
	}

	private void OnBuyFish()
	{
		if (m_buyAction != null)
		{
			m_buyAction();
		}
	}

	/// <summary>
	/// Each rect comes from a gizmo container rather than from a button, so paired getters such as
	/// Add/Remove and Buy/Breed return the same rect.
	/// </summary>
	public Rect GetAddButtonRect()
	{
		return gizmoAddRemoveButton.getAbsoluteRect();
	}

	public Rect GetBuyButtonRect()
	{
		return gizmoBuyBreedButton.getAbsoluteRect();
	}

	public Rect GetBreedButtonRect()
	{
		return gizmoBuyBreedButton.getAbsoluteRect();
	}

	public Rect GetRemoveButtonRect()
	{
		return gizmoAddRemoveButton.getAbsoluteRect();
	}

	public Rect GetSpeedupButtonRect()
	{
		return gizmoSpeedupButton.getAbsoluteRect();
	}

	public Rect GetCancelButtonRect()
	{
		return gizmoCancelButton.getAbsoluteRect();
	}
}
