/*
 * Loads the game catalog once from an XML resource and gives the rest of the code one shared
 * access point to every catalog manager built from it. Loading runs in two passes over a single
 * deserialized model. The first pass builds each manager, and each one indexes its entries by id.
 * The second pass lets managers resolve ids into objects, and they do this through
 * CatalogManager.Shared. That pass works only because the shared instance is set before loading
 * starts and every lookup map is filled before any link is resolved.
 */
using System.Xml.Serialization;
using IxleNor.Common;

namespace ZennoNix.Catalog
{
    /// <summary>
    /// Holds one instance of each catalog manager, all built over the same deserialized
    /// XMLModel.Catalog and exposed through read-only properties.
    /// </summary>
    public class CatalogManager
    {
        //---------------------
        // Singleton Logic
        //---------------------

        private static CatalogManager _instance = null;

        /// <summary>
        /// Any caller that reads Shared before calling Initialize loads the catalog from the
        /// default asset path. After that, it gets the same instance until Initialize is called
        /// again.
        /// </summary>
        public static CatalogManager Shared {
            get 
            { 
                if (_instance == null)
                {
                    // The default path is used only when nothing has called Initialize yet; an
                    // explicit Initialize with another path takes effect only if it runs before
                    // the first access.
                    Initialize("_Catalog/Catalog");
                }
                return _instance; 
            }
        }

        //---------------------
        // End of Singleton
        //---------------------

        public SpeciesManager FishSpeciesManager { get; private set; }

        public BuildingsManager BuildingManager { get; private set; }

        public FishingLocationsManager FishingLocationsManager { get; private set; }

		/// <summary>
		/// Regions are built but get no cross-reference pass in Init.
		/// FishingLocation.SetCrossReferences reads them by id through this manager.
		/// </summary>
		public FishingLocationRegionsManager FishingLocationRegionsManager { get; private set; }

        public SponsorsManager SponsorsManager { get; private set; }

        public InventoryManager InventoryManager { get; private set; }

        public SpecialOfferManager SpecialOfferManager { get; private set; }

        public ClientTypeManager ClientTypeManager { get; private set; }

        public FishSpeciesCollectionManager FishSpeciesCollectionManager { get; private set; }

        public BuildingSlotTypesManager BuildingSlotTypesManager { get; private set; }

        public FishingLocationFeaturesManager FishingLocationFeaturesManager { get; private set; }

        public LootsManager LootsManager { get; private set; }

        public LootsCollectionsManager LootsCollectionsManager { get; private set; }

        public PlantSlotTypesManager PlantSlotTypesManager { get; private set; }

        public PlantsManager PlantsManager { get; private set; }

        public PlayerSiteManager PlayerSiteManager { get; private set; }

        public ConstantsManager ConstantsManager { get; private set; }

        public GiftsManager GiftsManager { get; private set; }

        public LotteryPrizesManager LotteryPrizesManager { get; private set; }

        public RequestTemplatesManager RequestTemplatesManager { get; private set; }

		public PostTemplatesManager PostTemplatesManager { get; private set; }

		public TournamentsManager TournamentsManager { get; private set; }

		public QuestsCatalogManager QuestsCatalogManager { get; private set; }

        public PurchaseProductsManager PurchaseProductsManager { get; private set; }

        public TutorialManager TutorialManager { get; private set; }

        //---------------------
        // Init
        //---------------------

        XMLModel.Catalog m_catalog;

        /// <summary>
        /// Private, so Initialize is the only way an instance gets created.
        /// </summary>
        private CatalogManager() {
            
        }

