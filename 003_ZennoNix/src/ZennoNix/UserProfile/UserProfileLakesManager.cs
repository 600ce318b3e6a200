/*
 * Tracks which lakes a player owns and the fish populations stocked in them, and moves each
 * population through timed breeding and removal. Buying a lake, adding a fish from the inventory
 * or buying a fish deducts funds where due and creates a population at the small amount, which
 * starts breeding at once. Update, called regularly, finishes any breeding or removal whose timer,
 * measured from the population's GrowthTime, has run out. Breeding raises the amount small →
 * normal → abundant, and removal lowers abundant to normal or drops the population. Populations at
 * normal or abundant count as fully owned, which drives collection completion events and lake
 * attraction.
 */
using System;
using System.Linq;
using IxleNor;
using UnityEngine;
using iGUI;
using Object = UnityEngine.Object;
using Debug = IxleNor.Debug;
using ZennoNix.ShopAndInventory;
using ZennoNix.Catalog;
using ZennoNix.Catalog.XMLModel;
using FishSpecies = ZennoNix.Catalog.FishSpecies;
using Lake = ZennoNix.Catalog.Lake;

namespace ZennoNix.UserProfile
{
	public class UserProfileLakesManager
	{
        /// <summary>
        /// Owning profile manager; supplies buildings and inventory, and the BeginUpdate, EndUpdate
        /// and UpdateProfile calls made after changes.
        /// </summary>
        UserProfileManager m_manager;

        /// <summary>
        /// Profile whose Lakes and Fishes lists are read and changed; it must be set before any
        /// method that touches lakes is used.
        /// </summary>
        UPProfile m_profile;
        public UPProfile Profile
        {
            get { return m_profile; }
            set { m_profile = value; }
        }

        /// <summary>
        /// Buildings gating the three actions: level 1 unlocks adding fish, level 2 breeding, level
        /// 3 removing.
        /// </summary>
        static string BREEDING_LEVEL_1_BUILDING_ID = "building.breedingPond";
        static string BREEDING_LEVEL_2_BUILDING_ID = "building.fishFarm";
        static string BREEDING_LEVEL_3_BUILDING_ID = "building.ichthyologist";


        public UserProfileLakesManager(UserProfileManager manager)
        {
            m_manager = manager;
        }

        /// <summary>
        /// Only drives timer-based completion, so it must be called regularly for finished breeding
        /// or removal to take effect.
        /// </summary>
        public void Update()
        {
            CheckBreeding();
            
        }

        /// <summary>
        /// Raises a completion event for every collection of the population's lake that contains
        /// its species and is now complete. Called when a population is created or reaches normal,
        /// the step that makes it count as fully owned.
        /// </summary>
        void CheckCollectionComplete(UPFishPopulation newPopulation)
        {
            UPLake lake = GetLakeOfPopulation(newPopulation);
            // Only collections that include this species can have changed state, so the rest are
            // skipped.
            FishCollectionEntry[] newCollections = lake.LakeDescription.FishCollections.Where(x => x.Collection.FishSpecies.Contains(newPopulation.Species)).ToArray();
            foreach (FishCollectionEntry collection in newCollections)
            {
                if (IsLakeFishCollectionComplete(lake, collection))
                {
                    GameEventsManager.SharedInstance.OnFishSpeciesCollectionWasCompleted(collection.Collection);
                }
            }
        }


		/// <summary>
		/// Walks every population of every owned lake and finishes breeding or removal once the
		/// time elapsed since GrowthTime reaches the required duration. A null duration (none, or
		/// abundant when breeding) means the timer never completes here. Example: a small
		/// population with BreedTime 30 that started breeding is completed by the first Update at
		/// least 30 minutes later.
		/// </summary>
		void CheckBreeding()
		{
            foreach (UPLake lake in Profile.Lakes.Objects)
            {
                foreach (UPFishPopulation population in lake.FishPopulation.Objects)
                {
                    switch (population.State)
                    {
                        case UPFishPopulation.FP_STATE.Breeding:
                            TimeSpan breedTimePassed = MainTimer.Now - population.GrowthTime;
                            TimeSpan? breedTimeToFinish = GetTimeToBreed(population);
                            if (breedTimeToFinish != null && breedTimePassed >= breedTimeToFinish)
                            {
                                CompleteBreeding(population);
                            }
                            break;

                        case UPFishPopulation.FP_STATE.Removing:
                            // Removing a small or normal population has zero duration, so it
                            // completes on the first Update after StartRemoving.
                            TimeSpan removeTimePassed = MainTimer.Now - population.GrowthTime;
                            TimeSpan? removeTimeToFinish = GetTimeToRemove(population);
                            if (removeTimeToFinish != null && removeTimePassed >= removeTimeToFinish)
                            {
                                CompleteRemoving(population);
                            }
                            break;
                    }
                }
            }
		}


