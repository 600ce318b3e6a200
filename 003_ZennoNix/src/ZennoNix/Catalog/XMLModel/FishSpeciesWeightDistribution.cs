namespace ZennoNix.Catalog.XMLModel {
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
  public class FishSpeciesWeightDistribution {
    private float shapeField;
    private float scaleField;
    private float maxWeightField;
    private float minWeightField;

    public FishSpeciesWeightDistribution() {
    }
    
    public float Shape {
      get {
        return this.shapeField;
      }
      set {
        this.shapeField = value;
      }
    }
    
    public float Scale {
      get {
        return this.scaleField;
      }
      set {
        this.scaleField = value;
      }
    }
    
    public float MaxWeight {
      get {
        return this.maxWeightField;
      }
      set {
        this.maxWeightField = value;
      }
    }
    
    public float MinWeight {
      get {
        return this.minWeightField;
      }
      set {
        this.minWeightField = value;
      }
    }
  }
}
