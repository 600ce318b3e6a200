using System;
using System.IO;
using UnityEngine;
using Xunit;
using ZennoNix.UserProfile;
using ZennoNix.UserSession;

/// <summary>Session and profile: the game's session classes against the game server stand-in.</summary>
public class SessionTests : IDisposable
{
    GameServerProcess m_server;
    string m_url;

    public SessionTests()
    {
        Host.Reset();
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.GetTempFileName());
        PlayerPrefs.DeleteAll();
        ZennoNix.Catalog.CatalogManager.Initialize("_Catalog/Catalog");
        StartGame();
    }

    /// <summary>
    /// The startup scene holds the session manager, whose Start must run before it is used; the
    /// server manager reads the shipped address, which the test then points at its own port.
    /// </summary>
    void StartGame()
    {
        new GameObject("UserSessionManager").AddComponent<UserSessionManager>();
        Host.Frame(0.05f);
        ServerAPIManager.GetInstance();
        if (m_url != null) api.Constants.API_URL = m_url;
    }

    public void Dispose()
    {
        if (m_server != null) m_server.Dispose();
        Host.Reset();
    }

    static UPUser LoginGuest()
    {
        UPUser user = null;
        GuestLoginError failure = null;
        UserSessionManager.GetInstance().LoginGuest(false, r => user = r.Profile, e => failure = e);
        Frames.RunUntil(() => user != null || failure != null);
        Assert.Null(failure);
        return user;
    }

    [Fact]
    public void GuestLoginSetsTheClockAndGetsTheSavedProfileBack()
    {
        m_server = new GameServerProcess();
        m_url = m_server.Url;
        api.Constants.API_URL = m_url;
        GetServerTimeResult time = null;
        UserSessionManager.GetInstance().GetServerTime(r => { time = r; MainTimer.InitTimer(r.Time); }, e => Assert.Fail(e.ErrorDescription));
        Frames.RunUntil(() => time != null);
        Assert.True(MainTimer.IsInitialized);
        Assert.InRange((MainTimer.Now - DateTime.Now).TotalSeconds, -5, 5);

        var user = LoginGuest();
        Assert.Equal(1, user.Profile.Level);
        var profiles = UserProfileManager.GetInstance();
        profiles.SetProfile(user);
        user.Profile.Coins = 1234;
        profiles.UpdateProfile();
        // The stand-in serves one request at a time, so a login after the save sees it.
        Frames.RunUntil(() => m_server.Received("POST api/account/update"));

        // The next start logs in automatically, as the login scene does.
        Host.Reset();
        StartGame();
        UPUser again = null;
        UserSessionManager.GetInstance().AutoLogin(false, r => again = r.Profile, e => Assert.Fail(e.ErrorDescription));
        Frames.RunUntil(() => again != null);
        Assert.Equal(1234, again.Profile.Coins);
        Assert.Equal(user.Profile.Name, again.Profile.Name);
    }

    [Fact]
    public void ServerThatDoesNotAnswerLeadsToTheLostConnectionPath()
    {
        api.Constants.API_URL = GameServerProcess.FreeUrl();
        bool lost = false;
        UserSessionManager.GetInstance().LostConnectionEvent += () => lost = true;
        UserSessionManager.GetInstance().GetServerTime(r => { }, e => { });
        Frames.RunUntil(() => lost);
    }
}
