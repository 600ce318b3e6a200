/*
 * Drives a fishing strike button: the three Switch methods relabel it with a translated cast, pull
 * or release string, Hide and Show toggle the button element, and SetEnabled sets button and label
 * passive together.
 */
using UnityEngine;
using iGUI;
using ZennoNix;

public class iGUISmartPrefab_ButtonStrike
	: SmartObjectBase
{
	[HideInInspector] public iGUIButton fisheryStrikeButton = null;
	[HideInInspector] public iGUILabel ButtonLabel = null;

	public void SwitchToWaitForCastState()
	{
		ButtonLabel.label.text = Localization.Translate("IDS_FISHING_SCREEN_BUTTON_CAST");
	}

	public void SwitchToWaitForBiteState()
	{
		ButtonLabel.label.text = Localization.Translate("IDS_FISHING_SCREEN_BUTTON_PULL");
	}
	
	public void SwitchToFishState()
	{
		ButtonLabel.label.text = Localization.Translate("IDS_FISHING_SCREEN_BUTTON_RELEASE");
	}

	public void Hide()
	{
		// Only the button element is disabled here; the label's own state is left as it is.
		fisheryStrikeButton.enabled = false;
	}

	public void Show()
	{
		fisheryStrikeButton.enabled = true;
	}

	public void AddTapCallback(iGUIEventCallback callback)
	{
		fisheryStrikeButton.clickCallback += callback;
	}

	public void SetEnabled (bool enabled)
	{
		// Button and label share one passive state, the inverse of the argument.
		fisheryStrikeButton.passive = !enabled;
		ButtonLabel.passive = !enabled;
	}
}
