/*
 * Presents either a bait stack or a lure through one interface, so callers can read species
 * multipliers, amount and image without knowing which is equipped. Each getter checks bait first,
 * then lure. When neither is set, the getter raises a debug assertion and returns null or 0. The
 * protected constructor leaves both empty, for subclasses that override the virtual multipliers
 * property.
 */
using ZennoNix.Catalog;
using ZennoNix.Catalog.XMLModel;
using FishSpecies = ZennoNix.Catalog.FishSpecies;
using ZennoNix.UserProfile;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Minigame
{

	public class BaitWrapper

	{
		private UPBaits m_baits;
		private UPLure m_lure;

		protected BaitWrapper()
		{
		}

		public BaitWrapper(UPBaits baits)
		{
			this.m_baits = baits;
		}

		public BaitWrapper(UPLure lure)
		{
			this.m_lure = lure;
		}

		/// <summary>
		/// Compares base item type IDs. When both fields are set, the lure's ID replaces the
		/// bait's.
		/// </summary>
		public bool Equals(BaitWrapper other)
		{
			string id = string.Empty;

			if (other == null)
			{
				return false;
			}

			if (m_baits != null)
			{
				id = m_baits.BaseItemType.ID;
			}

			if (m_lure != null)
			{
				id = m_lure.BaseItemType.ID;
			}

			string otherID = "other";

			if (other.m_baits != null)
			{
				otherID = other.m_baits.BaseItemType.ID;
			}

			if (other.m_lure != null)
			{
				otherID = other.m_lure.BaseItemType.ID;
			}

			return otherID.Equals(id);
		}



		/// <summary>
		/// Subclasses override this to supply multipliers without any owned item behind them.
		/// </summary>
		public virtual Dictionary<FishSpecies, float> FishSpeciesProbabilityWeightsMult

		{

			get
			{
				if (m_baits != null)
				{
					return m_baits.FishSpeciesProbabilityWeightMult.Multipliers;
				}
				
				if (m_lure != null)
				{
					return m_lure.FishSpeciesProbabilityWeightMult.Multipliers;
				}

				IxleNor.Debug.Assert(false, "Imposable execution path");
				return null;
			}

		}



		public int Amount
		{
			get
			{
				if (m_baits != null)
				{
					return m_baits.Amount;
				}

				if (m_lure != null)
				{
					return m_lure.Amount;
				}
				IxleNor.Debug.Assert(false, "Imposable execution path");
				return 0;
			}
		}

		public Asset Image
		{
			get
			{
				if (m_baits != null)
				{
					return this.m_baits.BaseItemType.Image;
				}

				if (m_lure != null)
				{
					return this.m_lure.BaseItemType.Image;
				}
				IxleNor.Debug.Assert(false, "Imposable execution path");
				return null;
			}
		}

		/// <summary>
		/// This is true only for a bait stack. Lure-backed wrappers and those with neither set
		/// report false.
		/// </summary>
		public bool IsBait
		{
			get
			{
				return m_baits != null;
			}
		}

		public UPBaits Baits
		{
			get
			{
				return m_baits;
			}
		}

		public UPLure Lure
		{
			get
			{
				return m_lure;
			}
		}
	}

}
