using System;
using Xunit;
using ZennoNix.UserProfile;

/// <summary>Session and profile: the game's session classes against the game server stand-in.</summary>
public class SessionTests : IDisposable
{
    readonly GameServerProcess m_server;

    public SessionTests()
    {
        m_server = GameStart.WithServer();
    }

    public void Dispose()
    {
        m_server.Dispose();
        UnityEngine.Host.Reset();
    }

    [Fact]
    public void GuestLoginSetsTheClockAndGetsTheSavedProfileBack()
    {
        var user = GameStart.GuestLogin();
        Assert.True(MainTimer.IsInitialized);
        Assert.InRange((MainTimer.Now - DateTime.Now).TotalSeconds, -5, 5);
        Assert.Equal(1, user.Profile.Level);
        var profiles = UserProfileManager.GetInstance();
        profiles.SetProfile(user);
        user.Profile.Coins = 1234;
        profiles.UpdateProfile();
        // The stand-in serves one request at a time, so a login after the save sees it.
        Frames.RunUntil(() => m_server.Received("POST api/account/update"));

        // The next start logs in automatically, as the login scene does.
        UnityEngine.Host.Reset();
        GameStart.SessionManager(m_server.Url);
        UPUser again = null;
        UserSessionManager.GetInstance().AutoLogin(false, r => again = r.Profile, e => Assert.Fail(e.ErrorDescription));
        Frames.RunUntil(() => again != null);
        Assert.Equal(1234, again.Profile.Coins);
        Assert.Equal(user.Profile.Name, again.Profile.Name);
    }

    [Fact]
    public void GuestLoginOnAThaiDeviceSetsTheClockToTheServersTime()
    {
        // The Thai culture counts years in the Buddhist era; the server's ISO time is Gregorian.
        var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("th-TH");
        try
        {
            GameStart.GuestLogin();
            Assert.InRange((MainTimer.Now - DateTime.Now).TotalSeconds, -5, 5);
        }
        finally
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
        }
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
