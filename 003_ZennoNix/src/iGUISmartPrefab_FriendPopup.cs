/*
 * A generic popup with a title, description, optional remote icon and one action button. The cross
 * button raises Dismissed and the continue button raises ButtonClicked; each passes this popup to
 * subscribers and then plays a click sound, and callers subscribe to decide the outcome. OnShow
 * plays OnShowSound, which Init sets to the general popup effect, so a different sound must be
 * assigned after Init or Init will overwrite it.
 */
using ZennoNix.Catalog.XMLModel;
using ZennoNix;
using ZennoNix.Catalog;
using iGUI;
using UnityEngine;

/// <summary>
/// iGUISmartPrefabClass derived from base class SmartObjectBase.
/// All prefab instances must set and be bound to this type.
/// </summary>
public class iGUISmartPrefab_FriendPopup : SmartObjectBase, iGUI.IDialog
{
	#region Fields
    [HideInInspector]
    public iGUIPanel friendPopup;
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
	#endregion

	#region Delegates
	public event System.Action<IDialog> Dismissed;
	public event System.Action<IDialog> ButtonClicked;
	#endregion
	
	#region Public fields
	/// <summary>
	/// Played by OnShow. It is public so a caller can pick another effect.
	/// </summary>
	public AudioManager.Effects OnShowSound;
	#endregion
	
    #region Public methods
	public iGUIElement GetRootElement()
	{
	    return friendPopup;
	}
	public void OnShow()
	{
		AudioManager.GetInstance().PlaySound(OnShowSound);
	}
	public void OnHide()
	{
	}
	#endregion
	
	#region Protected methods
    protected override void Init()
    {
        crossButton.clickCallback += OnCrossButtonClick;
        continueButton.clickCallback += OnButtonClick;
        OnShowSound = AudioManager.Effects.OtherPopups;
    }
	#endregion
    
	#region Private methods
    void OnCrossButtonClick(iGUIElement caller)
    {
		// Subscribers run before the click sound, and the sound plays whether or not anyone
		// subscribed.
		if (Dismissed != null)
            Dismissed(this);
		AudioManager.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
    }
    void OnButtonClick(iGUIElement caller)
    {
		if (ButtonClicked != null)
            ButtonClicked(this);
		AudioManager.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
    }
	
	public void SetTitle(string title)
	{ 
        friendPopup.label.text 	= title;
	}
	public void SetDescription(string description)
	{
		labelInfoText.label.text = description;
	}
	/// <summary>
	/// Enables the proxy before loading. If the loader invokes the callback, the proxy is hidden
	/// again.
	/// </summary>
	public void SetIcon(string url)
	{
        ImageProxy.enabled              = true;

        ImageProxy.LoadImageFromURL(url, iGUIImageProxy.AnchorPosition.TopLeft,
                                    iGUIImageProxy.ScaleMode.NoScale, delegate {
            ImageProxy.enabled            = false;
        });

	}
	public void SetButtonLable(string label)
	{
		continueButtonLabel.label.text = label;
	}
	#endregion
}
