/*
 * Profile item for a Drink entry that counts how many units the user holds, stored in the record's
 * nullable amount. Loaded records keep their stored amount; new ones start at 1 unless a count is
 * given.
 */
namespace ZennoNix.UserProfile
{
    using ZennoNix.Catalog;
    using ZennoNix.UserProfile.JSONModel;
    using IxleNor;

    public class UPDrink : UPBaseItem, IUPConsumableItem, IUPCountableItem
    {
        public UPDrink(JMItem itemRaw) : base(itemRaw)
        {
        }

        public UPDrink(Drink item, int amount) : base(item)
        {
            Amount = amount;
        }

        public UPDrink(Drink item) : base(item)
        {
            Amount = 1;
        }

        public int Amount
        {
            get
            {
                Debug.Assert(ItemRaw.amount != null, "ItemRaw.amount != null");
                // The nullable cast throws InvalidOperationException when amount is null, as in a
                // loaded record that lacks it.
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
                return (Drink) BaseItemType;
            }
        }

        public override string ToString()
        {
            return base.ToString() + "/amount: " + Amount;
        }
    }
}
