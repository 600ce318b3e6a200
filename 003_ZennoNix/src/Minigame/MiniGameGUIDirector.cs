/*
 * Acts as a static bridge between the fishing minigame logic and its on-screen panels and popups.
 * Redraw is polled from outside and copies the logic director's current values into the panels.
 * The same pass also drives a procedural rod that goes through cast and retract phases. The
 * OnEnterState hooks switch the container's layout and start those rod phases, and the result,
 * level-up, warning, collection and tournament popups are kept in static fields so their tap
 * handlers can hide them later. LogicDirector must be assigned before GUIContainer, because the
 * GUIContainer setter binds LogicDirector.LoadManagementScene when it registers the panel
 * callbacks.
 */
using UnityEngine;

using System;

using ZennoNix;
using ZennoNix.Catalog;
using ZennoNix.UserProfile;
using ZennoNix.Common;
using ZennoNix.FBDialogs;

using IxleNor;
using IxleNor.ContentManager;
using iGUI;

using log4net;

using Debug = IxleNor.Debug;

namespace Minigame
{
    /// <summary>
    /// All state here is static and outlives any one scene, so OnDestroy has to clear the per-scene
    /// values before the next fishing scene starts.
    /// </summary>
    public static class MiniGameGUIDirector
    {
        /// <summary>
        /// Receives the sharing error messages and the ShowAddMoreCash trace.
        /// </summary>
        private static ILog LOG = LogManager.GetLogger(typeof(MiniGameGUIDirector));

        /// <summary>
        /// Set through GUIContainer; everything except SetupLocationFeatures dereferences it
        /// without a null check.
        /// </summary>
        private static FishingGUIContainer m_GUIContainer;
        /// <summary>
        /// Used only to show the Facebook-required dialog and the sharing-failed alert.
        /// </summary>
        private static MessagesGUIContainer m_messagesGUIContainer;
        /// <summary>
        /// Source of every value drawn by Redraw and target of every forwarded GUI event.
        /// </summary>
        private static MiniGameLogicDirector m_logicDirector;
        
        /// <summary>
        /// These popup fields hold the most recently opened popup of each kind, because tap
        /// handlers receive only the tapped element. Opening another popup of the same kind
        /// overwrites the reference, so a handler always hides the latest one.
        /// </summary>
        private static SmartPrefab<iGUISmartPrefab_FishingResultFishPopup> fishingResultDialogFish;
        private static SmartPrefab<iGUISmartPrefab_FishingResultItemPopup> fishingResultDialogItem;        
        private static SmartPrefab<iGUISmartPrefab_FishingBadResultPopup> fishingResultDialogBad;
        private static SmartPrefab<iGUISmartPrefab_LevelupPopup> levelupDialog;
        private static SmartPrefab<iGUISmartPrefab_WarningPopup> warningDialog;
        private static SmartPrefab<iGUISmartPrefab_ItemCollectionCompletePopup> collectionCompleteDialog;
        private static SmartPrefab<iGUISmartPrefab_TournamentEndPopupBase> tournEndDialog;
        
        /// <summary>
        /// -1 means no level has been seen yet. The first Redraw only records the level. Any later
        /// difference, up or down, shows the level-up popup: for example, a recorded 4 followed by
        /// a read of 5 stores 5 and opens the popup once.
        /// </summary>
        private static int currentLevel = -1;

        /// <summary>
        /// Each assignment registers the main GUI callbacks again. At that moment
        /// LogicDirector.LoadManagementScene is bound as a delegate, which needs a non-null logic
        /// director.
        /// </summary>
        public static FishingGUIContainer GUIContainer { 
            get { return m_GUIContainer; } 
            set { m_GUIContainer = value; SetupCallbacksForMainGUI(); }
        }
        public static MiniGameLogicDirector LogicDirector { 
            get { return m_logicDirector; } 
            set { m_logicDirector = value; }
        }        
        public static MessagesGUIContainer MessagesContainer { get { return m_messagesGUIContainer; } set { m_messagesGUIContainer = value; } }

