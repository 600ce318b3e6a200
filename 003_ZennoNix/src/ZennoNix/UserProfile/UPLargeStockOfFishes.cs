using UnityEngine;

using ZennoNix.Catalog;
using ZennoNix.UserProfile.JSONModel;

namespace ZennoNix.UserProfile {
	/// <summary>
	/// Represents a large stock of fishes of a certain fish species in user's inventory.
	/// </summary>
	/// <remarks>
	/// Handles proxying of BSON serialization object in users profile.
	/// </remarks>
	public class UPLargeStockOfFishes {
		FishSpecies m_fishSpecies;


		/// <summary>
		/// A new stock starts with count 1 and its raw species set from the catalogue entry's id.
		/// </summary>
		public UPLargeStockOfFishes(FishSpecies fishSpecies) {
			LargeStockOfFishesRaw = new JMLargeStockOfFishes { species = fishSpecies.XmlModel.id, count = 1 };
			m_fishSpecies = fishSpecies;
		}

		public UPLargeStockOfFishes(JMLargeStockOfFishes raw) {
			LargeStockOfFishesRaw = raw;
			// The raw entry is assigned first because SetSpecies writes back into it.
			SetSpecies(LargeStockOfFishesRaw.species);
		}


		public JMLargeStockOfFishes LargeStockOfFishesRaw { get; private set; }

		public int Count { 
			get { return LargeStockOfFishesRaw.count; }
			set { LargeStockOfFishesRaw.count = value; }
		}

		public FishSpecies Species {
			get { return m_fishSpecies; }
			set { SetSpecies(value); }
		}


		/// <summary>
		/// Both setters keep the catalogue species and the stored species id in step.
		/// </summary>
		void SetSpecies(string speciesId) { 
			m_fishSpecies = CatalogManager.Shared.FishSpeciesManager.GetFishSpecies(speciesId);
			LargeStockOfFishesRaw.species = speciesId;
		}
		
		void SetSpecies(FishSpecies species) {
			m_fishSpecies = species;
			LargeStockOfFishesRaw.species = species.XmlModel.id;
		}


		public override string ToString() {
			return string.Format("[UPLargeStockOfFishes: Count={0}, Species={1}]", Count, Species);
		}
	}
}
