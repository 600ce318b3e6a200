using System;
using log4net;
using ZennoNix.UserProfile;

namespace ZennoNix.Management
{
    /// <summary>
    /// A building on a lake: once per generation period of the building, each abundant fish
    /// population of the lake may yield a large stock of that species, which goes straight into
    /// the inventory. The period is counted from when the building object was set up; it is not
    /// saved.
    /// </summary>
    public class FishStockGenerationBuildingFeature : BaseBuildingFeature
    {
        private static readonly ILog LOG = LogManager.GetLogger(typeof(FishStockGenerationBuildingFeature));

        private readonly TimeSpan m_period;
        private DateTime m_lastCheckTime;

        public FishStockGenerationBuildingFeature(MOBuilding building, SiteViewController siteView)
            : base(building, siteView)
        {
            var profile = GameObjectGameSingleton<UserProfileManager>.GetInstance();
            m_period = TimeSpan.FromSeconds(profile.Buildings.GetBuildingMaxGenerationPeriodSeconds(building.BuildingInfo));
            m_lastCheckTime = MainTimer.Now;
        }

        /// <summary>
        /// A building with no generation period (no income or bait ability) never yields a stock.
        /// </summary>
        public override void Update()
        {
            if (m_period <= TimeSpan.Zero || MainTimer.Now - m_lastCheckTime < m_period)
            {
                return;
            }
            m_lastCheckTime = MainTimer.Now;

            var profile = GameObjectGameSingleton<UserProfileManager>.GetInstance();

            // The building may have been moved off the lakes since the feature was created.
            if (profile.Buildings.GetLakeOfBuilding(Building.BuildingState) == null)
            {
                return;
            }

            UPLargeStockOfFishes[] fishStocks = profile.Lakes.CheckGenerateLargeStockOfFish(Building.BuildingState);
            if (fishStocks.Length == 0)
            {
                return;
            }

            profile.BeginUpdate();
            foreach (var fishStock in fishStocks)
            {
                LOG.Debug("Generated fish stock " + fishStock + " in " + Building.BuildingInfo.XmlModel.id);
                profile.Inventory.AddItem(fishStock);
            }
            profile.EndUpdate();

            foreach (var fishStock in fishStocks)
            {
                string stockName = Localization.Translate("IDS_ITEM_TITLE_FISH_STOCK", fishStock.Species.XmlModel.Name);
                SiteView.CreateFlyingText(Building.GetBoundsCenter(), null, string.Format("+{0} {1}", fishStock.Count, stockName));
            }
        }
    }
}
