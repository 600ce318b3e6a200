/*
 * Scores one tournament competitor from the fish in its own bag, choosing the scoring rule by the
 * type of the tournament's victory term. A competitor holds a profile (null when built from the
 * tournament alone), a settable bot, and a bag created with it. Points is recomputed from the bag
 * on every read, so the score tracks catches without caching. Each rule filters or groups fish by
 * species id and folds their weights into a float.
 */
using System;
using UnityEngine;
using System.Linq;
using ZennoNix.UserProfile;
using ZennoNix.Catalog;

namespace Minigame
{
	public class CompetitorInstance
	{
		private UPProfile m_profile;
		private Bot m_bot;
		private TournamentBag m_bag = new TournamentBag();

		private Tournament m_tournament;

		/// <summary>
		/// Leaves the profile null, so Profile returns null for this competitor.
		/// </summary>
		public CompetitorInstance(Tournament tournament)
		{
			m_profile = null;
			m_tournament = tournament;
		}

		public CompetitorInstance(UPProfile profile, Tournament tournament)
		{
			m_profile = profile;
			m_tournament = tournament;
		}

		public UPProfile Profile
		{
			get
			{
				return m_profile;
			}
		}

		public TournamentBag Bag
		{
			get
			{
				return m_bag;
			}
		}

		public Bot Bot
		{
			get
			{
				return m_bot;
			}
			set
			{
				m_bot = value;
			}
		}

		/// <summary>
		/// Tests the victory-term types in order and returns the first match; an unrecognised type
		/// fails the assertion and scores 0.
		/// </summary>
		public float Points
		{
			get
			{
				if (m_tournament.VictoryTerm is HighestFishSpeciesWeight)
				{
					var victoryTerm = (HighestFishSpeciesWeight)m_tournament.VictoryTerm;
					var target = victoryTerm.FishSpecies;
					return CalculatePointsForHigherSpeciesWeight(target);
				}

				if (m_tournament.VictoryTerm is HighestFishWeight)
				{
					return CalculatePointsForHigherWeight();
				}

				if (m_tournament.VictoryTerm is SpeciesNumber)
				{
					return CalculatePointsForSpeciesCount();
				}

				if (m_tournament.VictoryTerm is TotalFishSpeciesesWeight)
				{
					var victoryTerm = (TotalFishSpeciesesWeight)m_tournament.VictoryTerm;
					var target = victoryTerm.FishSpecies;
					return CalculatePointsForSpeciesWeight(target);
				}

				if (m_tournament.VictoryTerm is TotalFishesWeight)
				{
					return CalculatePointsForWeight();
				}

				IxleNor.Debug.Assert(false, "Unknown tournament type");
				return 0.0f;
			}
		}

		/// <summary>
		/// Keeps the heaviest fish of the target species, matched by XmlModel id; weights 1.2 and
		/// 3.4 give 3.4, and an empty bag or no match gives 0.
		/// </summary>
		private float CalculatePointsForHigherSpeciesWeight(FishSpecies target)
		{
			float startValue = 0.0f;
			var points = m_bag.Fishes.Where(fish => fish.SpecieOfFish.XmlModel.id.Equals(target.XmlModel.id)).Aggregate(startValue, (runningPoints, nextFish) => Mathf.Max(runningPoints, nextFish.Weight));

			return points;
		}

		private float CalculatePointsForHigherWeight()
		{
			float startValue = 0.0f;
			var points = m_bag.Fishes.Aggregate(startValue, (runningPoints, nextFish) => Mathf.Max(runningPoints, nextFish.Weight));

			return points;
		}

		/// <summary>
		/// Groups by species id, so three perch and one pike score 2.
		/// </summary>
		private float CalculatePointsForSpeciesCount()
		{
			var speciesList = m_bag.Fishes.GroupBy(fish => fish.SpecieOfFish.XmlModel.id);
			return speciesList.Count();
		}

		/// <summary>
		/// Sums only the target species' weights, e.g. 1.5 + 2.0 gives 3.5.
		/// </summary>
		private float CalculatePointsForSpeciesWeight(FishSpecies target)
		{
			float startValue = 0.0f;
			var points = m_bag.Fishes.Where(fish => fish.SpecieOfFish.XmlModel.id.Equals(target.XmlModel.id)).Aggregate(startValue, (runningPoints, nextFish) => runningPoints + nextFish.Weight);

			return points;
		}

		private float CalculatePointsForWeight()
		{
			float startValue = 0.0f;
			var points = startValue;

			points = m_bag.Fishes.Aggregate(points, (runningPoints, nextFish) => runningPoints + nextFish.Weight);

			return points;
		}
	}
}
