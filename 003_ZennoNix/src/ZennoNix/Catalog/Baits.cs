/*
 * Wraps a BaitsItem XML record as a countable catalog item. The common fields go to
 * BaseInventoryItem, and the species list becomes a FishSpeciesProbabilityWeights built once in
 * the constructor.
 */
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class Baits : BaseInventoryItem, ICountableInventoryItem
    {
        public Baits(BaitsItem xmlModel) : base(xmlModel.id, xmlModel.Cost, xmlModel.UnlockConditions.UnlockCondition,
            xmlModel.Title, xmlModel.AvailableInShop, xmlModel.Image)
        {
            XmlModel = xmlModel;
            FishSpecies = new FishSpeciesProbabilityWeights(XmlModel.SpeciesList);
        }

        /// <summary>
        /// One pack holds the XML Number count, unlike drinks, fish food and food, whose pack size
        /// is fixed at 1.
        /// </summary>
        public int PackSize
        {
            get { return XmlModel.Number; }
        }

        public BaitsItem XmlModel { get; private set; }
        public FishSpeciesProbabilityWeights FishSpecies { get; private set; }

        public override string ToString()
        {
            return XmlModel.id + "/" + Title + "\n\tNumber: " + XmlModel.Number + "\nSpecies:ConditionsVariants: " +
                   UnlockConditionVariants + "\n" + FishSpecies;
        }
    }
}
