/*
 * Wraps one fish species entry. The image path is checked at construction, and the species' unlock
 * conditions are built later in the catalog's cross-reference pass.
 */
using System;
using ZennoNix.Catalog.XMLModel;
using IxleNor;

namespace ZennoNix.Catalog
{
    public class FishSpecies
    {
        public FishSpecies(ZennoNix.Catalog.XMLModel.FishSpecies xmlModel) {
            XmlModel = xmlModel;
            // The path check is skipped for a null model. SetCrossReferences and ToString still
            // read XmlModel and would throw on null.
            if (xmlModel != null)
            {
                Debug.Assert(XmlModel.Image.Path == null || XmlModel.Image.Path.Contains("\\") == false, "Invalid image url");
            }
        }

        public void SetCrossReferences()
        {
            // UnlockConditions must be present in the XML, or this line throws
            // NullReferenceException.
            UnlockConditionVariants = new UnlockConditionVariants(XmlModel.UnlockConditions.UnlockCondition);
        }

        public ZennoNix.Catalog.XMLModel.FishSpecies XmlModel { get; private set; }
        public UnlockConditionVariants UnlockConditionVariants { get; private set; }

        public override string ToString()
        {
            // Before SetCrossReferences, UnlockConditionVariants is null and concatenates as an
            // empty string. BuyingPrice.Cost and Image must be present, or this throws.
            return (XmlModel.id + 
                    "\n\tAvailableInShop: " + XmlModel.AvailableInShop +
                    "\n\tStrength: " + XmlModel.Strength +
                    "\n\tAggressiveness: " + XmlModel.Aggressiveness +
                    "\n\tBuyingPrice:" + XmlModel.BuyingPrice.Cost.Money + "/" + XmlModel.BuyingPrice.Cost.Coins +
                    "\n\tUnlockConditionsVariants: " + UnlockConditionVariants +
                    "\n\tPath: " + XmlModel.Image.Path);
        }
    }
}
