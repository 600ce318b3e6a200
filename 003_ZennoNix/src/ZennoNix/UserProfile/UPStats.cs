/*
 * Wraps the raw JSON statistics models of a user profile in objects that read and write those
 * models directly. UPStats builds one wrapper per raw entry for species, fishing locations, lakes
 * and tournaments, adds entries for catalog tournaments the profile lacks, and wraps friends'
 * lakes. UPStatsGeneral keeps a back reference to UPStats and recomputes totals, maximum weight
 * and favourites from those collections on every read, while its plain counters pass straight
 * through to the raw general record.
 */
namespace ZennoNix.UserProfile
{
	using Catalog;
	using JSONModel;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;

	public class UPStatsGeneral
	{
		public UPStatsGeneral(JMStatsGeneral statsGeneralRaw, UPStats stats)
		{
			this.StatsGeneralRaw = statsGeneralRaw;
			this.Stats = stats;
		}

		public UPStatsGeneral(UPStats stats)
		{
			this.StatsGeneralRaw = new JMStatsGeneral();
			this.Stats = stats;
		}

		private UPStats Stats { get; set; }

		private JMStatsGeneral StatsGeneralRaw { get; set; }

		public int TotalFishes
		{
			get
			{
				// Sums Total over fishing locations and lakes, then adds the friends' lakes total;
				// locations 3 and 5, one lake with 2 and friends 4 give 14, and empty collections
				// contribute 0.
				int total = this.Stats.FishingLocations.Objects.Aggregate<UPStatsFishingLocation, int>(0, (int current, UPStatsFishingLocation item) => current + item.Total) + this.Stats.Lakes.Objects.Aggregate<UPStatsLake, int>(0, (int current, UPStatsLake item) => current + item.Total);
				total += this.Stats.FriendsLakes.Total;

				return total;
			}
		}

		public float TotalWeight
		{
			get
			{
				return this.StatsGeneralRaw.total_weight;
			}
			set
			{
				this.StatsGeneralRaw.total_weight = value;
			}
		}

		public int TotalHardRoeFishes
		{
			get
			{
				return this.StatsGeneralRaw.total_hard_roe_fishes;
			}
			set
			{
				this.StatsGeneralRaw.total_hard_roe_fishes = value;
			}
		}

		public int TrophyFishes
		{
			get
			{
				return this.StatsGeneralRaw.trophy_fishes;
			}
			set
			{
				this.StatsGeneralRaw.trophy_fishes = value;
			}
		}

		public int MonsterFishes
		{
			get
			{
				return this.StatsGeneralRaw.monster_fishes;
			}
			set
			{
				this.StatsGeneralRaw.monster_fishes = value;
			}
		}

		public float MaximumWeight
		{
			get
			{
				// Seeded with the friends' lakes maximum, so the result never falls below it;
				// locations and lakes replace it only when strictly larger, e.g. friends 2.5,
				// locations 1.0 and 3.2, lake 0.8 give 3.2.
				float max = this.Stats.FriendsLakes.MaxWeight;

				Array.ForEach(this.Stats.FishingLocations.Objects, (item) =>
					{
						max = max < item.MaxWeight ? item.MaxWeight : max;
					}
				);

				Array.ForEach(this.Stats.Lakes.Objects, (item) =>
					{
						max = max < item.MaxWeight ? item.MaxWeight : max;
					}
				);

				return max;
			}
		}

		public Baits FavrBaitses
		{
			get
			{
				// A null or empty stored id yields null without a catalog lookup; otherwise the
				// bait is resolved through the shared inventory catalog on each read.
				return this.StatsGeneralRaw.favr_baits != null && !this.StatsGeneralRaw.favr_baits.Equals(string.Empty) ? CatalogManager.Shared.InventoryManager.GetBaits(this.StatsGeneralRaw.favr_baits) : null;
			}

			set
			{
				// Null is stored as an empty string, which the getter turns back into null;
				// FavrLure uses the same convention.
				this.StatsGeneralRaw.favr_baits = value != null ? value.XmlModel.id : string.Empty;
			}
		}

		public Lure FavrLure
		{
			get
			{
				return this.StatsGeneralRaw.favr_lure != null && !this.StatsGeneralRaw.favr_lure.Equals(string.Empty) ? CatalogManager.Shared.InventoryManager.GetLure(this.StatsGeneralRaw.favr_lure) : null;
			}

			set
			{
				this.StatsGeneralRaw.favr_lure = value != null ? value.XmlModel.id : string.Empty;
			}
		}

		public FishSpecies FavrSpecies
		{
			get
			{
				FishSpecies fav = null;
				// Starting at 0 with a strict comparison means a species with Total 0 is never
				// chosen and ties keep the earliest entry: totals 4, 7, 7 select the second
				// species, and an empty or all-zero collection returns null.
				int favTotal = 0;

				Array.ForEach(this.Stats.FishSpecies.Objects, (item) =>
					{
						if (favTotal < item.Total)
						{
							favTotal = item.Total;
							fav = item.Species;
						}
					}
				);

				return fav;
			}
		}

		public FishingLocation FavrLocation
		{
			get
			{
				FishingLocation fav = null;
				// Same rule by PlayedTime: the first location with the largest positive time wins,
				// otherwise null.
				long favTotal = 0;

				Array.ForEach(this.Stats.FishingLocations.Objects, (item) =>
					{
						if (favTotal < item.PlayedTime)
						{
							favTotal = item.PlayedTime;
							fav = item.FishingLocation;
						}
					}
				);

				return fav;
			}
		}

