/*
 * Android implementation of IStoreKit that turns the event-based AndroidStoreKitManager and
 * AndroidStoreKitBinding into callback-style calls. Every asynchronous operation follows the same
 * pattern: declare handler variables, build a clearCallbacks closure, subscribe one-shot handlers,
 * then issue the binding request. The first handler to fire unsubscribes its group and reports the
 * result. CanMakePayments must resolve to true before GetPendingTransactions is called. The
 * transactions GetPendingTransactions returns carry the AndroidPurchase that
 * FinalizePurchaseTransaction later consumes. Catalog products are matched to the store through
 * their AndroidId product ids.
 */
using System;
using System.Collections.Generic;
using ZennoNix.Catalog;
using IxleNor;
using log4net;
using System.Linq;

namespace ZennoNix.StoreKit
{
    public class StoreKitAndroid : IStoreKit
    {
        /// <summary>
        /// null means the billing support check has not answered yet; after the first answer it
        /// holds the cached result.
        /// </summary>
        private bool? m_canMakePayments = null;
        private static ILog LOG = LogManager.GetLogger(typeof(StoreKitAndroid));
	
        private StoreKitAndroid(){}
	
        private static StoreKitAndroid _instance = null;
        /// <summary>
        /// Created on the first call and reused afterwards; the constructor is private, so this is
        /// the only way to get an instance.
        /// </summary>
        public static StoreKitAndroid Shared()
        {
            if (_instance == null)
            {
                _instance = new StoreKitAndroid();
            }
		
            return _instance;
        }
	
        public void CanMakePayments(Action<bool> resultHandler)
        {
            LOG.Debug("CanMakePayments");
		
            // On the first call this subscribes to the support and init-failed events and asks the
            // binding. A second call made before the answer arrives registers another pair of
            // handlers and sends another request.
            if (m_canMakePayments == null)
            {
                Action<bool> IsAndroidIAPSupportedAction = null;
                Action<string> IsAndroidIAPInitFailedAction = null;

                Action clearCallbacks = () =>
                {
                    GameObjectGameSingleton<AndroidStoreKitManager>.GetInstance().IsAndroidIAPSupportedEvent -= IsAndroidIAPSupportedAction;
                    GameObjectGameSingleton<AndroidStoreKitManager>.GetInstance().IsAndroidIAPInitFailedEvent -= IsAndroidIAPInitFailedAction;
                };
			
                IsAndroidIAPSupportedAction = result =>
                {
                    LOG.Debug("CanMakePayments IsAndroidIAPSupportedAction: " + result);
				
                    clearCallbacks();
				
                    m_canMakePayments = result;
				
                    resultHandler(result);
                };
				
                // An initialization failure is cached as false, so later calls report no payments
                // without asking again.
                IsAndroidIAPInitFailedAction = result =>
                {
                    LOG.Debug("CanMakePayments IsAndroidIAPInitFailedAction: " + result);
				
                    clearCallbacks();
				
                    m_canMakePayments = false;
				
                    resultHandler(false);
                };
			
                GameObjectGameSingleton<AndroidStoreKitManager>.GetInstance().IsAndroidIAPSupportedEvent += IsAndroidIAPSupportedAction;
                GameObjectGameSingleton<AndroidStoreKitManager>.GetInstance().IsAndroidIAPInitFailedEvent += IsAndroidIAPInitFailedAction;
			
                AndroidStoreKitBinding.SharedInstance.RequestCanMakePayments();
            }
            else
            {
                // The cached path answers synchronously, inside this call.
                LOG.Debug("StoreKitAndroid.canMakePayments: " + m_canMakePayments);
                resultHandler(m_canMakePayments.Value);
            }
        }
	
