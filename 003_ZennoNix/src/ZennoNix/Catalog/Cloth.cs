/*
 * Wraps a ClothItem XML record as a plain catalog item with no pack size or charge; everything
 * except XmlModel comes from BaseInventoryItem.
 */
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class Cloth : BaseInventoryItem
    {
        public Cloth(ClothItem xmlModel) : base(xmlModel.id, xmlModel.Cost, xmlModel.UnlockConditions.UnlockCondition,
            xmlModel.Title, xmlModel.AvailableInShop, xmlModel.Image)
        {
            XmlModel = xmlModel;
        }

        public ClothItem XmlModel { get; private set; }

        public override string ToString()
        {
            return XmlModel.id + "/" + Title + "ConditionsVariants: " + UnlockConditionVariants;
        }
    }
}