		public int ChumsUsed
		{
			get
			{
				return this.StatsGeneralRaw.chums_used;
			}

			set
			{
				this.StatsGeneralRaw.chums_used = value;
			}
		}

		public int Loots
		{
			get
			{
				return this.StatsGeneralRaw.loots;
			}

			set
			{
				this.StatsGeneralRaw.loots = value;
			}
		}

		public int CompletedLoots
		{
			get
			{
				return this.StatsGeneralRaw.completed_loots;
			}

			set
			{
				this.StatsGeneralRaw.completed_loots = value;
			}
		}
	}

	public class UPStatsTournament
	{
		private UPCachedDateTime m_cachedLastTime;

		/// <summary>
		/// The cache's lambdas read StatsTournamentRaw only when invoked, so the cache can be built
		/// before the public constructors assign that property; both chain here first.
		/// </summary>
		protected UPStatsTournament()
		{
			m_cachedLastTime = new UPCachedDateTime(() => StatsTournamentRaw.last_time, (string x) => StatsTournamentRaw.last_time = x, "StatsTournamentRaw.last_time", DateTime.MinValue);
		}

		public UPStatsTournament(Tournament tournamentDescription) : this()
		{
			StatsTournamentRaw = new JMStatsTournament(tournamentDescription.XmlModel.id);
			// The description is looked up by the stored id rather than taken from the argument,
			// so both constructors resolve it the same way.
			TournamentDescription = CatalogManager.Shared.TournamentsManager.GetTournament(StatsTournamentRaw.id);
		}

		public UPStatsTournament(JMStatsTournament statsTournamentRaw) : this()
		{
			StatsTournamentRaw = statsTournamentRaw;
			TournamentDescription = CatalogManager.Shared.TournamentsManager.GetTournament(StatsTournamentRaw.id);
		}

		public JMStatsTournament StatsTournamentRaw { get; private set; }

		public Tournament TournamentDescription { get; private set; }

		public DateTime LastTime
		{
			get { return m_cachedLastTime.Value; }
			set { m_cachedLastTime.Value = value; }
		}

		public int BestPlace
		{
			get
			{
				return StatsTournamentRaw.best_place;
			}
			set
			{
				StatsTournamentRaw.best_place = value;
			}
		}
	}

	public class UPStats
	{
		public UPStats(JMStats statsRaw)
		{
			this.StatsRaw = statsRaw;
			// General only stores this reference; its computed properties read the collections
			// built below at call time, so they are usable once this constructor has finished.
			General = new UPStatsGeneral(statsRaw.general, this);

			// Each collection gets fresh wrappers for the raw entries plus the raw list itself, a
			// selector back to each wrapper's raw record and a key selector; species are keyed by
			// species id, places and tournaments by id.
			FishSpecies = new UPIdentifiedCollection<UPStatsFishSpecies, JMStatsFishSpecies, string>(new List<UPStatsFishSpecies> (StatsRaw.species.ConvertAll<UPStatsFishSpecies>((x) => {
				return new UPStatsFishSpecies(x);
			})), StatsRaw.species, (x) => x.StatsFishSpeciesRaw, (x) => x.StatsFishSpeciesRaw.species);

			FishingLocations = new UPIdentifiedCollection<UPStatsFishingLocation, JMStatsFishingPlace, string>(new List<UPStatsFishingLocation> (StatsRaw.locations.ConvertAll<UPStatsFishingLocation>((x) => {
				return new UPStatsFishingLocation(x);
			})), StatsRaw.locations, (x) => x.FishingPlaceRaw, (x) => x.FishingPlaceRaw.id);

			Lakes = new UPIdentifiedCollection<UPStatsLake, JMStatsFishingPlace, string>(new List<UPStatsLake> (StatsRaw.lakes.ConvertAll<UPStatsLake>((x) => {
				return new UPStatsLake(x);
			})), StatsRaw.lakes, (x) => x.FishingPlaceRaw, (x) => x.FishingPlaceRaw.id);

			Tournaments = new UPIdentifiedCollection<UPStatsTournament, JMStatsTournament, string>(new List<UPStatsTournament> (StatsRaw.tournaments.ConvertAll<UPStatsTournament>((x) => {
				return new UPStatsTournament(x);
			})), StatsRaw.tournaments, (x) => x.StatsTournamentRaw, (x) => x.StatsTournamentRaw.id);

			// Must follow the Tournaments construction: each catalog tournament whose id is not
			// yet present gets a new entry built from its description.
			var tournaments = from tournament in CatalogManager.Shared.TournamentsManager.GetAllTournaments() where !this.Tournaments.IsObjectExists(tournament.XmlModel.id) select tournament;

			foreach (var tournamentDescription in tournaments)
			{
				this.Tournaments.AddObject(new UPStatsTournament(tournamentDescription));
			}

			FriendsLakes = new UPStatsFishingPlaces(StatsRaw.friends_lakes);
		}

		private JMStats StatsRaw { get; set; }

		public UPStatsGeneral General { get; private set; }

		public UPIdentifiedCollection<UPStatsFishSpecies, JMStatsFishSpecies, string> FishSpecies { get; private set; }

		public UPIdentifiedCollection<UPStatsFishingLocation, JMStatsFishingPlace, string> FishingLocations { get; private set; }

		public UPIdentifiedCollection<UPStatsLake, JMStatsFishingPlace, string> Lakes { get; private set; }

		public UPIdentifiedCollection<UPStatsTournament, JMStatsTournament, string> Tournaments { get; private set; }

		public UPStatsFishingPlaces FriendsLakes { get; private set; }
	}
}
