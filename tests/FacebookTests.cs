using System;
using System.IO;
using System.Linq;
using iGUI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using ZennoNix.UserProfile;
using ZennoNix.UserSession;

/// <summary>
/// Facebook sign-in, guest upgrade and friends: the game's session, profile, events
/// and friends classes against the game server stand-in and the Facebook plug-in stand-in. Two
/// players share the process one after the other: each session is a new start (Host.Reset, a new
/// UserSessionManager) on its own device (PlayerPrefs and Facebook session file in its own folder).
/// </summary>
public class FacebookTests : IDisposable
{
    readonly string m_dir;
    readonly string m_stateFile;
    readonly GameServerProcess m_server;

    public FacebookTests()
    {
        Host.Reset();
        m_dir = Path.Combine(Path.GetTempPath(), "FacebookTests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(m_dir);
        m_stateFile = Path.Combine(m_dir, "gameserver-state.json");
        ZennoNix.Catalog.CatalogManager.Initialize("_Catalog/Catalog");
        m_server = new GameServerProcess(m_stateFile);
    }

    public void Dispose()
    {
        GameStart.EndPlayerScenes();
        FriendsManager.SharedInstance.Reset();
        FBAndroidBinding.StandInReset();
        m_server.Dispose();
        Host.Reset();
        try { Directory.Delete(m_dir, true); } catch (IOException) { }
    }

    static string StandIn(string userId, string name, string login = "succeed")
    {
        return "user_id=" + userId + "\nfirst_name=" + name.Split(' ')[0] + "\nname=" + name + "\nlogin=" + login + "\n";
    }

    /// <summary>
    /// A new start of the game on the named device, signed in to Facebook (if at all) as the given
    /// stand-in user: the session manager's Start runs, the server manager is pointed at the test's
    /// server and the clock is set from it, as the login scene does.
    /// </summary>
    void StartGame(string device, string facebookSettings)
    {
        Host.Reset();
        FBAndroidBinding.StandInReset();
        FBAndroidBinding.StandInSettingsText = facebookSettings;
        string folder = Path.Combine(m_dir, device);
        Directory.CreateDirectory(folder);
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(folder, "PlayerPrefs.txt"));
        // The values in memory belong to the last device; this one starts blank (a new device id).
        PlayerPrefs.DeleteAll();
        GameStart.SessionManager(m_server.Url);
        GetServerTimeResult time = null;
        UserSessionManager.GetInstance().GetServerTime(r => { time = r; MainTimer.InitTimer(r.Time); }, e => Assert.Fail(e.ErrorDescription));
        Frames.RunUntil(() => time != null);
    }

    /// <summary>UserSessionManager.LoginFacebook as AuthorizationLogicDirector.OnFacebookWithCallbacks calls it.</summary>
    static UPUser LoginFacebook()
    {
        UPUser user = null;
        FBLoginError failure = null;
        UserSessionManager.GetInstance().LoginFacebook(false, r => user = r.Profile, e => failure = e);
        Frames.RunUntil(() => user != null || failure != null);
        Assert.True(failure == null, failure == null ? "" : failure.Code + "/" + failure.ErrorDescription);
        return user;
    }

    /// <summary>The part of AuthorizationLogicDirector.InitSession the friends need: the friends manager, then the profile.</summary>
    static void InitSession(UPUser user)
    {
        FriendsManager.SharedInstance.Init();
        UserProfileManager.GetInstance().SetProfile(user);
    }

    /// <summary>The server stand-in's accounts as its state file holds them after the last request.</summary>
    JArray Accounts()
    {
        while (true)
        {
            try { return (JArray)JObject.Parse(File.ReadAllText(m_stateFile))["accounts"]; }
            catch (IOException) { return new JArray(); }
            // Read while the server rewrites it, the file is cut short; it is whole again at once.
            catch (JsonException) { }
        }
    }

    JObject Account(string login)
    {
        return Accounts().Cast<JObject>().FirstOrDefault(a => a["logins"].Any(l => (string)l == login));
    }

    static bool HasFriend(JObject account, string userId)
    {
        var friends = account["profile"]["friends"] as JArray;
        return friends != null && friends.Any(f => (string)f["userId"] == userId);
    }

