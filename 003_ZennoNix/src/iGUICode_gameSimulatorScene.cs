/*
 * Builds an in-memory user, sfUser, and offers iGUI buttons that use it. Awake initializes
 * MainTimer before Start builds the profile, because the profile reads MainTimer.Now. Start
 * unloads loaded levels, adds a remote image to panel1 and calls CreateProfile. button1 makes
 * sfUser the current profile and launches a minigame. button8 creates a bot from the profile, and
 * buttons 9 to 11 act on that bot, so button8 must come first. The other buttons log fish species,
 * load other scenes, or load a bundle level while logging its progress.
 */
using iGUI;
using log4net;
using Minigame;
using ZennoNix;
using ZennoNix.Catalog;
using ZennoNix.Catalog.XMLModel;
using FishSpecies = ZennoNix.Catalog.FishSpecies;
using ZennoNix.UserProfile;
using UnityEngine;

public class iGUICode_gameSimulatorScene : MonoBehaviour
{

	// Get statics and init
	private void Awake()
	{
		iGUICode_gameSimulatorScene.instance = this;
		// MainTimer is set up here, before Start, because CreateProfile uses MainTimer.Now for the
		// friend action time, the stamina time and the building's start time.
		MainTimer.InitTimer(System.DateTime.Now);
	}

	private void Start()
	{
		ZennoNix.Resources.ResourceManager.Instance.UnloadAllLevels();
		Asset phonto = new Asset();
		iGUIImageProxy image = iGUIImageProxy.CreateImageProxyFromURL("http://upload.wikimedia.org/wikipedia/commons/thumb/d/d2/Football4.png/493px-Football4.png", this.panel1);
		image.setX(0.7f);
		image.setY(0.7f);	

		phonto.Path = "test";

		CreateProfile();
	}

	public void CreateProfile()
	{
		// The catalog is initialized first because every item, building and slot below is fetched
		// from CatalogManager.Shared by its id.
		CatalogManager.Initialize("_Catalog/Catalog");

		sfUser = new UPUser("new_user");

		sfUser.Profile.Name = "Test Name";
		// Fixed timestamps are parsed with the invariant culture in the profile's ISO format, so
		// the result does not depend on the device locale.
		sfUser.Profile.LastPlant = System.DateTime.ParseExact("2008-12-28T01:02:03", UPConstants.ISODateFormatter, System.Globalization.CultureInfo.InvariantCulture);
		sfUser.Profile.LastClient = System.DateTime.ParseExact("2009-02-08T11:12:13", UPConstants.ISODateFormatter, System.Globalization.CultureInfo.InvariantCulture);
		sfUser.Profile.LastFriendActionTime = MainTimer.Now;

		sfUser.Profile.Coins = 1;
		sfUser.Profile.Experience = 2;
		sfUser.Profile.Level = 1;
		sfUser.Profile.Money = 4;

		sfUser.Profile.Energy.Current = 10;
		sfUser.Profile.Energy.LastTime = System.DateTime.ParseExact("2008-12-28T01:02:03", UPConstants.ISODateFormatter, System.Globalization.CultureInfo.InvariantCulture);

		sfUser.Profile.Stamina.Current = 5;
		sfUser.Profile.Stamina.LastTime = MainTimer.Now;

		// The rod and reel are built with a false flag and the lure, baits and fish finder with
		// numbers 2, 34 and 1; the fish foods instead get an Amount of 3 after they are built.
		UPRod item = new UPRod(CatalogManager.Shared.InventoryManager.GetRod("inv.rod.uLightBasic"), false);
		sfUser.Profile.Items.AddObject(item);
		UPReelAndLine reelItem = new UPReelAndLine(CatalogManager.Shared.InventoryManager.GetReelAndLine("inv.reel.uLightSponsorStandard"), false);
		sfUser.Profile.Items.AddObject(reelItem);
		UPLure lureItem = new UPLure(CatalogManager.Shared.InventoryManager.GetLure("inv.lure.softPlasticLure"), 2);
		sfUser.Profile.Items.AddObject(lureItem);
		UPBaits baitItem = new UPBaits(CatalogManager.Shared.InventoryManager.GetBaits("inv.baits.nightcrawlers"), 34);
		sfUser.Profile.Items.AddObject(baitItem);

		UPFishFood food_1 = new UPFishFood(CatalogManager.Shared.InventoryManager.GetFishFood("inv.fishfood.breadChum"));
		food_1.Amount = 3;
		sfUser.Profile.Items.AddObject(food_1);

		UPFishFood food_2 = new UPFishFood(CatalogManager.Shared.InventoryManager.GetFishFood("inv.fishfood.wormChum"));
		food_2.Amount = 3;
		sfUser.Profile.Items.AddObject(food_2);

		UPCloth cloth = new UPCloth(CatalogManager.Shared.InventoryManager.GetCloth("inv.cloth.tShirtSponsor"));
		sfUser.Profile.Items.AddObject(cloth);

		UPSupport umbrella = new UPSupport(CatalogManager.Shared.InventoryManager.GetSupport("inv.support.umbrella"));
		sfUser.Profile.Items.AddObject(umbrella);

		UPSupport coat = new UPSupport(CatalogManager.Shared.InventoryManager.GetSupport("inv.support.warmFleece"));
		sfUser.Profile.Items.AddObject(coat);

		UPSupport warmCoat = new UPSupport(CatalogManager.Shared.InventoryManager.GetSupport("inv.support.warmCoat"));
		sfUser.Profile.Items.AddObject(warmCoat);

		UPSupport rep = new UPSupport(CatalogManager.Shared.InventoryManager.GetSupport("inv.support.basicRepellent"));
		sfUser.Profile.Items.AddObject(rep);

		UPSupport rep2 = new UPSupport(CatalogManager.Shared.InventoryManager.GetSupport("inv.support.advancedRepellent"));
		sfUser.Profile.Items.AddObject(rep2);

		UPFishFinder ff = new UPFishFinder(CatalogManager.Shared.InventoryManager.GetFishFinder("inv.fishfinder.basic"), 1);
		sfUser.Profile.Items.AddObject(ff);

		// The equipped slots point at the same objects added to Items above, so equipped gear is
		// also part of the inventory.
		sfUser.Profile.EquippedItems.Rod = item;
		sfUser.Profile.EquippedItems.Reel = reelItem;
		sfUser.Profile.EquippedItems.Lure = lureItem;
		sfUser.Profile.EquippedItems.FishFinder = ff;

		// The building goes into slot 6 of the field map (a new profile already has its bivvy
		// place in slot 2) and starts at the current timer time.
		UPBuilding UPBuildingObject4 = new UPBuilding(
			CatalogManager.Shared.BuildingManager.GetBuilding("building.lostAndFound"), 
			CatalogManager.Shared.PlayerSiteManager.FieldMap.GetBuildingSlot(6), MainTimer.Now);
		sfUser.Profile.Field.Buildings.AddObject(UPBuildingObject4);
	}
	
