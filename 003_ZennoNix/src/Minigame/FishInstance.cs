/*
 * A caught fish, holding its species plus the weight, strength and hard-roe flag set at creation.
 * Experience, release bonus, price and trophy status are computed from the species catalog data
 * each time they are read, so they follow any catalog change.
 */
using UnityEngine;
using ZennoNix.Catalog;
using ZennoNix.Catalog.XMLModel;
using FishSpecies = ZennoNix.Catalog.FishSpecies;
using ZennoNix.Common;
using ZennoNix.UserProfile;

namespace Minigame
{
	public class FishInstance : Catchable
	{
		private FishSpecies m_specie;
		private float m_strenght;
		private float m_weight;
		private bool m_hasHardRoe;

		public FishInstance(FishSpecies specie, float weight, float strenght, bool hasHardRoe)
		{
			this.m_specie = specie;
			this.m_weight = weight;
			this.m_strenght = strenght;
			this.m_hasHardRoe = hasHardRoe;
		}


		public override Asset CatchableAsset
		{
			get
			{
				return m_specie.XmlModel.Image;
			}
		}

		public override float Weight
		{
			get
			{
				return m_weight;
			}
		}

		public override float Strenght
		{
			get
			{
				return m_strenght;
			}
		}


		public override float Aggressiveness
		{
			get
			{
				return m_specie.XmlModel.Aggressiveness;
			}
		}

		public FishSpecies SpecieOfFish
		{
			get
			{
				return m_specie;
			}
		}

		public bool HasHardRoe
		{
			get
			{
				return m_hasHardRoe;
			}
		}


		public override int Experience
		{
			get
			{
				// Base species experience is scaled by weight over the species mean weight and
				// rounded up. With base 10, weight 3 and mean 2, that is ceil(15) = 15.
				return (int) Mathf.Ceil(m_specie.XmlModel.Experience * m_weight / MeanWeight);
			}
		}


		public int ExpBonus
		{
			get
			{
				// The release bonus is built on the rounded Experience value and rounded up again.
				return (int)Mathf.Ceil(Experience * CatchableGenerationConstants.FishExpBonusOnRelease);
			}
		}


		public int Price
		{
			get
			{
				// The sell price is floored to a whole number.
				return Mathf.FloorToInt(ZennoNix.Common.MiscLogicHelper.GetFishSellPrice(m_specie, m_weight, m_hasHardRoe));
			}
		}


		public bool IsTrothy
		{
			get
			{
				// The trophy threshold is a constant multiple of the distribution's scale times
				// shape. This is the same product that SpecieWeightMeanComparator uses to order
				// species.
				return m_weight > CatchableGenerationConstants.TrothyFishMult * m_specie.XmlModel.WeightDistribution.Scale * m_specie.XmlModel.WeightDistribution.Shape;
			}
		}


		public bool IsMonster
		{
			get
			{
				return m_specie.XmlModel.IsMonster;
			}
		}


		private float MeanWeight
		{
			get
			{
				return ZennoNix.Common.MiscLogicHelper.GetSpecieMeanWeight(m_specie);
			}
		}
	}
}
