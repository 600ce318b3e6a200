/*
 * Loads in two phases: the constructor only stores the XML record, and SetCrossReferences later
 * resolves the loot links through LootsManager and builds the Reward.
 */
using System;
using System.Linq;
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
	public class LootsCollection
	{
		public LootsCollection(XMLModel.LootsCollection xmlModel)
		{
			XmlModel = xmlModel;
		}

		public XMLModel.LootsCollection XmlModel { get; private set; }

		public Loot[] Loots { get; private set; }

		public Reward Reward { get; private set; }

		public void SetCrossReferences()
		{
			// Each link id must exist in LootsManager, or its lookup fails.
			Loots = Array.ConvertAll(XmlModel.Loots.LootLink, item => CatalogManager.Shared.LootsManager.GetLoot(item.id));
			Reward = new Reward(XmlModel.Reward);
		}

		public override string ToString()
		{
			string serealizedModel = XmlModel.id;
				serealizedModel += "\nReward: " + Reward;
				serealizedModel += "\nAggressiveness: " + XmlModel.Aggressiveness;
				serealizedModel += "\nExperienceValue: " + XmlModel.ExperienceValue;
				serealizedModel += "\nWeight: " + XmlModel.Weight;
				// Before SetCrossReferences runs, Loots is null and Aggregate throws
				// ArgumentNullException.
				return Loots.Aggregate(serealizedModel + "\nLoots:", (current, item) => current + ("\n\t" + item));
		}
	}
}
