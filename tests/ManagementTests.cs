using System;
using System.Linq;
using iGUI;
using UnityEngine;
using Xunit;
using ZennoNix;
using ZennoNix.Catalog;
using FishSpeciesAmount = ZennoNix.Catalog.XMLModel.FishSpeciesAmount;
using ZennoNix.Common;
using ZennoNix.UserProfile;

/// <summary>
/// The management scene: the shipped catalog on a guest's profile. Buildings
/// are built and collected on the farm the player's scenes reach, through the shop and taps; lakes,
/// clients, the lottery and sponsors through the profile managers and the scene's helpers, as the
/// management scene joins them. Time is moved by MainTimer, not waited for.
/// </summary>
public class ManagementTests : IDisposable
{
    readonly GameServerProcess m_server;

    public ManagementTests()
    {
        m_server = GameStart.WithServer();
    }

    public void Dispose()
    {
        GameStart.EndPlayerScenes();
        m_server.Dispose();
        Host.Reset();
    }

    static CatalogManager Catalog { get { return CatalogManager.Shared; } }
    static UserProfileManager Manager { get { return UserProfileManager.GetInstance(); } }

    /// <summary>Logs a guest in, lets the test change the profile, and sets it as the session's.</summary>
    static UPProfile StartSession(Action<UPProfile> setUp)
    {
        var user = GameStart.GuestLogin();
        setUp(user.Profile);
        Manager.SetProfile(user);
        return user.Profile;
    }

    /// <summary>
    /// A guest on the farm, reached through the player's scenes as GameStart.OnTheFarm does, with
    /// the profile changed by the test.
    /// </summary>
    UPProfile OnTheFarm(Action<UPProfile> setUp)
    {
        Host.Reset();
        ServerAPIManager.GetInstance();
        api.Constants.API_URL = m_server.Url;
        GameStart.PlayerScenes();
        GameStart.OnTheFarm();
        var profile = Manager.GetProfile().Profile;
        setUp(profile);
        return profile;
    }

    /// <summary>
    /// A tap on a scene object's button, as the player's "click" makes it: the mouse goes down over
    /// the farm's view and up in the next frame, which presses a tk2d button.
    /// </summary>
    static void Tap(MonoBehaviour button)
    {
        iGUIRoot.mouseOverElement = iGUIHost.ShownElements().First(e => e.name == "containerSiteView");
        Vector2 point = Camera.main.WorldToScreenPoint(button.transform.position);
        Input.Mouse(EventType.MouseDown, point);
        Host.Frame(0.05f);
        Input.Mouse(EventType.MouseUp, point);
        if (button is tk2dButton) Assert.True(((tk2dButton)button).Press());
        Host.Frame(0.05f);
    }

    /// <summary>
    /// Builds as the player does: the shop's Buildings tab hands the building to the management
    /// logic, which frames the free slots that suit it; a tap on the field slot's frame builds there.
    /// </summary>
    static MOBuildingSlot Build(Building building, int index)
    {
        Assert.True(iGUIHost.Click("shopButton"));
        Assert.True(iGUIHost.Click("Buildings"));
        Assert.True(iGUIHost.Click(building.XmlModel.Cost.Coins.ToString()));
        var slot = GameObject.Find("MOField").transform.GetComponentsInChildren<MOFieldBuildingSlot>().Single(s => s.index == index);
        Tap(slot.selectionFrame.GetComponent<tk2dButton>());
        return slot;
    }

    int Saves { get { return m_server.Count("POST api/account/update"); } }

