using System;
using System.Linq;
using Xunit;
using ZennoNix;
using ZennoNix.Catalog;

/// <summary>The shipped catalog and strings, loaded as the startup scene loads them.</summary>
public class CatalogTests
{
    [Fact]
    public void ShippedCatalogLoadsWithItsCrossReferencesResolved()
    {
        CatalogManager.Initialize("_Catalog/Catalog");
        var catalog = CatalogManager.Shared;

        var roach = catalog.FishSpeciesManager.GetFishSpecies("fish.roach");
        var michigan = catalog.FishingLocationsManager.GetFishingLocation("location.lakeMichigan");
        Assert.Equal("fish.roach", roach.XmlModel.id);
        Assert.NotNull(michigan.Region);
        Assert.NotEmpty(michigan.Tournaments);
        // Each tournament's own link leads back to the same loaded location.
        Assert.All(michigan.Tournaments, t => Assert.Same(michigan, t.FishingLocation));
        Assert.Contains(catalog.BuildingManager.GetAllBuildings(), b => b.XmlModel.id == "building.lostAndFound");
        Assert.ThrowsAny<Exception>(() => catalog.FishSpeciesManager.GetFishSpecies("fish.unknown"));
    }

    [Fact]
    public void TranslationFillsItsArguments()
    {
        Assert.Equal("Loading... 40%", Localization.Translate("IDS_SCENE_LOADING", 40));
    }
}
