/*
 * Turns a location's XML list of species multipliers into a lookup from resolved FishSpecies
 * objects to float weights.
 */
using System.Collections.Generic;
using System.Linq;
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class FishSpeciesProbabilityWeights
    {
        /// <summary>
        /// This resolves species through CatalogManager.Shared, so it is built only inside
        /// FishingLocation.SetCrossReferences. Dictionary.Add throws ArgumentException if one
        /// species is listed twice.
        /// </summary>
        public FishSpeciesProbabilityWeights(ZennoNix.Catalog.XMLModel.FishSpeciesMultipliers xmlModel) {
            Multipliers = new Dictionary<FishSpecies, float>();
            foreach (FishSpeciesMultiplier item in xmlModel.FishSpeciesMultiplier){
                Multipliers.Add(CatalogManager.Shared.FishSpeciesManager.GetFishSpecies(item.FishSpeciesLink.id), item.Multiplier);
            }
        }

        public Dictionary<FishSpecies, float> Multipliers { get; private set; }

        public override string ToString()
        {
            // Example output: "FishSpeciesProbabilityWeights:\n" followed by "\n\tpike/1.5" for
            // each entry.
            return Multipliers.Aggregate("FishSpeciesProbabilityWeights:\n", (current, multiplier) => current + ("\n\t" + multiplier.Key.XmlModel.id + "/" + multiplier.Value));
        }
    }
}
