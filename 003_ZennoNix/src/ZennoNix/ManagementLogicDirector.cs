/*
 * Runs the management screen once its prefab reports that it has been created.
 * OnManagementScreenCreated builds a GUI director first, then the feature helpers and the
 * buildings, lakes and site-view controllers, and finally wires the panel buttons to handlers.
 * Each frame, Update polls the helpers so they can open dialogs for pending events. Panel
 * visibility lives in PrefsManager flags: button and helper callbacks flip these flags, and
 * UpdatePanelsState pushes them to the panels. The friends and tools panels slide between
 * rectangles computed from the screen height. OnDestroy unsubscribes from level-up events and
 * resets and drops the helpers, which stops the polling.
 */
using System;

using UnityEngine;

using ZennoNix.Catalog;
using ZennoNix.Common;
using IxleNor.Common;

namespace ZennoNix
{
	public class ManagementLogicDirector : GameObjectSceneSingleton<ManagementLogicDirector>
	{
		private static readonly new log4net.ILog LOG = log4net.LogManager.GetLogger( typeof(ManagementLogicDirector) );
		
		private MOField m_field;
		private SponsorsLogicHelper m_sponsorsLogicHelper;
		private LotteryLogicHelper m_lotteryLogicHelper;
		private QuestLogicHelper m_questLogicHelper;
		private ClientsLogicHelper m_clientsLogicHelper;
		private FriendsLogicHelper m_friendsLogicHelper;
		private Buy4MoneyLogicHelper m_buy4MoneyLogicHelper;
		private SessionEmergencyEventsHandler m_emergencyEventsHandler;
		private TutorialLogicHelper m_tutorialLogicHelper;
        
        public ManagementGUIDirector GUIDirector { get; private set; }
        public BuildingsController Buildings { get; private set; }
        public LakesController Lakes { get; private set; }
        public SiteViewController SiteView { get; private set; }
        
        /// <summary>
        /// Shown and hidden positions for the bottom friends and tools panels;
        /// CalculateBottomPanelsSizes fills them, and they stay default until InitFriends runs.
        /// </summary>
        private Rect m_initialFriendsPanelRect;
		private Rect m_hidedFriendsPanelRect;
		private Rect m_initialToolsPanelRect;
		private Rect m_hidedToolsPanelRect;
		/// <summary>
		/// The friends state last applied to the panels, kept apart from
		/// PrefsManager.IsFriendsPanelOn so ShowFriendsPanel can skip a slide when nothing changes.
		/// </summary>
		private bool m_isFriendsPanelVisible = false;

        protected override void InitSingletonInstance()
        {
            LOG.Debug("ManagementLogicDirector:InitSingletonInstance");
        }

		void Start()
		{
			GetLoaderParams();
            InitCameraPosition();
		}
        
		/// <summary>
		/// Order matters: every later step reads GUIDirector. InitPanelsState needs the rectangles
		/// computed in InitFriends. InitGUIDirectorActions subscribes Buildings methods, so
		/// InitBuildings must run before it.
		/// </summary>
		public void OnManagementScreenCreated( iGUISmartPrefab_ManagementScreen managementScreen )
		{
			InitGUIDirector( managementScreen );
			InitEmergencyEventsHandler();
			InitLottery();
			InitSponsors();
			InitClients();
			InitQuests();
			InitFriends();
			InitBuy4MoneyLogicHelper();
			InitTutorial();
			InitPanelsState();
            InitSiteView();
            InitBuildings();
            InitLakes();
			InitMapObjects();
			InitResourceSpender();
			InitGUIDirectorActions();
			
			GameEventsManager.SharedInstance.OnSiteViewOpened();
			GameEventsManager.SharedInstance.LevelWasUp += ShowLevelUp;
		}
		
