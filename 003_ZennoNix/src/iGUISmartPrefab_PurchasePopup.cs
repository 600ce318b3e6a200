/*
 * Purchase information dialog implementing IDialog. GetRootElement hands out the root panel,
 * OnShow plays OnShowSound, and OnHide does nothing. Init wires the cross button to Dismissed and
 * the continue button to ButtonClicked. It also sets a translated default title, which SetTitle
 * can replace afterwards.
 */
using System;

using UnityEngine;
using iGUI;
using IxleNor;
using ZennoNix;
using ZennoNix.ShopAndInventory;
using ZennoNix.Authorization;

public class iGUISmartPrefab_PurchasePopup : SmartObjectBase, IDialog
{
	[HideInInspector]
	public iGUIPanel purchasePopup;
	
	[HideInInspector]
	public iGUIContainer buttonBigBlueContainer;
	
	[HideInInspector]
	public iGUIButton continueButton;
	
	[HideInInspector]
	public iGUILabel continueButtonLabel;
	
	[HideInInspector]
	public iGUIButton crossButton;

	[HideInInspector]
	public iGUILabel labelInfoText;

	[HideInInspector]
	public iGUIImageProxy ImageProxy;

	[HideInInspector]
	public iGUILabel labelCount;

	/// <summary>
	/// Public, but Init assigns OtherPopups to it, replacing any value set earlier.
	/// </summary>
	public AudioManager.Effects OnShowSound;
	
	public event Action<IDialog> Dismissed;
	
	public event Action<IDialog> ButtonClicked;
	
	public iGUIElement GetRootElement()
	{
		return purchasePopup;
	}
	
	public void OnShow()
	{
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(OnShowSound);
	}
	
	public void OnHide()
	{
	}
	
	protected override void Init()
	{
		crossButton.clickCallback += OnCrossButtonClick;
		continueButton.clickCallback += OnButtonClick;

		OnShowSound = AudioManager.Effects.OtherPopups;

		purchasePopup.label.text = Localization.Translate("IDS_DIALOG_PURCHASE_INFORMATION_TITLE");
	}

	/// <summary>
	/// Listeners hear Dismissed before the click sound plays; with no listeners, only the sound
	/// plays.
	/// </summary>
	private void OnCrossButtonClick(iGUIElement caller)
	{
		if (Dismissed != null)
			Dismissed(this);
		
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
	}
	
	private void OnButtonClick(iGUIElement caller)
	{
		if (ButtonClicked != null)
			ButtonClicked(this);
		
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
	}

	public void SetTitle(string title) 
	{ 
		purchasePopup.label.text = title; 
	}
	
	public void SetCount(int count) 
	{
		// Appends an x to the number, so 3 becomes "3x".
		labelCount.label.text = count.ToString() + "x"; 
	}

    public void SetDescription(string description) 
	{
		labelInfoText.label.text = description; 
	}
	
	public void SetIcon(string resourceName)
	{
		// The image proxy is enabled before the resource is loaded into it.
		ImageProxy.enabled = true;
		ImageProxy.LoadImageFromResources(resourceName);
	}
	
	public void SetButtonLable(string label)
	{
		continueButtonLabel.label.text = label;
	}
}
