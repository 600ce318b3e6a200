/*
 * Holds a player's whole saved profile as public fields and can be built three ways. The first way
 * gives an empty profile with every list and nested object allocated. The second copies another
 * profile, giving the copy its own lists but sharing the nested single objects with the source.
 * The third reads each field out of a Newtonsoft JObject through JsonClassHelper, handing nested
 * objects and array elements to ReadStronglyTypedObject<T> so that one call fills a tree of the
 * other JM model types, such as JMStats and JMQuest, which themselves take a JObject.
 */
using System.Collections.Generic;
using JsonCSharpClassGenerator;
using Newtonsoft.Json.Linq;

namespace ZennoNix.UserProfile.JSONModel
{
    public class JMProfile
    {
        public string format_version;
        public int timestamp;
        public string name;
        public int level;
        public int attraction;
        public int experience;
        public int reputation;
        public int money;
        public int coins;
        /// <summary>
        /// Kept as the raw JSON string with no date parsing here; visitedDaysInRow is read from its
        /// own key and is not computed from this value.
        /// </summary>
        public string lastVisited;
        public int visitedDaysInRow;
        public string lastPlant;
        public string lastClient;
        public string last_friend_action_time;
        /// <summary>
        /// energy and stamina share the JMEnergy type but are separate objects read from separate
        /// keys.
        /// </summary>
        public JMEnergy energy;
        public JMEnergy stamina;
        public List<JMFish> fishes;
        public List<JMLargeStockOfFishes> fishes_stock;
        public List<JMLoot> loots;
        public List<JMItem> items;
        /// <summary>
        /// sponsors and app_versions hold plain strings, each element read with ReadString rather
        /// than turned into a model object.
        /// </summary>
        public List<string> sponsors;
        public List<JMFriend> friends;
        public List<JMFriendRequest> friend_requests;
        /// <summary>
        /// field, equipped and stats are single nested objects rather than lists, which is why the
        /// copy constructor shares them instead of copying them.
        /// </summary>
        public JMField field;
        public List<JMLake> lakes;
        public List<JMFishingLocation> locations;
        public JMEquippedItems equipped;
        public List<JMClient> clients;
        public JMStats stats;
        public List<JMLastTournament> last_tournaments;
        public List<JMTournament> tournaments;
        public List<JMQuest> quests;
        public List<JMQuestCompleted> quests_completed;
        public List<string> app_versions;

