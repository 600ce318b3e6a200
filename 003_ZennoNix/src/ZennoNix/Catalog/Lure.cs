/*
 * Inventory lure that hands its shared fields to BaseInventoryItem, fixes PackSize at 1, and turns
 * its species list into fish species probability weights at construction.
 */
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
	public class Lure : BaseInventoryItem, ICountableInventoryItem
	{
		/// <summary>
		/// UnlockConditions is dereferenced here, before the body runs.
		/// </summary>
		public Lure(LureItem xmlModel) : base(xmlModel.id, xmlModel.Cost, xmlModel.UnlockConditions.UnlockCondition, xmlModel.Title, xmlModel.AvailableInShop, xmlModel.Image)
		{
			XmlModel = xmlModel;
			// Built from SpeciesList during construction, so the species it names must already
			// resolve.
			AffectedFishSpecies = new FishSpeciesProbabilityWeights(XmlModel.SpeciesList);
		}

		public int PackSize
		{
			get { return 1; }
		}

		public LureItem XmlModel { get; private set; }

		public FishSpeciesProbabilityWeights AffectedFishSpecies { get; private set; }

		public override string ToString()
		{
			return XmlModel.id + "/" + Title + "\nConditionsVariants: " + UnlockConditionVariants + 
				"\nFishSpecies:\n" + AffectedFishSpecies;
		}
	}
}