        /// <summary>
        /// True when the profile has any building of the catalog type with this id.
        /// </summary>
        bool HaveBuilding(string buildingId)
        {
            var building = CatalogManager.Shared.BuildingManager.GetBuilding(buildingId);
            return m_manager.Buildings.HaveBuildingOfType(building);
        }

        /// <summary>
        /// Builds a single lock reason whose localized text names the required building.
        /// </summary>
        AdditionalLockReason[] GetLockReasonWithBuildingTitle(string buildingId)
        {
            string buildingName = CatalogManager.Shared.BuildingManager.GetBuilding(buildingId).XmlModel.Name;
            return new[]{new AdditionalLockReason(String.Format(Localization.Translate("IDS_DIALOG_LAKE_NEED_BUILDING"), buildingName))};
        }

        /// <summary>
        /// Each check and lock reason pair uses the same building, so the reason shown matches the
        /// check that failed.
        /// </summary>
        public bool IsFishAddingUnlocked()
        {
            return HaveBuilding(BREEDING_LEVEL_1_BUILDING_ID);
        }

        public AdditionalLockReason[] GetLockReasonsForAdding()
        {
            return GetLockReasonWithBuildingTitle(BREEDING_LEVEL_1_BUILDING_ID);
        }

        public bool IsFishBreedingUnlocked()
        {
            return HaveBuilding(BREEDING_LEVEL_2_BUILDING_ID);
        }

        public AdditionalLockReason[] GetLockReasonsForBreeding()
        {
            return GetLockReasonWithBuildingTitle(BREEDING_LEVEL_2_BUILDING_ID);
        }

        public bool IsFishRemovingUnlocked()
        {
            return HaveBuilding(BREEDING_LEVEL_3_BUILDING_ID);
        }

        public AdditionalLockReason[] GetLockReasonsForRemoving()
        {
            return GetLockReasonWithBuildingTitle(BREEDING_LEVEL_3_BUILDING_ID);
        }

		/// <summary>
		/// A lake counts as owned when the profile holds a state entry for it.
		/// </summary>
		public bool IsLakeOwned(Lake lakeInfo)
		{
		    return GetLakeState(lakeInfo) != null;
		}

        /// <summary>
        /// Matches by catalog Lake object reference and returns null when the lake is not owned.
        /// </summary>
        public UPLake GetLakeState(Lake lakeInfo)
        {
            return Profile.Lakes.Objects.FirstOrDefault(x => x.LakeDescription == lakeInfo);
        }

		public void GetLakeBuyPrice(Lake lakeInfo, out int price, out Currency currency)
		{
		    UserProfileResourcesHelper.ExtractCost(lakeInfo.XmlModel.BuyingCost.Cost, out price, out currency);
		}

		/// <summary>
		/// Populations are keyed by the species' XML id, so a lake holds at most one population per
		/// species.
		/// </summary>
		public UPFishPopulation GetLakeFishPopulation(UPLake lake, FishSpecies specie)
		{
			return lake.FishPopulation.GetObjectByIdentifier(specie.XmlModel.id);
		}

		/// <summary>
		/// small does not count: a freshly added fish stays small until its first breeding
		/// finishes.
		/// </summary>
		public bool IsFishPopulationFullyOwned(UPFishPopulation population)
		{
			return population.Amount == FishSpeciesAmount.normal || population.Amount == FishSpeciesAmount.abundant;
		}

		/// <summary>
		/// Complete when the number of fully owned species equals the collection's species count;
		/// small populations do not count.
		/// </summary>
		public bool IsLakeFishCollectionComplete(UPLake lake, FishCollectionEntry collection)
		{
			return GetLakeFishFullyOwnedInCollection(lake, collection) == collection.Collection.FishSpecies.Length;
		}

