using System;
using System.Linq;
using log4net;
using ZennoNix.Catalog;
using ZennoNix.UserProfile;

namespace ZennoNix.Management
{
    /// <summary>
    /// A building with the BaitGeneration ability: once its collection period has passed since the
    /// last collection, a click puts the catalog's amount of its bait item into the inventory.
    /// </summary>
    public class BaitGenerationBuildingFeature : BaseBuildingFeature, IResourceGenerationFeature
    {
        private static readonly ILog LOG = LogManager.GetLogger(typeof(BaitGenerationBuildingFeature));

        private readonly BaitGeneration m_baitGeneration;

        public BaitGenerationBuildingFeature(MOBuilding building, SiteViewController siteView)
            : base(building, siteView)
        {
            m_baitGeneration = building.BuildingInfo.Abilities.OfType<BaitGeneration>().First();
            // The catalog gives CollectionPeriod in minutes.
            Timer = new ResourceGenerationTimer(() => Building.BuildingState.BaitGenerationProperty.LastTime,
                                                TimeSpan.FromMinutes(m_baitGeneration.CollectionPeriod));
        }

        public ResourceGenerationTimer Timer { get; private set; }

        /// <summary>
        /// The baits join an existing stack of the same item; they, the new collection time and the
        /// quest event go into one profile save.
        /// </summary>
        public bool GatherResources()
        {
            if (!Timer.IsReady)
            {
                return false;
            }

            int amount = (int)m_baitGeneration.Amount;
            Baits baits = m_baitGeneration.GeneratedBaits;
            LOG.Debug("Collecting " + amount + " x " + baits.ID + " from " + Building.BuildingInfo.XmlModel.id);

            var profile = GameObjectGameSingleton<UserProfileManager>.GetInstance();
            profile.BeginUpdate();
            profile.Inventory.AddItem(baits, amount);
            Building.BuildingState.BaitGenerationProperty.LastTime = MainTimer.Now;
            GameEventsManager.SharedInstance.OnBaitsWasCollectedFromBuilding();
            profile.EndUpdate();

            GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.CollectResources);
            SiteView.CreateFlyingText(Building.GetBoundsCenter(), null, string.Format("+{0} {1}", amount, baits.Title));
            return true;
        }
    }
}