		/// <summary>
		/// Helpers that have Reset are reset and then nulled, and the event handler gets Die.
		/// Nulling the fields makes each Check method in Update return early from then on.
		/// </summary>
		void OnDestroy()
		{
			GameEventsManager.SharedInstance.LevelWasUp -= ShowLevelUp;
			if (m_questLogicHelper != null)
			{
				m_questLogicHelper.Reset();
			}
			m_questLogicHelper = null;
			
			m_lotteryLogicHelper = null;
			m_sponsorsLogicHelper = null;
			if (m_clientsLogicHelper != null)
			{
				m_clientsLogicHelper.Reset();
			}
			m_clientsLogicHelper = null;
			if (m_friendsLogicHelper != null)
			{
				m_friendsLogicHelper.Reset();
			}
			m_friendsLogicHelper = null;
			if (m_buy4MoneyLogicHelper != null)
			{
				m_buy4MoneyLogicHelper.Reset();
			}
			m_buy4MoneyLogicHelper = null;
			if (m_emergencyEventsHandler != null)
			{
				m_emergencyEventsHandler.Die();
			}
			m_emergencyEventsHandler = null;
			if (m_tutorialLogicHelper != null)
			{
				m_tutorialLogicHelper.Reset();
			}
			m_tutorialLogicHelper = null;
		}
		
		private void GetLoaderParams()
		{

		}
		
		private void InitGUIDirector( iGUISmartPrefab_ManagementScreen managementScreen )
		{
			GUIDirector = new ManagementGUIDirector( managementScreen );
            GUIDirector.SetGeneralMode();
		}
		
		private void InitGUIDirectorActions()
		{
			iGUISmartPrefab_ToolsPanel toolPanelScript =
				GUIDirector.ManagementScreen.ToolsPanel.Script;
			// XOR with true flips the flag: on becomes off and off becomes on. On a small screen,
			// opening friends also closes the clients and quests panels and shows special
			// resources. UpdatePanelsState then applies all four flags.
			toolPanelScript.FriendsClicked += () =>
			{
				const bool isActive = true;
				PrefsManager.IsFriendsPanelOn ^= isActive;
				
				// The check is obligatory because we can't realize what factors 
				// influences to initial panel state when game starts
				if (ScreenProperties.isDeviceHasSmallScreen() && PrefsManager.IsFriendsPanelOn)
				{	
					const bool fFastToggleOn = false;
					const bool fFastToggleOff = true;
					PrefsManager.IsClientsPanelOn = fFastToggleOn;
					PrefsManager.IsQuestsPanelOn = fFastToggleOn;
					PrefsManager.IsSpecResourcesPanelOn = fFastToggleOff;
				}
				
				UpdatePanelsState();
			};
			toolPanelScript.MainMenuClicked += ShowMainMenu;
			toolPanelScript.InventoryClicked += ShowInventory;
			toolPanelScript.ShopClicked += ShowShop;
			toolPanelScript.MailClicked += ShowMail;
			toolPanelScript.MapClicked += ShowMap;
			toolPanelScript.MoveClicked += Buildings.BeginMoveBuilding;
			toolPanelScript.RemoveClicked += Buildings.BeginSellBuilding;
			toolPanelScript.CancelClicked += Buildings.CancelBuildingOperation;
			
			iGUISmartPrefab_ResourcesPanel resourcesPanelScript =
				GUIDirector.ManagementScreen.ResourcesPanel.Script;
			resourcesPanelScript.MoreCashButtonClicked += ShowAddMoreCash;
			resourcesPanelScript.MoreCoinsButtonClicked += ShowAddMoreCoins;
			resourcesPanelScript.MoreEnergyButtonClicked += ShowAddMoreEnergy;
			resourcesPanelScript.MoreStaminaButtonClicked += ShowAddMoreStamina;
		}
		
		private void InitTutorial()
		{
			// Each helper gets a name with a random suffix from 0 up to, but not including,
			// int.MaxValue, because Unity's integer Random.Range excludes its upper bound.
			m_tutorialLogicHelper = new TutorialLogicHelper(
				"TutorialLogicHelper" + UnityEngine.Random.Range( 0, int.MaxValue ) );
			m_tutorialLogicHelper.SetGUIDirector( new TutorialGUIDirector( GUIDirector ) );
		}
		