		public int GetLakeFishFullyOwnedInCollection(UPLake lake, FishCollectionEntry collection)
		{
			int count = 0;
			foreach (FishSpeciesEntry entry in collection.Species)
			{
			    UPFishPopulation population = GetLakeFishPopulation(lake, entry.FishSpecies);
				if (population != null && IsFishPopulationFullyOwned(population))
				{
					count++;
				}
			}
			return count;
		}

        /// <summary>
        /// Counts the species a catalog lake starts with: entries that are not restricted and whose
        /// start amount is not none. Reads the catalog description, not the owned state.
        /// </summary>
        public int GetLakeFishInitialCapacityTaken(Lake lake)
        {
            int fishCount = 0;
            foreach (FishSpeciesEntry entry in lake.FishSpecies)
            {
                if (entry.XmlModel.Restricted == false && entry.StartAmount != FishSpeciesAmount.none)
                {
                    fishCount += 1;
                }
            }

            return fishCount;
        }

		/// <summary>
		/// Each population takes one slot, whatever its amount or state.
		/// </summary>
		public int GetLakeFishCapacityTaken(UPLake lake)
		{
			return lake.FishPopulation.Objects.Length;
		}

		public bool IsLakeFull(UPLake lake)
		{
			// Full once the slots taken reach the lake's maximum species number; the >= also
			// treats a lake above its limit as full.
			return GetLakeFishCapacityTaken(lake) >= lake.LakeDescription.XmlModel.MaximumFishSpeciesNumber;
		}

		/// <summary>
		/// Sums the attraction levels of all completed collections plus each fully owned
		/// population. Example: one complete collection at level 3, a normal population at level 1
		/// and a small one at level 2 give 3 + 1 = 4.
		/// </summary>
		public int GetLakeAttraction(UPLake lake)
		{
			int attraction = 0;
			foreach (FishCollectionEntry collection in lake.LakeDescription.FishCollections)
			{
				if (IsLakeFishCollectionComplete(lake, collection))
				{
					attraction += (int)collection.Collection.XmlModel.AttractionLevel;
				}
			}
			foreach (var population in lake.FishPopulation.Objects)
			{
				if (IsFishPopulationFullyOwned(population))
				{
					attraction += (int)population.Species.XmlModel.AttractionLevel;
				}
			}
			return attraction;
		}

		/// <summary>
		/// Linear search over all lakes; returns null when the population belongs to none.
		/// </summary>
		public UPLake GetLakeOfPopulation(UPFishPopulation population)
		{
		    foreach (var lake in Profile.Lakes.Objects)
		    {
		        if (lake.FishPopulation.Objects.Contains(population))
		        {
		            return lake;
		        }
		    }
		    return null;
		}


        /// <summary>
        /// Only the normal → abundant step is charged, using the species BreedCost. small is free
        /// because it breeds right after being stocked; none and abundant report 0 coins. Any other
        /// enum value throws.
        /// </summary>
        public void GetCostToBreed(UPFishPopulation population, out int amount, out Currency currency)
        {
            switch (population.Amount)
		    {
                case FishSpeciesAmount.normal:
                    UserProfileResourcesHelper.ExtractCost(population.Species.XmlModel.BreedCost.Cost, out amount, out currency);
                    break;

		        case FishSpeciesAmount.none:
		        case FishSpeciesAmount.small:
                case FishSpeciesAmount.abundant:
		            amount = 0;
		            currency = Currency.Coins;
		            break;

                default:
                    throw new Exception("Unhandled amount");
		    }
        }

        public TimeSpan? GetTimeToBreed(UPFishPopulation population)
        {
            switch (population.Amount)
            {
                case FishSpeciesAmount.none:
                    return null;

                case FishSpeciesAmount.small:
                    return TimeSpan.FromMinutes(population.Species.XmlModel.BreedTime);

                // The second step takes twice as long: with BreedTime 30, small → normal takes 30
                // minutes and normal → abundant takes 60.
                case FishSpeciesAmount.normal:
                    return TimeSpan.FromMinutes(2 * population.Species.XmlModel.BreedTime);

                case FishSpeciesAmount.abundant:
                    return null;

                default:
                    throw new Exception("Unhandled amount");
            }
        }


