/*
 * Shows the player's cash, coins, energy, stamina, experience, level and visitors in an iGUI
 * panel, and turns clicks on the four More buttons into public events. Init links each button to a
 * handler that raises the matching event. It then subscribes PlayClickSound to every event, so
 * each click plays the button sound as well as reaching outside listeners. Setters write a value
 * to its label and, for bars, to the progress bar. The matching SetMax or SetExpToNextLevel call
 * sets that bar's range, starting from zero.
 */
using iGUI;
using System;
using ZennoNix;

public class iGUISmartPrefab_ResourcesPanel : SmartObjectBase
{
	//All iGUI members/elements of Prefab is tagged with HideInInspector attributes
	[UnityEngine.HideInInspector]
	public iGUIContainer resourcesContainer;
	[UnityEngine.HideInInspector]
	public iGUILabel cashAmountLabel;
	[UnityEngine.HideInInspector]
	public iGUIPanel cashPanel;
	[UnityEngine.HideInInspector]
	public iGUIImage cashIcon;
	[UnityEngine.HideInInspector]
	public iGUIButton moreCashButton;
	[UnityEngine.HideInInspector]
	public iGUILabel coinsAmountLabel;
	[UnityEngine.HideInInspector]
	public iGUIPanel coinsPanel;
	[UnityEngine.HideInInspector]
	public iGUIImage coinIcon;
	[UnityEngine.HideInInspector]
	public iGUIButton moreCoinsButton;
	[UnityEngine.HideInInspector]
	public iGUIProgressBar energyAmountPB;
	[UnityEngine.HideInInspector]
	public iGUILabel energyTimeLabel;
	[UnityEngine.HideInInspector]
	public iGUILabel energyAmountLabel;
	[UnityEngine.HideInInspector]
	public iGUIPanel energyPanel;
	[UnityEngine.HideInInspector]
	public iGUIImage energyIcon;
	[UnityEngine.HideInInspector]
	public iGUIButton moreEnergyButton;
	[UnityEngine.HideInInspector]
	public iGUIProgressBar expAmountPB;
	[UnityEngine.HideInInspector]
	public iGUILabel levelAmountLabel;
	[UnityEngine.HideInInspector]
	public iGUILabel expAmountLabel;
	[UnityEngine.HideInInspector]
	public iGUIPanel expPanel;
	[UnityEngine.HideInInspector]
	public iGUIImage expIcon;
	[UnityEngine.HideInInspector]
	public iGUIProgressBar staminaAmountPB;
	[UnityEngine.HideInInspector]
	public iGUILabel staminaTimeLabel;
	[UnityEngine.HideInInspector]
	public iGUILabel staminaAmountLabel;
	[UnityEngine.HideInInspector]
	public iGUIPanel staminaPanel;
	[UnityEngine.HideInInspector]
	public iGUIImage staminaIcon;
	[UnityEngine.HideInInspector]
	public iGUIButton moreStaminaButton;
	[UnityEngine.HideInInspector]
	public iGUILabel visitorAmountLabel;
	[UnityEngine.HideInInspector]
	public iGUIPanel visitorPanel;
	[UnityEngine.HideInInspector]
	public iGUIImage visitorIcon;
	[UnityEngine.HideInInspector]
	public iGUIProgressBar visitorAmountPB;

	override protected void Init()
	{
		//Init events
		moreCashButton.clickCallback += OnMoreCashButtonClick;
		moreCoinsButton.clickCallback += OnMoreCoinsButtonClick;
		moreEnergyButton.clickCallback += OnMoreEnergyButtonClick;
		moreStaminaButton.clickCallback += OnMoreStaminaButtonClick;

		// After this, every event holds at least PlayClickSound, so the null checks in the click
		// handlers pass.
		InitClicks();
	}

	void InitClicks()
	{
		MoreCashButtonClicked += PlayClickSound;
		MoreCoinsButtonClicked += PlayClickSound;
		MoreEnergyButtonClicked += PlayClickSound;
		MoreStaminaButtonClicked += PlayClickSound;
	}

	//Fires when player clicked "More" button on Cash resouce
	public event Action MoreCashButtonClicked;

