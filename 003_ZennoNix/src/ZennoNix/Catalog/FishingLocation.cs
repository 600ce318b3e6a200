/*
 * Wraps one fishing location. The constructor builds the pin position and checks image paths.
 * SetCrossReferences resolves species and loot weights, unlock conditions, features, tournaments
 * and region through other managers reached by CatalogManager.Shared. Every property except
 * PinLocation and XmlModel stays null until that pass.
 */
using System;
using System.Linq;
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class FishingLocation
    {
        /// <summary>
        /// Image and Preview must exist in the XML; only their paths may be null.
        /// </summary>
        public FishingLocation(ZennoNix.Catalog.XMLModel.FishingLocation xmlModel) {
            XmlModel = xmlModel;
            PinLocation = new Position(XmlModel.PinLocation);
			IxleNor.Debug.Assert(XmlModel.Image.Path == null || XmlModel.Image.Path.Contains("\\") == false, "Invalid image url");
            IxleNor.Debug.Assert(XmlModel.Preview.Path == null || XmlModel.Preview.Path.Contains("\\") == false, "Invalid image url");
        }

        public ZennoNix.Catalog.XMLModel.FishingLocation XmlModel { get; private set; }
        public UnlockConditionVariants UnlockConditionVariants { get; private set; }
        public FishingLocationFeature[] LocationFeatures { get; private set; }
        public FishSpeciesProbabilityWeights FishSpeciesProbabilities { get; private set; }
        public LootCollectionProbabilityWeights LootCollectionProbabilities { get; private set; }
        public Tournament[] Tournaments { get; private set; }
        public Position PinLocation { get; private set; }
        public FishingLocationRegion Region { get; private set; }

        /// <summary>
        /// Needs the species, loot collection, feature, tournament and region maps filled first.
        /// Features and tournaments are optional, while species list, loot list, unlock conditions
        /// and region are required.
        /// </summary>
        public void SetCrossReferences()
        {
            FishSpeciesProbabilities = new FishSpeciesProbabilityWeights(XmlModel.FishSpeciesList);
            LootCollectionProbabilities = new LootCollectionProbabilityWeights(XmlModel.LootsCollectionsList);
            UnlockConditionVariants = new UnlockConditionVariants(XmlModel.UnlockConditions.UnlockCondition);
            
            // A missing Features element or link list yields an empty array, so ToString and
            // callers never see null here.
            LocationFeatures = XmlModel.Features != null && XmlModel.Features.FeatureLink != null ?
                Array.ConvertAll(XmlModel.Features.FeatureLink, item => CatalogManager.Shared.FishingLocationFeaturesManager.GetFishingLocationFeature(item.id)) : new FishingLocationFeature[0];

            // Same rule as features: an absent tournament list becomes an empty array.
            Tournaments = XmlModel.Tournaments != null && XmlModel.Tournaments.TournamentLink != null ?
                Array.ConvertAll(XmlModel.Tournaments.TournamentLink, item => CatalogManager.Shared.TournamentsManager.GetTournament(item.id)) : new Tournament[0];

            // Region has no fallback: a missing Region or RegionLink throws
            // NullReferenceException, and an unknown id fails in the region manager.
            Region = CatalogManager.Shared.FishingLocationRegionsManager.GetFishingLocationRegion(XmlModel.Region.RegionLink.id);
        }

        /// <summary>
        /// The "FishSpecies:" header is followed directly by the probabilities line. Features print
        /// with their own ToString, and tournaments print by Name.
        /// </summary>
        public override string ToString()
        {
            var str = XmlModel.id;

            str += "\nFishSpecies:";
            str += "\nFishSpeciesProbabilities: " + FishSpeciesProbabilities;
            str += "\nLootCollectionProbabilities: " + LootCollectionProbabilities;
            str += "\n\tUnlockConditionsVariants: " + UnlockConditionVariants;

            str += "\nLocationFeatures:";
            str = LocationFeatures.Aggregate(str, (current, feature) => current + ("\n\t" + feature));

            str += "\nTournaments:";
            str = Tournaments.Aggregate(str, (current, tournament) => current + ("\n\t" + tournament.XmlModel.Name));

            str += "\n\tRegion: " + Region;

            str += "\n\tPinLocation: " + PinLocation;

            return str;
        }
    }
}
