/*
 * Copies a building's bait amount and collection period from its XML model and resolves the linked
 * bait item to a Baits object at construction.
 */
using System;
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class BaitGeneration
    {
        public BaitGeneration(BuildingBaitGeneration xmlModel)
        {
            Amount = xmlModel.Amount; 
            CollectionPeriod = xmlModel.CollectionPeriod;
            // The shared catalog's inventory manager must be ready when this runs, because the
            // link id is resolved immediately.
            GeneratedBaits = CatalogManager.Shared.InventoryManager.GetBaits(xmlModel.BaitItemLink.id);
        }

        public Single Amount { get; private set; }

        public Single CollectionPeriod { get; private set; }

        public Baits GeneratedBaits { get; private set; }

        public override string ToString()
        {
            return "BaitGeneration: " + Amount + "/" + CollectionPeriod + "/" + GeneratedBaits;
        }
    }
}
