using System;
using System.IO;
using System.Diagnostics;
using iGUI;
using UnityEngine;
using Xunit;
using ZennoNix.UserProfile;
using ZennoNix.UserSession;

/// <summary>
/// How the tests start the game as its first scenes do: a fresh engine, PlayerPrefs and catalog, the
/// game server stand-in, the session manager, the server time and a guest login.
/// </summary>
static class GameStart
{
    /// <summary>A fresh start against a new game server stand-in, which the caller disposes.</summary>
    public static GameServerProcess WithServer()
    {
        Host.Reset();
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.GetTempFileName());
        PlayerPrefs.DeleteAll();
        ZennoNix.Catalog.CatalogManager.Initialize("_Catalog/Catalog");
        var server = new GameServerProcess();
        SessionManager(server.Url);
        return server;
    }

    /// <summary>
    /// The startup scene holds the session manager, whose Start must run before it is used; the
    /// server manager reads the shipped address, which is then pointed at the test's server.
    /// </summary>
    public static void SessionManager(string url)
    {
        new GameObject("UserSessionManager").AddComponent<UserSessionManager>();
        Host.Frame(0.05f);
        ServerAPIManager.GetInstance();
        if (url != null) api.Constants.API_URL = url;
    }

    /// <summary>Sets the clock from the server and logs a guest in, as the login scene does.</summary>
    public static UPUser GuestLogin()
    {
        GetServerTimeResult time = null;
        UserSessionManager.GetInstance().GetServerTime(r => { time = r; MainTimer.InitTimer(r.Time); }, e => Assert.Fail(e.ErrorDescription));
        Frames.RunUntil(() => time != null);
        UPUser user = null;
        GuestLoginError failure = null;
        UserSessionManager.GetInstance().LoginGuest(false, r => user = r.Profile, e => failure = e);
        Frames.RunUntil(() => user != null || failure != null);
        Assert.Null(failure);
        return user;
    }

    /// <summary>The scenes are built as the player builds them, with their designer values.</summary>
    public static void PlayerScenes()
    {
        Host.SceneBuilder += Player.BuildScene;
        Host.FieldInitializer = Player.SetDesignerValues;
    }

    /// <summary>Undoes PlayerScenes, and lets go of what outlives the scenes, as a logout does.</summary>
    public static void EndPlayerScenes()
    {
        Host.SceneBuilder -= Player.BuildScene;
        Host.FieldInitializer = Host.FillDesignerFields;
        ZennoNix.Resources.ResourceManager.Instance.UnloadAllLevels();
        ZennoNix.LotteryManager.SharedInstance.Reset();
        Application.RegisterLogCallback(null);
    }

    /// <summary>
    /// A new player from the startup scene, as the player's scenes join the game: the login popup's
    /// button (the guest's by default), the fishing scene a level-1 player is sent to, its return to
    /// the farm; the popups that greet a new player are closed.
    /// </summary>
    public static void OnTheFarm(string loginButton = "loginGuestButton")
    {
        Application.LoadLevel("startup");
        Frames.RunUntil(() => iGUIHost.Click(loginButton));
        Frames.RunUntil(() => Minigame.MiniGameGUIDirector.LogicDirector != null && Application.loadedLevelName != "minigameBootstrap", 20);
        Minigame.MiniGameGUIDirector.LogicDirector.LoadManagementScene();
        Frames.RunUntil(() => Application.loadedLevelName == "management", 20);
        Wait(2);
        Frames.RunUntil(() => !iGUIHost.Click("continueButton") & !iGUIHost.Click("questInfo3AcceptButton"));
    }

    /// <summary>Lets the game run that long, as the player's wait does.</summary>
    public static void Wait(double seconds)
    {
        var watch = Stopwatch.StartNew();
        Frames.RunUntil(() => watch.Elapsed.TotalSeconds > seconds);
    }
}
