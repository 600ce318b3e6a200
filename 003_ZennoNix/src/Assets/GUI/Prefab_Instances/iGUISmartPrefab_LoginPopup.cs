/*
 * Turns the two login buttons into plain events. Init hooks each button's click callback. Each
 * handler raises its event if anyone subscribed and then plays the shared click sound. The popup
 * does no logging in itself; subscribers decide what a Facebook or guest choice does.
 */
using System;
using iGUI;
using UnityEngine;

namespace Assets.GUI.Prefab_Instances
{

public class iGUISmartPrefab_LoginPopup : SmartObjectBase
{
	[HideInInspector] public iGUIPanel loginPopup;
	[HideInInspector] public iGUIContainer buttonFacebookObjectContainer;
	[HideInInspector] public iGUILabel ButtonFacebookLabel1;
	[HideInInspector] public iGUILabel ButtonFacebookLabel2;
	[HideInInspector] public iGUIContainer buttonGuestObjectContainer;
	[HideInInspector] public iGUILabel ButtonGuestLabel1;
	[HideInInspector] public iGUILabel ButtonGuestLabel2;
	[HideInInspector] public iGUIButton loginFacebookButton;
	[HideInInspector] public iGUIButton loginGuestButton;

    private static iGUISmartPrefab_LoginPopup instance;

	public event Action LoginFacebookButtonClicked;
	public event Action LoginGuestButtonClicked;

	#region Methods

	protected override void Init()
	{
		loginFacebookButton.clickCallback += loginFacebookButton_Click;
		loginGuestButton.clickCallback += loginGuestButton_Click;
	}

	#endregion

	#region Handlers
	public void loginFacebookButton_Click(iGUIElement caller)
	{
		// Raising an event with no subscribers would throw a NullReferenceException, so it is
		// checked first. The click sound plays either way.
		if (LoginFacebookButtonClicked != null)
		{
			LoginFacebookButtonClicked();
		}
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
	}

	public void loginGuestButton_Click(iGUIElement caller)
	{
		if (LoginGuestButtonClicked != null)
		{
			LoginGuestButtonClicked();
		}
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
	}
	#endregion
}

}
