/*
 * Coordinates store purchases through a lazily created singleton that holds pending store
 * transactions, the transaction being processed and the last credited reward. A PlayerPrefs
 * integer records whether a purchase has begun or finished, so an interrupted purchase is still
 * known in a later session. ProcessPendingTransaction refreshes the queue, credits the head
 * transaction to the user profile and finalizes it with the store. It then keeps the reward until
 * FetchNewPurchasedProduct takes it. Init or Reset must run before the binding or processing
 * calls, because those calls use the queue that Reset creates.
 */
using ZennoNix;
using System.Collections.Generic;
using ZennoNix.Catalog;
using ZennoNix.StoreKit;
using System;
using UnityEngine;
using Debug = IxleNor.Debug;

namespace ZennoNix
{
    /*
     * Менеджер логики используется для:
           - коммуникации с StoreKit.
     */

    public class Buy4MoneyManager
    {
        private static log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(Buy4MoneyManager));
        /// <summary>
        /// PlayerPrefs key holding a PURCHASING_STATE value; InitSKBinding treats a missing key
        /// like FINISHED.
        /// </summary>
        private static string _purchasingFlag = "StoreKitPurchasing";
        /// <summary>
        /// Stored as its int value; only BEGIN and FINISHED are written.
        /// </summary>
        private enum PURCHASING_STATE { UNEXPECTED = 0, BEGIN = 1, FINISHED = 2 };
        private static Buy4MoneyManager _instance;
        /// <summary>
        /// Cleared and refilled from the store on every request, so it mirrors the store's current
        /// list rather than accumulating.
        /// </summary>
        private Queue<PurchaseTransaction> m_pendingTransactions;
        /// <summary>
        /// Non-null while ProcessPendingTransaction runs. A placeholder with null ids is set before
        /// the first store call, so ShouldProceedPendingTransaction returns false at once.
        /// </summary>
        private PurchaseTransaction m_processingTransaction;
        /// <summary>
        /// The reward from the last successful processing, cleared by FetchNewPurchasedProduct and
        /// by Reset.
        /// </summary>
        private Reward m_purchasedProduct;

        public static Buy4MoneyManager SharedInstance
        {
            get {
                if (_instance == null) {
                    _instance = new Buy4MoneyManager ();
                }

                return _instance;
            }
        }

        public void Init()
        {
            LOG.Debug("Buy4MoneyManager Init");
            Reset();
        }

        public void Reset()
        {
            LOG.Debug("Buy4MoneyManager Reset");
            m_pendingTransactions = new Queue<PurchaseTransaction>();
            m_processingTransaction = null;
            m_purchasedProduct = null;
        }

        public void InitSKBinding(Action<bool> resultHandler)
        {
            LOG.Debug("InitSKBinding");
            StoreKitAndroid.Shared().CanMakePayments((result) => {
                // When payments are unavailable, the handler gets false and pending transactions
                // are not requested.
                if (result == false) {
                    resultHandler(result);
                    return;
                }

                RequestPendingTransactions(() => {
                    if (m_pendingTransactions.Count > 0) {
                        // Pending transactions with a flag that is missing or FINISHED mean a
                        // purchase was never credited. Setting BEGIN lets
                        // ShouldProceedPendingTransaction report it. A flag already at BEGIN is
                        // left alone, which also keeps the assert in SetPurchasingBeginFlag from
                        // firing.
                        if ((PlayerPrefs.HasKey(_purchasingFlag) == true
                                && PlayerPrefs.GetInt(_purchasingFlag) == (int)(PURCHASING_STATE.FINISHED)) 
                            || (PlayerPrefs.HasKey(_purchasingFlag) == false)) {
                            LOG.Debug("Found a pending transaction, but failed flag is not set. So we will trying to process it.");
                            SetPurchasingBeginFlag();
                        }
                    }
                        
                    // result is true here; it reports that payments are possible, not whether any
                    // transactions were found.
                    resultHandler(result);
                });
            });
        }

        public bool ShouldProceedPendingTransaction()
        {
            // True only when the flag is BEGIN, nothing is being processed and no credited reward
            // is waiting to be fetched.
            return PlayerPrefs.HasKey(_purchasingFlag) == true && PlayerPrefs.GetInt(_purchasingFlag) == (int)(PURCHASING_STATE.BEGIN)
                && m_processingTransaction == null && m_purchasedProduct == null;
        }

        public bool CanFetchNewPurchasedProduct()
        {
            return (m_purchasedProduct != null);
        }

