using System;
using System.Linq;
using iGUI;
using Minigame;
using UnityEngine;
using Xunit;
using ZennoNix;
using ZennoNix.Catalog;
using ZennoNix.UserProfile;

/// <summary>
/// Fishing: a guest at a catalog location, in its scene as the player builds it, through its
/// MiniGameLogicDirector (the game's join of catch generation, catching logic, profile and
/// tournament), driven as its GUI drives it. Game time runs frame by frame, not waited for.
/// </summary>
public class FishingTests : IDisposable
{
    /// <summary>Game seconds a frame, and the reel knob's turn a frame while reeling in.</summary>
    const float Step = 0.1f, Turn = 60f;

    readonly GameServerProcess m_server;
    MiniGameLogicDirector m_director;

    public FishingTests()
    {
        m_server = GameStart.WithServer();
        Host.SceneBuilder += Player.BuildScene;
    }

    public void Dispose()
    {
        ZennoNix.Resources.ResourceManager.Instance.UnloadAllLevels();
        Host.SceneBuilder -= Player.BuildScene;
        m_server.Dispose();
        Host.Reset();
    }

    /// <summary>Logs a guest in, lets the test change the profile, and sets it as the session's; quests and
    /// lottery that an earlier test's login scene started end first, as at logout.</summary>
    static UPProfile StartSession(Action<UPProfile> setUp)
    {
        ZennoNix.Quests.QuestsManager.SharedInstance.Reset();
        LotteryManager.SharedInstance.Reset();
        var user = GameStart.GuestLogin();
        setUp(user.Profile);
        UserProfileManager.GetInstance().SetProfile(user);
        return user.Profile;
    }

    /// <summary>Gives the profile the catalog's strongest rod and reel, equipped, and stamina for 40 casts.</summary>
    static void HeavyTackle(UPProfile profile)
    {
        var rod = new UPRod(CatalogManager.Shared.InventoryManager.GetRod("inv.rod.carbonPro"));
        var reel = new UPReelAndLine(CatalogManager.Shared.InventoryManager.GetReelAndLine("inv.reel.heavyDuty"));
        profile.Items.AddObject(rod); profile.Items.AddObject(reel);
        profile.EquippedItems.Rod = rod; profile.EquippedItems.Reel = reel;
        profile.Stamina.Current = 40;
    }

    /// <summary>Goes fishing from a scene that unloads scene bundles (login, management), as a location's
    /// pin or a tournament's Compete does: the bootstrap scene, then the location's, ready after a frame.</summary>
    void GoFishing(string locationId, Tournament tournament = null)
    {
        ZennoNix.Resources.ResourceManager.Instance.UnloadAllLevels();
        var location = CatalogManager.Shared.FishingLocationsManager.GetFishingLocation(locationId);
        SceneLoader.LaunchMiniGame(new MiniGameParams { Location = location, SceneName = location.XmlModel.Scene, Tournament = tournament });
        Frames.RunUntil(() => (m_director = (MiniGameLogicDirector)UnityEngine.Object.FindObjectOfType(typeof(MiniGameLogicDirector))) != null);
        Host.Frame(Step);
    }

    /// <summary>Runs frames while the condition holds, doing something before each.</summary>
    static void RunWhile(Func<bool> condition, Action eachFrame = null)
    {
        for (int i = 0; condition(); i++, Host.Frame(Step))
        {
            Assert.True(i < 1000, "still at it after 1000 frames");
            if (eachFrame != null) eachFrame();
        }
    }

    /// <summary>Strikes: the director makes the catch, and from the next frame waits for the bite.</summary>
    void Cast()
    {
        m_director.OnCast();
        Host.Frame(Step);
    }

    /// <summary>The most the fish can pull on a steady reel (CatchingLogic: its strength, doubled in anger,
    /// and the water's drag on its weight at the reeling speed) is under the weaker of rod and line.</summary>
    bool SurelyLanded()
    {
        float speed = m_director.CurrentReel.Retrive * CatchingConstants.ReelingTurnSpeedCoefficient * Turn / 360 / Step;
        return m_director.IsCatchableFish && (1 + CatchingConstants.AggressiveForce) * m_director.MaxFishStrenght
            + CatchingConstants.ReelingWaterFriction * m_director.CatchableWeight * speed / CatchingConstants.MaxReelingSpeed < m_director.MaxSafeLineTension;
    }

