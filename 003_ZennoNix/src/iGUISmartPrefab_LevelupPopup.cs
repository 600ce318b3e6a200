/*
 * Level-up dialog that shows the new level, up to three newly unlocked items and a share button,
 * and plays the win sound when shown. Button clicks are only forwarded as events: the cross raises
 * Dismissed with this dialog and share raises ShareButtonClicked, so the owner decides how to
 * close or share. SetUnlockedItems rebuilds the reward area from the given profile each time it is
 * called.
 */
using System;
using iGUI;
using ZennoNix;
using ZennoNix.Catalog;
using ZennoNix.UserProfile;
using UnityEngine;
using IxleNor;

public class iGUISmartPrefab_LevelupPopup : SmartObjectBase, IDialog, IDismissableDialog
{
    public event SmartObjectEventHandler ShareButtonClicked;
    public event Action<IDismissableDialog> Dismissed;

	/// <summary>
	/// Format for the level label; for example, SetNewLevelValue(7) shows "level 7!".
	/// </summary>
	const string _levelLabel = "level {0}!";
	[HideInInspector] public iGUIPanel levelupPopup;
	[HideInInspector] public iGUIButton levelupCrossButton;
	[HideInInspector] public iGUIContainer levelupRewardGizmo;
	[HideInInspector] public iGUIButton levelupShareButton;
	[HideInInspector] public iGUIContainer buttonBigBlueContainer;
	[HideInInspector] public iGUILabel shareButtonLabel;
	[HideInInspector] public iGUIContainer buttonCrossWhiteObjectContainer;
	[HideInInspector] public iGUIImage imageReward;
	[HideInInspector] public iGUILabel levelLabelPrefix;
	[HideInInspector] public iGUILabel levelLabel;

    private static iGUISmartPrefab_LevelupPopup instance;

    public iGUIElement GetRootElement()
    {
        return levelupPopup;
    }

    public void OnShow()
    {
        GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.EpicWinPopup);
    }

    public void OnHide()
    {
    }

	protected override void Init()
	{
		shareButtonLabel.label.text = Localization.Translate("IDS_SHARE") + " +1";
		levelupCrossButton.clickCallback += OnCrossButtonClick;
		levelupShareButton.clickCallback += OnShareButtonClick;
	}

    private void OnCrossButtonClick(iGUIElement caller)
    {
        if (Dismissed != null)
        {
            Dismissed(this);
        }
    }

    private void OnShareButtonClick(iGUIElement caller)
    {
        if (ShareButtonClicked != null)
        {
            ShareButtonClicked(this);
        }
    }


	public void SetNewLevelValue(int levelValue)
	{
		levelLabel.label.text = string.Format(_levelLabel, levelValue);
	}


	public void SetUnlockedItems(UPProfile profile)
	{
		// Clearing first makes a repeated call replace the item objects rather than add to them.
		levelupRewardGizmo.removeAll();

		var unlocked = UnlockedItemsSearcher.SearchUnlockedItems(profile);
		// Stops at three items or at the end of the array, whichever comes first; with five
		// unlocked items, only the first three are shown.
		for (int i = 0; i < 3 && i < unlocked.Length; ++i)
		{
			var item = unlocked[i];
			var itemObject = SmartPrefab<iGUISmartPrefab_ItemObject>.Create(levelupRewardGizmo);
			itemObject.Script.SetBackColor(iGUISmartPrefab_ItemObject.BackColor.Yellow);
			itemObject.Script.SetItemImage(item.Image);
			itemObject.Script.SetItemName(item.Title);
			itemObject.GuiElement.setPosition(new Vector2(0.5f, 0.0f));
		}

		// When nothing is unlocked, the reward image is hidden.
		if (unlocked.Length == 0)
		{
			imageReward.enabled = false;
		}

	}


}
