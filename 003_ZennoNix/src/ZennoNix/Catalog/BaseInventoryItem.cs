/*
 * Holds the fields every catalog item shares, taken from its XML record. Unlock conditions are
 * stored raw at construction and become UnlockConditionVariants only when SetCrossReferences runs,
 * so that property is null until then.
 */
using ZennoNix.Catalog.XMLModel;
using IxleNor;

namespace ZennoNix.Catalog
{
    public class BaseInventoryItem
    {
        private readonly XMLModel.UnlockCondition[] m_unlockConditions;

        public BaseInventoryItem(string id, Cost cost, XMLModel.UnlockCondition[] unlockConditions, string title,
            bool availableInShop, Asset image)
        {
            Cost = new InventoryItemCost(cost);
            Title = title;
            m_unlockConditions = unlockConditions;
            ID = id;
            AvailableInShop = availableInShop;
            Image = image;

            // image must not be null, because its Path is read here; a null path passes, and any
            // backslash in the path fails the assert.
            Debug.Assert(image.Path == null || !image.Path.Contains("\\"), "Invalid image url");
        }

        public InventoryItemCost Cost { get; private set; }

        public UnlockConditionVariants UnlockConditionVariants { get; private set; }

        public bool AvailableInShop { get; private set; }

        public string Title { get; private set; }

        public string ID { get; private set; }

        public Asset Image { get; private set; }

        public void SetCrossReferences()
        {
            UnlockConditionVariants = new UnlockConditionVariants(m_unlockConditions);
        }
    }
}
