/*
 * Wraps per-species catch statistics. Max weight and total pass straight to the raw record, while
 * the species is resolved once and has no setter.
 */
using ZennoNix.UserProfile.JSONModel;
using ZennoNix.Catalog;

namespace ZennoNix.UserProfile
{
	public class UPStatsFishSpecies
	{

		/// <summary>
		/// A new record starts with the given weight as its maximum and a total of zero.
		/// </summary>
		public UPStatsFishSpecies(FishSpecies fishSpicies, float weight)
		{
			StatsFishSpeciesRaw = new JMStatsFishSpecies { species = fishSpicies.XmlModel.id, max_weight = weight };
			m_fishSpecies = fishSpicies;
			Total = 0;
		}
		public UPStatsFishSpecies(JMStatsFishSpecies statsFishSpeciesRaw)
		{
			StatsFishSpeciesRaw = statsFishSpeciesRaw;
			m_fishSpecies = CatalogManager.Shared.FishSpeciesManager.GetFishSpecies (StatsFishSpeciesRaw.species);
		}

        public JMStatsFishSpecies StatsFishSpeciesRaw { get; private set; }

		private FishSpecies m_fishSpecies;

		public FishSpecies Species { get { return m_fishSpecies; } }

		public float MaxWeight { get{ return StatsFishSpeciesRaw.max_weight; } set{ StatsFishSpeciesRaw.max_weight = value; } }

		public int Total { get{ return StatsFishSpeciesRaw.total; } set{ StatsFishSpeciesRaw.total = value; } }

	}
}
