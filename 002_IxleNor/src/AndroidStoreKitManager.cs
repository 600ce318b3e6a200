/*
 * Turns string messages into typed C# events for in-app billing. Each public Callback method takes
 * one string, or none for cancellation, and logs it. Only when its matching event has subscribers
 * does it convert the payload and raise the event. Success payloads become a bool, a list of
 * SkuDetails or an AndroidPurchase, while failure payloads are passed through unchanged as
 * messages. As a GameObjectGameSingleton, GetInstance finds or creates the single holder object
 * and keeps it across scene loads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

public class AndroidStoreKitManager : GameObjectGameSingleton<AndroidStoreKitManager>
{
    private static log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(AndroidStoreKitManager));

    public AndroidStoreKitManager()
    {
    }

    /// <summary>
    /// The base class calls this from Awake, and it does no setup here.
    /// </summary>
    protected override void InitSingletonInstance()
    {
    }

    public event Action<bool> IsAndroidIAPSupportedEvent;

    public void IsAndroidIAPSupportedCallback(string result)
    {
        LOG.Debug("IsAndroidIAPSupportedCallback: " + result);
        if (IsAndroidIAPSupportedEvent != null) {
            // bool.Parse accepts only "True" or "False" in any case, with surrounding whitespace
            // allowed, and throws on anything else. It runs only when someone is subscribed.
            IsAndroidIAPSupportedEvent(bool.Parse(result));
        }
    }

    public event Action<string> IsAndroidIAPInitFailedEvent;

    public void IsAndroidIAPInitFailedCallback(string message)
    {
        LOG.Debug("IsAndroidIAPInitFailedEvent: " + message);
        if (IsAndroidIAPInitFailedEvent != null) {
            IsAndroidIAPInitFailedEvent(message);
        }
    }

    public event Action<List<SkuDetails>> RequestPurchaseItemDescriptionsEvent;

    public void RequestPurchaseItemDescriptionsCallback(string result)
    {
        LOG.Debug("RequestPurchaseItemDescriptionsCallback: " + result);
        if (RequestPurchaseItemDescriptionsEvent != null) {
            // The parsed descriptions are copied into a new List before the event is raised.
            RequestPurchaseItemDescriptionsEvent(new List<SkuDetails>(SkuDetails.ParseFromJson(result)));
        }
    }

    public event Action<string> RequestPurchaseItemDescriptionsFailedEvent;

    public void RequestPurchaseItemDescriptionsFailedCallback(string message)
    {
        LOG.Debug("RequestPurchaseItemDescriptionsFailedCallback: " + message);
        if (RequestPurchaseItemDescriptionsFailedEvent != null) {
            RequestPurchaseItemDescriptionsFailedEvent(message);
        }
    }

    public event Action<AndroidPurchase> MakePurchaseEvent;

    public void MakePurchaseCallback(string result)
    {
        LOG.Debug("MakePurchaseCallback: " + result);
        if (MakePurchaseEvent != null) {
            // The reply is parsed only when there are subscribers, so a reply that arrives with no
            // subscribers is logged but never parsed.
            MakePurchaseEvent(AndroidPurchase.ParseFromJson(result));
        }
    }

    public event Action<string> MakePurchaseFailedEvent;

    public void MakePurchaseFailedCallback(string message)
    {
        LOG.Debug("MakePurchaseFailedCallback: " + message);
        if (MakePurchaseFailedEvent != null) {
            MakePurchaseFailedEvent(message);
        }
    }

    public event Action MakePurchaseCancelledEvent;

    public void MakePurchaseCancelledCallback()
    {
        LOG.Debug("MakePurchaseCancelledCallback");
        if (MakePurchaseCancelledEvent != null) {
            MakePurchaseCancelledEvent();
        }
    }

    public event Action<AndroidPurchase> ConsumePurchaseEvent;

    public void ConsumePurchaseCallback(string result)
    {
        LOG.Debug("ConsumePurchaseCallback: " + result);
        if (ConsumePurchaseEvent != null) {
            // Consumption replies are parsed the same way as purchase replies, so handlers receive
            // an AndroidPurchase.
            ConsumePurchaseEvent(AndroidPurchase.ParseFromJson(result));
        }
    }

    public event Action<string> ConsumePurchaseFailedEvent;

    public void ConsumePurchaseFailedCallback(string message)
    {
        LOG.Debug("ConsumePurchaseFailedCallback: " + message);
        if (ConsumePurchaseFailedEvent != null) {
            ConsumePurchaseFailedEvent(message);
        }
    }
}
