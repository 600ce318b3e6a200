using System.Collections.Generic;
using ZennoNix.Catalog;
using ZennoNix.UserProfile;

namespace Minigame
{
	/*
	* Simplified bait wrapper just for bots. Gets weights from outside.
	* 
	*/
	public class BotBaitWrapper: BaitWrapper
	{
		Dictionary<FishSpecies, float> m_weights;

		/// <summary>
		/// The dictionary is kept by reference, not copied.
		/// </summary>
		public BotBaitWrapper(Dictionary<FishSpecies, float> weights)
		{
			m_weights = weights;
		}

		public override Dictionary<FishSpecies, float> FishSpeciesProbabilityWeightsMult
		{

			get
			{
				return m_weights;
			}

		}
	}
}
