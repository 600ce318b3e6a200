/*
 * Profile item for fish food held in counted units. The count is kept in the raw record and a
 * species weighting is read from the catalog entry. New items start at 1 unit unless an amount is
 * given.
 */
namespace ZennoNix.UserProfile
{
    using ZennoNix.Catalog;
    using ZennoNix.UserProfile.JSONModel;
    using IxleNor;

    public class UPFishFood : UPBaseItem, IUPConsumableItem, IUPCountableItem
    {
        public UPFishFood(JMItem itemRaw) : base(itemRaw)
        {
        }

        public UPFishFood(global::ZennoNix.Catalog.FishFood item, int amount) : base(item)
        {
            Amount = amount;
        }

        public UPFishFood(global::ZennoNix.Catalog.FishFood item) : base(item)
        {
            Amount = 1;
        }

        public FishSpeciesProbabilityWeights FishSpeciesProbabilityWeightMult
        {
            get
            {
                // The catalog data is fetched through BaseItemType, so each read does an id
                // lookup.
                return ((global::ZennoNix.Catalog.FishFood)BaseItemType).AffectedFishSpecies;
            }
        }

        public int Amount
        {
            get
            {
                Debug.Assert(ItemRaw.amount != null, "ItemRaw.amount != null");
                // The cast throws InvalidOperationException when amount is null in a loaded
                // record.
                return (int)ItemRaw.amount;
            }

            set
            {
                ItemRaw.amount = value;
            }
        }

        public ICountableInventoryItem CountableType
        {
            get
            {
                return (global::ZennoNix.Catalog.FishFood)BaseItemType;
            }
        }

        public override string ToString()
        {
            return base.ToString() + "/amount: " + Amount;
        }
    }
}
