/*
 * Keeps a player profile's currencies, experience and level, stamina, energy and attraction
 * consistent. Init stores the profile and subscribes to profile-update events, and every other
 * member reads that profile. A repeatedly called Update credits stamina and energy points for
 * elapsed time, measured from each resource's LastTime anchor through the shared
 * GetSecondsTillNextEvent. Purchase and change methods edit profile fields and then ask the owning
 * manager to UpdateProfile. Each level gained refills stamina and energy to their current
 * maximums.
 */
using System;
using System.Linq;
using ZennoNix.Catalog;
using ZennoNix.Catalog.XMLModel;
using UnityEngine;
using IxleNor;
using iGUI;
using Debug = IxleNor.Debug;

namespace ZennoNix.UserProfile
{
    public class UserProfileResourcesManager
    {
        private UserProfileManager m_manager;

        public UserProfileResourcesManager(UserProfileManager manager)
        {
            m_manager = manager;
        }

        public UPProfile Profile { get; private set; }

        /// <summary>
        /// Must run before any other member, because they all dereference Profile; Reset removes
        /// the same handler and clears the profile.
        /// </summary>
        public void Init(UPProfile profile)
        {
            GameEventsManager.SharedInstance.UserProfileWasUpdated += UserProfileUpdated;
            Profile = profile;
        }

        public void Reset()
        {
            GameEventsManager.SharedInstance.UserProfileWasUpdated -= UserProfileUpdated;
            Profile = null;
        }

        /// <summary>
        /// Each call credits every stamina and energy point whose regeneration time has already
        /// passed, so calls may be irregular without losing points.
        /// </summary>
        public void Update()
        {
            CheckIncreaseStamina();
            CheckIncreaseEnergy();
        }

        /// <summary>
        /// Attraction is recomputed from the lakes on every profile-update notification.
        /// </summary>
        public void UserProfileUpdated(UPProfile obj)
        {
            CheckAttraction();
        }

        /// <summary>
        /// Both balances must cover their part of the cost; e.g. Coins 50 and Money 2 against 40
        /// coins and 3 money gives false.
        /// </summary>
        public bool HaveEnoughMoneyOrCoins(Cost cost)
        {
            return Profile.Coins >= cost.Coins && Profile.Money >= cost.Money;
        }

        public bool HaveEnoughMoneyOrCoins(int amount, Currency currency)
        {
            var result = false;
            switch (currency)
            {
                case Currency.Coins:
                    result = (Profile.Coins >= amount);
                    break;
                case Currency.Money:
                    result = (Profile.Money >= amount);
                    break;
                // Any other currency trips the assertion, and the method returns false.
                default:
                    Debug.Assert(false, "Invalid currency", "{0}", new object[] { currency });
                    break;
            }

            return result;
        }

        public void ReceiveSharingReward()
        {
            Profile.Money++;
            m_manager.UpdateProfile();
        }

        /// <summary>
        /// The Buy methods share one order: assert affordability, add the bought amount, deduct the
        /// price through the helper, then update the profile once.
        /// </summary>
        public void BuyCoins(int coinsAmount, int priceAmount, Currency priceCurrency)
        {
            UserProfileResourcesHelper.AssertHaveEnoughMoneyOrCoins(Profile, priceAmount, priceCurrency);
            Profile.Coins += coinsAmount;
            UserProfileResourcesHelper.DeductCost(Profile, priceAmount, priceCurrency);
            m_manager.UpdateProfile();
        }

        public void BuyReputation(int reputationAmount, int priceAmount, Currency priceCurrency)
        {
            UserProfileResourcesHelper.AssertHaveEnoughMoneyOrCoins(Profile, priceAmount, priceCurrency);
            Profile.Reputation += reputationAmount;
            UserProfileResourcesHelper.DeductCost(Profile, priceAmount, priceCurrency);
            // The event fires only for a positive amount, after the price is deducted, and carries
            // the new reputation total.
            if (reputationAmount > 0) {
                GameEventsManager.SharedInstance.OnReputationWasRised(Profile.Reputation);
            }
            m_manager.UpdateProfile();
        }

