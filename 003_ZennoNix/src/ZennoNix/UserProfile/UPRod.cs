/*
 * Profile item for an equippable rod that keeps a broken flag in the raw record and reads power,
 * action and length from the catalog definition through BaseItemType. A new rod starts unbroken
 * unless a flag is given; a loaded one keeps its stored flag.
 */
namespace ZennoNix.UserProfile
{
    using ZennoNix.Catalog;
    using ZennoNix.UserProfile.JSONModel;
    using IxleNor;

    public class UPRod : UPBaseItem, IUPBrokenableItem, IUPEquippableItem
    {
        public UPRod(JMItem itemRaw) : base(itemRaw)
        {
        }

        public UPRod(global::ZennoNix.Catalog.Rod item, bool broken) : base(item)
        {
            Broken = broken;
        }

        public UPRod(global::ZennoNix.Catalog.Rod item) : base(item)
        {
            Broken = false;
        }

        public bool Broken
        {
            get
            {
                Debug.Assert(ItemRaw.broken != null, "ItemRaw.broken != null");
                // The cast throws InvalidOperationException when broken is null in a loaded
                // record.
                return (bool)ItemRaw.broken;
            }

            set
            {
                ItemRaw.broken = value;
            }
        }

        public float Power
        {
            get
            {
                return ((global::ZennoNix.Catalog.Rod)BaseItemType).XmlModel.Power;
            }
        }

        public float Action
        {
            get
            {
                return ((global::ZennoNix.Catalog.Rod)BaseItemType).XmlModel.Action;
            }
        }

        /// <summary>
        /// Only Length is virtual, so a subclass can replace this catalog value.
        /// </summary>
        public virtual float Length
        {
            get
            {
                return ((global::ZennoNix.Catalog.Rod)BaseItemType).XmlModel.Length;
            }
        }

        public override string ToString()
        {
            return base.ToString() + "/broken: " + Broken;
        }
    }
}
