namespace ZennoNix.Catalog.XMLModel {
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
  public class UnlockConditionItems {
    private UnlockConditionItemsItemLink[] itemLinkField;

    public UnlockConditionItems() {
    }
    
    [System.Xml.Serialization.XmlElementAttribute("ItemLink")]
    public UnlockConditionItemsItemLink[] ItemLink {
      get {
        return this.itemLinkField;
      }
      set {
        this.itemLinkField = value;
      }
    }
  }
}
