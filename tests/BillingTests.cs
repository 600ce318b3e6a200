using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using ZennoNix;
using ZennoNix.Catalog;
using ZennoNix.StoreKit;
using ZennoNix.UserProfile;
using ZennoNix.UserSession;

/// <summary>
/// Billing and notifications on the Android device: money packs bought through
/// Buy4MoneyManager on the device stand-in's store, which is not paid unless a test says so, and
/// the notification that energy spending schedules for when it is restored.
/// </summary>
public class BillingTests : IDisposable
{
    const string Activity = "com.brilarex.fishing.GameActivity.";
    readonly GameServerProcess m_server;

    public BillingTests()
    {
        Host.Reset();
        AndroidJavaObject.Calls.Clear();
        m_server = GameStart.WithServer();
    }

    public void Dispose()
    {
        m_server.Dispose();
        Host.Reset();
    }

    /// <summary>Logs a guest in and manages its profile, as the login scene does.</summary>
    UPProfile StartSession()
    {
        var user = GameStart.GuestLogin();
        UserProfileManager.GetInstance().SetProfile(user);
        Buy4MoneyManager.SharedInstance.Init();
        return user.Profile;
    }

    /// <summary>Opens billing and gets the store's description of the first money pack, as the store screen does.</summary>
    static PurchaseDescription FirstPack()
    {
        bool? canPay = null;
        Buy4MoneyManager.SharedInstance.InitSKBinding(r => canPay = r);
        Frames.RunUntil(() => canPay != null);
        Assert.True(canPay.Value);
        PurchaseDescription[] descriptions = null;
        var products = Array.FindAll(CatalogManager.Shared.PurchaseProductsManager.GetAllProducts(), p => p.XmlModel.Enabled);
        StoreKitAndroid.Shared().RequestProductDescriptions(products, d => descriptions = d);
        Frames.RunUntil(() => descriptions != null);
        Assert.Equal(products.Select(p => p.XmlModel.AndroidId.ProductId), descriptions.Select(d => (string)d.ProductId));
        return descriptions[0];
    }

    static int IndexOfCall(string method, int from = 0)
    {
        return AndroidJavaObject.Calls.FindIndex(from, c => c.StartsWith(Activity + method + "("));
    }

    [Fact]
    public void UnpaidPurchaseCreditsNothing()
    {
        var profile = StartSession();
        var pack = FirstPack();
        // The stand-in's log is read as it comes: once a later request's line is in, so are the earlier saves'.
        int pings = m_server.Count("POST api/ping/time");
        UserSessionManager.GetInstance().GetServerTime(r => { }, e => { });
        Frames.RunUntil(() => m_server.Count("POST api/ping/time") > pings);
        int money = profile.Money, saves = m_server.Count("POST api/account/update");

        string outcome = null;
        Buy4MoneyManager.SharedInstance.PurchaseProduct(pack, () => outcome = "paid", () => outcome = "cancelled", () => outcome = "failed");
        Assert.Null(outcome); // the device answers on a later frame
        Frames.RunUntil(() => outcome != null);

        Assert.Equal("cancelled", outcome);
        Assert.True(IndexOfCall("MakePurchase") >= 0);
        // A few more frames: still nothing credited, saved or consumed, and no purchase left to recover.
        for (int i = 0; i < 10; i++) Host.Frame(0.05f);
        Assert.Equal(money, profile.Money);
        Assert.Equal(saves, m_server.Count("POST api/account/update"));
        Assert.Equal(-1, IndexOfCall("ConsumePurchase"));
        Assert.False(Buy4MoneyManager.SharedInstance.ShouldProceedPendingTransaction());
        Assert.False(Buy4MoneyManager.SharedInstance.CanFetchNewPurchasedProduct());
    }

    [Fact]
    public void PaidPurchaseAddsTheRewardSavesAndOnlyThenIsConsumed()
    {
        var profile = StartSession();
        var pack = FirstPack();
        int money = profile.Money, saves = m_server.Count("POST api/account/update");
        // Each profile save the server accepts is marked among the device calls, to see the order.
        UserProfileManager.GetInstance().ProfileUpdateSucceded += r => AndroidJavaObject.Calls.Add("profile saved");

        // This test's own call makes the store paid.
        AndroidJavaObject.PaysPurchases = true;
        bool? credited = null;
        Buy4MoneyManager.SharedInstance.PurchaseProduct(pack,
            () => Buy4MoneyManager.SharedInstance.ProcessPendingTransaction(ok => credited = ok),
            () => Assert.Fail("cancelled"), () => Assert.Fail("failed"));
        Frames.RunUntil(() => credited != null);

        Assert.True(credited.Value);
        Assert.Equal(money + pack.Product.XmlModel.Money, profile.Money);
        Frames.RunUntil(() => m_server.Count("POST api/account/update") > saves);
        Assert.True(Buy4MoneyManager.SharedInstance.CanFetchNewPurchasedProduct());
        Assert.Same(pack.Product, Buy4MoneyManager.SharedInstance.FetchNewPurchasedProduct());

        // Bought, then read back from the store, saved, and only then consumed.
        int bought = IndexOfCall("MakePurchase");
        int restored = IndexOfCall("RestoreTransactions", bought);
        int saved = AndroidJavaObject.Calls.IndexOf("profile saved", restored);
        int consumed = IndexOfCall("ConsumePurchase");
        Assert.True(bought >= 0 && restored > bought && saved > restored && consumed > saved,
            string.Join("\n", AndroidJavaObject.Calls));
        Assert.Contains(pack.ProductId + "", AndroidJavaObject.Calls[consumed]);
        Assert.Equal(consumed, AndroidJavaObject.Calls.FindLastIndex(c => c.StartsWith(Activity + "ConsumePurchase(")));
        // The store drops the consumed purchase, so nothing is left to credit again.
        Frames.RunUntil(() => AndroidJavaObject.OwnedPurchases.Count == 0);
        Assert.False(Buy4MoneyManager.SharedInstance.ShouldProceedPendingTransaction());
    }

    [Fact]
    public void SpentEnergySchedulesTheEnergyRestoredNotification()
    {
        var profile = StartSession();
        var resources = UserProfileManager.GetInstance().Resource;
        int max = resources.GetMaxEnergy();
        profile.Energy.Current = max;
        AndroidJavaObject.Calls.Clear();

        var before = DateTime.Now;
        var printed = new System.IO.StringWriter();
        var console = Console.Out;
        Console.SetOut(printed);
        try { resources.ChangeEnergy(-2); }
        finally { Console.SetOut(console); }

        // Scheduling cancels the scheduled notifications and schedules each one still to come.
        int cancelled = IndexOfCall("CancelScheduledNotifications");
        int scheduled = IndexOfCall("ScheduleNotification");
        Assert.True(cancelled >= 0 && scheduled > cancelled, string.Join("\n", AndroidJavaObject.Calls));
        var call = AndroidJavaObject.Calls[scheduled];
        Assert.EndsWith(", Your energy is fully restored. Time to go fishing!)", call);
        // The device shows each notification call.
        Assert.Contains("Device: " + call + Environment.NewLine, printed.ToString());
        // Two points of energy restore in 300 seconds each.
        var at = DateTime.ParseExact(call.Substring((Activity + "ScheduleNotification(").Length, call.IndexOf(", ") - (Activity + "ScheduleNotification(").Length),
            UPConstants.ISODateFormatter, System.Globalization.CultureInfo.InvariantCulture);
        Assert.InRange((at - before).TotalSeconds, 598, 602);
    }
}
