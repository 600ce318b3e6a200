/*
 * Acts as one process-wide hub for gameplay notifications. Game code calls an On... method when
 * something happens, and listeners such as quest condition controllers subscribe to the matching
 * event on SharedInstance. Each On... method writes a debug log line with its name, then raises
 * the event synchronously with the same arguments, but only if at least one handler is attached.
 * Nothing is queued or stored, so a listener sees only events raised after it subscribes, and it
 * keeps receiving them until it unsubscribes.
 */
using System;

using IxleNor;
using log4net;
using ZennoNix.Catalog;

using FishSpecies = ZennoNix.Catalog.FishSpecies;
using BaseInventoryItem = ZennoNix.Catalog.BaseInventoryItem;
using UPPlant = ZennoNix.UserProfile.UPPlant;
using UPBaseItem = ZennoNix.UserProfile.UPBaseItem;
using UPFriend = ZennoNix.UserProfile.UPFriend;
using UPProfile = ZennoNix.UserProfile.UPProfile;

namespace ZennoNix
{
    /// <summary>
    /// Holds no game state of its own; the only data it keeps are the handler lists of its events.
    /// </summary>
    public class GameEventsManager
    {
        /// <summary>
        /// Stays null until the first read of SharedInstance creates the object.
        /// </summary>
        private static GameEventsManager _instance;
        private static ILog LOG = LogManager.GetLogger(typeof(GameEventsManager));

        #region Delegates
        /// <summary>
        /// Each event below is paired with the On... method of the same name, for example
        /// FishAddedToLake with OnFishAddedToLake. Subscribers attach with += and detach with -=.
        /// The singleton keeps every attached handler, and so its target object, reachable until
        /// that handler is removed.
        /// </summary>
        public event Action<Lake, FishSpecies> FishAddedToLake;
        public event Action HelpWasAsked;
        public event Action<Building> BuildingWasBuilt;
        public event Action<UPBaseItem> InventoryWasBought;
        public event Action<FishSpecies> FishSpeciesWasBought;
        public event Action<Lake> LakeWasBought;
        /// <summary>
        /// Uses the IxleNor Action delegate because System.Action in the .NET 3.5 profile takes at
        /// most four parameters, and this event carries ten.
        /// </summary>
        public event IxleNor.Action<FishSpecies, bool, bool, float, FishingLocation, Lure, Baits, FishFood[], ReelAndLine, Rod> FishWasCaught;
        public event Action<FishingLocation> LootWasCaught;
        public event Action<UPPlant, BaseInventoryItem[]> PlantWasCleared;
        public event Action BaitsWasCollectedFromBuilding;
        public event Action<Building, int> MoneyWasCollectedFromBuilding;
        public event Action<FishSpeciesCollection> FishSpeciesCollectionWasCompleted;
        public event Action<LootsCollection> LootsCollectionWasCompleted;
        public event Action<UPFriend> FishingInFriendLake;
        public event Action ItemWasFixed;
        public event Action<TournamentInvitation> InvitationWasReceived;
        public event Action GiftWasSend;
        public event Action HaveNewFriend;
        public event Action<UPFriend> HelpFriendInBuildings;
        public event Action HurryByAskingHelp;
        public event Action<Tournament> TournamentWasJoined;
        public event Action<Lake, FishSpecies> RemoveFishFromLake;
        public event Action<int> ReputationWasRised;
        public event Action<UPBaseItem> InventoryWasSold;
        public event Action LargeStockOfFishWereSold;
        public event Action<ClientType> ClientWasServed;
        public event Action<FishingLocation> UserWasTravelledToFishingLocation;
        public event Action<Building> BuildingWasUpgraded;
        public event Action<FishFood> FishFoodWasUsed;
        public event Action<UPFriend> VisitFriend;
        public event Action EnergyWasRestored;
        public event Action<Tournament> TournamentWasWon;
        public event Action<UPProfile> UserProfileWasUpdated;
        public event Action WorldMapOpened;
        public event Action CountryMapOpened;
        public event Action SiteViewOpened;
        public event Action NewGameDayBecame;
        public event Action LevelWasUp;
        #endregion