        /// <summary>
        /// Order matters: deserialize, then construct every manager, then resolve cross references.
        /// Moving a SetCrossReferences call above the constructor block can hit a manager property
        /// that is still null.
        /// </summary>
        private void Init(string xmlFilePath) {

            // The same model object is passed to every manager below, so they all read one shared
            // copy of the catalog data.
            m_catalog = DeserializeFromXML(xmlFilePath);

            // Constructors only wrap the XML entries and fill id maps. Their relative order is
            // free here; for example, FishingLocationRegionsManager is built after
            // FishingLocationsManager, because regions are not looked up until the next phase.
            FishSpeciesManager = new SpeciesManager(m_catalog);
            FishingLocationFeaturesManager = new FishingLocationFeaturesManager(m_catalog);
            FishingLocationsManager = new FishingLocationsManager(m_catalog);

            InventoryManager = new InventoryManager(m_catalog);
            SponsorsManager = new SponsorsManager(m_catalog);
            BuildingSlotTypesManager = new BuildingSlotTypesManager(m_catalog);
            BuildingManager = new BuildingsManager(m_catalog);
            SpecialOfferManager = new SpecialOfferManager(m_catalog);
            ClientTypeManager = new ClientTypeManager(m_catalog);
            FishSpeciesCollectionManager = new FishSpeciesCollectionManager(m_catalog);

            LootsManager = new LootsManager(m_catalog);
            LootsCollectionsManager = new LootsCollectionsManager(m_catalog);

            PlantSlotTypesManager = new PlantSlotTypesManager(m_catalog);
            PlantsManager = new PlantsManager(m_catalog);

            PlayerSiteManager = new PlayerSiteManager(m_catalog);
            ConstantsManager = new ConstantsManager(m_catalog);
            GiftsManager = new GiftsManager(m_catalog);
            LotteryPrizesManager = new LotteryPrizesManager(m_catalog);

			RequestTemplatesManager = new RequestTemplatesManager(m_catalog);
            PostTemplatesManager = new PostTemplatesManager(m_catalog);
			TournamentsManager = new TournamentsManager(m_catalog);
			QuestsCatalogManager = new QuestsCatalogManager(m_catalog);
			FishingLocationRegionsManager = new FishingLocationRegionsManager(m_catalog);
			PurchaseProductsManager = new PurchaseProductsManager(m_catalog);

            TutorialManager = new TutorialManager(m_catalog);

            // Each call below may look up other managers through CatalogManager.Shared. This works
            // because every manager above already exists and _instance already refers to this
            // object.
            FishSpeciesManager.SetCrossReferences();
            PlantsManager.SetCrossReferences();
            LootsManager.SetCrossReferences();
            LootsCollectionsManager.SetCrossReferences();

            FishSpeciesCollectionManager.SetCrossReferences();
            FishingLocationsManager.SetCrossReferences();
            FishingLocationFeaturesManager.SetCrossReferences();
            InventoryManager.SetCrossReferences();
            SponsorsManager.SetCrossReferences();
            BuildingManager.SetCrossReferences();
            SpecialOfferManager.SetCrossReferences();
            ClientTypeManager.SetCrossReferences();
            PlayerSiteManager.SetCrossReferences();
            GiftsManager.SetCrossReferences();
            LotteryPrizesManager.SetCrossReferences();

			TournamentsManager.SetCrossReferences();
			QuestsCatalogManager.SetCrossReferences();
            PurchaseProductsManager.SetCrossReferences();

            TutorialManager.SetCrossReferences();
        }

        /// <summary>
        /// Calling this again replaces the shared instance. References to managers taken from the
        /// old instance keep pointing at the old data.
        /// </summary>
        public static void Initialize(string assetPath)
        {
            // _instance is set before Init runs. Cross-reference code inside Init reads Shared,
            // and while _instance was still null that read would call Initialize again and recurse
            // without end. If Init throws, _instance is left pointing at the partly filled object,
            // and Shared returns that object instead of loading again.
            _instance = new CatalogManager();
            _instance.Init(assetPath);
        }

        XMLModel.Catalog DeserializeFromXML(string assetPath) {
            // Loading and parsing are handed to XMLHelper, typed to the root XMLModel.Catalog.
            return XMLHelper.LoadXMLFromResources<XMLModel.Catalog>(assetPath);
        }

    }
}
