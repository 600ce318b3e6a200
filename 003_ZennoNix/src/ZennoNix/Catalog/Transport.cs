/*
 * Transport item that passes its shared fields to BaseInventoryItem and keeps its XML record.
 */
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class Transport : BaseInventoryItem
    {
        public Transport(TransportItem xmlModel) :
            base(xmlModel.id, xmlModel.Cost, xmlModel.UnlockConditions.UnlockCondition, xmlModel.Title, xmlModel.AvailableInShop, xmlModel.Image)
        {
            XmlModel = xmlModel;
        }

        public TransportItem XmlModel { get; private set; }

        public override string ToString()
        {
            // Title and UnlockConditionVariants come from BaseInventoryItem.
            return XmlModel.id + "/" + Title +
                                     "\nConditionsVariants: " + UnlockConditionVariants;
        }
    }
}
