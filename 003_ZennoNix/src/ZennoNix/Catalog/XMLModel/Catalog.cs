namespace ZennoNix.Catalog.XMLModel {
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
  [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
  public class Catalog {
    private FishSpeciesCatalog fishSpeciesCatalogField;
    private FishSpeciesCollectionsCatalog fishSpeciesCollectionsCatalogField;
    private BuildingSlotTypesCatalog buildingSlotTypesCatalogField;
    private BuildingsCatalog buildingsCatalogField;
    private FishingLocationFeaturesCatalog fishingLocationFeaturesCatalogField;
    private FishingLocationsCatalog fishingLocationsCatalogField;
    private FishingLocationRegionsCatalog fishingLocationRegionsCatalogField;
    private InventoryCatalog inventoryCatalogField;
    private SponsorsCatalog sponsorsCatalogField;
    private SpecialOffersCatalog specialOffersCatalogField;
    private ClientTypesCatalog clientTypesCatalogField;
    private LootsCatalog lootsCatalogField;
    private LootsCollectionsCatalog lootsCollectionsCatalogField;
    private PlantSlotTypesCatalog plantSlotTypesCatalogField;
    private PlantsCatalog plantsCatalogField;
    private PlayerSite playerSiteField;
    private ConstantsCatalog constantsCatalogField;
    private GiftsCatalog giftsCatalogField;
    private LotteryPrizesCatalog lotteryPrizesCatalogField;
    private PostTemplatesCatalog postTemplatesCatalogField;
    private RequestTemplatesCatalog requestTemplatesCatalogField;
    private TournamentsCatalog tournamentsCatalogField;
    private QuestsCatalog questsCatalogField;
    private CatalogPurchaseProductsCatalog purchaseProductsCatalogField;
    private TutorialCatalog tutorialCatalogField;
    private string formatVersionField;
    private string dataVersionField;
    
    public FishSpeciesCatalog FishSpeciesCatalog {
      get {
        return this.fishSpeciesCatalogField;
      }
      set {
        this.fishSpeciesCatalogField = value;
      }
    }
    
    public FishSpeciesCollectionsCatalog FishSpeciesCollectionsCatalog {
      get {
        return this.fishSpeciesCollectionsCatalogField;
      }
      set {
        this.fishSpeciesCollectionsCatalogField = value;
      }
    }
    
    public BuildingSlotTypesCatalog BuildingSlotTypesCatalog {
      get {
        return this.buildingSlotTypesCatalogField;
      }
      set {
        this.buildingSlotTypesCatalogField = value;
      }
    }
    
    public BuildingsCatalog BuildingsCatalog {
      get {
        return this.buildingsCatalogField;
      }
      set {
        this.buildingsCatalogField = value;
      }
    }
    
    public FishingLocationFeaturesCatalog FishingLocationFeaturesCatalog {
      get {
        return this.fishingLocationFeaturesCatalogField;
      }
      set {
        this.fishingLocationFeaturesCatalogField = value;
      }
    }
    
    public FishingLocationsCatalog FishingLocationsCatalog {
      get {
        return this.fishingLocationsCatalogField;
      }
      set {
        this.fishingLocationsCatalogField = value;
      }
    }
    
    public FishingLocationRegionsCatalog FishingLocationRegionsCatalog {
      get {
        return this.fishingLocationRegionsCatalogField;
      }
      set {
        this.fishingLocationRegionsCatalogField = value;
      }
    }
    
    public InventoryCatalog InventoryCatalog {
      get {
        return this.inventoryCatalogField;
      }
      set {
        this.inventoryCatalogField = value;
      }
    }
    
    public SponsorsCatalog SponsorsCatalog {
      get {
        return this.sponsorsCatalogField;
      }
      set {
        this.sponsorsCatalogField = value;
      }
    }
    
    public SpecialOffersCatalog SpecialOffersCatalog {
      get {
        return this.specialOffersCatalogField;
      }
      set {
        this.specialOffersCatalogField = value;
      }
    }
    
    public ClientTypesCatalog ClientTypesCatalog {
      get {
        return this.clientTypesCatalogField;
      }
      set {
        this.clientTypesCatalogField = value;
      }
    }
    
    public LootsCatalog LootsCatalog {
      get {
        return this.lootsCatalogField;
      }
      set {
        this.lootsCatalogField = value;
      }
    }
    
    public LootsCollectionsCatalog LootsCollectionsCatalog {
      get {
        return this.lootsCollectionsCatalogField;
      }
      set {
        this.lootsCollectionsCatalogField = value;
      }
    }
    
    public PlantSlotTypesCatalog PlantSlotTypesCatalog {
      get {
        return this.plantSlotTypesCatalogField;
      }
      set {
        this.plantSlotTypesCatalogField = value;
      }
    }
    
    public PlantsCatalog PlantsCatalog {
      get {
        return this.plantsCatalogField;
      }
      set {
        this.plantsCatalogField = value;
      }
    }
    
    public PlayerSite PlayerSite {
      get {
        return this.playerSiteField;
      }
      set {
        this.playerSiteField = value;
      }
    }
    
    public ConstantsCatalog ConstantsCatalog {
      get {
        return this.constantsCatalogField;
      }
      set {
        this.constantsCatalogField = value;
      }
    }
    
    public GiftsCatalog GiftsCatalog {
      get {
        return this.giftsCatalogField;
      }
      set {
        this.giftsCatalogField = value;
      }
    }
    
    public LotteryPrizesCatalog LotteryPrizesCatalog {
      get {
        return this.lotteryPrizesCatalogField;
      }
      set {
        this.lotteryPrizesCatalogField = value;
      }
    }
    
    public PostTemplatesCatalog PostTemplatesCatalog {
      get {
        return this.postTemplatesCatalogField;
      }
      set {
        this.postTemplatesCatalogField = value;
      }
    }
    
    public RequestTemplatesCatalog RequestTemplatesCatalog {
      get {
        return this.requestTemplatesCatalogField;
      }
      set {
        this.requestTemplatesCatalogField = value;
      }
    }
    
    public TournamentsCatalog TournamentsCatalog {
      get {
        return this.tournamentsCatalogField;
      }
      set {
        this.tournamentsCatalogField = value;
      }
    }
    
    public QuestsCatalog QuestsCatalog {
      get {
        return this.questsCatalogField;
      }
      set {
        this.questsCatalogField = value;
      }
    }
    
    public CatalogPurchaseProductsCatalog PurchaseProductsCatalog {
      get {
        return this.purchaseProductsCatalogField;
      }
      set {
        this.purchaseProductsCatalogField = value;
      }
    }
    
    public TutorialCatalog TutorialCatalog {
      get {
        return this.tutorialCatalogField;
      }
      set {
        this.tutorialCatalogField = value;
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string FormatVersion {
      get {
        return this.formatVersionField;
      }
      set {
        this.formatVersionField = value;
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string DataVersion {
      get {
        return this.dataVersionField;
      }
      set {
        this.dataVersionField = value;
      }
    }
  }
}