    [Fact]
    public void BuildingInASlotCostsItsCatalogPriceAndOneEnergyAndGivesExperience()
    {
        var profile = OnTheFarm(p => { p.Level = 2; p.Coins = 1000; });
        var cafe = Catalog.BuildingManager.GetBuilding("building.cafe");
        int energy = Manager.Resource.GetCurrentEnergy(), experience = profile.Experience, saves = Saves;

        var slot = Build(cafe, 1);

        Assert.Equal(1000 - cafe.XmlModel.Cost.Coins, profile.Coins);
        Assert.Equal(energy - 1, Manager.Resource.GetCurrentEnergy());
        Assert.Equal(experience + 10, profile.Experience);
        Assert.Equal(cafe, slot.BuildingObject.BuildingState.Type);
        Assert.Same(slot.BuildingObject.BuildingState, profile.Field.Buildings.Objects.Single(b => b.Slot == slot.GetSlotInfo()));
        Frames.RunUntil(() => Saves > saves);
    }

    /// <summary>A building or a lake the player can't afford is refused and not added to the profile.</summary>
    [Fact]
    public void BuyingWithTooFewCoinsAddsNothing()
    {
        var profile = StartSession(p => { p.Level = 3; p.Coins = 0; });
        var slot = Catalog.PlayerSiteManager.FieldMap.GetBuildingSlot(1);
        var lake = Catalog.PlayerSiteManager.GetLake("lake.tropicalLake");
        // Only the first failed assert of a run throws; an earlier one may have spent it.
        var errorReporting = typeof(IxleNor.Debug).GetField("_isErrorReporting", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);

        errorReporting.SetValue(null, false);
        Assert.ThrowsAny<Exception>(() => Manager.Buildings.BuyBuilding(Catalog.BuildingManager.GetBuilding("building.cafe"), slot));
        Assert.DoesNotContain(profile.Field.Buildings.Objects, b => b.Slot == slot);

        errorReporting.SetValue(null, false);
        Assert.ThrowsAny<Exception>(() => Manager.Lakes.BuyLake(lake));
        Assert.Null(Manager.Lakes.GetLakeState(lake));
    }

    /// <summary>A zoom around a point, as a pinch or the mouse wheel makes it, sets the camera to the new zoom's size.</summary>
    [Fact]
    public void ZoomingAroundAPointSetsTheCameraToTheNewZoom()
    {
        var camera = new GameObject("Main Camera").AddComponent<Camera>();
        camera.gameObject.AddComponent<CameraPan>().panBoundaries = new Rect(-50, -50, 100, 100);
        var zoom = camera.gameObject.AddComponent<CameraZoom>();
        Host.Frame(0.05f);

        zoom.ZoomAroundPoint(0.5f, camera.pixelRect.center);
        Host.Frame(0.05f);
        Assert.Equal(Mathf.Lerp(zoom.minOrthoSize, zoom.maxOrthoSize, 0.5f), camera.orthographicSize, 3);
    }

    /// <summary>A tap on the built cafe collects its income once the catalog's period is over, and nothing before.</summary>
    [Fact]
    public void CoinsBuildingPaysWhenItsPeriodIsOverAndNotBefore()
    {
        var profile = OnTheFarm(p => { p.Level = 2; p.Coins = 1000; });
        var cafe = Catalog.BuildingManager.GetBuilding("building.cafe");
        var income = cafe.Abilities.OfType<CoinsIncome>().Single();
        var period = TimeSpan.FromMinutes(income.CollectionPeriod);
        var building = Build(cafe, 1).BuildingObject;
        // The level-2 quest begins with the build's save and shows its popup; accepting it frees the farm's view.
        Frames.RunUntil(() => !iGUIHost.Click("questInfo3AcceptButton"));
        var button = building.GetComponentInChildren<ColliderButton>();
        DateTime built = building.BuildingState.CoinsIncomeProperty.LastTime;
        int coins = profile.Coins;

        // A minute before the period is over nothing is paid.
        MainTimer.InitTimer(built + period - TimeSpan.FromMinutes(1));
        Tap(button);
        Assert.Equal(coins, profile.Coins);

        // Once it is over the income is paid and the period starts again.
        MainTimer.InitTimer(built + period + TimeSpan.FromSeconds(1));
        Tap(button);
        Assert.Equal(coins + (int)income.IncomeAmount, profile.Coins);
        Tap(button);
        Assert.Equal(coins + (int)income.IncomeAmount, profile.Coins);
    }

