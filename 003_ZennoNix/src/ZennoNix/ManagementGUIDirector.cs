/*
 * Owns the management scene's dialogs and routes them all through one ActiveOnlyDialogDisplayImpl
 * built on the screen's main container. The constructor creates one controller per window and
 * picks small-screen prefabs for the shop, inventory and lake popup when the device screen is
 * small. Show methods open a window, then configure its dialog, and most of them return it; the
 * level-up, fish-collection and lake-bought popups get a fresh PopupController on each call. The
 * IDialogDisplay members pass straight through to the shared display implementation.
 */
using System;
using ZennoNix.Common;
using ZennoNix.Catalog;
using iGUI;
using IxleNor.Common;

namespace ZennoNix
{
    public class ManagementGUIDirector : IDialogDisplay
    {
        /// <summary>
        /// Shared by every controller and by Messages, so all of this director's dialogs are shown,
        /// hidden and looked up through the same display and container.
        /// </summary>
        ActiveOnlyDialogDisplayImpl m_dialogDisplayImpl;
        iGUIContainer m_mainContainer;

        WindowController<iGUISmartPrefab_MainMenuPopup> m_mainMenu;
        CachedWindowController<iGUISmartPrefab_ShopPopup> m_shop;
        CachedWindowController<iGUISmartPrefab_InventoryPopup> m_inventory;
        WindowController<iGUISmartPrefab_WorldmapPopup> m_worldMap;
        WindowController<iGUISmartPrefab_LocalmapPopup> m_localMap;

        /// <summary>
        /// Typed only as IDialogController because its concrete type depends on screen size.
        /// </summary>
        IDialogController m_lakeManagement;

        public ManagementGUIDirector(iGUISmartPrefab_ManagementScreen managementScreen)
        {
            IxleNor.Debug.Assert(managementScreen != null);
            
            m_mainContainer = managementScreen.MainContainer;
            ManagementScreen = managementScreen;
            m_dialogDisplayImpl = new ActiveOnlyDialogDisplayImpl(m_mainContainer);

            Messages = new MessagesGUIContainer(m_dialogDisplayImpl);

            m_mainMenu = new WindowController<iGUISmartPrefab_MainMenuPopup>(m_dialogDisplayImpl);
            m_worldMap = new WindowController<iGUISmartPrefab_WorldmapPopup>(m_dialogDisplayImpl);
            m_localMap = new WindowController<iGUISmartPrefab_LocalmapPopup>(m_dialogDisplayImpl);

            // On a small screen, shop and inventory are given explicit small prefab names, while
            // the lake popup switches to a separate small-screen type.
            if (ScreenProperties.isDeviceHasSmallScreen())
            {
                m_shop = new CachedWindowController<iGUISmartPrefab_ShopPopup>(m_dialogDisplayImpl, "iGUISmartPrefab_SmallShopPopup");
                m_inventory = new CachedWindowController<iGUISmartPrefab_InventoryPopup>(m_dialogDisplayImpl, "iGUISmartPrefab_SmallInventoryPopup");
                m_lakeManagement = new CachedWindowController<iGUISmartPrefab_LakePopupSmallScreen>(m_dialogDisplayImpl);
            }
            else
            {
                m_shop = new CachedWindowController<iGUISmartPrefab_ShopPopup>(m_dialogDisplayImpl);
                m_inventory = new CachedWindowController<iGUISmartPrefab_InventoryPopup>(m_dialogDisplayImpl);
                m_lakeManagement = new CachedWindowController<iGUISmartPrefab_LakePopup>(m_dialogDisplayImpl);
            }
        }

        public iGUISmartPrefab_ManagementScreen ManagementScreen
        {
            get;
            private set;
        }

        public MessagesGUIContainer Messages { get; private set; }

        public iGUISmartPrefab_MainMenuPopup ShowMainMenu()
        {
            m_mainMenu.Show();
            // Assigned on every Show, after the window is shown, so the main menu dialog always
            // has this director as its DialogDisplay.
            m_mainMenu.Dialog.DialogDisplay = this;
            return m_mainMenu.Dialog;
        }

        public void HideMainMenu()
        {
            m_mainMenu.Hide();
        }

        public iGUISmartPrefab_ShopPopup ShowShop()
        {
            m_shop.Show();
            // Each open resets the shop to show all categories, whatever filter an earlier open
            // left.
            m_shop.Dialog.SetVisibleCategories(iGUISmartPrefab_ShopPopup.AllCategories);
            return m_shop.Dialog;
        }