        /// <summary>
        /// Called repeatedly, it pulls the current values from the logic director and pushes them
        /// into every panel. It needs both the container and the logic director to be set.
        /// </summary>
        public static void Redraw()
        {
            // Skips the whole refresh until the profile is loaded and the player is in a location,
            // so nothing is read from the logic director before then.
            if (!GameObjectGameSingleton<UserProfileManager>.GetInstance().IsInitialized() ||
                !GameObjectGameSingleton<UserProfileManager>.GetInstance().IsInLocation())
            {
                return;
            }
            
            // RedrawRod is what first creates the rod object. OnFishAggressive and
            // OnEnterStateFighting use m_rod directly, so they depend on at least one Redraw
            // having passed the guard above.
            RedrawFishingBars();
            RedrawRod();
            RedrawSonarBeltReel();         

            // The resources panel is given every value on every call, whether or not it changed.
            m_GUIContainer.resourcesPanel.Script.SetStamina(m_logicDirector.Stamina);
            m_GUIContainer.resourcesPanel.Script.SetMaxStamina(m_logicDirector.MaxStamina);
            m_GUIContainer.resourcesPanel.Script.SetSecondsTillStaminaIncrease(m_logicDirector.SecondsTillStaminaIncrease);
            m_GUIContainer.resourcesPanel.Script.SetEnergy(m_logicDirector.Energy);
            m_GUIContainer.resourcesPanel.Script.SetMaxEnergy(m_logicDirector.MaxEnergy);
            m_GUIContainer.resourcesPanel.Script.SetSecondsTillEnergyIncrease(m_logicDirector.SecondsTillEnergyIncrease);
            m_GUIContainer.resourcesPanel.Script.SetCoins(m_logicDirector.Coins);
            m_GUIContainer.resourcesPanel.Script.SetMoney(m_logicDirector.Money);
            m_GUIContainer.resourcesPanel.Script.SetExperience(m_logicDirector.Experience);
            m_GUIContainer.resourcesPanel.Script.SetExpToNextLevel(m_logicDirector.ExpToNextLevel);
            m_GUIContainer.resourcesPanel.Script.SetLevel(m_logicDirector.Level);

            // The chum slots are resized to the number of active foods and then each slot is
            // filled by index.
            UPWorkingFishFood[] foods = m_logicDirector.WorkingFishFoods;

            m_GUIContainer.SetChumCount(foods.Length);
            for(int i = 0; i < foods.Length; i++)
            {
                m_GUIContainer.SetChumName(i, foods[i].FishFood.Title);
                // Remaining time is activation time plus the food's duration in minutes, minus
                // now. For example, activated at 10:00 with a 30-minute duration, read at 10:12,
                // gives 18 minutes. Nothing here stops the value from going negative after expiry.
                m_GUIContainer.SetChumRemainingTime(i, foods[i].ActivationTime + TimeSpan.FromMinutes(foods[i].FishFood.XmlModel.DurationTime) - MainTimer.Now);
                m_GUIContainer.SetChumImageAsset(i, foods[i].FishFood.Image);
            }

            // The level check runs after the resources panel already shows the new level, so the
            // popup opens over up-to-date numbers.
            if (currentLevel == -1)
                currentLevel = m_logicDirector.Level;
            else if (currentLevel != m_logicDirector.Level)
            {
                currentLevel = m_logicDirector.Level;
                ShowLevelupPopup();
            }

            RedrawTournament();
        }        

        /// <summary>
        /// Resets the scene-bound statics. Clearing m_rod makes the next RedrawRod instantiate and
        /// parent a fresh rod under the current camera. Resetting currentLevel stops the first
        /// level read in the next scene from counting as a level-up.
        /// </summary>
        public static void OnDestroy()
        {            
            currentLevel = -1;
            m_rod = null;
        }

        /// <summary>
        /// Tension and fish strength are shown as fractions of their maximums, clamped only at the
        /// top. For example, tension 150 against a safe maximum of 100 shows as 1, and 40 against
        /// 100 shows as 0.4.
        /// </summary>
        private static void RedrawFishingBars()
        {   
            // The cast truncates toward zero, so a line length of 12.9 displays as 12.
            m_GUIContainer.fishingBarsPanel.Script.LineLength = (int)m_logicDirector.LineLength;

            float lineDanger = m_logicDirector.LineTension / m_logicDirector.MaxSafeLineTension;
            if (lineDanger > 1f)
                lineDanger = 1f;
            m_GUIContainer.fishingBarsPanel.Script.LineTension = lineDanger;

            float strenghtDanger = m_logicDirector.FishStrenght / m_logicDirector.MaxFishStrenght;
            if (strenghtDanger > 1f)
                strenghtDanger = 1f;
            m_GUIContainer.fishingBarsPanel.Script.FishStrenght = strenghtDanger;

            m_GUIContainer.fishingBarsPanel.Script.IsAggressive = m_logicDirector.IsFishAggressive;
        }

        /// <summary>
        /// Needs the rod to exist, which only happens once Redraw has run RedrawRod.
        /// </summary>
        public static void OnFishAggressive()
        {
            m_rod.GetComponent<RodLineRenderer>().MakeSplashForAggressive();
        }