    [Fact]
    public void BoughtLakeBreedsItsFishUntilTheTimerRunsOut()
    {
        var profile = StartSession(p => { p.Level = 3; p.Coins = 1500; });
        var lakeInfo = Catalog.PlayerSiteManager.GetLake("lake.tropicalLake");
        Assert.Null(Manager.Lakes.GetLakeState(lakeInfo));

        var lake = Manager.Lakes.BuyLake(lakeInfo);
        Assert.Equal(1500 - lakeInfo.XmlModel.BuyingCost.Cost.Coins, profile.Coins);
        Assert.Same(lake, Manager.Lakes.GetLakeState(lakeInfo));

        // The lake comes with its catalog's small population, breeding from the purchase.
        DateTime bought = MainTimer.Now;
        var tilapia = lake.FishPopulation.Objects.Single(x => x.Species.XmlModel.id == "fish.tilapia");
        Assert.Equal(FishSpeciesAmount.small, tilapia.Amount);
        Assert.Equal(UPFishPopulation.FP_STATE.Breeding, tilapia.State);
        RunBreedingTimer(tilapia, bought, FishSpeciesAmount.normal);

        // The player breeds it further for the species' breeding price, on a timer twice as long.
        int coins = profile.Coins, price;
        Currency currency;
        Manager.Lakes.GetCostToBreed(tilapia, out price, out currency);
        Assert.Equal(tilapia.Species.XmlModel.BreedCost.Cost.Coins, price);
        DateTime started = MainTimer.Now;
        Manager.Lakes.StartBreeding(tilapia);
        Assert.Equal(coins - price, profile.Coins);
        Assert.Equal(UPFishPopulation.FP_STATE.Breeding, tilapia.State);
        Assert.Equal(TimeSpan.FromMinutes(2 * tilapia.Species.XmlModel.BreedTime), Manager.Lakes.GetTimeToBreed(tilapia).Value);
        RunBreedingTimer(tilapia, started, FishSpeciesAmount.abundant);
    }

    /// <summary>
    /// The profile's update, each frame, leaves a population breeding until its time is over, then
    /// finishes it: it grows one step, is idle again, and is saved.
    /// </summary>
    void RunBreedingTimer(UPFishPopulation population, DateTime started, FishSpeciesAmount grown)
    {
        var amount = population.Amount;
        var breedTime = Manager.Lakes.GetTimeToBreed(population).Value;
        MainTimer.InitTimer(started + breedTime - TimeSpan.FromMinutes(1));
        Host.Frame(0.05f);
        Assert.Equal(UPFishPopulation.FP_STATE.Breeding, population.State);
        Assert.Equal(amount, population.Amount);

        int saves = Saves;
        MainTimer.InitTimer(started + breedTime + TimeSpan.FromSeconds(1));
        Host.Frame(0.05f);
        Assert.Equal(UPFishPopulation.FP_STATE.Idle, population.State);
        Assert.Equal(grown, population.Amount);
        Frames.RunUntil(() => Saves > saves);
    }

    [Fact]
    public void ServingAClientPaysItsRewardForOneEnergy()
    {
        var profile = StartSession(p => { });
        var angler = Catalog.ClientTypeManager.GetClientType("client.angler");
        Manager.Clients.PutNewClient(angler);
        int clients = Manager.Clients.GetClientsCount(), coins = profile.Coins, experience = profile.Experience;
        int energy = Manager.Resource.GetCurrentEnergy(), saves = Saves;

        Manager.Clients.ServeClient(angler, angler.Reward);

        Assert.Equal(clients - 1, Manager.Clients.GetClientsCount());
        Assert.Equal(coins + angler.Reward.XmlModel.Coins, profile.Coins);
        Assert.Equal(experience + angler.Reward.XmlModel.Expirience, profile.Experience);
        Assert.Equal(energy - 1, Manager.Resource.GetCurrentEnergy());
        Frames.RunUntil(() => Saves > saves);
    }

