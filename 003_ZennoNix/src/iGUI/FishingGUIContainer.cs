/*
 * Builds and drives the fishing-mode interface. It creates the fishing panels inside the fishing
 * screen and a separate full-screen dialogs container on the root above them, and routes window,
 * popup and alert display through one ActiveOnlyDialogDisplayImpl. The game calls the SwitchTo*
 * methods to show and hide panels for each fishing phase. On small screens, casting also hides the
 * resource, tournament, chum and feature panels, and only SwitchToWaitingState shows them again.
 * Location features and chum indicators are stacked vertically by index, with chums placed after
 * the features present when they are created. The Show*Dialog methods create a fresh prefab in the
 * dialogs container and return it for the caller to fill, while shop and inventory reuse cached
 * windows.
 */
using System;
using Minigame;
using ZennoNix;
using ZennoNix.Catalog.XMLModel;

namespace iGUI
{        
    // Main GUI controler in fishing mode
    public class FishingGUIContainer : IDialogDisplay
    {            

        /// <summary>
        /// Order matters here: m_dialogDisplayImpl must exist before the cached shop and inventory
        /// controllers receive it. CreateSmartObjects ends in SwitchToWaitingState, which needs
        /// every panel it touches already created.
        /// </summary>
        public FishingGUIContainer(iGUIRoot root, iGUIContainer fishingScreen)
        {
            m_root = root;
            m_fishingScreen = fishingScreen;
            // Dialogs get their own container on the root instead of m_fishingScreen, so popups
            // are kept apart from the fishing panels.
            m_dialogsScreen = m_root.addElement<iGUIContainer>();                
            
            m_dialogsScreen.setPositionAndSize(new UnityEngine.Rect(0f, 0f, 1f, 1f));
            m_dialogsScreen.setOrder(1); // always top order

            m_dialogDisplayImpl = new ActiveOnlyDialogDisplayImpl(m_fishingScreen);

            CreateSmartObjects();
            // On small screens the cached windows load alternative prefab resources by name;
            // otherwise the one-argument controller constructor is used.
            if (ScreenProperties.isDeviceHasSmallScreen())
            {          
                shopWindow = new CachedWindowController<iGUISmartPrefab_ShopPopup>(m_dialogDisplayImpl, "iGUISmartPrefab_SmallShopPopup");
                inventoryWindow = new CachedWindowController<iGUISmartPrefab_InventoryPopup>(m_dialogDisplayImpl, "iGUISmartPrefab_SmallInventoryPopup");                
            }
            else
            {
                shopWindow = new CachedWindowController<iGUISmartPrefab_ShopPopup>(m_dialogDisplayImpl);
                inventoryWindow = new CachedWindowController<iGUISmartPrefab_InventoryPopup>(m_dialogDisplayImpl);                                
            }                     
        }


        /// <summary>
        /// Returns the implementation itself rather than this container, so callers using it bypass
        /// the RemoveFromParent step that this class's HideDialog adds.
        /// </summary>
        public IDialogDisplay GetDialogDisplayImpl()
        {
            return m_dialogDisplayImpl;                        
        }

        /// <summary>
        /// Only switching on has an effect. A false call, or a second call while a panel exists,
        /// returns unchanged. ShowTournamentEndDialog removes the panel again, after which a new
        /// call can create a fresh one.
        /// </summary>
        public void SetTournamentMode(bool turnedOn, TournamentInstance tournament)
        {
            if(!turnedOn)
            {
                return;
            }
            if(fishingTournamentPanel != null)
            {
                return;
            }
            fishingTournamentPanel = SmartPrefab<iGUISmartPrefab_FishingTournamentPanel>.Create(m_fishingScreen);
            fishingTournamentPanel.Script.SetTournamentInstance(tournament);
            // The quests panel is disabled when the tournament panel is created; nothing in this
            // class enables it again.
            questsPanel.GuiElement.enabled = false;   

        }