        /// <summary>
        /// Removing any stocked amount is priced from the species BreedCost but always charged in
        /// coins: a Money price is multiplied by the conversion rate and rounded up. For example, 3
        /// Money at a rate of 10.5 gives 31.5, which becomes 32 coins. none is free.
        /// </summary>
        public void GetCostToRemove(UPFishPopulation population, out int amount, out Currency currency)
        {
            switch (population.Amount)
            {
                case FishSpeciesAmount.small:
                case FishSpeciesAmount.normal:
                case FishSpeciesAmount.abundant:
                    UserProfileResourcesHelper.ExtractCost(population.Species.XmlModel.BreedCost.Cost, out amount, out currency);
                    if (currency == Currency.Money)
                    {
                        amount = Mathf.CeilToInt(amount * ProfileManagerConstants.MoneyToCoinsConversionRate);
                        currency = Currency.Coins;
                    }
                    break;

                case FishSpeciesAmount.none:
                    amount = 0;
                    currency = Currency.Coins;
                    break;

                default:
                    throw new Exception("Unhandled amount");
            }
        }

        /// <summary>
        /// Only abundant → normal takes time (BreedTime minutes); small and normal are removed
        /// without waiting, and none never finishes.
        /// </summary>
        public TimeSpan? GetTimeToRemove(UPFishPopulation population)
        {
            switch (population.Amount)
            {
                case FishSpeciesAmount.none:
                    return null;

                case FishSpeciesAmount.small:
				case FishSpeciesAmount.normal:
                    return TimeSpan.Zero;

                case FishSpeciesAmount.abundant:
                    return TimeSpan.FromMinutes(population.Species.XmlModel.BreedTime);

                default:
                    throw new Exception("Unhandled amount");
            }
        }



        /// <summary>
        /// Money price for skipping the rest of a breeding timer, computed by the logarithmic
        /// formula in UserProfileResourcesHelper. The time left is clamped to zero, so an overdue
        /// timer costs 0. A population that is not breeding gets 0 Money. Reading .Value needs an
        /// amount that has a breed time, or it throws.
        /// </summary>
        public void GetCostToFinishBreeding(UPFishPopulation population, out int amount, out Currency currency)
        {
            if (population.State == UPFishPopulation.FP_STATE.Breeding)
            {
                TimeSpan? breedTime = GetTimeToBreed(population);

                TimeSpan timePassed = MainTimer.Now - population.GrowthTime;
                TimeSpan timeLeft = breedTime.Value - timePassed;
                if (timeLeft.TotalSeconds < 0)
                {
                    timeLeft = TimeSpan.Zero;
                }

                amount = UserProfileResourcesHelper.GetMoneyToFinishTimedAction(timeLeft, ProfileManagerConstants.MoneyToFinishBreedingOrRemovingBase);
                currency = Currency.Money;
            }
            else
            {
                amount = 0;
                currency = Currency.Money;
            }
        }

        /// <summary>
        /// Mirrors the breeding version using the removal duration; small and normal removals have
        /// zero duration and so cost 0.
        /// </summary>
        public void GetCostToFinishRemoving(UPFishPopulation population, out int amount, out Currency currency)
        {
            if (population.State == UPFishPopulation.FP_STATE.Removing)
            {
                TimeSpan? removeTime = GetTimeToRemove(population);

                TimeSpan timePassed = MainTimer.Now - population.GrowthTime;
                TimeSpan timeLeft = removeTime.Value - timePassed;

                if (timeLeft.TotalSeconds < 0)
                {
                    timeLeft = TimeSpan.Zero;
                }

                amount = UserProfileResourcesHelper.GetMoneyToFinishTimedAction(timeLeft, ProfileManagerConstants.MoneyToFinishBreedingOrRemovingBase);
                currency = Currency.Money;
            }
            else
            {
                amount = 0;
                currency = Currency.Money;
            }
        }

