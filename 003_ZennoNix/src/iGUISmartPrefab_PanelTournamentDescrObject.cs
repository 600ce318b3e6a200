/*
 * Shows one tournament's details and lets the player enter it. SetTournament resets the shown
 * place to first, fills in the name, player count, duration and victory condition, chooses which
 * action row is visible, and builds the prize list for that place. A tournament can have a repeat
 * period. If that period has not yet elapsed since the player's last entry, a countdown and a
 * pay-to-skip button replace the compete button. Update keeps refreshing that row until the period
 * runs out. The horizontal scroll steps through places 0 to 2, swapping the medal and the prize
 * widgets. SetTournament uses the timer, buttons and scroll that Init creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using iGUI;
using ZennoNix;
using ZennoNix.Catalog;
using ZennoNix.Common;
using ZennoNix.UserProfile;
using ZennoNix.ShopAndInventory;

public class iGUISmartPrefab_PanelTournamentDescrObject : SmartObjectBase
{
	[HideInInspector]
	public iGUIPanel panelTournamentDescrObjectContainer;
	[HideInInspector]
	public iGUIButton buttonCross;
	[HideInInspector]
	public iGUILabel labelDuration;
	[HideInInspector]
	public iGUILabel labelPlayersCount;
	[HideInInspector]
	public iGUILabel labelName;
	[HideInInspector]
	public iGUILabel labelCondition;
	[HideInInspector]
	public iGUIContainer containerCompeteActions;
	[HideInInspector]
	public iGUIContainer containerSpeedupActions;
	[HideInInspector]
	public iGUIContainer containerTournamentInfo;
	[HideInInspector]
	public iGUIContainer containerMedalImage;
	[HideInInspector]
	public iGUIContainer containerPrizes;
	[HideInInspector]
	public iGUIContainer scrollContainer;
	
	SmartPrefab<iGUISmartPrefab_InGameTimerObject> m_timer;
	SmartPrefab<iGUISmartPrefab_ButtonSmallLongGreenCurrencyObject> m_buttonNow;
	SmartPrefab<iGUISmartPrefab_ButtonSmallLongGreenCurrencyObject> m_buttonCompete;
	SmartPrefab<iGUISmartPrefab_ObjHorizontalScrollObject> m_scroll;
	
	/// <summary>
	/// Widgets for the prizes of the place currently shown; they are removed and rebuilt on every
	/// place change.
	/// </summary>
	List<SmartPrefab<iGUISmartPrefab_PrizeObject>> m_prizes = new List<SmartPrefab<iGUISmartPrefab_PrizeObject>>();
	
	/// <summary>
	/// Index of the shown finishing place, with 0 for first; it indexes both medalImages and
	/// m_tournament.Prizes.
	/// </summary>
	int m_place;
	FishingLocation m_location;
	Tournament m_tournament;
	iGUIImageProxy m_medalImage;
    ManagementGUIDirector m_guiDirector;

    /// <summary>
    /// While the countdown row is visible, FillButtons runs every frame so the timer and the skip
    /// cost stay current. Once the period has elapsed it switches back to the compete row, and
    /// these calls stop. It reads m_tournament, so it depends on SetTournament having run.
    /// </summary>
    void Update()
	{
		if(containerSpeedupActions.enabled == true)
			FillButtons();
	}

    public void SetManagementGUIDirector(ManagementGUIDirector GUIDirector)
    {
        m_guiDirector = GUIDirector;
    }
	
	protected override void Init()
	{
		// The timer and the skip-now button share containerSpeedupActions, while the compete
		// button sits in its own container, so enabling one container and disabling the other
		// swaps the rows.
		m_timer = SmartPrefab<iGUISmartPrefab_InGameTimerObject>.Create(containerSpeedupActions);
        m_timer.GuiElement.setPosition(new Vector2(0.0f, 0.5f));
        m_timer.GuiElement.setWidth(70.0f);

        m_buttonNow = SmartPrefab<iGUISmartPrefab_ButtonSmallLongGreenCurrencyObject>.Create(containerSpeedupActions);
        m_buttonNow.GuiElement.setPosition(new Vector2(0.0f, 0.5f));
        m_buttonNow.GuiElement.setWidth(95.0f);
        m_buttonNow.Script.Clicked += CompeteNow_clicked;
        m_buttonNow.Script.Clicked += PlayClickSound;
		
		m_buttonCompete = SmartPrefab<iGUISmartPrefab_ButtonSmallLongGreenCurrencyObject>.Create(containerCompeteActions);
        m_buttonCompete.GuiElement.setPosition(new Vector2(0.5f, 0.5f));
        m_buttonCompete.GuiElement.setWidth(1.0f);
        m_buttonCompete.Script.Clicked += Compete_clicked;
        m_buttonCompete.Script.Clicked += PlayClickSound;
		
		m_scroll = SmartPrefab<iGUISmartPrefab_ObjHorizontalScrollObject>.Create(scrollContainer);
		m_scroll.GuiElement.setPositionAndSize(new Rect(0.0f, 0.5f, 1.0f, 1.0f));
		
		// Place changes go through FillPrizesForPlace, which also enables or disables these
		// arrows; this keeps m_place within 0..2 as long as the scroll respects that state.
		m_scroll.Script.LeftClicked += delegate(SmartObjectBase a) {
			--m_place;
			FillPrizesForPlace();
		};
        m_scroll.Script.LeftClicked += PlayClickSound;
		
		m_scroll.Script.RightClicked += delegate(SmartObjectBase a) {
			++m_place;
			FillPrizesForPlace();
		};
        m_scroll.Script.RightClicked += PlayClickSound;
    }

    public void PlayClickSound(SmartObjectBase sender)
    {
        GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
    }

	public void SetTournament(Tournament tournament, FishingLocation location)
	{
		// Each new tournament starts on first place. The fields are set before the Fill calls,
		// because all of them read m_tournament.
		m_place = 0;
		m_location = location;
		m_tournament = tournament;
		
		FillTournamentInfo();
		FillButtons();
		
		FillPrizesForPlace();
	}

	private void FillTournamentInfo()
	{
		labelName.label.text = m_tournament.XmlModel.Name;
		labelPlayersCount.label.text = m_tournament.XmlModel.PlayersNumber.ToString();
		labelDuration.label.text = m_tournament.XmlModel.Duration.ToString() + " minutes";
		labelCondition.label.text = MiscLogicHelper.GetTournamentVictoryConditionText(m_tournament);
	}
	
	private void FillButtons()
	{
		// TimePeriod is read as minutes. A value of 0 means there is no waiting period, so the
		// compete row is shown.
		if(m_tournament.XmlModel.TimePeriod != 0)
		{
			// Single throws unless exactly one tournament stat in the profile matches this
			// tournament's id.
			var stat = GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().Profile.Stats.Tournaments.Objects
				.Single(ts => ts.TournamentDescription.XmlModel.id.Equals(m_tournament.XmlModel.id));
			var availableTournFreq = TimeSpan.FromMinutes((double)m_tournament.XmlModel.TimePeriod);
			// Example: with a TimePeriod of 60 and the last entry 20 minutes ago, LastTime plus 60
			// minutes is still ahead of MainTimer.Now, so the countdown shows 40 minutes left out
			// of 60.
			if(stat.LastTime.Add(availableTournFreq).CompareTo(MainTimer.Now) > 0) // time not expired
			{
				containerCompeteActions.enabled = false;
				containerSpeedupActions.enabled = true;
				
				var timeLeft = stat.LastTime.Add(availableTournFreq) - MainTimer.Now;
				
				m_timer.Script.SetTimeLeft(timeLeft, availableTournFreq); 
				
				// The skip price comes from the tournament manager and is shown in the Money
				// currency.
				int coins = GameObjectGameSingleton<UserProfileManager>.GetInstance().Tournaments.CalculateTournamentSpeedupCost(m_tournament);
				m_buttonNow.Script.SetLabel(Localization.Translate("IDS_TOURNAMENT_PANEL_BUTTON_NOW"), coins.ToString(), Currency.Money);
				// Returning here leaves the hidden compete button's label as it was.
				return;
			}
			else
			{
				containerCompeteActions.enabled = true;
				containerSpeedupActions.enabled = false;
			}
		}
		else
		{
			containerCompeteActions.enabled = true;
			containerSpeedupActions.enabled = false;
		}
		
		
		
		// The label's amount and currency follow the entry fee's runtime type. An invitation fee
		// shows no amount, and any other fee type leaves the label unchanged.
		var entryFee = m_tournament.EntryFee;
		
		string buttonLabel = Localization.Translate("IDS_TOURNAMENT_PANEL_BUTTON_COMPETE");
		
		if(entryFee is EntryFeeCoins)
			m_buttonCompete.Script.SetLabel(buttonLabel, ((EntryFeeCoins)entryFee).Amount.ToString(), Currency.Coins);
		else if(entryFee is EntryFeeMoney)
			m_buttonCompete.Script.SetLabel(buttonLabel, ((EntryFeeMoney)entryFee).Amount.ToString(), Currency.Money);
		else if(entryFee is EntryFeeInvitation)
			m_buttonCompete.Script.SetLabel(buttonLabel, string.Empty, Currency.Invitation);
	}
	
	private void FillPrizesForPlace()
	{
		// The left arrow is active only above place 0 and the right arrow only below place 2, so
		// three places are reachable, matching the three medal images. Example: after one right
		// click, m_place is 1 and both arrows are active.
		m_scroll.Script.SetButtonsActive(m_place > 0, m_place < 2);
		
		string[] medalImages = new string[3] { "icon_medal_gold_big",
											  "icon_medal_silver_big",
											  "icon_medal_bronze_big" };
		
		// The medal proxy is created on the first call and reused afterwards.
		if(m_medalImage == null)
			m_medalImage = iGUIImageProxy.CreateImageProxyFromResources(medalImages[m_place], containerMedalImage);
		else
			m_medalImage.LoadImageFromResources(medalImages[m_place]);
		
		Reward prize = m_tournament.Prizes[m_place];
		
		// Old prize widgets are removed before new ones are added, so each place shows only its
		// own rewards.
		RemoveResourcePrizes();
		
		// Resources with a value of zero are skipped. The order is coins, money, reputation,
		// experience, then fish species and inventory items.
		if(prize.XmlModel.Coins != 0)
			AddResourcePrize(Currency.Coins, prize.XmlModel.Coins);
		
		if(prize.XmlModel.Money != 0)
			AddResourcePrize(Currency.Money, prize.XmlModel.Money);
		
		if(prize.XmlModel.Reputation != 0)
			AddResourcePrize(Currency.Reputation, prize.XmlModel.Reputation);
		
		if(prize.XmlModel.Expirience != 0)
			AddResourcePrize(Currency.Experience, prize.XmlModel.Expirience);
		
		foreach(var fishSpecies in prize.FishSpecies)
			AddItemPrize(fishSpecies.XmlModel.Image);
		
		foreach(var itemsPack in prize.InventoryItems)
			AddItemPrize(itemsPack.Item.Image);
	}
	
	private void AddResourcePrize(Currency currency, int amount)
	{
		SmartPrefab<iGUISmartPrefab_PrizeObject> prizeObj = SmartPrefab<iGUISmartPrefab_PrizeObject>.Create(containerPrizes);
		
		prizeObj.Script.SetAmount(amount.ToString());
		prizeObj.Script.SetResourceIcon(currency);
		
        prizeObj.GuiElement.setPosition(new Vector2(0.5f, 0.5f));
		
		m_prizes.Add(prizeObj);
		
		// The assertion allows at most three prize widgets per place, resource and item prizes
		// counted together.
		IxleNor.Debug.Assert(m_prizes.Count <= 3);
	}
	
	private void AddItemPrize(ZennoNix.Catalog.XMLModel.Asset image)
	{
		SmartPrefab<iGUISmartPrefab_PrizeObject> prizeObj = SmartPrefab<iGUISmartPrefab_PrizeObject>.Create(containerPrizes);
		
		prizeObj.Script.SetItemIcon(image);

        prizeObj.GuiElement.setPosition(new Vector2(0.5f, 0.5f));

        m_prizes.Add(prizeObj);
		
		IxleNor.Debug.Assert(m_prizes.Count <= 3);
	}
	
	/// <summary>
	/// Despite its name, this removes every widget in m_prizes from containerPrizes, item prizes
	/// included, and then empties the list.
	/// </summary>
	private void RemoveResourcePrizes()
	{
		foreach(var prizeObj in m_prizes)
			containerPrizes.removeElement(prizeObj.GuiElement);
		m_prizes.Clear();
	}

	private void Compete_clicked(SmartObjectBase sender)
	{
		var manager = GameObjectGameSingleton<UserProfileManager>.GetInstance().Tournaments;
		
		// On success the entry is recorded with the manager before the mini-game scene is launched
		// with this tournament.
		if(manager.CanCompeteTournament(m_tournament) == true)
		{
			manager.CompeteTournament(m_tournament);
			LaunchMiniGame();
		}
		else
		{
            // The not-enough-coins handler gets a callback that hides the local map through
            // m_guiDirector, so SetManagementGUIDirector must have been called for that callback
            // to work.
            GameObjectSceneSingleton<ResourceSpendController>.GetInstance().HandleNotEnoughCoins(true, () => m_guiDirector.HideLocalMap());
		}
    }
	
	private void CompeteNow_clicked(SmartObjectBase sender)
	{
		var manager = GameObjectGameSingleton<UserProfileManager>.GetInstance().Tournaments;
		
		if(manager.CanSpeedupTournament(m_tournament) == true)
		{
			// There is no refresh here. The speedup row stays enabled, so the next Update re-runs
			// FillButtons and shows whatever state the speedup left.
			manager.SpeedupTournament(m_tournament);
		}
		else
		{
            GameObjectSceneSingleton<ResourceSpendController>.GetInstance().HandleNotEnoughMoney(true, () => m_guiDirector.HideLocalMap());
        }
	}
	
	/// <summary>
	/// Unlike the location panel's launch, the params here include the Tournament.
	/// </summary>
	private void LaunchMiniGame()
	{
		var miniGameParams = new Minigame.MiniGameParams
		{
			Location = m_location,
			Tournament = m_tournament,			
			SceneName = m_location.XmlModel.Scene,
		};

        SceneLoader.LaunchMiniGame(miniGameParams);
    }
}
