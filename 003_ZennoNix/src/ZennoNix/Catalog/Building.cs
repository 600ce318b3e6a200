/*
 * Turns a raw XML building record into a catalog object in two stages. The constructor builds the
 * cost and checks that image paths contain no backslashes. SetCrossReferences later resolves the
 * unlock conditions, the slot types (through the shared slot-type manager) and the typed ability
 * objects. Properties filled in that second stage stay null until it runs, so ToString would fail
 * if called before it.
 */
using System;
using System.Linq;
using ZennoNix.Catalog.XMLModel;
using IxleNor;

namespace ZennoNix.Catalog
{
    /// <summary>
    ///     Represents the game description of a building
    /// </summary>
    public class Building
    {
        /// <ctor />
        public Building(XMLModel.Building xmlModel)
        {
            this.XmlModel = xmlModel;
            Cost = new InventoryItemCost(XmlModel.Cost);
            // The check only accepts a path that is null or free of backslashes, on both the image
            // and the map image.
            Debug.Assert(XmlModel.Image.Path == null || !XmlModel.Image.Path.Contains("\\"), "Invalid image url");
            Debug.Assert(XmlModel.MapImage.Path == null || !XmlModel.MapImage.Path.Contains("\\"), "Invalid image url");
        }

        /// <summary>
        ///     XML model of the building. Contains all the raw information about the building.
        /// </summary>
        public XMLModel.Building XmlModel { get; private set; }

        /// <summary>
        ///     All the slot types this building is prepared for (e.g WaterSlot and/or BoardWalkSlot)
        /// </summary>
        public BuildingSlotType[] BuildingSlotTypes { get; private set; }

        /// <summary>
        ///     Cost of the building
        /// </summary>
        public InventoryItemCost Cost { get; private set; }

        /// <summary>
        ///     List of all the available unlock criteria for this building
        /// </summary>
        public UnlockConditionVariants UnlockConditionVariants { get; private set; }

        /// <summary>
        ///     List of the abilities this building has
        /// </summary>
        public object[] Abilities { get; private set; }

        /// <summary>
        ///     Called after all of the dependent catalogs are initialized
        /// </summary>
        public void SetCrossReferences()
        {
            UnlockConditionVariants = new UnlockConditionVariants(XmlModel.UnlockConditions.UnlockCondition);

            // Each slot link id is looked up in the shared slot-type manager, so that manager must
            // already hold its types. The resulting array keeps the order of the XML links.
            BuildingSlotTypes = Array.ConvertAll(XmlModel.SlotTypes.SlotTypeLink,
                item => CatalogManager.Shared.BuildingSlotTypesManager.GetSlotType(item.id));
            // A null Items array gives zero abilities and skips the loop entirely.
            var abilitiesSize = (XmlModel.Abilities.Items != null) ? (XmlModel.Abilities.Items.Length) : 0;
            Abilities = new object[abilitiesSize];
            for (var i = 0; i < abilitiesSize; ++i)
            {
                // ItemsElementName is read at the same index as Items, so the two arrays are
                // treated as parallel and must be at least as long.
                var type = XmlModel.Abilities.ItemsElementName[i];
                Debug.Assert(XmlModel.Abilities.Items != null, "XmlModel.Items != null");
                // The element name picks the concrete ability type and how its item is read. For
                // example, an entry named MaximumEnergyBonus holds a boxed int that is unboxed and
                // wrapped. LootCollectionUnlock takes no data from its item.
                switch (type)
                {
                    case ItemsChoiceType1.CoinsIncome:
                        Abilities[i] = new CoinsIncome((BuildingCoinsIncome)XmlModel.Abilities.Items[i]);
                        break;
                    case ItemsChoiceType1.BaitGeneration:
                        Abilities[i] = new BaitGeneration((BuildingBaitGeneration)XmlModel.Abilities.Items[i]);
                        break;
                    case ItemsChoiceType1.MaximumClientsBonus:
                        Abilities[i] = new MaximumClientsBonus((int)XmlModel.Abilities.Items[i]);
                        break;
                    case ItemsChoiceType1.MaximumEnergyBonus:
                        Abilities[i] = new MaximumEnergyBonus((int)XmlModel.Abilities.Items[i]);
                        break;
                    case ItemsChoiceType1.LootCollectionUnlock:
                        Abilities[i] = new LootCollectionUnlock();
                        break;
                    case ItemsChoiceType1.FishBreedingUnlock:
                        Abilities[i] = new FishBreedingUnlock((BuildingFishBreedingUnlock)XmlModel.Abilities.Items[i]);
                        break;
                    case ItemsChoiceType1.RecordsUnlock:
                        Abilities[i] = new RecordsUnlock((BuildingRecordsUnlock)XmlModel.Abilities.Items[i]);
                        break;
                    // Any other element name throws, which stops cross-referencing partway and
                    // leaves Abilities only partly filled.
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <inherit />
        public override string ToString()
        {
            var result = XmlModel.id + "/" + XmlModel.Name + "\n\tCost: " + Cost + "\n\tUnlockConditionsVariants: " +
                         UnlockConditionVariants + "\n\tAbilities: ";
            // Each ability's ToString is appended on its own line, indented by two tabs beneath
            // its heading.
            result = Abilities.Aggregate(result, (current, ability) => current + "\n\t\t" + ability);
            result += "\n\tSlotTypes: ";
            result = BuildingSlotTypes.Aggregate(result, (current, slotType) => current + "\n\t\t" + slotType);
            return result;
        }
    }
}
