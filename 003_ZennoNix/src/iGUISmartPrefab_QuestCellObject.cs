/*
 * Fills one row of a quest's condition list. SetQuestInfo writes the description and then calls
 * SetState. SetState shows either a done image or a "state / count" counter. Only for unfinished
 * conditions does SetCompleteForMoney then decide whether the paid skip button appears. SetState
 * can also be called alone later to refresh the row; once it reports completion it hides the skip
 * button, and a later incomplete state does not show it again.
 */
using UnityEngine;
using ZennoNix.Common;
using iGUI;
using ZennoNix.Catalog.XMLModel;
using System;

public class iGUISmartPrefab_QuestCellObject : SmartObjectBase, IDialog
{
	private const string _skipLabel = "skip";

	//unity editable fields
	// ReSharper disable InconsistentNaming
	#region Unity editable fields
	[HideInInspector]
	public iGUIPanel objQuestCellObjectPanel = null;
	[HideInInspector]
	public iGUIContainer gizmoButtonSkip = null;
	[HideInInspector]
	public iGUIImage imageDone = null;
	[HideInInspector]
	public iGUILabel labelCount = null;
	[HideInInspector]
	public iGUILabel labelTask = null;
	[HideInInspector]
	public iGUIContainer buttonMessagesGreenObjectContainer = null;
	[HideInInspector]
	public iGUIButton Button = null;
	[HideInInspector]
	public iGUILabel ButtonLabel = null;
	[HideInInspector]
	public iGUIImage skipButtonImage = null;
	#endregion

	#region IDialog implementation
	public iGUI.iGUIElement GetRootElement()
	{
		return objQuestCellObjectPanel;
	}

	public void OnShow()
	{

	}

	public void OnHide()
	{

	}
	#endregion

	protected override void Init()
	{

	}

	//============================================================

	public void SetState(bool isCompleted, int count, int state)
	{
		// The done image and the counter label are mutually exclusive, so exactly one of them is
		// enabled after every call.
		imageDone.enabled = isCompleted;
		labelCount.enabled = !isCompleted;
		
		if (!isCompleted)
		{
			// The counter shows progress over the total, e.g. state 2 and count 5 gives "2 / 5".
			labelCount.label.text = string.Format("{0} / {1}", state, count);
		}
		else
		{
			gizmoButtonSkip.enabled = false;
		}
	}

	private void SetDescriptiob(string description)
	{
		labelTask.label.text = description;
	}

	private void SetCompleteForMoney(int? completeForMoney, Action completeForMoneyClicked)
	{
		// A null price hides the skip button. Otherwise the label is the skip label followed by
		// the price, e.g. a price of 30 gives "skip 30".
		if (completeForMoney == null)
		{
			gizmoButtonSkip.enabled = false;
		}
		else
		{
			gizmoButtonSkip.enabled = true;
			ButtonLabel.label.text = string.Format("{0} {1}", _skipLabel, completeForMoney);
			// Plain assignment replaces any callback from an earlier fill, so a reused cell
			// invokes only the latest action.
			Button.clickCallback = delegate(iGUIElement sender) {
				completeForMoneyClicked();
			};
		}
	}

	public void SetQuestInfo(bool isCompleted, string description, int count, int state, int? completeForMoney, Action completeForMoneyClicked)
	{
		SetDescriptiob(description);
		SetState(isCompleted, count, state);
		
		// Completed conditions skip this step and keep the skip button that SetState just
		// disabled.
		if (!isCompleted)
		{
			SetCompleteForMoney(completeForMoney, completeForMoneyClicked);
		}
	}
}