    [Fact]
    public void NewGameDayGivesTheLotteryPrizeForTheDaysInARow()
    {
        // The game day starts at the catalog's hour of local time; a visit on the day before counts
        // in a row only once both are past that hour, and a longer break starts the row again.
        var dayStart = TimeSpan.Parse(Catalog.ConstantsManager.GetStringConstant("const.game_day_start"));
        bool inRow = DateTime.Now.TimeOfDay > dayStart + TimeSpan.FromMinutes(1);
        var profile = StartSession(p =>
        {
            p.VisitedDaysInRow = 1;
            p.LastVisited = inRow ? DateTime.Now.Date.AddDays(-1) + dayStart + TimeSpan.FromMinutes(1) : DateTime.Now.AddDays(-3);
        });
        int days = inRow ? 2 : 1;
        var prize = Catalog.LotteryPrizesManager.GetLotteryPrizeForDaysInRow(days).Single();
        LotteryManager.SharedInstance.Init();
        var lottery = new LotteryLogicHelper("ManagementTests");
        var display = new ActiveOnlyDialogDisplayImpl(new GameObject("iGUI Root").AddComponent<iGUIRoot>().addElement<iGUIContainer>("mainScreen"));
        lottery.SetGUIDirector(new LotteryGUIDirector(display, new MessagesGUIContainer(display)));
        Assert.False(lottery.IsNextDayInRowBecame());

        // The profile's update notices the new day; the scene then gives and shows the prize.
        Host.Frame(0.05f);
        Assert.True(lottery.IsNextDayInRowBecame());
        Assert.Equal(days, profile.VisitedDaysInRow);
        int coins = profile.Coins, saves = Saves;
        lottery.ShowLotteryPrize();
        Assert.Equal(coins + prize.Reward.XmlModel.Coins, profile.Coins);
        Assert.False(lottery.IsNextDayInRowBecame());
        Frames.RunUntil(() => Saves > saves);
    }

    [Fact]
    public void VisitYesterdayBeforeTheDayStartEndsAGameDay()
    {
        // Before today's start only yesterday's start has passed since, one day in a row; after
        // it, a whole game day was missed and the row starts again.
        var dayStart = TimeSpan.Parse(Catalog.ConstantsManager.GetStringConstant("const.game_day_start"));
        var lastVisited = DateTime.Now.Date.AddDays(-1) + dayStart - TimeSpan.FromMinutes(1);
        var profile = StartSession(p => { p.VisitedDaysInRow = 5; p.LastVisited = lastVisited; });

        Host.Frame(0.05f);
        Assert.NotEqual(lastVisited, profile.LastVisited);
        Assert.Equal(DateTime.Now.TimeOfDay < dayStart ? 6 : 1, profile.VisitedDaysInRow);
    }

    [Fact]
    public void EnoughReputationBringsASponsor()
    {
        var profile = StartSession(p => { p.Reputation = 0; });
        var sponsors = SponsorManager.GetInstance();

        // With no reputation no sponsor comes at the check.
        sponsors.Init();
        Host.Frame(0.05f);
        Assert.False(sponsors.IsNewSponsorAvailable());

        // 500 above a sponsor's need makes it certain at the next session's first check.
        profile.Reputation = 500 + Catalog.SponsorsManager.GetSponsor("sponsor.sponsor1").XmlModel.ReputationNeeded + 1;
        sponsors.Init();
        Host.Frame(0.05f);
        Assert.True(sponsors.IsNewSponsorAvailable());
        var sponsor = sponsors.GetNewSponsor();
        Assert.Equal("sponsor.sponsor1", sponsor.XmlModel.id);

        int saves = Saves;
        sponsors.ApplyNewSponsor(sponsor);
        Assert.True(profile.Sponsors.IsObjectExists("sponsor.sponsor1"));
        Assert.True(sponsors.ShouldShowSponsorAsNew("sponsor.sponsor1"));
        Frames.RunUntil(() => Saves > saves);
    }
}
