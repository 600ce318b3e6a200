using System;
using System.IO;
using System.Linq;
using iGUI;
using UnityEngine;
using Xunit;

/// <summary>The start: the player's scenes from startup to the login popup.</summary>
public class PlayerTests : IDisposable
{
    readonly GameServerProcess m_server;

    public PlayerTests()
    {
        Host.Reset();
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.GetTempFileName());
        PlayerPrefs.DeleteAll();
        m_server = new GameServerProcess();
        ServerAPIManager.GetInstance();
        api.Constants.API_URL = m_server.Url;
        Host.SceneBuilder += Player.BuildScene;
    }

    public void Dispose()
    {
        Host.SceneBuilder -= Player.BuildScene;
        Application.RegisterLogCallback(null);
        m_server.Dispose();
        Host.Reset();
    }

    [Fact]
    public void StartupLoadsTheCatalogAndReachesTheLoginPopup()
    {
        Application.LoadLevel("startup");
        Frames.RunUntil(() => Application.loadedLevelName == "login");
        // The login popup stays once the clock is set and no saved session is found.
        var watch = System.Diagnostics.Stopwatch.StartNew();
        Frames.RunUntil(() => watch.Elapsed.TotalSeconds > 2);

        Assert.Contains(iGUIHost.ShownElements(), e => e.name == "loginGuestButton");
        Assert.True(MainTimer.IsInitialized);
        Assert.NotNull(ZennoNix.Catalog.CatalogManager.Shared.FishSpeciesManager.GetFishSpecies("fish.roach"));
    }
}
