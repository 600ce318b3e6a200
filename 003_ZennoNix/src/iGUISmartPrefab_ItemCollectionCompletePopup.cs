/*
 * Drives the popup shown when an item collection is completed. It fills the quoted title and the
 * reward area from a collection and plays a sound when shown. It also lets the caller hook the
 * close and share buttons, each of which plays a click sound before running the caller's callback.
 */
using UnityEngine;
using ZennoNix.Catalog;
using ZennoNix.Common;
using iGUI;

public class iGUISmartPrefab_ItemCollectionCompletePopup : SmartObjectBase, IDialog
{
	#region Сomponents
	[HideInInspector]
	public iGUIPanel itemCollectionPopup;
	[HideInInspector]
	public iGUILabel itemCollectionLabel;
	[HideInInspector]
	public iGUIButton itemCollectionCrossButton;
	[HideInInspector]
	public iGUIContainer _buttonCrossWhiteObjectContainer;
	[HideInInspector]
	public iGUIButton itemCollectionShareButton;
	[HideInInspector]
	public iGUIContainer rewardContainer;

	#endregion

	public iGUIElement GetRootElement()
	{
		return itemCollectionPopup;
	}

	public void OnShow()
	{
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.EpicWinPopup);
	}

	public void OnHide()
	{
		
	}

	public void AddDismissTapCallback(iGUIEventCallback callback)
	{
		// The click sound is added before the caller's callback, so it is invoked first. Each call
		// adds another pair, so registering twice plays the sound twice.
		itemCollectionCrossButton.clickCallback += PlaySound;
		itemCollectionCrossButton.clickCallback += callback;
	}

	public void AddShareTapCallback(iGUIEventCallback callback)
	{
		itemCollectionShareButton.clickCallback += PlaySound;
		itemCollectionShareButton.clickCallback += callback;
	}

	private void PlaySound(iGUIElement element)
	{
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
	}

	public void SetItemCollection(LootsCollection collection)
	{
		itemCollectionLabel.label.text = "\"" + collection.XmlModel.Title + "\"";

		SetReward(collection.Reward);
	}

	private void SetReward(Reward reward)
	{
		RewardGUIHelper.SetReward(reward, itemCollectionPopup, rewardContainer);
	}
}
