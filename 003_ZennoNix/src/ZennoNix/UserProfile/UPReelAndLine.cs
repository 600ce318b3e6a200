/*
 * Profile item for an equippable reel with line that records a broken flag in the raw record and
 * reads its line figures from the catalog definition. New items start unbroken unless a flag is
 * given; loaded ones keep their stored value. The three float properties each cast BaseItemType
 * and read its XmlModel, so every read does a catalog lookup by id.
 */
namespace ZennoNix.UserProfile
{
    using ZennoNix.Catalog;
    using ZennoNix.UserProfile.JSONModel;
    using IxleNor;

    public class UPReelAndLine : UPBaseItem, IUPBrokenableItem, IUPEquippableItem
    {
        public UPReelAndLine(JMItem itemRaw) : base(itemRaw)
        {
        }

        public UPReelAndLine(global::ZennoNix.Catalog.ReelAndLine item, bool broken) : base(item)
        {
            Broken = broken;
        }

        public UPReelAndLine(global::ZennoNix.Catalog.ReelAndLine item) : base(item)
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

        public float Strenght
        {
            get
            {
                return ((global::ZennoNix.Catalog.ReelAndLine)BaseItemType).XmlModel.LineStrength;
            }
        }

        public float LineCapacity
        {
            get
            {
                return ((global::ZennoNix.Catalog.ReelAndLine)BaseItemType).XmlModel.LineCapacity;
            }
        }

        public float Retrive
        {
            get
            {
                return ((global::ZennoNix.Catalog.ReelAndLine)BaseItemType).XmlModel.LineRetrieve;
            }
        }

        public override string ToString()
        {
            return base.ToString() + "/broken: " + Broken;
        }
    }
}
