namespace ZennoNix.Catalog.XMLModel {
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
  [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
  public class SpecificQT {
    private SpecificQTType typeField;

    public SpecificQT() {
    }
    
    public SpecificQTType Type {
      get {
        return this.typeField;
      }
      set {
        this.typeField = value;
      }
    }
  }
}
