/*
 * Holds one competitor's kept fish in the order they were caught. Bot appends to it and reads it
 * to weight species in species-count tournaments.
 */
using System.Collections.Generic;

namespace Minigame
{
	public class TournamentBag
	{
		private List<FishInstance> m_coughtFishes = new List<FishInstance>();

		public TournamentBag()
		{
		}


		public void AddFish(FishInstance fish)
		{
			m_coughtFishes.Add(fish);
		}


		public List<FishInstance> Fishes
		{
			get
			{
				// This returns the live list, so changes made by callers change the bag.
				return m_coughtFishes;
			}
		}
	}
}
