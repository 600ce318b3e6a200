/*
 * Wraps one special offer from the XML catalog and, as a second step, turns its pack's building,
 * fish species and inventory links into catalog objects through CatalogManager.Shared. The
 * constructor only stores the model. SetCrossReferences must run after the building, fish species
 * and inventory managers exist, and before ToString, which iterates the three resolved arrays.
 */
using System;
using System.Linq;
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class SpecialOffer
    {
        public SpecialOffer(XMLModel.SpecialOffer xmlModel)
        {
            XmlModel = xmlModel;
        }

        public XMLModel.SpecialOffer XmlModel { get; private set; }

        /// <summary>
        /// These three arrays stay null until SetCrossReferences runs.
        /// </summary>
        public Building[] Buildings { get; private set; }
        public FishSpecies[] FishSpecies { get; private set; }
        public BaseInventoryItem[] Inventories { get; private set; }

        public void SetCrossReferences()
        {
            // Each link is resolved by its id, keeping the order of the XML links.
            Buildings      =
                Array.ConvertAll(XmlModel.Pack.Buildings.BuildingLink,
                    item => CatalogManager.Shared.BuildingManager.GetBuilding(item.id));

            FishSpecies  =
                Array.ConvertAll(XmlModel.Pack.FishSpeciesList.FishSpeciesLink,
                    item => CatalogManager.Shared.FishSpeciesManager.GetFishSpecies(item.id));

            Inventories =
                Array.ConvertAll(XmlModel.Pack.Inventories.InventoryLink,
                    item => CatalogManager.Shared.InventoryManager.GetItem(item.id));
        }

        public override string ToString()
        {
            string result = XmlModel.id
                + "\n\tDiscount: " + XmlModel.Discount
                + "\n\tDuration: " + XmlModel.Duration
                + "\n\tPack:";

            result += "\n\t\tBuildings:";
            // Aggregate appends one indented id line per building to the text built so far, so two
            // buildings add two lines.
            result = Buildings.Aggregate(result, (current, item) => current + ("\n\t\t\t" + item.XmlModel.id));

            result += "\n\t\tFishSpecies:";
            result = FishSpecies.Aggregate(result, (current, item) => current + ("\n\t\t\t" + item.XmlModel.id));

            result += "\n\t\tInventories:";
            // Inventory items print through their own ToString rather than by id.
            result = Inventories.Aggregate(result, (current, item) => current + ("\n\t\t\t" + item));

            return result;
        }
    }
}