        /// <summary>
        /// Hands the reward out once; a second call returns null until another transaction is
        /// processed.
        /// </summary>
        public Reward FetchNewPurchasedProduct()
        {
            LOG.Debug("FetchNewPurchasedProduct");
            Reward newPurchasedProduct = m_purchasedProduct;
            m_purchasedProduct = null;
            return newPurchasedProduct;
        }
	
        public void ProcessPendingTransaction(Action<bool> resultHandler)
        {
            LOG.Debug("ProcessPendingTransaction");
            m_processingTransaction = new PurchaseTransaction(null, null);
            StoreKitAndroid.Shared().CanMakePayments((result) => {
                if (result == false) {
                    if (resultHandler != null)
                        resultHandler(false);

                    m_processingTransaction = null;
                    return;
                }
                    
                RequestPendingTransactions(() => {
                    if (m_pendingTransactions.Count == 0) {
                        if (resultHandler != null)
                            resultHandler(false);

                        m_processingTransaction = null;
                        return;
                    }
                        
                    // Each call processes only the head of the queue, and that transaction stays
                    // queued until the profile confirms the credit.
                    m_processingTransaction = m_pendingTransactions.Peek();
                    LOG.Debug("ProcessPendingTransaction transaction: " + m_processingTransaction.ProductId 
                        + "/" + m_processingTransaction.TransactionId);
                    Reward product = StoreKitAndroid.Shared().GetProductById(m_processingTransaction.ProductId);
                    GameObjectGameSingleton<UserProfileManager>.GetInstance ().AddPurchasedProduct(product, () => {
                        LOG.Debug("Purchased product has been added to the profile.");
                        // The store transaction is finalized only after the profile has accepted
                        // the product, and then the flag returns to FINISHED.
                        StoreKitAndroid.Shared().FinalizePurchaseTransaction(m_processingTransaction);
                        m_pendingTransactions.Dequeue();
                        m_purchasedProduct = product;
                        m_processingTransaction = null;
                        ResetPurchasingBeginFlag();

                        if (resultHandler != null)
                            resultHandler(true);
                    }, () => { 
                        // The flag stays at BEGIN and the transaction stays with the store, so a
                        // later ShouldProceedPendingTransaction call can report it again.
                        LOG.Error("Purchased product has NOT been added to the profile. So StoreKit transaction finishing will be delayed.");
                        m_processingTransaction = null;

                        if (resultHandler != null)
                            resultHandler(false);
                    });
                });
            });
        }

        public void PurchaseProduct(PurchaseDescription purchaseDescription, Action purchasedCallback, Action cancelledCallback, Action failedCallback)
        {
            LOG.Debug("PurchaseProduct: " + purchaseDescription.ProductId);
            // BEGIN is written before the store call, so an interrupted purchase stays flagged. A
            // cancel resets the flag to FINISHED. Success and failure leave it at BEGIN for later
            // processing.
            SetPurchasingBeginFlag();
            StoreKitAndroid.Shared().PurchaseProduct(purchaseDescription, () => {
                purchasedCallback();
            }, () => {
                ResetPurchasingBeginFlag();
                cancelledCallback();
            }, () => {
                failedCallback();
            });
        }

        private void RequestPendingTransactions(Action resultHandler)
        {
            LOG.Debug("RequestPendingTransactions");
            StoreKitAndroid.Shared().GetPendingTransactions((transactions) => {
                // Cleared before refilling, so a transaction that is no longer in the store's list
                // is dropped.
                m_pendingTransactions.Clear();
                foreach (var transaction in transactions) {
                    m_pendingTransactions.Enqueue(transaction);
                }

                LOG.Debug("There are " + m_pendingTransactions.Count + " pending StoreKit transactions.");
                resultHandler();    
            });
        }

        private void SetPurchasingBeginFlag()
        {
            LOG.Debug("SetPurchasingBeginFlag");
            // Catches two begins with no reset between them.
            Debug.Assert(PlayerPrefs.HasKey(_purchasingFlag) == false 
                || PlayerPrefs.GetInt(_purchasingFlag) != (int)(PURCHASING_STATE.BEGIN));
            PlayerPrefs.SetInt(_purchasingFlag, (int)(PURCHASING_STATE.BEGIN));
        }

        private void ResetPurchasingBeginFlag()
        {
            LOG.Debug("ResetPurchasingBeginFlag");
            // Requires a preceding begin; resetting from FINISHED or from a missing key trips the
            // assert.
            Debug.Assert(PlayerPrefs.HasKey(_purchasingFlag) == true 
                && PlayerPrefs.GetInt(_purchasingFlag) == (int)(PURCHASING_STATE.BEGIN));
            PlayerPrefs.SetInt(_purchasingFlag, (int)(PURCHASING_STATE.FINISHED));
        }
    }
}
