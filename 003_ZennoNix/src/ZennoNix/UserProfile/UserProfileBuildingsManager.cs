/*
 * Keeps the buildings on the player's field and owned lakes: buying, moving, swapping and selling
 * them, their prices, and questions about free slots and owned building types. Catalog maps
 * (BaseMap) describe the slots, and profile maps (UPBaseMap) hold the placed UPBuilding states.
 * Slot lookups find the catalog map that contains a slot and then the matching profile map. Both
 * map lists are built lazily, field first and then lakes, and are dropped on Init and whenever a
 * lake is bought. Init must supply a profile before other calls, Reset undoes the event
 * subscription, and each mutating method ends with m_manager.UpdateProfile().
 */
using System;
using System.Collections.Generic;
using System.Linq;
using iGUI;
using log4net;
using ZennoNix.Catalog;
using ZennoNix.Catalog.XMLModel;
using FieldMap = ZennoNix.Catalog.FieldMap;
using Building = ZennoNix.Catalog.Building;
using BuildingSlot = ZennoNix.Catalog.BuildingSlot;
using Lake = ZennoNix.Catalog.Lake;
using IxleNor;

namespace ZennoNix.UserProfile
{
    public class UserProfileBuildingsManager
    {
        private static readonly ILog LOG = LogManager.GetLogger(typeof(UserProfileBuildingsManager));

        private UserProfileManager m_manager;
        public UPProfile Profile { get; private set; }

        /// <summary>
        /// Lazily built arrays, field first then lakes; null means "rebuild on next use", so
        /// clearing them is enough to pick up a changed lake set.
        /// </summary>
        private BaseMap[] m_cachedBaseMaps = null;
        private UPBaseMap[] m_cachedUPBaseMaps = null;

        public UserProfileBuildingsManager(UserProfileManager manager)
        {
            this.m_manager = manager;
        }

        public void Init(UPProfile profile)
        {
            // Each Init adds one handler and Reset removes one, so calls should be paired.
            GameEventsManager.SharedInstance.LakeWasBought += HandleLakeWasBought;
            // Cleared before the new profile is stored so maps from a previous profile are never
            // returned.
            ClearBuildingCaches();
            Profile = profile;
        }

        public void Reset()
        {
            GameEventsManager.SharedInstance.LakeWasBought -= HandleLakeWasBought;
            Profile = null;
        }

        private void HandleLakeWasBought(Lake obj)
        {
            // A bought lake changes both the catalog lake list and the profile lake list, so both
            // caches are stale.
            ClearBuildingCaches();
        }

        private void ClearBuildingCaches()
        {
            m_cachedBaseMaps = null;
            m_cachedUPBaseMaps = null;
        }

        private BaseMap[] GetAllBaseMapsFromCatalog()
        {
            if (m_cachedBaseMaps == null)
            {
                List<BaseMap> baseMaps = new List<BaseMap>();
                baseMaps.Add(CatalogManager.Shared.PlayerSiteManager.FieldMap);
                baseMaps.AddRange(CatalogManager.Shared.PlayerSiteManager.GetAllLakes());
                m_cachedBaseMaps = baseMaps.ToArray();
            }
            return m_cachedBaseMaps;
        }

        private UPBaseMap[] GetAllUPBaseMapsFromProfile()
        {
            if (m_cachedUPBaseMaps == null)
            {
                List<UPBaseMap> baseMaps = new List<UPBaseMap>();
                baseMaps.Add(Profile.Field);
                baseMaps.AddRange(Profile.Lakes.Objects);
                m_cachedUPBaseMaps = baseMaps.ToArray();
            }
            return m_cachedUPBaseMaps;
        }

