/*
 * Profile item for a fish finder that keeps its remaining charge in the raw record and reads its
 * probability bonus from the catalog definition. A new item starts fully charged at the catalog
 * MaxCharge unless a charge is given; loaded records keep their stored charge.
 */
namespace ZennoNix.UserProfile
{
    using ZennoNix.Catalog;
    using ZennoNix.UserProfile.JSONModel;
    using IxleNor;

    public class UPFishFinder : UPBaseItem, IUPChargableItem, IUPEquippableItem
    {
        public UPFishFinder(JMItem itemRaw) : base(itemRaw)
        {
        }

        public UPFishFinder(global::ZennoNix.Catalog.FishFinder item, int charge) : base(item)
        {
            Charge = charge;
        }

        public UPFishFinder(global::ZennoNix.Catalog.FishFinder item) : base(item)
        {
            Charge = item.MaxCharge;
        }

        public float ProbabilityBonus
        {
            get
            {
                return ((global::ZennoNix.Catalog.FishFinder)BaseItemType).XmlModel.ProbabilityBonus;
            }
        }

        public override string ToString()
        {
            return base.ToString() + "/charge: " + Charge;
        }

        public int Charge
        {
            get
            {
                Debug.Assert(ItemRaw.charge != null, "ItemRaw.charge != null");
                // The nullable cast throws InvalidOperationException when charge is missing from
                // the record.
                return (int)ItemRaw.charge;
            }

            set
            {
                ItemRaw.charge = value;
            }
        }

        public IChargableInventoryItem ChargableType
        {
            get
            {
                // Returns the same catalog object as BaseItemType, exposed through the chargeable
                // interface.
                return (global::ZennoNix.Catalog.FishFinder)BaseItemType;
            }
        }
    }
}
