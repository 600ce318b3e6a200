/*
 * Wraps a catalog fishing location. It answers feature questions by matching feature IDs against
 * fixed strings and exposes the location's species and loot weight tables. Nothing is cached:
 * every feature check rescans the feature array, and FeatureDescriptions builds a new array on
 * each read. Bot creates a new wrapper each time it generates or times a fish, so it shares no
 * state between calls.
 */
using Minigame;
using ZennoNix.Catalog;
using System;
using System.Collections.Generic;

namespace Minigame
{
	public class FishingLocationWrapper

	{

		/// <summary>
		/// These are compared with exact, case-sensitive string equality against each feature's
		/// catalog id. A catalog ID spelled differently makes the matching flag false.
		/// </summary>
		private const string StrongFishID = "locationFeature.strongFish";
		private const string WellFedFishID = "locationFeature.wellFedFish";
		private const string HotID = "locationFeature.hot";
		private const string ColdID = "locationFeature.cold";
		private const string MosquitosID = "locationFeature.mosquitoes";
		
		FishingLocation m_location;

		public FishingLocationWrapper(FishingLocation location)
		{
			this.m_location = location;
		}

		/// <summary>
		/// This is a linear scan that stops at the first match. An empty feature array gives false.
		/// </summary>
		private bool LocationHasFeatureWithID(string id)
		{
			FishingLocationFeature[] features = m_location.LocationFeatures;
			
			foreach (FishingLocationFeature feature in features)
			{
				if (feature.XmlModel.id.Equals(id))
				{
					return true;
				}
			}

			return false;
		}

		public FishingLocation Location
		{
			get
			{
				return m_location;
			}
		}

		public bool IsStrongFish
		{
			get
			{
				return LocationHasFeatureWithID(FishingLocationWrapper.StrongFishID);
			}
		}

		public bool IsWellFedFish
		{
			get
			{
				return LocationHasFeatureWithID(FishingLocationWrapper.WellFedFishID);
			}
		}

		public bool IsHot
		{
			get
			{
				return LocationHasFeatureWithID(FishingLocationWrapper.HotID);
			}
		}

		/// <summary>
		/// HotIdentifier is static, while ColdIdentifier and MosquitosIdentifier are instance
		/// properties, so they are reached differently.
		/// </summary>
		public static string HotIdentifier
		{
			get
			{
				return FishingLocationWrapper.HotID;
			}
		}

		public bool IsCold
		{
			get
			{
				return LocationHasFeatureWithID(FishingLocationWrapper.ColdID);
			}
		}

		public string ColdIdentifier
		{
			get
			{
				return FishingLocationWrapper.ColdID;
			}
		}

		public bool IsMosquitos
		{
			get
			{
				return LocationHasFeatureWithID(FishingLocationWrapper.MosquitosID);
			}
		}

		public string MosquitosIdentifier
		{
			get
			{
				return FishingLocationWrapper.MosquitosID;
			}
		}


		public Dictionary<FishSpecies, float> SpecieProbabilityWeights
		{
			get
			{
				return this.m_location.FishSpeciesProbabilities.Multipliers;
			}
		}

		public Dictionary<LootsCollection, float> LootCollectionProbabilityWeights
		{
			get
			{
				return this.m_location.LootCollectionProbabilities.Multipliers;
			}
		}

		public FishingLocationFeatureDescription[] FeatureDescriptions
		{
			get
			{
				FishingLocationFeature[] features = m_location.LocationFeatures;
				// The result has the same length and order as the location's feature array.
				FishingLocationFeatureDescription[] descriptions = new FishingLocationFeatureDescription[features.Length];

				for (int i = 0; i < features.Length; ++i)
				{
					descriptions[i] = new FishingLocationFeatureDescription(features[i]);
				}

				return descriptions;
			}
		}
	}
}
