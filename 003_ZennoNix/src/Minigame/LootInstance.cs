/*
 * A non-fish catch that pairs a catalog loot item with weight, aggressiveness, strength and
 * experience fixed at construction. Unlike FishInstance, it takes nothing from catalog data except
 * the image.
 */
using UnityEngine;
using ZennoNix.Catalog;
using ZennoNix.Catalog.XMLModel;
using Loot = ZennoNix.Catalog.Loot;
using ZennoNix.UserProfile;

namespace Minigame
{
	public class LootInstance : Catchable
	{
		private Loot m_loot;
		private float m_strenght;
		private float m_weight;
		private float m_aggressiveness;
		private int m_experience;

		/// <summary>
		/// Aggressiveness comes before strength in the parameters, so check the argument order at
		/// call sites.
		/// </summary>
		public LootInstance(Loot loot, float weight, float aggressiveness, float strenght, int experience)
		{
			this.m_loot = loot;
			this.m_weight = weight;
			this.m_strenght = strenght;
			this.m_aggressiveness = aggressiveness;
			this.m_experience = experience;
		}

		public override Asset CatchableAsset
		{
			get
			{
				return m_loot.XmlModel.Image;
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
				return m_aggressiveness;
			}
		}


		public override int Experience
		{
			get
			{
				return m_experience;
			}
		}

		public Loot LootItem
		{
			get
			{
				return m_loot;
			}
		}
	}
}
