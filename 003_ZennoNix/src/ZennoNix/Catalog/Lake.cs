/*
 * Lake map built in two phases. The constructor keeps the XML model, passes its building and plant
 * slots to the base map and converts the buying cost. SetCrossReferences later fills unlock
 * conditions, fish species, loot weights and fish collections, which depend on other catalog data.
 * GenerateLakeCollections groups the lake's unrestricted fish species by the global fish-species
 * collection each one belongs to.
 */
namespace ZennoNix.Catalog
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using XmlModel = ZennoNix.Catalog.XMLModel.Lake;
	
	public class Lake : BaseMap
	{
		public Lake (XmlModel xmlModel) : base (xmlModel.BuildingSlots, xmlModel.PlantSlots)
		{
			XmlModel = xmlModel;
			Cost = new InventoryItemCost (XmlModel.BuyingCost.Cost);
		}

		public XmlModel XmlModel { get; private set; }

		public InventoryItemCost Cost { get; private set; }

		public UnlockConditionVariants UnlockConditionVariants { get; private set; }

		public FishSpeciesEntry[] FishSpecies { get; private set; }

        public LootCollectionProbabilityWeights LootCollectionProbabilities { get; private set; }

        public FishCollectionEntry[] FishCollections { get; private set; }

		/// <summary>
		/// Must run after the fish-species collection manager in CatalogManager.Shared is loaded,
		/// since GenerateLakeCollections reads it.
		/// </summary>
		public void SetCrossReferences ()
		{
			UnlockConditionVariants = new UnlockConditionVariants (XmlModel.UnlockConditions.UnlockCondition);

			// FishSpecies has to be assigned before GenerateLakeCollections runs, because that
			// method iterates this lake's FishSpecies.
			FishSpecies = Array.ConvertAll (XmlModel.FishSpeciesList.FishSpeciesEntry,
				delegate (XMLModel.LakeFishSpeciesListFishSpeciesEntry item) {
					return new FishSpeciesEntry (item);
				});

            LootCollectionProbabilities = new LootCollectionProbabilityWeights(XmlModel.LootsCollectionsList);

            FishCollections = GenerateLakeCollections(this);
		}

        static private FishCollectionEntry[] GenerateLakeCollections(Lake lakeInfo)
        {
            // Restructure fish species collections

            var fishToCollections = new Dictionary<FishSpecies, FishSpeciesCollection>();
            // Inverts all collections into a fish-to-collection lookup; a fish listed in two
            // collections trips the assert, and the later collection overwrites the earlier one.
            foreach (var col in CatalogManager.Shared.FishSpeciesCollectionManager.GetAllFishSpeciesCollections())
            {
                foreach (var fish in col.FishSpecies)
                {
                    IxleNor.Debug.Assert(!fishToCollections.ContainsKey(fish), "Duplicate collection for fish specie", "specie: {0}, collection: {1}", fish, col);

                    fishToCollections[fish] = col;
                }
            }

            // Form groups of lake fish species using already loaded collections

            var lakeCollections = new List<FishCollectionEntry>();
            // Maps each global collection to the single lake entry for it, so fish of the same
            // collection land in one group; lakeCollections keeps the groups in order of first
            // appearance.
            var newCollectionForFish = new Dictionary<FishSpeciesCollection, FishCollectionEntry>();

            foreach (var entry in lakeInfo.FishSpecies)
            {
                // Restricted species are left out of every group.
                if (entry.XmlModel.Restricted) continue;

                FishSpeciesCollection collection = null;
                // A fish with no collection is asserted on and then skipped rather than grouped.
                if (!fishToCollections.TryGetValue(entry.FishSpecies, out collection))
                {
                    IxleNor.Debug.Assert(false, "Fish in lake is not present in any collection", "lake: {0} fish: {1}", lakeInfo.XmlModel.Name, entry);
                    continue;
                }

                FishCollectionEntry lakeCollection;
                if (!newCollectionForFish.TryGetValue(collection, out lakeCollection))
                {
                    lakeCollection = new FishCollectionEntry(collection);
                    lakeCollections.Add(lakeCollection);
                    newCollectionForFish[collection] = lakeCollection;
                }
                // Example: collection C holds A and B, and collection E holds D; lake fish A, D, B
                // give the groups [C: A, B] and [E: D].
                lakeCollection.Species.Add(entry);
            }

            // Test for validity

            foreach (var lakeCollection in lakeCollections)
            {
                // Each group must contain every species of its collection, so a lake holding only
                // A from C fails this check.
                IxleNor.Debug.Assert(
                    lakeCollection.Collection.FishSpecies.Length == lakeCollection.Species.Count,
                    "Lake contains invalid amount of fishes of collection.",
                    "Lake: {0} \nCollection: {1} \nExpected: {2}. Actual: {3}",
                    lakeInfo.XmlModel.Name,
                    lakeCollection.Collection,
                    lakeCollection.Collection.FishSpecies.Length,
                    lakeCollection.Species.Count);

                IxleNor.Debug.Assert(lakeCollection.Species.Count <= 4, "Maximum of 4 fish in collection allowed", "lake: {0} collection: {1}", lakeInfo.XmlModel.Name, lakeCollection.Collection);
            }

            return lakeCollections.ToArray();
        }

		public override string ToString ()
		{
			var result = 
			    XmlModel.id + "\n\t" + 
			    base.ToString () + "\n\t" +
                "InventoryItemCost: " + Cost + "\n\t" + 
			    "UnlockConditionVariants: " + UnlockConditionVariants + "\n\t" +
			    "FishSpecies: ";

            result += "\nLootCollectionProbabilities: " + LootCollectionProbabilities;

		    // FishSpecies is null until SetCrossReferences has run, so this needs that call first.
		    return FishSpecies.Aggregate (result, (current, item) => current + ("\n\t\t" + item));
		}
	}
}
