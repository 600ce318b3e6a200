/*
 * Wraps a raw loot record, resolves its catalog loot item by id and passes its count straight to
 * the raw record. Amount and CountableType expose the same count and item under the
 * IUPCountableItem names.
 */
using ZennoNix.Catalog;
using ZennoNix.UserProfile.JSONModel;

namespace ZennoNix.UserProfile
{
	public class UPLoot: IUPCountableItem
	{

		private readonly JMLoot m_lootRaw;
        private Loot m_loot;

        public UPLoot(Loot lootItem)
		{
			m_lootRaw = new JMLoot { loot = lootItem.XmlModel.id };
			m_loot = lootItem;
		}

		/// <summary>
		/// A loaded record keeps its count; only its loot item is looked up in the catalog.
		/// </summary>
		public UPLoot(JMLoot lootRaw)
		{
			m_lootRaw = lootRaw;
			SetLoot(m_lootRaw.loot);
		}

		public JMLoot LootRaw{ get{ return m_lootRaw; } }

		public Loot LootItem {
			get{ return m_loot; } 
			set{ SetLoot (value); }
		}

		public int Count {
			get{ return m_lootRaw.count; } 
			set{ m_lootRaw.count = value; }
		}

        public int Amount { get { return Count; } set { Count = value; } }
        public ICountableInventoryItem CountableType { get { return LootItem; } }

        private void SetLoot(string lootId) {
			m_loot = CatalogManager.Shared.LootsManager.GetLoot(lootId);
			m_lootRaw.loot = lootId;
		}
		/// <summary>
		/// Keeps the cached item and the raw id matching whenever LootItem is set.
		/// </summary>
		private void SetLoot(Loot loot) {
            m_loot = loot;
			m_lootRaw.loot = loot.XmlModel.id;
		}

        public override string ToString()
        {
            return string.Format("[UPLoot: LootItem={0}, Count={1}]", LootItem, Count);
        }

    }
}
