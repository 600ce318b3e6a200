using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using iGUI;
using UnityEngine;
using Xunit;

/// <summary>The start: the player's scenes from startup to the login popup, and the player program itself.</summary>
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

    /// <summary>
    /// The README's first session, typed into the player program against the server stand-in at
    /// the shipped address: a new guest lands a catch and sells it (or keeps a found item), goes to
    /// the farm, taps the small pond and buys small worms for 20 coins in the shop.
    /// </summary>
    [Fact]
    public void ANewPlayersFirstSessionRunsFromTheStart()
    {
        var commands = new[] { "wait 3", "click loginGuestButton", "wait 8", "click lotteryCrossButton", "wait 1",
            "click questInfo3AcceptButton", "wait 1", "click fisheryStrikeButton", "wait 1", "spin fisheryReelKnob 3", "screen",
            "click Sell", "click fishingResultItemContinueButton", "wait 1", "click questInfo3AcceptButton", "wait 1",
            "click continueButton", "wait 1", "click returnButton", "wait 5", "click continueButton", "wait 1", "click questInfo3AcceptButton", "wait 1",
            "click MOLakeSmallPond", "wait 1", "screen", "click lakeCrossButton", "wait 1",
            "click shopButton", "wait 1", "click Baits&Lures", "click button 2", "wait 1", "screen", "quit" };
        var info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Player.exe") + "\"")
            { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
        info.EnvironmentVariables["UNITY_PLAYERPREFS"] = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName, "PlayerPrefs.txt");
        string output;
        using (new GameServerProcess(url: "http://127.0.0.1:9000/"))
        using (var player = Process.Start(info))
        {
            player.StandardInput.Write(string.Join("\n", commands) + "\n");
            player.StandardInput.Close();
            output = player.StandardOutput.ReadToEnd();
            player.WaitForExit();
        }

        Assert.Matches("FishingResultFishPopup: Nice catch!|FishingResultItemPopup: You found something!", output);
        Assert.Contains("lakePopup: Small pond", output);
        var coins = Regex.Matches(output, "coinsAmountLabel: (\\d+)").Cast<Match>().Select(m => int.Parse(m.Groups[1].Value)).ToArray();
        Assert.Equal(coins[coins.Length - 2] - 20, coins[coins.Length - 1]);
    }
}