        /// <summary>
        /// The rod is created lazily on the first RedrawRod and reused until OnDestroy clears the
        /// reference.
        /// </summary>
        static private GameObject m_rod = null;
        static private void RedrawRod()
        {      
            // The prefab's spawned position and rotation are read first and then reapplied as
            // local values after parenting, so the prefab's own transform becomes its offset from
            // the main camera.
            if(m_rod == null)
            {
                GameObject camera = GameObject.Find("Main Camera");
                m_rod = GameObject.Instantiate( Resources.Load("rod") ) as GameObject;

                Vector3 p = m_rod.transform.position;
                Quaternion r = m_rod.transform.rotation;

                m_rod.transform.parent = camera.transform;
                m_rod.transform.localPosition = p;
                m_rod.transform.localRotation = r;

                RodAnimation anim = m_rod.GetComponent<RodAnimation>();
                // anim.castState is always 1 minus the static castState. Setting 1 here with the
                // static at 0 starts the rod in the same pose the retract phase ends in.
                anim.castState = 1.0f;

                MiniGameGUIDirector.castState = 0.0f;
                casting = removing = false;
            }

            // Uses Unity's object truth test, which is false for a null reference or a destroyed
            // object.
            if(m_rod)
            {
                RodAnimation anim = m_rod.GetComponent<RodAnimation>();
                RodLineRenderer line = m_rod.GetComponent<RodLineRenderer>();

                // The casting phase takes precedence over removing. While either phase runs,
                // tension is forced to 0 and the method returns early, so the live tension below
                // is skipped.
                if(casting)
                {
                    // Advances at 1 unit per second, so a cast lasts about one second; at a
                    // deltaTime of 0.02, that is 50 frames.
                    castState += 1.0f*UnityEngine.Time.deltaTime;
                    if( castState >= 1.0f) 
                    {
                        castState = 1.0f;
                        casting = false;
                        m_rod.GetComponent<RodLineRenderer>().MakeSplashForLanding();
                    }
                    
                    anim.castState = 1.0f - castState;
                    anim.tention = 0.0f;

                    line.distance = m_logicDirector.LineLength;
                    line.tention = 0.0f;
                    return;
                }
                else if(removing)
                {
                    // Runs the cast backwards at the same rate. Retracting from a full cast (1)
                    // takes about a second, and from 0 it ends on the next call.
                    castState -= 1.0f*UnityEngine.Time.deltaTime;
                    if( castState <= 0.0f )
                    {
                        castState = 0.0f;
                        removing = false;
                    }
                    
                    anim.castState = 1.0f - castState;
                    anim.tention = 0.0f;

                    line.distance = m_logicDirector.LineLength;
                    line.tention = 0.0f;
                    return;
                }
                
                // Same clamped ratio as the tension bar, fed to both the rod bend and the line so
                // they match the displayed danger.
                float tention = m_logicDirector.LineTension / m_logicDirector.MaxSafeLineTension;
                if(tention > 1.0f)
                    tention = 1.0f;
                anim.tention = tention;

                line.distance = m_logicDirector.LineLength;
                line.tention = tention;
            }
        }

        /// <summary>
        /// Only raises the flag and keeps the current castState. If a cast is still running, the
        /// casting branch wins, so the retract starts from 1 once the cast has landed.
        /// </summary>
        static private void RemoveRod()
        {            
            removing = true;
        }

        /// <summary>
        /// Always restarts from 0, even if a retract was midway, so the full one-second cast plays.
        /// </summary>
        static private void CastRod()
        {            
            casting = true;
            castState = 0.0f;
        }

        /// <summary>
        /// Shared by RedrawRod, CastRod and RemoveRod. The strike button also reads casting and
        /// removing to stay disabled while the rod animates.
        /// </summary>
        static bool casting = false;
        static bool removing = false;
        static float castState = 0.0f;
        static private void RedrawSonarBeltReel()
        {
            m_GUIContainer.toolsPanel.Script.SetFishFinderTurnedOn(m_logicDirector.IsFishFinderTurnedOn);

            // The strike button's x is set to 100 while the fish finder is on and back to 0 when
            // it is off, and its other rect values are kept.
            if(m_logicDirector.IsFishFinderTurnedOn)
            {
                m_GUIContainer.toolsPanel.Script.SetFishFinderMaxEnergy(m_logicDirector.FishFinderMaxEnergy);
                m_GUIContainer.toolsPanel.Script.SetFishFinderCurrentEnergy(m_logicDirector.FishFinderCurrentEnergy);

                Rect r = m_GUIContainer.buttonStrike.GuiElement.positionAndSize;
                r.x = 100.0f;
                m_GUIContainer.buttonStrike.GuiElement.setPositionAndSize(r);
            }
            else
            {
                Rect r = m_GUIContainer.buttonStrike.GuiElement.positionAndSize;
                r.x = 0.0f;
                m_GUIContainer.buttonStrike.GuiElement.setPositionAndSize(r);
            }            

            m_GUIContainer.buttonStrike.Script.SetEnabled(!(casting || removing));

            // The logic director accumulates reeled-off degrees. They are handed to the knob and
            // then zeroed, so each amount is played back once and not added again on the next
            // Redraw.
            m_GUIContainer.reelKnob.Script.ReelBack(m_logicDirector.ReelOffDegree);
            m_logicDirector.ReelOffDegree = 0.0f;

            // The fishery items panel is optional, and every update to it, along with its callback
            // registration, is skipped when it is absent.
            if (m_GUIContainer.fisheryItemsPanel != null)
            {
                m_GUIContainer.fisheryItemsPanel.Script.SetBaitsCount(m_logicDirector.BaitsAmount);

                // Rod, reel and bait images fall back to null when nothing is equipped, so a
                // previously shown image does not linger.
                if(m_logicDirector.CurrentRod != null)
                    m_GUIContainer.fisheryItemsPanel.Script.SetRodImage(m_logicDirector.CurrentRod.BaseItemType.Image);
                else
                    m_GUIContainer.fisheryItemsPanel.Script.SetRodImage(null);

                if (m_logicDirector.CurrentReel != null)
                    m_GUIContainer.fisheryItemsPanel.Script.SetReelImage(m_logicDirector.CurrentReel.BaseItemType.Image);
                else
                	m_GUIContainer.fisheryItemsPanel.Script.SetReelImage(null);

                if (m_logicDirector.Baits != null)
                    m_GUIContainer.fisheryItemsPanel.Script.SetBaitImage(m_logicDirector.Baits.Image);
                else
                    m_GUIContainer.fisheryItemsPanel.Script.SetBaitImage(null);
                
                m_GUIContainer.fisheryItemsPanel.Script.SetBaitChangeEnabled(m_logicDirector.CanChangeBaits);
            }
        }

