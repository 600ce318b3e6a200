/*
 * Wraps one inventory entry of a user profile around its raw JSON record (JMItem) and resolves the
 * matching catalog definition from that record's id. Two static tables, keyed by the concrete
 * catalog type, choose which subclass to build. ParseItem uses the first for records loaded from
 * JSON, and CreateNewItem uses the second for fresh items built from a catalog entry. Only the id
 * is stored on the item. BaseItemType asks the catalog on every read, so subclass properties that
 * read catalog data depend on the catalog knowing that id.
 */
namespace ZennoNix.UserProfile
{
    using System;
    using System.Collections.Generic;
    using ZennoNix.Catalog;
    using ZennoNix.UserProfile.JSONModel;
    using IxleNor;

    public class UPBaseItem
    {
        /// <summary>
        /// Maps a catalog type to a factory that wraps an already loaded raw record; the subclass
        /// constructors it calls keep the record's stored values.
        /// </summary>
        private static readonly Dictionary<Type, Func<JMItem, UPBaseItem>> _itemJMCtors;

        /// <summary>
        /// Maps a catalog type to a factory for a new item. Each lambda casts to the concrete type
        /// so the subclass constructor that fills defaults runs; for example, UPDrink sets amount
        /// to 1.
        /// </summary>
        private static readonly Dictionary<Type, Func<BaseInventoryItem, UPBaseItem>> _itemTypeCtors;

        protected UPBaseItem(JMItem itemRaw)
        {
            ItemRaw = itemRaw;
        }

        protected UPBaseItem(BaseInventoryItem baseInventoryItem)
        {
            // The empty record is created before BaseItemType is set, because that setter writes
            // the id into ItemRaw and would fail on null.
            this.ItemRaw = new JMItem();
            this.BaseItemType = baseInventoryItem;
        }

        public JMItem ItemRaw { get; private set; }

        static UPBaseItem()
        {
            var temp = new Dictionary<Type, Func<JMItem, UPBaseItem>>();
            temp.Add(typeof(Rod), x => new UPRod(x));
            temp.Add(typeof(ReelAndLine), x => new UPReelAndLine(x));
            temp.Add(typeof(Lure), x => new UPLure(x));
            temp.Add(typeof(Baits), x => new UPBaits(x));
            temp.Add(typeof(FishFood), x => new UPFishFood(x));
            temp.Add(typeof(Transport), x => new UPTransport(x));
            temp.Add(typeof(Cloth), x => new UPCloth(x));
            temp.Add(typeof(Food), x => new UPFood(x));
            temp.Add(typeof(Drink), x => new UPDrink(x));
            temp.Add(typeof(FishFinder), x => new UPFishFinder(x));
            temp.Add(typeof(Support), x => new UPSupport(x));
            temp.Add(typeof(TournamentInvitation), x => new UPTournamentInvitation(x));
            _itemJMCtors = temp;

            var temp2 = new Dictionary<Type, Func<BaseInventoryItem, UPBaseItem>>();
            temp2.Add(typeof(Rod), x => new UPRod((Rod)x));
            temp2.Add(typeof(ReelAndLine), x => new UPReelAndLine((ReelAndLine)x));
            temp2.Add(typeof(Lure), x => new UPLure((Lure)x));
            temp2.Add(typeof(Baits), x => new UPBaits((Baits)x));
            temp2.Add(typeof(FishFood), x => new UPFishFood((FishFood)x));
            temp2.Add(typeof(Transport), x => new UPTransport((Transport)x));
            temp2.Add(typeof(Cloth), x => new UPCloth((Cloth)x));
            temp2.Add(typeof(Food), x => new UPFood((Food)x));
            temp2.Add(typeof(Drink), x => new UPDrink((Drink)x));
            temp2.Add(typeof(FishFinder), x => new UPFishFinder((FishFinder)x));
            temp2.Add(typeof(Support), x => new UPSupport((Support)x));
            temp2.Add(typeof(TournamentInvitation), x => new UPTournamentInvitation((TournamentInvitation)x));
            _itemTypeCtors = temp2;
        }

        public BaseInventoryItem BaseItemType
        {
            get
            {
                // Looked up by id on every read; the catalog object is not kept on the item.
                return CatalogManager.Shared.InventoryManager.GetItem(ItemRaw.id);
            }

            set
            {
                // Only the id is kept; the object passed in is not stored.
                ItemRaw.id = value.ID;
            }
        }

        public static UPBaseItem ParseItem(JMItem itemRaw)
        {
            UPBaseItem result = null;
            var baseItem = CatalogManager.Shared.InventoryManager.GetItem(itemRaw.id);
            // Dispatch uses the exact runtime type, so a subclass of a registered catalog type, or
            // an unregistered type, makes the indexer throw KeyNotFoundException. Example: an id
            // that resolves to a Drink builds a UPDrink over the same itemRaw.
            result = _itemJMCtors[baseItem.GetType()].Invoke(itemRaw);
            if (result != null)
            {
                result.BaseItemType = baseItem;
            }

            return result;
        }

        public static UPBaseItem CreateNewItem(BaseInventoryItem itemType)
        {
            UPBaseItem result = null;
            // Uses the same exact-type lookup as ParseItem, keyed here by the catalog object
            // passed in; for example, a Food yields a UPFood with amount 1.
            result = _itemTypeCtors[itemType.GetType()].Invoke(itemType);
            if (result != null)
            {
                result.BaseItemType = itemType;
            }

            return result;
        }

        public override string ToString()
        {
            // Goes through the catalog lookup, so it needs the id to be known to the catalog.
            return this.BaseItemType.Title;
        }
    }
}
