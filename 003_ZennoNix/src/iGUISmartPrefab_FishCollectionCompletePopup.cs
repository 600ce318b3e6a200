/*
 * Popup telling the player a fish collection is complete. SetValues fills in the translated title,
 * a text containing the collection's title, and a picture from resources. The cross button
 * dismisses the popup. The share button only raises ShareButtonClicked and leaves the popup open.
 */
using System;
using UnityEngine;
using ZennoNix;
using ZennoNix.Catalog;
using iGUI;

[iGUIRegisterPrefab("Prefabs/iGUI/iGUIPrefab_FishCollectionPopup", instanceLimit = 1)]
public class iGUISmartPrefab_FishCollectionCompletePopup : SmartObjectBase, IDialog, IDismissableDialog {

    [HideInInspector]
    public iGUI.iGUIPanel fishCollectionPopup;

    [HideInInspector]
    public iGUI.iGUIButton shareButton;
    [HideInInspector]
    public iGUI.iGUILabel shareButtonLabel;
    [HideInInspector]
    public iGUI.iGUIButton crossButton;
    [HideInInspector]
    public iGUI.iGUILabel labelInfoText;

    [HideInInspector]
    public iGUIImageProxy imageProxy;
    [HideInInspector]
    public iGUI.iGUIImage bgImage;

    public event Action<IDismissableDialog> ShareButtonClicked;
    public event Action<IDismissableDialog> Dismissed;

    public iGUI.iGUIElement GetRootElement() {
        return fishCollectionPopup;
    }

    public void OnShow() {
    }

    public void OnHide() {
    }

    private void crossButton_Click(iGUIElement caller) {
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
        this.Dismiss();
    }

    private void shareButton_Click(iGUIElement caller) {
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
		if (ShareButtonClicked != null) {
			ShareButtonClicked(this);
		}
    }

    /// <summary>
    /// Buttons are wired after the base init, and each handler plays the click sound before acting.
    /// </summary>
    protected override void Init() {
        base.Init();
        crossButton.clickCallback += crossButton_Click;
        shareButton.clickCallback += shareButton_Click;
    }

    protected void OnDismiss() {
        if (Dismissed != null) {
            Dismissed(this);
        }
    }

    /// <summary>
    /// Dismissed is raised before the root element is detached from its parent container, so
    /// listeners run while the popup is still attached.
    /// </summary>
    public void Dismiss() {
        this.OnDismiss();
        var rootElement = this.GetRootElement();
        var container = rootElement.GetParentContainer();
        container.removeElement(rootElement);
    }
    
    public void SetValues(FishSpeciesCollection collection) {
        this.fishCollectionPopup.label.text = Localization.Translate("IDS_POPUP_FISH_COLLECTION_COMPLETE_TITLE");
        this.labelInfoText.label.text = Localization.Translate("IDS_POPUP_FISH_COLLECTION_COMPLETE_TEXT", collection.XmlModel.Title);
        // The image is scaled to fit, or kept at original size where that applies, and is centred.
        imageProxy.LoadImageFromResources("image_fish_collection_comlete", iGUIImageProxy.AnchorPosition.Center, iGUIImageProxy.ScaleMode.ScaleToFitOrOriginal);
    }

}