    /// <summary>Casts until a fish bites that surely lands, letting loot, junk and stronger fish go while
    /// waiting (OnCast then releases); when the bite tightens the line, holds the reel and turns it
    /// each frame until the fight is over, and the director shows the result.</summary>
    void Land()
    {
        Cast();
        for (int casts = 1; !SurelyLanded(); casts++)
        {
            Assert.True(casts < 20, "no fish to land in 20 casts");
            m_director.OnCast();
            Cast();
        }
        RunWhile(() => m_director.LineTension == 0);
        m_director.OnReelTap();
        RunWhile(() => m_director.GameResult == CatchingLogic.FishingResult.NotDecided, () => m_director.OnReelTurn(Turn));
        Host.Frame(Step);
        Assert.Equal(CatchingLogic.FishingResult.FishCought, m_director.GameResult);
    }

    /// <summary>A catalog value for the species' mean weight, scaled to this weight and rounded up.</summary>
    static int Scaled(float listValue, FishSpecies species, float weight)
    {
        return Mathf.CeilToInt(listValue * weight / (species.XmlModel.WeightDistribution.Scale * species.XmlModel.WeightDistribution.Shape));
    }

    [Fact]
    public void CastWithTheProfilesGearSpendsStaminaAndHooksACatchOfTheLocation()
    {
        var profile = StartSession(p => { });
        GoFishing("location.amazonRiver");
        int stamina = (int)profile.Stamina.Current;

        Cast();

        // The Amazon is hot: without sun protection a cast costs two stamina, not one.
        Assert.Equal(stamina - 2, (int)profile.Stamina.Current);
        // The line goes out ten rod lengths, give or take a fifth.
        Assert.InRange(m_director.LineLength, profile.EquippedItems.Rod.Length * 8, profile.EquippedItems.Rod.Length * 12);
        var amazon = CatalogManager.Shared.FishingLocationsManager.GetFishingLocation("location.amazonRiver");
        if (m_director.IsCatchableFish)
            Assert.Contains(m_director.FishSpecies, amazon.FishSpeciesProbabilities.Multipliers.Keys);
        else
            Assert.Contains(m_director.CollectionNameForCurrentCatchable, amazon.LootCollectionProbabilities.Multipliers.Keys.Select(c => c.XmlModel.Title));
    }

    [Fact]
    public void LandedFishTakenGoesToTheInventoryAndSoldPaysItsPrice()
    {
        var profile = StartSession(HeavyTackle);
        GoFishing("location.lakeMichigan");

        Land();
        var species = m_director.FishSpecies;
        float weight = m_director.CatchableWeight;
        int fishes = profile.Fishes.Objects.Length, experience = profile.Experience, coins = profile.Coins;
        m_director.OnTakeFish();

        Assert.Equal(fishes + 1, profile.Fishes.Objects.Length);
        Assert.Equal(species, profile.Fishes.Objects.Last().Species);
        Assert.Equal(weight, profile.Fishes.Objects.Last().Weight);
        Assert.Equal(experience + Scaled(species.XmlModel.Experience, species, weight), profile.Experience);
        Assert.Equal(coins, profile.Coins);

        Land();
        species = m_director.FishSpecies; weight = m_director.CatchableWeight;
        fishes = profile.Fishes.Objects.Length; experience = profile.Experience;
        m_director.OnSellFish();

        Assert.Equal(coins + Scaled(species.XmlModel.SellingPrice, species, weight), profile.Coins);
        Assert.Equal(experience + Scaled(species.XmlModel.Experience, species, weight), profile.Experience);
        Assert.Equal(fishes, profile.Fishes.Objects.Length);
    }