        private static void RedrawTournament()
        {
            // Tournament mode is pushed on every Redraw, with the current tournament passed only
            // when one is active.
            if(m_logicDirector.CurrentTournament == null)
            {
                GUIContainer.SetTournamentMode(false, null);
                return;
            }
            else
            {
                GUIContainer.SetTournamentMode(true, m_logicDirector.CurrentTournament);
            }
        }

        public static void OnEnterStateReadyToCast()
        {
            m_GUIContainer.SwitchToWaitingState();
            
            // Entering ready-to-cast retracts the rod, so it ends in the idle pose before the next
            // cast.
            RemoveRod();
        }

        public static void OnEnterStateCasting()
        {            
            m_GUIContainer.SwitchToCastingState();
            // The quests panel is hidden as the cast starts.
            GUIContainer.questsPanel.Script.Visibility = false;

            CastRod();
        }

        public static void OnEnterStateWaitingForBite()
        {
            m_GUIContainer.SwitchToWaitingForBiteState();
        }

        public static void OnEnterStateFighting()
        {            
            m_GUIContainer.SwitchToFightingState();
            // The bite splash needs the rod created by RedrawRod.
            m_rod.GetComponent<RodLineRenderer>().MakeSplashForBite();
        }

        public static void OnEnterStateReviewingResult()
        {            
            m_GUIContainer.SwitchReviewingResultState();            
            // The result popup is shown before the retract starts, so the strike button stays
            // disabled for about a second behind the popup.
            ShowFishingResultDialog();

            RemoveRod();
        }

        public static void OnCastWithIncompleteSet(OnCastWithIncompleteSetReason reason)
        {
            // The warning dialog can close two ways: through its single OK button, or through its
            // Dismissed event. Both hide the dialog held in warningDialog.
            warningDialog = m_GUIContainer.ShowWarningDialog();
            warningDialog.Script.SetButtonsCount(1);
            warningDialog.Script.SetButton(0, Localization.Translate("IDS_OK"), () =>
                {
                    m_GUIContainer.HideDialog(warningDialog.Script);
                });

            // The reason only selects the message text; the three checks are independent, and each
            // enum value matches exactly one of them.
            if(reason == OnCastWithIncompleteSetReason.Rod)
                warningDialog.Script.SetTextMessage(Localization.Translate("IDS_SETUP_NO_ROD"));
            if (reason == OnCastWithIncompleteSetReason.Reel)
                warningDialog.Script.SetTextMessage(Localization.Translate("IDS_SETUP_NO_REEL"));
            if (reason == OnCastWithIncompleteSetReason.Bait)
                warningDialog.Script.SetTextMessage(Localization.Translate("IDS_SETUP_NO_BAIT"));

            warningDialog.Script.Dismissed += OnDismissWarningResult;
        }

        public enum OnCastWithIncompleteSetReason
        {
            Rod,
            Reel,
            Bait,
        }

        /// <summary>
        /// A null catchable and crap both show an empty sonar, fish show their asset and loot a
        /// generic marker. Any other Catchable subtype leaves the display as it was.
        /// </summary>
        public static void OnChangeSonarCatchable(Catchable catchable)
        {
            if(catchable == null)
            {
                m_GUIContainer.toolsPanel.Script.SetFishFinderVisibleNone();
            }
            else if(catchable is FishInstance)
            {
                FishInstance fish = (FishInstance) catchable;
                m_GUIContainer.toolsPanel.Script.SetFishFinderVisibleFish(fish.CatchableAsset);
            }
            else if(catchable is LootInstance)
            {
                m_GUIContainer.toolsPanel.Script.SetFishFinderVisibleLoot();
            }
            else if(catchable is CrapInstance)
            {
                m_GUIContainer.toolsPanel.Script.SetFishFinderVisibleNone();
            }
        }        

        /// <summary>
        /// Opens the collection-complete popup with a plain dismiss and a share path. Guests get
        /// the Facebook-required dialog instead. During sharing the popup is made passive; success
        /// hides it, cancellation re-enables it, and an error is logged, re-enables it and shows
        /// the sharing-failed alert.
        /// </summary>
        public static void OnLootCollectionCompleted(LootsCollection collection)
        {       
            collectionCompleteDialog = m_GUIContainer.ShowItemCollectionCompleteDialog();
            collectionCompleteDialog.Script.SetItemCollection(collection);
            collectionCompleteDialog.Script.AddDismissTapCallback(OnDismissLootCollectionReward);
            collectionCompleteDialog.Script.AddShareTapCallback(delegate(iGUIElement a)
                {     
                    if(GameObjectGameSingleton<UserSessionManager>.GetInstance().IsUserAGuest())
                    {
                        m_messagesGUIContainer.ShowFacebookRequiredDialog();
                        return;
                    }

                    // If tap on share - draw dialog on wall and dismiss popup
                    collectionCompleteDialog.Script.GetRootElement().passive = true;
                    ShareingHelper.ShareLootsCollection(collection,
                    delegate()                
                    {                        
                        m_GUIContainer.HideDialog(collectionCompleteDialog.Script);
                    },
                    delegate()
                    {            
                        collectionCompleteDialog.Script.GetRootElement().passive = false;
                    },
                    delegate(string error)
                    {                           
                        LOG.Error("Record fish sharing error: " + error);                                    
                        collectionCompleteDialog.Script.GetRootElement().passive = false;

                        m_messagesGUIContainer.ShowFBSharingFailedAlert();
                    });                    
                }
            );        
        } 

