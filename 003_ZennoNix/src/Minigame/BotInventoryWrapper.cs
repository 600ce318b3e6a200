/*
 * Builds a bot's inventory from a species weight table and a rod length instead of equipped items.
 * The reel and fish finder are always null.
 */
using System.Collections.Generic;
using ZennoNix.Catalog;
using ZennoNix.UserProfile;

namespace Minigame
{
	public class BotInventoryWrapper: InventoryWrapper
	{

		private UPRod m_rod;
		private BaitWrapper m_bait;

		/// <summary>
		/// A rod length of 0 leaves Rod null. Bot passes 0 for every tournament whose victory term
		/// is not TotalFishesWeight.
		/// </summary>
		public BotInventoryWrapper(Dictionary<FishSpecies, float> weights, float rodLength) : base(null)
		{
			if (rodLength == 0)
			{
			}
			else
			{
				m_rod = new UPRodBot(rodLength);
			}

			m_bait = new BotBaitWrapper(weights);
		}

		public override UPRod Rod
		{
			get
			{
				return m_rod;
			}
		}

		public override UPReelAndLine ReelAndLine
		{
			get
			{
				return null;
			}

		}

		public override BaitWrapper Bait
		{
			get
			{
				return m_bait;
			}
		}

		public override UPFishFinder FishFinder
		{
			get
			{
				return null;
			}
		}
	}


}
