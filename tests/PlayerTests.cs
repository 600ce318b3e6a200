using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using iGUI;
using UnityEngine;
using Xunit;

/// <summary>From the start, as the player joins the game: its scenes run in this process (the farm and what it offers), and the player program itself.</summary>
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
        GameStart.PlayerScenes();
    }

    public void Dispose()
    {
        GameStart.EndPlayerScenes();
        m_server.Dispose();
        Host.Reset();
    }

    /// <summary>A server restart loses the sessions: the farm's next save gets 401, logs in again and is saved.</summary>
    [Fact]
    public void ASaveAfterTheServerLostTheSessionLogsInAgain()
    {
        var state = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        using (var first = new GameServerProcess(state))
        {
            api.Constants.API_URL = first.Url;
            GameStart.OnTheFarm();
        }
        using (var restarted = new GameServerProcess(state, api.Constants.API_URL))
        {
            UserProfileManager.GetInstance().UpdateProfile();
            Frames.RunUntil(() => restarted.Received("POST api/auth/login") && restarted.Count("POST api/account/update") == 2);
        }
    }

    /// <summary>
    /// The buy-cash popup's free offer plays a reward video when the ad service has one (only a
    /// test's own call makes one available): the reward reaches the profile and is saved. Without
    /// a video nothing is given.
    /// </summary>
    [Fact]
    public void TheFreeCashOfferPlaysAVideoAndSavesTheReward()
    {
        GameStart.OnTheFarm();
        var profile = UserProfileManager.GetInstance().GetProfile().Profile;
        int money = profile.Money, saves = m_server.Count("POST api/account/update");
        Assert.True(iGUIHost.Click("moreCashButton"));
        try
        {
            AdColony.StandInVideoAvailable = true;
            AdColony.StandInRewardAmount = 3;
            Frames.RunUntil(() => iGUIHost.Click("Watch a video"));
            Assert.Equal(money + 3, profile.Money);
            Frames.RunUntil(() => m_server.Count("POST api/account/update") > saves);
        }
        finally { AdColony.StandInVideoAvailable = false; }
        Assert.True(iGUIHost.Click("Watch a video"));
        GameStart.Wait(0.5);
        Assert.Equal(money + 3, profile.Money);
    }

    /// <summary>Closing the "New lake!" popup removes it and the farm goes on (Unity destroys at the frame's end; Dismiss reads the parent after).</summary>
    [Fact]
    public void ClosingTheNewLakePopupLeavesTheFarmRunning()
    {
        GameStart.OnTheFarm();
        var manager = UserProfileManager.GetInstance();
        manager.GetProfile().Profile.Coins = 1000;
        manager.Lakes.BuyLake(ZennoNix.Catalog.CatalogManager.Shared.PlayerSiteManager.GetLake("lake.tropicalLake"));
        Frames.RunUntil(() => iGUIHost.ShownElements().Any(e => e.name == "newLakeBoughtPopup"));
        Assert.True(iGUIHost.Click("crossButton"));
        GameStart.Wait(1);
        Assert.Equal("management", Application.loadedLevelName);
        Assert.DoesNotContain(iGUIHost.ShownElements(), e => e.name == "newLakeBoughtPopup");
    }

    /// <summary>
    /// The farm's music starts with the scene; the main menu's Music button mutes and unmutes it,
    /// Sound off silences the taps' effects, and both settings are kept for the next start.
    /// </summary>
    [Fact]
    public void TheMainMenuSwitchesMusicAndSoundAndKeepsTheSettings()
    {
        var output = new System.IO.StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            GameStart.OnTheFarm();
            Assert.Contains("Audio: music_farm" + Environment.NewLine, output.ToString());
            Assert.True(iGUIHost.Click("mainMenuButton"));
            Assert.True(iGUIHost.Click("mainMusicButton"));
            GameStart.Wait(0.2);
            Assert.EndsWith("Audio: music_farm muted", output.ToString().Trim());
            Assert.True(iGUIHost.Click("mainSoundButton"));
            GameStart.Wait(0.2);
            var before = output.ToString().Length;
            Assert.True(iGUIHost.Click("mainMusicButton"));
            GameStart.Wait(0.2);
            Assert.Equal("Audio: music_farm", output.ToString().Substring(before).Trim());
        }
        finally { Console.SetOut(console); }
        Assert.False(PrefsManager.IsSoundOn);
        Assert.True(PrefsManager.IsMusicOn);
    }

    /// <summary>Types the commands into the player program, a new player against the server stand-in at the shipped address; its output.</summary>
    static string RunPlayer(params string[] commands)
    {
        var info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Player.exe") + "\"")
            { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
        info.EnvironmentVariables["UNITY_PLAYERPREFS"] = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName, "PlayerPrefs.txt");
        using (new GameServerProcess(url: "http://127.0.0.1:9000/"))
        using (var player = Process.Start(info))
        {
            player.StandardInput.Write(string.Join("\n", commands) + "\n");
            player.StandardInput.Close();
            var output = player.StandardOutput.ReadToEnd();
            player.WaitForExit();
            return output;
        }
    }

    /// <summary>
    /// The test scenes: a level that isn't in the build is not loaded; the game simulator's
    /// fishing game runs in the tropico scene, whose chum button works; a tap on the popup test's
    /// panel puts the pointer over it and opens the action sheet.
    /// </summary>
    [Fact]
    public void TheTestScenesRunFromThePlayer()
    {
        var output = RunPlayer("wait 3", "click loginGuestButton", "wait 8", "load gameSimulatorScene", "wait 1", "click button4", "wait 1", "screen",
            "click button1", "wait 4", "click button3", "wait 1", "screen", "load popupTest", "wait 1", "click panel1", "wait 1", "screen", "quit");
        Assert.Contains("Level 'loginScene' can't be loaded", output);
        Assert.Contains("--- screen: gameSimulatorScene", output);
        Assert.Contains("--- screen: tropico", output);
        Assert.Contains("featureNameLabel: Worm chum", output);
        Assert.Contains("actionSheetPanel", output);
        Assert.DoesNotContain("Exception", output);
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
            "click shopButton", "wait 1", "click Baits&Lures", "click button 13", "wait 1", "screen", "quit" };
        var output = RunPlayer(commands);

        Assert.Matches("FishingResultFishPopup: Nice catch!|FishingResultItemPopup: You found something!", output);
        Assert.Contains("lakePopup: Small pond", output);
        var coins = Regex.Matches(output, "coinsAmountLabel: (\\d+)").Cast<Match>().Select(m => int.Parse(m.Groups[1].Value)).ToArray();
        Assert.Equal(coins[coins.Length - 2] - 20, coins[coins.Length - 1]);
    }
}