        /// <summary>
        /// Both dismissing and sharing end by loading the management scene, except when sharing is
        /// cancelled, fails or is blocked for a guest, in which case the popup stays.
        /// </summary>
        public static void OnTournamentEnd()
        {            
            tournEndDialog = m_GUIContainer.ShowTournamentEndDialog();
            tournEndDialog.Script.SetTournament(m_logicDirector.CurrentTournament);
            tournEndDialog.Script.AddDismissTapCallback(delegate(iGUIElement a)
                { 
                    LogicDirector.LoadManagementScene();
                }
            );

            tournEndDialog.Script.AddShareTapCallback(delegate(iGUIElement a)
                {                    
                    // if player place has no share reward - just leave scene
                    if(m_logicDirector.CurrentTournament.PlayerPlace > 2)
                    {
                        LogicDirector.LoadManagementScene();
                        return;
                    }

                    if(GameObjectGameSingleton<UserSessionManager>.GetInstance().IsUserAGuest())
                    {
                        m_messagesGUIContainer.ShowFacebookRequiredDialog();
                        return;
                    }

                    // If tap on share - draw dialog on wall and dismiss popup
                    tournEndDialog.Script.GetRootElement().passive = true;
                    ShareingHelper.ShareTournamentReward(m_logicDirector.CurrentTournament.Tournament, m_logicDirector.CurrentTournament.PlayerPlace + 1,
                    delegate()                
                    {                        
                        LogicDirector.LoadManagementScene();
                    },
                    delegate()
                    {            
                        tournEndDialog.Script.GetRootElement().passive = false;
                    },
                    delegate(string error)
                    {                           
                        LOG.Error("Tournament sharing error: " + error);                                    
                        tournEndDialog.Script.GetRootElement().passive = false;

                        m_messagesGUIContainer.ShowFBSharingFailedAlert();
                    });                    
                }
            );                                        
        }

        /// <summary>
        /// A caught result is routed by catchable kind, with loot checked before fish. Crap goes to
        /// the bad-result popup, which maps it through IsCatchableCrap because FishCought matches
        /// none of that method's explicit results. Every other result goes straight to the
        /// bad-result popup.
        /// </summary>
        private static void ShowFishingResultDialog()
        {            
            if(m_logicDirector.GameResult == CatchingLogic.FishingResult.FishCought)
            {
                if (m_logicDirector.IsCatchableLoot)
                    ShowFishingResultDialogItem();
                else if (m_logicDirector.IsCatchableFish)
                    ShowFishingResultDialogFish();
                else if (m_logicDirector.IsCatchableCrap)
                    ShowFishingResultDialogBad();
                else
                    Debug.Assert(false, "Imposable execution path");
            }
            else
                ShowFishingResultDialogBad();
        }

        /// <summary>
        /// All ten fish values are copied once when the popup opens. The four buttons route to
        /// take, sell, release and share, each of which reads fishingResultDialogFish.
        /// </summary>
        private static void ShowFishingResultDialogFish()
        {
            fishingResultDialogFish = m_GUIContainer.ShowFishingResultFishDialog();
            fishingResultDialogFish.Script.SetFishParams(
                m_logicDirector.CatchableName, 
                m_logicDirector.CatchableWeight, 
                m_logicDirector.FishHardRoe, 
                m_logicDirector.FishIsMonster, 
                m_logicDirector.IsFishRecordFish, 
                m_logicDirector.FishIsTrothy, 
                m_logicDirector.CatchableExperience, 
                m_logicDirector.FishExpBonus, 
                m_logicDirector.FishPrice, 
                m_logicDirector.CatchableAsset);

            fishingResultDialogFish.Script.AddTakeFishTapCallback(OnTakeFish);
            fishingResultDialogFish.Script.AddSellFishTapCallback(OnSellFish);
            fishingResultDialogFish.Script.AddReleaseFishTapCallback(OnReleaseFish);
            fishingResultDialogFish.Script.AddShareTapCallback(OnShareFish);
        }

        private static void ShowFishingResultDialogItem()
        {            
            fishingResultDialogItem = m_GUIContainer.ShowFishingResultItemDialog();
            // The third argument is the inverse of whether the loot container building is built,
            // so it is true when that building is missing.
            fishingResultDialogItem.Script.SetItemParams(
                m_logicDirector.CatchableName, 
                m_logicDirector.CollectionNameForCurrentCatchable, 
                !m_logicDirector.IsLootContainerBuildingBuilt, 
                m_logicDirector.CatchableExperience, 
                m_logicDirector.CatchableAsset);

            fishingResultDialogItem.Script.AddDismissTapCallback(OnDismissItemResult);
        }