        /// <summary>
        /// Maps a slot to the profile map that owns it: field slots go to Profile.Field, and lake
        /// slots go to the profile lake whose LakeDescription matches the catalog lake. Returns
        /// null when the slot is on no catalog map or its lake is not in the profile.
        /// </summary>
        private UPBaseMap FindUPBaseMapForSlot(BuildingSlot buildingSlotInfo)
        {
            BaseMap baseMap = FindBaseMapForSlot(buildingSlotInfo);
            LOG.Debug(baseMap);
            if (baseMap is FieldMap)
            {
                return Profile.Field;
            }
            else if (baseMap is Lake)
            {
                return Profile.Lakes.Objects.FirstOrDefault(x => x.LakeDescription == baseMap);
            }
            return null;
        }

        private UPBaseMap FindUPBaseMapForBuilding(UPBuilding buildingState)
        {
            // A building belongs to the profile map whose building list contains it; null if none.
            return GetAllUPBaseMapsFromProfile().FirstOrDefault(x => x.Buildings.Objects.Contains(buildingState));
        }

        private BaseMap FindBaseMapForSlot(BuildingSlot buildingSlotInfo)
        {
            return GetAllBaseMapsFromCatalog().FirstOrDefault(x => x.GetAllBuildingSlots().Contains(buildingSlotInfo));
        }

        private BaseMap FindBaseMapForBuilding(UPBuilding buildingState)
        {
            return FindBaseMapForSlot(buildingState.Slot);
        }

        private bool IsSlotSuitableForBuilding(BuildingSlot buildingSlotInfo, Building buildingInfo)
        {
            // A slot fits a building only when the slot's type is listed in the building's
            // BuildingSlotTypes.
            return buildingInfo.BuildingSlotTypes.Contains(buildingSlotInfo.SlotType);
        }

        public bool AreThereValidEmptySlotsForBuilding(Building building)
        {
            // Only suitable occupied slots are kept, since unsuitable ones cannot affect the
            // result.
            var occupiedSlots = GetAllUPBaseMapsFromProfile()
                .SelectMany(upBaseMap => upBaseMap.Buildings.Objects)
                .Select(upBuilding => upBuilding.Slot)
                .Where(slot => IsSlotSuitableForBuilding(slot, building));
            // Built from profile maps, so slots of lakes the player does not own are never
            // counted.
            var allPosibleSlots = GetAllUPBaseMapsFromProfile()
                .Select(upBaseMap => upBaseMap.GetBaseMap())
                .SelectMany(baseMap => baseMap.GetAllBuildingSlots())
                .Where(slot => IsSlotSuitableForBuilding(slot, building));
            // For example, 3 suitable slots on owned maps with 2 of them occupied leaves 1 free
            // slot, so the method returns true.
            var freeSlots = allPosibleSlots.Except(occupiedSlots);
            return freeSlots.FirstOrDefault() != null;
        }

        public void GetBuildingBuyPrice(Building building, out int price, out Currency currency)
        {
            UserProfileResourcesHelper.ExtractCost(building.XmlModel.Cost, out price, out currency);
        }

        public void GetBuildingSellPrice(Building building, out int price, out Currency currency)
        {
            // The refund is always paid in coins. A coin cost is checked first, so a cost with
            // both coins and money refunds only the coin part. For example, with a rate of 0.5,
            // 101 coins gives floor(50.5) = 50.
            float sellCoef = ProfileManagerConstants.SellBuildingCostRate;
            Catalog.XMLModel.Cost cost = building.XmlModel.Cost;
            if (cost.Coins > 0)
            {
                price = (int)Math.Floor(cost.Coins * sellCoef);
                currency = Currency.Coins;
            }
            else if (cost.Money > 0)
            {
                // A money cost is first converted to coins and then scaled. For example, with a
                // conversion rate of 10 and a sell rate of 0.5, a cost of 3 money gives floor(15)
                // = 15 coins.
                price = (int)Math.Floor(cost.Money * ProfileManagerConstants.MoneyToCoinsConversionRate * sellCoef);
                currency = Currency.Coins;
            }
            else
            {
                // A building with neither cost refunds 0 coins.
                price = 0;
                currency = Currency.Coins;
            }
        }

