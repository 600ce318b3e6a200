/*
 * Wraps a named group of fish species and resolves the group's species ids into the shared
 * FishSpecies objects during the cross-reference pass.
 */
using System.Linq;
using System;
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class FishSpeciesCollection
    {
        public FishSpeciesCollection(ZennoNix.Catalog.XMLModel.FishSpeciesCollection xmlModel) {
            XmlModel = xmlModel;
        }

        public ZennoNix.Catalog.XMLModel.FishSpeciesCollection XmlModel { get; private set; }
        public FishSpecies[] FishSpecies { get; private set; }

        public void SetCrossReferences()
        {
            // Lookups go through CatalogManager.Shared, so every species must already be in
            // SpeciesManager's map. A missing FishSpeciesLink list makes ConvertAll throw
            // ArgumentNullException.
            FishSpecies = Array.ConvertAll(XmlModel.FishSpeciesList.FishSpeciesLink, item => CatalogManager.Shared.FishSpeciesManager.GetFishSpecies(item.id));
        }

        public override string ToString()
        {
            var str = XmlModel.id + "\n\tAttractionLevel: " + XmlModel.AttractionLevel + "\n\t\tFishSpecies:";
            // FishSpecies is null until SetCrossReferences runs, and Aggregate throws on it.
            return FishSpecies.Aggregate(str, (current, item) => current + ("\n\t\t\t" + item.XmlModel.id));

        }
    }
}
