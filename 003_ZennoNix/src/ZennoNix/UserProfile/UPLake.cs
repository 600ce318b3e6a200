/*
 * Lake map wrapper that adds fish populations and working fish food to the base buildings and
 * plants, each wrapped over a list in the raw lake. Its catalog description is looked up by raw id
 * on every access.
 */
using System;
using System.Collections.Generic;
using ZennoNix.Catalog;
using ZennoNix.UserProfile.JSONModel;

namespace ZennoNix.UserProfile
{
    public class UPLake : UPBaseMap
    {
        /// <summary>
        /// The base constructor runs first and wraps buildings and plants. LakeRaw must be set
        /// before InitCollections, which reads its lists.
        /// </summary>
        public UPLake(JMLake lakeRaw, BaseMap baseMap) : base (lakeRaw, baseMap)
        {
            LakeRaw = lakeRaw;
            InitCollections();
        }

        /// <summary>
        /// Order matters: the base collections and lake collections must exist before
        /// CreateDefaultPopulation adds to FishPopulation.
        /// </summary>
        public UPLake(Lake lake, DateTime currentTime)
        {
            LakeRaw = new JMLake(lake.XmlModel.id);
            InitBaseMap(LakeRaw);
            InitCollections();
            CreateDefaultPopulation(currentTime);
        }

        private void InitCollections()
        {
            // Populations are keyed by species id and working fish food by fish food id.
            FishPopulation = new UPIdentifiedCollection<UPFishPopulation, JMFishPopulation, string>(new List<UPFishPopulation> (LakeRaw.fish_population.ConvertAll(x=>new UPFishPopulation(x))), LakeRaw.fish_population, x=>x.FishPopulationRaw, x=>x.Species.XmlModel.id);
            WorkingFishFood = new UPIdentifiedCollection<UPWorkingFishFood, JMWorkingFishFood, string>(new List<UPWorkingFishFood> (LakeRaw.working_fish_food.ConvertAll(x=>new UPWorkingFishFood(x))), LakeRaw.working_fish_food, x=>x.WorkingFishFoodRaw, x=>x.FishFood.XmlModel.id);
        }

        private void CreateDefaultPopulation(DateTime currentTime)
        {
            foreach(var fishSpeciesEntry in LakeDescription.FishSpecies)
            {
                // Restricted species and species that start at none get no population.
                if (!fishSpeciesEntry.XmlModel.Restricted && !fishSpeciesEntry.StartAmount.Equals(Catalog.XMLModel.FishSpeciesAmount.none))
                {
                    var fishPopulation = new UPFishPopulation(fishSpeciesEntry.FishSpecies, currentTime, fishSpeciesEntry.StartAmount);
                    FishPopulation.AddObject(fishPopulation);

                    // A small start is put into Breeding with its growth time set to currentTime;
                    // any other amount keeps the Idle state the constructor gave it.
                    if (fishSpeciesEntry.StartAmount == Catalog.XMLModel.FishSpeciesAmount.small)
                    {
                        fishPopulation.GrowthTime = currentTime;
                        fishPopulation.State = UPFishPopulation.FP_STATE.Breeding;
                    }
                }
            }
        }

        public JMLake LakeRaw { get; private set; }
        public UPIdentifiedCollection<UPFishPopulation, JMFishPopulation, string> FishPopulation { get; private set; }
        public UPIdentifiedCollection<UPWorkingFishFood, JMWorkingFishFood, string> WorkingFishFood { get; private set; }

        public Lake LakeDescription { get { return CatalogManager.Shared.PlayerSiteManager.GetLake(LakeRaw.id); } }

        public override BaseMap GetBaseMap()
        {
            return LakeDescription;
        }
    }
}