        public void RequestProductDescriptions(PurchaseProduct[] products, Action<PurchaseDescription[]> productDesciptionsCallback)
        {
            LOG.Debug("RequestProductDescriptions");

            Action<List<SkuDetails>> requestSuccededEventPointer = null;
            Action<string> requestFailedEventPointer = null;
		
            Action clearCallbacks = () =>
            {
                GameObjectGameSingleton<AndroidStoreKitManager>.GetInstance().RequestPurchaseItemDescriptionsEvent -= requestSuccededEventPointer;
                GameObjectGameSingleton<AndroidStoreKitManager>.GetInstance().RequestPurchaseItemDescriptionsFailedEvent -= requestFailedEventPointer;
            };
		
            // Each returned SkuDetails becomes a PurchaseDescription holding the catalog reward
            // for its productId, the store's price string and the id. An sku that is not in the
            // catalog gets a null Product.
            requestSuccededEventPointer = result =>
            {
                LOG.Debug("productListRequestSucceded: " + result.Aggregate(string.Empty, (current, item) => current + ", " + item.productId));
				
                clearCallbacks();
			
                productDesciptionsCallback(result.ConvertAll(skProduct => new PurchaseDescription(GetProductById(skProduct.productId), skProduct.price, skProduct.productId)).ToArray());
            };
		
            GameObjectGameSingleton<AndroidStoreKitManager>.GetInstance().RequestPurchaseItemDescriptionsEvent += requestSuccededEventPointer;

            // On failure the callback still runs, with an empty array, so callers handle a single
            // result type.
            requestFailedEventPointer = error =>
            {	
                LOG.Error("productListRequestFailed: " + error);
				
                clearCallbacks();
				
                productDesciptionsCallback(new PurchaseDescription[0]);
            };
		
            GameObjectGameSingleton<AndroidStoreKitManager>.GetInstance().RequestPurchaseItemDescriptionsFailedEvent += requestFailedEventPointer;
		
            // Only AndroidId product ids are sent, and both handlers are already subscribed when
            // RequestProductData is issued.
            string[] ids = Array.ConvertAll(products, product => product.XmlModel.AndroidId.ProductId);
		
            AndroidStoreKitBinding.SharedInstance.RequestProductData(ids);
        }
	
        public void PurchaseProduct(PurchaseDescription purchaseDescription, Action purchasedCallback, Action cancelledCallback, Action failedCallback)
        {
            // ProductId must be a string here; the cast would throw for any other type.
            LOG.Debug("PurchaseProduct: " + (string)purchaseDescription.ProductId);
		
            Action<AndroidPurchase> MakePurchaseAction = null;
            Action MakePurchaseCancelledAction = null;
            Action<string> MakePurchaseFailedAction = null;

            Action clearCallbacks = () =>
            {			
                GameObjectGameSingleton<AndroidStoreKitManager>.GetInstance().MakePurchaseEvent -= MakePurchaseAction;
                GameObjectGameSingleton<AndroidStoreKitManager>.GetInstance().MakePurchaseCancelledEvent -= MakePurchaseCancelledAction;
                GameObjectGameSingleton<AndroidStoreKitManager>.GetInstance().MakePurchaseFailedEvent -= MakePurchaseFailedAction;
            };
		
            // The AndroidPurchase in result is only logged. Callers receive no transaction here
            // and obtain transactions through GetPendingTransactions.
            MakePurchaseAction = result =>
            {
                LOG.Debug(string.Format("PurchaseProduct MakePurchaseAction, token - {0}, sku - {1}", result.token, result.sku));
				
                clearCallbacks();
				
                purchasedCallback();
            };
			
            MakePurchaseCancelledAction = () =>
            {		
                LOG.Debug("PurchaseProduct MakePurchaseCancelledAction");
				
                clearCallbacks();
				
                cancelledCallback();
            };
			
            MakePurchaseFailedAction = message =>
            {			
                LOG.Debug("PurchaseProduct MakePurchaseFailedAction: " + message);
				
                clearCallbacks();
				
                failedCallback();
            };
			
            GameObjectGameSingleton<AndroidStoreKitManager>.GetInstance().MakePurchaseEvent += MakePurchaseAction;
            GameObjectGameSingleton<AndroidStoreKitManager>.GetInstance().MakePurchaseCancelledEvent += MakePurchaseCancelledAction;
            GameObjectGameSingleton<AndroidStoreKitManager>.GetInstance().MakePurchaseFailedEvent += MakePurchaseFailedAction;

            // Handlers for success, cancel and failure are all attached before the purchase is
            // started.
            AndroidStoreKitBinding.SharedInstance.MakePurchase((string)purchaseDescription.ProductId);
        }
	