		private void InitQuests()
		{
			m_questLogicHelper = new QuestLogicHelper(
				"ManagementLogicDirector" + UnityEngine.Random.Range( 0, int.MaxValue ) );
			m_questLogicHelper.SetGUIDirector( new QuestGUIDirector( 
				GUIDirector, 
				GUIDirector.ManagementScreen.QuestsPanel, 
				GUIDirector.Messages ) );
			
			// The current quests are put on the panel before any visibility handlers are attached.
			m_questLogicHelper.ShowUserCurrentQuestsOnPanel();
			// Shared by the button and the helper event below: on a small screen, opening the
			// quests panel hides the friends panel.
			Action additionalManipulation = () =>
			{
				// The check is obligatory because we can't realize what factors 
				// influences to initial panel state when game starts
				if (ScreenProperties.isDeviceHasSmallScreen() && PrefsManager.IsQuestsPanelOn)
				{
					PrefsManager.IsFriendsPanelOn = false;
					UpdatePanelsState();
				}
			};
			
			// UpdatePanelsState can run twice here (once inside additionalManipulation). The
			// second run changes nothing because each Show method returns when the panel already
			// matches.
			GUIDirector.ManagementScreen.QuestsPanel.Script.VisibilityButtonClicked += () =>
			{
				const bool isActive = true;
				PrefsManager.IsQuestsPanelOn ^= isActive;
				
				additionalManipulation();
				UpdatePanelsState();
			};
			// A quests change only ever opens a closed panel; it never closes an open one.
			m_questLogicHelper.QuestsPanelChanged += () =>
			{
				const bool isActive = true;
				if (!PrefsManager.IsQuestsPanelOn)
				{
					PrefsManager.IsQuestsPanelOn ^= isActive;
					
					additionalManipulation();
					UpdatePanelsState();
				}
			};
		}
		
		private void InitLottery()
		{
			m_lotteryLogicHelper = new LotteryLogicHelper(
				"ManagementLogicDirector" + UnityEngine.Random.Range( 0, int.MaxValue ) );
			m_lotteryLogicHelper.SetGUIDirector( new LotteryGUIDirector( 
				GUIDirector, 
				GUIDirector.Messages ) );
		}
		
		private void InitSponsors()
		{
			m_sponsorsLogicHelper = new SponsorsLogicHelper(
				"ManagementLogicDirector" + UnityEngine.Random.Range( 0, int.MaxValue ) );
			m_sponsorsLogicHelper.SetGUIDirector( new SponsorsGUIDirector( 
				GUIDirector, 
				GUIDirector.ManagementScreen.SpecResourcesPanel.Script, 
				GUIDirector.Messages ) );
		}
		
		private void InitClients()
		{
			m_clientsLogicHelper = new ClientsLogicHelper(
				"ManagementLogicDirector" + UnityEngine.Random.Range( 0, int.MaxValue ) );
			m_clientsLogicHelper.SetGUIDirector( new ClientsGUIDirector( 
				GUIDirector, 
				GUIDirector.ManagementScreen.ClientsPanel ) );
			
			m_clientsLogicHelper.ShowUserCurrentClientsOnPanel();
			// On a small screen, special resources take the opposite of the clients flag (x ^ true
			// is !x). For example, clients on gives special resources off, and clients on also
			// hides friends.
			Action additionalManipulation = () =>
			{
				const bool isActive = true;
				// The check is obligatory because we can't realize what factors influences to initial panel state when game starts
				if (ScreenProperties.isDeviceHasSmallScreen() && PrefsManager.IsClientsPanelOn)
				{
					PrefsManager.IsFriendsPanelOn = false;
					
				}
				if (ScreenProperties.isDeviceHasSmallScreen())
				{
					PrefsManager.IsSpecResourcesPanelOn = PrefsManager.IsClientsPanelOn ^ isActive;
				}
				UpdatePanelsState();
			};
			GUIDirector.ManagementScreen.ClientsPanel.Script.VisibilityButtonClicked += () =>
			{
				const bool isActive = true;
				PrefsManager.IsClientsPanelOn ^= isActive;
				
				additionalManipulation();
				UpdatePanelsState();
			};
			// A closed clients panel is opened. An already open one on a small screen shows
			// special resources only while the clients list is empty.
			m_clientsLogicHelper.ClientsPanelChanged += () =>
			{
				const bool isActive = true;
				if (!PrefsManager.IsClientsPanelOn)
				{
					PrefsManager.IsClientsPanelOn ^= isActive;
					
					additionalManipulation();
					UpdatePanelsState();
				}
				else if (ScreenProperties.isDeviceHasSmallScreen())
				{
					PrefsManager.IsSpecResourcesPanelOn = GUIDirector.ManagementScreen.ClientsPanel.Script.IsEmpty;
					UpdatePanelsState();
				}
			};
			
			// Starting special-resources state: always on for large screens; on small screens,
			// forced on when the clients panel is empty, otherwise the stored flag is kept.
			if (ScreenProperties.isDeviceHasSmallScreen() && GUIDirector.ManagementScreen.ClientsPanel.Script.IsEmpty)
			{
				PrefsManager.IsSpecResourcesPanelOn = true;
			}
			
			if (!ScreenProperties.isDeviceHasSmallScreen())
			{
				PrefsManager.IsSpecResourcesPanelOn = true;
			}
		}
		
