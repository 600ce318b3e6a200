/*
 * Gives catch logic the player's equipped rod, reel, bait or lure, and fish finder through virtual
 * properties, which BotInventoryWrapper overrides with bot gear. SetBait writes the choice back to
 * the equipped items and keeps bait and lure from both being set.
 */
using ZennoNix.Catalog;
using ZennoNix.UserProfile;

namespace Minigame
{
	public class InventoryWrapper
	{
		private UPEquippedItems m_equippedItems;

		public InventoryWrapper(UPEquippedItems equippedItems)
		{
			this.m_equippedItems = equippedItems;
		}

		public virtual UPRod Rod
		{
			get
			{
				return m_equippedItems.Rod;
			}
		}

		public virtual UPReelAndLine ReelAndLine
		{
			get
			{
				return m_equippedItems.Reel;
			}

		}

		public virtual BaitWrapper Bait
		{
			get
			{
				// If both bait and lure are equipped, the lure wins. If neither is equipped, the
				// result is null. A new wrapper is built on each read.
				BaitWrapper result = null;

				if (m_equippedItems.Baits != null)
				{
					result = new BaitWrapper(m_equippedItems.Baits);
					
				}

				if (m_equippedItems.Lure != null)
				{
					result = new BaitWrapper(m_equippedItems.Lure);
				}

				return result;
			}
		}

		public virtual UPFishFinder FishFinder
		{
			get
			{
				return m_equippedItems.FishFinder;
			}
		}

		/// <summary>
		/// The lure is checked before the bait, so a wrapper holding both ends with the bait
		/// equipped and the lure cleared.
		/// </summary>
		public void SetBait(BaitWrapper baitWrapper)
		{
			if (baitWrapper.Lure != null)
			{
				m_equippedItems.Baits = null;
				m_equippedItems.Lure = baitWrapper.Lure;
			}

			if (baitWrapper.Baits != null)
			{
				m_equippedItems.Baits = baitWrapper.Baits;
				m_equippedItems.Lure = null;
			}
		}
	}
}