        /// <summary>
        /// The funds are checked before the lake is added to the profile.
        /// </summary>
        public UPLake BuyLake(Lake lakeInfo)
        {
            // Each lake can be owned at most once, so buying an owned lake fails the assertion.
            Debug.Assert(GetLakeState(lakeInfo) == null, "Lake already owned", "lake: {0}", lakeInfo);

			UserProfileResourcesHelper.AssertHaveEnoughMoneyOrCoins(Profile, lakeInfo.XmlModel.BuyingCost.Cost, 1);

            // The new lake records the current time as its purchase time.
            UPLake newLake = new UPLake(lakeInfo, MainTimer.Now);

            Profile.Lakes.AddObject(newLake);

			// Count 1 charges the buying cost once, after the lake has been added.
			UserProfileResourcesHelper.DeductCost(Profile, lakeInfo.XmlModel.BuyingCost.Cost, 1);
			
            // The bought event is raised between BeginUpdate and EndUpdate on the profile manager.
            m_manager.BeginUpdate();

            GameEventsManager.SharedInstance.OnLakeWasBought(lakeInfo);

            m_manager.EndUpdate();

            return newLake;
        }

        /// <summary>
        /// Creates a population only for a species the lake's catalog lists as not restricted,
        /// asserting that the species is not already present and that the amount is not none. A
        /// small population starts breeding at once; its breed cost is 0 coins, so nothing is
        /// charged.
        /// </summary>
        UPFishPopulation CreateFishPopulationInLake(UPLake lake, FishSpecies specie, FishSpeciesAmount initialAmount)
        {
            Debug.Assert(GetLakeFishPopulation(lake, specie) == null, "Fish already present in lake", "lake: {0}\nfish:{1}", lake, specie);

            Debug.Assert(initialAmount != FishSpeciesAmount.none, "Can not create population with 'none' amount", "lake: fish:{1}", lake, specie);

            FishSpeciesEntry fish = lake.LakeDescription.FishSpecies.FirstOrDefault(x => x.FishSpecies == specie && x.XmlModel.Restricted == false);
            Debug.Assert(fish != null, "Lake can not contain fish specie", "lake: {0}\nfish:{1}", lake, specie);

            UPFishPopulation newPopulation = new UPFishPopulation(specie, MainTimer.Now, initialAmount);
            lake.FishPopulation.AddObject(newPopulation);

            if (initialAmount == FishSpeciesAmount.small)
            {
                StartBreeding(newPopulation);
            }

            return newPopulation;
        }

        /// <summary>
        /// Moves one fish of the species from the inventory into the lake as a small population,
        /// then raises the added event and checks collections. The inventory fish is removed before
        /// the population is created.
        /// </summary>
        public UPFishPopulation AddFishToLake(UPLake lake, FishSpecies specie)
        {
            Debug.Assert(m_manager.Inventory.HaveFishInInventory(specie), "Do not have fish in inventory", "fish:{0}", specie);

            UPFish fishInInventory = m_manager.Inventory.GetFishFromInventory(specie);

            Profile.Fishes.RemoveObject(fishInInventory);
            
            m_manager.BeginUpdate();

            UPFishPopulation newPopulation = CreateFishPopulationInLake(lake, specie, FishSpeciesAmount.small);

            GameEventsManager.SharedInstance.OnFishAddedToLake(lake.LakeDescription, specie);
            CheckCollectionComplete(newPopulation);

            m_manager.EndUpdate();

            return newPopulation;
        }

        /// <summary>
        /// Works like AddFishToLake but pays the species buying price instead of using an inventory
        /// fish, and also raises the bought event.
        /// </summary>
        public UPFishPopulation BuyFishToLake(UPLake lake, FishSpecies specie)
        {
            UserProfileResourcesHelper.AssertHaveEnoughMoneyOrCoins(Profile, specie.XmlModel.BuyingPrice.Cost, 1);
            UserProfileResourcesHelper.DeductCost(Profile, specie.XmlModel.BuyingPrice.Cost, 1);
            
            m_manager.BeginUpdate();

            UPFishPopulation newPopulation = CreateFishPopulationInLake(lake, specie, FishSpeciesAmount.small);

            GameEventsManager.SharedInstance.OnFishSpeciesWasBought(specie);
            GameEventsManager.SharedInstance.OnFishAddedToLake(lake.LakeDescription, specie);
            CheckCollectionComplete(newPopulation);

            m_manager.EndUpdate();

            return newPopulation;
        }

