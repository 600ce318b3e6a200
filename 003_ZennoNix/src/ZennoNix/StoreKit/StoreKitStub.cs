/*
 * IStoreKit implementation that simulates a store entirely in memory. Payments are always allowed,
 * and descriptions come from the catalog's AppleId entries with a price derived from the reward's
 * money. Purchases succeed, cancel or fail at random, and successful ones stay in a pending list
 * until they are finalized. All callbacks run synchronously inside the call.
 */
using System;
using System.Collections.Generic;
using ZennoNix.Catalog.XMLModel;
using PurchaseProduct = ZennoNix.Catalog.PurchaseProduct;
using Reward = ZennoNix.Catalog.Reward;
using ZennoNix.Catalog;
using IxleNor;
using UnityEngine;
using log4net;

namespace ZennoNix.StoreKit
{
	public class StoreKitStub : IStoreKit
	{		
        private List<PurchaseTransaction> m_pendingTransactions;
        private static ILog LOG = LogManager.GetLogger(typeof(StoreKitStub));
		
		private StoreKitStub()
		{
            m_pendingTransactions = new List<PurchaseTransaction>();
		}

	    private static StoreKitStub _instance = null;
	    public static StoreKitStub Shared()
	    {
	        if (_instance == null)
	    	{
	            _instance = new StoreKitStub();
			}
			
		    return _instance;
		}
		
	    public void CanMakePayments(Action<bool> resultHandler)
	    {
	        resultHandler(true);
		}

        public void RequestProductDescriptions(PurchaseProduct[] products, Action<PurchaseDescription[]> productDesciptionsCallback)
	    {
			LOG.Debug("RequestProductDescriptions");
			
             List<PurchaseDescription> descriptions = new List<PurchaseDescription>();
			
            foreach (var product in products)
	    	{
				descriptions.Add(GetPurchaseDescriptionByID(product.XmlModel.AppleId.ProductId));
			}
			
            // Debug is qualified because both UnityEngine and IxleNor are imported and each
            // defines Debug. The count always matches, since one entry, possibly null, is added
            // per product.
            IxleNor.Debug.Assert(products.Length == descriptions.Count);
			
            productDesciptionsCallback(descriptions.ToArray());
		}

        public void PurchaseProduct(PurchaseDescription purchaseDescription, Action purchasedCallback, Action cancelledCallback, Action failedCallback)
	    {
            LOG.Debug("PurchaseProduct: " + (string)purchaseDescription.ProductId);
			
            // Range over ints excludes the upper bound, so the result is 0, 1 or 2: purchase,
            // cancel or fail, each about a third of the time.
            int randomResult = UnityEngine.Random.Range(0, 3);
			
			if (randomResult == 0)
			{
                // Transaction ids are random strings from "0" to "999", so two pending purchases
                // can share an id.
                PurchaseTransaction transaction = new PurchaseTransaction((string)purchaseDescription.ProductId, UnityEngine.Random.Range(0, 1000).ToString());
                m_pendingTransactions.Add(transaction);
				
				purchasedCallback();
			}
			else if (randomResult == 1)
			{
				cancelledCallback();
			}
			else
			{
				failedCallback();
			}
		}

        public void FinalizePurchaseTransaction(PurchaseTransaction transaction)
		{
            LOG.Debug("FinalizePurchaseTransaction: " + transaction);
			
            // Matches by TransactionId only; when ids are duplicated, the first match is removed.
            PurchaseTransaction foundTransaction =  m_pendingTransactions.Find(obj => obj.TransactionId.Equals(transaction.TransactionId));
			
            IxleNor.Debug.Assert(foundTransaction != default(PurchaseTransaction));
			
            m_pendingTransactions.Remove(foundTransaction);
		}

        public void GetPendingTransactions(Action<PurchaseTransaction[]> resultHandler)
		{
            // Returns a copy, so callers can finalize transactions while iterating over it.
            resultHandler(m_pendingTransactions.ToArray());
		}
		
		public Reward GetProductById(object id)
		{
			return GetPurchaseDescriptionByID((string)id).Product;
		}
		
		private PurchaseDescription GetPurchaseDescriptionByID(string id)
		{
			foreach (var product in CatalogManager.Shared.PurchaseProductsManager.GetAllProducts())
			{
				if (product.XmlModel.AppleId.ProductId.Equals(id))
				{
					// The price text is the reward's Money minus 0.1: Money 5 gives "$4.9".
					return new PurchaseDescription(product.Reward, "$" + (product.Reward.XmlModel.Money - 0.1f).ToString(), id);
				}
			}
			
			// An id missing from the catalog yields null.
			return null;
		}
	}
}
