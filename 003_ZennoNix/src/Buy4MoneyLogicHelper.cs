/*
 * Drives the buy-with-money flow between a GUI director and the shared Buy4MoneyManager singleton.
 * A director must be attached with SetGUIDirector before OnBuy4MoneyClicked or
 * ShowNewPurchasedProduct run, because both call it without a check. OnBuy4MoneyClicked shows a
 * throbber and waits for the store binding result. It then shows a processing or disabled message,
 * or opens the store, where ShowStore wires each store callback to the manager's PurchaseProduct
 * and ProcessPendingTransaction. The m_isUserPurchasing flag is raised when the store opens. It is
 * lowered when processing ends after a purchase, when the failure alert is closed, or when the
 * store is dismissed.
 */
using ZennoNix;
using System;
using ZennoNix.UserProfile;
using ZennoNix.StoreKit;
using ZennoNix.Catalog;
using Debug = IxleNor.Debug;

/*
 * Buy4Money GUI макет.
 * Предоставляет интерфейс взаимодействия с логикой.
 */
public class Buy4MoneyLogicHelper
{
    private static log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(Buy4MoneyLogicHelper));
    /// <summary>
    /// Assigned once by SetGUIDirector; its assert rejects a null director and a second assignment.
    /// </summary>
    private Buy4MoneyGUIDirector m_guiDirector;
    private string m_id;
    /// <summary>
    /// While true, ShouldProceedPendingTransaction and CanFetchNewPurchasedProduct return false,
    /// and OnBuy4MoneyClicked shows the processing message instead of opening a second store.
    /// </summary>
    private bool m_isUserPurchasing = false;

	public Buy4MoneyLogicHelper(string id)
    {
        m_id = id;
        LOG.Debug("Buy4MoneyLogicHelper started: " + m_id);
    }

    public void SetGUIDirector(Buy4MoneyGUIDirector guiDirector)
    {
        Debug.Assert((guiDirector != null) && (m_guiDirector == null));

        LOG.Debug("Buy4MoneyLogicHelper:SetGUIDirector: " + m_id);
        m_guiDirector = guiDirector;
    }

    public void Reset()
    {
        // Only logs; the purchasing flag and the director keep their values.
        LOG.Debug("Buy4MoneyLogicHelper Reset");
    }

    public void OnBuy4MoneyClicked(Action shopShown)
    {
        LOG.Debug("OnBuy4MoneyClicked");

        // The throbber covers the asynchronous store binding check, and each branch of the
        // callback hides it before showing anything else.
        m_guiDirector.ShowThrobber();
        Buy4MoneyManager.SharedInstance.InitSKBinding((result => {
    
            if (result) {
                m_guiDirector.HideThrobber();

                // A purchase already running in this helper, or a transaction flagged as begun in
                // PlayerPrefs, leads to the processing message rather than to the store.
                if (m_isUserPurchasing || Buy4MoneyManager.SharedInstance.ShouldProceedPendingTransaction()) {
                    LOG.Debug("OnBuy4MoneyClicked - ShowPurchaseProcessingMessage");
                    m_guiDirector.ShowPurchaseProcessingMessage();
                    // shopShown may be null, and each branch invokes it once its own UI is up.
                    if (shopShown != null)
                        shopShown();
                } else {
                    LOG.Debug("OnBuy4MoneyClicked - ShowStore");
                    ShowStore(shopShown);
                }
            } else {
                m_guiDirector.HideThrobber();
                m_guiDirector.ShowPurchaseDisabledMessage();
                if (shopShown != null)
                    shopShown();
            }
        }));
    }

    public bool ShouldProceedPendingTransaction()
    {
        // Returns false while a purchase started from ShowStore is in flight, whatever the manager
        // reports.
        return !m_isUserPurchasing && Buy4MoneyManager.SharedInstance.ShouldProceedPendingTransaction();
    }

    public bool CanFetchNewPurchasedProduct()
    {
        return !m_isUserPurchasing && Buy4MoneyManager.SharedInstance.CanFetchNewPurchasedProduct();
    }

    public void ShowNewPurchasedProduct()
    {
        LOG.Debug("ShowNewPurchasedProduct: " + m_id);
        // Fetching clears the manager's stored reward, so CanFetchNewPurchasedProduct reports
        // false afterwards until another transaction is credited.
        Reward newProduct = Buy4MoneyManager.SharedInstance.FetchNewPurchasedProduct();
        m_guiDirector.ShowCompletedPurchaseAlert(newProduct, (screen) => {
            m_guiDirector.HideWindow(screen);
        });
    }

    public void ProcessPendingTransaction()
    {
        LOG.Debug("ProcessPendingTransaction");
        // No result handler is passed; a credited reward is picked up later through
        // CanFetchNewPurchasedProduct.
        Buy4MoneyManager.SharedInstance.ProcessPendingTransaction(null);
    }

    private void ShowStore(Action shopShown)
    {
        // OnBuy4MoneyClicked routes the case where a purchase is already running to the processing
        // message, so the flag is expected to be clear here.
        Debug.Assert(m_isUserPurchasing == false);
        LOG.Debug("isUserPurchasing = true");
        m_isUserPurchasing = true;

        // Only catalog products whose XML model is enabled are offered, and their descriptions
        // come back asynchronously from the store.
        PurchaseProduct[] products = Array.FindAll(CatalogManager.Shared.PurchaseProductsManager.GetAllProducts(), (product) => product.XmlModel.Enabled);
        StoreKitAndroid.Shared().RequestProductDescriptions(products, (purchaseDescriptions) => {

            m_guiDirector.ShowStore(purchaseDescriptions,
                (purchaseDescription, screen) => {
                    LOG.Debug("Product has been selected to purchase: " + purchaseDescription.ProductId);
                    // The store dialog stays open but passive while the purchase runs; a cancel
                    // re-enables it, while success and failure close it.
                    m_guiDirector.DisableDialog(screen);

                    Buy4MoneyManager.SharedInstance.PurchaseProduct(
                        purchaseDescription, 
                        purchasedCallback: () => {
                            LOG.Debug("PurchaseProduct: " + purchaseDescription.ProductId + " succeded");
            
                            m_guiDirector.HideWindow(screen);
                            // Success is read from CanFetchNewPurchasedProduct rather than from
                            // isSuccess, and the purchasing flag is cleared whichever way
                            // processing ends.
                            Buy4MoneyManager.SharedInstance.ProcessPendingTransaction((isSuccess) => {
                                bool expectedIsUserPurchasingState = true;
                                
                                bool canShowNewPurchasedProduct = Buy4MoneyManager.SharedInstance.CanFetchNewPurchasedProduct();
                                if (canShowNewPurchasedProduct) {
                                    ShowNewPurchasedProduct();
                                } else {
                                    LOG.Debug("Transaction unexpectedly failed");
                                }
                                
                                Debug.Assert(m_isUserPurchasing == expectedIsUserPurchasingState);
                                m_isUserPurchasing = false;
                                LOG.Debug("isUserPurchasing = false");
                            });
                        },
                        cancelledCallback: () => {
                            LOG.Debug("PurchaseProduct: " + purchaseDescription.ProductId + " cancelled");
                            // The store stays open after a cancel, so the flag stays set until the
                            // store itself is dismissed.
                            m_guiDirector.EnableDialog(screen);
                        },
                        failedCallback: () => {
                            LOG.Debug("PurchaseProduct: " + purchaseDescription.ProductId + " failed");

                            m_guiDirector.HideWindow(screen);
                            // The store window is already gone at this point, so the flag is
                            // cleared only when the failure alert is closed.
                            m_guiDirector.ShowFailedPurchaseAlert(purchaseDescription, (alertScreen) => {
                                bool expectedIsUserPurchasingState = true;
                                
                                m_guiDirector.HidePopup(alertScreen);
                                Debug.Assert(m_isUserPurchasing == expectedIsUserPurchasingState);
                                m_isUserPurchasing = false;
                                LOG.Debug("isUserPurchasing = false");
                            });
                        }
                    );
                },
                OnFreeOfferClicked,
                (screen) => {
                    bool expectedIsUserPurchasingState = true;
                    
                    // Closing the store ends the purchasing session.
                    m_guiDirector.HideWindow(screen);
                    Debug.Assert(m_isUserPurchasing == expectedIsUserPurchasingState);
                    m_isUserPurchasing = false;
                    LOG.Debug("isUserPurchasing = false");
                });

            // A null or empty description array adds the invalid-items message after the store
            // call.
            if ((purchaseDescriptions == null) || (purchaseDescriptions.Length == 0))
            {
                m_guiDirector.ShowInvalidItemsMessage();
            }

                
            if (shopShown != null)
                shopShown();
        });
    }

    private void OnFreeOfferClicked(int amount)
    {
        // если есть AdColony - показываем его
        LOG.Debug("OnFreeOfferClicked: " + amount);
        // The free-offer button shows the AdColony offer when one is available and otherwise shows
        // a not-available alert; amount is only logged.
        if (GameObjectGameSingleton<AdColonyManager>.GetInstance().OfferAvailable())
        {
            GameObjectGameSingleton<AdColonyManager>.GetInstance().Offer();
            return;
        }
        m_guiDirector.ShowAlert(Localization.Translate("IDS_VIDEO_OFFER_NOT_AVAILEBLE_MESSAGE"));
    }
}
