//
// THIS FILE IS AUTO-GENERATE BY IGUI EDITOR.
// MODIFICATIONS TO THIS FILE RUN THE RISK OF BEING OVER-WRITTEN AT ANY TIME.
//
using System;
using UnityEngine;
using iGUI;
using ZennoNix;
using ZennoNix.Catalog.XMLModel;

/// <summary>
/// A dismissable information dialog with a title, a description, an icon and one action button.
/// Init wires the close and action buttons to raise Dismissed and ButtonClicked, each followed by a
/// click sound, and sets the default show sound and the plain button style. OnShow plays
/// OnShowSound. Callers fill in the text, icon and button label through the setters, and SetStyle
/// can add a reward suffix and a shiner to the button.
/// </summary>
public class iGUISmartPrefab_InformationPopup : SmartObjectBase, IDialog, IDismissableDialog {
	#region HIDE_SMART_PREFAB
	[HideInInspector]
	public iGUIImage image1;
	
	[HideInInspector]
	public iGUIPanel informationPopup;
	
	[HideInInspector]
	public iGUIContainer buttonBigBlueContainer;
	
	[HideInInspector]
	public iGUIButton continueButton;
	
	[HideInInspector]
	public iGUILabel continueButtonLabel;
	
	[HideInInspector]
	public iGUIContainer buttonCrossWhiteObjectContainer;
	
	[HideInInspector]
	public iGUIButton crossButton;
	
	[HideInInspector]
	public iGUILabel labelInfoText;
	
	[HideInInspector]
	public iGUIContainer objBadResultObjectContainer;
	
	[HideInInspector]
	public iGUIImage bgImage;
	
	[HideInInspector]
	public iGUIImageProxy ImageProxy;
	
	[HideInInspector]
	public iGUIImage imageShiner;
	#endregion
    public event Action<IDismissableDialog> Dismissed;
    public event Action<IDismissableDialog> ButtonClicked;
	
	public AudioManager.Effects OnShowSound;

	public iGUIElement GetRootElement() {
		return this.informationPopup;
	}

	public void OnShow(){
        GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(OnShowSound);
		InitOnShow ();
	}

    public void OnHide()
    {
    }
	
	protected override void Init ()
	{
		this.crossButton.clickCallback += OnCrossButtonClick;
		this.continueButton.clickCallback += OnButtonClick;
		// Assigning the public field here replaces any earlier value, so a different sound must be
		// set after Init.
		OnShowSound = AudioManager.Effects.OtherPopups;
		SetStyle (false, 0);
	}
	
	private void InitOnShow ()
	{
	}

    /// <summary>
    /// Raises Dismissed with this dialog, then plays the click sound even when there is no
    /// subscriber.
    /// </summary>
    private void OnCrossButtonClick(iGUIElement caller)
    {
        if(Dismissed != null)
        {
            Dismissed(this);
        }
        GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
    }

    private void OnButtonClick(iGUIElement caller)
    {
        if (ButtonClicked != null)
        {
            ButtonClicked(this);
        }
        GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
    }

    public void SetTitle(string title)
    {
        this.informationPopup.label.text = title;
    }

    public void SetDescription(string description)
    {
        this.labelInfoText.label.text = description;
    }

    public void SetIcon(Asset asset)
    {
        this.ImageProxy.LoadImageFromAsset(asset, iGUIImageProxy.AnchorPosition.Center, iGUIImageProxy.ScaleMode.NoScale);
    }

    /// <summary>
    /// Wraps a bare path in a new Asset, so both overloads load through the same proxy call,
    /// centred and unscaled.
    /// </summary>
    public void SetIcon(string icon)
    {
        Asset asset = new Asset();
        asset.Path = icon;
        this.ImageProxy.LoadImageFromAsset(asset, iGUIImageProxy.AnchorPosition.Center, iGUIImageProxy.ScaleMode.NoScale);
    }

    public void SetButtonLable(string label)
    {
        this.continueButtonLabel.label.text = label;
    }

    /// <summary>
    /// Appends to whatever the label already holds, so set the label with SetButtonLable first and
    /// call this once: label Share with reward 5 becomes Share +5, and a second call would add
    /// another +5. With the bonus the label narrows to 0.8 width and the shiner shows; otherwise
    /// the label is full width and the shiner is hidden.
    /// </summary>
    public void SetStyle(bool isButtonSharePlus, int sharingShainersCountReward)
    {
        if (isButtonSharePlus)
        {
            this.continueButtonLabel.label.text += " +" + sharingShainersCountReward.ToString();
            this.imageShiner.enabled = true;
            this.continueButtonLabel.setWidth(0.8f);
        }
        else
        {
            this.imageShiner.enabled = false;
            this.continueButtonLabel.setWidth(1.0f);
        }
    }
}
