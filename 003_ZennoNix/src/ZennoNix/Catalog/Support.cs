/*
 * Inventory support item that passes its shared fields to BaseInventoryItem and keeps the XML
 * record for its efficiency value.
 */
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class Support : BaseInventoryItem
    {
        public Support(SupportItem xmlModel) :
            base(xmlModel.id, xmlModel.Cost, xmlModel.UnlockConditions.UnlockCondition, xmlModel.Title, xmlModel.AvailableInShop, xmlModel.Image)
        {
            XmlModel = xmlModel;
        }

        public SupportItem XmlModel { get; private set; }

        public override string ToString()
        {
            // Title and UnlockConditionVariants come from BaseInventoryItem.
            return XmlModel.id + "/" + Title + "\n\tConditionsVariants: " + UnlockConditionVariants + "\n\tEfficienty: " + XmlModel.Efficienty;
        }
    }
}