        public void FinalizePurchaseTransaction(PurchaseTransaction transaction)
        {
            // TransactionId must be the AndroidPurchase object that GetPendingTransactions stores
            // there; the cast fails for any other value.
            LOG.Debug(string.Format("FinalizePurchaseTransaction, token - {0}, sku - {1}", ((AndroidPurchase)transaction.TransactionId).token, transaction.ProductId));
		
            Action<AndroidPurchase> ConsumePurchaseAction = null;
            Action<string> ConsumePurchaseFailedAction = null;
			
            Action clearCallbacks = () =>
            {
                GameObjectGameSingleton<AndroidStoreKitManager>.GetInstance().ConsumePurchaseEvent -= ConsumePurchaseAction;
                GameObjectGameSingleton<AndroidStoreKitManager>.GetInstance().ConsumePurchaseFailedEvent -= ConsumePurchaseFailedAction;
            };
			
            // Both consume outcomes are only logged and unsubscribed, so the caller is not told
            // whether consumption succeeded.
            ConsumePurchaseAction = result =>
            {
                LOG.Debug(string.Format("FinalizePurchaseTransaction ConsumePurchaseAction, token - {0}, sku - {1}", result.token, result.sku));
				
                clearCallbacks();
            };
			
            ConsumePurchaseFailedAction = message =>
			{			
                LOG.Debug("FinalizePurchaseTransaction ConsumePurchaseFailedAction: " + message);
				
                clearCallbacks();
            };
			
            GameObjectGameSingleton<AndroidStoreKitManager>.GetInstance().ConsumePurchaseEvent += ConsumePurchaseAction;
            GameObjectGameSingleton<AndroidStoreKitManager>.GetInstance().ConsumePurchaseFailedEvent += ConsumePurchaseFailedAction;

            AndroidStoreKitBinding.SharedInstance.ConsumePurchase((AndroidPurchase)transaction.TransactionId);
        }
	
        public void GetPendingTransactions(Action<PurchaseTransaction[]> resultHandler)
        {
            // Requires CanMakePayments to have resolved to true earlier. The answer is built
            // synchronously from the binding's restored purchases.
            Debug.Assert(m_canMakePayments != null && m_canMakePayments == true, "StoreKit has not been initilized.");
            // Each AndroidPurchase is wrapped with its sku as ProductId and itself as
            // TransactionId, which is the value FinalizePurchaseTransaction casts back.
            resultHandler(AndroidStoreKitBinding.SharedInstance.RestoreTransactions().ConvertAll(skTransaction => new PurchaseTransaction(skTransaction.sku, skTransaction)).ToArray());
        }
	
        /// <summary>
        /// Scans all catalog products and compares AndroidId.ProductId with id through Equals, so a
        /// string id matches by content. Returns the matching product's Reward.
        /// </summary>
        public Reward GetProductById(object id)
        {
            foreach (var product in CatalogManager.Shared.PurchaseProductsManager.GetAllProducts())
            {
                if (product.XmlModel.AndroidId.ProductId.Equals(id))
                {
                    return product.Reward;
                }
            }
            // Reached only when no product matched: the assertion reports the id and the method
            // returns null.
            Debug.Assert(false, "Requested unknown apple product id: " + id);
            return null;
        }
    }
}
