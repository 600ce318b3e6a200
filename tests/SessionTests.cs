using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;
using ZennoNix.UserProfile;
using ZennoNix.UserSession;

/// <summary>Session and profile: the game's session classes against the game server stand-in.</summary>
public class SessionTests : IDisposable
{
    Process m_server;
    string m_url;
    readonly System.Collections.Generic.List<string> m_requests = new System.Collections.Generic.List<string>();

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

    static void UseFreePort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        api.Constants.API_URL = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
    }

    void StartServer()
    {
        UseFreePort();
        m_url = api.Constants.API_URL;
        var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GameServer.exe");
        m_server = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + api.Constants.API_URL)
            { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
        m_server.OutputDataReceived += (o, e) => { lock (m_requests) m_requests.Add(e.Data); };
        m_server.BeginOutputReadLine();
        Frames.RunUntil(() => { lock (m_requests) return m_requests.Count > 0; });
    }

    public void Dispose()
    {
        if (m_server != null) { m_server.StandardInput.Close(); m_server.WaitForExit(5000); }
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
        StartServer();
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
        Frames.RunUntil(() => { lock (m_requests) return m_requests.Contains("POST api/account/update"); });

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
        UseFreePort();
        bool lost = false;
        UserSessionManager.GetInstance().LostConnectionEvent += () => lost = true;
        UserSessionManager.GetInstance().GetServerTime(r => { }, e => { });
        Frames.RunUntil(() => lost);
    }
}
