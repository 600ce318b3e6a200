/*
 * Shows a quest info popup with room for at most three condition rows. Init builds exactly three
 * cells inside CellsContainer and records the panel's starting height as the single-row height.
 * Each OnShow restores that height, hides all three cells and rewinds the fill index.
 * AddQuestCondition then fills the next cell in order and grows the panel by one cell height for
 * every row after the first. SetState refreshes a single row by index without changing the layout,
 * and both buttons only raise Dismissed.
 */
using System;
using System.Collections.Generic;
using iGUI;
using ZennoNix.Catalog.XMLModel;
using ZennoNix.Common;
using UnityEngine;

public class iGUISmartPrefab_QuestInfo3Popup : SmartObjectBase, IDialog, IDismissableDialog
{
	public event Action<iGUI.IDismissableDialog> Dismissed;

	private const int _distanceBetweenQuests = 8;

	//unity editable fields
	// ReSharper disable InconsistentNaming
	#region Unity editable fields
	[HideInInspector]
	public iGUI.iGUIPanel questInfo3Popup = null;
	[HideInInspector]
	public iGUI.iGUIButton questInfo3AcceptButton = null;
	[HideInInspector]
	public iGUI.iGUIButton questInfo3CrossButton = null;
	[HideInInspector]
	public iGUI.iGUIContainer buttonBigVeryLongContainer = null;
	[HideInInspector]
	public iGUI.iGUILabel buttonAcceptLabel = null;
	[HideInInspector]
	public iGUI.iGUIContainer buttonCrossWhiteObjectContainer = null;
	[HideInInspector]
	public iGUI.iGUIContainer CellsContainer = null;
	#endregion

	private List<SmartPrefab<iGUISmartPrefab_QuestCellObject>> m_questConditionObjects;
	/// <summary>
	/// Index of the next unused cell, which also equals the number of conditions added since the
	/// last show. At most three AddQuestCondition calls may be made between shows, because the list
	/// holds three cells.
	/// </summary>
	private int m_addedQuestConditionIndex;
	/// <summary>
	/// Captured in Init before any row is added, so each show can undo the growth left over from
	/// the previous showing.
	/// </summary>
	private float m_singleRowScreenHeight;

	#region IDialog implementation
	public iGUI.iGUIElement GetRootElement()
	{
		return questInfo3Popup;
	}

	public void OnShow()
	{
		InitOnShow();
	}

	public void OnHide()
	{
		ResetOnHide();
	}
	#endregion

	protected override void Init()
	{
		m_questConditionObjects = new List<SmartPrefab<iGUISmartPrefab_QuestCellObject>>();

		m_singleRowScreenHeight = questInfo3Popup.rect.height;

		SmartPrefab<iGUISmartPrefab_QuestCellObject> cell = SmartPrefab<iGUISmartPrefab_QuestCellObject>.Create(CellsContainer);
		m_questConditionObjects.Add(cell);

		cell = SmartPrefab<iGUISmartPrefab_QuestCellObject>.Create(CellsContainer);
		m_questConditionObjects.Add(cell);

		cell = SmartPrefab<iGUISmartPrefab_QuestCellObject>.Create(CellsContainer);
		m_questConditionObjects.Add(cell);

		questInfo3CrossButton.clickCallback += OnCrossButtonClick;
		questInfo3AcceptButton.clickCallback += OnAcceptedButtonClick;
	}

	//============================================================

	private void InitOnShow()
	{
		questInfo3Popup.setHeight(m_singleRowScreenHeight);
		m_addedQuestConditionIndex = 0;
		m_questConditionObjects[0].GuiElement.enabled = false;
		m_questConditionObjects[1].GuiElement.enabled = false;
		m_questConditionObjects[2].GuiElement.enabled = false;
	}

	private void ResetOnHide()
	{
	}

	private void OnDestroy()
	{
		ResetOnHide();
	}

	private void OnCrossButtonClick(iGUIElement caller)
	{
		AudioManager.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);

		if (Dismissed != null)
			Dismissed(this);
	}

	private void OnAcceptedButtonClick(iGUIElement caller)
	{
		if (Dismissed != null)
			Dismissed(this);
		AudioManager.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
	}

	private void SetQuestName(string questName)
	{
		questInfo3Popup.label.text = questName;
	}

	public void SetQuestInfo(string questName)
	{
		SetQuestName(questName);
	}


	public void AddQuestCondition(bool isCompleted, string description, int count, int state, int? completeForMoney, Action<iGUISmartPrefab_QuestInfo3Popup> completeForMoneyClicked)
	{
		// The post-increment reads the current slot and advances the index for the next call.
		SmartPrefab<iGUISmartPrefab_QuestCellObject> cell = m_questConditionObjects[m_addedQuestConditionIndex++];
		cell.GuiElement.enabled = true;
		// The cell only accepts a parameterless Action, so this wrapper supplies this popup to the
		// caller's callback.
		cell.Script.SetQuestInfo(isCompleted, description, count, state, completeForMoney, () => {
			completeForMoneyClicked(this);
		});

		// After the first row the index is 1, so the panel does not grow. With three rows it grows
		// by two cell heights on top of the single-row height.
		if (m_addedQuestConditionIndex > 1)
		{
			float cellHeight = cell.GuiElement.rect.height;
			questInfo3Popup.setHeight(questInfo3Popup.rect.height + cellHeight);
		}

	}

	public void SetState(int conditionIndex, bool isCompleted, int count, int state)
	{
		// conditionIndex follows the order of the AddQuestCondition calls since the last show,
		// from 0 to 2.
		m_questConditionObjects[conditionIndex].Script.SetState(isCompleted, count, state);
	}
}
