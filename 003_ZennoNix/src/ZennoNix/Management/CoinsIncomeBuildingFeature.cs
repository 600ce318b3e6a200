using System;
using System.Linq;
using iGUI;
using log4net;
using ZennoNix.Catalog;
using ZennoNix.UserProfile;

namespace ZennoNix.Management
{
    /// <summary>
    /// A building with the CoinsIncome ability: once its collection period has passed since the
    /// last collection, a click gives the catalog's income amount in coins.
    /// </summary>
    public class CoinsIncomeBuildingFeature : BaseBuildingFeature, IResourceGenerationFeature
    {
        private static readonly ILog LOG = LogManager.GetLogger(typeof(CoinsIncomeBuildingFeature));

        private readonly CoinsIncome m_coinsIncome;

        public CoinsIncomeBuildingFeature(MOBuilding building, SiteViewController siteView)
            : base(building, siteView)
        {
            m_coinsIncome = building.BuildingInfo.Abilities.OfType<CoinsIncome>().First();
            // The catalog gives CollectionPeriod in minutes.
            Timer = new ResourceGenerationTimer(() => Building.BuildingState.CoinsIncomeProperty.LastTime,
                                                TimeSpan.FromMinutes(m_coinsIncome.CollectionPeriod));
        }

        public ResourceGenerationTimer Timer { get; private set; }

        /// <summary>
        /// The coins, the new collection time and the quest event go into one profile save.
        /// </summary>
        public bool GatherResources()
        {
            if (!Timer.IsReady)
            {
                return false;
            }

            int coins = (int)m_coinsIncome.IncomeAmount;
            LOG.Debug("Collecting " + coins + " coins from " + Building.BuildingInfo.XmlModel.id);

            var profile = GameObjectGameSingleton<UserProfileManager>.GetInstance();
            profile.BeginUpdate();
            profile.Resource.ChangeCoins(coins);
            Building.BuildingState.CoinsIncomeProperty.LastTime = MainTimer.Now;
            GameEventsManager.SharedInstance.OnMoneyWasCollectedFromBuilding(Building.BuildingInfo, coins);
            profile.EndUpdate();

            GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.CollectResources);
            SiteView.CreateCurrencyFlyingText(Building.GetBoundsCenter(), Currency.Coins, string.Format("+{0}", coins));
            return true;
        }
    }
}
