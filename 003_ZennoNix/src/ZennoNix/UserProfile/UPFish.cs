/*
 * Wraps a raw JMFish with typed access: weight and roe pass straight through to the raw object,
 * while the species is held twice, as the raw id string and as the resolved FishSpecies. Both
 * SetSpecies overloads update that pair together, and the raw-object constructor resolves the id
 * through the shared catalog.
 */
using UnityEngine;

using ZennoNix.Catalog;
using ZennoNix.UserProfile.JSONModel;

namespace ZennoNix.UserProfile {
	/// <summary>
	/// Represents a fish resource in user's inventory.
	/// </summary>
	/// <remarks>
	/// Handles proxying of BSON serialization object in users profile.
	/// </remarks>
	public class UPFish {
		readonly JMFish m_fishRaw;
		FishSpecies m_fishSpecies;

		
		/// <summary>
		/// Only species is set on the new raw object; weight and roe stay as JMFish initializes
		/// them.
		/// </summary>
		public UPFish(FishSpecies fishSpecies) {
			m_fishRaw = new JMFish { species = fishSpecies.XmlModel.id };
			m_fishSpecies = fishSpecies;
		}

		public UPFish(JMFish fishRaw) {
			m_fishRaw = fishRaw;
			SetSpecies(m_fishRaw.species);
		}


		public JMFish FishRaw { get { return m_fishRaw; } }


		public FishSpecies Species { 
			get { return m_fishSpecies; }
			set { SetSpecies(value); }
		}

		public float Weight {
			get { return m_fishRaw.weight; }
			set { m_fishRaw.weight = value; }
		}

		public bool Roe {
			get { return m_fishRaw.roe; }
			set { m_fishRaw.roe = value; }
		}


		void SetSpecies(string speciesId) { 
			m_fishSpecies = CatalogManager.Shared.FishSpeciesManager.GetFishSpecies(speciesId);
			m_fishRaw.species = speciesId;
		}
		
		void SetSpecies(FishSpecies species) {
			m_fishSpecies = species;
			m_fishRaw.species = species.XmlModel.id;
		}


		public override string ToString() {
			return string.Format("[UPFish: Species={0}, Weight={1}, Roe={2}]", Species, Weight, Roe);
		}
	}
}
