namespace ZennoNix.Catalog.XMLModel {
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
  [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
  public class FishSpecies {
    private string nameField;
    private bool isMonsterField;
    private FishSpeciesWeightDistribution weightDistributionField;
    private float aggressivenessField;
    private float strengthField;
    private float hardRoeChanceField;
    private float experienceField;
    private float sellingPriceField;
    private FishSpeciesBuyingPrice buyingPriceField;
    private float attractionLevelField;
    private float breedTimeField;
    private FishSpeciesBreedCost breedCostField;
    private FishSpeciesStockSellingPrice stockSellingPriceField;
    private UnlockConditions unlockConditionsField;
    private bool availableInShopField;
    private Asset imageField;
    private string[] textField;
    private string idField;

    public FishSpecies() {
      this.availableInShopField = true;
    }
    
    public string Name {
      get {
        return this.nameField;
      }
      set {
        this.nameField = value;
      }
    }
    
    public bool IsMonster {
      get {
        return this.isMonsterField;
      }
      set {
        this.isMonsterField = value;
      }
    }
    
    public FishSpeciesWeightDistribution WeightDistribution {
      get {
        return this.weightDistributionField;
      }
      set {
        this.weightDistributionField = value;
      }
    }
    
    public float Aggressiveness {
      get {
        return this.aggressivenessField;
      }
      set {
        this.aggressivenessField = value;
      }
    }
    
    public float Strength {
      get {
        return this.strengthField;
      }
      set {
        this.strengthField = value;
      }
    }
    
    public float HardRoeChance {
      get {
        return this.hardRoeChanceField;
      }
      set {
        this.hardRoeChanceField = value;
      }
    }
    
    public float Experience {
      get {
        return this.experienceField;
      }
      set {
        this.experienceField = value;
      }
    }
    
    public float SellingPrice {
      get {
        return this.sellingPriceField;
      }
      set {
        this.sellingPriceField = value;
      }
    }
    
    public FishSpeciesBuyingPrice BuyingPrice {
      get {
        return this.buyingPriceField;
      }
      set {
        this.buyingPriceField = value;
      }
    }
    
    public float AttractionLevel {
      get {
        return this.attractionLevelField;
      }
      set {
        this.attractionLevelField = value;
      }
    }
    
    public float BreedTime {
      get {
        return this.breedTimeField;
      }
      set {
        this.breedTimeField = value;
      }
    }
    
    public FishSpeciesBreedCost BreedCost {
      get {
        return this.breedCostField;
      }
      set {
        this.breedCostField = value;
      }
    }
    
    public FishSpeciesStockSellingPrice StockSellingPrice {
      get {
        return this.stockSellingPriceField;
      }
      set {
        this.stockSellingPriceField = value;
      }
    }
    
    public UnlockConditions UnlockConditions {
      get {
        return this.unlockConditionsField;
      }
      set {
        this.unlockConditionsField = value;
      }
    }
    
    public bool AvailableInShop {
      get {
        return this.availableInShopField;
      }
      set {
        this.availableInShopField = value;
      }
    }
    
    public Asset Image {
      get {
        return this.imageField;
      }
      set {
        this.imageField = value;
      }
    }
    
    [System.Xml.Serialization.XmlTextAttribute()]
    public string[] Text {
      get {
        return this.textField;
      }
      set {
        this.textField = value;
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="ID")]
    public string id {
      get {
        return this.idField;
      }
      set {
        this.idField = value;
      }
    }
  }
}