    /// <summary>
    /// A guest who played on this device signs out from the farm's main menu and taps the login
    /// popup's Facebook button: OnFacebook logs the device's guest in and upgrades it, so the
    /// Facebook account holds the guest's profile, named after the Facebook user, with the 10 cash bonus.
    /// </summary>
    [Fact]
    public void GuestUpgradedToFacebookKeepsTheProfileAndGetsTheBonus()
    {
        StartGame("a", StandIn("100001", "Sam Angler"));
        GameStart.PlayerScenes();
        GameStart.OnTheFarm();
        var guest = UserProfileManager.GetInstance().GetProfile().Profile;
        Assert.NotEqual("Sam", guest.Name);
        guest.Money = 321;
        guest.Coins = 45;
        int saves = m_server.Count("POST api/account/update");
        UserProfileManager.GetInstance().UpdateProfile();
        Frames.RunUntil(() => m_server.Count("POST api/account/update") > saves);

        Assert.True(iGUIHost.Click("mainMenuButton"));
        Assert.True(iGUIHost.Click("mainSignButton"));
        Frames.RunUntil(() => iGUIHost.Click("loginFacebookButton"));
        Frames.RunUntil(() => UserProfileManager.GetInstance().GetProfile().UserId == "fb_100001", 20);
        Assert.Equal(331, UserProfileManager.GetInstance().GetProfile().Profile.Money);
        // The bonus's own save comes while the upgrade is still finishing and is skipped; the
        // session's next save carries it.
        UserProfileManager.GetInstance().UpdateProfile();
        Frames.RunUntil(() => (int?)Account("fbk:standin-token-100001")["profile"]["money"] == 331);
        var saved = (JObject)Account("fbk:standin-token-100001")["profile"];
        Assert.Equal("Sam", (string)saved["name"]);
        Assert.Equal(45, (int)saved["coins"]);
    }

    [Fact]
    public void FriendRequestIsPolledByTheOtherPlayerAndAcceptingMakesThemFriends()
    {
        // Bob signs in once, so the server knows him.
        StartGame("bob", StandIn("100002", "Bob Bass"));
        var bob = LoginFacebook();
        Assert.Equal("fb_100002", bob.UserId);

        // Sam invites Bob as FriendsLogicHelper.AddRequestedFriends does after the app request
        // dialog names him: the request event goes through api/users/send to fb_ + his Facebook id.
        StartGame("sam", StandIn("100001", "Sam Angler"));
        var sam = LoginFacebook();
        InitSession(sam);
        bool sent = false;
        ServerEventsManager.GetInstance().PostCustomEvent("fb_100002", UserProfileManager.GetInstance().Friends.CreateFriendRequestEvent(), () =>
        {
            UserProfileManager.GetInstance().Friends.PutNewRequestedNeighbours("standin-request-1", new[] { "100002" });
            sent = true;
        }, e => Assert.Fail("send failed: " + e));
        Frames.RunUntil(() => sent);
        Assert.True(m_server.Received("POST api/users/send"));
        Assert.True(sam.Profile.FriendRequests.IsObjectExists("fb_100002"));
        Frames.RunUntil(() =>
        {
            var saved = Account("fbk:standin-token-100001");
            var requests = saved == null ? null : saved["profile"]["friend_requests"] as JArray;
            return requests != null && requests.Any(r => (string)r["userId"] == "fb_100002");
        });

        // Bob's next start: the events poll brings the request, and he accepts it.
        StartGame("bob", StandIn("100002", "Bob Bass"));
        bob = LoginFacebook();
        InitSession(bob);
        int polls = m_server.Count("POST api/account/events") + m_server.Count("GET api/account/events");
        ServerEventsManager.GetInstance().ForceRequestEvents();
        Frames.RunUntil(() => FriendsManager.SharedInstance.IsFriendRequestsAvailable());
        Assert.True(m_server.Count("POST api/account/events") + m_server.Count("GET api/account/events") > polls);
        var request = FriendsManager.SharedInstance.FetchFriendRequestEvent();
        Assert.Equal("fb_100001", request.UserID);
        UPFriend samAsFriend = null;
        FriendsManager.SharedInstance.AcceptFriendRequest(request, f => samAsFriend = f);
        Frames.RunUntil(() => samAsFriend != null);
        Assert.Equal("fb_100001", samAsFriend.UserId);
        Assert.True(bob.Profile.Friends.IsObjectExists("fb_100001"));
        // Bob's save carries the friend, and his answer waits for Sam on the server.
        Frames.RunUntil(() =>
        {
            var saved = Account("fbk:standin-token-100002");
            var samAccount = Account("fbk:standin-token-100001");
            return saved != null && HasFriend(saved, "fb_100001")
                && samAccount["events"].Any(e => (int)e["type"] == (int)UPEvent.EventType.FriendResponseEvent);
        });

        // Sam's next start: the poll brings Bob's answer, which makes Bob Sam's friend.
        StartGame("sam", StandIn("100001", "Sam Angler"));
        sam = LoginFacebook();
        InitSession(sam);
        Assert.True(sam.Profile.FriendRequests.IsObjectExists("fb_100002"));
        ServerEventsManager.GetInstance().ForceRequestEvents();
        Frames.RunUntil(() => FriendsManager.SharedInstance.IsFriendResponseAvailable());
        var response = FriendsManager.SharedInstance.FetchFriendResponseEvent();
        Assert.True(response.Accepted);
        UPFriend bobAsFriend = null;
        bool answered = false;
        FriendsManager.SharedInstance.ProcessFriendResponse(response, f => { bobAsFriend = f; answered = true; });
        Frames.RunUntil(() => answered);
        Assert.NotNull(bobAsFriend);
        Assert.Equal("fb_100002", bobAsFriend.UserId);
        Assert.True(sam.Profile.Friends.IsObjectExists("fb_100002"));
        Assert.False(sam.Profile.FriendRequests.IsObjectExists("fb_100002"));
        Frames.RunUntil(() =>
        {
            var saved = Account("fbk:standin-token-100001");
            return saved != null && HasFriend(saved, "fb_100002");
        });
    }

