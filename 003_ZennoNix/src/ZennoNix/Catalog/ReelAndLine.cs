/*
 * Inventory reel-and-line item that passes id, cost, unlock conditions, title, shop flag and image
 * to BaseInventoryItem and keeps its XML record for line retrieve, strength and capacity.
 */
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class ReelAndLine : BaseInventoryItem
    {
        public ReelAndLine(ReelAndLineItem xmlModel) :
            base(xmlModel.id, xmlModel.Cost, xmlModel.UnlockConditions.UnlockCondition, xmlModel.Title, xmlModel.AvailableInShop, xmlModel.Image)
        {
            XmlModel = xmlModel;
        }

        public ReelAndLineItem XmlModel { get; private set; }

        public override string ToString()
        {
            // Title and UnlockConditionVariants come from BaseInventoryItem.
            return XmlModel.id + "/" + Title + "\n\tLineRetrieve: " + XmlModel.LineRetrieve + "\n\tLineStrength: " + XmlModel.LineStrength + "\n\tLineCapacity: " + XmlModel.LineCapacity + "\n\tConditionsVariants: " + UnlockConditionVariants;
        }
    }
}
