/*
 * Wraps a FoodItem XML record as a countable catalog item whose pack always holds a single unit.
 */
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class Food : BaseInventoryItem, ICountableInventoryItem
    {
        public Food(FoodItem xmlModel) : base(xmlModel.id, xmlModel.Cost, xmlModel.UnlockConditions.UnlockCondition,
            xmlModel.Title, xmlModel.AvailableInShop, xmlModel.Image)
        {
            XmlModel = xmlModel;
        }

        public int PackSize
        {
            get { return 1; }
        }

        public FoodItem XmlModel { get; private set; }

        public override string ToString()
        {
            // Unlike the other items' ToString, this omits Title and prints only the XML id, the
            // energy value and the unlock variants.
            return XmlModel.id + "\n\tStaminaBonus: " + XmlModel.EnergyBonus + "\n\tConditionsVariants: " +
                   UnlockConditionVariants;
        }
    }
}
