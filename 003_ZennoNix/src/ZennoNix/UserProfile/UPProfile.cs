/*
 * Wraps a JMProfile in typed objects that all read and write that same raw model. Construction
 * builds a wrapper collection for each raw list, energy and stamina objects, and cached accessors
 * for four timestamps. CreateNewProfile also fills in starter values, items, a lake, buildings and
 * a friend once everything else exists. CloneProfile pushes equipped state into the raw model,
 * then builds a fresh profile from a new JMProfile made from it. Every load also stamps the format
 * version and records the running app version in the raw model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZennoNix.Catalog;
using ZennoNix.UserProfile.JSONModel;

namespace ZennoNix.UserProfile
{
    public class UPProfile
    {
        /// <summary>
        /// Written into format_version by InitFromRaw on every construction, so any loaded profile
        /// is relabelled with this value whatever it held before.
        /// </summary>
        private const string _formatVersion = "1.0";

        /// <summary>
        /// The JSON model behind every property; readonly, so one profile never switches to another
        /// raw model.
        /// </summary>
        private readonly JMProfile m_profileRaw;

        /// <summary>
        /// Energy and stamina wrappers are created in the constructors; m_field and m_stats are set
        /// near the end of InitFromRaw.
        /// </summary>
        private UPEnergy m_enegy;
        private UPField m_field;
        private UPEnergy m_stamina;
        private UPStats m_stats;

        /// <summary>
        /// One accessor per raw timestamp field, created by InitCachedTimes; the DateTime
        /// properties below go through these rather than the raw fields.
        /// </summary>
        private UPCachedDateTime m_cachedLastVisited;
        private UPCachedDateTime m_cachedLastPlant;
        private UPCachedDateTime m_cachedLastClient;
        private UPCachedDateTime m_cachedLastFriendActionTime;

        /// <summary>
        /// Used by CloneProfile: builds a new JMProfile from the source's raw model and runs the
        /// loading constructor on it, so the clone gets its own wrappers and cached times.
        /// </summary>
        private UPProfile(UPProfile profile) : this(new JMProfile(profile.ProfileRaw)) {}

        /// <summary>
        /// Loads an existing profile. m_profileRaw must be set before InitFromRaw, because several
        /// collections read the raw lists through the field rather than the parameter. Energy,
        /// stamina and the cached times are built from the raw data without a current time.
        /// </summary>
        public UPProfile(JMProfile profileRaw)
        {
            m_profileRaw = profileRaw;

            InitFromRaw(profileRaw);

            m_enegy = new UPEnergy(profileRaw.energy);
            m_stamina = new UPEnergy(profileRaw.stamina);

            InitCachedTimes();
        }

        /// <summary>
        /// Reached through CreateNewProfile. Same steps as the public constructor, but energy and
        /// stamina get currentTime. SetInitialValues runs last because it uses the collections,
        /// EquippedItems, Field, Energy, Stamina and the LastClient accessor set up before it.
        /// </summary>
        private UPProfile(JMProfile profileRaw, DateTime currentTime)
        {
            m_profileRaw = profileRaw;

            InitFromRaw(profileRaw);

            m_enegy = new UPEnergy(profileRaw.energy, currentTime);
            m_stamina = new UPEnergy(profileRaw.stamina, currentTime);

            InitCachedTimes();
			
            SetInitialValues(currentTime);
        }

        public UPProfile CloneProfile()
        {
            // Runs before the copy because the copy constructor reads only ProfileRaw, so
            // equipment state must already be in the raw model to reach the clone.
            EquippedItems.UpdateJSONModel();
            return new UPProfile(this);
        }

        /// <summary>
        /// Each accessor gets a getter and a setter lambda over one raw field, a label naming that
        /// field, and DateTime.MinValue. The lambdas read m_profileRaw when called, so they follow
        /// the raw model rather than a snapshot. Calling this again replaces all four accessors.
        /// </summary>
        public void InitCachedTimes()
        {
            m_cachedLastVisited = new UPCachedDateTime(
                () => m_profileRaw.lastVisited,
                x => m_profileRaw.lastVisited = x,
                "m_profileRaw.lastVisited",
                DateTime.MinValue);

            m_cachedLastPlant = new UPCachedDateTime(
                () => m_profileRaw.lastPlant,
                x => m_profileRaw.lastPlant = x,
                "m_profileRaw.lastPlant",
                DateTime.MinValue);

            m_cachedLastClient = new UPCachedDateTime(
                () => m_profileRaw.lastClient,
                x => m_profileRaw.lastClient = x,
                "m_profileRaw.lastClient",
                DateTime.MinValue);

            m_cachedLastFriendActionTime = new UPCachedDateTime(
                () => m_profileRaw.last_friend_action_time,
                x => m_profileRaw.last_friend_action_time = x,
                "m_profileRaw.last_friend_action_time",
                DateTime.MinValue);
        }

        /// <summary>
        /// Fills a brand-new profile with its starter state; called only from the currentTime
        /// constructor.
        /// </summary>
        private void SetInitialValues(DateTime currentTime)
        {
            // all new users have 1st level
            Level = 1;
            Experience = 0;

            // all new users have 10 energy and stamina
            Energy.Current = 10;
            Stamina.Current = 10;

            // all new users have 0 reputation
            Reputation = 0;

            // all new users have 0 attraction
            Attraction = 0;

            // all new users have 0 coins
            Coins = 0;

            // all new users have 0 money
            Money = 0;

            // all new users have 0 days visited in a row
            VisitedDaysInRow = 0;

            // all new users have one item: rod "old"
            var rod = new UPRod(CatalogManager.Shared.InventoryManager.GetRod("inv.rod.old"));
            // Rod, reel and baits are kept in locals so that the same instances added to Items are
            // the ones equipped below, not separate copies.
            Items.AddObject(rod);

            // all new users have one item: reelAndLine "old"
            var reelAndLine = new UPReelAndLine(CatalogManager.Shared.InventoryManager.GetReelAndLine("inv.reel.old"));
            Items.AddObject(reelAndLine);

            // all new users have one item: baits "smallWorms"
            var baitsSample = CatalogManager.Shared.InventoryManager.GetBaits("inv.baits.smallWorms");
            var baits = new UPBaits(baitsSample, 20);
            Items.AddObject(baits);

            // init equipped items
            EquippedItems.Rod = rod;
            EquippedItems.Reel = reelAndLine;
            EquippedItems.Baits = baits;

            // The starter lake is created with currentTime; the peg building then goes into slot 1
            // of this lake's catalog description.
            UPLake lake = new UPLake(CatalogManager.Shared.PlayerSiteManager.GetLake("lake.smallPond"), currentTime);
            Lakes.AddObject(lake);

            UPBuilding lakeBuilding = new UPBuilding(CatalogManager.Shared.BuildingManager.GetBuilding("building.peg"), lake.LakeDescription.GetBuildingSlot(1), DateTime.MinValue);
            lake.Buildings.AddObject(lakeBuilding);

            // init field buildings
            UPBuilding fieldBuilding = new UPBuilding(CatalogManager.Shared.BuildingManager.GetBuilding("building.placeForBivvy"), Field.GetBaseMap().GetBuildingSlot(2), DateTime.MinValue);
            Field.Buildings.AddObject(fieldBuilding);

            // init last client
            LastClient = DateTime.MaxValue;

            // The default friend's id comes from the catalog constant const.standard_friend;
            // Friends is keyed by each friend's raw userId.
            UPFriend standardFriend = new UPFriend();
            standardFriend.UserId = CatalogManager.Shared.ConstantsManager.GetStringConstant("const.standard_friend");

            standardFriend.Name = "Doug";
            standardFriend.Level = 1;
            standardFriend.Attraction = 1;
            standardFriend.GiftActions = 1;
            standardFriend.HelpActions = 2;
            standardFriend.VisitorActions = 3;

            Friends.AddObject(standardFriend);
        }

        /// <summary>
        /// The only way to reach the currentTime constructor. Scalar starter values such as Level
        /// and Coins overwrite whatever profileRaw held, whereas the public constructor only wraps
        /// existing data.
        /// </summary>
        public static UPProfile CreateNewProfile(JMProfile profileRaw, DateTime currentTime)
        {
            return new UPProfile(profileRaw, currentTime);
        }

        /// <summary>
        /// Turns each raw list into a paired collection. Each pair holds wrappers built from the
        /// raw entries, the raw list itself and a selector from wrapper back to raw entry;
        /// identified collections also get a key selector. Every raw list must be non-null, since
        /// ConvertAll is called on each. Field, stats and EquippedItems are built here too, and the
        /// version stamps at the end change the raw model on every load.
        /// </summary>
        private void InitFromRaw(JMProfile profileRaw)
        {
            Fishes = new UPcollection<UPFish, JMFish>(
                new List<UPFish>(m_profileRaw.fishes.ConvertAll(x => new UPFish(x))),
                m_profileRaw.fishes,
                x => x.FishRaw);

            LargeStockOfFishes = new UPcollection<UPLargeStockOfFishes, JMLargeStockOfFishes>(
                new List<UPLargeStockOfFishes>(m_profileRaw.fishes_stock.ConvertAll(x => new UPLargeStockOfFishes(x))),
                m_profileRaw.fishes_stock,
                x => x.LargeStockOfFishesRaw);

            Friends = new UPIdentifiedCollection<UPFriend, JMFriend, string>(
                new List<UPFriend>(m_profileRaw.friends.ConvertAll(x => new UPFriend(x))),
                m_profileRaw.friends,
                x => x.FriendRaw,
                x => x.FriendRaw.userId);

            FriendRequests = new UPIdentifiedCollection<UPFriendRequest, JMFriendRequest, string>(
                new List<UPFriendRequest>(m_profileRaw.friend_requests.ConvertAll(x => new UPFriendRequest(x))),
                m_profileRaw.friend_requests,
                x => x.FriendRequestRaw,
                x => x.FriendRequestRaw.userId);

            // Sponsors are stored raw as plain id strings; each id is resolved through the catalog
            // and serves as both raw value and key.
            Sponsors = new UPIdentifiedCollection<Sponsor, string, string>(
                new List<Sponsor>(profileRaw.sponsors.ConvertAll(x => CatalogManager.Shared.SponsorsManager.GetSponsor(x))),
                profileRaw.sponsors,
                x => x.XmlModel.id,
                x => x.XmlModel.id);

            FishingLocations = new UPIdentifiedCollection<UPFishingLocation, JMFishingLocation, string>(
                new List<UPFishingLocation>(profileRaw.locations.ConvertAll(x => new UPFishingLocation(x))),
                profileRaw.locations,
                x => x.FishingLocationRaw,
                x => x.FishingLocationRaw.id);

            // Each saved lake is paired with the catalog lake that has the same id.
            Lakes = new UPIdentifiedCollection<UPLake, JMLake, string>(
                new List<UPLake>(profileRaw.lakes.ConvertAll(x => new UPLake(x, CatalogManager.Shared.PlayerSiteManager.GetLake(x.id)))),
                profileRaw.lakes,
                x => x.LakeRaw,
                x => x.LakeRaw.id);

            // Clients are keyed by their type field and loots by their loot field, not by an id.
            Clients = new UPIdentifiedCollection<UPClient, JMClient, string>(
                new List<UPClient>(profileRaw.clients.ConvertAll(x => new UPClient(x))),
                profileRaw.clients,
                x => x.ClientRaw,
                x => x.ClientRaw.type);

            Loots = new UPIdentifiedCollection<UPLoot, JMLoot, string>(
                new List<UPLoot>(profileRaw.loots.ConvertAll(x => new UPLoot(x))),
                profileRaw.loots,
                x => x.LootRaw,
                x => x.LootRaw.loot);

            // UPBaseItem.ParseItem chooses the wrapper for each raw item; the typed arrays further
            // down filter this single collection by that wrapper type.
            Items = new UPcollection<UPBaseItem, JMItem>(
                new List<UPBaseItem>(m_profileRaw.items.ConvertAll(UPBaseItem.ParseItem)),
                m_profileRaw.items,
                x => x.ItemRaw);

            LastTournaments = new UPIdentifiedCollection<UPLastTournament, JMLastTournament, string>(
                new List<UPLastTournament>(m_profileRaw.last_tournaments.ConvertAll(x => new UPLastTournament(x))),
                m_profileRaw.last_tournaments,
                x => x.LastTournamentRaw,
                x => x.LastTournamentRaw.id);

            Tournaments = new UPIdentifiedCollection<UPTournament, JMTournament, string>(
                new List<UPTournament>(m_profileRaw.tournaments.ConvertAll(x => new UPTournament(x))),
                m_profileRaw.tournaments,
                x => x.TournamentRaw,
                x => x.TournamentRaw.id);

            Quests = new UPIdentifiedCollection<UPQuest, JMQuest, string>(
                new List<UPQuest>(m_profileRaw.quests.ConvertAll(x => new UPQuest(x))), 
                m_profileRaw.quests, 
                x => x.QuestRaw, 
                x => x.QuestRaw.id);
            
            QuestsCompleted = new UPIdentifiedCollection<UPQuestCompleted, JMQuestCompleted, string>(
                new List<UPQuestCompleted>(m_profileRaw.quests_completed.ConvertAll(x => new UPQuestCompleted(x))),
                m_profileRaw.quests_completed,
                x => x.QuestRaw,
                x => x.QuestRaw.id);

            // Receives this while construction is still under way: m_field, m_stats, Energy,
            // Stamina and the cached times are not yet assigned at this point.
            EquippedItems = new UPEquippedItems(this, profileRaw.equipped);

            m_field = new UPField(profileRaw.field, CatalogManager.Shared.PlayerSiteManager.FieldMap);
            m_stats = new UPStats(profileRaw.stats);

            m_profileRaw.format_version = _formatVersion;

            // Adds the running app version only when it is absent, so app_versions holds each
            // version once, in first-seen order.
            if (! m_profileRaw.app_versions.Contains(AppVersion.SharedInstance.FullVersion))
                m_profileRaw.app_versions.Add(AppVersion.SharedInstance.FullVersion);
        }

        public JMProfile ProfileRaw { get { return m_profileRaw; } }

        /// <summary>
        /// Name and the int properties below read and write m_profileRaw directly, with no range
        /// checks.
        /// </summary>
        public string Name
        {
            get { return m_profileRaw.name; }
            set { m_profileRaw.name = value; }
        }

        public int Level
        {
            get { return m_profileRaw.level; }
            set { m_profileRaw.level = value; }
        }

        public int Attraction
        {
            get { return m_profileRaw.attraction; }
            set { m_profileRaw.attraction = value; }
        }

        public int Experience
        {
            get { return m_profileRaw.experience; }
            set { m_profileRaw.experience = value; }
        }

        public int Reputation
        {
            get { return m_profileRaw.reputation; }
            set { m_profileRaw.reputation = value; }
        }

        public int Money
        {
            get { return m_profileRaw.money; }
            set { m_profileRaw.money = value; }
        }

        public int Coins
        {
            get { return m_profileRaw.coins; }
            set { m_profileRaw.coins = value; }
        }

        /// <summary>
        /// Goes through the cached accessor rather than m_profileRaw.lastVisited; LastPlant,
        /// LastClient and LastFriendActionTime work the same way.
        /// </summary>
        public DateTime LastVisited
        {
            get { return m_cachedLastVisited.Value; }
            set { m_cachedLastVisited.Value = value; }
        }

        public int VisitedDaysInRow
        {
            get { return m_profileRaw.visitedDaysInRow; }
            set { m_profileRaw.visitedDaysInRow = value; }
        }

        public int TimeStampt
        {
            get { return m_profileRaw.timestamp; }
            set { m_profileRaw.timestamp = value; }
        }

        public DateTime LastPlant
        {
            get { return m_cachedLastPlant.Value; }
            set { m_cachedLastPlant.Value = value; }
        }

        public DateTime LastClient
        {
            get { return m_cachedLastClient.Value; }
            set { m_cachedLastClient.Value = value; }
        }

        public DateTime LastFriendActionTime
        {
            get { return m_cachedLastFriendActionTime.Value; }
            set { m_cachedLastFriendActionTime.Value = value; }
        }

        public UPEnergy Energy { get { return m_enegy; } }

        public UPEnergy Stamina { get { return m_stamina; } }

        public UPStats Stats { get { return m_stats; } }

        /// <summary>
        /// Collection properties are assigned only in InitFromRaw; each pairs its wrappers with a
        /// raw list from m_profileRaw.
        /// </summary>
        public UPcollection<UPFish, JMFish> Fishes { get; private set; }

        public UPcollection<UPLargeStockOfFishes, JMLargeStockOfFishes> LargeStockOfFishes { get; private set; }

        public UPIdentifiedCollection<UPFriend, JMFriend, string> Friends { get; private set; }

        public UPIdentifiedCollection<UPFriendRequest, JMFriendRequest, string> FriendRequests { get; private set; }

        public UPIdentifiedCollection<UPFishingLocation, JMFishingLocation, string> FishingLocations { get; private set; }

        public UPIdentifiedCollection<UPLake, JMLake, string> Lakes { get; private set; }

        public UPIdentifiedCollection<Sponsor, string, string> Sponsors { get; private set; }

        public UPcollection<UPBaseItem, JMItem> Items { get; private set; }

        public UPIdentifiedCollection<UPClient, JMClient, string> Clients { get; private set; }

        public UPIdentifiedCollection<UPLoot, JMLoot, string> Loots { get; private set; }

        public UPIdentifiedCollection<UPLastTournament, JMLastTournament, string> LastTournaments { get; private set; }

        public UPIdentifiedCollection<UPTournament, JMTournament, string> Tournaments { get; private set; }

        public UPIdentifiedCollection<UPQuest, JMQuest, string> Quests { get; private set; }

        public UPIdentifiedCollection<UPQuestCompleted, JMQuestCompleted, string> QuestsCompleted { get; private set; }

        /// <summary>
        /// Filters Items by runtime type with OfType, keeping the order of Items. Each call returns
        /// a new array, so changing the array leaves Items alone, but its elements are the same
        /// objects.
        /// </summary>
        private T[] GetItems<T>() where T: UPBaseItem
        {
            return Items.Objects.OfType<T>().ToArray();
        }

        /// <summary>
        /// Each typed property scans all of Items again on every read.
        /// </summary>
        public UPRod[] RodItems
        {
            get { return GetItems<UPRod>(); }
        }

        public UPReelAndLine[] ReelAndLineItems
        {
            get { return GetItems<UPReelAndLine>(); }
        }

        public UPLure[] LureItems
        {
            get { return GetItems<UPLure>(); }
        }

        public UPBaits[] BaitsItems
        {
            get { return GetItems<UPBaits>(); }
        }

        public UPFishFood[] FishFoodItems
        {
            get { return GetItems<UPFishFood>(); }
        }

        public UPTransport[] TransportItems
        {
            get { return GetItems<UPTransport>(); }
        }

        public UPCloth[] ClothItems
        {
            get { return GetItems<UPCloth>(); }
        }
        
        public UPFood[] FoodItems
        {
            get { return GetItems<UPFood>(); }
        }
        
        public UPDrink[] DrinkItems
        {
            get { return GetItems<UPDrink>(); }
        }

        public UPFishFinder[] FishFinderItems
        {
            get { return GetItems<UPFishFinder>(); }
        }

        public UPSupport[] SupportItems
        {
            get { return GetItems<UPSupport>(); }
        }

        public UPTournamentInvitation[] TournamentInvitationItems
        {
            get { return GetItems<UPTournamentInvitation>(); }
        }

        public UPEquippedItems EquippedItems { get; private set; }

        public UPField Field { get { return m_field; } }

    }
}