        /// <summary>
        ///     Определяет, есть ли в профиле здание указанного типа.
        /// </summary>
        /// <returns>
        ///     true - если в профиле есть здание указанного типа и false в противном случае.
        /// </returns>
        public bool HaveBuildingOfType(Building buildingType)
        {
            return GetAllUPBaseMapsFromProfile().SelectMany(upBaseMap => upBaseMap.Buildings.Objects).
                FirstOrDefault(building => building.Type == buildingType) != null;
        }

        /// <summary>
        ///     Определяет, в каком озере расположено данное здание.
        /// </summary>
        /// <returns>
        ///     Озеро (объект профиля), в котором расположено данное здание или null, если здание не в озере.
        /// </returns>
        public UPLake GetLakeOfBuilding(UPBuilding building)
        {
            return Profile.Lakes.Objects.
                FirstOrDefault(lake => lake.Buildings.Objects.Contains(building));
        }

        /// <summary>
        ///     Определяет максимальный интервал в секундах, с которым здание данного типа накапливает что-то полезное для игрока (клиентов, монетки, червячков и т.п.).
        /// </summary>
        /// <returns>
        ///     Период в секундах, с которым здание данного типа накапливает что-то полезное для игрока
        /// </returns>
        public int GetBuildingMaxGenerationPeriodSeconds(Building buildingType)
        {
            // CollectionPeriod is multiplied by 60 and truncated to whole seconds; for example,
            // 2.5 becomes 150. Because of the else-if, a building with both abilities uses only
            // the CoinsIncome period, and a building with neither returns 0.
            CoinsIncome ci = (CoinsIncome) buildingType.Abilities.FirstOrDefault(x => x is CoinsIncome);
            BaitGeneration bg = (BaitGeneration) buildingType.Abilities.FirstOrDefault(x => x is BaitGeneration);
            int resultSeconds = 0;
            if (ci != null)
            {
                int ciSeconds = (int)(ci.CollectionPeriod * 60);
                if (ciSeconds > resultSeconds)
                {
                    resultSeconds = ciSeconds;
                }
            }
            else if (bg != null)
            {
                int bgSeconds = (int)(bg.CollectionPeriod * 60);
                if (bgSeconds > resultSeconds)
                {
                    resultSeconds = bgSeconds;
                }
            }
            return resultSeconds;
        }

        public UPBuilding BuyBuilding(Building buildingInfo, BuildingSlot buildingSlotInfo)
        {
            // Steps run in a set order: the slot must lie on an owned map and be empty, and the
            // cost must be affordable. Only then is the building created, placed, paid for,
            // announced and saved.
            UPBaseMap baseMap = FindUPBaseMapForSlot(buildingSlotInfo);
            Debug.Assert(baseMap != null, "Specified building slot is not contained in field nor lakes",
                         "buildingSlot: {0}", buildingSlotInfo);

            // A slot counts as occupied when any building on that map already has this exact slot.
            UPBuilding oldBuildingState = baseMap.Buildings.Objects.FirstOrDefault(x => x.Slot == buildingSlotInfo);
            Debug.Assert(oldBuildingState == null, "Specified slot is already occupied",
                         "buildingSlot: {0} old building: {1} new building: {2}", buildingSlotInfo, oldBuildingState,
                         buildingInfo);

            UserProfileResourcesHelper.AssertHaveEnoughMoneyOrCoins(Profile, buildingInfo.XmlModel.Cost, 1);
            // The building gets its slot and a start time from MainTimer, and is placed on the map
            // once the cost is known to be affordable.
            UPBuilding newBuildingState = new UPBuilding(buildingInfo, buildingSlotInfo, MainTimer.Now);
            baseMap.Buildings.AddObject(newBuildingState);

            UserProfileResourcesHelper.DeductCost(Profile, buildingInfo.XmlModel.Cost, 1);
            GameEventsManager.SharedInstance.OnBuildingWasBuilt(buildingInfo);

            m_manager.UpdateProfile();
            return newBuildingState;
        }