        /// <summary>
        /// Allocates every list and nested object so callers can add to them without null checks.
        /// The strings and numbers stay at their defaults, null and 0, so name is null until it is
        /// set, and the copy constructor's name check rejects a profile made this way.
        /// </summary>
        public JMProfile() 
        {
            fishes = new List<JMFish>();
            fishes_stock = new List<JMLargeStockOfFishes>();
            loots = new List<JMLoot>();
            friends = new List<JMFriend>();
            friend_requests = new List<JMFriendRequest>();
            sponsors = new List<string>();
            energy = new JMEnergy();
            stamina = new JMEnergy();
            field = new JMField();
            lakes = new List<JMLake>();
            locations = new List<JMFishingLocation>();
            items = new List<JMItem>();
            clients = new List<JMClient>();
            equipped = new JMEquippedItems();
            stats = new JMStats();
            last_tournaments = new List<JMLastTournament> ();
            tournaments = new List<JMTournament> ();
            quests = new List<JMQuest>();
            quests_completed = new List<JMQuestCompleted>();
            app_versions = new List<string> ();
        }
        /// <summary>
        /// Copies a profile one level deep: each list is a new List holding the same element
        /// objects, so adding or removing in the copy leaves the source's list alone, but editing
        /// an element changes both. profile and every list in it must be non-null, since new
        /// List&lt;T&gt;(null) throws ArgumentNullException.
        /// </summary>
        public JMProfile(JMProfile profile) 
        {
            // Strings are immutable, so Clone yields the same text whether or not the instance is
            // shared; the null test only keeps Clone from being called on null.
            format_version = profile.format_version != null ? (string)profile.format_version.Clone() : null;
            timestamp = profile.timestamp;
            name = profile.name != null ? (string)profile.name.Clone() : null;
            // Runs after name is assigned so it checks the copied value; a source made by the
            // parameterless constructor, whose name is null, fails it.
            IxleNor.Debug.Assert(name != null && !name.Equals(string.Empty), "User name must not be empty!");
            level = profile.level;
            attraction = profile.attraction;
            experience = profile.experience;
            reputation = profile.reputation;
            money = profile.money;
            coins = profile.coins;
            lastVisited = profile.lastVisited != null ? (string)profile.lastVisited.Clone() : null;
            visitedDaysInRow = profile.visitedDaysInRow;
            lastPlant = profile.lastPlant != null ? (string)profile.lastPlant.Clone() : null;
            lastClient = profile.lastClient != null ? (string)profile.lastClient.Clone() : null;
            last_friend_action_time = profile.last_friend_action_time != null ? (string)profile.last_friend_action_time.Clone() : null;
            // energy, stamina, field, stats and equipped are assigned by reference, so changing
            // one of them through the copy also changes it in the source profile.
            energy = profile.energy;
            stamina = profile.stamina;

            fishes = new List<JMFish>(profile.fishes);

            field = profile.field;
            stats = profile.stats;
            equipped = profile.equipped;
            fishes_stock = new List<JMLargeStockOfFishes>(profile.fishes_stock);
            loots = new List<JMLoot>(profile.loots);
            items = new List<JMItem>(profile.items);
            sponsors = new List<string>(profile.sponsors);
            friends = new List<JMFriend>(profile.friends);
            friend_requests = new List<JMFriendRequest>(profile.friend_requests);
            lakes = new List<JMLake>(profile.lakes);
            locations = new List<JMFishingLocation>(profile.locations);
            clients = new List<JMClient>(profile.clients);
            last_tournaments = new List<JMLastTournament>(profile.last_tournaments);
            tournaments = new List<JMTournament>(profile.tournaments);
            quests = new List<JMQuest>(profile.quests);
            quests_completed = new List<JMQuestCompleted>(profile.quests_completed);
            app_versions = new List<string>(profile.app_versions);
        }
        /// <summary>
        /// Reads each field from a key spelled exactly like the field, but the key is a string
        /// literal, so renaming a field does not change the JSON key read and the literal must be
        /// edited too. Scalars go through GetJToken&lt;JValue&gt; and then ReadString or
        /// ReadInteger, and nested objects go through GetJToken&lt;JObject&gt; and
        /// ReadStronglyTypedObject&lt;T&gt;.
        /// </summary>
        public JMProfile(JObject obj) 
        {
            format_version = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "format_version"));
            timestamp = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "timestamp"));
            name = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "name"));
            // Same name check as in the copy constructor, here applied to the value just read from
            // the "name" key.
            IxleNor.Debug.Assert(name != null && !name.Equals(string.Empty), "User name must not be empty!");
            level = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "level"));
            attraction = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "attraction"));
            experience = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "experience"));
            reputation = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "reputation"));
            money = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "money"));
            coins = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "coins"));
            lastVisited = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "lastVisited"));
            visitedDaysInRow = JsonClassHelper.ReadInteger(JsonClassHelper.GetJToken<JValue>(obj, "visitedDaysInRow"));
            lastPlant = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "lastPlant"));
            lastClient = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "lastClient"));
            last_friend_action_time = JsonClassHelper.ReadString(JsonClassHelper.GetJToken<JValue>(obj, "last_friend_action_time"));
            energy = JsonClassHelper.ReadStronglyTypedObject<JMEnergy>(JsonClassHelper.GetJToken<JObject>(obj, "energy"));
            stamina = JsonClassHelper.ReadStronglyTypedObject<JMEnergy>(JsonClassHelper.GetJToken<JObject>(obj, "stamina"));
            // For a "fishes" array of three objects, ReadArray gets
            // ReadStronglyTypedObject<JMFish> to convert each element and typeof(JMFish[]) as the
            // array type, and its result is copied into a fresh List. Every array field below
            // follows this pattern with its own element type.
            fishes = new List<JMFish>(JsonClassHelper.ReadArray<JMFish>(JsonClassHelper.GetJToken<JArray>(obj, "fishes"), JsonClassHelper.ReadStronglyTypedObject<JMFish>, typeof(JMFish[])));
            fishes_stock = new List<JMLargeStockOfFishes>(JsonClassHelper.ReadArray<JMLargeStockOfFishes>(JsonClassHelper.GetJToken<JArray>(obj, "fishes_stock"), JsonClassHelper.ReadStronglyTypedObject<JMLargeStockOfFishes>, typeof(JMLargeStockOfFishes[])));
            loots = new List<JMLoot>(JsonClassHelper.ReadArray<JMLoot>(JsonClassHelper.GetJToken<JArray>(obj, "loots"), JsonClassHelper.ReadStronglyTypedObject<JMLoot>, typeof(JMLoot[])));
            items = new List<JMItem>(JsonClassHelper.ReadArray<JMItem>(JsonClassHelper.GetJToken<JArray>(obj, "items"), JsonClassHelper.ReadStronglyTypedObject<JMItem>, typeof(JMItem[])));
            // The element reader is ReadString to match the string element type, as with
            // app_versions at the end.
            sponsors = new List<string>(JsonClassHelper.ReadArray<string>(JsonClassHelper.GetJToken<JArray>(obj, "sponsors"), JsonClassHelper.ReadString, typeof(string[])));
            friends = new List<JMFriend>(JsonClassHelper.ReadArray<JMFriend>(JsonClassHelper.GetJToken<JArray>(obj, "friends"), JsonClassHelper.ReadStronglyTypedObject<JMFriend>, typeof(JMFriend[])));
            friend_requests = new List<JMFriendRequest>(JsonClassHelper.ReadArray<JMFriendRequest>(JsonClassHelper.GetJToken<JArray>(obj, "friend_requests"), JsonClassHelper.ReadStronglyTypedObject<JMFriendRequest>, typeof(JMFriendRequest[])));
            // stats and field are read in a different order from their declaration, but each read
            // depends only on obj, so the order has no effect on the result.
            stats = JsonClassHelper.ReadStronglyTypedObject<JMStats>(JsonClassHelper.GetJToken<JObject>(obj, "stats"));
            field = JsonClassHelper.ReadStronglyTypedObject<JMField>(JsonClassHelper.GetJToken<JObject>(obj, "field"));
            lakes = new List<JMLake>(JsonClassHelper.ReadArray<JMLake>(JsonClassHelper.GetJToken<JArray>(obj, "lakes"), JsonClassHelper.ReadStronglyTypedObject<JMLake>, typeof(JMLake[])));
            locations = new List<JMFishingLocation>(JsonClassHelper.ReadArray<JMFishingLocation>(JsonClassHelper.GetJToken<JArray>(obj, "locations"), JsonClassHelper.ReadStronglyTypedObject<JMFishingLocation>, typeof(JMFishingLocation[])));
            equipped = JsonClassHelper.ReadStronglyTypedObject<JMEquippedItems>(JsonClassHelper.GetJToken<JObject>(obj, "equipped"));
            clients = new List<JMClient>(JsonClassHelper.ReadArray<JMClient>(JsonClassHelper.GetJToken<JArray>(obj, "clients"), JsonClassHelper.ReadStronglyTypedObject<JMClient>, typeof(JMClient[])));
            last_tournaments = new List<JMLastTournament>(JsonClassHelper.ReadArray<JMLastTournament>(JsonClassHelper.GetJToken<JArray>(obj, "last_tournaments"), JsonClassHelper.ReadStronglyTypedObject<JMLastTournament>, typeof(JMLastTournament[])));
            tournaments = new List<JMTournament>(JsonClassHelper.ReadArray<JMTournament>(JsonClassHelper.GetJToken<JArray>(obj, "tournaments"), JsonClassHelper.ReadStronglyTypedObject<JMTournament>, typeof(JMTournament[])));
            quests = new List<JMQuest>(JsonClassHelper.ReadArray<JMQuest>(JsonClassHelper.GetJToken<JArray>(obj, "quests"), JsonClassHelper.ReadStronglyTypedObject<JMQuest>, typeof(JMQuest[])));
            quests_completed = new List<JMQuestCompleted>(JsonClassHelper.ReadArray<JMQuestCompleted>(JsonClassHelper.GetJToken<JArray>(obj, "quests_completed"), JsonClassHelper.ReadStronglyTypedObject<JMQuestCompleted>, typeof(JMQuestCompleted[])));
            app_versions = new List<string>(JsonClassHelper.ReadArray<string>(JsonClassHelper.GetJToken<JArray>(obj, "app_versions"), JsonClassHelper.ReadString, typeof(string[])));
        }
    }
}