		/// <summary>
		/// Recomputes the panel rectangles for the new size and snaps the panels to the stored
		/// friends state without animation, then lets the friends panel recount its slots.
		/// </summary>
		void ScreenSizeUpdated( int width,int height ){
			
			LOG.Debug( "ScreenSizeUpdated: " + width + "/" + height );
			CalculateBottomPanelsSizes( width,height );
			SetInitialFriendsPanel( PrefsManager.IsFriendsPanelOn );
			
			GUIDirector.ManagementScreen.FriendsPanel.Script.ReCalculateSlotsCount();

		}
		
		void CalculateBottomPanelsSizes( int width,int height )
		{
			// Extra offset that pushes the hidden panels a little further down: 3 divided by the
			// scale, rounded up. Scale 2 gives ceil(1.5) = 2; scale 0.5 gives 6.
			float additionalValue = Mathf.Ceil( 3 / ScreenProperties.Scale() );

			// The shown friends panel sits flush with the bottom. With height 768 and a panel
			// height of 100, y is 668; hidden, y is 768 + offset, below the screen.
			m_initialFriendsPanelRect 		= GUIDirector.ManagementScreen.friendsPanelHolder.rect;
			m_initialFriendsPanelRect.width = 1;
			m_initialFriendsPanelRect.x 	= 0;
			m_initialFriendsPanelRect.y 	= height - GUIDirector.ManagementScreen.friendsPanelHolder.rect.height;

			m_hidedFriendsPanelRect 		= GUIDirector.ManagementScreen.friendsPanelHolder.rect;
			m_hidedFriendsPanelRect.width 	= 1;
			m_hidedFriendsPanelRect.x 		= 0;
			m_hidedFriendsPanelRect.y 		= height + additionalValue;


			// The shown tools panel sits directly above the friends panel. Hidden, it drops by the
			// friends height plus the offset. With tools height 60 and offset 2: shown y = 768 -
			// 60 - 100 = 608, hidden y = 768 - 100 + 2 = 670.
			m_initialToolsPanelRect 		= GUIDirector.ManagementScreen.toolsPanelHolder.rect;
			m_initialToolsPanelRect.width 	= 1;
			m_initialToolsPanelRect.x 		= 0;
			m_initialToolsPanelRect.y 		= height - GUIDirector.ManagementScreen.toolsPanelHolder.rect.height 
				- GUIDirector.ManagementScreen.friendsPanelHolder.rect.height;

			m_hidedToolsPanelRect 			= GUIDirector.ManagementScreen.toolsPanelHolder.rect;
			m_hidedToolsPanelRect.width 	= 1;
			m_hidedToolsPanelRect.x 		= 0;
			m_hidedToolsPanelRect.y 		= height - GUIDirector.ManagementScreen.friendsPanelHolder.rect.height + additionalValue;
		}
		