        /// <summary>
        /// A building can move between maps, for example from the field to a lake.
        /// </summary>
        public void MoveBuilding(UPBuilding buildingState, BuildingSlot buildingSlotInfo)
        {
            UPBaseMap oldBaseMap = FindUPBaseMapForBuilding(buildingState);
            UPBaseMap newBaseMap = FindUPBaseMapForSlot(buildingSlotInfo);
            Debug.Assert(oldBaseMap != null, "Specified building is not contained in field nor lakes", "buildingState: {0}", buildingState);
            Debug.Assert(newBaseMap != null, "Specified building slot is not contained in field nor lakes", "buildingSlot: {0}", buildingSlotInfo);
            Debug.Assert(IsSlotSuitableForBuilding(buildingSlotInfo, buildingState.Type), "Target slot is not suitable for building",
                         "building: {0} slot: {1}", buildingState, buildingSlotInfo);

            UPBuilding oldBuildingState = newBaseMap.Buildings.Objects.FirstOrDefault(x => x.Slot == buildingSlotInfo);
            Debug.Assert(oldBuildingState == null, "Specified target slot is already occupied",
                         "buildingSlot: {0} old building: {1} new building: {2}", buildingSlotInfo, oldBuildingState,
                         buildingState);

            // The building is taken off its old list before its Slot changes, then added to the
            // target map's list.
            oldBaseMap.Buildings.RemoveObject(buildingState);
            buildingState.Slot = buildingSlotInfo;
            newBaseMap.Buildings.AddObject(buildingState);
            m_manager.UpdateProfile();
        }

        public void SwapBuildings(UPBuilding building1, UPBuilding building2)
        {
            // Either building may sit on any map, including both on the same map.
            UPBaseMap baseMap1 = FindUPBaseMapForBuilding(building1);
            UPBaseMap baseMap2 = FindUPBaseMapForBuilding(building2);
            Debug.Assert(baseMap1 != null, "Specified building is not contained in field nor lakes", "building1: {0}", building1);
            Debug.Assert(baseMap2 != null, "Specified building is not contained in field nor lakes", "building2: {0}", building2);
            // Both slots are read before anything changes, because each building's Slot is
            // overwritten below.
            BuildingSlot slot1 = building1.Slot;
            BuildingSlot slot2 = building2.Slot;
            Debug.Assert(IsSlotSuitableForBuilding(slot1, building2.Type), "slot1 is not suitable for building2", "building1:{0} building2:{1}", building1, building2);
            Debug.Assert(IsSlotSuitableForBuilding(slot2, building1.Type), "slot2 is not suitable for building1", "building1:{0} building2:{1}", building1, building2);

            // Both buildings are removed before either is re-added. When both share a map, this
            // stops the list from holding one building twice between steps.
            baseMap1.Buildings.RemoveObject(building1);
            baseMap2.Buildings.RemoveObject(building2);

            building2.Slot = slot1;
            building1.Slot = slot2;
      
            // Each building moves to the other's map as well as the other's slot.
            baseMap1.Buildings.AddObject(building2);
            baseMap2.Buildings.AddObject(building1);
            m_manager.UpdateProfile();

        }

        public void SellBuilding(UPBuilding buildingState)
        {
            UPBaseMap oldBaseMap = FindUPBaseMapForBuilding(buildingState);
            Debug.Assert(oldBaseMap != null, "Specified building is not contained in field nor lakes",
                         "buildingState: {0}", buildingState);

            // The building is removed before the refund. The refund comes from
            // GetBuildingSellPrice and is always in coins.
            oldBaseMap.Buildings.RemoveObject(buildingState);

            int price;
            Currency currency;
            GetBuildingSellPrice(buildingState.Type, out price, out currency);
            UserProfileResourcesHelper.AppendCost(Profile, price, currency);

            m_manager.UpdateProfile();
        }
    }
}