        /// <summary>
        /// Only an idle population at small or normal may start. It charges the breed cost, stamps
        /// GrowthTime and switches to Breeding; CheckBreeding or SpeedupBreeding completes it
        /// later.
        /// </summary>
        public void StartBreeding(UPFishPopulation population)
        {
            Debug.Assert(population.State == UPFishPopulation.FP_STATE.Idle, "Fish population is not idle", "population: {0}", population);
            Debug.Assert(population.Amount != FishSpeciesAmount.none, "Fish population is at 'none' amount", "population: {0}", population);
            Debug.Assert(population.Amount != FishSpeciesAmount.abundant, "Fish population is at max amount", "population: {0}", population);

            int cost;
            Currency currency;
            GetCostToBreed(population, out cost, out currency);

            UserProfileResourcesHelper.AssertHaveEnoughMoneyOrCoins(Profile, cost, currency);
            UserProfileResourcesHelper.DeductCost(Profile, cost, currency);

            // GrowthTime is the starting point for both the completion timer and the speed-up
            // price.
            population.GrowthTime = MainTimer.Now;
            population.State = UPFishPopulation.FP_STATE.Breeding;

            m_manager.UpdateProfile();
        }

        /// <summary>
        /// The removal counterpart of StartBreeding; any stocked amount may start, including
        /// abundant.
        /// </summary>
        public void StartRemoving(UPFishPopulation population)
        {
            Debug.Assert(population.State == UPFishPopulation.FP_STATE.Idle, "Fish population is not idle", "population: {0}");
            Debug.Assert(population.Amount != FishSpeciesAmount.none, "Fish population is at 'none' amount", "population: {0}", population);

            int cost;
            Currency currency;
            GetCostToRemove(population, out cost, out currency);

			UserProfileResourcesHelper.AssertHaveEnoughMoneyOrCoins(Profile, cost, currency);
			UserProfileResourcesHelper.DeductCost(Profile, cost, currency);

			population.GrowthTime = MainTimer.Now;
			population.State = UPFishPopulation.FP_STATE.Removing;

			m_manager.UpdateProfile();
        }

        /// <summary>
        /// Returns a breeding population to Idle without refunding any cost.
        /// </summary>
        public void CancelBreeding(UPFishPopulation population)
        {
            Debug.Assert(population.State == UPFishPopulation.FP_STATE.Breeding, "Fish population is not breeding", "population: {0}", population);
            UPLake lake = GetLakeOfPopulation(population);
            Debug.Assert(lake != null, "Lake of population is null", "population: {0}", population);

            //just fish was added into lake, but not owned. So just remove an population (there are no cost for breeding).
            if (population.Amount == ZennoNix.Catalog.XMLModel.FishSpeciesAmount.small)
            {
                lake.FishPopulation.RemoveObject(population);
            }

            // The state is reset even when the population was just dropped from its lake.
            population.State = UPFishPopulation.FP_STATE.Idle;
            m_manager.UpdateProfile();
        }

        /// <summary>
        /// Returns to Idle without refunding the removal cost; the amount is unchanged.
        /// </summary>
        public void CancelRemoving(UPFishPopulation population)
        {
            Debug.Assert(population.State == UPFishPopulation.FP_STATE.Removing, "Fish population is not removing", "population: {0}", population);

            population.State = UPFishPopulation.FP_STATE.Idle;
            m_manager.UpdateProfile();
        }

        /// <summary>
        /// Sets the state to Idle and advances the amount one step, so later Update calls skip the
        /// population. Only small → normal re-checks collections, because that step makes the
        /// population fully owned; normal → abundant leaves ownership unchanged.
        /// </summary>
        public void CompleteBreeding(UPFishPopulation population)
        {
            Debug.Assert(population.State == UPFishPopulation.FP_STATE.Breeding, "Fish population is not breeding", "population: {0}", population);
            population.State = UPFishPopulation.FP_STATE.Idle;

            switch (population.Amount)
            {
                case FishSpeciesAmount.none:
                    //do nothing
                    break;

                case FishSpeciesAmount.small:
                    population.Amount = FishSpeciesAmount.normal;

                    m_manager.BeginUpdate();
                    CheckCollectionComplete(population);
                    m_manager.EndUpdate();

                    break;

                case FishSpeciesAmount.normal:
                    population.Amount = FishSpeciesAmount.abundant;
                    break;

                case FishSpeciesAmount.abundant:
					//do nothing
                    break;

                default:
                    throw new Exception("Unhandled amount");
            }
        }

