/*
 * Runs one fishing session in a Unity scene as a per-frame state machine. Start first builds the
 * GUI director, then the sonar timer, the optional tournament, the profile wrappers and the helper
 * objects, in that order. Update runs the handler for the current GameState, then the shared
 * per-frame work: redrawing the GUI, stepping the CatchingLogic, and checking lottery, purchases
 * and quests. A cast picks a catchable, which the fish finder's sonar pick may steer, and a new
 * CatchingLogic decides the fight; entering ReviewingResult applies the outcome to tackle and
 * statistics. The GUI sends player input through the public On* methods and reads the catch,
 * tackle and resources through the getters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DateTime = System.DateTime;
using TimeSpan = System.TimeSpan;

using ZennoNix;
using ZennoNix.UserProfile;
using ZennoNix.Catalog;
using ZennoNix.Catalog.XMLModel;
using LootsCollection = ZennoNix.Catalog.LootsCollection;
using FishSpecies = ZennoNix.Catalog.FishSpecies;
using Minigame;
using iGUI;
using IxleNor;

/// <summary>
/// A MonoBehaviour whose instance InitGUIDirector stores in the static
/// MiniGameGUIDirector.LogicDirector.
/// </summary>
public class MiniGameLogicDirector : MonoBehaviour {
	private static readonly log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(MiniGameLogicDirector));

	/// <summary>
	/// States follow the order of one normal cast. LoggingOut is terminal: Update returns at once
	/// in it, and OnEnterGameState has no case for it.
	/// </summary>
	enum GameState {
		None,
		ReadyToCast,
		Casting,
		WaitingForBite,
		Fighting,
		ReviewingResult,
        LoggingOut
	}

	UserProfileManager m_profileManager;
	Minigame.FishingLocationWrapper m_location;
    Minigame.ProfileWrapper m_profile;
    Minigame.TournamentInstance m_tournamentInstance;

    /// <summary>
    /// Created when Casting is entered and kept after the fight, so the result getters and
    /// OnTakeFish, OnSellFish and OnDismissItemResult can read it until the next cast replaces it.
    /// </summary>
    Minigame.Catchable m_toCatch;

	/// <summary>
	/// Time of the last sonar refresh; a new pick is made only after FishFinderChangePeriod seconds
	/// have passed since then.
	/// </summary>
	DateTime m_lastSonarFishChange;
	/// <summary>
	/// The fish or loot the sonar currently shows, or null; the next cast consumes it and clears
	/// it.
	/// </summary>
	Minigame.Catchable m_sonarCatchable;

	Minigame.CatchingLogic m_catchingLogic;
	GameState m_gameState;

	QuestLogicHelper m_questLogicHelper;
	LotteryLogicHelper m_lotteryLogicHelper;
	Buy4MoneyLogicHelper m_buy4MoneyLogicHelper;
	TutorialLogicHelper m_tutorialLogicHelper;
	ZennoNix.Common.SessionEmergencyEventsHandler m_emergencyEventsHandler;

	/// <summary>
	/// Signed reel rotation added up since the last reel sound, reset once its size passes 30.
	/// </summary>
	float m_reelAngle;
	/// <summary>
	/// The aggression flag from the previous fight frame, so the aggression effect fires only when
	/// the fish turns aggressive.
	/// </summary>
	bool m_prevAggressive = false;

	//----------------------------------unity functions---------------------------------------------------


	void Start() {
		// Order matters: the GUI director must come first because later steps use GUIContainer and
		// MessagesContainer, and the tournament must come before quests because InitQuests sets up
		// the quest GUI by whether m_tournamentInstance is set.
		InitGUIDirector();
		InitSonar();
		InitTournament();
		InitProfile();
		InitQuests();
		InitLottery();
		InitBuy4MoneyLogicHelper ();
		InitTutorial ();
	}

	/// <summary>
	/// Resets the helpers and drops the references, then clears the static GUI director and tells
	/// the profile manager the player left, pairing with MovedToLocation in InitProfile.
	/// </summary>
	void OnDestroy() {
        if (m_emergencyEventsHandler != null) {
            m_emergencyEventsHandler.Die();
        }
        m_emergencyEventsHandler = null;

        if (m_questLogicHelper != null) {
            m_questLogicHelper.Reset();
        }
        m_questLogicHelper = null;

		if (m_buy4MoneyLogicHelper != null) {
			m_buy4MoneyLogicHelper.Reset ();
		}
        m_buy4MoneyLogicHelper = null;

		if (m_tutorialLogicHelper != null) {
			m_tutorialLogicHelper.Reset ();
		}
        m_tutorialLogicHelper = null;

		MiniGameGUIDirector.OnDestroy();
        GameObjectGameSingleton<UserProfileManager>.GetInstance().MovedOutOfLocation();
	}

	void Update() {
		// The early return also skips UpdateCommon, so after logout the GUI is no longer redrawn,
		// the fight is no longer stepped and no helper checks run.
		if (m_gameState == GameState.LoggingOut) {
			return;
		}

		switch(m_gameState) {
		    case GameState.None: UpdateNone(); break;
		    case GameState.ReadyToCast: UpdateReadyToCast(); break;
		    case GameState.Casting: UpdateCasting(); break;
		    case GameState.WaitingForBite: UpdateWaitingForBite(); break;
		    case GameState.Fighting: UpdateFighting(); break;
		    case GameState.ReviewingResult: ReviewingResult(); break;
		}

		// Runs in every state except LoggingOut and after the state handler, so a switch made this
		// frame is followed at once by a redraw and a CatchingLogic step.
		UpdateCommon();
	}

	//------------------------*----initializations functions---------------------------------------------

	void InitProfile() {
		// Both logout events go to OnLogout, which unsubscribes from both.
		GameObjectGameSingleton<UserSessionManager>.GetInstance().AutoLogoutEvent += OnLogout;
        GameObjectGameSingleton<UserSessionManager>.GetInstance().LogoutEvent += OnLogout;
		// The location is read from SceneLoader.GameParams, the same place as the tournament data.
		m_location = new Minigame.FishingLocationWrapper(SceneLoader.GameParams.Location);
        m_profileManager = GameObjectGameSingleton<UserProfileManager>.GetInstance();
        m_profile = new Minigame.ProfileWrapper();
		m_profileManager.MovedToLocation(SceneLoader.GameParams.Location);

		MiniGameGUIDirector.SetupLocationFeatures();
	}

    private void InitTournament() {
        // Tournament mode is on only when the scene params carry a tournament. A non-null
        // m_tournamentInstance turns off quests and lottery and sends caught fish to the
        // tournament bag.
        if(SceneLoader.GameParams.Tournament!=null) { 
            m_tournamentInstance=new Minigame.TournamentInstance(SceneLoader.GameParams.Tournament, SceneLoader.GameParams.CompetitorsProfiles);
            m_tournamentInstance.InitBots();
            m_tournamentInstance.StartFishing();
            GameEventsManager.SharedInstance.OnTournamentWasJoined(SceneLoader.GameParams.Tournament);
        }
    }

	void InitSonar() {
		// The sonar timer starts at scene start, so the first sonar pick waits one full
		// FishFinderChangePeriod.
		m_lastSonarFishChange = MainTimer.Now;
	}

	void InitGUIDirector() {
		// Needs a GameObject named "iGUI Root" with an iGUICode_01_LohNess component in the scene.
		GameObject lohness = GameObject.Find("iGUI Root");
		var eventManager = lohness.GetComponent<iGUICode_01_LohNess>();

        MiniGameGUIDirector.LogicDirector = this;
		MiniGameGUIDirector.GUIContainer = new FishingGUIContainer(eventManager.root1, eventManager.fishingScreen);
		MiniGameGUIDirector.MessagesContainer = new ZennoNix.Common.MessagesGUIContainer(MiniGameGUIDirector.GUIContainer);

		// Both helpers take MessagesContainer, so they must run after it is assigned above.
		InitEmergencyEventsHandler ();
		InitResourcesSpender ();
	}

    void InitQuests() {
		// The name gets a random numeric suffix from 0 to int.MaxValue - 1, because Unity's
		// integer Random.Range excludes its upper bound.
		m_questLogicHelper = new QuestLogicHelper ("MiniGameLogicDirector" + UnityEngine.Random.Range (0, int.MaxValue).ToString ());

		// Outside tournaments the quest helper gets the quest panel and shows the current quests.
		// In a tournament it gets a director without the panel.
		if (m_tournamentInstance == null) {
            m_questLogicHelper.SetGUIDirector(new ZennoNix.QuestGUIDirector(
            MiniGameGUIDirector.GUIContainer.GetDialogDisplayImpl(),
            MiniGameGUIDirector.GUIContainer.questsPanel,
            MiniGameGUIDirector.MessagesContainer));

			m_questLogicHelper.ShowUserCurrentQuestsOnPanel ();

			MiniGameGUIDirector.GUIContainer.questsPanel.Script.VisibilityButtonClicked += () => {
                bool flip = true;
				// XOR with true inverts the panel's visibility.
				MiniGameGUIDirector.GUIContainer.questsPanel.Script.Visibility ^= flip ;
			};

			// Any change in the quest panel reopens it if the player had hidden it.
			m_questLogicHelper.QuestsPanelChanged += () => {
				if (MiniGameGUIDirector.GUIContainer.questsPanel.Script.Visibility == false) {
					MiniGameGUIDirector.GUIContainer.questsPanel.Script.Visibility = true;
				}
			};
		} else {
            m_questLogicHelper.SetGUIDirector(new ZennoNix.QuestGUIDirector(
	            MiniGameGUIDirector.GUIContainer.GetDialogDisplayImpl(),
	            MiniGameGUIDirector.MessagesContainer));
		}
	}

	void InitTutorial() {
		m_tutorialLogicHelper = new TutorialLogicHelper ("TutorialLogicHelper" + UnityEngine.Random.Range(0, int.MaxValue).ToString());
		m_tutorialLogicHelper.SetGUIDirector(new ZennoNix.TutorialGUIDirector(MiniGameGUIDirector.GUIContainer.GetDialogDisplayImpl()));
	}

	void InitLottery() {
		m_lotteryLogicHelper = new LotteryLogicHelper ("MiniGameLogicDirector" + UnityEngine.Random.Range(0, int.MaxValue).ToString());
		m_lotteryLogicHelper.SetGUIDirector (new ZennoNix.LotteryGUIDirector (MiniGameGUIDirector.GUIContainer, MiniGameGUIDirector.MessagesContainer));
	}

	void InitBuy4MoneyLogicHelper() {
		m_buy4MoneyLogicHelper = new Buy4MoneyLogicHelper ("MiniGameLogicDirector" + UnityEngine.Random.Range(0, int.MaxValue).ToString());
		m_buy4MoneyLogicHelper.SetGUIDirector (new ZennoNix.Buy4MoneyGUIDirector (MiniGameGUIDirector.GUIContainer, MiniGameGUIDirector.MessagesContainer));
	}

	void InitEmergencyEventsHandler() {
		m_emergencyEventsHandler = new ZennoNix.Common.SessionEmergencyEventsHandler (MiniGameGUIDirector.MessagesContainer);
        // InternetManager receives the handler's strategies for a connection being restored and
        // for it being lost completely.
        ZennoNix.Common.InternetManager.GetInstance().Init(m_emergencyEventsHandler.RestoreInternetStrategy, m_emergencyEventsHandler.InternetLostCompletelyStrategy);
	}

	void InitResourcesSpender() {
		// A new GameObject hosts the ResourceSpendController. It is then fetched through the scene
		// singleton and given the message container and the GUI's add-more-coins and add-more-cash
		// callbacks.
		GameObject resourceSpender = new GameObject ();
		resourceSpender.AddComponent<ResourceSpendController> ();
		GameObjectSceneSingleton<ResourceSpendController>.GetInstance().Init(MiniGameGUIDirector.MessagesContainer, MiniGameGUIDirector.ShowAddMoreCoins, MiniGameGUIDirector.ShowAddMoreCash);
	}


    //--------------------------------------states functions-----------------------------------------------------

	void SwitchToGameState(GameState gameState) {
		// The enter hook runs before m_gameState is updated, so enter handlers still see the old
		// state in m_gameState.
		OnLeaveGameState(m_gameState);
		OnEnterGameState(gameState);
		m_gameState = gameState;
	}
		
	void OnLeaveGameState(GameState gameState) {
		switch(gameState) {
		    case GameState.None: break;
		    case GameState.ReadyToCast: break;
		    case GameState.Casting: break;
		    case GameState.WaitingForBite: break;
		    case GameState.Fighting: break;
		    case GameState.ReviewingResult: break;
		}
	}

	void OnEnterGameState(GameState gameState) {
		// LoggingOut has no case here, so switching to it runs no enter handler.
		switch(gameState) {
            case GameState.None:OnEnterStateNone(); break;
		    case GameState.ReadyToCast : OnEnterStateReadyToCast(); break;
		    case GameState.Casting: OnEnterStateCasting(); break;
		    case GameState.WaitingForBite: OnEnterStateWaitingForBite(); break;
		    case GameState.Fighting: OnEnterStateFighting(); break;
		    case GameState.ReviewingResult: OnEnterStateReviewingResult(); break;
		}
	}

    #region Here we go into huge switch/case tower logics

	/// <summary>
	/// None is the enum's default and so the field's starting value; the first frame moves on to
	/// ReadyToCast.
	/// </summary>
	void UpdateNone() {
        SwitchToGameState(GameState.ReadyToCast);
    }

	/// <summary>
	/// The tournament end is checked only in this state, so if time runs out mid-fight the
	/// tournament ends once the player is back to ReadyToCast.
	/// </summary>
	void UpdateReadyToCast() {
		UpdateFishfinder();
        CheckFinishTournament();		
	}

	void CheckBuy4Money() {
		if (m_buy4MoneyLogicHelper == null) {
			return;
		}
		// A newly purchased product is shown first; a pending transaction is processed only on
		// frames with nothing new to show.
		if (m_buy4MoneyLogicHelper.CanFetchNewPurchasedProduct()) {
			m_buy4MoneyLogicHelper.ShowNewPurchasedProduct ();
		} else {
			if (m_buy4MoneyLogicHelper.ShouldProceedPendingTransaction ()) {
				m_buy4MoneyLogicHelper.ProcessPendingTransaction ();
			}
		}
	}

	void CheckQuests() {
		// Quest dialogs appear only while the GUI exists and no other dialog is active.
		if (MiniGameGUIDirector.GUIContainer == null || MiniGameGUIDirector.GUIContainer.GetActiveDialog() != null) {
			return;
		}
		if (m_tournamentInstance != null) {
			return;
		}
		if (m_questLogicHelper == null) {
			return;
		}
		// A completed-quest prize takes priority over starting a new quest, and at most one of the
		// two happens per frame.
		if (m_questLogicHelper.IsNewCompletedQuestsAvailable()) {
			m_questLogicHelper.ShowCompletedQuestPrize ();
		} else if (m_questLogicHelper.IsNewQuestsAvailable ()) {
			m_questLogicHelper.BeginNewQuest ();
		}
	}

	void CheckLottery() {
		if (m_tournamentInstance != null) {
            return;
        }
		if (m_lotteryLogicHelper == null) {
			return;
		}
		// Outside tournaments, the helper shows a prize when it reports a new day in a row.
		if (m_lotteryLogicHelper.IsNextDayInRowBecame()) {
			m_lotteryLogicHelper.ShowLotteryPrize ();
		}
	}

	void UpdateFishfinder() {
		// A fish finder with no charge left is thrown out before the sonar refresh is considered.
		if (m_profile.Inventory.FishFinder !=null && m_profile.Inventory.FishFinder.Charge <= 0) {
			m_profileManager.ThrowOutCurrentFishFinder ();
		}
		
		if (m_profile.Inventory.FishFinder != null) {
			// CompareTo > 0 means a strictly later time. With a period of 10 s and a last change
			// at 12:00:00, the first frame after 12:00:10 makes a new pick.
			if (MainTimer.Now.CompareTo (m_lastSonarFishChange + TimeSpan.FromSeconds(Minigame.CatchableGenerationConstants.FishFinderChangePeriod)) > 0) {
				m_lastSonarFishChange = MainTimer.Now;
				// Uses the same generator as a real cast, with no forced species and no forced
				// loot. Crap results are dropped, so the sonar shows only fish, loot or nothing,
				// and the GUI is told even when the pick is null.
				m_sonarCatchable = Minigame.CatchableGenerationLogic.GenerateCatchableToCatch (m_location, m_profile.Inventory, GetWorkingChums (), m_profile.Level, null, false);
				if (m_sonarCatchable is Minigame.CrapInstance) {
					m_sonarCatchable = null;
				}
				MiniGameGUIDirector.OnChangeSonarCatchable (m_sonarCatchable);
			}
		}
	}

    void CheckFinishTournament() {
        if(m_tournamentInstance == null) {
            return;
        }
        
        // Needs both time up and IsFishing, then stops fishing, removes the bots, awards prizes by
        // place and tells the GUI. Place 0 counts as the win.
        if(m_tournamentInstance.TimeToFinish <= TimeSpan.FromSeconds(0) && m_tournamentInstance.IsFishing==true) {
            m_tournamentInstance.StopFishing();
            m_tournamentInstance.DestroyBots();

            ReceiveTournamentPrizes();

            MiniGameGUIDirector.OnTournamentEnd();

			if (m_tournamentInstance.PlayerPlace == 0) {
				GameEventsManager.SharedInstance.OnTournamentWasWon (m_tournamentInstance.Tournament);
			}

        }
    }

    private void ReceiveTournamentPrizes() {
        GameObjectGameSingleton<UserProfileManager>.GetInstance().Tournaments.FinishTournamentAtPlace(m_tournamentInstance.Tournament, m_tournamentInstance.PlayerPlace) ;
    }

	FishFood[] GetWorkingChums() {
		// Keeps the length and order of WorkingFishFoods; with no working chums the result is an
		// empty array.
		UPWorkingFishFood[] upargs = WorkingFishFoods;
		var chums = new FishFood[upargs.Length];
		for (int i = 0; i < chums.Length; i++) {
			chums [i] = upargs [i].FishFood;
		}

		return chums;
	}

	void UpdateCasting() {
        // Casting lasts a single frame, because OnEnterStateCasting does all the cast work when
        // the state is entered.
        SwitchToGameState(GameState.WaitingForBite);
    }

	void UpdateWaitingForBite() {
		// A bite is when the CatchingLogic enters PlayingWithFish.
		if (m_catchingLogic.GameState == Minigame.CatchingLogic.FishingState.PlayingWithFish) {
			SwitchToGameState (GameState.Fighting);
		}

	}

	void UpdateFighting() {
		// Any state other than PlayingWithFish ends the fight. The aggression check still runs on
		// that last frame.
		if ( m_catchingLogic.GameState != Minigame.CatchingLogic.FishingState.PlayingWithFish ) {
			SwitchToGameState(GameState.ReviewingResult);
		}

		CheckPlayAggressiveEffect();
	}

	void CheckPlayAggressiveEffect() {
		// Fires only when the flag goes from false to true, not on every aggressive frame.
		if (IsFishAggressive && m_prevAggressive == false) {
			GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.FishAggressive);
			MiniGameGUIDirector.OnFishAggressive ();
		}
		m_prevAggressive = IsFishAggressive;
	}

	void ReviewingResult() {

	}

	private void UpdateCommon() {
		MiniGameGUIDirector.Redraw();

		if (m_catchingLogic != null) {
			// Time.deltaTime is in seconds; the CatchingLogic is stepped only here, after the
			// state handler.
			m_catchingLogic.Update(Time.deltaTime);
		}

		CheckLottery ();
		CheckBuy4Money ();
		CheckQuests ();
    }
    #endregion

	//-------------------------------------states logic------------------------------------------------------

	void OnEnterStateNone() {
		// None is entered only through a logic error, so this only logs it.
		LOG.Error("Switching to state None, what means error in logic");
	}

	void OnEnterStateReadyToCast() {
		MiniGameGUIDirector.OnEnterStateReadyToCast();
	}

	void OnEnterStateCasting() {
		MiniGameGUIDirector.OnEnterStateCasting();
		// A loot sonar pick forces loot, a fish pick forces its species, and with no pick
		// generation is free. Any non-loot pick can be cast to FishInstance because
		// UpdateFishfinder never keeps a Crap pick.
		FishSpecies speciesOfFish = null;
		bool generateLoot = false;
		if ( m_sonarCatchable != null ) {		
			if ( m_sonarCatchable is Minigame.LootInstance ) {
				generateLoot = true;
			} else {
				Minigame.FishInstance fish = (Minigame.FishInstance)m_sonarCatchable;
				speciesOfFish = fish.SpecieOfFish;
			}
			m_sonarCatchable = null;
		}
		m_toCatch = Minigame.CatchableGenerationLogic.GenerateCatchableToCatch(m_location, m_profile.Inventory, GetWorkingChums(), m_profile.Level, speciesOfFish, generateLoot);
		// OnCast has already checked that this same amount can be spent; here it is spent.
		int staminaDecreaseValue = m_profileManager.GetStaminaDecreaseValueForCast(m_location.IsHot);
        GameObjectSceneSingleton<ResourceSpendController>.GetInstance().SpendStamina(staminaDecreaseValue);

		// Each cast uses one charge. Once it reaches zero, the next ReadyToCast update throws the
		// finder out.
		if ( m_profile.Inventory.FishFinder != null ) {			
			m_profile.Inventory.FishFinder.Charge--;
		}
	}

	void OnEnterStateWaitingForBite() {
		MiniGameGUIDirector.OnEnterStateWaitingForBite();
		// Each cast gets a new CatchingLogic built from the new catchable, so GameResult and the
		// fight getters always refer to the current cast.
		m_catchingLogic = new Minigame.CatchingLogic(m_toCatch, m_profile.Inventory, m_location);
	}

	void OnEnterStateFighting() {
		MiniGameGUIDirector.OnEnterStateFighting();
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.FishBite);

		// Reset so that a fish already aggressive on its first fight frame still triggers the
		// effect.
		m_prevAggressive = false;
	}

	void OnEnterStateReviewingResult() {
		MiniGameGUIDirector.OnEnterStateReviewingResult();

		if (GameResult == Minigame.CatchingLogic.FishingResult.FishTooBig) {  // For FishTooBig just lose lure, and switch to next one
            m_profileManager.LoseCurrentBaitOrLureAndCheckSwitchNext();
        } else if(GameResult == Minigame.CatchingLogic.FishingResult.FishLost ) {  // For FishLost just lose lure, and switch to next one
			m_profileManager.LoseCurrentBaitOrLureAndCheckSwitchNext();
        } else if(GameResult == Minigame.CatchingLogic.FishingResult.LineIsBroken) {  // For LineIsBroken lose lure, then move to the next Reel
            m_profileManager.LoseCurrentBaitOrLureAndCheckSwitchNext();
            m_profileManager.BreakCurrentReelAndSwitchToNext();
        } else if (GameResult == Minigame.CatchingLogic.FishingResult.RodIsBroken) {   // For RodIsBroken lose lure, move to the next Rod
            m_profileManager.LoseCurrentBaitOrLureAndCheckSwitchNext();
            m_profileManager.BreakCurrentRodAndSwitchToNext();
        } else if (GameResult == Minigame.CatchingLogic.FishingResult.FishRelesed) {   // For FishRelesed lose lure
			m_profileManager.LoseCurrentBaitOrLureAndCheckSwitchNext();

		} else if (GameResult == Minigame.CatchingLogic.FishingResult.FishCought) {    // For FishCought lose baits and save stats
			// Fish and loot each update their own statistics; any other catchable, such as crap,
			// updates none.
			Minigame.FishInstance fishInstance = m_toCatch as Minigame.FishInstance;
			if (fishInstance != null) {
				// Working chums come from the same profile-manager call as GetWorkingChums, turned
				// into FishFood here.
				var workingChumsArgs = m_profileManager.GetWorkingChumsForCurrentLocation ();
				var workingChumsList = new List<FishFood>();
				foreach(UPWorkingFishFood chumArg in workingChumsArgs ) {
					workingChumsList.Add( chumArg.FishFood );
				}

				m_profileManager.AddFishCoughtToStatistics(fishInstance.SpecieOfFish, 
					fishInstance.Weight,
					fishInstance.HasHardRoe,
					fishInstance.IsTrothy,
					m_location.Location, 
																m_profile.Inventory.Bait.Lure != null ? m_profile.Inventory.Bait.Lure.BaseItemType as Lure : null, 
																m_profile.Inventory.Bait.Baits != null ? m_profile.Inventory.Bait.Baits.BaseItemType as Baits : null, 
					workingChumsList.ToArray(), m_profile.Inventory.ReelAndLine.BaseItemType as ReelAndLine, m_profile.Inventory.Rod.BaseItemType as Rod);
				// In a tournament the fish also goes into the player's tournament bag.
				if (m_tournamentInstance != null) {
					m_tournamentInstance.Player.Bag.AddFish(m_toCatch as Minigame.FishInstance);
				}
			} else if (m_toCatch is Minigame.LootInstance) {
				m_profileManager.AddLootCoughtToStatistics(m_location.Location);
			}

			// On a catch, only a consumable bait is used up; a lure stays on.
			if (m_profile.Inventory.Bait.IsBait == true) {
				m_profileManager.LoseCurrentBaitOrLureAndCheckSwitchNext();
			}
		}
	}

    #region logout handling
    void OnLogout() 
    {
        // Switching runs the empty leave hook and no enter hook; from now on Update does nothing.
        // Unsubscribing keeps later logout events from calling this again.
        SwitchToGameState(GameState.LoggingOut);
        GameObjectGameSingleton<UserSessionManager>.GetInstance().AutoLogoutEvent -= OnLogout;
        GameObjectGameSingleton<UserSessionManager>.GetInstance().LogoutEvent -= OnLogout;
    }
    #endregion
    //------------------------------------------input actions-------------------------------------------------


    #region handling the input

    public void OnCast() {
		// The button's meaning depends on the state. In ReadyToCast it casts after the stamina and
		// tackle checks. In WaitingForBite it abandons the cast and skips the review. In Fighting
		// it releases the fish and goes to the review. Other states ignore it.
		switch(m_gameState) {
            case GameState.ReadyToCast: 
                int staminaDecreaseValue = m_profileManager.GetStaminaDecreaseValueForCast(m_location.IsHot);
                if (!GameObjectSceneSingleton<ResourceSpendController>.GetInstance().CanSpendStamina(staminaDecreaseValue))
                {
                    GameObjectSceneSingleton<ResourceSpendController>.GetInstance().HandleNotEnoughStamina();
                    break;
                }
                if (!m_profileManager.CanCastWithCurrentInventory()) {
                    MiniGameGUIDirector.OnCastWithIncompleteSetReason reason;
                    // The reason is chosen in order: rod, then reel, and if both are present the
                    // bait is taken as the missing part.
                    if (m_profile.Inventory.Rod == null) {
                        reason = MiniGameGUIDirector.OnCastWithIncompleteSetReason.Rod;
                    }
                    else if (m_profile.Inventory.ReelAndLine == null) {
                        reason = MiniGameGUIDirector.OnCastWithIncompleteSetReason.Reel;
                    }
                    else {
                        reason = MiniGameGUIDirector.OnCastWithIncompleteSetReason.Bait;
                    }
                    MiniGameGUIDirector.OnCastWithIncompleteSet(reason);
                }
                else {
                    SwitchToGameState(GameState.Casting);
                }
                break;
            case GameState.WaitingForBite: 
                // Goes straight back to ReadyToCast without ReviewingResult, so no tackle loss is
                // applied.
                m_catchingLogic.FishReleasedByPlayer();
                SwitchToGameState(GameState.ReadyToCast);
                break;
		    case GameState.Fighting : 
                m_catchingLogic.FishReleasedByPlayer();
                SwitchToGameState(GameState.ReviewingResult);
                break;
		}
	}

	public void OnReelTurn(float angle) {
		if (m_catchingLogic != null) {
			// Rotation reaches the fight only while a CatchingLogic exists, but the reel sound is
			// checked either way.
			m_catchingLogic.RealTurned(angle);
		}

		CheckPlayReelSound(angle);
	}

	public void CheckPlayReelSound(float angle) {
		// Turns in opposite directions cancel out. Turns of 12, 12 and 12 reach 36, which plays
		// one sound and resets the sum to 0, dropping the overshoot.
		m_reelAngle += angle;

		if ( Mathf.Abs(m_reelAngle) > 30f) {
			m_reelAngle = 0;
			// The aggressive sound plays when tension is above the weakest part of the rod and
			// reel.
			if (LineTension > MaxSafeLineTension) {
				GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ReelInAggressive);
			} else {
				GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ReelIn);
			}
		}
	}

	public void OnReelTap() {
		if (m_catchingLogic != null) {
			// A tap holds the line; OnRealRelease lets it out again.
			m_catchingLogic.IsLineReleased = false;
		}
	}

	public void OnRealRelease() {
		if (m_catchingLogic != null) {
			m_catchingLogic.IsLineReleased = true;
		}
	}

	//after this input action player redirected to casting 
	public void OnTakeFish() {
		// Switching first is harmless, because m_toCatch is replaced only on the next cast.
		SwitchToGameState(GameState.ReadyToCast);

		// This assumes the catch is a fish; Roe is taken from the hard-roe state the fish
		// instance reports.
		UPFish fish = new UPFish ( ( (Minigame.FishInstance)m_toCatch ).SpecieOfFish );
		fish.Roe = ((Minigame.FishInstance)m_toCatch).HasHardRoe;
		fish.Weight = ((Minigame.FishInstance)m_toCatch).Weight;
		m_profileManager.AddFishToInventory ( fish );
		m_profileManager.Resource.AddExperience( CatchableExperience );
	}

	/// <summary>
	/// Selling gives experience and FishPrice coins; the fish is not added to the inventory.
	/// </summary>
	public void OnSellFish() {
		SwitchToGameState(GameState.ReadyToCast);

		m_profileManager.Resource.AddExperience( CatchableExperience );
        m_profileManager.Resource.ChangeCoins(FishPrice);
	}

	public void OnReleaseFish() {
		SwitchToGameState(GameState.ReadyToCast);

		// Releasing adds the fish's ExpBonus on top of the normal experience.
		m_profileManager.Resource.AddExperience( CatchableExperience+FishExpBonus);
	}

	public void OnDismissItemResult() {
		// if added loot to inventory then show the logic
		SwitchToGameState(GameState.ReadyToCast);
		
		// Loot is stored only when the profile manager allows it, but experience is given either
		// way. A returned collection means the loot completed one, which the GUI then shows.
		if (m_profileManager.CanAddLootToInventory()) {
			var lootsCollection = m_profileManager.AddLootToInventory(new UPLoot((((Minigame.LootInstance)m_toCatch ).LootItem)));
			if (lootsCollection != null) {
				MiniGameGUIDirector.OnLootCollectionCompleted(lootsCollection);
			}

		}
		m_profileManager.Resource.AddExperience( CatchableExperience );
	}

	public void OnDismissBadResult() {
		SwitchToGameState(GameState.ReadyToCast);
	}

	public void OnBeltBaitNext() {
		var availableBaits = m_profile.OwnedBaits;
		// Finds the current bait by Equals and selects the next one with wrap-around. With 3 baits
		// and the current one at index 2, index 0 is chosen.
		for (int i=0; i<availableBaits.Length; i+=1) {
			if (availableBaits[i].Equals(m_profile.Inventory.Bait)) {
				int index = ( i+1 ) % availableBaits.Length;
				m_profile.Inventory.SetBait( availableBaits[ index ]);
				return;
			}
		}

		// When the current bait is not among the owned ones, the first owned bait is chosen; with
		// none owned nothing changes.
		if ( availableBaits.Length > 0 ) {
			m_profile.Inventory.SetBait( availableBaits[0]);
		}
	}

	public void OnBeltBaitPrev() {
		var availableBaits = m_profile.OwnedBaits;
		for (int i=0; i<availableBaits.Length; i+=1) {
			if (availableBaits[i].Equals(m_profile.Inventory.Bait)) {
				// C# % keeps the sign, so (0 - 1) % 3 is -1, and adding the length gives 2, the
				// last bait.
				int index = ( i-1 ) % availableBaits.Length;
				if (index < 0) {
					index += availableBaits.Length;
				}
				m_profile.Inventory.SetBait( availableBaits[ index ]);
				return;
			}
		}

		if ( availableBaits.Length > 0 ) {
			m_profile.Inventory.SetBait( availableBaits[0]);
		}
	}

	public void OnUseChum( UPFishFood chum ) {
		m_profileManager.UseChumInCurrentLocation( chum );
	}

    public void OnBuyMoney(Action shopShown) {
        // Relies on the helper created in Start.
        m_buy4MoneyLogicHelper.OnBuy4MoneyClicked (shopShown);
	}

	public void OnHelp() {
		m_tutorialLogicHelper.OnTutorialClicked();
	}

    #endregion

	public void LoadManagementScene() {
        SceneLoader.LoadManagementScene(new SceneLoader.ManagementSceneParams());
	}

    #region Here we have getters for the directors_info_demanders (otherwise known as GUI classes)

    /// <summary>
    /// These fight getters return 0, false or NotDecided before the first cast, when no
    /// CatchingLogic exists.
    /// </summary>
    public float LineLength {
		get {
			if (m_catchingLogic != null) {
				return m_catchingLogic.LineLength;
			}
			return 0;
		}
	}

	public float LineTension {
		get {
			if (m_catchingLogic != null) {
				return m_catchingLogic.LineTension;
			}
			return 0;
		}
	}

	/// <summary>
	/// The weakest of line strength and rod power: strength 8 and power 5 give 5. Returns 1 when a
	/// rod or reel is missing.
	/// </summary>
	public float MaxSafeLineTension {
		get {
			if (m_profile != null && m_profile.Inventory.ReelAndLine != null && m_profile.Inventory.Rod != null) {
				return Mathf.Min(m_profile.Inventory.ReelAndLine.Strenght, m_profile.Inventory.Rod.Power);
			}

			return 1;
		}
	}

	public float ReelOffDegree {
		get {
			if (m_catchingLogic != null) {
				return m_catchingLogic.ReelOffDegree;
			}
			return 0;
		}
		// Writes are ignored while there is no CatchingLogic.
		set {
			if (m_catchingLogic != null) {
				m_catchingLogic.ReelOffDegree = value;
			}
		}
	}

	/// <summary>
	/// These getters cast m_toCatch to FishInstance, so the GUI should read them only when
	/// IsCatchableFish is true.
	/// </summary>
	public bool FishHardRoe {
		get {
			if (m_toCatch != null) {
				return ((Minigame.FishInstance)m_toCatch).HasHardRoe;
			}
			return false;
		}
	}

	public bool FishIsTrothy {
		get {
			if (m_toCatch != null) {
				return ((Minigame.FishInstance)m_toCatch).IsTrothy;
			}
			return false;
		}
	}

	public bool FishIsMonster {
		get {
			if (m_toCatch != null) {
				return ((Minigame.FishInstance)m_toCatch).IsMonster;
			}
			return false;
		}
	}

	public float FishStrenght {
		get {
			if (m_catchingLogic != null) {
				return m_catchingLogic.FishStrength;
			}
			return 0;
		}
	}

	public bool IsFishAggressive {
		get {
			if (m_catchingLogic != null) {
				return m_catchingLogic.IsFishAgressive;
			}
			return false;
		}
	}
		
	public float MaxFishStrenght {	//need for debug UI
		get {
			if (m_toCatch != null) {
				return m_toCatch.Strenght;
			}
			return 0f;
		}
	}

	public Minigame.CatchingLogic.FishingResult GameResult {
		get {
			if (m_catchingLogic != null) {
				return m_catchingLogic.GameResult;
			}
			return Minigame.CatchingLogic.FishingResult.NotDecided;
		}
	}

	/// <summary>
	/// Fish give the species name and loot gives the item title; any other catchable asserts and
	/// returns an empty string.
	/// </summary>
	public string CatchableName {
		get {
			if (m_toCatch != null) {
				if (m_toCatch is Minigame.FishInstance) {
					return ((Minigame.FishInstance)m_toCatch).SpecieOfFish.XmlModel.Name;
				} else if (m_toCatch is Minigame.LootInstance) {
					return ((Minigame.LootInstance)m_toCatch).LootItem.XmlModel.Title;
				} else {
					IxleNor.Debug.Assert(false, "Name is asked not from item or fish.");
					return string.Empty;
				}

			}
			return string.Empty ;
		}
	}

	public float CatchableWeight {
		get {
			if (m_toCatch != null) {
				return m_toCatch.Weight;
			}
			return 0;
		}
	}

	public int CatchableExperience {
		get {
			if (m_toCatch != null) {
                // Logs the value each time it is read.
                LOG.Debug("exp = " + m_toCatch.Experience);
                return m_toCatch.Experience;
			}
			return 0;
		}
	}

	public Asset CatchableAsset {
		get {
			if (m_toCatch != null) {
				return m_toCatch.CatchableAsset;
			}
			return null;
		}
	}

	public FishSpecies FishSpecies {
		get {
			if (m_toCatch != null && m_toCatch is Minigame.FishInstance ) {
				return (m_toCatch as Minigame.FishInstance).SpecieOfFish;
			}
			return null;
		}
	}

	/// <summary>
	/// Searches every loots collection for the loot's id and returns the title of the first match,
	/// a fixed message if none matches, or null when the catch is not loot.
	/// </summary>
	public string CollectionNameForCurrentCatchable {
		get {
			if (m_toCatch is Minigame.LootInstance) {
				LootsCollection[] collections = ZennoNix.Catalog.CatalogManager.Shared.LootsCollectionsManager.GetAllLootsCollections();
				foreach (var collection in collections) {
					var allLootsOfCollection = collection.Loots;

					foreach (var loot in allLootsOfCollection) {
						if (loot.XmlModel.id.Equals(((Minigame.LootInstance)m_toCatch).LootItem.XmlModel.id)) {
							return collection.XmlModel.Title;
						}
					}
				}
				return "Collection for loot not found";
			} else {
				return null;
			}
		}
	}

	public int FishExpBonus {
		get {
			if (m_toCatch != null) {
				return ((Minigame.FishInstance)m_toCatch).ExpBonus;
			}
			return 0;
		}
	}
	
	public int FishPrice {
		get {
			if (m_toCatch != null) {
				return ((Minigame.FishInstance)m_toCatch).Price;
			}
			return 0;
		}
	}

	public bool IsFishRecordFish {
		get {
			if (m_toCatch != null) {
				// Uses >=, so equalling the heaviest recorded weight for the species also counts
				// as a record.
				return ((Minigame.FishInstance)m_toCatch).Weight >= m_profileManager.GetMaxWeightCoughtForSpecie(((Minigame.FishInstance)m_toCatch).SpecieOfFish);
			}
			return false;
		}
	}

	public bool IsCatchableFish {
		get {
			if (m_toCatch != null) {
				return m_toCatch is Minigame.FishInstance;
			}
			return false;
		}
	}

	public bool IsCatchableLoot {
		get {
			if (m_toCatch != null) {
				return m_toCatch is Minigame.LootInstance;
			}
			return false;
		}
	}

	public bool IsCatchableCrap {
		get {
			if (m_toCatch != null) {
				return m_toCatch is Minigame.CrapInstance;
			}
			return false;
		}
	}

	/// <summary>
	/// The same check that decides whether OnDismissItemResult stores the loot.
	/// </summary>
	public bool IsLootContainerBuildingBuilt {
		get {
            return m_profileManager.CanAddLootToInventory();
		}
	}

	public bool IsFishFinderTurnedOn {
		get {
			// True whenever a fish finder is equipped, whatever its charge.
			return !(m_profile.Inventory.FishFinder == null);
		}
	}

	public int FishFinderMaxEnergy {
		get {
			if (m_profile.Inventory.FishFinder != null) {
				return m_profile.Inventory.FishFinder.ChargableType.MaxCharge;
			} else {
				return 0;
			}
		}
	}

	public int FishFinderCurrentEnergy {
		get {
			if (m_profile.Inventory.FishFinder != null) {
				return m_profile.Inventory.FishFinder.Charge;
			} else {
				return 0;
			}
		}
	}

	public int BaitsAmount {
		get {
			if (m_profile.Inventory.Bait != null) {
				return m_profile.Inventory.Bait.Amount;
			} else {
				return 0;
			}
		}
	}

	public Minigame.BaitWrapper Baits {
		get {
			return m_profile.Inventory.Bait;
		}
	}

    /// <summary>
    /// True with more than one owned bait, or with exactly one owned and none selected.
    /// </summary>
    public bool CanChangeBaits {
		get {
			return m_profile.OwnedBaits.Length > 1 ||
			(m_profile.OwnedBaits.Length == 1 && Baits == null);
        }
	}

	public UPRod CurrentRod {
		get {
			return m_profile.Inventory.Rod;
		}
	}

	public UPReelAndLine CurrentReel {
		get {
			return m_profile.Inventory.ReelAndLine;
		}
	}
		
    public int Stamina {
		get {
            return m_profile.Stamina;
		}
	}

    public int MaxStamina {
		get {
            return m_profileManager.Resource.GetMaxStamina();
		}
	}

    public int SecondsTillStaminaIncrease {
		get {
            return m_profileManager.Resource.GetSecondsTillStaminaIncrease();
		}
	}

    public int Energy {
		get {
            return m_profile.Energy;
		}
	}

    public int MaxEnergy {
		get {
            return m_profileManager.Resource.GetMaxEnergy();
		}
	}

    public int SecondsTillEnergyIncrease {
		get {
            return m_profileManager.Resource.GetSecondsTillEnergyIncrease();
		}
	}

	public int Coins {
		get {
			return m_profile.Coins;
		}
	}

	public int Money {
		get {
			return m_profile.Money;
		}
	}

	public int Experience {
		get {
			return m_profile.Experience;
		}
	}

	public int ExpToNextLevel {
		get {
            return m_profileManager.Resource.GetExperienceToNextLevel();
		}
	}
    
	public int Level {
		get {
			return m_profile.Level;
		}
	}

	public Minigame.FishingLocationFeatureDescription[] LocationFeatures {
		get {
			return m_location.FeatureDescriptions;
		}
	}

	/// <summary>
	/// Asks the profile manager on every read; GetWorkingChums is built on it.
	/// </summary>
	public UPWorkingFishFood[] WorkingFishFoods {
		get {
			return m_profileManager.GetWorkingChumsForCurrentLocation();
		}
	}

	/// <summary>
	/// Null outside tournament mode.
	/// </summary>
	public Minigame.TournamentInstance CurrentTournament {
		get {
			return m_tournamentInstance;
		}
	}


	#endregion

}
