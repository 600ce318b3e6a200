/*
 * Holds catalog entries for fish. FishCollectionEntry pairs a species collection with a species
 * list that starts empty and is filled by callers through the Species list. FishSpeciesEntry
 * resolves its species by link id through CatalogManager.Shared.FishSpeciesManager when
 * constructed and copies the starting amount from the XML record.
 */
using System.Collections.Generic;
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
	public class FishCollectionEntry
	{
		public FishCollectionEntry (FishSpeciesCollection collection)
		{
			Collection = collection;
			Species = new List<FishSpeciesEntry>();
		}

		public FishSpeciesCollection Collection {
			get;
			private set;
		}

		public List<FishSpeciesEntry> Species {
			get;
			private set;
		}

		public override string ToString ()
		{
			return string.Format ("[FishCollectionEntry: Collection={0}, Species={1}]", Collection, Species);
		}
	}

	public class FishSpeciesEntry
	{
		public FishSpeciesEntry (LakeFishSpeciesListFishSpeciesEntry fishSpeciesEntry)
		{
			XmlModel = fishSpeciesEntry;
			// Resolving here means FishSpeciesManager must already exist on CatalogManager.Shared
			// when an entry is built.
			FishSpecies = CatalogManager.Shared.FishSpeciesManager.GetFishSpecies (XmlModel.FishSpeciesLink.id);
			StartAmount = XmlModel.StartAmount;
		}

		public FishSpecies FishSpecies {
			get;
			private set;
		}

		public LakeFishSpeciesListFishSpeciesEntry XmlModel {
			get;
			private set;
		}


		public FishSpeciesAmount StartAmount {
			get;
			private set;
		}

		public override string ToString ()
		{
			return "FishSpeciesEntry:\n\t" + FishSpecies +
					 "\n\tRestricted: " + XmlModel.Restricted +
					 "\n\tStartAmount: " + StartAmount;
		}
	}
}
