/*
 * Wraps a FishFinderItem XML record as a chargeable catalog item whose charge capacity is read
 * from the record rather than fixed.
 */
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class FishFinder : BaseInventoryItem, IChargableInventoryItem
    {
        public FishFinder(FishFinderItem xmlModel) : base(xmlModel.id, xmlModel.Cost,
            xmlModel.UnlockConditions.UnlockCondition, xmlModel.Title, xmlModel.AvailableInShop, xmlModel.Image)
        {
            XmlModel = xmlModel;
        }

        public FishFinderItem XmlModel { get; private set; }

        public override string ToString()
        {
            return XmlModel.id + "/" + Title + "\n\tFishFinder: " + XmlModel.NumberOfUses + "\n\tProbabilityBonus: " +
                   XmlModel.ProbabilityBonus + "\n\tConditionsVariants: " + UnlockConditionVariants;
        }

        /// <summary>
        /// Capacity equals the XML NumberOfUses, which is the same value ToString prints under the
        /// FishFinder label.
        /// </summary>
        public int MaxCharge
        {
            get { return XmlModel.NumberOfUses; }
        }
    }
}
