/*
 * Runs one tournament. It holds one competitor for each bot profile plus a player competitor with
 * no profile, creates and drives one Bot per profiled competitor, and ranks everyone by points.
 * The expected order is InitBots, then StartFishing and StopFishing, then DestroyBots. The start,
 * stop and destroy loops use competitor.Bot, which only InitBots sets. Remaining time is measured
 * from the MainTimer value recorded at StartFishing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Minigame;
using ZennoNix.Catalog;
using ZennoNix.UserProfile;

namespace Minigame
{
	public class TournamentInstance
	{
		private Tournament m_tournament;
		private List<CompetitorInstance> m_competitors = new List<CompetitorInstance>();
		private CompetitorInstance m_playerCompetitor;
		DateTime m_fishingStartTime;
		private bool m_isFishing = false;


		public TournamentInstance(Tournament tournament, UPProfile[] competitorsProfiles)
		{
			m_tournament = tournament;

			foreach (var kvp in competitorsProfiles)
			{
				m_competitors.Add(new CompetitorInstance(kvp, m_tournament));
			}

			// The player competitor is added last. It is the only one without a profile, which is
			// how every bot loop and PlayerPlace tell it apart.
			m_playerCompetitor = new CompetitorInstance(m_tournament);
			m_competitors.Add(m_playerCompetitor);
		}


		public void InitBots()
		{
			// Each bot receives its competitor's bag, so the fish it keeps count toward that
			// competitor.
			foreach (CompetitorInstance competitor in from inst in m_competitors where inst.Profile != null select inst)
			{
				Bot bot = Bot.CreateBot(competitor.Profile, m_tournament, competitor.Bag);

				competitor.Bot = bot;
			}
		}


		public void StartFishing()
		{
			m_fishingStartTime = MainTimer.Now;

			foreach (var competitor in from inst in m_competitors where inst.Profile != null select inst)
			{
				competitor.Bot.StartFishing();
			}

			m_isFishing = true;
		}


		public void StopFishing()
		{
			foreach (var competitor in from inst in m_competitors where inst.Profile != null select inst)
			{
				competitor.Bot.StopFishing();
			}

			m_isFishing = false;
		}


		public void DestroyBots()
		{
			foreach (var competitor in from inst in m_competitors where inst.Profile != null select inst)
			{
				competitor.Bot.DestroyBot();
			}
		}


		public TimeSpan TimeToFinish
		{
			get
			{
				// Elapsed time since StartFishing is subtracted from the duration in minutes, and
				// the result is clamped at zero. A 10-minute tournament after 12 minutes gives -2
				// minutes, which becomes 0.
				TimeSpan timeTFinish = TimeSpan.FromMinutes(m_tournament.XmlModel.Duration).Subtract(MainTimer.Now - m_fishingStartTime);

				if (timeTFinish < System.TimeSpan.FromSeconds(0))
				{
					return System.TimeSpan.FromSeconds(0);
				}

				return timeTFinish;
			}
		}


		public CompetitorInstance[] Standings
		{
			get
			{
				// OrderBy sorts ascending and is stable, and Reverse then gives descending points.
				// Among tied competitors this reverses the insertion order, so the player, added
				// last, comes before tied bots.
				return m_competitors.OrderBy(comp => comp.Points).Reverse().ToArray();
			}
		}


		/// <summary>
		/// This is the zero-based position of the first competitor without a profile in Standings.
		/// With two competitors ahead, it returns 2.
		/// </summary>
		public int PlayerPlace
		{
			get
			{
				int place = 0;

				foreach (CompetitorInstance competitor in Standings)
				{
					if (competitor.Profile == null)
					{
						return place;
					}

					place++;
				}

				return CompetitorsCount - 1;
			}
		}


		public int CompetitorsCount
		{
			get
			{ 
				// This comes from the catalog's player count, not from the size of m_competitors.
				return m_tournament.XmlModel.PlayersNumber;
			}
		}


		public string VictoryConditionDescription
		{
			get
			{
				return ZennoNix.Common.MiscLogicHelper.GetTournamentVictoryConditionText(m_tournament);
			}
		}


		public CompetitorInstance Player
		{
			get
			{
				return m_playerCompetitor;
			}
		}


		public bool IsFishing
		{
			get
			{
				return m_isFishing;
			}
		}


		public Tournament Tournament
		{
			get
			{
				return m_tournament;
			}
		}
	}
}
