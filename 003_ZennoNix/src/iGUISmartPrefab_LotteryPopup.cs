/*
 * Lottery dialog showing a count of consecutive days and the single prize won. The count is drawn
 * with digit images loaded by name from Resources. The prize goes into one big prize object,
 * chosen by the first positive reward kind. The cross and share buttons raise Dismissed and
 * ShareButtonClicked with this dialog and play the click sound; OnShow plays the win sound.
 */
using System;
using iGUI;
using ZennoNix.Catalog;
using UnityEngine;
using IxleNor;

public class iGUISmartPrefab_LotteryPopup : SmartObjectBase, IDialog
{
	public event Action<IDialog> ShareButtonClicked;
	public event Action<IDialog> Dismissed;

	[HideInInspector] public iGUIPanel lotteryPopup;
	[HideInInspector] public iGUIButton lotteryCrossButton;
	[HideInInspector] public iGUIButton lotteryShareButton;
	[HideInInspector] public iGUILabel LotteryVisitedLabel;
	[HideInInspector] public iGUIImage imageDigit1;
	[HideInInspector] public iGUILabel labelShareButton;
	[HideInInspector] public iGUIImage imageDigit2;
	[HideInInspector] public iGUIContainer LotteryPrizeGizmo;

    public iGUIElement GetRootElement()
    {
        return lotteryPopup;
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
		lotteryCrossButton.clickCallback += OnCrossButtonClick;
		lotteryShareButton.clickCallback += OnShareButtonClick;
	}

	private void OnCrossButtonClick(iGUIElement caller)
	{
		if (Dismissed != null)
		{
			Dismissed(this);
		}
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
	}

	private void OnShareButtonClick(iGUIElement caller)
	{
		if (ShareButtonClicked != null)
		{
			ShareButtonClicked(this);
		}
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
	}


	void SetImageDigit(iGUIImage imageDigit, int digit)
	{
		IxleNor.Debug.Assert(digit < 10 && digit >= 0);
		// Digit textures are looked up by name; for example, digit 7 loads "icon_7". A missing
		// resource leaves the image null.
		imageDigit.image = Resources.Load(String.Format("icon_{0}", digit), typeof (Texture2D)) as Texture2D;
		imageDigit.enabled = true;
	}

	public void SetDaysNumber(int daysInRow)
	{
        IxleNor.Debug.Assert(daysInRow < 100 && daysInRow >= 0);
		
		// imageDigit1 holds the units and imageDigit2 the tens. For 42, digit1 shows 2 and digit2
		// shows 4; for 7, digit2 is hidden.
		SetImageDigit(imageDigit1, daysInRow % 10);
		
		if (daysInRow >= 10)
		{
			SetImageDigit(imageDigit2, daysInRow / 10);
		}
		else {
			imageDigit2.enabled = false;
		}
	}

	#region Prize

	public void SetPrize(Reward reward)
	{
		IxleNor.Debug.Assert(reward.GetPrizesCount() == 1, "LotteryPrize has more than one prize");
		var prizeObject = SmartPrefab<iGUISmartPrefab_PrizeBigObject>.Create(LotteryPrizeGizmo);
		// Checked in the order coins, money, reputation, inventory; only the first positive kind
		// is shown. For items, only the first entry's count and image are used.
		if (reward.XmlModel.Coins > 0)
		{
			prizeObject.Script.SetCoins(reward.XmlModel.Coins);
		}
		else if (reward.XmlModel.Money > 0)
		{
			prizeObject.Script.SetMoney(reward.XmlModel.Money);
		}
		else if (reward.XmlModel.Reputation > 0)
		{
			prizeObject.Script.SetReputation(reward.XmlModel.Reputation);
		}
		else if (reward.InventoryItems.Length > 0)
		{
			prizeObject.Script.SetInventory(reward.InventoryItems[0].Count, reward.InventoryItems[0].Item.Image);
		}
        else
        {
            IxleNor.Debug.Assert(false, "Unsupported lottery reward: " + reward);
        }
	}

	#endregion

}