        public void AddLocationFeature(string featureName, string featureDescrption, Asset featureImage)
        {
            
            // Small screens push every feature 50 lower. For example, with a prefab at y 100 and
            // height 40, the third feature (m_featuresSoFar 2) lands at 100 + 40*2 + 50 = 230.
            float margin = 0;
            if (ScreenProperties.isDeviceHasSmallScreen())
            {
                margin = 50;
            }            
            SmartPrefab<iGUISmartPrefab_LocationFeatureObject> featureObject = SmartPrefab<iGUISmartPrefab_LocationFeatureObject>.Create(m_fishingScreen);
            featureObject.Script.SetFeatureName(featureName);
            featureObject.Script.SetFeatureDescription(featureDescrption);
            featureObject.Script.SetFeatureImage(featureImage);
            featureObject.GuiElement.setY(featureObject.GuiElement.positionAndSize.y + featureObject.GuiElement.positionAndSize.height * m_featuresSoFar + margin);
            m_features.Add(featureObject);
            // m_featuresSoFar is also the first row used by chums created later in SetChumCount.
            m_featuresSoFar++;
        }
        public void SetChumCount(int chumCount)
        {
            float margin = 0;
            if (ScreenProperties.isDeviceHasSmallScreen())
            {
                margin = 50;
            } 
            // Chum objects are rebuilt only when the count changes, so with the same count the
            // existing ones keep their names, images and timers. A changed count first removes
            // every old element from the fishing screen.
            if (m_chums != null && m_chums.Length != chumCount)
            {
                for (int i = 0; i < m_chums.Length; ++i )
                {
                    m_fishingScreen.removeElement(m_chums[i].Script.GetRootElement());
                }
                m_chums = null;                
            }
            
            if (m_chums == null)
            {
                // A count of 0 leaves an empty array, so the Show/Hide loops do nothing; a
                // negative count makes the allocation throw OverflowException.
                m_chums = new SmartPrefab<iGUISmartPrefab_LocationFeatureObject>[chumCount];
                for (int i = 0; i < chumCount; ++i)
                {
                    m_chums[i] = SmartPrefab<iGUISmartPrefab_LocationFeatureObject>.Create(m_fishingScreen);
                    // Chum i takes row m_featuresSoFar + i; with two features, the first chum sits
                    // on row 2, directly below them.
                    m_chums[i].GuiElement.setY(m_chums[i].GuiElement.positionAndSize.y + m_chums[i].GuiElement.positionAndSize.height * (m_featuresSoFar + i) + margin);                    
                }
            }
        }

        /// <summary>
        /// chumNumber must lie in 0 to count-1 of the last SetChumCount call, otherwise indexing
        /// throws; before any SetChumCount, m_chums is null. The same holds for the two setters
        /// below.
        /// </summary>
        public void SetChumName(int chumNumber, string name)
        {
            m_chums[chumNumber].Script.SetFeatureName(name);            
            // The description is cleared each time a name is set.
            m_chums[chumNumber].Script.SetFeatureDescription(string.Empty);
        }

        public void SetChumRemainingTime(int chumNumber, TimeSpan duration)
        {
            m_chums[chumNumber].Script.SetCountdownTimer(duration);
        }

        public void SetChumImageAsset(int chumNumber, Asset asset)
        {
            m_chums[chumNumber].Script.SetFeatureImage(asset);
        }

        /// <summary>
        /// Restores the idle layout: knob and bars hidden, strike button shown in its wait-for-cast
        /// mode, and item interactions and the base tools panel enabled. On small screens it also
        /// shows again the panels that SwitchToCastingState hid.
        /// </summary>
        public void SwitchToWaitingState()
        {
            reelKnob.Script.Hide();
            fishingBarsPanel.Script.Hide();            
            buttonStrike.Script.Show();  
            buttonStrike.Script.SwitchToWaitForCastState();
            if (ScreenProperties.isDeviceHasSmallScreen())
            {                        
                resourcesPanel.Script.Show();

                if (fishingTournamentPanel != null)
                {
                    fishingTournamentPanel.Script.Show();
                }
               
                if (m_chums != null)
                {
                    foreach (SmartPrefab<iGUISmartPrefab_LocationFeatureObject> prefab in m_chums)
                    {
                        prefab.Script.Show();
                    }                    
                }
                foreach (SmartPrefab<iGUISmartPrefab_LocationFeatureObject> prefab in m_features)
                {
                    prefab.Script.Show();
                }
                
            }                        
            if (fisheryItemsPanel != null)
            {
                fisheryItemsPanel.Script.SetInteractionsEnabled(true);
            }
            toolsPanel.Script.ShowBasePanel();            
        }