	void OnMoreCashButtonClick(iGUIElement caller)
	{
		// An event with no subscribers is null, and invoking it would throw, so the check guards
		// calls made before InitClicks has run.
		if (MoreCashButtonClicked != null)
		{
			MoreCashButtonClicked();
		}
	}

	//Fires when player clicked More button on coins resource
	public event Action MoreCoinsButtonClicked;

	void OnMoreCoinsButtonClick(iGUIElement caller)
	{
		if (MoreCoinsButtonClicked != null)
		{
			MoreCoinsButtonClicked();
		}
	}

	//Fires when player clicked More button on energy resource
	public event Action MoreEnergyButtonClicked;

	void OnMoreEnergyButtonClick(iGUIElement caller)
	{
		if (MoreEnergyButtonClicked != null)
		{
			MoreEnergyButtonClicked();
		}
	}

	//Fires when player clecked More button on stamina
	public event Action MoreStaminaButtonClicked;

	void OnMoreStaminaButtonClick(iGUIElement caller)
	{
		if (MoreStaminaButtonClicked != null)
		{
			MoreStaminaButtonClicked();
		}
	}

	/** Visibility API */

	public void Show()
	{
		// Only the container's enabled flag changes. Panel flags, such as the one
		// HideVisitorsPanel clears, are left as they were.
		resourcesContainer.enabled = true;
	}

	public void Hide()
	{
		resourcesContainer.enabled = false;
	}

	/// <summary>
	/// No other method in this class enables the visitor panel again.
	/// </summary>
	public void HideVisitorsPanel()
	{
		visitorPanel.enabled = false;
	}

	/** API for stamina*/

	public void SetStamina(int stamina)
	{
		// Label and bar are updated together. The bar's range comes from SetMaxStamina, so a
		// stamina of 5 with a maximum of 20 puts the bar at 5 of 20.
		staminaAmountLabel.label.text = stamina.ToString();
		staminaAmountPB.value = stamina;
	}

	public void SetMaxStamina(int newMaxStamina)
	{
		staminaAmountPB.max = newMaxStamina;
		// The lower bound is reset to 0 on every call, so the bar always spans from 0 to the given
		// maximum.
		staminaAmountPB.min = 0;
	}

	public void SetSecondsTillStaminaIncrease(int secondsTillIncrease)
	{
		// The label shows only the formatted countdown. Nothing here changes stamina when the
		// countdown reaches zero.
		staminaTimeLabel.label.text = iGUIZennoNixHelper.FormTimeStringWithSeconds(secondsTillIncrease);
	}

	/** API for energy */

	public void SetEnergy(int energy)
	{
		// Uses the same pattern as stamina. The bar's range comes from SetMaxEnergy.
		energyAmountLabel.label.text = energy.ToString();
		energyAmountPB.value = energy;
	}

	public void SetMaxEnergy(int newMaxEnergy)
	{
		energyAmountPB.max = newMaxEnergy;
		energyAmountPB.min = 0;
	}

	public void SetSecondsTillEnergyIncrease(int secondsTillIncrease)
	{
		energyTimeLabel.label.text = iGUIZennoNixHelper.FormTimeStringWithSeconds(secondsTillIncrease);
	}

	/** API for coins */

	public void SetCoins(int coins)
	{
		// Coins and money have no bar, so only the label text changes.
		coinsAmountLabel.label.text = coins.ToString();
	}

	/** API for money */

	public void SetMoney(int money)
	{
		cashAmountLabel.label.text = money.ToString();
	}

	/** API for experience */

	public void SetExperience(int exp)
	{
		// The bar measures experience against the amount set by SetExpToNextLevel. The level
		// itself is shown separately by SetLevel.
		expAmountLabel.label.text = exp.ToString();
		expAmountPB.value = exp;
	}

	public void SetExpToNextLevel(int expToNextLevel)
	{
		expAmountPB.max = expToNextLevel;
		expAmountPB.min = 0;
	}

	public void SetLevel(int level)
	{
		levelAmountLabel.label.text = level.ToString();
	}

	void PlayClickSound() {
		// Plays through the game's shared AudioManager instance, so the sound does not depend on
		// which button was clicked.
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
	}
}
