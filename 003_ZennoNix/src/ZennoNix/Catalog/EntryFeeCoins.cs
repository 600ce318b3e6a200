/*
 * Holds a coin amount used as a tournament entry fee, and labels it when printed.
 */
namespace ZennoNix.Catalog
{
    public class EntryFeeCoins
    {
        public EntryFeeCoins(int amount)
        {
            Amount = amount;
        }

        public int Amount { get; private set; }


        public override string ToString()
        {
            return "EntryFee-Coins: " + Amount;
        }
    }
}