        public void HideShop()
        {
            m_shop.Hide();
        }

        public iGUISmartPrefab_InventoryPopup ShowInventory()
        {
            m_inventory.Show();
            return m_inventory.Dialog;
        }

        public void HideInventory()
        {
            m_inventory.Hide();
        }

        public void ShowWorldMap()
        {
            m_worldMap.Show();
            // Both map dialogs are handed this director on every Show; only the local map version
            // returns its dialog.
            m_worldMap.Dialog.SetManagementGUIDirector(this);
        }

        public void HideWorldMap()
        {
            m_worldMap.Hide();
        }

        public iGUISmartPrefab_LocalmapPopup ShowLocalMap()
        {
            m_localMap.Show();
            m_localMap.Dialog.SetManagementGUIDirector(this);
            return m_localMap.Dialog;
        }

        public void HideLocalMap()
        {
            m_localMap.Hide();
        }

        public void ShowLakeManagementScreen(MOLake lake)
        {
            if (m_lakeManagement != null)
            {
                // Both lake popup types must derive from iGUISmartPrefab_LakePopupBase; otherwise
                // the as cast gives null and the ShowLake call throws.
                m_lakeManagement.Show();
                (m_lakeManagement.Dialog as iGUISmartPrefab_LakePopupBase).ShowLake(lake);
            }
        }
        
        public void SetEditBuildingsMode()
        {
            ManagementScreen.SetBuildingMode();
        }
        
        public void SetGeneralMode()
        {
            ManagementScreen.SetGeneralMode();
        }

        /// <summary>
        /// Forwards unchanged to the shared display implementation, so windows shown by other code
        /// land in the same container.
        /// </summary>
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
        
        public void HideDialog(IDialog dialogToHide)
        {
            m_dialogDisplayImpl.HideDialog(dialogToHide);
        }
        
        public iGUIContainer GetContainerToDisplay()
        {
            return m_dialogDisplayImpl.GetContainerToDisplay();
        }
        
        public IDialog GetActiveDialog()
        {
            return m_dialogDisplayImpl.GetActiveDialog();
        }
        
        public PopupController<iGUISmartPrefab_LevelupPopup> ShowLevelUpScreen()
        {   
            // A new controller is made on every call, so each level-up creates and shows its own
            // popup; the caller gets the controller back so it can hide it.
            PopupController<iGUISmartPrefab_LevelupPopup> popup = new PopupController<iGUISmartPrefab_LevelupPopup>(m_dialogDisplayImpl);
            popup.Show();
            return popup;
        }
        
        public PopupController<iGUISmartPrefab_FishCollectionCompletePopup> ShowFishCollectionCompletePopup(FishSpeciesCollection collection, Action<PopupController<iGUISmartPrefab_FishCollectionCompletePopup>> shareClicked)
        {
            PopupController<iGUISmartPrefab_FishCollectionCompletePopup> popup = new PopupController<iGUISmartPrefab_FishCollectionCompletePopup>(m_dialogDisplayImpl);
            popup.Show();
            popup.Dialog.SetValues(collection);
            // The share handler receives the popup controller rather than the dialog argument, so
            // callers such as LakesController can Hide it or reach its Dialog; a null shareClicked
            // makes the button do nothing.
            popup.Dialog.ShareButtonClicked += (dialog) =>
            {
                if (shareClicked != null)
                    shareClicked(popup);
            };
            return popup;
        }
        
        public PopupController<iGUISmartPrefab_NewLakeBoughtPopup> ShowLakeWasBoughtPopup(Lake lake, Action<PopupController<iGUISmartPrefab_NewLakeBoughtPopup>> shareClicked)
        {
            PopupController<iGUISmartPrefab_NewLakeBoughtPopup> popup = new PopupController<iGUISmartPrefab_NewLakeBoughtPopup>(m_dialogDisplayImpl);
            popup.Show();
            popup.Dialog.SetValues(lake);
            // Same pattern as the fish collection popup: show it, fill it with the lake, then
            // forward share clicks along with the controller.
            popup.Dialog.ShareButtonClicked += (dialog) =>
            {
                if (shareClicked != null)
                    shareClicked(popup);
            };
            return popup;
        }
    }
}