        /// <summary>
        /// Ends a removal: none, small and normal populations leave the lake, while abundant drops
        /// to normal and stays. The removal event is raised in every case with the population's
        /// species.
        /// </summary>
        public void CompleteRemoving(UPFishPopulation population)
        {
            Debug.Assert(population.State == UPFishPopulation.FP_STATE.Removing, "Fish population is not removing", "population: {0}", population);
            UPLake lake = GetLakeOfPopulation(population);
            Debug.Assert(lake != null, "Lake of population is null", "population: {0}", population);

            population.State = UPFishPopulation.FP_STATE.Idle;

            switch (population.Amount)
            {
                case FishSpeciesAmount.none:
                case FishSpeciesAmount.small:
                case FishSpeciesAmount.normal:
                    lake.FishPopulation.RemoveObject(population);
                    break;

                case FishSpeciesAmount.abundant:
                    population.Amount = FishSpeciesAmount.normal;
                    break;

                default:
                    throw new Exception("Unhandled amount");
            }

            m_manager.BeginUpdate();

            GameEventsManager.SharedInstance.OnRemoveFishFromLake(lake.LakeDescription, population.Species);

            m_manager.EndUpdate();
        }

        /// <summary>
        /// Charges Money for the remaining breeding time and completes breeding at once; the state
        /// becomes Idle, so the timer in CheckBreeding no longer applies.
        /// </summary>
        public void SpeedupBreeding(UPFishPopulation population)
        {
			Debug.Assert(population.State == UPFishPopulation.FP_STATE.Breeding, "Fish population is not breeding", "population: {0}", population);
			
            int moneyToSpeedup;
            Currency currency;
            GetCostToFinishBreeding(population, out moneyToSpeedup, out currency);

            UserProfileResourcesHelper.AssertHaveEnoughMoneyOrCoins(Profile, moneyToSpeedup, currency);
            UserProfileResourcesHelper.DeductCost(Profile, moneyToSpeedup, currency);

            m_manager.BeginUpdate();
            CompleteBreeding(population);
            m_manager.EndUpdate();
        }

        /// <summary>
        /// The removal counterpart of SpeedupBreeding; for small or normal the price is 0, since no
        /// time remains.
        /// </summary>
        public void SpeedupRemoving(UPFishPopulation population)
        {
			Debug.Assert(population.State == UPFishPopulation.FP_STATE.Removing, "Fish population is not removing", "population: {0}", population);
			
            int moneyToSpeedup;
            Currency currency;
            GetCostToFinishRemoving(population, out moneyToSpeedup, out currency);

            UserProfileResourcesHelper.AssertHaveEnoughMoneyOrCoins(Profile, moneyToSpeedup, currency);
            UserProfileResourcesHelper.DeductCost(Profile, moneyToSpeedup, currency);

            m_manager.BeginUpdate();
            CompleteRemoving(population);
            m_manager.EndUpdate();
        }

        /// <summary>
        /// Gives each abundant population in the building's lake an independent chance to yield a
        /// large stock of its species. The chance grows linearly with the building's maximum
        /// generation period: 3600 seconds gives 3600 / 60 / 7200 ≈ 0.0083 per population. The
        /// array is empty when no roll succeeds or no population is abundant.
        /// </summary>
        public UPLargeStockOfFishes[] CheckGenerateLargeStockOfFish(UPBuilding building) 
        {
            UPLake lake = m_manager.Buildings.GetLakeOfBuilding(building);
            Debug.Assert(lake != null, "Only lake buildings can have FishStock generation feature", "building: {0}", building);

            float buildingGenerationTimeSeconds = m_manager.Buildings.GetBuildingMaxGenerationPeriodSeconds(building.Type);

            float generationChance = buildingGenerationTimeSeconds / 60 / 7200;

            UPFishPopulation[] abundantPopulations = 
				lake.FishPopulation.Objects.Where(population => population.Amount == FishSpeciesAmount.abundant).ToArray();

            // UnityEngine.Random.value lies in [0, 1], so each population is kept with probability
            // about generationChance, and a chance above 1 always succeeds.
            UPLargeStockOfFishes[] fishStocks = 
				abundantPopulations.Where(x => UnityEngine.Random.value < generationChance).
                                    Select(population => new UPLargeStockOfFishes(population.Species)).
                                    ToArray();

            return fishStocks;
        }


    }
}
