/*
 * Dialog shown after a lake is bought. SetValues fills in the title, a text naming the lake and a
 * fixed image from resources, while Init wires up the close and share buttons. Both buttons play
 * the click sound first. Share then raises ShareButtonClicked for subscribers, and close calls
 * Dismiss.
 */
using System;
using UnityEngine;

using iGUI;

using ZennoNix;
using ZennoNix.UserProfile;
using ZennoNix.Catalog.XMLModel;
using Lake = ZennoNix.Catalog.Lake;
using ZennoNix.Catalog;

public class iGUISmartPrefab_NewLakeBoughtPopup : SmartObjectBase, IDialog, IDismissableDialog
{
	#region events

	/// <summary>
	/// Raised when <see cref="shareButton"/> is clicked by user.
	/// </summary>
	public event Action<IDismissableDialog> ShareButtonClicked;

	/// <summary>
	/// Raised on dialog dismissal.
	/// </summary>
	public event Action<IDismissableDialog> Dismissed;

	#endregion

	[HideInInspector]
	public iGUIPanel newLakeBoughtPopup;

	[HideInInspector]
	public iGUIButton shareButton;

	[HideInInspector]
	public iGUILabel shareButtonLabel;

	[HideInInspector]
	public iGUIButton crossButton;	

	[HideInInspector]
	public iGUILabel labelInfoText;

	[HideInInspector]
	public iGUIImageProxy imageProxy;

	[HideInInspector]
	public iGUIImage bgImage;

#region IDialog methods

	public iGUIElement GetRootElement()
	{
		return newLakeBoughtPopup;
	}

	public void OnShow()
	{

	}

	public void OnHide()
	{
		
	}

#endregion

	#region Event Handlers
	private void crossButton_Click(iGUIElement caller)
	{
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
		Dismiss();
	}

	private void shareButton_Click(iGUIElement caller)
	{
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
		// Checked for null because the event may have no subscribers, and invoking it then would
		// throw.
		if (ShareButtonClicked != null)
		{
			ShareButtonClicked(this);
		}
	}

	protected override void Init()
	{
		// Base initialization runs before the button callbacks are attached.
		base.Init();
		crossButton.clickCallback += crossButton_Click;
		shareButton.clickCallback += shareButton_Click;
	}

	#endregion

	protected void OnDismiss()
	{
		if (Dismissed != null)
		{
			Dismissed(this);
		}
	}

	public void Dismiss()
	{
		// Dismissed is raised before the root panel is removed from its parent container, so
		// handlers still see the popup attached.
		OnDismiss();
		iGUIElement thisElement = GetRootElement();
		iGUIContainer parent = thisElement.GetParentContainer();
		parent.removeElement(thisElement);
	}

	public void SetValues(Lake lake)
	{
		newLakeBoughtPopup.label.text = Localization.Translate("IDS_POPUP_NEW_LAKE_TITLE");
		// The lake's XML model name is passed as a format argument to the localized text.
		labelInfoText.label.text = Localization.Translate("IDS_POPUP_NEW_LAKE_TEXT", lake.XmlModel.Name);
		imageProxy.LoadImageFromResources("image_lake_bought", iGUIImageProxy.AnchorPosition.Center, iGUIImageProxy.ScaleMode.ScaleToFitOrOriginal);
	}
}