        private static void ShowFishingResultDialogBad()
        {            
            fishingResultDialogBad = m_GUIContainer.ShowFishingResultBadDialog();
            
            // Each failure result maps to its own bad-result type. Crap is checked only after the
            // explicit results, so a FishCought result with crap lands on CRAP_COUGHT.
            if(m_logicDirector.GameResult == CatchingLogic.FishingResult.FishLost)
                fishingResultDialogBad.Script.SetResult(iGUISmartPrefab_FishingBadResultPopup.BadResultType.FISH_ESCAPED_BAIT_LOST);
            else if(m_logicDirector.GameResult == CatchingLogic.FishingResult.FishTooBig)
                fishingResultDialogBad.Script.SetResult(iGUISmartPrefab_FishingBadResultPopup.BadResultType.FISH_TOO_BIG_BAIT_LOST);
            else if(m_logicDirector.GameResult == CatchingLogic.FishingResult.LineIsBroken)
                fishingResultDialogBad.Script.SetResult(iGUISmartPrefab_FishingBadResultPopup.BadResultType.LINE_BROKEN_BAIT_LOST);
            else if (m_logicDirector.GameResult == CatchingLogic.FishingResult.RodIsBroken)
                fishingResultDialogBad.Script.SetResult(iGUISmartPrefab_FishingBadResultPopup.BadResultType.ROD_BROKEN);
            else if (m_logicDirector.GameResult == CatchingLogic.FishingResult.FishRelesed)
                fishingResultDialogBad.Script.SetResult(iGUISmartPrefab_FishingBadResultPopup.BadResultType.FISH_RELEASED_BAIT_LOST);
            else if(m_logicDirector.IsCatchableCrap)
                fishingResultDialogBad.Script.SetResult(iGUISmartPrefab_FishingBadResultPopup.BadResultType.CRAP_COUGHT);
            else
            {
                Debug.Assert(false, "Imposable bad fishing result state.");
            }

            fishingResultDialogBad.Script.AddDismissTapCallback(OnDismissBadResult);
        }

        /// <summary>
        /// Called from Redraw when the stored level changes. It shows the level already read, and
        /// passes the full profile so the popup can list what was unlocked.
        /// </summary>
        private static void ShowLevelupPopup()
        {
            levelupDialog = m_GUIContainer.ShowLevelupDialog();
            levelupDialog.Script.SetNewLevelValue(m_logicDirector.Level);
            levelupDialog.Script.SetUnlockedItems(GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().Profile);
            levelupDialog.Script.Dismissed += OnDismissLevelup;
            levelupDialog.Script.ShareButtonClicked += OnShareLevelUp;            
        }

        

        /// <summary>
        /// Wires the strike button, the reel knob's turn, press and release events, the optional
        /// bait belt, the tools panel and the resource refill buttons. It runs from the
        /// GUIContainer setter, so it adds these handlers every time a container is assigned.
        /// </summary>
        private static void SetupCallbacksForMainGUI()
        {
            m_GUIContainer.buttonStrike.Script.AddTapCallback(OnCast);
            m_GUIContainer.reelKnob.Script.AddReelCallback(OnReel);
            m_GUIContainer.reelKnob.Script.AddReelPressCallback(OnReelTap);
            m_GUIContainer.reelKnob.Script.AddReelReleaseCallback(OnReelRelease);

            if (m_GUIContainer.fisheryItemsPanel != null)
            {
                m_GUIContainer.fisheryItemsPanel.Script.AddChangeLureCallbacks(OnBeltBaitNext, OnBeltBaitPrev);
            }

            m_GUIContainer.toolsPanel.Script.ReturnClicked += LogicDirector.LoadManagementScene;
            m_GUIContainer.toolsPanel.Script.InventoryClicked += delegate()
            {
                ShowInventory();
            };
            m_GUIContainer.toolsPanel.Script.ShopClicked += delegate()
            {
                ShowShop();
            };
            m_GUIContainer.toolsPanel.Script.MainMenuClicked += ShowMainMenu;

            m_GUIContainer.resourcesPanel.Script.MoreCashButtonClicked += ShowAddMoreCash;
            m_GUIContainer.resourcesPanel.Script.MoreCoinsButtonClicked += ShowAddMoreCoins;
            m_GUIContainer.resourcesPanel.Script.MoreEnergyButtonClicked += ShowAddMoreEnergy;
            m_GUIContainer.resourcesPanel.Script.MoreStaminaButtonClicked += ShowAddMoreStamina;
        }

        #region GUI panels showing methods

        /// <summary>
        /// Returns the popup so callers such as the energy and stamina refills can switch it to a
        /// tab.
        /// </summary>
        public static iGUISmartPrefab_InventoryPopup ShowInventory()
        {
            
            return m_GUIContainer.ShowInventory();
        }

        /// <summary>
        /// Limits the shop to five categories before returning it, so callers like ShowAddMoreCoins
        /// can pick a tab within them.
        /// </summary>
        public static iGUISmartPrefab_ShopPopup ShowShop()
        {            
            iGUISmartPrefab_ShopPopup s = m_GUIContainer.ShowShop();            
            iGUISmartPrefab_ShopPopup.Category[] availableCategories = new iGUISmartPrefab_ShopPopup.Category[]
                {
                    iGUISmartPrefab_ShopPopup.Category.Tackle,
                    iGUISmartPrefab_ShopPopup.Category.BaitsLures,
                    iGUISmartPrefab_ShopPopup.Category.Consumables,
                    iGUISmartPrefab_ShopPopup.Category.Property,
                    iGUISmartPrefab_ShopPopup.Category.Resources
                };
            s.SetVisibleCategories(availableCategories);
            return s;
        }