        #region Properties
        public static GameEventsManager SharedInstance
        {
            // On the first read the ?? operator constructs the instance and stores it in _instance
            // in the same expression; every later read returns that same object.
            get { return _instance ?? (_instance = new GameEventsManager()); }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Both arguments are dereferenced to build the log text, so neither may be null, even when
        /// no one is subscribed.
        /// </summary>
        public void OnFishAddedToLake(Lake lake, FishSpecies fish)
        {
            // The message string is concatenated before LOG.Debug is called, so the id lookups and
            // string work happen whether or not debug logging is enabled.
            LOG.Debug("OnFishAddedToLake: " + lake.XmlModel.id + "/" + fish.XmlModel.id);

            // Raising an event with no attached handlers would invoke a null delegate and throw
            // NullReferenceException; the same check guards every raise in this class.
            if(FishAddedToLake != null)
            {
                // Handlers run one after another on the calling thread, in the order they were
                // added. An exception from one handler stops the rest and propagates to the caller
                // of this method. Delegates are immutable, so a handler that unsubscribes while
                // running does not change the list being invoked.
                FishAddedToLake(lake, fish);
            }
        }

        public void OnHelpWasAsked()
        {
            LOG.Debug("OnHelpWasAsked");

            if(HelpWasAsked != null)
            {
                HelpWasAsked();
            }
        }

        public void OnBuildingWasBuilt(Building building)
        {
            LOG.Debug("OnBuildingWasBuilt: " + building.XmlModel.id);

            if(BuildingWasBuilt != null)
            {
                BuildingWasBuilt(building);
            }
        }

        public void OnInventoryWasBought(UPBaseItem item)
        {
            LOG.Debug("OnInventoryWasBought: " + item.BaseItemType.ID);

            if(InventoryWasBought != null)
            {
                InventoryWasBought(item);
            }
        }

        public void OnFishSpeciesWasBought(FishSpecies fishSpecies)
        {
            LOG.Debug("OnFishSpeciesWasBought: " + fishSpecies.XmlModel.id);

            if(FishSpeciesWasBought != null)
            {
                FishSpeciesWasBought(fishSpecies);
            }
        }

        public void OnLakeWasBought(Lake lake)
        {
            LOG.Debug("OnLakeWasBought: " + lake.XmlModel.id);

            if(LakeWasBought != null)
            {
                LakeWasBought(lake);
            }
        }

        /// <summary>
        /// Only the species and location are dereferenced for the log; the other eight arguments
        /// are handed to subscribers as given, so this method itself does not reject a null lure,
        /// baits, fishFoods or tackle.
        /// </summary>
        public void OnFishWasCaught(FishSpecies fishSpecies, bool isFishTrophy, bool withRoe, float fishWeight, FishingLocation location, Lure lure, Baits baits, FishFood[] fishFoods, ReelAndLine reelAndLine, Rod rod)
        {
            LOG.Debug("OnFishWasCaught: " + fishSpecies.XmlModel.id + "/" + location.XmlModel.id);

            if(FishWasCaught != null)
            {
                FishWasCaught(fishSpecies, isFishTrophy, withRoe, fishWeight, location, lure, baits, fishFoods, reelAndLine, rod);
            }
        }

        public void OnLootWasCaught(FishingLocation location)
        {
            LOG.Debug("OnLootWasCaught: " + location.XmlModel.id);

            if(LootWasCaught != null)
            {
                LootWasCaught(location);
            }
        }

        /// <summary>
        /// Logs no argument values, so a null plant or findings array reaches subscribers without
        /// being dereferenced here.
        /// </summary>
        public void OnPlantWasCleared(UPPlant plant, BaseInventoryItem[] findings)
        {
            LOG.Debug("OnPlantWasCleared");

            if(PlantWasCleared != null)
            {
                PlantWasCleared(plant, findings);
            }
        }

        public void OnBaitsWasCollectedFromBuilding()
        {
            LOG.Debug("OnBaitsWasCollectedFromBuilding");

            if(BaitsWasCollectedFromBuilding != null)
            {
                BaitsWasCollectedFromBuilding();
            }
        }

        /// <summary>
        /// The coin amount is appended as text: a building whose id is X with 150 coins logs
        /// "OnMoneyWasCollectedFromBuilding: X/150".
        /// </summary>
        public void OnMoneyWasCollectedFromBuilding(Building building, int coins)
        {
            LOG.Debug("OnMoneyWasCollectedFromBuilding: " + building.XmlModel.id + "/" + coins);

            if(MoneyWasCollectedFromBuilding != null)
            {
                MoneyWasCollectedFromBuilding(building, coins);
            }
        }

        public void OnFishSpeciesCollectionWasCompleted(FishSpeciesCollection fishSpeciesCollection)
        {
            LOG.Debug("OnFishSpeciesCollectionWasCompleted: " + fishSpeciesCollection.XmlModel.id);

            if(FishSpeciesCollectionWasCompleted != null)
            {
                FishSpeciesCollectionWasCompleted(fishSpeciesCollection);
            }
        }

        public void OnLootsCollectionWasCompleted(LootsCollection lootsCollection)
        {
            LOG.Debug("OnLootsCollectionWasCompleted: " + lootsCollection.XmlModel.id);

            if(LootsCollectionWasCompleted != null)
            {
                LootsCollectionWasCompleted(lootsCollection);
            }
        }

        /// <summary>
        /// Friends are logged by UserId rather than by an XmlModel id; friend must not be null.
        /// </summary>
        public void OnFishingInFriendLake(UPFriend friend)
        {
            LOG.Debug("OnFishingInFriendLake: " + friend.UserId);

            if(FishingInFriendLake != null)
            {
                FishingInFriendLake(friend);
            }
        }

        public void OnItemWasFixed()
        {
            LOG.Debug("OnItemWasFixed");

            if(ItemWasFixed != null)
            {
                ItemWasFixed();
            }
        }

        public void OnInvitationWasReceived(TournamentInvitation tournamentInvitation)
        {
            LOG.Debug("OnInvitationWasReceived: " + tournamentInvitation.XmlModel.id);

            if(InvitationWasReceived != null)
            {
                InvitationWasReceived(tournamentInvitation);
            }
        }

        public void OnGiftWasSend()
        {
            LOG.Debug("OnGiftWasSend");

            if(GiftWasSend != null)
            {
                GiftWasSend();
            }
        }

        public void OnHaveNewFriend()
        {
            LOG.Debug("OnHaveNewFriend");

            if(HaveNewFriend != null)
            {
                HaveNewFriend();
            }
        }

        public void OnHelpFriendInBuildings(UPFriend friend)
        {
            LOG.Debug("OnHelpFriendInBuildings: " + friend.UserId);

            if(HelpFriendInBuildings != null)
            {
                HelpFriendInBuildings(friend);
            }
        }

        public void OnHurryByAskingHelp()
        {
            LOG.Debug("OnHurryByAskingHelp");

            if(HurryByAskingHelp != null)
            {
                HurryByAskingHelp();
            }
        }

        /// <summary>
        /// Unlike OnTournamentWasWon, the tournament itself is concatenated. The log therefore
        /// shows its ToString text, and a null tournament is written as empty text instead of
        /// throwing.
        /// </summary>
        public void OnTournamentWasJoined(Tournament tournament)
        {
            LOG.Debug("OnTournamentWasJoined: " + tournament);

            if(TournamentWasJoined != null)
            {
                TournamentWasJoined(tournament);
            }
        }

        /// <summary>
        /// Counterpart of OnFishAddedToLake for removal, with the same rule that neither argument
        /// may be null.
        /// </summary>
        public void OnRemoveFishFromLake(Lake lake, FishSpecies fishSpecies)
        {
            LOG.Debug("OnRemoveFishFromLake: " + lake.XmlModel.id + "/" + fishSpecies.XmlModel.id);

            if(RemoveFishFromLake != null)
            {
                RemoveFishFromLake(lake, fishSpecies);
            }
        }

        /// <summary>
        /// The reputation value is passed through unchanged; it is only formatted for the log.
        /// </summary>
        public void OnReputationWasRised(int reputation)
        {
            LOG.Debug("OnReputationWasRised: " + reputation);

            if(ReputationWasRised != null)
            {
                ReputationWasRised(reputation);
            }
        }

        public void OnInventoryWasSold(UPBaseItem item)
        {
            // Reads item.BaseItemType.ID, so both the item and its BaseItemType must be non-null,
            // as in OnInventoryWasBought.
            LOG.Debug("OnInventoryWasSold: " + item.BaseItemType.ID);

            if(InventoryWasSold != null)
            {
                InventoryWasSold(item);
            }
        }

        public void OnLargeStockOfFishWereSold()
        {
            LOG.Debug("OnLargeStockOfFishWereSold");

            if(LargeStockOfFishWereSold != null)
            {
                LargeStockOfFishWereSold();
            }
        }

        public void OnClientWasServed(ClientType client)
        {
            LOG.Debug("OnClientWasServed: " + client.XmlModel.id);

            if(ClientWasServed != null)
            {
                ClientWasServed(client);
            }
        }

        public void OnUserWasTravelledToFishingLocation(FishingLocation location)
        {
            LOG.Debug("OnUserWasTravelledToFishingLocation: " + location.XmlModel.id);

            if(UserWasTravelledToFishingLocation != null)
            {
                UserWasTravelledToFishingLocation(location);
            }
        }

        public void OnBuildingWasUpgraded(Building building)
        {
            LOG.Debug("OnBuildingWasUpgraded: " + building.XmlModel.id);

            if(BuildingWasUpgraded != null)
            {
                BuildingWasUpgraded(building);
            }
        }

        public void OnFishFoodWasUsed(FishFood fishFood)
        {
            LOG.Debug("OnFishFoodWasUsed: " + fishFood.XmlModel.id);

            if(FishFoodWasUsed != null)
            {
                FishFoodWasUsed(fishFood);
            }
        }

        public void OnVisitFriend(UPFriend friend)
        {
            LOG.Debug("OnVisitFriend: " + friend.UserId);

            if(VisitFriend != null)
            {
                VisitFriend(friend);
            }
        }

        public void OnEnergyWasRestored()
        {
            LOG.Debug("OnEnergyWasRestored");

            if(EnergyWasRestored != null)
            {
                EnergyWasRestored();
            }
        }

        /// <summary>
        /// WinTournamentQuestConditionController instances subscribe to TournamentWasWon. Each
        /// raise here can therefore advance or complete win-count quest conditions before this
        /// method returns.
        /// </summary>
        public void OnTournamentWasWon(Tournament tournament)
        {
            LOG.Debug("OnTournamentWasWon: " + tournament.XmlModel.id);

            if(TournamentWasWon != null)
            {
                TournamentWasWon(tournament);
            }
        }

        /// <summary>
        /// The profile is not logged, so a null value passes straight to subscribers.
        /// </summary>
        public void OnUserProfileWasUpdated(UPProfile userProfile)
        {
            LOG.Debug("OnUserProfileWasUpdated");

            if(UserProfileWasUpdated != null)
            {
                UserProfileWasUpdated(userProfile);
            }
        }

        public void OnWorldMapOpened()
        {
            LOG.Debug("OnWorldMapOpened");

            if(WorldMapOpened != null)
            {
                WorldMapOpened();
            }
        }

        public void OnCountryMapOpened()
        {
            LOG.Debug("OnCountryMapOpened");

            if(CountryMapOpened != null)
            {
                CountryMapOpened();
            }
        }

        public void OnSiteViewOpened()
        {
            LOG.Debug("OnSiteViewOpened");

            if(SiteViewOpened != null)
            {
                SiteViewOpened();
            }
        }

        public void OnNewGameDayBecame()
        {
            LOG.Debug("OnNewGameDayBecame");

            if(NewGameDayBecame != null)
            {
                NewGameDayBecame();
            }
        }

        /// <summary>
        /// Like the other parameterless notifications, this only logs its name and raises the
        /// event; listeners get no data through it.
        /// </summary>
        public void OnLevelWasUp()
        {
            LOG.Debug("OnLevelWasUp");

            if(LevelWasUp != null)
            {
                LevelWasUp();
            }
        }
        #endregion
    }
}
