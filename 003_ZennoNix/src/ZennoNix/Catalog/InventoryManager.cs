/*
 * Builds the in-memory inventory catalog from a deserialized XML Catalog. The constructor turns
 * each XML item array into typed wrappers, one dictionary per category keyed by XML id. It also
 * merges all of them into one dictionary, so an id clash anywhere in the catalog fails at load
 * time. SetCrossReferences must be called after construction and before unlock variants are read.
 * The typed getters search one category, GetItem probes every category and returns null on a miss,
 * and the GetAll methods return fresh array snapshots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZennoNix.Catalog.XMLModel;
using IxleNor;

namespace ZennoNix.Catalog
{
    /// <summary>
    /// Every wrapper object is created once in the constructor and shared by all later lookups; no
    /// method adds or removes items afterwards.
    /// </summary>
    public class InventoryManager
    {
        /// <summary>
        /// Read only by the constructor.
        /// </summary>
        private readonly XMLModel.Catalog m_catalog;

        /// <summary>
        /// One dictionary per category, each keyed by the XML id of its items; each typed Get
        /// method looks only in its own dictionary.
        /// </summary>
        private readonly Dictionary<string, Baits> m_baits;
        private readonly Dictionary<string, Cloth> m_clothes;
        private readonly Dictionary<string, Drink> m_drinks;
        private readonly Dictionary<string, FishFinder> m_fishFinders;
        private readonly Dictionary<string, FishFood> m_fishFoods;
        private readonly Dictionary<string, Food> m_foods;
        private readonly Dictionary<string, Lure> m_lures;
        private readonly Dictionary<string, ReelAndLine> m_reels;
        private readonly Dictionary<string, Rod> m_rods;
        private readonly Dictionary<string, Support> m_supports;
        private readonly Dictionary<string, Transport> m_transports;
        private readonly Dictionary<string, TournamentInvitation> m_tournamentInvitation;
        /// <summary>
        /// Union of all category dictionaries. Because Add rejects an existing key, every id in it
        /// is unique across categories; GetAllItems reads from it.
        /// </summary>
        private readonly Dictionary<string, BaseInventoryItem> m_allItems;

        /// <summary>
        /// catalog and each InventoryCatalog item array must be non-null, because Array.ConvertAll
        /// throws ArgumentNullException on a null array; an empty array gives an empty category.
        /// </summary>
        public InventoryManager(XMLModel.Catalog catalog)
        {
            m_catalog = catalog;
            // ToDictionary throws ArgumentException when two items of the same category share an
            // id, so a duplicate inside one XML list stops construction.
            m_rods = new List<Rod>(Array.ConvertAll(m_catalog.InventoryCatalog.RodItems.RodItem, item => new Rod(item))).ToDictionary(item => item.XmlModel.id);
            m_reels = new List<ReelAndLine>(Array.ConvertAll(m_catalog.InventoryCatalog.ReelAndLineItems.ReelAndLineItem, item => new ReelAndLine(item))).ToDictionary(item => item.XmlModel.id);
            m_lures = new List<Lure>(Array.ConvertAll(m_catalog.InventoryCatalog.LureItems.LureItem, item => new Lure(item))).ToDictionary(item => item.XmlModel.id);
            m_baits = new List<Baits>(Array.ConvertAll(m_catalog.InventoryCatalog.BaitsItems.BaitsItem, item => new Baits(item))).ToDictionary(item => item.XmlModel.id);
            m_fishFoods = new List<FishFood>(Array.ConvertAll(m_catalog.InventoryCatalog.FishFoodItems.FishFoodItem, item => new FishFood(item))).ToDictionary(item => item.XmlModel.id);
            m_fishFinders = new List<FishFinder>(Array.ConvertAll(m_catalog.InventoryCatalog.FishFinderItems.FishFinderItem, item => new FishFinder(item))).ToDictionary(item => item.XmlModel.id);
            m_transports = new List<Transport>(Array.ConvertAll(m_catalog.InventoryCatalog.TransportItems.TransportItem, item => new Transport(item))).ToDictionary(item => item.XmlModel.id);
            m_clothes = new List<Cloth>(Array.ConvertAll(m_catalog.InventoryCatalog.ClothItems.ClothItem, item => new Cloth(item))).ToDictionary(item => item.XmlModel.id);
            m_foods = new List<Food>(Array.ConvertAll(m_catalog.InventoryCatalog.FoodItems.FoodItem, item => new Food(item))).ToDictionary(item => item.XmlModel.id);
            m_drinks = new List<Drink>(Array.ConvertAll(m_catalog.InventoryCatalog.DrinkItems.DrinkItem, item => new Drink(item))).ToDictionary(item => item.XmlModel.id);
            m_supports = new List<Support>(Array.ConvertAll(m_catalog.InventoryCatalog.SupportItems.SupportItem, item => new Support(item))).ToDictionary(item => item.XmlModel.id);
            m_tournamentInvitation = new List<TournamentInvitation>(Array.ConvertAll(m_catalog.InventoryCatalog.TournamentInvitations.TournamentInvitationItem, item => new TournamentInvitation(item))).ToDictionary(item => item.XmlModel.id);

            // Copies every category into one map. Dictionary.Add throws on a repeated key, so an
            // id used in two categories also stops construction. For example, with a lure and a
            // rod both using id x, the lure goes in first and the rod's Add throws.
            m_allItems = new Dictionary<string, BaseInventoryItem>();

            foreach (KeyValuePair<string, Baits> pair in m_baits)
            {
                m_allItems.Add(pair.Key, pair.Value);
            }

            foreach (KeyValuePair<string, Cloth> pair in m_clothes)
            {
                m_allItems.Add(pair.Key, pair.Value);
            }

            foreach (KeyValuePair<string, Drink> pair in m_drinks)
            {
                m_allItems.Add(pair.Key, pair.Value);
            }

            foreach (KeyValuePair<string, FishFinder> pair in m_fishFinders)
            {
                m_allItems.Add(pair.Key, pair.Value);
            }

            foreach (KeyValuePair<string, FishFood> pair in m_fishFoods)
            {
                m_allItems.Add(pair.Key, pair.Value);
            }

            foreach (KeyValuePair<string, Food> pair in m_foods)
            {
                m_allItems.Add(pair.Key, pair.Value);
            }

            foreach (KeyValuePair<string, Lure> pair in m_lures)
            {
                m_allItems.Add(pair.Key, pair.Value);
            }

            foreach (KeyValuePair<string, ReelAndLine> pair in m_reels)
            {
                m_allItems.Add(pair.Key, pair.Value);
            }

            foreach (KeyValuePair<string, Rod> pair in m_rods)
            {
                m_allItems.Add(pair.Key, pair.Value);
            }

            foreach (KeyValuePair<string, Support> pair in m_supports)
            {
                m_allItems.Add(pair.Key, pair.Value);
            }

            foreach (KeyValuePair<string, Transport> pair in m_transports)
            {
                m_allItems.Add(pair.Key, pair.Value);
            }
            // Tournament invitations are merged last, so any clash between them and another
            // category surfaces in this loop.
            foreach (KeyValuePair<string, TournamentInvitation> pair in m_tournamentInvitation)
            {
                m_allItems.Add(pair.Key, pair.Value);
            }
        }

        /// <summary>
        /// Second initialization step, which calls SetCrossReferences on each wrapper to build its
        /// UnlockConditionVariants. Every item lives in exactly one category dictionary, so each is
        /// visited once. Calling this again replaces those objects with new ones.
        /// </summary>
        public void SetCrossReferences()
        {
            Array.ForEach(GetAllRods(), item => item.SetCrossReferences());
            Array.ForEach(GetAllBaits(), item => item.SetCrossReferences());
            Array.ForEach(GetAllClothes(), item => item.SetCrossReferences());
            Array.ForEach(GetAllDrinks(), item => item.SetCrossReferences());
            Array.ForEach(GetAllFishFinders(), item => item.SetCrossReferences());
            Array.ForEach(GetAllFishFoods(), item => item.SetCrossReferences());
            Array.ForEach(GetAllFoods(), item => item.SetCrossReferences());
            Array.ForEach(GetAllLures(), item => item.SetCrossReferences());
            Array.ForEach(GetAllReelsAndLines(), item => item.SetCrossReferences());
            Array.ForEach(GetAllTransports(), item => item.SetCrossReferences());
            Array.ForEach(GetAllSupports(), item => item.SetCrossReferences());
            Array.ForEach(GetAllTournamentInvitations(), item => item.SetCrossReferences());
        }

        /// <summary>
        /// Returns a new array on each call, so callers may change it without affecting the
        /// catalog; item order follows dictionary enumeration and is not guaranteed.
        /// </summary>
        public BaseInventoryItem[] GetAllItems()
        {
            return m_allItems.Values.ToArray();
        }

        /// <summary>
        /// The typed lookups share one pattern: Debug.Assert checks that the id is present, then
        /// the indexer runs. Dictionary's indexer throws KeyNotFoundException for an unknown id,
        /// and a null id throws ArgumentNullException.
        /// </summary>
        public Rod GetRod(string id)
        {
            Debug.Assert(m_rods.ContainsKey(id), "Collection of [Rod] must contain requested object with ID: '" + id + "'");
            return m_rods[id];
        }

        /// <summary>
        /// Like GetAllItems, each GetAll method copies its category's values into a fresh array on
        /// every call.
        /// </summary>
        public Rod[] GetAllRods()
        {
            return m_rods.Values.ToArray();
        }

        public Baits GetBaits(string id)
        {
            Debug.Assert(m_baits.ContainsKey(id), "Collection of [Bait] must contain requested object with ID: '" + id + "'");
            return m_baits[id];
        }

        public Baits[] GetAllBaits()
        {
            return m_baits.Values.ToArray();
        }

        public Cloth GetCloth(string id)
        {
            Debug.Assert(m_clothes.ContainsKey(id), "Collection of [Cloth] must contain requested object with ID: '" + id + "'");
            return m_clothes[id];
        }

        public Cloth[] GetAllClothes()
        {
            return m_clothes.Values.ToArray();
        }

        public Drink GetDrink(string id)
        {
            Debug.Assert(m_drinks.ContainsKey(id), "Collection of [Drink] must contain requested object with ID: '" + id + "'");
            return m_drinks[id];
        }

        public Drink[] GetAllDrinks()
        {
            return m_drinks.Values.ToArray();
        }

        public FishFinder GetFishFinder(string id)
        {
            Debug.Assert(m_fishFinders.ContainsKey(id), "Collection of [FishFinder] must contain requested object with ID: '" + id + "'");
            return m_fishFinders[id];
        }

        public FishFinder[] GetAllFishFinders()
        {
            return m_fishFinders.Values.ToArray();
        }

        public FishFood GetFishFood(string id)
        {
            Debug.Assert(m_fishFoods.ContainsKey(id), "Collection of [FishFood] must contain requested object with ID: '" + id + "'");
            return m_fishFoods[id];
        }

        public FishFood[] GetAllFishFoods()
        {
            return m_fishFoods.Values.ToArray();
        }

        public Food GetFood(string id)
        {
            Debug.Assert(m_foods.ContainsKey(id), "Collection of [Food] must contain requested object with ID: '" + id + "'");
            return m_foods[id];
        }

        public Food[] GetAllFoods()
        {
            return m_foods.Values.ToArray();
        }

        public Lure GetLure(string id)
        {
            Debug.Assert(m_lures.ContainsKey(id), "Collection of [Lure] must contain requested object with ID: '" + id + "'");
            return m_lures[id];
        }

        public Lure[] GetAllLures()
        {
            return m_lures.Values.ToArray();
        }

        public ReelAndLine GetReelAndLine(string id)
        {
            // This one dictionary holds ReelAndLine wrappers, one per id, even though the message
            // names only reels.
            Debug.Assert(m_reels.ContainsKey(id), "Collection of [Reels] must contain requested object with ID: '" + id + "'");
            return m_reels[id];
        }

        public ReelAndLine[] GetAllReelsAndLines()
        {
            return m_reels.Values.ToArray();
        }

        public Transport GetTransport(string id)
        {
            Debug.Assert(m_transports.ContainsKey(id), "Collection of [Transport] must contain requested object with ID: '" + id + "'");
            return m_transports[id];
        }

        public Transport[] GetAllTransports()
        {
            return m_transports.Values.ToArray();
        }

        public Support GetSupport(string id)
        {
            Debug.Assert(m_supports.ContainsKey(id), "Collection of [Support] must contain requested object with ID: '" + id + "'");
            return m_supports[id];
        }

        public Support[] GetAllSupports()
        {
            return m_supports.Values.ToArray();
        }

        public TournamentInvitation GetTournamentInvitation(string id)
        {
            Debug.Assert(m_tournamentInvitation.ContainsKey(id), "Collection of [TournamentInvitation] must contain requested object with ID: '" + id + "'");
            // The field name is singular, but the dictionary holds every tournament invitation in
            // the catalog.
            return m_tournamentInvitation[id];
        }

        public TournamentInvitation[] GetAllTournamentInvitations()
        {
            return m_tournamentInvitation.Values.ToArray();
        }


        /// <summary>
        /// Probes the categories in a fixed order and returns the first match, or null when no
        /// category holds the id, unlike the typed getters, which throw. Construction rejects ids
        /// shared between categories, so at most one probe can succeed and the order does not
        /// change the result.
        /// </summary>
        public BaseInventoryItem GetItem(string id)
        {
            // Each hit delegates to the typed getter, whose assert is then already satisfied, so a
            // match looks up the id twice.
            if (m_baits.ContainsKey(id))
            {
                return GetBaits(id);
            }
            if (m_clothes.ContainsKey(id))
            {
                return GetCloth(id);
            }
            if (m_drinks.ContainsKey(id))
            {
                return GetDrink(id);
            }
            if (m_fishFinders.ContainsKey(id))
            {
                return GetFishFinder(id);
            }
            if (m_fishFoods.ContainsKey(id))
            {
                return GetFishFood(id);
            }
            if (m_foods.ContainsKey(id))
            {
                return GetFood(id);
            }
            if (m_lures.ContainsKey(id))
            {
                return GetLure(id);
            }
            if (m_reels.ContainsKey(id))
            {
                return GetReelAndLine(id);
            }
            if (m_rods.ContainsKey(id))
            {
                return GetRod(id);
            }
            if (m_transports.ContainsKey(id))
            {
                return GetTransport(id);
            }
            if (m_supports.ContainsKey(id))
            {
                return GetSupport(id);
            }
            if (m_tournamentInvitation.ContainsKey(id))
            {
                return GetTournamentInvitation(id);
            }
            // Reached only when the id is absent from all twelve category dictionaries. A null id
            // never gets here, because the first ContainsKey throws ArgumentNullException.
            return null;
        }
    }
}