	public void Update()
	{
		panel1.refreshRect ();
	}

	public static iGUICode_gameSimulatorScene getInstance()
	{
		return instance;
	}

	public void button1_Click(iGUIButton caller)
	{
		// sfUser is handed to the profile manager before launch, so the "tropico" minigame at the
		// lake location runs with this profile.
		MiniGameParams param = new MiniGameParams();

		param.Location = CatalogManager.Shared.FishingLocationsManager.GetFishingLocation("location.lakeMichigan");
		UserProfileManager.GetInstance().SetProfile(sfUser);
		param.SceneName = "tropico";
		SceneLoader.LaunchMiniGame(param);
	}
	
	
	public void button2_Click(iGUIButton caller)
	{
		// Calls Initialize itself rather than relying on CreateProfile, then logs each species the
		// manager returns.
		CatalogManager.Initialize("_Catalog/Catalog");
		LOG.Debug("FishSpecies:");
		foreach (FishSpecies current in CatalogManager.Shared.FishSpeciesManager.GetAllFishSpecies())
		{
			LOG.Debug(current);
		}
	}
	
	
	public void button3_Click(iGUIButton caller)
	{
		Application.LoadLevel("FBTestScene");
	}
	
	
	public void button4_Click(iGUIButton caller)
	{
		Application.LoadLevel("loginScene");
	}
	
	
	public void button5_Click(iGUIButton caller)
	{
		Application.LoadLevel("management");
	}
	
	
	public void button6_Click(iGUIButton caller)
	{
		Application.LoadLevel("logWindow");
	}
	
	
	public void button7_Click(iGUIButton caller)
	{
		// LoadingProgress is passed as the callback, and it logs each progress value it receives.
		ZennoNix.Resources.ResourceManager.Instance.LoadLevelAsyncFromBundle("test", LoadingProgress);
	}
	
	private void LoadingProgress(float progress)
	{
		LOG.Debug(progress);
	}
	
	public void button8_Click(iGUIButton caller)
	{
		// Stores the new bot in m_bot; buttons 9 to 11 dereference this field, so they throw a
		// NullReferenceException if pressed before this button.
		m_bot = Bot.CreateBot(sfUser.Profile,
		                      CatalogManager.Shared.TournamentsManager.GetTournament("trnmt.lakeMichiganBasic"),
		                      new TournamentBag());
	}
	
	public void button9_Click(iGUIButton caller)
	{
		m_bot.DestroyBot();
	}
	
	public void button10_Click(iGUIButton caller)
	{
		m_bot.StartFishing();
	}
	
	public void button11_Click(iGUIButton caller)
	{
		m_bot.StopFishing();
	}

	private static iGUICode_gameSimulatorScene instance;
	private static ILog LOG = LogManager.GetLogger(typeof(iGUICode_gameSimulatorScene));

	/// <summary>
	/// Set by button8_Click and used by the handlers for buttons 9, 10 and 11.
	/// </summary>
	public Bot m_bot;
	/// <summary>
	/// Built by CreateProfile during Start and shared by the minigame and bot buttons.
	/// </summary>
	public UPUser sfUser;

	/// <summary>
	/// These scene element references are assigned outside this code and hidden from the inspector.
	/// </summary>
	[HideInInspector]
	public iGUILabel label1;
	[HideInInspector]
	public iGUIButton button11;
	[HideInInspector]
	public iGUIButton button10;
	[HideInInspector]
	public iGUIButton button9;
	[HideInInspector]
	public iGUIButton button8;
	[HideInInspector]
	public iGUIContainer container1;
	[HideInInspector]
	public iGUIButton button7;
	[HideInInspector]
	public iGUIImage image1;
	[HideInInspector]
	public iGUILabel label_test;
	[HideInInspector]
	public iGUIButton button6;
	[HideInInspector]
	public iGUILabel label2;
	[HideInInspector]
	public iGUIButton button5;
	[HideInInspector]
	public iGUIButton button4;
	[HideInInspector]
	public iGUIButton button3;
	[HideInInspector]
	public iGUIButton button2;
	[HideInInspector]
	public iGUIRoot root1;
	[HideInInspector]
	public iGUIButton button1;
	[HideInInspector]
	public iGUIPanel panel1;
}