		void InitFriends(){
			m_friendsLogicHelper = new FriendsLogicHelper(
				"ManagementLogicDirector" + UnityEngine.Random.Range( 0, int.MaxValue ));
			m_friendsLogicHelper.SetGUIDirector( new FriendsGUIDirector( 
				GUIDirector, 
				GUIDirector.ManagementScreen.FriendsPanel,
				GUIDirector.Messages
			) );
			
			m_friendsLogicHelper.ShowFBFriends();
			// The rectangles are computed from the current screen size here, so InitPanelsState
			// can position the friends and tools panels right after.
			CalculateBottomPanelsSizes( (int)ScreenProperties.Width(), (int)ScreenProperties.Height() );
		}

		void InitBuy4MoneyLogicHelper()
		{
			m_buy4MoneyLogicHelper = new Buy4MoneyLogicHelper( "ManagementLogicDirector" + 
			                                                  UnityEngine.Random.Range( 0, int.MaxValue  ) );
			m_buy4MoneyLogicHelper.SetGUIDirector( new Buy4MoneyGUIDirector( GUIDirector, GUIDirector.Messages ));
		}
        
        void InitSiteView()
        {
            SiteView = new SiteViewController( GUIDirector.ManagementScreen.SiteViewContainer );
        }

		void InitMapObjects()
		{
			var fields = UnityHelper.FindObjects<MOField>();
			// Exactly one MOField is expected; if none is found, the index on the next line fails.
			IxleNor.Debug.Assert( fields.Length == 1, "Only 1 field is allowed and expected", "{0} found", fields.Length );
			
			m_field = fields[ 0 ];
		}
        
        void InitBuildings()
        {
            // The controllers are added as components of this GameObject and receive the director
            // through Init.
            Buildings = gameObject.AddComponent<BuildingsController>();
            Buildings.Init( this );
        }
        
        void InitLakes()
        {
            Lakes = gameObject.AddComponent<LakesController>();
            Lakes.Init( this );
        }

		private void InitEmergencyEventsHandler()
		{
			// Any earlier handler is stopped before it is replaced, so repeated initialisation
			// leaves a single handler. Its two strategies are then handed to InternetManager.
			if (m_emergencyEventsHandler != null)
			{
				m_emergencyEventsHandler.Die();
			}
			
			m_emergencyEventsHandler = new SessionEmergencyEventsHandler(GUIDirector.Messages);
			
			InternetManager.GetInstance().Init(m_emergencyEventsHandler.RestoreInternetStrategy, m_emergencyEventsHandler.InternetLostCompletelyStrategy);
		}
        
        private void InitResourceSpender()
		{
            GameObject resourceSpenderObject = new GameObject();
            resourceSpenderObject.AddComponent<ResourceSpendController>();
            // The controller is reached through GetInstance. Its shortage callbacks route to the
            // coin shop and the cash purchase flow.
            ResourceSpendController.GetInstance().Init(GUIDirector.Messages, 
                                                       ShowAddMoreCoins, 
                                                       ShowAddMoreCash);
		}
		
		private void InitCameraPosition()
		{
			Vector3 defaultCameraPosition = PrefsManager.MANAGEMENT_CAMERA_POSITION_DEFAULT;
			float defaultCameraZoom = PrefsManager.MANAGEMENT_CAMERA_ZOOM_DEFAULT;
			// Only level 1 players get the camera reset to the default position and zoom; at other
			// levels the camera is left as it is.
			if (GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().Profile.Level == 1)
			{
				CameraSetup cameraSetup = UnityEngine.Object.FindObjectOfType(typeof(CameraSetup)) as CameraSetup;
				cameraSetup.SetCameraPosition(defaultCameraPosition);
				cameraSetup.SetCameraZoom(defaultCameraZoom);
			}
		}
		
		/// <summary>
		/// Polls the helpers in a fixed order every frame. Each check returns early while its
		/// helper is null, that is, before the screen is created or after OnDestroy.
		/// </summary>
		void Update()
		{
			CheckLottery();
			CheckSponsors();
			CheckFriends();
			CheckBuy4Money();
			CheckQuests();
		}
		
