/*
 * Keeps the current user's profile as a Unity singleton and shares that one profile object with
 * nine sub-managers. SetProfile must run before the per-frame logic does anything, because Update
 * returns early until a profile is set. Gameplay methods change the profile in place and then call
 * UpdateProfile. UpdateProfile raises a profile-updated game event and sends the profile through
 * UserSessionManager, whose result is passed on to the ProfileUpdateSucceded and
 * ProfileUpdateFailed events. BeginUpdate and EndUpdate can be nested so that several changes go
 * out as one send. Each frame, Update drives the timed effects: mosquito stamina drain, chum
 * expiry and game-day detection.
 */
using System;
using System.Linq;

using UnityEngine;

using Minigame;

using ZennoNix;
using ZennoNix.Catalog;
using ZennoNix.UserProfile;
using ZennoNix.UserSession;

public class UserProfileManager : GameObjectGameSingleton<UserProfileManager>
{
	private static log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(UserProfileManager));

	/// <summary>
	/// Raised from the session callbacks after each send; Reset drops every subscriber, so
	/// listeners added before SetProfile are lost.
	/// </summary>
	public event Action<UpdateProfileError> ProfileUpdateFailed;
	public event Action<UpdateProfileResult> ProfileUpdateSucceded;

	/// <summary>
	/// Managing lakes and fish for users lakes
	/// </summary>
	public UserProfileLakesManager Lakes { get; private set; }

	public UserProfileBuildingsManager Buildings { get; private set; }

	/// <summary>
	/// Managing Reels, Rods, Fish finder, Baits, Lures, Fish Food e.t.c
	/// </summary>
	public UserProfileInventoryManager Inventory { get; private set; }

	/// <summary>
	/// Managing resources Money, Crystals, Experience, Stamina
	/// </summary>
	public UserProfileResourcesManager Resource { get; private set; }

	public UserProfileQuestsManager Quests { get; private set; }

	public UserProfileTournamentManager Tournaments { get; private set; }

	public UserProfileSponsorsManager Sponsors { get; private set; }

	public UserProfileClientsManager Clients { get; private set; }

	public UserProfileFriendsManager Friends { get; private set; }

	/// <summary>
	/// True from SetProfile until the next Reset; while false, Update skips all timed checks.
	/// </summary>
	private bool m_isProfileActual;
	private UPUser m_profile;
	/// <summary>
	/// The location the user is fishing in, or null outside one; every location check treats null
	/// as "no location effects".
	/// </summary>
	private FishingLocation m_location;

	/// <summary>
	/// Resource and Buildings get their own Reset, while the other sub-managers only lose their
	/// Profile reference. m_profile itself is left as it was, so GetProfile still returns the old
	/// object.
	/// </summary>
	public void Reset()
	{
		LOG.Debug("Reset profile");
		m_isProfileActual = false;
		this.ProfileUpdateSucceded = null;
		this.ProfileUpdateFailed = null;
		this.Resource.Reset();
		this.Buildings.Reset();
		Lakes.Profile = null;
		Inventory.Profile = null;
		Quests.Profile = null;
		Tournaments.Profile = null;
		Sponsors.Profile = null;
		Clients.Profile = null;
		Friends.Profile = null;
	}

	/// <summary>
	/// Reset runs first, so event subscribers from the previous profile are cleared before the new
	/// one is attached. profileToManage must be non-null, because its Profile is read right away.
	/// </summary>
	public void SetProfile(UPUser profileToManage)
	{
		LOG.Debug("SetProfile, profile not null: " + (profileToManage != null));
		this.Reset();
		this.m_profile = profileToManage;
		this.m_isProfileActual = true;
		this.Resource.Init(this.m_profile.Profile);
		this.Buildings.Init(this.m_profile.Profile);
		this.Lakes.Profile = this.m_profile.Profile;
		this.Inventory.Profile = this.m_profile.Profile;
		this.Quests.Profile = this.m_profile.Profile;
		this.Tournaments.Profile = this.m_profile.Profile;
		this.Sponsors.Profile = this.m_profile.Profile;
		this.Clients.Profile = this.m_profile.Profile;
		this.Friends.Profile = this.m_profile.Profile;
	}

	public UPUser GetProfile()
	{
		return m_profile;
	}

	/// <summary>
	/// Builds each sub-manager once with a back-reference to this manager. The catalog must already
	/// be loaded, and "const.game_day_start" must parse as a TimeSpan, or TimeSpan.Parse throws and
	/// the day start stays unset.
	/// </summary>
	protected override void InitSingletonInstance()
	{
		this.Lakes = new UserProfileLakesManager(this);
		this.Buildings = new UserProfileBuildingsManager(this);
		this.Inventory = new UserProfileInventoryManager(this);
		this.Resource = new UserProfileResourcesManager(this);
		this.Quests = new UserProfileQuestsManager(this);
		this.Tournaments = new UserProfileTournamentManager(this);
		this.Sponsors = new UserProfileSponsorsManager(this);
		this.Clients = new UserProfileClientsManager(this);
		this.Friends = new UserProfileFriendsManager(this);

		this.m_dayStartSpan = TimeSpan.Parse(ZennoNix.Catalog.CatalogManager.Shared.ConstantsManager.GetStringConstant("const.game_day_start"));
	}

	public bool IsInitialized()
	{
		return this.m_isProfileActual;
	}

	/// <summary>
	/// Nesting depth of open update sections; while it is above zero, UpdateProfile does nothing.
	/// </summary>
	private int m_updateSectionCounter = 0;

	public void BeginUpdate()
	{
		++m_updateSectionCounter;
		LOG.DebugFormat("Begin updating profile group: {0}", m_updateSectionCounter);
	}

	/// <summary>
	/// Only the outermost EndUpdate sends. For example, Begin (1), Begin (2), End (1, no send), End
	/// (0, send).
	/// </summary>
	public void EndUpdate()
	{
		LOG.DebugFormat("End updating profile group: {0}", m_updateSectionCounter);
		--m_updateSectionCounter;
		IxleNor.Debug.Assert(m_updateSectionCounter >= 0, "UserProfileManager BeginUpdate/EndUpdate are not balanced");
		if(m_updateSectionCounter == 0)
		{
			UpdateProfile();
		}
	}

	/// <summary>
	/// The counter is raised while the game event runs, so any UpdateProfile call from a handler is
	/// ignored; the single send happens afterwards. When called inside a Begin/End section, this
	/// does nothing, and the changes go out at the closing EndUpdate.
	/// </summary>
	public void UpdateProfile()
	{
		if(m_updateSectionCounter == 0)
		{
			LOG.Debug("Updating profile");
			++m_updateSectionCounter;
			ZennoNix.GameEventsManager.SharedInstance.OnUserProfileWasUpdated(m_profile.Profile);
			--m_updateSectionCounter;
			UserSessionManager.GetInstance().UpdateProfile(m_profile, null, HandleUpdateProfileSucceded, HandleUpdateProfileFailed);
		}
	}

	/// <summary>
	/// Same as the parameterless overload, but the event to close is passed to the session manager
	/// together with the profile.
	/// </summary>
	public void UpdateProfile(UPEvent eventToClose)
	{
		if(m_updateSectionCounter == 0)
		{
			LOG.Debug("Updating profile and close event:" + eventToClose);
			++m_updateSectionCounter;
			ZennoNix.GameEventsManager.SharedInstance.OnUserProfileWasUpdated(m_profile.Profile);
			--m_updateSectionCounter;
			UserSessionManager.GetInstance().UpdateProfile(m_profile, eventToClose, HandleUpdateProfileSucceded, HandleUpdateProfileFailed);
		}
	}

	private void HandleUpdateProfileSucceded(UpdateProfileResult result)
	{
		if(this.ProfileUpdateSucceded != null)
		{
			this.ProfileUpdateSucceded.Invoke(result);
		}
	}

	private void HandleUpdateProfileFailed(UpdateProfileError error)
	{
		if(this.ProfileUpdateFailed != null)
		{
			this.ProfileUpdateFailed.Invoke(error);
		}
	}
	
	private void Start()
	{
	}

	/// <summary>
	/// The order is mosquitos, chum, new day, then the resource and lake managers. Each check may
	/// call UpdateProfile itself, so one frame can trigger several sends.
	/// </summary>
	private void Update()
	{
		if(!IsInitialized())
		{
			return;
		}

		CheckDecreaseMosquitosStamina();

		CheckRemoveChumWorking();

		CheckNewGameDayBecame();

		Resource.Update();

		this.Lakes.Update();
	}


	public string GetUserID()
	{
		return m_profile.UserId;
	}

	#region Support Management

	/// <summary>
	/// Returns false only in a cold location when the user owns no support item for the cold
	/// feature; with no location it returns true.
	/// </summary>
	public bool CanIncreaseStaminaInLocation()
	{
		if(m_location != null)
		{
			FishingLocationWrapper location = new FishingLocationWrapper(m_location);

			if(location.IsCold && GetSupportValueForFeature(location.ColdIdentifier) == 0f)
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// The base period of 300 is divided by the best cold-support efficiency. For example, 0.5
	/// gives 600 and 1.5 gives 200. -1 marks a cold location with no support, which matches
	/// CanIncreaseStaminaInLocation returning false.
	/// </summary>
	public int GetStaminaIncreasePeriodInLocation()
	{
		if(m_location != null)
		{
			FishingLocationWrapper location = new FishingLocationWrapper(m_location);

			if(location.IsCold)
			{
				float supportValue = GetSupportValueForFeature(location.ColdIdentifier);
				if(supportValue > 0f)
				{
					return (int)(300f / supportValue);
				}
				else
				{
					return -1;
				}
			}
		}

		return 300;
	}

	/// <summary>
	/// Returns the first catalog feature whose Supports list contains the item, or null when none
	/// does.
	/// </summary>
	public FishingLocationFeature GetSupportItemFeature(Support item)
	{
		return CatalogManager.Shared.FishingLocationFeaturesManager
			.GetFishingLocationFeatures().Where(feature => feature.Supports.Contains(item)).FirstOrDefault();
	}


	/// <summary>
	/// Returns the highest Efficienty among the feature's support types that the user owns, matched
	/// by ID. The result is 0 when none are owned, which callers read as "no protection".
	/// </summary>
	private float GetSupportValueForFeature(string featureID)
	{
		float value = 0f;

		FishingLocationFeature feature = CatalogManager.Shared.FishingLocationFeaturesManager.GetFishingLocationFeature(featureID);
		UPBaseItem[] upSupports = m_profile.Profile.SupportItems;
		Support[] supports = feature.Supports;

		foreach(Support itemWhatRemoves in supports)
		{
			// Each owned item is cast to UPSupport, so SupportItems must hold only UPSupport
			// entries.
			UPSupport profileSupport = (UPSupport)Array.Find(upSupports, item => ((UPSupport)item).BaseItemType.ID.Equals(itemWhatRemoves.ID));
			if(profileSupport != null)
			{
				float curValue = ((Support)profileSupport.BaseItemType).XmlModel.Efficienty;
				if(curValue > value)
				{
					value = curValue;
				}
			}
		}

		return value;
	}

	/// <summary>
	/// The result starts at 1 and goes up by (int)(1 - minus) only on hot locations. Because of
	/// truncation, minus 0 gives 2, while minus 0.3 gives (int)0.7 = 0, so any positive efficiency
	/// removes the extra cost.
	/// </summary>
	public int GetStaminaDecreaseValueForCast(bool hot)
	{
		int result = 1;

		if(hot)
		{
			float minus = GetSupportValueForFeature(FishingLocationWrapper.HotIdentifier);
			result += (int)(1 * (1f - minus));
		}

		return result;
	}

	#endregion

	private bool LocationHasMosquitos()
	{
		if(m_location == null)
		{
			return false;
		}

		FishingLocationWrapper location = new FishingLocationWrapper(m_location);
		return location.IsMosquitos;
	}

	/// <summary>
	/// Starts at DateTime.MinValue, so if the drain conditions hold on the very first check, one
	/// unit is taken at once.
	/// </summary>
	private DateTime m_nextStaminaDecreaseForMosquitos;

	/// <summary>
	/// Drains one stamina per period while the location has mosquitos, stamina is above 0 and
	/// support is below 1. The 60-second period is stretched by 1/(1 - support): support 0.5 gives
	/// 120 s and 0.75 gives 240 s. Support of 1 or more stops the drain.
	/// </summary>
	private void CheckDecreaseMosquitosStamina()
	{
		float supportValue = 0f;
		if(m_location != null)
		{
			FishingLocationWrapper locationWr = new FishingLocationWrapper(m_location);
			supportValue = GetSupportValueForFeature(locationWr.MosquitosIdentifier);
		}

		if(LocationHasMosquitos() && m_profile.Profile.Stamina.Current > 0 && supportValue < 1f)
		{
			if(MainTimer.Now.CompareTo(m_nextStaminaDecreaseForMosquitos) > 0)
			{
				m_profile.Profile.Stamina.Current -= 1;
				int decreasePeriod = 60;
				if(supportValue > 0)
				{
					decreasePeriod = (int)(decreasePeriod / (1f - supportValue));
				}
				m_nextStaminaDecreaseForMosquitos = MainTimer.Now.AddSeconds(decreasePeriod);
				UpdateProfile();
			}
		}
		else
		{
			// The deadline is pushed forward each frame while no drain applies, so draining starts
			// a full 60 s after the conditions begin to hold.
			m_nextStaminaDecreaseForMosquitos = MainTimer.Now.AddSeconds(60);
		}
	}

	/// <summary>
	/// Removes every working chum at the current location whose duration has passed, then sends
	/// once for all removals together.
	/// </summary>
	private void CheckRemoveChumWorking()
	{
		if(m_location == null)
		{
			return;
		}

		UPWorkingFishFood[] workingFishFood = null;
		UPFishingLocation fLocation = m_profile.Profile.FishingLocations.GetObjectByIdentifier(m_location.XmlModel.id);
		if(fLocation == null)
		{
			return;
		}
		workingFishFood = fLocation.WorkingFishFood.Objects;

		bool tryUpdateProfile = false;

		foreach(UPWorkingFishFood workingFish in workingFishFood)
		{
			// DurationTime is in minutes. For example, a chum activated at 10:00 with duration 30
			// is removed on the first frame after 10:30.
			DateTime finishTime = workingFish.ActivationTime.AddMinutes(workingFish.FishFood.XmlModel.DurationTime);
			if(MainTimer.Now.CompareTo(finishTime) > 0)
			{
				fLocation.WorkingFishFood.RemoveObjectByIdentifier(workingFish.FishFood.ID);
				tryUpdateProfile = true;
			}
		}

		if(tryUpdateProfile)
		{
			UpdateProfile();
		}
	}

	/// <summary>
	/// CanAddFishToInventory returns true as written, so the fish is added and the profile is sent.
	/// </summary>
	public bool AddFishToInventory(UPFish newFish)
	{
		if(!CanAddFishToInventory(newFish))
		{
			return false;
		}
		else
		{
			m_profile.Profile.Fishes.AddObject(newFish);
			UpdateProfile();
			return true;
		}
	}

	public bool CanAddFishToInventory(UPFish newFish)
	{
		return true;
	}



	/// <summary>
	/// Returns null when no building unlocks loot collections. Otherwise it returns the collection
	/// completed by this loot, or null. New loot is stored with Count set to 1, whatever count it
	/// arrived with. The Begin/End pair turns the UpdateProfile inside the collection check into
	/// the single send at EndUpdate.
	/// </summary>
	public LootsCollection AddLootToInventory(UPLoot loot)
	{
		if(!CanAddLootToInventory())
		{
			return null;
		}

		UPLoot existingLootInProfile = m_profile.Profile.Loots.GetObjectByIdentifier(loot.LootItem.XmlModel.id);
		this.BeginUpdate();
		if(existingLootInProfile == null)
		{
			loot.Count = 1;
			m_profile.Profile.Loots.AddObject(loot);
		}
		else
		{
			existingLootInProfile.Count++;
		}
		LootsCollection collection = CheckLootCollectionsCompleted();
		this.EndUpdate();
		return collection;
	}

	/// <summary>
	/// Completes at most one collection per call, the first in catalog order. It takes one of each
	/// loot in that collection and grants its reward.
	/// </summary>
	public LootsCollection CheckLootCollectionsCompleted()
	{
		LootsCollection[] collections = CatalogManager.Shared.LootsCollectionsManager.GetAllLootsCollections();

		foreach(LootsCollection col in collections)
		{
			Loot[] colLoots = col.Loots;

			if(ProfileContainsAllLoots(colLoots))
			{
				DecreaseCountOfLootsInProfile(colLoots);
				Inventory.ReceiveReward(col.Reward);
				ZennoNix.GameEventsManager.SharedInstance.OnLootsCollectionWasCompleted(col);
				UpdateProfile();
				return col;
			}
		}

		return null;
	}

	/// <summary>
	/// Every loot needs a count of at least 1; an empty list counts as complete.
	/// </summary>
	private bool ProfileContainsAllLoots(Loot[] loots)
	{
		foreach(Loot loot in loots)
		{
			if(!m_profile.Profile.Loots.IsObjectExists(loot.XmlModel.id))
			{
				return false;
			}
			else
			{
				UPLoot profileLoot = m_profile.Profile.Loots.GetObjectByIdentifier(loot.XmlModel.id);
				if(profileLoot.Count <= 0)
				{
					return false;
				}
			}
		}

		return true;
	}

	/// <summary>
	/// Assumes ProfileContainsAllLoots has just confirmed that each entry exists with a count of at
	/// least 1.
	/// </summary>
	private void DecreaseCountOfLootsInProfile(Loot[] loots)
	{
		foreach(Loot loot in loots)
		{
			UPLoot profileLoot = m_profile.Profile.Loots.GetObjectByIdentifier(loot.XmlModel.id);
			profileLoot.Count--;
		}
	}

	/// <summary>
	/// True as soon as any built building has a LootCollectionUnlock ability.
	/// </summary>
	public bool CanAddLootToInventory()
	{
		foreach(UPBuilding upBuilding in m_profile.Profile.Field.Buildings.Objects)
		{
			Building building = upBuilding.Type;
			object findUnlocAbility = Array.Find(building.Abilities, ability => ability is LootCollectionUnlock);

			if(findUnlocAbility != null)
			{
				return true;
			}
		}

		return false;
	}

	#region Casting items manage

	/// <summary>
	/// Equipped baits take priority over the lure, and one unit is used. An item at zero is removed
	/// from the inventory and unequipped. If nothing is left equipped, the first lure is equipped,
	/// or else the first bait. Each path ends with one UpdateProfile.
	/// </summary>
	public void LoseCurrentBaitOrLureAndCheckSwitchNext()
	{
		UPEquippedItems equipped = m_profile.Profile.EquippedItems;

		if(equipped.Baits != null)
		{
			if(equipped.Baits.Amount > 0)
			{
				equipped.Baits.Amount--;
			}
			if(equipped.Baits.Amount <= 0)
			{
				m_profile.Profile.Items.RemoveObject(equipped.Baits);
				equipped.Baits = null;
			}
		}
		else
		if(equipped.Lure != null)
		{
			if(equipped.Lure.Amount > 0)
			{
				equipped.Lure.Amount--;
			}
			if(equipped.Lure.Amount <= 0)
			{
				m_profile.Profile.Items.RemoveObject(equipped.Lure);
				equipped.Lure = null;
			}
		}
		else
		{
			IxleNor.Debug.Assert(false, "No lures or baits at profile");
		}

		// Each foreach returns on its first element, so it just picks the first item of the list
		// if there is one.
		if(equipped.Lure == null && equipped.Baits == null)
		{
			//try to find at baits and lures collection
			UPBaseItem[] lures = m_profile.Profile.LureItems;

			foreach(UPBaseItem lure in lures)
			{
				equipped.Lure = (UPLure)lure;
				UpdateProfile();
				return;
			}

			UPBaseItem[] baits = m_profile.Profile.BaitsItems;

			foreach(UPBaseItem bait in baits)
			{
				equipped.Baits = (UPBaits)bait;
				UpdateProfile();
				return;
			}
		}

		UpdateProfile();
	}

	/// <summary>
	/// The broken reel stays in the inventory flagged Broken, so the search skips it. If no intact
	/// reel remains, Reel stays null and CanCastWithCurrentInventory returns false.
	/// </summary>
	public void BreakCurrentReelAndSwitchToNext()
	{
		IxleNor.Debug.Assert(m_profile.Profile.EquippedItems.Reel != null);

		m_profile.Profile.EquippedItems.Reel.Broken = true;
		m_profile.Profile.EquippedItems.Reel = null;

		//set avaiable reel
		UPBaseItem[] reels = m_profile.Profile.ReelAndLineItems;
		foreach(UPBaseItem reelItem in reels)
		{
			if(!((UPReelAndLine)reelItem).Broken)
			{
				m_profile.Profile.EquippedItems.Reel = (UPReelAndLine)reelItem;
				break;
			}
		}

		UpdateProfile();
	}

	/// <summary>
	/// Works the same way as the reel: the broken rod is kept and flagged, and the first intact
	/// rod, if any, is equipped.
	/// </summary>
	public void BreakCurrentRodAndSwitchToNext()
	{
		IxleNor.Debug.Assert(m_profile.Profile.EquippedItems.Rod != null);

		m_profile.Profile.EquippedItems.Rod.Broken = true;
		m_profile.Profile.EquippedItems.Rod = null;

		//set avaiable rod
		UPBaseItem[] items = m_profile.Profile.RodItems;
		foreach(UPBaseItem rodItem in items)
		{
			if(!((UPRod)rodItem).Broken)
			{
				m_profile.Profile.EquippedItems.Rod = (UPRod)rodItem;
				break;
			}
		}

		UpdateProfile();
	}

	/// <summary>
	/// Unlike a broken rod or reel, the fish finder is removed from the inventory entirely. The
	/// first remaining fish finder, if any, is equipped.
	/// </summary>
	public void ThrowOutCurrentFishFinder()
	{
		IxleNor.Debug.Assert(m_profile.Profile.EquippedItems.FishFinder != null);

		m_profile.Profile.Items.RemoveObject(m_profile.Profile.EquippedItems.FishFinder);
		m_profile.Profile.EquippedItems.FishFinder = null;

		//set avaiable fish finder
		UPBaseItem[] items = m_profile.Profile.FishFinderItems;
		foreach(UPBaseItem fishFinder in items)
		{
			m_profile.Profile.EquippedItems.FishFinder = (UPFishFinder)fishFinder;
			break;
		}

		UpdateProfile();
	}

	/// <summary>
	/// Casting needs a rod, a reel, and either bait or a lure.
	/// </summary>
	public bool CanCastWithCurrentInventory()
	{
		if(m_profile.Profile.EquippedItems.Rod == null)
		{
			return false;
		}

		if(m_profile.Profile.EquippedItems.Reel == null)
		{
			return false;
		}

		if(m_profile.Profile.EquippedItems.Baits == null && m_profile.Profile.EquippedItems.Lure == null)
		{
			return false;
		}

		return true;
	}

	#endregion

	#region Chum

	/// <summary>
	/// Takes one unit from the inventory and records the chum as working in the current location,
	/// creating that location's profile record if needed. Using a type that is already working
	/// resets its activation time instead of stacking, so its duration restarts.
	/// </summary>
	public void UseChumInCurrentLocation(UPFishFood chumToUse)
	{
		IxleNor.Debug.Assert(m_location != null);

		UPBaseItem[] chums = m_profile.Profile.FishFoodItems;
		UPFishFood chumFromInventory = null;
		foreach(UPBaseItem baseChum in chums)
		{
			UPFishFood chum = (UPFishFood)baseChum;
			// Takes one unit from the first stack of this type that has amount left.
			if(chum.Amount > 0 && chumToUse.BaseItemType.ID.Equals(chum.BaseItemType.ID))
			{
				chum.Amount--;
				chumFromInventory = chum;
				if(chum.Amount <= 0)
				{
					m_profile.Profile.Items.RemoveObject(chum);
				}
				break;
			}
		}

		if(chumFromInventory != null)
		{
			UPFishingLocation location = m_profile.Profile.FishingLocations.GetObjectByIdentifier(m_location.XmlModel.id);

			if(location == null)
			{
				location = new UPFishingLocation(m_location);
				m_profile.Profile.FishingLocations.AddObject(location);
			}

			UPWorkingFishFood workingChumInLocation = location.WorkingFishFood.GetObjectByIdentifier(chumFromInventory.BaseItemType.ID);
			if(workingChumInLocation != null)
			{
				workingChumInLocation.ActivationTime = MainTimer.Now;
			}
			else
			{
				UPWorkingFishFood workChum = new UPWorkingFishFood((FishFood)chumToUse.BaseItemType, MainTimer.Now);
				location.WorkingFishFood.AddObject(workChum);
			}
		}

		// The event and the send happen even when no stack of that type had any amount left.
		GameEventsManager.SharedInstance.OnFishFoodWasUsed(chumToUse.BaseItemType as FishFood);

		UpdateProfile();
	}

	/// <summary>
	/// Returns an empty array when the user is outside a location or has no record for it.
	/// </summary>
	public UPWorkingFishFood[] GetWorkingChumsForCurrentLocation()
	{
		if(m_location == null)
		{
			return new UPWorkingFishFood[0];
		}

		UPFishingLocation location = m_profile.Profile.FishingLocations.GetObjectByIdentifier(m_location.XmlModel.id);
		if(location == null)
		{
			return new UPWorkingFishFood[0];
		}
		else
		{
			return location.WorkingFishFood.Objects;
		}
	}

	#endregion


	public void MovedToLocation(FishingLocation location)
	{
		this.m_location = location;
		GameEventsManager.SharedInstance.OnUserWasTravelledToFishingLocation(this.m_location);
	}

	/// <summary>
	/// With the location cleared, the mosquito and chum checks in Update stop applying.
	/// </summary>
	public void MovedOutOfLocation()
	{
		this.m_location = null;
	}

	public bool IsInLocation()
	{
		return this.m_location != null;
	}



	#region Statistics
	/// <summary>
	/// Raises the total for the species and keeps the largest weight, then fires the catch event
	/// and sends.
	/// </summary>
	public void AddFishCoughtToStatistics(FishSpecies specie, float weight, bool isHardRoe, bool isTroothy, FishingLocation location, Lure lure, Baits baits, FishFood[] fishFoods, ReelAndLine reelAndLine, Rod rod)
	{
		UPStatsFishSpecies stats = GetFishSpecieStatsBySpecieID(specie);
		stats.Total++;
		stats.MaxWeight = Mathf.Max(stats.MaxWeight, weight);

		GameEventsManager.SharedInstance.OnFishWasCaught(specie, isTroothy, isHardRoe, weight, location, lure, baits, fishFoods, reelAndLine, rod);

		UpdateProfile();
	}

	/// <summary>
	/// Only fires the event; the profile is not changed or sent.
	/// </summary>
	public void AddLootCoughtToStatistics(FishingLocation location)
	{
		GameEventsManager.SharedInstance.OnLootWasCaught(location);
	}

	/// <summary>
	/// A species with no record gets a new one with weight 0, which is added to the profile without
	/// a send.
	/// </summary>
	public float GetMaxWeightCoughtForSpecie(FishSpecies specie)
	{
		UPStatsFishSpecies stats = GetFishSpecieStatsBySpecieID(specie);
		return stats.MaxWeight;
	}

	/// <summary>
	/// Gets the statistics for fish specie. Creates statistics if there is no object in profile
	/// </summary>
	/// <returns>The fish specie stats by specie I.</returns>
	/// <param name="specie">Specie.</param>
	private UPStatsFishSpecies GetFishSpecieStatsBySpecieID(FishSpecies specie)
	{
		// The stats entry is matched by the species' catalog id.
		UPStatsFishSpecies[] speciesStats = m_profile.Profile.Stats.FishSpecies.Objects;
		UPStatsFishSpecies stats = Array.Find(speciesStats, element => element.Species.XmlModel.id.Equals(specie.XmlModel.id));

		if(stats == null)
		{
			stats = new UPStatsFishSpecies(specie, 0f);
			m_profile.Profile.Stats.FishSpecies.AddObject(stats);
		}

		return stats;
	}
	#endregion

	#region Shop purchasing
	/// <summary>
	/// The one-shot handlers are attached before the change and detach themselves on the first
	/// success or failure, before calling the caller's callback. The Begin/End pair makes the
	/// reward grant go out as one send at EndUpdate.
	/// </summary>
	public void AddPurchasedProduct(Reward product, Action successCallback, Action failedCallback)
	{
		LOG.Debug("AddPurchasedProduct: " + product);
		// Declared as null first so that releaseCallbacks can capture the variables before the
		// lambdas are assigned to them.
		Action<UpdateProfileResult> successCallbackPointer = null;
		Action<UpdateProfileError> failedCallbackPointer = null;
		Action releaseCallbacks = () =>
		{
			this.ProfileUpdateSucceded -= successCallbackPointer;
			this.ProfileUpdateFailed -= failedCallbackPointer;
		};

		successCallbackPointer = (UpdateProfileResult obj) =>
		{
			releaseCallbacks();
			successCallback();
		};

		failedCallbackPointer = (UpdateProfileError obj) =>
		{
			releaseCallbacks();
			failedCallback();
		};

		this.ProfileUpdateSucceded += successCallbackPointer;
		this.ProfileUpdateFailed += failedCallbackPointer;
		GameObjectGameSingleton<UserProfileManager>.GetInstance().BeginUpdate();
		this.Inventory.ReceiveReward(product);
		GameObjectGameSingleton<UserProfileManager>.GetInstance().UpdateProfile();
		GameObjectGameSingleton<UserProfileManager>.GetInstance().EndUpdate();
	}

	#endregion


	#region Lottery
	/// <summary>
	/// Grants the reward through the inventory manager, then sends.
	/// </summary>
	public void ReceivePrizeForEveryDayLottery(Reward reward)
	{
		this.Inventory.ReceiveReward(reward);
		UpdateProfile();
	}
	#endregion




	#region Days visiting logic

	/// <summary>
	/// The time of day at which a game day begins, read from the catalog in InitSingletonInstance.
	/// </summary>
	private TimeSpan m_dayStartSpan;

	/// <summary>
	/// Uses the local System.DateTime.Now clock, not MainTimer. The comparison uses the last visit.
	/// For example, with a day start of 04:00: Mon 02:00 then Mon 05:00 is a new day; Mon 10:00
	/// then Tue 09:00 is a new day; Mon 02:00 then Tue 05:00 skips a game day and resets the row;
	/// Mon 10:00 then Tue 02:00 is still the same game day, so nothing changes.
	/// </summary>
	private void CheckNewGameDayBecame()
	{
		bool changed = false;
		DateTime lastVisited = GetProfile().Profile.LastVisited;
		DateTime curr = System.DateTime.Now;

		Action ReactOnNewDay = () => {
			changed = true;
			GetProfile().Profile.LastVisited = curr;
			GetProfile().Profile.VisitedDaysInRow++;
			ZennoNix.GameEventsManager.SharedInstance.OnNewGameDayBecame();
		};

		// A missed game day starts the row of days again.
		Action ReactOnMissedDay = () => {
			changed = true;
			GetProfile().Profile.LastVisited = curr;
			GetProfile().Profile.VisitedDaysInRow = 1;
			ZennoNix.GameEventsManager.SharedInstance.OnNewGameDayBecame();
		};
		
		// Same calendar date: only crossing the day start from before to after counts as a new
		// game day.
		if(curr.Year == lastVisited.Year && curr.Month == lastVisited.Month && curr.Day == lastVisited.Day)
		{
			if(lastVisited.TimeOfDay < m_dayStartSpan && curr.TimeOfDay > m_dayStartSpan)
			{
				ReactOnNewDay();
			}
		}
		else if(curr.Ticks / TimeSpan.TicksPerDay == lastVisited.Ticks / TimeSpan.TicksPerDay + 1) //it's 1 day increased difference
		{
			// Both times on the same side of the day start mean one game day passed; last visit
			// before and now after the day start means a game day was skipped.
			if((lastVisited.TimeOfDay > m_dayStartSpan && curr.TimeOfDay > m_dayStartSpan)
			   || (lastVisited.TimeOfDay < m_dayStartSpan && curr.TimeOfDay < m_dayStartSpan))
			{
				// VisitedDaysInRow goes up by one and LastVisited moves to now.
				ReactOnNewDay();
			}
			else if(lastVisited.TimeOfDay < m_dayStartSpan && curr.TimeOfDay > m_dayStartSpan)
			{
				ReactOnMissedDay();
			}
		}
		else //last visit date to long. just change dates
		{
			// Any other gap, including a clock that moved backwards, resets the row to 1.
			ReactOnMissedDay();
		}

		if(changed)
		{
			UpdateProfile();
		}
	}
	#endregion
}
