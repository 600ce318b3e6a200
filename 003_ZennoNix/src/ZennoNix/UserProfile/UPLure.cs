/*
 * Profile item for a lure that is both counted and equippable. It keeps its count in the raw
 * record and reads its species weighting from the catalog entry. New lures start at amount 1
 * unless one is given.
 */
namespace ZennoNix.UserProfile
{
    using ZennoNix.Catalog;
    using ZennoNix.UserProfile.JSONModel;
    using IxleNor;

    public class UPLure : UPBaseItem, IUPCountableItem, IUPEquippableItem
    {
        public UPLure(JMItem itemRaw) : base(itemRaw)
        {
        }

        public UPLure(global::ZennoNix.Catalog.Lure item, int amount) : base(item)
        {
            Amount = amount;
        }

        public UPLure(global::ZennoNix.Catalog.Lure item) : base(item)
        {
            Amount = 1;
        }

        public FishSpeciesProbabilityWeights FishSpeciesProbabilityWeightMult
        {
            get
            {
                // Each read goes through BaseItemType, so the catalog lookup by id runs every
                // time.
                return ((global::ZennoNix.Catalog.Lure)BaseItemType).AffectedFishSpecies;
            }
        }

        public int Amount
        {
            get
            {
                Debug.Assert(ItemRaw.amount != null, "ItemRaw.amount != null");
                // The cast throws InvalidOperationException when amount is null.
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
                return (global::ZennoNix.Catalog.Lure)BaseItemType;
            }
        }

        public override string ToString()
        {
            return base.ToString() + "/amount: " + Amount;
        }
    }
}
