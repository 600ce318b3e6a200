/*
 * Init wires the cross button and fills the version label once. Each time the popup is shown, it
 * plays the popup sound. A cross click notifies any Dismissed subscribers and then plays the click
 * sound. OnHide does nothing.
 */
using System;
using UnityEngine;
using iGUI;
using ZennoNix;

/// <summary>
/// The about popup of the main menu: shows the game's version; the cross raises Dismissed.
/// </summary>
public class iGUISmartPrefab_AboutPopup : SmartObjectBase, IDialog, IDismissableDialog
{
	[HideInInspector]
	public iGUIPanel aboutPopup;
	[HideInInspector]
	public iGUIButton crossButton;
	[HideInInspector]
	public iGUILabel versionLabel;

	public event Action<IDismissableDialog> Dismissed;

	public iGUIElement GetRootElement()
	{
		return aboutPopup;
	}

	public void OnShow()
	{
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.OtherPopups);
	}

	public void OnHide()
	{
	}

	protected override void Init()
	{
		crossButton.clickCallback += crossButton_Click;
		versionLabel.label.text = AppVersion.SharedInstance.FullVersion;
	}

	void crossButton_Click(iGUIElement caller)
	{
		// The null check skips raising the event when nobody has subscribed; invoking a null event
		// would throw.
		if (Dismissed != null)
		{
			Dismissed(this);
		}
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
	}
}