        public static void ShowMainMenu()
        {
            // The popup is kept in a local captured by the three handlers rather than in a static
            // field. Each handler hides it and then clears the captured reference.
            SmartPrefab<iGUISmartPrefab_MainMenuPopup> menuPopup = m_GUIContainer.ShowMainMenu();

            menuPopup.Script.Dismissed += (iGUI.IDismissableDialog a)=>
            {                  
                m_GUIContainer.HideDialog(menuPopup.Script);
                menuPopup = null;
            };

            menuPopup.Script.BuyClicked += () =>
            {                
                m_logicDirector.OnBuyMoney(null);
                m_GUIContainer.HideDialog(menuPopup.Script);
                menuPopup = null;
            };

            menuPopup.Script.HelpClicked += () =>
            {                
                m_logicDirector.OnHelp();
                m_GUIContainer.HideDialog(menuPopup.Script);
                menuPopup = null;
            };
        }

        /// <summary>
        /// Returns without doing anything if either director reference is missing, so it can be
        /// called before setup completes. Otherwise it adds one feature entry per description.
        /// </summary>
        public static void SetupLocationFeatures()
        {
            if(m_GUIContainer == null)
                return;

            if(m_logicDirector == null)
                return;

            FishingLocationFeatureDescription[] data = m_logicDirector.LocationFeatures;
            foreach(FishingLocationFeatureDescription feature in data)
            {
                m_GUIContainer.AddLocationFeature(feature.Name, feature.Description, feature.Image);
            }
        }

        #endregion
        #region GUI events handlers

        /// <summary>
        /// These four handlers only forward knob and button input to the logic director, which
        /// decides what the input means in the current state.
        /// </summary>
        private static void OnCast(iGUIElement caller)
        {
            m_logicDirector.OnCast();
        }

        private static void OnReel(float angle)
        {
            m_logicDirector.OnReelTurn(angle);
        }

        private static void OnReelTap()
        {
            m_logicDirector.OnReelTap();
        }

        private static void OnReelRelease()
        {
            m_logicDirector.OnRealRelease();
        }

        /// <summary>
        /// Take, sell and release each hide the fish popup first and then tell the logic director
        /// what to do with the catch.
        /// </summary>
        private static void OnTakeFish(iGUIElement caller)
        {
            m_GUIContainer.HideDialog(fishingResultDialogFish.Script);
            m_logicDirector.OnTakeFish();
        }

        private static void OnSellFish(iGUIElement caller)
        {
            m_GUIContainer.HideDialog(fishingResultDialogFish.Script);
            m_logicDirector.OnSellFish();
        }

        private static void OnReleaseFish(iGUIElement caller)
        {
            m_GUIContainer.HideDialog(fishingResultDialogFish.Script);
            m_logicDirector.OnReleaseFish();
        }

        /// <summary>
        /// Manage user click "Share" on dialog with fishing result
        /// </summary>
        /// <param name="caller"></param>
        private static void OnShareFish(iGUIElement caller)
        {    
            if(m_logicDirector.FishIsMonster)
                throw new NotImplementedException();
            
            // Record status takes precedence over trophy status. In both paths a successful share
            // only re-enables the popup and leaves it open for the take, sell or release choice.
            if(m_logicDirector.IsFishRecordFish)
            {
                if(GameObjectGameSingleton<UserSessionManager>.GetInstance().IsUserAGuest())
                {
                    m_messagesGUIContainer.ShowFacebookRequiredDialog();                                
                    return;
                }
                
                // If tap on share - draw dialog on wall and dismiss popup
                fishingResultDialogFish.Script.GetRootElement().passive = true;
                ShareingHelper.ShareRecordFish(m_logicDirector.FishSpecies, iGUIZennoNixHelper.FormatWeightString(m_logicDirector.CatchableWeight),
                delegate()
                {
                    fishingResultDialogFish.Script.GetRootElement().passive = false;
                },
                delegate()
                {      
                    // if operation failed or was rejected by the user - shows sharing popup again
                    fishingResultDialogFish.Script.GetRootElement().passive = false;
                },
                delegate(string error)
                {                       
                    LOG.Error("Record fish sharing error: " + error);                                    
                    fishingResultDialogFish.Script.GetRootElement().passive = false;

                    m_messagesGUIContainer.ShowFBSharingFailedAlert();
                }); 
            }
            else if (m_logicDirector.FishIsTrothy)
            {
                if (GameObjectGameSingleton<UserSessionManager>.GetInstance().IsUserAGuest())
                {
                    m_messagesGUIContainer.ShowFacebookRequiredDialog();
                    return;
                }
                
                // If tap on share - draw dialog on wall and dismiss popup
                fishingResultDialogFish.Script.GetRootElement().passive = true;
                ShareingHelper.ShareBigFish(m_logicDirector.FishSpecies, iGUIZennoNixHelper.FormatWeightString(m_logicDirector.CatchableWeight),
                delegate()
                {
                    fishingResultDialogFish.Script.GetRootElement().passive = false;
                },
                delegate()
                {    
                    // if operation failed or was rejected by the user - shows sharing popup again
                    fishingResultDialogFish.Script.GetRootElement().passive = false;
                },
                delegate(string error)
                {                               
                    LOG.Error("Big fish sharing error: " + error);                                    
                    fishingResultDialogFish.Script.GetRootElement().passive = false;

                    m_messagesGUIContainer.ShowFBSharingFailedAlert();
                });
            }
            else
            {
                Debug.Assert(false, "Share was taped on fishing result but there is no reason for sharing");
            }
        }

