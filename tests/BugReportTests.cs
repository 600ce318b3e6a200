using System;
using System.IO;
using System.Linq;
using iGUI;
using UnityEngine;
using Xunit;
using ZennoNix.UserProfile;
using ZennoNix.UserSession;

/// <summary>Bug report on a crash, and the debug cheats panel.</summary>
public class BugReportTests : IDisposable
{
    GameServerProcess m_server;

    public BugReportTests()
    {
        Host.Reset();
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.GetTempFileName());
        PlayerPrefs.DeleteAll();
    }

    public void Dispose()
    {
        if (m_server != null) m_server.Dispose();
        Host.Reset();
    }

    /// <summary>
    /// Once the bug-report screen has been asked for, SceneLoader ignores every later scene load
    /// for the rest of the program (a static flag the game never clears), so the crash runs in an
    /// application domain of its own, which gets its own copy of the game's static state.
    /// </summary>
    [Fact]
    public void ExceptionInARunningSceneLoadsTheBugReportSceneAndWritesAReport()
    {
        var domain = AppDomain.CreateDomain("crash", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory });
        try
        {
            var crash = (Crash)domain.CreateInstanceAndUnwrap(typeof(Crash).Assembly.FullName, typeof(Crash).FullName);
            var result = crash.Run();
            Assert.Equal("bugReport", result.Scene);
            Assert.Equal(result.CrashMessage, result.AlertText);
            Assert.NotNull(result.ReportFile);
            // The report names the logged-in player and holds the crash with its stack.
            var report = File.ReadAllText(result.ReportFile);
            Assert.StartsWith("Report from u1 at ", report);
            Assert.Contains("InvalidOperationException: crash in Update", report);
            Assert.Contains("at BugReportTests+Thrower.Update", report);
            File.Delete(result.ReportFile);
        }
        finally
        {
            AppDomain.Unload(domain);
        }
    }

    [Serializable]
    public class CrashResult
    {
        public string Scene, AlertText, CrashMessage, ReportFile;
    }

    /// <summary>Runs in the crash domain: a new guest plays from the start, and a component of the running scene throws from Update.</summary>
    public class Crash : MarshalByRefObject
    {
        public CrashResult Run()
        {
            Host.Reset();
            GameStart.PlayerScenes();
            var server = new GameServerProcess();
            try
            {
                var reports = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Reports");
                var before = Directory.Exists(reports) ? Directory.GetFiles(reports) : new string[0];
                ServerAPIManager.GetInstance();
                api.Constants.API_URL = server.Url;
                GameStart.OnTheFarm();
                new GameObject("Thrower").AddComponent<Thrower>();

                Frames.RunUntil(() => Application.loadedLevelName == "bugReport" && Shown("warningTextLabel") != null);
                return new CrashResult
                {
                    Scene = Application.loadedLevelName,
                    AlertText = Shown("warningTextLabel").label.text,
                    CrashMessage = ZennoNix.Localization.Translate("IDS_CRASH_MESSAGE"),
                    ReportFile = Directory.GetFiles(reports).Except(before).SingleOrDefault(),
                };
            }
            finally
            {
                GameStart.EndPlayerScenes();
                Host.Reset();
                server.Dispose();
            }
        }

        static iGUIElement Shown(string name)
        {
            return iGUIHost.ShownElements().FirstOrDefault(e => e.name == name);
        }
    }

    public class Thrower : MonoBehaviour
    {
        void Update() { throw new InvalidOperationException("crash in Update"); }
    }

    /// <summary>
    /// Asks the server's time and waits for it; the session manager runs its requests in turn, so
    /// every save asked for before has then been answered.
    /// </summary>
    static void AskServerTime()
    {
        bool answered = false;
        UserSessionManager.GetInstance().GetServerTime(r => { MainTimer.InitTimer(r.Time); answered = true; }, e => Assert.Fail(e.ErrorDescription));
        Frames.RunUntil(() => answered);
    }

    /// <summary>A guest logged in against a new server stand-in, the session's profile set.</summary>
    UPUser LoggedInGuest()
    {
        ZennoNix.Catalog.CatalogManager.Initialize("_Catalog/Catalog");
        m_server = new GameServerProcess();
        GameStart.SessionManager(m_server.Url);
        var user = GameStart.GuestLogin();
        UserProfileManager.GetInstance().SetProfile(user);
        return user;
    }

    [Fact]
    public void CheatButtonsGiveTheNextLevelAndResetTheProfile()
    {
        var user = LoggedInGuest();
        var profiles = UserProfileManager.GetInstance();
        user.Profile.Coins = 1234;
        int level = user.Profile.Level;

        // F1 opens the cheats panel.
        new GameObject("DebugCheats").AddComponent<DebugCheats>().enabledInRelease = true;
        Host.Frame(0.05f);
        Assert.Contains("[Show Cheats]", GUI.DrawnLastFrame);
        Input.PressKey(KeyCode.F1);
        Host.Frame(0.05f);
        Assert.Contains("[Get next level]", GUI.DrawnLastFrame);

        GUI.QueueClick("Get next level");
        Host.Frame(0.05f);
        Assert.Equal(level + 1, profiles.GetProfile().Profile.Level);
        AskServerTime();
        Assert.True(m_server.Received("POST api/account/update"));

        // A blank profile for the same account, named "Guest", saved to the server.
        GUI.QueueClick("Reset profile");
        Host.Frame(0.05f);
        var reset = profiles.GetProfile();
        Assert.NotSame(user, reset);
        Assert.Equal(user.UserId, reset.UserId);
        Assert.Equal("Guest", reset.Profile.Name);
        Assert.Equal(1, reset.Profile.Level);
        Assert.NotEqual(1234, reset.Profile.Coins);
        AskServerTime();

        // The next start logs in automatically and gets the reset profile back.
        Host.Reset();
        GameStart.SessionManager(m_server.Url);
        UPUser again = null;
        UserSessionManager.GetInstance().AutoLogin(false, r => again = r.Profile, e => Assert.Fail(e.ErrorDescription));
        Frames.RunUntil(() => again != null);
        Assert.Equal(user.UserId, again.UserId);
        Assert.Equal("Guest", again.Profile.Name);
        Assert.Equal(1, again.Profile.Level);
        Assert.NotEqual(1234, again.Profile.Coins);
    }

    /// <summary>
    /// The cheats' "Load profile" takes a profile typed into its text field (as the server keeps
    /// it), saves it for the player's account and logs out, so the next login gets it.
    /// </summary>
    [Fact]
    public void LoadProfileSavesTheTypedProfileAndLogsOut()
    {
        var user = LoggedInGuest();
        new GameObject("DebugCheats").AddComponent<DebugCheats>().enabledInRelease = true;
        Input.PressKey(KeyCode.F1);
        Host.Frame(0.05f);
        GUI.QueueClick("Load profile");
        Host.Frame(0.05f);
        var profile = Newtonsoft.Json.Linq.JObject.Parse(user.SerializeProfile2JSON());
        profile["coins"] = 777;
        GUI.QueueText(new Newtonsoft.Json.Linq.JObject { ["profile"] = profile }.ToString());
        Host.Frame(0.05f);
        GUI.QueueClick("Load");
        Host.Frame(0.05f);
        Frames.RunUntil(() => m_server.Received("POST api/auth/logout"));

        Host.Reset();
        GameStart.SessionManager(m_server.Url);
        UPUser again = null;
        UserSessionManager.GetInstance().LoginGuest(false, r => again = r.Profile, e => Assert.Fail(e.ErrorDescription));
        Frames.RunUntil(() => again != null);
        Assert.Equal(user.UserId, again.UserId);
        Assert.Equal(777, again.Profile.Coins);
    }
}
