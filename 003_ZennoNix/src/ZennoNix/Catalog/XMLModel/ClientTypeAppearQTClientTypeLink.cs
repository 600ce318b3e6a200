namespace ZennoNix.Catalog.XMLModel {
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
  public class ClientTypeAppearQTClientTypeLink {
    private string idField;

    public ClientTypeAppearQTClientTypeLink() {
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="IDREF")]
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
