/*
 * Defines runtime quest trigger types, most of which Quest.SetCrossReferences creates from XML
 * triggers. The linked ones turn arrays of XML id references into catalog objects through the
 * managers of CatalogManager.Shared, so they can only be built once those managers hold their
 * data. LevelQT and NeighboursCountQT keep a single integer, and the rest carry no data and differ
 * only by type and ToString text.
 */
using System.Linq;
using ZennoNix.Catalog.XMLModel;
using IxleNor;

namespace ZennoNix.Catalog
{
    public class ClientTypeAppearQT
    {
        public ClientTypeAppearQT(XMLModel.ClientTypeAppearQT clientTypeAppearQT)
        {
            // Each link id is resolved in order, so ClientTypes[i] matches ClientTypeLink[i]. A
            // null link array makes ConvertAll throw ArgumentNullException.
            ClientTypes = System.Array.ConvertAll(clientTypeAppearQT.ClientTypeLink,
                client => CatalogManager.Shared.ClientTypeManager.GetClientType(client.id));
        }

        public ClientType[] ClientTypes { get; private set; }

        public override string ToString()
        {
            // With two client types titled A and B, the result is the heading text followed by a
            // tab-indented line for A and another for B.
            return ClientTypes.Aggregate("ClientTypeAppearedQT:\nClientTypes: ",
                (current, item) => current + "\n\t" + item.XmlModel.Title);
        }
    }

    public class CompletedQuestQT
    {
        public CompletedQuestQT(XMLModel.CompletedQuestQT completedQuestQT)
        {
            // GetQuest reads the shared quest map, which exists only after every Quest constructor
            // has returned. So this wrapper can only be built during cross-referencing, not while
            // the quests are being created.
            Quests = System.Array.ConvertAll(completedQuestQT.QuestLink,
                quest => CatalogManager.Shared.QuestsCatalogManager.GetQuest(quest.id));
        }

        public Quest[] Quests { get; private set; }

        public override string ToString()
        {
            // Lists the names of the required quests, one per tab-indented line after the heading.
            return Quests.Aggregate("CompletedQuestQT:\nQuests: ",
                (current, item) => current + "\n\t" + item.XmlModel.Name);
        }
    }

    /// <summary>
    /// Data-free triggers like this one hold no state; only their type and fixed ToString text tell
    /// them apart.
    /// </summary>
    public class CountryMapOpenedQT
    {
        public override string ToString()
        {
            return "CountryMapOpenedQT";
        }
    }

    public class FirstSponsorAppearsQT
    {
        public override string ToString()
        {
            return "FirstSponsorAppearsQT";
        }
    }

    public class InventoryQT
    {
        public InventoryQT(XMLModel.InventoryQT inventoryQT)
        {
            // Resolves each id through InventoryManager.GetItem, keeping link order. Elements are
            // typed as BaseInventoryItem, and ToString reads only their Title.
            InventoryItems = System.Array.ConvertAll(inventoryQT.InventoryItemLink,
                item => CatalogManager.Shared.InventoryManager.GetItem(item.id));
        }

        public BaseInventoryItem[] InventoryItems { get; private set; }

        public override string ToString()
        {
            return InventoryItems.Aggregate("InventoryQT:\nInventoryItems: ",
                (current, item) => current + "\n\t" + item.Title);
        }
    }

    public class LevelQT
    {
        public LevelQT(int level)
        {
            Level = level;
        }

        public int Level { get; private set; }

        public override string ToString()
        {
            return "LevelQT: " + Level;
        }
    }

    public class LootCaughtQT
    {
        public override string ToString()
        {
            return "LootCaughtQT";
        }
    }

    public class MonsterCaughtQT
    {
        public override string ToString()
        {
            return "MonsterCaughtQT";
        }
    }

    public class NeighborVisitedQT
    {
        public override string ToString()
        {
            return "NeighborVisitedQT";
        }
    }

    public class NeighbourWithRecordBuildingQT
    {
        public override string ToString()
        {
            return "NeighbourWithRecordBuildingQT";
        }
    }

    public class NeighboursCountQT
    {
        public NeighboursCountQT(int count)
        {
            Count = count;
        }

        public int Count { get; private set; }

        public override string ToString()
        {
            return "NeighboursCountQT: " + Count;
        }
    }

    public class SiteViewOpenedQT
    {
        public override string ToString()
        {
            return "SiteViewOpenedQT";
        }
    }

    public class SomethingBrokenQT
    {
        public override string ToString()
        {
            return "SomethingBrokenQT";
        }
    }

    public class TrophyCaughtQT
    {
        public override string ToString()
        {
            return "TrophyCaughtQT";
        }
    }

    public class WorldMapOpenedQT
    {
        public override string ToString()
        {
            return "WorldMapOpenedQT";
        }
    }
}
