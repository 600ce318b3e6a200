/*
 * Wraps a DrinkItem XML record as a countable catalog item whose pack always holds a single unit.
 */
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class Drink : BaseInventoryItem, ICountableInventoryItem
    {
        public Drink(DrinkItem xmlModel) : base(xmlModel.id, xmlModel.Cost, xmlModel.UnlockConditions.UnlockCondition,
            xmlModel.Title, xmlModel.AvailableInShop, xmlModel.Image)
        {
            XmlModel = xmlModel;
        }

        public int PackSize
        {
            get { return 1; }
        }

        public DrinkItem XmlModel { get; private set; }

        public override string ToString()
        {
            // Prints the XML StaminaBonus value; UnlockConditionVariants prints as empty until
            // SetCrossReferences has run, because concatenating null yields an empty string.
            return XmlModel.id + "/" + Title + "\n\tEnergyBonus:" + XmlModel.StaminaBonus +
                   "\n\tConditionsVariants: " + UnlockConditionVariants;
        }
    }
}