        /// <summary>
        /// Hides the knob, bars and strike button, blocks item interaction and hides the base tools
        /// panel.
        /// </summary>
        public void SwitchToCastingState()
        {                                        
            reelKnob.Script.Hide();
            fishingBarsPanel.Script.Hide();            
            buttonStrike.Script.Hide();
            
            if (ScreenProperties.isDeviceHasSmallScreen())
            {
                // not allowed to touch during casting
                resourcesPanel.Script.Hide();
                if (fishingTournamentPanel != null)
                {
                    fishingTournamentPanel.Script.Hide();
                }                

                if(m_chums != null)
                {
                    foreach (SmartPrefab<iGUISmartPrefab_LocationFeatureObject> prefab in m_chums)
                    {
                        prefab.Script.Hide();
                    }                    
                }
                foreach (SmartPrefab<iGUISmartPrefab_LocationFeatureObject> prefab in m_features)
                {
                    prefab.Script.Hide();
                }                
                
            }
            if (fisheryItemsPanel != null)
            {
                fisheryItemsPanel.Script.SetInteractionsEnabled(false);
            }
            toolsPanel.Script.HideBasePanel();
        }

        /// <summary>
        /// Shows only the bars and the strike button; panels hidden during casting stay hidden
        /// until SwitchToWaitingState.
        /// </summary>
        public void SwitchToWaitingForBiteState()
        {            
            fishingBarsPanel.Script.Show();
            buttonStrike.Script.Show();
            buttonStrike.Script.SwitchToWaitForBiteState();
        }

        /// <summary>
        /// Adds the reel knob and puts the strike button into its fish mode; the bars stay as the
        /// previous state left them.
        /// </summary>
        public void SwitchToFightingState()
        {
            reelKnob.Script.Show();
            buttonStrike.Script.SwitchToFishState();
        }

        /// <summary>
        /// Hides only the knob; the bars and strike button are left as they were.
        /// </summary>
        public void SwitchReviewingResultState()
        {
            reelKnob.Script.Hide();
        }

        /// <summary>
        /// Each call creates a new instance in the dialogs container, shows it as a popup and
        /// returns it so the caller can fill it. Nothing is cached, so two calls produce two
        /// popups.
        /// </summary>
        public SmartPrefab<iGUISmartPrefab_FishingResultFishPopup> ShowFishingResultFishDialog()
        {
            SmartPrefab<iGUISmartPrefab_FishingResultFishPopup> dialog = SmartPrefab<iGUISmartPrefab_FishingResultFishPopup>.Create(m_dialogsScreen);
            ShowPopup(dialog.Script);
            return dialog;
        }

        public SmartPrefab<iGUISmartPrefab_FishingResultItemPopup> ShowFishingResultItemDialog()
        {
            SmartPrefab<iGUISmartPrefab_FishingResultItemPopup> dialog = SmartPrefab<iGUISmartPrefab_FishingResultItemPopup>.Create(m_dialogsScreen);
            ShowPopup(dialog.Script);
            return dialog;
        }

        public SmartPrefab<iGUISmartPrefab_FishingBadResultPopup> ShowFishingResultBadDialog()
        {
            SmartPrefab<iGUISmartPrefab_FishingBadResultPopup> dialog = SmartPrefab<iGUISmartPrefab_FishingBadResultPopup>.Create(m_dialogsScreen);
            ShowPopup(dialog.Script);
            return dialog;
        }

        public SmartPrefab<iGUISmartPrefab_LevelupPopup> ShowLevelupDialog()
        {
            SmartPrefab<iGUISmartPrefab_LevelupPopup> dialog = SmartPrefab<iGUISmartPrefab_LevelupPopup>.Create(m_dialogsScreen);
            ShowPopup(dialog.Script);
            return dialog;
        }

        public SmartPrefab<iGUISmartPrefab_WarningPopup> ShowWarningDialog()
        {
            SmartPrefab<iGUISmartPrefab_WarningPopup> dialog = SmartPrefab<iGUISmartPrefab_WarningPopup>.Create(m_dialogsScreen);
            ShowPopup(dialog.Script);
            return dialog;
        }