		void CheckQuests()
		{
			// Quests wait while any dialog is open. At most one action runs per frame, and a
			// completed-quest prize takes priority over starting a new quest.
			if (GUIDirector == null || GUIDirector.GetActiveDialog() != null)
			{
				return;
			}
			if (m_questLogicHelper == null)
			{
				return;
			}
			if (m_questLogicHelper.IsNewCompletedQuestsAvailable())
			{
				m_questLogicHelper.ShowCompletedQuestPrize();
			}
			else if (m_questLogicHelper.IsNewQuestsAvailable())
			{
				m_questLogicHelper.BeginNewQuest();
			}
		}
		
		void CheckLottery()
		{
			if (m_lotteryLogicHelper == null)
			{
				return;
			}
			if (m_lotteryLogicHelper.IsNextDayInRowBecame())
			{
				m_lotteryLogicHelper.ShowLotteryPrize();
			}
		}
		
		void CheckSponsors()
		{
			if (m_sponsorsLogicHelper == null)
			{
				return;
			}
			if (m_sponsorsLogicHelper.IsNewSponsorAvailable())
			{
				m_sponsorsLogicHelper.ShowNewSponsorScreen();
			}
		}
		
		void CheckFriends()
		{
			if (m_friendsLogicHelper == null)
			{
				return;
			}
			if (m_friendsLogicHelper.IsFriendRequestsAvailable())
			{
				m_friendsLogicHelper.ShowFriendRequestDialog();
			}
			// Not an else: a request dialog and a response dialog can both be opened in the same
			// frame.
			if (m_friendsLogicHelper.IsFriendResponseAvailable())
			{
				m_friendsLogicHelper.ShowFriendResponseDialog();
			}
		}
		
		void CheckBuy4Money()
		{
			if (m_buy4MoneyLogicHelper == null)
			{
				return;
			}
            
            // A purchased product is shown before pending transactions are processed, and only one
            // of the two happens per frame.
            if (m_buy4MoneyLogicHelper.CanFetchNewPurchasedProduct()) {
                m_buy4MoneyLogicHelper.ShowNewPurchasedProduct();
            } else if (m_buy4MoneyLogicHelper.ShouldProceedPendingTransaction()) {
                m_buy4MoneyLogicHelper.ProcessPendingTransaction();
            }
		}
		
		public void ShowAddMoreCash()
		{
			LOG.Debug("ShowAddMoreCash");
			
			// The resources panel is marked passive until the purchase flow calls back, which sets
			// it back to false.
			GUIDirector.ManagementScreen.ResourcesPanel.GuiElement.passive = true;
			m_buy4MoneyLogicHelper.OnBuy4MoneyClicked(delegate() {
				GUIDirector.ManagementScreen.ResourcesPanel.GuiElement.passive = false;
			});
		}
		
		public void ShowAddMoreCoins()
		{
			iGUISmartPrefab_ShopPopup dialog = GUIDirector.ShowShop();
			dialog.ShowResources();
		}
		
		public void ShowAddMoreEnergy()
		{
			// Energy opens the inventory consumables if the user owns any Food item, otherwise the
			// shop consumables. Stamina below does the same with Drink.
			bool hasFood = GameObjectGameSingleton<UserProfileManager>.GetInstance().Inventory.HaveItemOfClass<Food>();
			if (hasFood)
			{
				iGUISmartPrefab_InventoryPopup dialog = GUIDirector.ShowInventory();
				dialog.ShowConsumables();
			}
			else
			{
				iGUISmartPrefab_ShopPopup dialog = GUIDirector.ShowShop();
				dialog.ShowConsumables();
			}
		}
		
		public void ShowAddMoreStamina()
		{
			bool hasDrink = GameObjectGameSingleton<UserProfileManager>.GetInstance().Inventory.HaveItemOfClass<Drink>();
			if (hasDrink)
			{
				iGUISmartPrefab_InventoryPopup dialog = GUIDirector.ShowInventory();
				dialog.ShowConsumables();
			}
			else
			{
				iGUISmartPrefab_ShopPopup dialog = GUIDirector.ShowShop();
				dialog.ShowConsumables();
			}
		}
		