    [Fact]
    public void MoreLineOutThanTheReelHoldsLosesTheFishAndTheBaitAndGivesNothing()
    {
        // The guest's old rod casts 48 to 72 of line; the old reel holds 100.
        var profile = StartSession(p => { });
        var worms = profile.EquippedItems.Baits;
        int baits = worms.Amount, fishes = profile.Fishes.Objects.Length, experience = profile.Experience, coins = profile.Coins;
        GoFishing("location.lakeMichigan");
        Cast();

        // Turning the reel back pays out line, 30 a second at most, until more is out than the reel
        // holds; the bite comes two seconds or more after the cast and finds it so.
        m_director.OnReelTap();
        RunWhile(() => m_director.LineLength <= m_director.CurrentReel.LineCapacity, () => m_director.OnReelTurn(-90));
        RunWhile(() => m_director.GameResult == CatchingLogic.FishingResult.NotDecided);
        Host.Frame(Step);

        Assert.Equal(CatchingLogic.FishingResult.FishLost, m_director.GameResult);
        Assert.Equal(baits - 1, worms.Amount);
        m_director.OnDismissBadResult();
        Assert.Equal(fishes, profile.Fishes.Objects.Length);
        Assert.Equal(experience, profile.Experience);
        Assert.Equal(coins, profile.Coins);
    }

    [Fact]
    public void ReelingFasterThanTheTopSpeedBringsTheLineInAtThatSpeed()
    {
        StartSession(p => { });
        GoFishing("location.lakeMichigan");
        Cast();
        RunWhile(() => m_director.LineTension == 0);

        // Five turns a second on the fight's first frame would bring 50 a second in on the old reel.
        m_director.OnReelTap();
        float line = m_director.LineLength;
        m_director.OnReelTurn(Turn * 3);
        Host.Frame(Step);
        Assert.InRange(line - m_director.LineLength, 0, CatchingConstants.MaxReelingSpeed * Step + 0.01f);
    }

    [Fact]
    public void CastWithTooLittleStaminaIsRefusedWithAnAlert()
    {
        var profile = StartSession(p => p.Stamina.Current = 1);
        GoFishing("location.amazonRiver");

        Cast(); // at the hot Amazon it needs two

        Assert.Equal(1, (int)profile.Stamina.Current);
        Assert.Equal("", m_director.CatchableName);
        Assert.Contains(iGUIHost.ShownElements(), e => e.label != null && e.label.text == Localization.Translate("IDS_OUT_OF_STAMINA"));
    }

    [Fact]
    public void TournamentWithBotsEndsWithPlacesAndPaysTheCatalogsFirstPrize()
    {
        var tournament = CatalogManager.Shared.TournamentsManager.GetTournament("trnmt.lakeMichiganBasic");
        var profile = StartSession(p => { p.Level = 2; p.Coins = 100; HeavyTackle(p); });
        // Entered as its panel's Compete button does: the fee is paid, then the minigame starts.
        Assert.True(UserProfileManager.GetInstance().Tournaments.CompeteTournament(tournament));
        GoFishing("location.lakeMichigan", tournament);
        var started = MainTimer.Now;
        var standings = m_director.CurrentTournament;
        Assert.Equal(tournament.XmlModel.PlayersNumber - 1, standings.Standings.Count(c => c.Bot != null));

        // Bots catch by the wall clock, none sooner than four seconds after they start (Bot).
        Land();
        float weight = m_director.CatchableWeight;
        m_director.OnTakeFish();
        int coins = profile.Coins, reputation = profile.Reputation;

        // Once its time is up the director ends it at the next ready-to-cast frame.
        MainTimer.InitTimer(started + TimeSpan.FromMinutes(tournament.XmlModel.Duration) + TimeSpan.FromSeconds(1));
        Host.Frame(Step);

        Assert.False(standings.IsFishing);
        Assert.Equal(0, standings.PlayerPlace);
        Assert.Equal(weight, standings.Standings[0].Points);
        Assert.All(standings.Standings.Skip(1), c => Assert.True(c.Points < weight));
        var first = tournament.Prizes[0].XmlModel;
        Assert.Equal(coins + first.Coins, profile.Coins);
        Assert.Equal(reputation + first.Reputation, profile.Reputation);
    }
}
