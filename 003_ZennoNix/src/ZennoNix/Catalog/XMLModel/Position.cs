namespace ZennoNix.Catalog.XMLModel {
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public class Position {
    private float xField;
    private float yField;

    public Position() {
    }
    
    public float X {
      get {
        return this.xField;
      }
      set {
        this.xField = value;
      }
    }
    
    public float Y {
      get {
        return this.yField;
      }
      set {
        this.yField = value;
      }
    }
  }
}