		/// <summary>
		/// Differs from UpdatePanelsState only for friends: SetInitialFriendsPanel moves the panels
		/// with duration 0 and records the state, while ShowFriendsPanel slides them.
		/// </summary>
		public void InitPanelsState()
		{
			SetInitialFriendsPanel(PrefsManager.IsFriendsPanelOn); 
			ShowClientsPanel(PrefsManager.IsClientsPanelOn);
			ShowQuestsPanel(PrefsManager.IsQuestsPanelOn);
			ShowSpecResourcesPanel(PrefsManager.IsSpecResourcesPanelOn);
		}
		
		public void UpdatePanelsState()
		{
			ShowFriendsPanel(PrefsManager.IsFriendsPanelOn);
			ShowClientsPanel(PrefsManager.IsClientsPanelOn);
			ShowQuestsPanel(PrefsManager.IsQuestsPanelOn);
			ShowSpecResourcesPanel(PrefsManager.IsSpecResourcesPanelOn);
		}
		
		public void ShowQuestsPanel(bool visible)
		{
			LOG.Debug( "ShowOrHideQuestsPanel" );
			// Setting Visibility is skipped when the panel already has the requested value.
			if (GUIDirector.ManagementScreen.QuestsPanel.Script.Visibility == visible)
			{
				// Already in needed state
				return;
			}
			
			
			GUIDirector.ManagementScreen.QuestsPanel.Script.Visibility = visible;
			
		}
		
		public void ShowClientsPanel(bool visible)
		{
			LOG.Debug( "ShowOrHideClientsPanel" );
			if (GUIDirector.ManagementScreen.ClientsPanel.Script.Visibility == visible)
			{
				// Already in needed state
				return;
			}
			
			
			GUIDirector.ManagementScreen.ClientsPanel.Script.Visibility = visible;
			
		}
		
		public void ShowSpecResourcesPanel(bool visible)
		{
			LOG.Debug( "ShowSpecResourcesPanel" );
			// Special resources are shown or hidden through the element's enabled flag rather than
			// a Visibility property.
			if (GUIDirector.ManagementScreen.SpecResourcesPanel.GuiElement.enabled == visible)
			{
				// Already in needed state
				return;
			}
			
			GUIDirector.ManagementScreen.SpecResourcesPanel.GuiElement.enabled = visible;
		}
		
		public void SetInitialFriendsPanel(bool visible)
		{
			LOG.Debug("SetInitialFriendsPanel");
			
			m_isFriendsPanelVisible = visible;
			
			if (!visible)
			{
				GUIDirector.ManagementScreen.friendsPanelHolder.moveTo(m_hidedFriendsPanelRect,0 );
				GUIDirector.ManagementScreen.toolsPanelHolder.moveTo(m_hidedToolsPanelRect,0 );
			}
			else
			{
				GUIDirector.ManagementScreen.friendsPanelHolder.moveTo(m_initialFriendsPanelRect,0 );
				GUIDirector.ManagementScreen.toolsPanelHolder.moveTo(m_initialToolsPanelRect,0 );
			}
			
		}
		
		public void ShowFriendsPanel(bool visible)
		{
			LOG.Debug( "ShowOrHideFriendsPanel" );
			// Compares against the recorded state, not the panel's position. The slide between the
			// two rectangles lasts 0.1, and the state is recorded after it starts.
			if (visible == m_isFriendsPanelVisible)
			{
				// Already in needed state
				return;
			}
			
			if (!visible)
			{	
				GUIDirector.ManagementScreen.friendsPanelHolder.moveTo(m_initialFriendsPanelRect,m_hidedFriendsPanelRect, 0.1f);
				GUIDirector.ManagementScreen.toolsPanelHolder.moveTo(m_initialToolsPanelRect,m_hidedToolsPanelRect, 0.1f );
			}
			else
			{
				GUIDirector.ManagementScreen.friendsPanelHolder.moveTo(m_hidedFriendsPanelRect,m_initialFriendsPanelRect, 0.1f);
				GUIDirector.ManagementScreen.toolsPanelHolder.moveTo(m_hidedToolsPanelRect,m_initialToolsPanelRect, 0.1f );
			}
			
			m_isFriendsPanelVisible = visible;
		}
		
