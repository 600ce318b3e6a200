/*
 * Tracks which profile items fill the five equipment slots. Each choice is mirrored into a raw
 * JSON model as an index into the profile's item array, with -1 for an empty slot. The loading
 * constructor turns stored indices back into items by casting array entries. Each setter checks
 * that the item is in the profile, stores it and recomputes its index. Indices are positions, so
 * after the item array changes, UpdateJSONModel re-derives all five.
 */
namespace ZennoNix.UserProfile
{
    using ZennoNix.UserProfile.JSONModel;
    using IxleNor;

    public class UPEquippedItems
    {
        private UPBaits m_baits;

        private UPCloth m_clothes;

        private UPFishFinder m_fishFinder;

        private UPLure m_lure;

        private UPReelAndLine m_reel;

        private UPRod m_rod;

        public UPEquippedItems(UPProfile profile, JMEquippedItems equippedItemsRaw)
        {
            Profile = profile;
            EquippedItemsRaw = equippedItemsRaw;
            // Going through the property setters re-derives each index with IndexOf rather than
            // copying it. A stored index that points at an entry of another kind makes the cast
            // throw InvalidCastException.
            Rod = EquippedItemsRaw.rod != -1 ? (UPRod)profile.Items.Objects[EquippedItemsRaw.rod] : null;
            Reel = EquippedItemsRaw.reel != -1 ? (UPReelAndLine)profile.Items.Objects[EquippedItemsRaw.reel] : null;
            Lure = EquippedItemsRaw.lure != -1 ? (UPLure)profile.Items.Objects[EquippedItemsRaw.lure] : null;
            Baits = EquippedItemsRaw.baits != -1 ? (UPBaits)profile.Items.Objects[EquippedItemsRaw.baits] : null;
            FishFinder = EquippedItemsRaw.finder != -1 ? (UPFishFinder)profile.Items.Objects[EquippedItemsRaw.finder] : null;
        }

        /// <summary>
        /// Starts from a new raw model with every slot empty.
        /// </summary>
        public UPEquippedItems(UPProfile profile)
        {
            Profile = profile;
            EquippedItemsRaw = new JMEquippedItems();
        }

        public JMEquippedItems EquippedItemsRaw { get; private set; }

        /// <summary>
        /// Every setter needs this to find an item's current position in the profile's array.
        /// </summary>
        private UPProfile Profile { get; set; }

        public UPRod Rod
        {
            get
            {
                return this.m_rod;
            }

            set
            {
                CheckThatItemIsStoredInProfile(value);
                this.m_rod = value;
                // IndexOf matches by reference, because the item classes here do not override
                // Equals. For example, a rod at position 3 stores 3, and null stores -1.
                EquippedItemsRaw.rod = Rod != null ? System.Array.IndexOf(Profile.Items.Objects, Rod) : -1;
            }
        }

        public UPReelAndLine Reel
        {
            get
            {
                return this.m_reel;
            }

            set
            {
                CheckThatItemIsStoredInProfile(value);
                this.m_reel = value;
                EquippedItemsRaw.reel = Reel != null ? System.Array.IndexOf(Profile.Items.Objects, Reel) : -1;
            }
        }

        public UPLure Lure
        {
            get
            {
                return this.m_lure;
            }

            set
            {
                CheckThatItemIsStoredInProfile(value);
                this.m_lure = value;
                EquippedItemsRaw.lure = Lure != null ? System.Array.IndexOf(Profile.Items.Objects, Lure) : -1;
            }
        }

        public UPBaits Baits
        {
            get
            {
                return this.m_baits;
            }

            set
            {
                CheckThatItemIsStoredInProfile(value);
                this.m_baits = value;
                EquippedItemsRaw.baits = Baits != null ? System.Array.IndexOf(Profile.Items.Objects, Baits) : -1;
            }
        }

        public UPFishFinder FishFinder
        {
            get
            {
                return this.m_fishFinder;
            }

            set
            {
                CheckThatItemIsStoredInProfile(value);
                this.m_fishFinder = value;
                EquippedItemsRaw.finder = FishFinder != null ? System.Array.IndexOf(Profile.Items.Objects, FishFinder) : -1;
            }
        }

        /// <summary>
        /// Compares against the slot of the item's own kind by reference. A null item, a kind not
        /// listed, or a different instance of the same catalog item returns false.
        /// </summary>
        public bool IsItemEquipped(IUPEquippableItem item)
        {
            var result = false;
            if (item is UPRod)
            {
                result = Rod == ((UPRod)item);
            }
            else if (item is UPReelAndLine)
            {
                result = Reel == ((UPReelAndLine)item);
            }
            else if (item is UPLure)
            {
                result = Lure == ((UPLure)item);
            }
            else if (item is UPBaits)
            {
                result = Baits == ((UPBaits)item);
            }
            else if (item is UPFishFinder)
            {
                result = FishFinder == ((UPFishFinder)item);
            }

            return result;
        }

        public void CheckThatItemIsStoredInProfile(UPBaseItem value)
        {
            // Null passes so that a slot can be cleared. Otherwise the item must already be in the
            // profile's array, so add it to the profile before equipping it.
            Debug.Assert(value == null || System.Array.IndexOf(Profile.Items.Objects, value) != -1, "Inventory item must be in the profile before equip it.");
        }

        /// <summary>
        /// Example: the rod is stored at 3 and an earlier item is removed, so the rod now sits at
        /// 2; this call rewrites rod to 2. An equipped item that is no longer in the array becomes
        /// -1.
        /// </summary>
        public void UpdateJSONModel()
        {
            EquippedItemsRaw.rod = Rod != null ? System.Array.IndexOf(Profile.Items.Objects, Rod) : -1;
            EquippedItemsRaw.reel = Reel != null ? System.Array.IndexOf(Profile.Items.Objects, Reel) : -1;
            EquippedItemsRaw.lure = Lure != null ? System.Array.IndexOf(Profile.Items.Objects, Lure) : -1;
            EquippedItemsRaw.baits = Baits != null ? System.Array.IndexOf(Profile.Items.Objects, Baits) : -1;
            EquippedItemsRaw.finder = FishFinder != null ? System.Array.IndexOf(Profile.Items.Objects, FishFinder) : -1;
        }
    }
}
