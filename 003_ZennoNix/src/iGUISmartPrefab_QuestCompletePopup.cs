/*
 * Shows the quest completion popup. SetQuestInfo writes the description and hands the reward to
 * RewardGUIHelper, which fills questCompleteRewardGizmo. SetStyle sets the title and the share
 * button's text and look. Init subscribes both buttons once; their clicks raise Dismissed or
 * ShareButtonClicked with this popup as the argument and then play a click sound. OnShow plays the
 * win sound, and OnHide empties the reward gizmo so the next reward starts from an empty
 * container.
 */
using System;
using iGUI;
using ZennoNix.Catalog;
using ZennoNix.Common;
using UnityEngine;

public class iGUISmartPrefab_QuestCompletePopup : SmartObjectBase, IDialog, IDismissableDialog
{
	public event Action<iGUI.IDismissableDialog> ShareButtonClicked;

	public event Action<iGUI.IDismissableDialog> Dismissed;

	private const int _distanceBetweenButtons = 7;
	//unity editable fields
	// ReSharper disable InconsistentNaming
	#region Unity editable fields
	[HideInInspector]
	public iGUIPanel questCompletePopup = null;
	[HideInInspector]
	public iGUIButton questCompleteShareButton = null;
	[HideInInspector]
	public iGUIButton questCompleteCrossButton = null;
	[HideInInspector]
	public iGUILabel questCompleteDescriptionLabel = null;
	[HideInInspector]
	public iGUIContainer questCompleteRewardGizmo = null;
	[HideInInspector]
	public iGUIContainer buttonBigBlueContainer = null;
	[HideInInspector]
	public iGUILabel shareButtonLabel = null;
	[HideInInspector]
	public iGUIContainer buttonCrossWhiteObjectContainer = null;
	[HideInInspector]
	public iGUIImage imageReward = null;
	[HideInInspector]
	public iGUIImage imageShiner = null;
	#endregion

	#region IDialog implementation
	public iGUI.iGUIElement GetRootElement()
	{
		return questCompletePopup;
	}

	public void OnShow()
	{
		AudioManager.GetInstance().PlaySound(AudioManager.Effects.EpicWinPopup);
	}

	public void OnHide()
	{
		questCompleteRewardGizmo.removeAll();
	}
	#endregion

	protected override void Init()
	{
		questCompleteCrossButton.clickCallback += OnCrossButtonClick;
		questCompleteShareButton.clickCallback += OnShareButtonClick;
	}

	private void OnCrossButtonClick(iGUIElement caller)
	{
		// The null check lets the popup be clicked with no listener attached, and the click sound
		// still plays.
		if (Dismissed != null) 
			Dismissed(this);
		AudioManager.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
	}

	private void OnShareButtonClick(iGUIElement caller)
	{
		if (ShareButtonClicked != null)
			ShareButtonClicked(this);
		AudioManager.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
	}

	//============================================================

	private void SetDescriptionText(string message)
	{
		questCompleteDescriptionLabel.label.text = message;
	}

	private void SetReward(Reward reward)
	{
		RewardGUIHelper.SetReward(reward, questCompletePopup, questCompleteRewardGizmo);
	}

	public void SetQuestInfo(string description, Reward reward)
	{
		SetDescriptionText(description);
		SetReward(reward);
	}

	public void SetStyle(string screenTitle, string buttonLabel, bool isButtonSharePlus1)
	{
		questCompletePopup.label.text = screenTitle;
		// Every branch sets all three of the label text, the shiner and the width. A popup
		// restyled from one variant to the other therefore keeps nothing from the earlier variant.
		// The +1 variant appends " +1", shows the shiner and narrows the label to 0.8 instead of
		// 1.0.
		if (isButtonSharePlus1)
		{
			shareButtonLabel.label.text = buttonLabel + " +1";
			imageShiner.enabled = true;
			shareButtonLabel.setWidth(0.8f);
		}
		else
		{
			shareButtonLabel.label.text = buttonLabel;
			imageShiner.enabled = false;
			shareButtonLabel.setWidth(1.0f);
		}
	}
}
