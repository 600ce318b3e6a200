/*
 * Three building ability types: LootCollectionUnlock carries no data, while the client and energy
 * bonuses hold an int through NativeAbility and print it in ToString.
 */
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class LootCollectionUnlock
    {
        public LootCollectionUnlock()
        {
        }

        public override string ToString()
        {
            return "LootCollectionUnlock";
        }
    }

    public class MaximumClientsBonus : NativeAbility<int>
    {
        public MaximumClientsBonus(int value) : base(value)
        {
        }

        public override string ToString()
        {
            return "MaximumClientsBonus: " + Value;
        }
    }

    public class MaximumEnergyBonus : NativeAbility<int>
    {
        public MaximumEnergyBonus(int value) : base(value)
        {
        }

        public override string ToString()
        {
            return "MaximumEnergyBonus: " + Value;
        }
    }
}