        public void BuyMoney(int moneyAmount, int priceAmount, Currency priceCurrency)
        {
            UserProfileResourcesHelper.AssertHaveEnoughMoneyOrCoins(Profile, priceAmount, priceCurrency);
            Profile.Money += moneyAmount;
            UserProfileResourcesHelper.DeductCost(Profile, priceAmount, priceCurrency);
            m_manager.UpdateProfile();
        }

        public void BuyExperience(int experienceAmount, int priceAmount, Currency priceCurrency)
        {
            UserProfileResourcesHelper.AssertHaveEnoughMoneyOrCoins(Profile, priceAmount, priceCurrency);
            // AddExperience calls UpdateProfile itself before the cost is deducted; BeginUpdate
            // and EndUpdate enclose both steps.
            m_manager.BeginUpdate();
            AddExperience(experienceAmount);
            UserProfileResourcesHelper.DeductCost(Profile, priceAmount, priceCurrency);
            m_manager.EndUpdate();
        }

        /// <summary>
        /// Returns true when at least one level was gained.
        /// </summary>
        public bool AddExperience(int expChange)
        {
            Profile.Experience += expChange;

            bool result = CheckIncreaseLevel();

            m_manager.UpdateProfile();

            return result;
        }

        public int GetExperienceToNextLevel()
        {
            // The threshold is LevelMult × Level^LevelPower + LevelAdd, rounded, so it depends
            // only on the current level.
            return (int)Math.Round(ProfileManagerConstants.LevelMult*Math.Pow(Profile.Level, ProfileManagerConstants.LevelPower) + ProfileManagerConstants.LevelAdd);
        }

        private bool CheckIncreaseLevel()
        {
            bool result = false;
            int experienceToNextLevel = GetExperienceToNextLevel();
            // Handles several level-ups at once; e.g. Experience 150 with a threshold of 100
            // leaves 50 at the next level, and the loop stops if that level's recomputed threshold
            // is above 50.
            while ( Profile.Experience >= experienceToNextLevel)
            {
                Profile.Experience -= experienceToNextLevel;
                Profile.Level++;
                // The maximums come from clothing and buildings, not from level.
                Profile.Stamina.Current = GetMaxStamina();
                Profile.Energy.Current = GetMaxEnergy();

                GameEventsManager.SharedInstance.OnLevelWasUp();
                result = true;
                experienceToNextLevel = GetExperienceToNextLevel();
            }

            return result;
        }

        public bool ChangeCoins(int coinsChange)
        {
            // A change that would make the balance negative is refused with no update; e.g. Coins
            // 10 and change −15 gives false.
            var balance = Profile.Coins + coinsChange;
            if (balance < 0)
            {
                return false;
            }

            Profile.Coins = balance;
            m_manager.UpdateProfile();
            return true;
        }

        public bool ChangeMoney(int moneyChange)
        {
            // Same rule as ChangeCoins, applied to money.
            var balance = Profile.Money + moneyChange;
            if (balance < 0)
            {
                return false;
            }

            Profile.Money = balance;
            m_manager.UpdateProfile();
            return true;
        }

        /* Stamina */

        public int GetCurrentStamina()
        {
            return (int)Profile.Stamina.Current;
        }

        public void ChangeStamina(int amount)
        {
            var currentStamina = (int) Profile.Stamina.Current + amount;
            if (currentStamina < 0)
            {
                currentStamina = 0;
            }

            // The upper bound is the larger of the maximum and the current value, so a value
            // already above the maximum is not raised further; e.g. max 20, current 25: +5 gives
            // 25, −3 gives 22.
            int maxStamina = Math.Max(GetMaxStamina(), (int) Profile.Stamina.Current);
            if (currentStamina > maxStamina)
            {
                currentStamina = maxStamina;
            }

            Profile.Stamina.Current = currentStamina;
            GameObjectGameSingleton<UserProfileManager>.GetInstance().UpdateProfile();

            // The restore time is now plus the base period times the missing points, even while in
            // a location.
            GameObjectGameSingleton<NotificationsManager>.GetInstance().ScheduleEventAt(
                NotificationsManager.NotificationEvent.STAMINA_RESTORED,
                (DateTime.Now+TimeSpan.FromSeconds(ProfileManagerConstants.StaminaRegenerationPeriodBase*(GetMaxStamina()-Profile.Stamina.Current))));
        }