		public void ShowMainMenu()
		{
			LOG.Debug( "ShowMainMenu!" );
			
			iGUISmartPrefab_MainMenuPopup menu = GUIDirector.ShowMainMenu();
			
			// The handlers start as null so the clearCallbacks closure can refer to them.
			// Whichever of buy, help or dismiss fires first detaches all three, so none fires
			// again for this menu.
			Action<iGUI.IDismissableDialog> dismissAction = null;
            Action buyClickedAction = null;
			Action helpClickedAction = null;
			
			Action clearCallbacks = delegate() {
				menu.BuyClicked -= buyClickedAction;
				menu.HelpClicked -= helpClickedAction;
				menu.Dismissed -= dismissAction;
			};
			
			buyClickedAction = delegate() {
				clearCallbacks();
				
				GUIDirector.HideMainMenu();
				m_buy4MoneyLogicHelper.OnBuy4MoneyClicked(null);
			};
			menu.BuyClicked += buyClickedAction;
			
			helpClickedAction = delegate() {
				clearCallbacks();
				
				GUIDirector.HideMainMenu();
				m_tutorialLogicHelper.OnTutorialClicked();
			};
			menu.HelpClicked += helpClickedAction;

			dismissAction = (obj) =>
			{
				clearCallbacks();
			};
			menu.Dismissed += dismissAction;
		}
		
		public void ShowInventory()
		{
			LOG.Debug( "ShowInventory!" );
			
			GUIDirector.ShowInventory();
		}
        
        iGUISmartPrefab_ShopPopup m_initializedShop;
		public void ShowShop()
		{
			LOG.Debug( "ShowShop!" );
			
			var popup = GUIDirector.ShowShop();
			// The shop popup is subscribed only when it differs from the last one seen, so a
			// reused popup does not gain a second BuildingSelected handler. Picking a building
			// hides the shop and starts placing it.
			if ( m_initializedShop != popup )
			{
				popup.BuildingSelected += building =>
				{
					GUIDirector.HideShop();
					Buildings.BeginCreateBuilding(building);
				};
				m_initializedShop = popup;
			}
			
		}
		
		public void ShowMail()
		{
			LOG.Debug( "ShowMail!" );
		}
		
		public void ShowMap()
		{
			LOG.Debug( "ShowMap!" );
			
			GUIDirector.ShowWorldMap();
		}
        
        public void ShowLakeManagementScreen(MOLake lake)
        {
            GUIDirector.ShowLakeManagementScreen(lake);
        }
		
		public void ShowLevelUp()
		{
			// Runs on LevelWasUp; the popup shows the profile's current level and the items it
			// unlocks.
			var popup = GUIDirector.ShowLevelUpScreen();
			var profile = GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().Profile;
			popup.Dialog.SetNewLevelValue(profile.Level);
			popup.Dialog.SetUnlockedItems(profile);
			popup.Dialog.ShareButtonClicked += delegate(SmartObjectBase caller) {
				HandleShareLevelup(popup);
			};
		}
		
		private void HandleShareLevelup(PopupController<iGUISmartPrefab_LevelupPopup> popup)
		{
			// Guests get a Facebook-required dialog and nothing is shared. Otherwise the popup is
			// passive during sharing. On success the sharing reward is granted and the popup
			// hidden; the second callback only re-enables it; on error the popup is re-enabled and
			// an alert shown.
			if (GameObjectGameSingleton<UserSessionManager>.GetInstance().IsUserAGuest())
			{
				GUIDirector.Messages.ShowFacebookRequiredDialog();
				return; 
			}
			
			popup.Dialog.GetRootElement().passive = true;
			FBDialogs.ShareingHelper.ShareNewLevel(GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().Profile.Level, delegate() {
				GameObjectGameSingleton<UserProfileManager>.GetInstance().Resource.ReceiveSharingReward();
				popup.Dialog.GetRootElement().passive = false;
				popup.Hide();
			}, delegate() {
				popup.Dialog.GetRootElement().passive = false;
			}, delegate(string error) {
				LOG.Error("Levelup sharing error: " + error);
				popup.Dialog.GetRootElement().passive = false;
				GUIDirector.Messages.ShowFBSharingFailedAlert();
			});
		}

		public void DebugUpdateFriendsList()
		{
			m_friendsLogicHelper.ShowFBFriends();
		}
	}
}