    [Fact]
    public void FailingSignInRunsTheErrorCallback()
    {
        StartGame("a", StandIn("100001", "Sam Angler", "fail") + "login_error=The user denied the app.\n");
        UPUser user = null;
        FBLoginError failure = null;
        UserSessionManager.GetInstance().LoginFacebook(false, r => user = r.Profile, e => failure = e);
        Frames.RunUntil(() => user != null || failure != null);
        Assert.Null(user);
        Assert.Equal("The user denied the app.", failure.ErrorDescription);
        Assert.False(m_server.Received("POST api/auth/login"));
        Assert.False(FBAndroidBinding.Shared().isSessionValid());
        Assert.Equal(ServicesInteractionManager.SocialAuthorizationState.NotAuthorized, UserSessionManager.GetInstance().SocialAuthState);
    }

    [Fact]
    public void FacebookButtonOnTheLoginScreenLogsInAndGoesOn()
    {
        StartGame("a", StandIn("100001", "Sam Angler"));
        Host.SceneBuilder += Player.BuildScene;
        Application.LoadLevel("startup");
        Frames.RunUntil(() => Application.loadedLevelName == "login");
        Frames.RunUntil(() => iGUIHost.ShownElements().Any(e => e.name == "loginFacebookButton"));
        Assert.True(iGUIHost.Click("loginFacebookButton"));
        // OnFacebook: a guest login, its upgrade to Facebook, the session; a new player goes fishing.
        Frames.RunUntil(() => Application.loadedLevelName != "login", 20);
        Assert.Equal(ServicesInteractionManager.SocialAuthorizationState.FBAuthorized, UserSessionManager.GetInstance().SocialAuthState);
        Assert.Equal("fb_100001", UserProfileManager.GetInstance().GetProfile().UserId);
        Frames.RunUntil(() =>
        {
            var fb = Account("fbk:standin-token-100001");
            return fb != null && (int?)fb["profile"]["money"] == UserProfileManager.GetInstance().GetProfile().Profile.Money;
        });
    }

    [Fact]
    public void FailingSignInFromTheLoginScreenShowsTheFailedAlert()
    {
        StartGame("a", StandIn("100001", "Sam Angler", "fail"));
        Host.SceneBuilder += Player.BuildScene;
        Application.LoadLevel("startup");
        Frames.RunUntil(() => Application.loadedLevelName == "login");
        Frames.RunUntil(() => iGUIHost.ShownElements().Any(e => e.name == "loginFacebookButton"));
        Assert.True(iGUIHost.Click("loginFacebookButton"));
        // OnFacebook logs in as a guest, the upgrade's Facebook sign-in fails, the guest is logged
        // out and the failure alert is shown; the game stays on the login screen.
        Frames.RunUntil(() => m_server.Received("POST api/auth/logout"));
        var watch = System.Diagnostics.Stopwatch.StartNew();
        Frames.RunUntil(() => watch.Elapsed.TotalSeconds > 1);
        Assert.Equal("login", Application.loadedLevelName);
        Assert.Contains(iGUIHost.ShownElements(), e => e.label != null && e.label.text == "Facebook login failed. Please try again.");
        Assert.Null(Account("fbk:standin-token-100001"));
    }

