/*
 * An in-game testing panel that edits the signed-in user's profile directly. Start disables the
 * component unless this is a debug build or enabledInRelease is set. F1 or an on-screen toggle
 * shows the panel, and its buttons call private cheat methods that change the profile held by
 * UserProfileManager; many of them then call UpdateProfile to publish the change. OnGUI draws
 * either the cheats window or the load-profile window, never both. Both windows share windowRect
 * and m_scrollPos. The load window parses pasted JSON and sends it through UserSessionManager; on
 * success it logs out and loads the login scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Newtonsoft.Json.Linq;
using JsonCSharpClassGenerator;
using ZennoNix;
using ZennoNix.Catalog;
using ZennoNix.UserProfile;
using ZennoNix.UserProfile.JSONModel;
using ZennoNix.UserSession;
using IxleNor;
using IxleNor.Common;

/// <summary>
/// Debug display class to assist with testing.
/// </summary>
public class DebugCheats : MonoBehaviour
{
	/// <summary>
	/// Static, so every instance of the component writes to the same logger.
	/// </summary>
	private static log4net.ILog LOG = log4net.LogManager.GetLogger (typeof(DebugCheats));

	/// <summary>
	/// Read only in Start; later changes have no effect on whether the component stays enabled.
	/// </summary>
	public bool enabledInRelease = false;
	/// <summary>
	/// Written both by F1 in Update and by the toggle in OnGUI, so either one opens or closes the
	/// same window.
	/// </summary>
	private bool m_showDebugButtons;
	/// <summary>
	/// While true, OnGUI refreshes the iGUI root on every GUI event, not once per frame.
	/// </summary>
	private bool m_updateGUIRoot;
	private bool m_showMouseOverElement;

	/// <summary>
	/// Top-left corner, in screen pixels, of the 90x20 show/hide toggle.
	/// </summary>
	public Vector2 buttonPosition = new Vector2 (1, 38);
	/// <summary>
	/// Used as the area for both windows; Start clamps it to the screen.
	/// </summary>
	public Rect windowRect = new Rect (10, 10, 200, 600);
	/// <summary>
	/// While true, OnGUI draws only the load-profile window and returns early.
	/// </summary>
	private bool m_showLoadProfileWindow;
	private string m_profileText = String.Empty;
	/// <summary>
	/// Shared by both windows, so one window's scroll offset carries over into the other.
	/// </summary>
	private Vector2 m_scrollPos = Vector2.zero;

	/// <summary>
	/// Runs once before the first Update. The clamp after the disable check still runs even when
	/// the component is switched off.
	/// </summary>
	void Start()
	{
		// A disabled MonoBehaviour no longer gets Update or OnGUI calls, so the panel never
		// appears.
		if (!Debug.isDebugBuild && !enabledInRelease) {
			this.enabled = false;
		}

		// ensure window is within bounds of screen
		this.windowRect = MathHelper.IntersectRects( windowRect, new Rect(0, 0, Screen.width, Screen.height)).Value;
	}
	
	/// <summary>
	/// GetKeyDown is true only in the frame the key goes down, so holding F1 flips the flag once.
	/// </summary>
	void Update()
	{
		// toggle debug cheats display when F1 is pressed
		if (Input.GetKeyDown (KeyCode.F1)) {
			m_showDebugButtons = !m_showDebugButtons;
		}
	}

	/// <summary>
	/// Unity calls OnGUI several times per frame, at least once for layout and once for repaint. A
	/// GUILayout.Button returns true only during the click event, so each cheat runs once per
	/// click.
	/// </summary>
	void OnGUI()
	{
		// update gui root permanently
		if (m_updateGUIRoot)
		{
			GUIHelper.BeginWithColor( Color.green );
			GUI.Label( new Rect( Screen.width / 2, Screen.height / 2, 100, 20), "(iGUIRoot updates)");
			GUIHelper.EndWithColor();

			iGUI.iGUIRoot.instance.refresh();
		}

		// The check on mouseOverElement skips the label when no element is under the mouse.
		if (m_showMouseOverElement && iGUI.iGUIRoot.mouseOverElement)
		{
			GUI.Label( new Rect( Screen.width / 2, Screen.height / 2 + 20, 100, 20), iGUI.iGUIRoot.mouseOverElement.name);
		}

		// load profile window
		if (m_showLoadProfileWindow) {
			// The return skips the toggle and the cheats window. Both windows use windowRect, so
			// drawing them together would overlap.
			DrawLoadProfileWindow();
			return;
		}

		// debug cheats window
		m_showDebugButtons = GUI.Toggle( new Rect( buttonPosition.x, buttonPosition.y, 90, 20), m_showDebugButtons, m_showDebugButtons ? "Hide Cheats" : "Show Cheats", GUI.skin.button);
		// GUI.Toggle returned the updated state, which was stored back into m_showDebugButtons, so
		// a click here and F1 both change the same flag.
		if (m_showDebugButtons) 
		{
			// The box is drawn first as the panel background; BeginArea itself draws nothing.
			GUI.Box( windowRect, String.Empty);
			// BeginArea, BeginScrollView and BeginVertical must each be closed in reverse order
			// below, or GUILayout reports mismatched groups.
			GUILayout.BeginArea(windowRect);

			m_scrollPos = GUILayout.BeginScrollView( m_scrollPos);
			GUILayout.BeginVertical();

			if (GUILayout.Button ("Toggle GUIRoot Update"))
				m_updateGUIRoot = !m_updateGUIRoot;
			if (GUILayout.Button ("Toggle Show MouseOver"))
				m_showMouseOverElement = !m_showMouseOverElement;
				
			if (GUILayout.Button ("Reset profile")) 
				ResetProfile();

			if (GUILayout.Button ("Break all items")) 
				BreakAllItems ();

			if (GUILayout.Button ("Lose all coins and money")) 
				LoseAllCoinsAndMoney ();

			if (GUILayout.Button ("Get next level")) 
				GetNextLevel ();

			if (GUILayout.Button ("Get random fish")) 
				GetRandomFish ();

			if (GUILayout.Button ("Get random fish stock")) 
				GetRandomFishStock ();

			if (GUILayout.Button ("Get random loot")) 
				GetRandomLoot ();

			if (GUILayout.Button ("Get tournament invitation")) 
				GetTournamentInvitation ();

			// Each resource row is a label, then flexible space that pushes its buttons to the
			// right edge.
			GUILayout.BeginHorizontal();
			GUILayout.Label ("Stamina");
			GUILayout.FlexibleSpace();
			if (GUILayout.Button ("+1")) 
				ChangeStamina (1);
			if (GUILayout.Button ("-1")) 
				ChangeStamina (-1);
			if (GUILayout.Button ("in 5 sec")) 
				MakeStaminaTimerNearIncrease ();
			GUILayout.EndHorizontal();

			GUILayout.BeginHorizontal();
			GUILayout.Label ("Energy");
			GUILayout.FlexibleSpace();
			if (GUILayout.Button ("+1")) 
				ChangeEnergy (1);
			if (GUILayout.Button ("-1")) 
				ChangeEnergy (-1);
			if (GUILayout.Button ("in 5 sec")) 
				MakeEnergyTimerNearIncrease ();
			GUILayout.EndHorizontal();

			GUILayout.BeginHorizontal();
			GUILayout.Label ("Clients");
			GUILayout.FlexibleSpace();
			if (GUILayout.Button ("in 5 sec")) 
				MakeClientTimerNearIncrease ();
			GUILayout.EndHorizontal();

			GUILayout.BeginHorizontal();
			GUILayout.Label ("Buildings");
			if (GUILayout.Button ("in 5 sec")) 
				MakeAllBuildingsReadyIn5Sec ();
			GUILayout.EndHorizontal();

			GUILayout.BeginHorizontal();
			GUILayout.Label ("Lakes");
			if (GUILayout.Button ("breed all in 5 sec")) 
				MakeAllBreedingReadyIn5Sec ();
			GUILayout.EndHorizontal();

			GUILayout.BeginHorizontal();
			GUILayout.Label ("Friends (Dummies)");
			GUILayout.FlexibleSpace();
			if (GUILayout.Button ("+1")) 
				AddFriend ();
			if (GUILayout.Button ("-1")) 
				RemoveFriend ();
			GUILayout.EndHorizontal();

			if (GUILayout.Button ("Load profile")) 
				BeginLoadProfile ();
				
			GUILayout.EndVertical();
			GUILayout.EndScrollView();

			GUILayout.EndArea();
		}
	}

	#region Debug cheats

	/// <summary>
	/// Replaces the profile with a fresh UPUser that keeps only the old user id. The profile is
	/// then fetched again, because the local variable still points at the old object.
	/// </summary>
	private void ResetProfile()
	{
		UPUser user = UserProfileManager.GetInstance().GetProfile();

		UserProfileManager.GetInstance().SetProfile(new UPUser(user.UserId));
		UserProfileManager.GetInstance().GetProfile().Profile.Name = "Guest";
		UserProfileManager.GetInstance().UpdateProfile();
	}

	private void BreakAllItems()
	{
		// The loop runs between BeginUpdate and EndUpdate, so the two calls stay paired around all
		// the breaks.
		UserProfileManager.GetInstance().BeginUpdate();

		foreach (UPBaseItem item in UserProfileManager.GetInstance().GetProfile().Profile.Items.Objects) 
		{
			// Only items that implement IUPBrokenableItem and are not already broken are passed to
			// BreakItem; all other items are skipped.
			if (item is IUPBrokenableItem && !(item as IUPBrokenableItem).Broken)
			{
				UserProfileManager.GetInstance().Inventory.BreakItem(item);
				LOG.Debug("Have broke " + item);
			}
		}

		UserProfileManager.GetInstance().EndUpdate();
	}

	private void LoseAllCoinsAndMoney()
	{
		UPProfile profile = UserProfileManager.GetInstance().GetProfile().Profile;
		profile.Coins = 0;
		profile.Money = 0;

		UserProfileManager.GetInstance().UpdateProfile();
	}

	private void GetNextLevel()
	{
		UPProfile profile = UserProfileManager.GetInstance().GetProfile().Profile;
		// The level rises by exactly one. The level-up event is raised before the profile is
		// published.
		profile.Level ++;

		GameEventsManager.SharedInstance.OnLevelWasUp ();

		UserProfileManager.GetInstance().UpdateProfile();
	}

	private void GetRandomFish()
	{
		FishSpecies fishSpecies = CatalogManager.Shared.FishSpeciesManager.GetAllFishSpecies().RandomOrDefault ();
		UPFish fish = new UPFish( fishSpecies);
		fish.Weight = UnityEngine.Random.Range(fish.Species.XmlModel.WeightDistribution.MinWeight, fish.Species.XmlModel.WeightDistribution.MaxWeight);
		// Random.value lies in [0, 1], so about half of the fish get roe.
		fish.Roe = UnityEngine.Random.value < 0.5f;

		// Goes through AddFishToInventory instead of touching the profile collections directly.
		UserProfileManager.GetInstance().AddFishToInventory( fish);
		LOG.Debug("Have added fish: " + fish);
	}

	private void GetRandomFishStock()
	{
		UPProfile profile = UserProfileManager.GetInstance().GetProfile().Profile;
		FishSpecies fishSpecies = CatalogManager.Shared.FishSpeciesManager.GetAllFishSpecies().RandomOrDefault ();
		UPLargeStockOfFishes fishStock = new UPLargeStockOfFishes (fishSpecies);
		// The int overload of Random.Range excludes its maximum, so the count is between 1 and 19.
		fishStock.Count = UnityEngine.Random.Range(1, 20);
		profile.LargeStockOfFishes.AddObject( fishStock);

		UserProfileManager.GetInstance().UpdateProfile();
		LOG.Debug("Have added fish stock: " + fishStock);
	}

	private void GetRandomLoot()
	{
		UPProfile profile = UserProfileManager.GetInstance().GetProfile().Profile;
		Loot loot = CatalogManager.Shared.LootsManager.GetAllLoots().RandomOrDefault ();
		UPLoot uploot = new UPLoot (loot);
		uploot.Count = 1;

		// Loot is matched by LootItem. If a match exists, only its Amount grows, so the same loot
		// never gets two entries; an existing 3 becomes 4.
		UPLoot existingItem = profile.Loots.Objects.FirstOrDefault (x => x.LootItem == uploot.LootItem);

		if (existingItem == null) {
			profile.Loots.AddObject (uploot);
		} else {
			(existingItem as IUPCountableItem).Amount += uploot.Count;
		}

		UserProfileManager.GetInstance().UpdateProfile();
		LOG.Debug("Have added loot: " + uploot);
	}

	private void GetTournamentInvitation()
	{
		UPProfile profile = UserProfileManager.GetInstance().GetProfile().Profile;
		TournamentInvitation invite = CatalogManager.Shared.InventoryManager.GetAllTournamentInvitations().RandomOrDefault();
		UPTournamentInvitation upinvite = new UPTournamentInvitation( invite);

		 // Invitations are matched by BaseItemType. A new one goes into profile.Items, while an
		 // existing one gains the Amount set by the UPTournamentInvitation constructor.
		 var existingItem =  profile.TournamentInvitationItems.FirstOrDefault(x => x.BaseItemType == upinvite.BaseItemType);

		if (existingItem == null) {
			profile.Items.AddObject (upinvite);
		} else {
			(existingItem as IUPCountableItem).Amount += upinvite.Amount;
		}

		UserProfileManager.GetInstance().UpdateProfile();

		LOG.Debug("Have added invite: " + upinvite);
	}

	private void ChangeStamina(int amount)
	{
		UserProfileManager.GetInstance().Resource.ChangeStamina( amount);
		LOG.Debug("Have changed stamina: " + UserProfileManager.GetInstance().Resource.GetCurrentStamina());
	}

	private void MakeStaminaTimerNearIncrease()
	{
		UPProfile profile = UserProfileManager.GetInstance().GetProfile().Profile;
		// LastTime moves back by the remaining seconds minus five. With 120 seconds left it moves
		// back 115 seconds, so if the timer counts from LastTime, the next point comes in 5
		// seconds.
		profile.Stamina.LastTime = profile.Stamina.LastTime.AddSeconds(-UserProfileManager.GetInstance().Resource.GetSecondsTillStaminaIncrease() + 5);
		UserProfileManager.GetInstance().UpdateProfile();
		LOG.Debug("Have modified stamina timer");
	}


	private void ChangeEnergy(int amount)
	{
		UserProfileManager.GetInstance().Resource.ChangeEnergy(amount);
		LOG.Debug("Have changed energy: " + UserProfileManager.GetInstance().Resource.GetCurrentEnergy());
	}

	private void MakeEnergyTimerNearIncrease()
	{
		UPProfile profile = UserProfileManager.GetInstance().GetProfile().Profile;
		// Same shift as the stamina timer: remaining seconds minus five, so if the timer counts
		// from LastTime, energy rises about 5 seconds later.
		profile.Energy.LastTime = profile.Energy.LastTime.AddSeconds(-UserProfileManager.GetInstance().Resource.GetSecondsTillEnergyIncrease() + 5);
		UserProfileManager.GetInstance().UpdateProfile();
		LOG.Debug("Have modified energy timer");
	}

	private void MakeClientTimerNearIncrease()
	{
		UPProfile profile = UserProfileManager.GetInstance().GetProfile().Profile;
		// The period is a catalog string read with TimeSpan.Parse, which throws FormatException if
		// the string is malformed. With "00:10:00", LastClient becomes now minus 10 minutes plus 5
		// seconds.
		TimeSpan period = TimeSpan.Parse (CatalogManager.Shared.ConstantsManager.GetStringConstant("const.clients_update_period"));
		profile.LastClient = MainTimer.Now.Add(-period).AddSeconds(5);
		UserProfileManager.GetInstance().UpdateProfile();
		LOG.Debug("Have modified clients timer");
	}

	private void MakeAllBuildingsReadyIn5Sec()
	{
		UPProfile profile = UserProfileManager.GetInstance().GetProfile().Profile;
		// Buildings are collected from the field and from every lake, so all maps are covered.
		List<UPBaseMap> maps = new List<UPBaseMap> ();
		maps.Add (profile.Field);
		maps.AddRange (profile.Lakes.Objects);
		UPBuilding[] buildings = maps.SelectMany (upBaseMap => upBaseMap.Buildings.Objects).ToArray ();

		foreach (UPBuilding building in buildings) {
			// Only buildings that have the property are changed. The period comes from the
			// matching ability on the building type and is treated as minutes: with 30, LastTime
			// becomes now minus 30 minutes plus 5 seconds.
			if (building.BaitGenerationProperty != null) {
				BaitGeneration baitgen = building.Type.Abilities.FirstOrDefault (x => x is BaitGeneration) as BaitGeneration;
				building.BaitGenerationProperty.LastTime = MainTimer.Now.AddMinutes(-baitgen.CollectionPeriod).AddSeconds (5);
			}

			if (building.CoinsIncomeProperty != null) {
				CoinsIncome coidIncome = building.Type.Abilities.FirstOrDefault (x => x is CoinsIncome) as CoinsIncome;
				building.CoinsIncomeProperty.LastTime = MainTimer.Now.AddMinutes(-coidIncome.CollectionPeriod).AddSeconds (5);
			}
		}
	}

	private void MakeAllBreedingReadyIn5Sec()
	{
		UPProfile profile = UserProfileManager.GetInstance().GetProfile().Profile;
		UPFishPopulation[] populations = profile.Lakes.Objects.SelectMany(lake => lake.FishPopulation.Objects).ToArray();

		foreach (UPFishPopulation population in populations) 
		{
			// Only the Breeding and Removing states are handled; populations in any other state
			// keep their GrowthTime.
			switch (population.State) 
			{
				case UPFishPopulation.FP_STATE.Breeding:
				{
					TimeSpan? breedTime = UserProfileManager.GetInstance().Lakes.GetTimeToBreed( population);
					// GrowthTime is set so that the time still needed to breed runs out 5 seconds
					// from now.
					population.GrowthTime = MainTimer.Now.Add( -breedTime.Value).AddSeconds( 5);
					break;
				}
				case UPFishPopulation.FP_STATE.Removing:
				{
					TimeSpan? removeTime = UserProfileManager.GetInstance().Lakes.GetTimeToRemove( population);
					population.GrowthTime = MainTimer.Now.Add( -removeTime.Value).AddSeconds( 5);
					break;
				}
			}
		}
	}

	private void BeginLoadProfile()
	{
		m_showLoadProfileWindow = true;
		// The text is cleared every time the window opens, so earlier input never reappears.
		m_profileText = string.Empty;
	}

	private void DrawLoadProfileWindow()
	{
		GUILayout.BeginArea(windowRect);
		GUILayout.BeginVertical();

		GUILayout.BeginHorizontal();
		// Load leaves the window open. Only Cancel closes it, or the scene change after a
		// successful update and logout.
		if (GUILayout.Button ("Load"))
			PerformLoadProfile (m_profileText);

		if (GUILayout.Button ("Cancel")) {
			m_profileText = String.Empty;
			m_showLoadProfileWindow = false;
		}

		GUILayout.EndHorizontal();

		m_scrollPos = GUILayout.BeginScrollView( m_scrollPos);
		// TextArea returns the edited text on each event, so the assignment keeps what the user
		// types.
		m_profileText = GUILayout.TextArea(m_profileText);
		GUILayout.EndScrollView();

		GUILayout.EndVertical();
		GUILayout.EndArea();
	}

	private void PerformLoadProfile(string profile)
	{
		JObject jsonObject = null;
		JObject jsonAccount = null;
		try {

			// A parse failure, or an "account" value that cannot be read, is logged and nothing is
			// sent.
			jsonObject = JObject.Parse( profile);
			jsonAccount = (JObject)JsonClassHelper.ReadObject (JsonClassHelper.GetJToken<JObject>( jsonObject, "account"));
		}
		catch (Exception ex) 
		{
			LOG.Error("Failed to load profile: " + ex.Message);
			return;
		}

		// if user account found in j object, load using this profile
		UPUser userProfile = null;
		// If an "account" object is present, the whole user is deserialized from it.
		if (jsonAccount != null) {
			LOG.Warn( "Account specified. Updating profile for current user.");
			userProfile = UPUser.DeserializeFromObject( jsonAccount);
		}
		else 
		{
			LOG.Warn( "Only profile specified. Updating profile for current user");
			// login using current account id
			UPProfile profileContainer = null;
			// Otherwise only a "profile" object is read. It is wrapped in a new UPUser with the
			// current user id, so the pasted data replaces the current account's profile.
			JToken profileJToken = JsonClassHelper.GetJToken<JObject>( jsonObject, "profile");
			if (profileJToken != null)
			{
				var profileModel = JsonClassHelper.ReadStronglyTypedObject<JMProfile>( profileJToken);
				profileContainer = new UPProfile (profileModel);
				LOG.Debug( profileModel);
				LOG.Debug( profileContainer);
			}

			if (profileContainer != null) {
				userProfile = new UPUser (UserProfileManager.GetInstance().GetProfile().UserId);
				userProfile.UpdateProfile( profileContainer);
			}
		}

		// userProfile is still null here when neither key gave usable data.
		if (userProfile != null) {
			LOG.Debug( userProfile.Serialize2JSON());
			// On success the callback chain is OnUpdateSuccess, then Logout, then OnLogout, which
			// loads the login scene.
			UserSessionManager.GetInstance().UpdateProfile( userProfile, null, OnUpdateSuccess, null);
		} else {
			LOG.Error( "invalid profile");
		}
	}

	private void OnUpdateSuccess(UpdateProfileResult result)
	{
		UserSessionManager.GetInstance().Logout (OnLogout);
	}

	private void OnLogout()
	{
		SceneLoader.LoadLoginLevel ();
	}

	private void AddFriend()
	{
		UPUser currentUser = UserProfileManager.GetInstance().GetProfile();
		LOG.Debug("Adding friend...");

		// get random user profiles
		UserSessionManager.GetInstance().GetRandomUserProfiles(1, 0, 100, currentUser, 
			result =>
			{
				UPUser dummyUser;
				// If the request returns no profiles, an empty UPUser takes their place so that a
				// friend is still added.
				if (result.Profiles.Length == 0)
				{
					LOG.Debug("No friend profiles found. Creating empty");
					dummyUser = new UPUser(string.Empty);
				}
				else
				{
					dummyUser = result.Profiles[0];
				}

				// Random.Range(0, 10000) gives 0 to 9999, for example "Dummy_4821". That name also
				// becomes the UserId, and it is what RemoveFriend searches for.
				string name = "Dummy_" + UnityEngine.Random.Range(0, 10000);
				dummyUser.UserId = name;
				dummyUser.Profile.Name = name;

				UPFriend dummyFriend = new UPFriend(dummyUser);
				// The friend is added only to the local profile. The event and
				// DebugUpdateFriendsList refresh what is shown.
				currentUser.Profile.Friends.AddObject(dummyFriend);
				GameEventsManager.SharedInstance.OnUserProfileWasUpdated(currentUser.Profile);
				ManagementLogicDirector.GetInstance().DebugUpdateFriendsList();
				LOG.Debug("Friend added");
			},
			error =>
			{
				LOG.Error("Error adding dummy friend: " + error.Code + "/" + error.ErrorDescription);
			});
	}

	private void RemoveFriend()
	{
		// removing any friend with Dummy in its name
		UPUser currentUser = UserProfileManager.GetInstance().GetProfile();
		// Takes the first friend whose Name contains "Dummy", with a case-sensitive match, whether
		// or not AddFriend created it.
		UPFriend dummyFriend = currentUser.Profile.Friends.Objects.FirstOrDefault(f => f.Name.Contains("Dummy"));
		if (dummyFriend != null)
		{
			currentUser.Profile.Friends.RemoveObject(dummyFriend);
			GameEventsManager.SharedInstance.OnUserProfileWasUpdated(currentUser.Profile);
			ManagementLogicDirector.GetInstance().DebugUpdateFriendsList();
			LOG.Debug("Friend removed");
		}
		else
		{
			LOG.Warn("Do not have dummy friends. Can not remove any.");
		}
	}
	#endregion

	/// <summary>
	/// Tool to trace gui element tree
	/// </summary>
	private string TraceElement(iGUI.iGUIElement element, string prefix)
	{
		// Builds one line per element and recurses into each child transform, adding one tab of
		// indent per level of depth.
		string res = string.Format("\n{0}{1} : {2} {3} {4} {5}", prefix, element.name, element.GetType(), element.enabled, element.transform.position, element.getAbsoluteRect()
);
		string newprefix = prefix + "\t";
		for (int i = 0; i < element.transform.childCount; i++) {
			iGUI.iGUIElement child = element.transform.GetChild(i).GetComponent<iGUI.iGUIElement>();
			res += TraceElement (child, newprefix);
		}
		return res;
	}
}
