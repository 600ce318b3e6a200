/*
 * Wraps the raw JSON tournament models of a user profile: the last finished tournament, a running
 * tournament with its bots, and the weight and species state used by both. Each wrapper keeps its
 * raw object and its setters write straight into it, while date fields go through a
 * UPCachedDateTime built from getter and setter lambdas on the raw string field. Catalog
 * descriptions are looked up by the stored id on every read of a Tournament property.
 */
namespace ZennoNix.UserProfile
{
	using Catalog;
	using JSONModel;
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public class UPLastTournament
	{
		private UPCachedDateTime m_cachedEndTime;

		/// <summary>
		/// The cache's lambdas read LastTournamentRaw only when invoked, so it is built before the
		/// public constructors assign that property; both chain here so the cache exists before
		/// EndTime is set.
		/// </summary>
		protected UPLastTournament()
		{
			m_cachedEndTime = new UPCachedDateTime(() => LastTournamentRaw.end_time, (string x) => LastTournamentRaw.end_time = x, "LastTournamentRaw.end_time", DateTime.MinValue);
		}

		public UPLastTournament(Tournament tournament, DateTime endTime) : this()
		{
			this.LastTournamentRaw = new JMLastTournament(tournament.XmlModel.id);
			this.EndTime = endTime;
		}

		public UPLastTournament(JMLastTournament lastTournamentRaw) : this()
		{
			this.LastTournamentRaw = lastTournamentRaw;
		}

		public JMLastTournament LastTournamentRaw { get; private set; }

		public Tournament Tournament
		{
			get
			{
				return CatalogManager.Shared.TournamentsManager.GetTournament(LastTournamentRaw.id);
			}
		}

		public DateTime EndTime
		{
			get { return m_cachedEndTime.Value; }
			set { m_cachedEndTime.Value = value; }
		}
	}

	public class UPTournament
	{
		private UPCachedDateTime m_cachedStartTime;

		/// <summary>
		/// Init has to run before StartTime is assigned, because the start-time cache is created
		/// there.
		/// </summary>
		public UPTournament(Tournament tournament, DateTime startTime)
		{
			this.TournamentRaw = new JMTournament(tournament.XmlModel.id);

			this.Init();

			this.StartTime = startTime;
		}

		public UPTournament(JMTournament tournamentRaw)
		{
			this.TournamentRaw = tournamentRaw;

			this.Init();
		}

		private void Init()
		{
			this.State = new UPTournamentState(TournamentRaw.state);

			// Bots are keyed by user_id; the collection also receives the raw bots list and a
			// selector from each wrapper to its raw record.
			this.Bots = new UPIdentifiedCollection<UPTournamentBot, JMTournamentBot, string>(new List<UPTournamentBot>(TournamentRaw.bots.ConvertAll<UPTournamentBot>((x) => {
				return new UPTournamentBot(x);
			})), TournamentRaw.bots, (x) => x.TournamentBotRaw, (x) => x.TournamentBotRaw.user_id);
			
			m_cachedStartTime = new UPCachedDateTime(() => TournamentRaw.start_time, (x) => TournamentRaw.start_time = x, "TournamentRaw.start_time", DateTime.MinValue);
		}

		public JMTournament TournamentRaw { get; private set; }

		public Tournament Tournament
		{
			get
			{
				return CatalogManager.Shared.TournamentsManager.GetTournament(TournamentRaw.id);
			}
		}
		
		public DateTime StartTime
		{
			get { return m_cachedStartTime.Value; }
			set { m_cachedStartTime.Value = value; }
		}

		public UPTournamentState State { get; private set; }

		public UPIdentifiedCollection<UPTournamentBot, JMTournamentBot, string> Bots { get; private set; }
	}

	public class UPTournamentBot
	{
		public UPTournamentBot(string userId, string name)
		{
			TournamentBotRaw = new JMTournamentBot
			{
				name = name,
				user_id = userId
			};

			// The state wraps whatever state object the new raw bot carries after its initializer.
			State = new UPTournamentState(TournamentBotRaw.state);
		}

		public UPTournamentBot(JMTournamentBot tournamentBotRaw)
		{
			TournamentBotRaw = tournamentBotRaw;

			State = new UPTournamentState(TournamentBotRaw.state);
		}

		public JMTournamentBot TournamentBotRaw { get; private set; }

		public string UserId
		{
			get
			{
				return TournamentBotRaw.user_id;
			}

			set
			{
				TournamentBotRaw.user_id = value;
			}
		}

		public string Name
		{
			get
			{
				return TournamentBotRaw.name;
			}

			set
			{
				TournamentBotRaw.name = value;
			}
		}

		public UPTournamentState State { get; private set; }
	}

	public class UPTournamentState
	{
		public UPTournamentState()
		{
			// Creates its own raw record, not attached to any tournament or bot by this
			// constructor.
			this.TournamentStateRaw = new JMTournamentState();
		}

		public UPTournamentState(JMTournamentState tournamentStateRaw)
		{
			this.TournamentStateRaw = tournamentStateRaw;
		}

		public JMTournamentState TournamentStateRaw { get; private set; }

		public float HighestWeight
		{
			get
			{
				return TournamentStateRaw.highest_weight;
			}
			set
			{
				TournamentStateRaw.highest_weight = value;
			}
		}

		public float TotalWeight
		{
			get
			{
				return TournamentStateRaw.total_weight;
			}
			set
			{
				TournamentStateRaw.total_weight = value;
			}
		}

		public int SpeciesNumber
		{
			get
			{
				return TournamentStateRaw.species_number;
			}
			set
			{
				TournamentStateRaw.species_number = value;
			}
		}
	}
}
