/*
 * Inventory rod that passes its shared fields to BaseInventoryItem and keeps the XML record for
 * power, action and length.
 */
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class Rod : BaseInventoryItem
    {
        public Rod(RodItem xmlModel) :
            base(xmlModel.id, xmlModel.Cost, xmlModel.UnlockConditions.UnlockCondition, xmlModel.Title, xmlModel.AvailableInShop, xmlModel.Image)
        {
            XmlModel = xmlModel;
        }

        public RodItem XmlModel { get; private set; }

        public override string ToString()
        {
            // Title and UnlockConditionVariants come from BaseInventoryItem.
            return XmlModel.id + "/" + Title + "\n\tPower: " + XmlModel.Power + "\n\tAction: " + XmlModel.Action + "\n\tLength: " + XmlModel.Length + "\n\tConditionsVariants: " + UnlockConditionVariants;
        }
    }
}