    /// <summary>A Facebook player's level-up Share on the farm posts to the wall and the reward (one cash) is saved on the server.</summary>
    [Fact]
    public void LevelUpShareOnTheFarmPaysTheRewardOnTheServer()
    {
        StartGame("a", StandIn("100001", "Sam Angler"));
        GameStart.PlayerScenes();
        GameStart.OnTheFarm("loginFacebookButton");
        var profile = UserProfileManager.GetInstance().GetProfile().Profile;
        int money = profile.Money;
        profile.Level++;
        ZennoNix.GameEventsManager.SharedInstance.OnLevelWasUp();
        Frames.RunUntil(() => iGUIHost.Click("levelupShareButton"));
        Frames.RunUntil(() => (int?)Account("fbk:standin-token-100001")["profile"]["money"] == money + 1);
    }

    /// <summary>
    /// A new run of the program, opened by a friend's app request: its clock is not set, so the
    /// login scene reads the start URL.
    /// </summary>
    static void StartFromAnAppRequest()
    {
        typeof(MainTimer).GetField("m_isInitialized", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
        AndroidJavaObject.StartupUrl = "http://example.com/?notif_t=app_request&app_request_type=user_to_user";
        Host.SceneBuilder += Player.BuildScene;
        Application.LoadLevel("startup");
    }

    /// <summary>A guest's device opened from a friend's app request: the game insists on Facebook and upgrades the guest.</summary>
    [Fact]
    public void StartedFromAFriendsAppRequestTheGuestIsUpgradedToFacebook()
    {
        StartGame("a", StandIn("100001", "Sam Angler"));
        StartFromAnAppRequest();
        Frames.RunUntil(() => Application.loadedLevelName == "login");
        Frames.RunUntil(() => Application.loadedLevelName != "login", 20);
        Assert.Equal(ServicesInteractionManager.SocialAuthorizationState.FBAuthorized, UserSessionManager.GetInstance().SocialAuthState);
        Assert.NotNull(Account("fbk:standin-token-100001"));
        Assert.True(m_server.Count("POST api/auth/login") >= 2);
    }

    /// <summary>
    /// Started from an app request on a new device, where the Facebook account already has its
    /// own profile: when the sign-in that follows the guest's logout is cancelled, the login screen
    /// is shown and its guest button logs in.
    /// </summary>
    [Fact]
    public void StartedFromAnAppRequestACancelledSignInLeavesTheLoginScreenWorking()
    {
        // Sam has played on another device, so his account holds a profile.
        StartGame("b", StandIn("100001", "Sam Angler"));
        InitSession(LoginFacebook());
        UserProfileManager.GetInstance().UpdateProfile();
        Frames.RunUntil(() => Account("fbk:standin-token-100001")["profile"].HasValues);
        StartGame("a", StandIn("100001", "Sam Angler"));
        StartFromAnAppRequest();
        // The upgrade's sign-in succeeds and finds the account's profile; the next one is cancelled.
        Frames.RunUntil(() => FBAndroidBinding.Shared().isSessionValid(), 20);
        FBAndroidBinding.StandInSettingsText = StandIn("100001", "Sam Angler", "fail\nlogin_error=Login cancelled");
        Frames.RunUntil(() => m_server.Count("POST api/account/update") >= 1);
        GameStart.Wait(2);
        Assert.True(iGUIHost.Click("loginGuestButton"));
        Frames.RunUntil(() => Application.loadedLevelName != "login", 20);
        Assert.Equal(ServicesInteractionManager.SocialAuthorizationState.Guest, UserSessionManager.GetInstance().SocialAuthState);
    }

    /// <summary>
    /// On the farm, a Facebook player's empty friend slot sends an app request: the stand-in's
    /// user picks every offered friend, and the game sends each one the friend request.
    /// </summary>
    [Fact]
    public void AnEmptyFriendSlotSendsTheAppRequestToTheFriends()
    {
        StartGame("b", StandIn("100002", "Kim Angler"));
        LoginFacebook();
        StartGame("a", StandIn("100001", "Sam Angler") + "friends=100002\n");
        GameStart.PlayerScenes();
        GameStart.OnTheFarm("loginFacebookButton");
        Assert.True(iGUIHost.Click("addFriendButton"));
        Frames.RunUntil(() => Account("fbk:standin-token-100002")["events"].Any(e => (int)e["type"] == (int)UPEvent.EventType.FriendRequestEvent && (string)e["params"]["user_id"] == "fb_100001"));
    }
}