        public SmartPrefab<iGUISmartPrefab_ItemCollectionCompletePopup> ShowItemCollectionCompleteDialog()
        {
            SmartPrefab<iGUISmartPrefab_ItemCollectionCompletePopup> dialog = SmartPrefab<iGUISmartPrefab_ItemCollectionCompletePopup>.Create(m_dialogsScreen);
            ShowPopup(dialog.Script);
            return dialog;
        }

        /// <summary>
        /// Requires an active panel from SetTournamentMode(true, ...), because
        /// fishingTournamentPanel.GuiElement is read directly and throws NullReferenceException
        /// when the field is null. Unlike the other results, this dialog is shown as a window.
        /// </summary>
        public SmartPrefab<iGUISmartPrefab_TournamentEndPopupBase> ShowTournamentEndDialog()
        {   
            string resourceName = "iGUISmartPrefab_TournamentEndPopup";
            if (ScreenProperties.isDeviceHasSmallScreen())
            {
                resourceName = "iGUISmartPrefab_TournamentEndPopupSmallScreen";
            }
            SmartPrefab<iGUISmartPrefab_TournamentEndPopupBase> dialog = SmartPrefab<iGUISmartPrefab_TournamentEndPopupBase>.Create(m_dialogsScreen, resourceName);
            this.ShowWindow(dialog.Script);
            
            m_fishingScreen.removeElement(fishingTournamentPanel.GuiElement);
            // Clearing the field lets a later SetTournamentMode(true, ...) create a new panel.
            fishingTournamentPanel = null;
            
            return dialog;
        }
        
        /// <summary>
        /// The cached controller is reused between calls, and the returned Dialog comes from it
        /// rather than from a new prefab.
        /// </summary>
        public iGUISmartPrefab_InventoryPopup ShowInventory()
        {
            inventoryWindow.Show();
            return inventoryWindow.Dialog;
        }

        public iGUISmartPrefab_ShopPopup ShowShop()
        {

            shopWindow.Show();
            return shopWindow.Dialog;
        }
        public SmartPrefab<iGUISmartPrefab_MainMenuPopup> ShowMainMenu()
        {
            SmartPrefab<iGUISmartPrefab_MainMenuPopup> dialog = SmartPrefab<iGUISmartPrefab_MainMenuPopup>.Create(m_dialogsScreen);
            // The menu gets this container as its display, so dialogs it opens go through this
            // class, including the element removal in HideDialog.
            dialog.Script.DialogDisplay = this;
            ShowWindow(dialog.Script);
            return dialog;              
        }

        public void ShowWindow(IDialog windowToShow)
        {
            m_dialogDisplayImpl.ShowWindow(windowToShow);
        }

        public void ShowPopup(IDialog dialogToShow)
        {
            m_dialogDisplayImpl.ShowPopup(dialogToShow);
        }

        public void ShowAlert(IDialog dialogToShow)
        {
            m_dialogDisplayImpl.ShowAlert(dialogToShow);        
        }

        /// <summary>
        /// After the display implementation hides the dialog, its root element is detached from its
        /// parent, taking it out of the GUI tree; the Show*Dialog methods create a new instance
        /// each time.
        /// </summary>
        public void HideDialog(IDialog dialogToHide)
        {            
            m_dialogDisplayImpl.HideDialog(dialogToHide);
            dialogToHide.GetRootElement().RemoveFromParent();
        }

        public iGUIContainer GetContainerToDisplay()
        {
            return m_dialogDisplayImpl.GetContainerToDisplay();
        }

        public IDialog GetActiveDialog()
        {
            return m_dialogDisplayImpl.GetActiveDialog();
        }
        
        #region data members
        /// <summary>
        /// The single display used for every show, hide and query call; it is built on
        /// m_fishingScreen, not on m_dialogsScreen.
        /// </summary>
        private ActiveOnlyDialogDisplayImpl m_dialogDisplayImpl;

        // entire screen container.
        public iGUIRoot m_root;        
        // container per each mode
        public iGUIContainer m_fishingScreen;
        // fishing mode container
        public iGUIContainer m_dialogsScreen;
        // container for all smart objects
        

