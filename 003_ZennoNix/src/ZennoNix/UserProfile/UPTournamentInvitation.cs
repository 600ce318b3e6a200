/*
 * Profile item for tournament invitations held in counted units, stored in the record's nullable
 * amount. It is countable but not consumable. New items start at 1 unless an amount is given.
 */
namespace ZennoNix.UserProfile
{
    using Catalog;
    using JSONModel;
    using IxleNor;

    public class UPTournamentInvitation : UPBaseItem, IUPCountableItem
    {
        public UPTournamentInvitation(JMItem itemRaw) : base(itemRaw)
        {
        }

        public UPTournamentInvitation(global::ZennoNix.Catalog.TournamentInvitation item, int amount) : base(item)
        {
            Amount = amount;
        }

        public UPTournamentInvitation(global::ZennoNix.Catalog.TournamentInvitation item) : base(item)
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
                // Returns the same catalog object as BaseItemType, exposed through the countable
                // interface.
                return (global::ZennoNix.Catalog.TournamentInvitation)BaseItemType;
            }
        }

        public override string ToString()
        {
            return base.ToString() + "/amount: " + Amount;
        }
    }
}
