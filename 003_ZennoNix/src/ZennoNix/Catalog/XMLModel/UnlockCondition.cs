namespace ZennoNix.Catalog.XMLModel {

  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
  [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
  public class UnlockCondition {
    private object[] itemsField;
    private ItemsChoiceType[] itemsElementNameField;

    public UnlockCondition() {
    }
    
    [System.Xml.Serialization.XmlElementAttribute("AskFriend", typeof(int))]
    [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
    [System.Xml.Serialization.XmlElementAttribute("Sponsors", typeof(UnlockConditionSponsors))]
    [System.Xml.Serialization.XmlElementAttribute("Quest", typeof(UnlockConditionQuest))]
    [System.Xml.Serialization.XmlElementAttribute("NeighboursNumber", typeof(int))]
    [System.Xml.Serialization.XmlElementAttribute("Level", typeof(int))]
    [System.Xml.Serialization.XmlElementAttribute("Items", typeof(UnlockConditionItems))]
    [System.Xml.Serialization.XmlElementAttribute("BuyForMoney", typeof(float))]
    public object[] Items {
      get {
        return this.itemsField;
      }
      set {
        this.itemsField = value;
      }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("ItemsElementName")]
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public ItemsChoiceType[] ItemsElementName {
      get {
        return this.itemsElementNameField;
      }
      set {
        this.itemsElementNameField = value;
      }
    }
  }
}