        public SmartPrefab<iGUISmartPrefab_FisheryItemsPanel> fisheryItemsPanel;
        public SmartPrefab<iGUISmartPrefab_FishingBarsPanel> fishingBarsPanel;
        public SmartPrefab<iGUISmartPrefab_ToolsPanel> toolsPanel;
        public SmartPrefab<iGUISmartPrefab_ResourcesPanel> resourcesPanel;
        public SmartPrefab<iGUISmartPrefab_ReelKnobObject> reelKnob;
        public SmartPrefab<iGUISmartPrefab_ButtonStrike> buttonStrike;
        /// <summary>
        /// Null until SetTournamentMode(true, ...) and again after ShowTournamentEndDialog; the
        /// state-switch methods test it before use.
        /// </summary>
        public SmartPrefab<iGUISmartPrefab_FishingTournamentPanel> fishingTournamentPanel = null;
        public SmartPrefab<iGUISmartPrefab_QuestsPanel> questsPanel;
        /// <summary>
        /// Location features in the order added; their rows follow m_featuresSoFar.
        /// </summary>
        public System.Collections.Generic.List<SmartPrefab<iGUISmartPrefab_LocationFeatureObject>> m_features = new System.Collections.Generic.List<SmartPrefab<iGUISmartPrefab_LocationFeatureObject>>();
        /// <summary>
        /// Null until the first SetChumCount, after which its length is the last count given.
        /// </summary>
        public SmartPrefab<iGUISmartPrefab_LocationFeatureObject>[] m_chums = null;
        /// <summary>
        /// Counts features added so far and gives the row for the next feature and for the first
        /// chum.
        /// </summary>
        private int m_featuresSoFar = 0;
        /// <summary>
        /// Shop and inventory windows are kept and reused rather than recreated like the other
        /// dialogs.
        /// </summary>
        private CachedWindowController<iGUISmartPrefab_ShopPopup> shopWindow;
        private CachedWindowController<iGUISmartPrefab_InventoryPopup> inventoryWindow;
        #endregion

        /// <summary>
        /// Creates the fishing panels in m_fishingScreen, adjusts them for the screen class and
        /// enters the waiting layout. fishingTournamentPanel is still null here, so
        /// SwitchToWaitingState skips it.
        /// </summary>
        void CreateSmartObjects()
        {
            reelKnob = SmartPrefab<iGUISmartPrefab_ReelKnobObject>.Create(m_fishingScreen);
            buttonStrike = SmartPrefab<iGUISmartPrefab_ButtonStrike>.Create(m_fishingScreen);
            fishingBarsPanel = SmartPrefab<iGUISmartPrefab_FishingBarsPanel>.Create(m_fishingScreen);
            toolsPanel = SmartPrefab<iGUISmartPrefab_ToolsPanel>.Create(m_fishingScreen);
            toolsPanel.Script.SwitchToFishingMode();
            // The top margin is Ceil(5 / Scale); Scale 2 gives Ceil(2.5) = 3, and Scale 0.5 gives
            // 10.
            toolsPanel.GuiElement.setMargin(new UnityEngine.RectOffset(0, 0,  (int)UnityEngine.Mathf.Ceil(5.0f/ScreenProperties.Scale()), 0));
            resourcesPanel = SmartPrefab<iGUISmartPrefab_ResourcesPanel>.Create(m_fishingScreen); 
            resourcesPanel.Script.HideVisitorsPanel();
            questsPanel = SmartPrefab<iGUISmartPrefab_QuestsPanel>.Create(m_fishingScreen);
            fisheryItemsPanel = SmartPrefab<iGUISmartPrefab_FisheryItemsPanel>.Create(m_fishingScreen);            

            if(ScreenProperties.isDeviceHasSmallScreen())
            {                
                // Small screens move the bars to y 25. The uber-small case also compacts the items
                // panel and sets the knob size to 0.5 instead of 0.75.
                fishingBarsPanel.GuiElement.positionAndSize.y = 25;
                if (ScreenProperties.isDeviceHasUberSmallScreen())
                {
                    // compact items panel
                    fisheryItemsPanel.Script.SetSmallScreen(true);
                    reelKnob.Script.Knob().setPositionAndSize(new UnityEngine.Rect(1f, 1f, 0.5f, 0.5f));
                }
                else
                {
                    reelKnob.Script.Knob().setPositionAndSize(new UnityEngine.Rect(1f, 1f, 0.75f, 0.75f));
                }           
            }
			SwitchToWaitingState();
        }
    }                
}