        /// <summary>
        /// Hides the item popup and then lets the logic director continue after a loot catch.
        /// </summary>
        private static void OnDismissItemResult(iGUIElement caller)
        {            
            m_GUIContainer.HideDialog(fishingResultDialogItem.Script);
            m_logicDirector.OnDismissItemResult();
        }

        /// <summary>
        /// Hides the bad-result popup and then lets the logic director continue after a failed or
        /// worthless catch.
        /// </summary>
        private static void OnDismissBadResult(iGUIElement caller)
        {            
            m_GUIContainer.HideDialog(fishingResultDialogBad.Script);
            m_logicDirector.OnDismissBadResult();
        }

        private static void OnDismissLevelup(IDismissableDialog caller)
        {
            m_GUIContainer.HideDialog(levelupDialog.Script);                        
        }

        /// <summary>
        /// Only this share path grants a reward: on success it calls ReceiveSharingReward and then
        /// closes the level-up popup. Cancellation and errors re-enable the popup so the player can
        /// try again.
        /// </summary>
        private static void OnShareLevelUp(SmartObjectBase caller)
        {
            if(GameObjectGameSingleton<UserSessionManager>.GetInstance().IsUserAGuest())
            {
                m_messagesGUIContainer.ShowFacebookRequiredDialog();                                
                return;
            }

            // If tap on share - draw dialog on wall and dismiss popup
            levelupDialog.Script.GetRootElement().passive = true;            
            ShareingHelper.ShareNewLevel(m_logicDirector.Level,                        
            delegate()                
            {
                GameObjectGameSingleton<UserProfileManager>.GetInstance().Resource.ReceiveSharingReward();
                levelupDialog.Script.GetRootElement().passive = false;                                                
                m_GUIContainer.HideDialog(levelupDialog.Script);
            },
            delegate()
            {      
                // if operation failed or was rejected by the user - shows sharing popup again
                levelupDialog.Script.GetRootElement().passive = false;                            
            },
            delegate(string error)
            {                                
                LOG.Error("Levelup sharing error: " + error);                                    
                levelupDialog.Script.GetRootElement().passive = false;

                m_messagesGUIContainer.ShowFBSharingFailedAlert();
            });                                
        }

        /// <summary>
        /// Shares its target with the OK button callback set up in OnCastWithIncompleteSet.
        /// </summary>
        private static void OnDismissWarningResult(IDismissableDialog sender)
        {            
            m_GUIContainer.HideDialog(warningDialog.Script);
        }

        private static void OnDismissLootCollectionReward(iGUIElement caller)
        {            
            m_GUIContainer.HideDialog(collectionCompleteDialog.Script);
        }
        
        /// <summary>
        /// The bait belt arrows only forward to the logic director; the new bait appears on the
        /// next Redraw.
        /// </summary>
        private static void OnBeltBaitNext(iGUIElement caller)
        {
            m_logicDirector.OnBeltBaitNext();
        }

        private static void OnBeltBaitPrev(iGUIElement caller)
        {
            m_logicDirector.OnBeltBaitPrev();
        }              
        #endregion

        #region Resources refill

        public static void ShowAddMoreCash()
        {
            LOG.Debug("ShowAddMoreCash");
            
            // The resources panel stays passive until OnBuyMoney invokes its callback, which
            // blocks repeated taps while the purchase flow is open.
            m_GUIContainer.resourcesPanel.GuiElement.passive = true;
            LogicDirector.OnBuyMoney( delegate()
                    {
                        m_GUIContainer.resourcesPanel.GuiElement.passive = false;
                    } );            
        }

        /// <summary>
        /// Opens the shop and switches it to the resources tab.
        /// </summary>
        public static void ShowAddMoreCoins()
        {
            iGUISmartPrefab_ShopPopup shop = ShowShop();
            shop.ShowResources();
        }

        public static void ShowAddMoreEnergy()
        {
            // If the inventory holds any Food item, it opens the inventory on consumables;
            // otherwise it opens the shop on consumables so food can be bought.
            bool hasFoodInInventory = GameObjectGameSingleton<UserProfileManager>.GetInstance().Inventory.HaveItemOfClass<Food>();

            if (hasFoodInInventory)
            {
                iGUISmartPrefab_InventoryPopup inventoryPopup = ShowInventory();
                inventoryPopup.ShowConsumables();
            }
            else
            {
                iGUISmartPrefab_ShopPopup shopPopup = ShowShop();
                shopPopup.ShowConsumables();
            }
        }

        public static void ShowAddMoreStamina()
        {
            // This mirrors the energy refill, using Drink items to choose between the inventory
            // and the shop.
            bool hasDrinksInInventory = GameObjectGameSingleton<UserProfileManager>.GetInstance().Inventory.HaveItemOfClass<Drink>();

            if (hasDrinksInInventory)
            {                
                iGUISmartPrefab_InventoryPopup inventoryPopup = ShowInventory();
                inventoryPopup.ShowConsumables();
            }
            else
            {                
                iGUISmartPrefab_ShopPopup shopPopup = ShowShop();
                shopPopup.ShowConsumables();
            }
        }

        #endregion
    }
}