        public bool IsStaminaAtMax()
        {
            return Profile.Stamina.Current >= GetMaxStamina();
        }

        public int GetMaxStamina()
        {
            var maxStamina = ProfileManagerConstants.MaximumStaminaBase;
            // Each clothing item's base type is read as Cloth, and its bonus is truncated to int
            // before summing.
            maxStamina += Profile.ClothItems.Aggregate(0, (sum, clothes) => 
                        sum + (int)((clothes.BaseItemType as Cloth).XmlModel.MaximumStaminaBonus));
            return maxStamina;
        }

        public int GetSecondsTillStaminaIncrease()
        {
            // −1 means regeneration is paused: in a location that forbids stamina increase, or,
            // through GetSecondsTillNextEvent, at maximum.
            if (m_manager.IsInLocation() && !m_manager.CanIncreaseStaminaInLocation())
            {
                return -1;
            }

            return GetSecondsTillNextEvent((int)Profile.Stamina.Current, 
                GetMaxStamina(), Profile.Stamina.LastTime,
                GetStaminaRegenerationPeriod());
        }

        /// <summary>
        /// Return stamina regeneration period depend of current location
        /// </summary>
        public int GetStaminaRegenerationPeriod()
        {
            int staminaRegenerationPeriod = ProfileManagerConstants.StaminaRegenerationPeriodBase;
            if (m_manager.IsInLocation())
            {
                staminaRegenerationPeriod = m_manager.GetStaminaIncreasePeriodInLocation();
            }
            return staminaRegenerationPeriod;
        }

        private void CheckIncreaseStamina()
        {
            // While paused, LastTime follows the clock, so regeneration restarts a full period
            // after the pause ends rather than crediting the paused time.
            if (GetSecondsTillStaminaIncrease() == -1)
            {
                Profile.Stamina.LastTime = MainTimer.Now;
            }

            bool profileUpdated = false;
            // The period is read once, and each credited point advances LastTime by it.
            int staminaRegenerationPeriod = GetStaminaRegenerationPeriod();
            // Catches up after a long gap; e.g. 150 s since LastTime with a 60 s period credits
            // two points and leaves 30 s to the next one. The loop also ends once the maximum is
            // reached, because the call then returns −1.
            while (GetSecondsTillStaminaIncrease() == 0)
            {
                Profile.Stamina.Current++;
                Profile.Stamina.LastTime += TimeSpan.FromSeconds(staminaRegenerationPeriod);
                profileUpdated = true;
            }

            if (profileUpdated)
            {
                m_manager.UpdateProfile();
            }
        }

        /* Energy */

        public int GetCurrentEnergy()
        {
            return (int)Profile.Energy.Current;
        }

        public void ChangeEnergy(int amount)
        {
            var currentEnergy = (int) Profile.Energy.Current + amount;
            if (currentEnergy < 0)
            {
                currentEnergy = 0;
            }
            // Same clamping rule as ChangeStamina, with the energy maximum.
            int maxEnergy = Math.Max(GetMaxEnergy(), (int)Profile.Energy.Current);
            if (currentEnergy > maxEnergy)
            {
                currentEnergy = maxEnergy;
            }

            Profile.Energy.Current = currentEnergy;
            GameObjectGameSingleton<UserProfileManager>.GetInstance().UpdateProfile();
            // The restore time uses the base energy period times the missing points.
            GameObjectGameSingleton<NotificationsManager>.GetInstance().ScheduleEventAt(
                NotificationsManager.NotificationEvent.FIRST_EVENT,
                (DateTime.Now + TimeSpan.FromSeconds(ProfileManagerConstants.EnergyRegenerationPeriodBase * (GetMaxEnergy() - Profile.Energy.Current))));
        }

