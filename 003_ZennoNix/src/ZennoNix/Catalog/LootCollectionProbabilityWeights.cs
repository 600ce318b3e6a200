/*
 * Maps each linked loots collection to its float multiplier, resolving links through
 * CatalogManager.Shared.LootsCollectionsManager at construction.
 */
using System.Collections.Generic;
using System.Linq;
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
	public class LootCollectionProbabilityWeights
	{
		public LootCollectionProbabilityWeights(LootCollectionMultipliers xmlModel)
		{
			Multipliers = new Dictionary<LootsCollection, float>();
			// A null multiplier list leaves the dictionary empty.
			if(xmlModel.LootCollectionMultiplier != null)
				foreach (LootCollectionMultiplier multiplier in xmlModel.LootCollectionMultiplier)
				{
					// Keys are the shared LootsCollection instances, so two links to one id make
					// Add throw ArgumentException.
					Multipliers.Add(CatalogManager.Shared.LootsCollectionsManager.GetLootsCollection(multiplier.LootCollectionLink.id), multiplier.Multiplier);
				}
		}

		public Dictionary<LootsCollection, float> Multipliers { get; private set; }

		public override string ToString()
		{
			return Multipliers.Aggregate("LootCollectionProbabilityWeights:\n", (current, multiplier) => current + ("\n\t" + multiplier.Key.XmlModel.id + "/" + multiplier.Value));
		}
	}
}
