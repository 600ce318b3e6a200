/*
 * Wraps a FishFoodItem XML record as a countable catalog item sold singly. The constructor turns
 * its affected species list into a FishSpeciesProbabilityWeights once, so every later read shares
 * that one object.
 */
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class FishFood : BaseInventoryItem, ICountableInventoryItem
    {
        public FishFood(FishFoodItem xmlModel) : base(xmlModel.id, xmlModel.Cost,
            xmlModel.UnlockConditions.UnlockCondition, xmlModel.Title, xmlModel.AvailableInShop, xmlModel.Image)
        {
            XmlModel = xmlModel;
            AffectedFishSpecies = new FishSpeciesProbabilityWeights(XmlModel.AffectedFishSpecies);
        }

        /// <summary>
        /// Fixed at 1, unlike Baits, whose pack size is read from the XML.
        /// </summary>
        public int PackSize
        {
            get { return 1; }
        }

        public FishFoodItem XmlModel { get; private set; }
        public FishSpeciesProbabilityWeights AffectedFishSpecies { get; private set; }

        public override string ToString()
        {
            return XmlModel.id + "/" + Title + "\n\tDurationTime: " + XmlModel.DurationTime +
                   "\n\tConditionsVariants: " + UnlockConditionVariants + "\nAffectedFishSpecies:\n" +
                   AffectedFishSpecies;
        }
    }
}
