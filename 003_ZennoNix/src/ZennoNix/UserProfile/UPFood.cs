/*
 * Profile item for food held in counted units, stored in the record's nullable amount. A new item
 * starts at 1 unless a count is given; a loaded one keeps its stored value.
 */
namespace ZennoNix.UserProfile
{
    using ZennoNix.Catalog;
    using ZennoNix.UserProfile.JSONModel;
    using IxleNor;

    public class UPFood : UPBaseItem, IUPConsumableItem, IUPCountableItem
    {
        public UPFood(JMItem itemRaw) : base(itemRaw)
        {
        }

        public UPFood(global::ZennoNix.Catalog.Food item, int amount) : base(item)
        {
            Amount = amount;
        }

        public UPFood(global::ZennoNix.Catalog.Food item) : base(item)
        {
            Amount = 1;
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
                // Returns the same catalog object as BaseItemType, seen through the countable
                // interface.
                return (global::ZennoNix.Catalog.Food)BaseItemType;
            }
        }

        public override string ToString()
        {
            return base.ToString() + "/amount: " + Amount;
        }
    }
}