        public bool IsEnergyAtMax()
        {
            return Profile.Energy.Current >= GetMaxEnergy();
        }

        private int GetBuildingMaxEnergyBonus(UPBuilding building)
        {
            // Only the first MaximumEnergyBonus among a building's abilities counts; a building
            // with none adds 0.
            foreach (object ability in building.Type.Abilities)
            {
                if (ability is MaximumEnergyBonus)
                {
                    return (ability as MaximumEnergyBonus).Value;
                }
            }
            return 0;
        }

        private int GetTotalMaxEnergyBonus(UPBuilding[] buildings)
        {
            return buildings.Aggregate(0, (sum, building) => 
                                       sum + GetBuildingMaxEnergyBonus(building));
        }

        public int GetMaxEnergy()
        {
            int maxEnergy = ProfileManagerConstants.MaximumEnergyBase;
            // Adds bonuses from the field's buildings and then from the buildings of every lake.
            maxEnergy += GetTotalMaxEnergyBonus(Profile.Field.Buildings.Objects);

            maxEnergy += Profile.Lakes.Objects.Aggregate(0, (sum, lake) => 
                                       sum + GetTotalMaxEnergyBonus(lake.Buildings.Objects));

            return maxEnergy;
        }

        public int GetSecondsTillEnergyIncrease()
        {
            return GetSecondsTillNextEvent((int)Profile.Energy.Current, 
                                           GetMaxEnergy(), Profile.Energy.LastTime,ProfileManagerConstants.EnergyRegenerationPeriodBase);
        }

        private void CheckIncreaseEnergy()
        {
            if (GetSecondsTillEnergyIncrease() == -1)
            {
                Profile.Energy.LastTime = MainTimer.Now;
            }
            
            bool profileUpdated = false;
            while (GetSecondsTillEnergyIncrease() == 0)
            {
                Profile.Energy.Current++;
                Profile.Energy.LastTime += TimeSpan.FromSeconds(ProfileManagerConstants.EnergyRegenerationPeriodBase);
                profileUpdated = true;
            }

            if (profileUpdated)
            {
                m_manager.UpdateProfile();
            }
        }

        /* Attraction */

        public int GetAttraction()
        {
            return Profile.Attraction;
        }

        private void CheckAttraction()
        {
            int attraction = 0;
            // The total is the sum of each lake's attraction as computed by the manager's lake
            // component.
            foreach (UPLake lake in Profile.Lakes.Objects) {
                attraction += m_manager.Lakes.GetLakeAttraction(lake);
            }
            // Writing and updating only on a change keeps profile-update notifications from
            // causing an UpdateProfile every time.
            if (Profile.Attraction != attraction) {
                Profile.Attraction = attraction;
                m_manager.UpdateProfile();
            }
        }

        /* Helpers */

        private static int GetSecondsTillNextEvent(int currentValue, int maxValue,
            DateTime lastTime, int periodInSeconds)
        {
            // −1 tells callers nothing is pending, either because the value is at or above its
            // maximum or because the period is negative.
            if (currentValue >= maxValue || periodInSeconds < 0)
            {
                return -1;
            }

            // The next point is due one period after lastTime; e.g. lastTime 10:00:00, now
            // 10:00:45, period 60 gives 15, and an overdue time is clamped to 0.
            var timeTillIncrease = lastTime - MainTimer.Now + TimeSpan.FromSeconds(periodInSeconds);
            var secondsTillIncrease = (int) timeTillIncrease.TotalSeconds;
            if (secondsTillIncrease < 0)
            {
                secondsTillIncrease = 0;
            }

            return secondsTillIncrease;
        }
    }
}
