/*
 * Wraps one account's raw JSON model (JMUser) together with the UPProfile built over that model's
 * profile section. When the raw profile has no format version, construction creates a fresh
 * profile stamped with MainTimer.Now; otherwise it parses the existing one. The static helpers
 * parse text or a JObject, then check the profile name. Serializing first pushes equipped items
 * back into the raw model, then encodes that model through HashtableHelper and MiniJSON, so the
 * raw model, not the wrapper, is what gets written. UpdateProfile swaps both halves together, and
 * PrintToConsole writes the whole profile as text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using IxleNor;
using IxleNor.Common;
using ZennoNix.Catalog;
using ZennoNix.UserProfile.JSONModel;

using log4net;

namespace ZennoNix.UserProfile
{
	public class UPUser
	{
        /// <summary>
        /// Shared logger; in this class it records only which constructor branch was taken, at
        /// debug level.
        /// </summary>
        private static ILog LOG = LogManager.GetLogger(typeof(UPUser));

		// ---------------------------------------------------
		
		private readonly JMUser m_userRaw; 
		
		// ---------------------------------------------------
		// Constructors
        
        private UPUser (JObject json) : this (new JMUser(json)) {}

        /// <summary>
        /// A missing format_version marks a profile that was never initialized: the raw profile
        /// section is handed to CreateNewProfile along with the current timer time. Otherwise the
        /// section is parsed as an existing profile. Either way m_userRaw keeps the very JMUser
        /// passed in, so later changes to it appear in serialization.
        /// </summary>
        public UPUser (JMUser json)
        {
            m_userRaw = json;

            if (m_userRaw.profile.format_version == null)
            {
                LOG.Debug("Creating a new user profile.");
                Profile = UPProfile.CreateNewProfile(m_userRaw.profile, MainTimer.Now);
            } 
            else 
            {
                LOG.Debug("Parsing an user profile.");
                
                // The short form is built only to read the format version for the check below; the
                // full UPProfile is then built from the same raw section.
                UPProfileShort tempUPProfileShort = new UPProfileShort(m_userRaw.profile);
                // Only format version 1.0 passes this check.
                Debug.Assert(tempUPProfileShort.FormatVersion.Major == 1 && tempUPProfileShort.FormatVersion.Minor == 0, "Unexpected profile format version");
                Profile = new UPProfile(m_userRaw.profile);
            }

            // Both branches must end with a non-empty name; the same check is repeated by the
            // static deserializers, both serialize methods and UpdateProfile.
            Debug.Assert(Profile.Name !=null && !Profile.Name.Equals(string.Empty), "User name must not be empty!");
        }

		/// <summary>
		/// Builds an account from nothing but an id: a default JMUser receives the id and a newly
		/// created profile. UPUsersArray uses this when parsing a stored account throws, so that
		/// account keeps its id while its saved profile contents are replaced by fresh ones.
		/// </summary>
		public UPUser(string userId) 
        {
            m_userRaw = new JMUser();
            UserId = userId;

            Profile = UPProfile.CreateNewProfile(m_userRaw.profile, MainTimer.Now);
        }

        // ---------------------------------------------------

        public string UserId
        {
            // Reads and writes go straight to the raw model, so a changed id appears in the next
            // Serialize2JSON output; SerializeProfile2JSON encodes only the profile section and
            // leaves it out.
            get
            {
                return m_userRaw.userId;
            }

            set
            {
                m_userRaw.userId = value;
            }
        }

        /// <summary>
        /// Set only by the constructors and by UpdateProfile, which replaces it together with the
        /// raw profile section so the two stay paired.
        /// </summary>
        public UPProfile Profile { get; private set; }

        // ---------------------------------------------------
        // Static methods
        
        public static UPUser DeserializeFromJSON(string jsonString)
        {
            // JObject.Parse throws on malformed text or on JSON whose top level is not an object,
            // before any UPUser is created.
            UPUser retUser = new UPUser(JObject.Parse(jsonString));

            Debug.Assert(retUser.Profile.Name != null && !retUser.Profile.Name.Equals(string.Empty), "User name must not be empty!");

            return retUser;
        }

        /// <summary>
        /// Same path as DeserializeFromJSON, for callers that already hold a parsed JObject.
        /// </summary>
        public static UPUser DeserializeFromObject(JObject json)
        {
            UPUser retUser = new UPUser(json);

            Debug.Assert(retUser.Profile.Name != null && !retUser.Profile.Name.Equals(string.Empty), "User name must not be empty!");
            
            return retUser;
        }

		// ---------------------------------------------------
		// Public methods

		public string Serialize2JSON() 
        {
            Debug.Assert(Profile.Name != null && !Profile.Name.Equals(string.Empty), "User name must not be empty!");

            // Equipped items write their state into the JSON model first, because the encoder
            // below reads only m_userRaw and never the wrapper objects.
            Profile.EquippedItems.UpdateJSONModel();

            // ConvertObject turns the model into nested dictionaries for MiniJSON; the cast throws
            // if the top-level result is some other type.
            return MiniJSON.JsonEncode((Dictionary<string, object>)HashtableHelper.ConvertObject(m_userRaw));
        }

        /// <summary>
        /// Same steps as Serialize2JSON, but only the profile section is encoded, so the user id is
        /// not part of the result.
        /// </summary>
        public string SerializeProfile2JSON()
        {
            Debug.Assert(Profile.Name != null && !Profile.Name.Equals(string.Empty), "User name must not be empty!");

            Profile.EquippedItems.UpdateJSONModel();

            return MiniJSON.JsonEncode((Dictionary<string, object>)HashtableHelper.ConvertObject(m_userRaw.profile));
        }

        /// <summary>
        /// Обновляет референс на профиль в данные профиля пользователя.
        /// </summary>
        public void UpdateProfile(UPProfile profile)
        {
            // The raw model is repointed first so that later serialization encodes the new
            // profile's data instead of the old section; the name check runs only after the swap
            // is done.
            m_userRaw.profile = profile.ProfileRaw;
            Profile = profile;

            Debug.Assert(Profile.Name != null && !Profile.Name.Equals(string.Empty), "User name must not be empty!");
        }

        /// <summary>
        /// Writes every profile section to standard output in a fixed order and changes nothing.
        /// Many loops look each entry up again by its identifier and print the object that lookup
        /// returns, so a lookup that yields null would throw a NullReferenceException partway
        /// through the output.
        /// </summary>
        public void PrintToConsole()
		{
			Console.WriteLine("User ID: " + this.UserId);
			Console.WriteLine("Name: " + this.Profile.Name);

			Console.WriteLine("Coins: " + this.Profile.Coins);
			Console.WriteLine("Experience: " + this.Profile.Experience);
			Console.WriteLine("Level: " + this.Profile.Level);
			Console.WriteLine("Money: " + this.Profile.Money);
			Console.WriteLine("Reputation: " + this.Profile.Reputation);
            Console.WriteLine("LastPlant: " + this.Profile.LastPlant);
			Console.WriteLine("LastClient: " + this.Profile.LastClient);
			Console.WriteLine("LastFriendActionTime: " + this.Profile.LastFriendActionTime);


			Console.WriteLine("General: ");
			Console.WriteLine("\tCurrent: " + Profile.Energy.Current);
			Console.WriteLine("\tLastTime: " + Profile.Energy.LastTime);

			Console.WriteLine("Stamina: ");
			Console.WriteLine("\tCurrent: " + Profile.Stamina.Current);
			Console.WriteLine("\tLastTime: " + Profile.Stamina.LastTime);


			Console.WriteLine("Fishes: ");
			// Fish are printed straight from the loop variable as species id, weight and roe,
			// separated by slashes.
			foreach (UPFish f in this.Profile.Fishes.Objects)
			{
				Console.WriteLine("\tFishe: " + f.Species.XmlModel.id + "/" + f.Weight + "/" + f.Roe);
			}

			Console.WriteLine("Loots: ");
			foreach (UPLoot l in this.Profile.Loots.Objects)
			{
				// Loots are keyed by their item id; the printed item and count come from the
				// looked-up object.
				UPLoot l1 = this.Profile.Loots.GetObjectByIdentifier(l.LootItem.XmlModel.id);
				Console.WriteLine("\tLoot: " + l1.LootItem + "/" + l1.Count);
			}

			Console.WriteLine("Friends: ");
            foreach (UPFriend f in Profile.Friends.Objects)
			{
				// Friends are keyed by user id; the gift, help and visitor counters follow on
				// separate lines.
				UPFriend f1 = this.Profile.Friends.GetObjectByIdentifier(f.UserId);
				Console.WriteLine("\tFriend: " + f1.UserId + "/" + f1.Name + "/" + f1.Level + "/" + f1.Attraction);
				Console.WriteLine("\ttGiftActions: " + f1.GiftActions);
				Console.WriteLine("\ttHelpActions: " + f1.HelpActions);
				Console.WriteLine("\ttVisitorActions: " + f1.VisitorActions);
			}

			Console.WriteLine("Sponsors: ");
			foreach (Sponsor sp in Profile.Sponsors.Objects)
			{
				// Sponsors are keyed by their id and printed through their own ToString.
				Sponsor sp1 = Profile.Sponsors.GetObjectByIdentifier(sp.XmlModel.id);
				Console.WriteLine("\n\t " + sp1);
			}

			Console.WriteLine("Field->Buildings: ");
			foreach (UPBuilding b in Profile.Field.Buildings.Objects)
			{
				// Buildings are keyed by the slot stored in their raw data, and the slot index
				// printed comes from the slot's model.
				UPBuilding b1 = this.Profile.Field.Buildings.GetObjectByIdentifier(b.BuildingRaw.slot);
				string propertyString = string.Empty;
				// The optional income and bait properties are appended only when present; a
				// building with just coin income prints as id/slot index/CoinsIncomeProperty:<last
				// time>.
				if (b1.CoinsIncomeProperty != null)
				{
					propertyString += "/CoinsIncomeProperty:" + b1.CoinsIncomeProperty.LastTime;
				}
				if (b1.BaitGenerationProperty != null)
				{
					propertyString += "/BaitGenerationProperty:" + b1.BaitGenerationProperty.LastTime;
				}

				Console.WriteLine("\n\t " + b1.Type.XmlModel.id + "/" + b1.Slot.XmlModel.Index + propertyString);
			}

			Console.WriteLine("Field->Plants: ");
			foreach (UPPlant p in Profile.Field.Plants.Objects)
			{
				UPPlant p1 = this.Profile.Field.Plants.GetObjectByIdentifier(p.PlantRaw.slot);
				Console.WriteLine("\n\t " + p1.Type.XmlModel.id + "/" + p1.Slot.XmlModel.Index);
			}

			Console.WriteLine("Locations: ");
			// Each fishing location prints its name, then its working fish food keyed by the
			// food's raw id, with title and activation time.
			foreach (UPFishingLocation loc in Profile.FishingLocations.Objects)
			{
				Console.WriteLine(loc.FishingLocation.XmlModel.Name);


				Console.WriteLine("Location->WorkingFishFood: ");
				foreach (UPWorkingFishFood ff in loc.WorkingFishFood.Objects)
				{
					UPWorkingFishFood ff1 = loc.WorkingFishFood.GetObjectByIdentifier(ff.WorkingFishFoodRaw.id);
					Console.WriteLine("\n\t " + ff1.FishFood.Title + "/" + ff1.ActivationTime);
				}
			}

			Console.WriteLine("Lakes: ");
			// Each lake repeats the field layout on its own data: working fish food, buildings and
			// plants, then its fish population.
			foreach (UPLake lakes in Profile.Lakes.Objects)
			{
				Console.WriteLine(lakes.LakeDescription);

				Console.WriteLine("Lake->WorkingFishFood: ");
				foreach (UPWorkingFishFood fishFood in lakes.WorkingFishFood.Objects)
				{
					var fishFood1 = lakes.WorkingFishFood.GetObjectByIdentifier(fishFood.WorkingFishFoodRaw.id);
					Console.WriteLine("\n\t " + fishFood1.FishFood.Title + "/" + fishFood1.ActivationTime);
				}

				Console.WriteLine("Lake->Buildings: ");
				foreach (UPBuilding building in lakes.Buildings.Objects)
				{
					UPBuilding building1 = lakes.Buildings.GetObjectByIdentifier(building.BuildingRaw.slot);
					string propertyString =string.Empty;
					if (building1.CoinsIncomeProperty != null)
					{
						propertyString += "/CoinsIncomeProperty:" + building1.CoinsIncomeProperty.LastTime;
					}
					if (building1.BaitGenerationProperty != null)
					{
						propertyString += "/BaitGenerationProperty:" + building1.BaitGenerationProperty.LastTime;
					}

					Console.WriteLine("\n\t " + building1.Type.XmlModel.id + "/" + building1.Slot.XmlModel.Index + propertyString);
				}

				Console.WriteLine("Lake->Plants: ");
				foreach (UPPlant plant in lakes.Plants.Objects)
				{
					UPPlant plant1 = lakes.Plants.GetObjectByIdentifier(plant.PlantRaw.slot);
					Console.WriteLine("\n\t " + plant1.Type.XmlModel.id + "/" + plant1.Slot.XmlModel.Index);
				}


				Console.WriteLine("Lake->FishPopulation: ");
				foreach (UPFishPopulation fishPopulation in lakes.FishPopulation.Objects)
				{
					// Population entries are keyed by the raw species value and print species id,
					// amount and growth time.
					UPFishPopulation fishPopulation1 = lakes.FishPopulation.GetObjectByIdentifier(fishPopulation.FishPopulationRaw.species);
					Console.WriteLine("\n\t " + fishPopulation1.Species.XmlModel.id + "/" + fishPopulation1.Amount + "/" + fishPopulation1.GrowthTime);
				}
			}

			Console.WriteLine("Items: ");
			// The full item collection is printed first, then the profile's per-type lists, which
			// are enumerated directly instead of through an Objects property.
			foreach (UPBaseItem item in Profile.Items.Objects)
			{
				Console.WriteLine("\n\t " + item);
			}

			Console.WriteLine("Items grouped by type: ");

			Console.WriteLine("Rods: ");
			foreach (UPBaseItem item in Profile.RodItems)
			{
				Console.WriteLine("\n\t " + item);
			}

			Console.WriteLine("ReelAndLines: ");
			foreach (UPBaseItem item in Profile.ReelAndLineItems)
			{
				Console.WriteLine("\n\t " + item);
			}

			Console.WriteLine("Lures: ");
			foreach (UPBaseItem item in Profile.LureItems)
			{
				Console.WriteLine("\n\t " + item);
			}

			Console.WriteLine("Baitss: ");
			foreach (UPBaseItem item in Profile.BaitsItems)
			{
				Console.WriteLine("\n\t " + item);
			}

			Console.WriteLine("FishFoods: ");
			foreach (UPBaseItem item in Profile.FishFoodItems)
			{
				Console.WriteLine("\n\t " + item);
			}

			Console.WriteLine("Transports: ");
			foreach (UPBaseItem item in Profile.TransportItems)
			{
				Console.WriteLine("\n\t " + item);
			}

			Console.WriteLine("Cloths: ");
			foreach (UPBaseItem item in Profile.ClothItems)
			{
				Console.WriteLine("\n\t " + item);
			}

			Console.WriteLine("Foods: ");
			foreach (UPBaseItem item in Profile.FoodItems)
			{
				Console.WriteLine("\n\t " + item);
			}

			Console.WriteLine("Drinks: ");
			foreach (UPBaseItem item in Profile.DrinkItems)
			{
				Console.WriteLine("\n\t " + item);
			}

			Console.WriteLine("FishFinders: ");
			foreach (UPBaseItem item in Profile.FishFinderItems)
			{
				Console.WriteLine("\n\t " + item);
			}

			Console.WriteLine("Supports: ");
			foreach (UPBaseItem item in Profile.SupportItems)
			{
				Console.WriteLine("\n\t " + item);
			}

			Console.WriteLine("Equipped Items: ");
			// Each equipped slot prints "empty" when null; the ReelAndLine line reads the Reel
			// property.
			Console.WriteLine("\tProfile.EquippedItems.Rod: " + (Profile.EquippedItems.Rod != null? Profile.EquippedItems.Rod.ToString() : "empty"));
			Console.WriteLine("\tProfile.EquippedItems.ReelAndLine: " + (Profile.EquippedItems.Reel != null ? Profile.EquippedItems.Reel.ToString() : "empty"));
			Console.WriteLine("\tProfile.EquippedItems.Lure: " + (Profile.EquippedItems.Lure != null ? Profile.EquippedItems.Lure.ToString() : "empty"));
			Console.WriteLine("\tProfile.EquippedItems.Baits: " + (Profile.EquippedItems.Baits != null ? Profile.EquippedItems.Baits.ToString() : "empty"));
			Console.WriteLine("\tProfile.EquippedItems.FishFinder: " + (Profile.EquippedItems.FishFinder != null ? Profile.EquippedItems.FishFinder.ToString() : "empty"));

			Console.WriteLine("Clients: ");
			foreach (UPClient client in Profile.Clients.Objects)
			{
				// Clients are keyed by their client type id and printed as type and count.
				UPClient c1 = Profile.Clients.GetObjectByIdentifier(client.ClientType.XmlModel.id);
				Console.WriteLine("\tClient: " + c1.ClientType + "/" + c1.Count);
			}

			Console.WriteLine("Stats: ");
			// The general counters go out as one multi-line write, each value on its own indented
			// line.
			Console.WriteLine("\tGeneral: " +
								"\n\t\tTotalFishes: " + Profile.Stats.General.TotalFishes +
								"\n\t\tTotalWeight: " + Profile.Stats.General.TotalWeight +
								"\n\t\tTotalHardRoeFishes: " + Profile.Stats.General.TotalHardRoeFishes +
								"\n\t\tTrophyFishes: " + Profile.Stats.General.TrophyFishes +
								"\n\t\tMonsterFishes: " + Profile.Stats.General.MonsterFishes +
								"\n\t\tMaximumWeight: " + Profile.Stats.General.MaximumWeight +
								"\n\t\tFavrBaitses: " + Profile.Stats.General.FavrBaitses +
								"\n\t\tFavrLure: " + Profile.Stats.General.FavrLure +
								"\n\t\tFavrSpecies: " + Profile.Stats.General.FavrSpecies +
								"\n\t\tFavrLocation: " + Profile.Stats.General.FavrLocation + 
								"\n\t\tChumsUsed: " + Profile.Stats.General.ChumsUsed +
								"\n\t\tLoots: " + Profile.Stats.General.Loots +
								"\n\t\tCompletedLoots: " + Profile.Stats.General.CompletedLoots);

			Console.WriteLine("\tFishSpecies: ");
			foreach (UPStatsFishSpecies fishSpec in Profile.Stats.FishSpecies.Objects)
			{
				UPStatsFishSpecies fishSpec1 = Profile.Stats.FishSpecies.GetObjectByIdentifier(fishSpec.Species.XmlModel.id);
				Console.WriteLine("\t\tFishSpecies: " + fishSpec1.Species.XmlModel.id + "/" + fishSpec1.MaxWeight + "/" + fishSpec1.Total);
			}

			Console.WriteLine("\tFishingLocations: ");
			foreach (UPStatsFishingLocation loc in Profile.Stats.FishingLocations.Objects)
			{
				UPStatsFishingLocation loc1 = Profile.Stats.FishingLocations.GetObjectByIdentifier(loc.FishingLocation.XmlModel.id);
				Console.WriteLine("\t\t" + loc1.FishingLocation.XmlModel.id + "/" + loc1.MaxWeight + "/" + loc1.Total + "/" + loc1.PlayedTime);
			}

			Console.WriteLine("\tLakes: ");
			foreach (UPStatsLake lakes in Profile.Stats.Lakes.Objects)
			{
				UPStatsLake lakes1 = Profile.Stats.Lakes.GetObjectByIdentifier(lakes.Lake.XmlModel.id);
				Console.WriteLine("\t\t" + lakes1.Lake.XmlModel.id + "/" + lakes1.MaxWeight + "/" + lakes1.Total + "/" + lakes1.PlayedTime);
			}

			Console.WriteLine("\tTournaments: ");
			foreach (UPStatsTournament tou in Profile.Stats.Tournaments.Objects)
			{
				UPStatsTournament tou1 = Profile.Stats.Tournaments.GetObjectByIdentifier(tou.TournamentDescription.XmlModel.id);
				Console.WriteLine("\t\t" + tou1.TournamentDescription.XmlModel.id + "/" + tou1.LastTime + "/" + tou1.BestPlace);
			}

			Console.WriteLine("\tFriendsLakes: ");
			// FriendsLakes is a single aggregate, so it is printed once without a loop.
			Console.WriteLine("\t\t" + Profile.Stats.FriendsLakes.MaxWeight + "/" + Profile.Stats.FriendsLakes.Total + "/" + Profile.Stats.FriendsLakes.PlayedTime);

			Console.WriteLine("\tLarge Stock Of FishSpecies: ");
			// Large-stock entries are printed from the loop variable without a second lookup.
			foreach (UPLargeStockOfFishes f in Profile.LargeStockOfFishes.Objects)
			{
				Console.WriteLine("\t\tFishSpecies: " + f.Species.XmlModel.id + "/" + f.Count);
			}

			Console.WriteLine("LastTournaments: ");
			foreach (UPLastTournament t in Profile.LastTournaments.Objects)
			{
				Console.WriteLine("\tLastTournament: " + t.Tournament.XmlModel.Name + "/" + t.EndTime);
			}


			Console.WriteLine("Tournaments: ");
			// Each tournament prints its start time and state, followed by its bots.
			foreach (UPTournament t in Profile.Tournaments.Objects)
			{
				Console.WriteLine("\tTournament: " + t.Tournament.XmlModel.Name + "/" + t.StartTime);
				Console.WriteLine("\t\tTournamentState: " + t.State.HighestWeight + "/" + t.State.TotalWeight + "/" + t.State.SpeciesNumber);


				Console.WriteLine("TournamentBots: ");
				foreach (UPTournamentBot bot in t.Bots.Objects)
				{
					Console.WriteLine("\tTournamentBot: " + bot.Name + "/" + bot.UserId);
				}
			}

			Console.WriteLine("Quests: ");
			foreach (UPQuest quest in Profile.Quests.Objects)
			{
				Console.WriteLine("\tQuest: " + quest.QuestDescription.XmlModel.Name);

				Console.WriteLine("QuestConditions: ");
				// Conditions and states are paired by index, so States must hold at least as many
				// entries as the description has conditions, or the lookup goes out of range.
				for (int i = 0; i < quest.QuestDescription.Conditions.Length; i++)
				{
					IQuestCondition condition = quest.QuestDescription.Conditions[i];
					UPQuestConditionState state = quest.States[i];
					Console.WriteLine("\tQuestCondition: " + condition + "/" + state.Number);
				}
			}
		}
	}
}
