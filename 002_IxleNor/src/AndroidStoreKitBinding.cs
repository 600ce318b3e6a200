/*
 * Wraps static calls into a Java class for in-app billing behind a lazily built singleton. The
 * private constructor creates the Java class proxy and reads a key from the Android config. Each
 * public method logs its arguments and forwards them as plain strings or a boolean. Only
 * RestoreTransactions reads a value back, which it parses into purchases.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Common = IxleNor.Common;

public class AndroidStoreKitBinding
{
	private static AndroidStoreKitBinding _instance;
    private static log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(AndroidStoreKitBinding));

    private AndroidJavaClass m_javaProxy;
    private string m_publicKey;

	private AndroidStoreKitBinding()
    {
        LOG.Debug("AndroidStoreKitBinding created");
        m_javaProxy = new AndroidJavaClass("com.brilarex.fishing.GameActivity");
        IxleNor.ConfigReader configReader = new IxleNor.ConfigReader("_Configs/android");
        m_publicKey = configReader.GetValue("public_key");
	}

	public static AndroidStoreKitBinding SharedInstance
	{
		get
		{
			// The first access builds the instance, so the Java proxy is created and the config is
			// read at that moment; later accesses reuse the same instance.
			return _instance ?? (_instance = new AndroidStoreKitBinding());
		}
	}

	public void RequestCanMakePayments()
    {
        LOG.Debug("RequestCanMakePayments");

        m_javaProxy.CallStatic("IsAndroidIAPSupported", m_publicKey, Debug.isDebugBuild);
	}

	public void RequestProductData(string[] productIdentifiers)
    {
        // Identifiers travel as one comma-joined string, so {"a","b"} becomes "a,b".
        string productsDesc = String.Join(",", productIdentifiers);

        LOG.Debug("RequestProductData: " + productsDesc);

        m_javaProxy.CallStatic("RequestPurchaseItemDescriptions", productsDesc);
	}

	public void MakePurchase(string productIdentifier)
    {
        LOG.Debug("MakePurchase: " + productIdentifier);

        m_javaProxy.CallStatic("MakePurchase", productIdentifier);
	}

    public void ConsumePurchase(AndroidPurchase purchase)
    {
        LOG.Debug(String.Format("ConsumePurchase, token - {0}, sku - {1}", purchase.token, purchase.sku));

        // The purchase is turned into a dictionary and then JSON-encoded, so the Java side
        // receives a single string.
        Dictionary<string, object> purchaseInfo = Common.HashtableHelper.ConvertObject(purchase);
        string purchaseInfoString = MiniJSON.JsonEncode(purchaseInfo);

        m_javaProxy.CallStatic("ConsumePurchase", purchaseInfoString);
    }

    public List<AndroidPurchase> RestoreTransactions()
    {
        LOG.Debug("RestoreTransactions");
        string result = m_javaProxy.CallStatic<string>("RestoreTransactions", string.Empty);
        LOG.Debug("RestoreTransactions, result: " + result);
        AndroidPurchase[] purchases = AndroidPurchase.ParseArrayFromJson(result);
        // ParseArrayFromJson gives null when the reply has no "Purchases" entry, and callers then
        // get an empty list instead of null.
        if (purchases == null) {
            return new List<AndroidPurchase>();
        }
        return new List<AndroidPurchase>(purchases);
    }
}
