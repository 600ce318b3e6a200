/*
 * Builds and shows the dialogs and messages of the Buy4Money flow for the logic helper. Popups are
 * created from smart prefabs inside the dialog display's container and handed to that display,
 * while text alerts and the throbber go through the messages container. Callbacks passed in are
 * attached to per-product buttons or to a dialog's Dismissed and ButtonClicked events. The caller
 * therefore decides what closing a dialog does, usually by calling HideWindow or HidePopup with
 * the dialog it receives.
 */
using iGUI;
using ZennoNix.Catalog;
using ZennoNix.Common;
using ZennoNix.StoreKit;
using ZennoNix.UserProfile;
using System;
using Debug = IxleNor.Debug;

namespace ZennoNix
{
    /*
     * Buy4Money GUI макет.
     * Предоставляет интерфейс взаимодействия с GUI.
     */
    public class Buy4MoneyGUIDirector
    {
        private IDialogDisplay m_dialogDisplay;
        private MessagesGUIContainer m_messagesGUI;
            
        public Buy4MoneyGUIDirector(IDialogDisplay dialogDisplay, MessagesGUIContainer messagesGUI)
        {
            // Only the dialog display is asserted; the messages container is used by ShowAlert and
            // by the throbber methods.
            Debug.Assert(dialogDisplay != null);

            m_dialogDisplay = dialogDisplay;
            m_messagesGUI = messagesGUI;
        }

        public void ShowAlert(string text)
        {
            m_messagesGUI.ShowAlert(text);
        }

        public void HideWindow(IDialog screen)
        {
            // screen must be non-null; the dialog is hidden through the display, and then its root
            // element is detached from its parent.
            Debug.Assert(screen != null);
            m_dialogDisplay.HideDialog(screen);
            screen.GetRootElement().RemoveFromParent();
            screen = null;
        }

        public void HidePopup(IDialog screen)
        {
            Debug.Assert(screen != null);
            m_dialogDisplay.HideDialog(screen);
            screen.GetRootElement().RemoveFromParent();
            screen = null;
        }
        
        public void ShowStore(
            PurchaseDescription[] products,
            Action<PurchaseDescription, IDialog> purchaseCallback, 
            Action<int> freePurchaseCallback,
            Action<IDialog> dismissed)
        {
            // The popup is created in the display container first, filled with products, and shown
            // only at the end.
            var screen = SmartPrefab<iGUISmartPrefab_BuyMoneyPopup>.Create(m_dialogDisplay.GetContainerToDisplay());
            
            // The free product is always added first, and its amount comes from a catalog constant
            // rather than from the products array.
            var freeProductCount = CatalogManager.Shared.ConstantsManager.GetIntConstant("const.free_offer_amount");
            screen.Script.AddFreeProduct(freeProductCount, Localization.Translate("IDS_FREE_OFFER"), () =>
            {
                freePurchaseCallback(freeProductCount);
            });

            // we will sorting product before show it on the store
            Array.Sort(products, delegate(PurchaseDescription x, PurchaseDescription y)
                {
                    // Sorts in ascending order of money amount, so products worth 100, 500 and 50
                    // are listed as 50, 100 and 500; Array.Sort reorders the caller's array in
                    // place.
                    return x.Product.XmlModel.Money.CompareTo(y.Product.XmlModel.Money);
                });

            foreach (var product in products)
            {
                // copy of product
                var productClone = product;
                screen.Script.AddProduct(product.Product.XmlModel.Money, product.Price, product.ProductId, () =>
                {
                    // Each button passes its own product and the popup script, which the logic
                    // helper later disables, re-enables or hides.
                    purchaseCallback(productClone, screen.Script);
                });
            }

            // dismissed is the caller's close handler; the logic helper uses it to hide the window
            // and clear its purchasing flag.
            screen.Script.Dismissed += dismissed;
            m_dialogDisplay.ShowPopup(screen.Script);
        }

        public void ShowPurchaseProcessingMessage()
        {
            ShowAlert(Localization.Translate("IDS_PROCESSING_PURCHASE_MESSAGE"));
        }

        public void ShowInvalidItemsMessage()
        {
            ShowAlert(Localization.Translate("IDS_INVALID_ITEMS"));
        }

        public void ShowPurchaseDisabledMessage()
        {
            ShowAlert(Localization.Translate("IDS_DISABLED_PURCHASING_ALERT"));
        }

        public void ShowCompletedPurchaseAlert(Reward product, Action<IDialog> dismissedCallback)
        {
            var consumable = SmartPrefab<iGUISmartPrefab_PurchasePopup>.Create(m_dialogDisplay.GetContainerToDisplay());
            consumable.Script.SetDescription(Localization.Translate("IDS_COMPLETED_PURCHASE_MESSAGE"));
            consumable.Script.SetCount(product.XmlModel.Money);
            consumable.Script.SetIcon("icon_resource_fish_huge");
            // Dismissing the popup and pressing its button both run the same callback, which
            // receives the popup so the caller can hide it.
            consumable.Script.Dismissed += dismissedCallback;
            consumable.Script.ButtonClicked += dismissedCallback;
            m_dialogDisplay.ShowPopup(consumable.Script);
        }
        
        public void ShowFailedPurchaseAlert(PurchaseDescription product, Action<IDialog> dismissedCallback)
        {
            var consumable = SmartPrefab<iGUISmartPrefab_PurchasePopup>.Create(m_dialogDisplay.GetContainerToDisplay());
            consumable.Script.SetDescription(Localization.Translate("IDS_FAILED_PURCHASE_MESSAGE"));
            consumable.Script.SetCount(product.Product.XmlModel.Money);
            consumable.Script.SetIcon("icon_resource_fish_huge");
            consumable.Script.Dismissed += dismissedCallback;
            consumable.Script.ButtonClicked += dismissedCallback;
            // The completed alert goes through ShowPopup, but this one goes through the display's
            // ShowAlert.
            m_dialogDisplay.ShowAlert(consumable.Script);
        }

        public void ShowThrobber()
        {
            m_messagesGUI.ShowThrobber();
        }
        
        public void HideThrobber()
        {
            m_messagesGUI.HideThrobber();
        }

        public void DisableDialog(IDialog screen)
        {
            // Setting passive on the root element is how the store dialog is disabled during a
            // purchase, and EnableDialog clears it again.
            screen.GetRootElement().passive = true;
        }

        public void EnableDialog(IDialog screen)
        {
            screen.GetRootElement().passive = false;
        }
    }
}
