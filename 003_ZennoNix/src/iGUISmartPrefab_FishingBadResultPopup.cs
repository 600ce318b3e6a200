/*
 * Popup shown after a failed fishing attempt. SetResult maps a BadResultType to a translated
 * title, a translated text and an icon loaded from Resources. Three parallel switches do the
 * lookups. OnShow plays the bad-result sound, and the dismiss callback is attached to both the
 * continue and cross buttons along with a click sound.
 */
using UnityEngine;
using ZennoNix;
using ZennoNix.Catalog;
using iGUI;

[iGUIRegisterPrefab("Prefabs/iGUI/iGUIPrefab_FisheryInformationPopup", instanceLimit = 1)]
public class iGUISmartPrefab_FishingBadResultPopup : SmartObjectBase, IDialog {

    /// <summary>
    /// Each value needs a case in all three lookup switches; a value missing from a switch hits the
    /// default assert and gets an empty string.
    /// </summary>
    public enum BadResultType {
        FISH_RELEASED_BAIT_LOST,
        LINE_BROKEN_BAIT_LOST,
        FISH_ESCAPED_BAIT_LOST,
        FISH_TOO_BIG_BAIT_LOST,
        ROD_BROKEN,
        CRAP_COUGHT
    }

    [HideInInspector]
    public iGUI.iGUIPanel informationPopup;
    [HideInInspector]
    public iGUI.iGUIContainer buttonBigBlueContainer;
    [HideInInspector]
    public iGUI.iGUIButton continueButton;
    [HideInInspector]
    public iGUI.iGUILabel continueButtonLabel;
    [HideInInspector]
    public iGUI.iGUIContainer buttonCrossWhiteObjectContainer;
    [HideInInspector]
    public iGUI.iGUIButton crossButton;
    [HideInInspector]
    public iGUI.iGUILabel labelInfoText;
    [HideInInspector]
    public iGUI.iGUIContainer objBadResultObjectContainer;
    [HideInInspector]
    public iGUI.iGUIImage imageIcon;

    public iGUI.iGUIElement GetRootElement() {
        return informationPopup;
    }

    /// <summary>
    /// Plays the bad-result sound each time the popup is shown.
    /// </summary>
    public void OnShow() {
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.BadFishingResultPopup);
    }

    public void OnHide() {
    }

    /// <summary>
    /// The title, text and icon all come from the same resultType, so they always match.
    /// </summary>
    public void SetResult(BadResultType resultType) {
		
        this.informationPopup.label.text = GetTitleForResultType(resultType);
        this.labelInfoText.label.text = GetTextForResultType(resultType);
        // The loaded resource is cast to Texture2D for the icon image.
        this.imageIcon.image = (Texture2D)Resources.Load(GetResourceNameForResultType(resultType));
    }

    private string GetResourceNameForResultType(BadResultType resultType) {
        switch (resultType) {
        case BadResultType.CRAP_COUGHT:
            return "icon_br_crap";
        case BadResultType.FISH_ESCAPED_BAIT_LOST:
            return "icon_br_fish_escaped";
        case BadResultType.FISH_RELEASED_BAIT_LOST:
            return "icon_br_fish_released";
        case BadResultType.FISH_TOO_BIG_BAIT_LOST:
            return "icon_br_fish_lost";
        case BadResultType.LINE_BROKEN_BAIT_LOST:
            return "icon_br_line_break";
        case BadResultType.ROD_BROKEN:
            return "icon_br_rod_break";
        default:
            // After the assert, an empty resource name is returned for an unhandled value.
            IxleNor.Debug.Assert(false, "Unexpected BadResultType value.");
            return string.Empty;
        }
    }

    private string GetTextForResultType(BadResultType resultType) {
        switch (resultType) {
        case BadResultType.CRAP_COUGHT:
            return Localization.Translate("IDS_DIALOG_FISHING_RESULT_ALGAE_TEXT");
        case BadResultType.FISH_ESCAPED_BAIT_LOST:
            return Localization.Translate("IDS_DIALOG_FISHING_RESULT_ESCAPE_TEXT");
        case BadResultType.FISH_RELEASED_BAIT_LOST:
            return Localization.Translate("IDS_DIALOG_FISHING_RESULT_RELEASE_TEXT");
        case BadResultType.FISH_TOO_BIG_BAIT_LOST:
            return Localization.Translate("IDS_DIALOG_FISHING_RESULT_TOO_BIG_TEXT");
        case BadResultType.LINE_BROKEN_BAIT_LOST:
            return Localization.Translate("IDS_DIALOG_FISHING_RESULT_LINE_BROKEN_TEXT");
        case BadResultType.ROD_BROKEN:
            return Localization.Translate("IDS_DIALOG_FISHING_RESULT_ROD_BROKEN_TEXT");
        default:
            IxleNor.Debug.Assert(false, "Unexpected BadResultType value.");
            return string.Empty;
        }
    }

    private string GetTitleForResultType(BadResultType resultType) {
        switch (resultType) {
        case BadResultType.CRAP_COUGHT:
            return Localization.Translate("IDS_DIALOG_FISHING_RESULT_ALGAE_TITLE");
        case BadResultType.FISH_ESCAPED_BAIT_LOST:
            return Localization.Translate("IDS_DIALOG_FISHING_RESULT_ESCAPE_TITLE");
        case BadResultType.FISH_RELEASED_BAIT_LOST:
            return Localization.Translate("IDS_DIALOG_FISHING_RESULT_RELEASE_TITLE");
        case BadResultType.FISH_TOO_BIG_BAIT_LOST:
            return Localization.Translate("IDS_DIALOG_FISHING_RESULT_TOO_BIG_TITLE");
        case BadResultType.LINE_BROKEN_BAIT_LOST:
            return Localization.Translate("IDS_DIALOG_FISHING_RESULT_LINE_BROKEN_TITLE");
        case BadResultType.ROD_BROKEN:
            return Localization.Translate("IDS_DIALOG_FISHING_RESULT_ROD_BROKEN_TITLE");
        default:
            IxleNor.Debug.Assert(false, "Unexpected BadResultType value.");
            return string.Empty;
        }
    }

	/// <summary>
	/// Takes an element parameter only to match iGUIEventCallback, so it can be added to
	/// clickCallback.
	/// </summary>
	private void PlaySound(iGUIElement element) {
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
    }

    /// <summary>
    /// Subscribes with +=, so callback runs before the click sound on each button, and calling this
    /// twice subscribes both again.
    /// </summary>
    public void AddDismissTapCallback(iGUIEventCallback callback) {
        continueButton.clickCallback += callback;
		continueButton.clickCallback += PlaySound;
        crossButton.clickCallback += callback;
		crossButton.clickCallback += PlaySound;
    }

}
