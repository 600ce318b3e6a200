/*
 * Wraps one deserialized unlock condition and turns each of its choice items into a typed
 * condition object, using the element tag that sits at the same index. The typed objects are kept
 * in item order, and ToString prints them one per line.
 */
using System;
using System.Linq;
using ZennoNix.Catalog.XMLModel;
using IxleNor;

namespace ZennoNix.Catalog {
  /// <summary>
  /// Collection of conditions.
  /// </summary>
  public class UnlockCondition {
    public UnlockCondition(ZennoNix.Catalog.XMLModel.UnlockCondition xmlModel) {
      XmlModel = xmlModel;
      // When Items is null there are no conditions, and ItemsElementName is never read.
      int itemsCount = XmlModel.Items != null ? XmlModel.Items.Length : 0;
      Conditions = new object[itemsCount];
      for (int i = 0; i < itemsCount; i++) {
        // ItemsElementName[i] tags Items[i]. The two arrays are read in parallel, so the tag array
        // must be at least as long as Items.
        var itemType = XmlModel.ItemsElementName[i];
        Debug.Assert(XmlModel.Items != null, "XmlModel.Items != null");
        switch (itemType) {
          case ItemsChoiceType.Level:
            // Unboxing works only if the stored value is exactly the type named here.
            Conditions[i] = new Level((int)XmlModel.Items[i]);
            break;
          case ItemsChoiceType.NeighboursNumber:
            Conditions[i] = new NeighboursNumber((int)XmlModel.Items[i]);
            break;
          case ItemsChoiceType.BuyForMoney:
            Conditions[i] = new BuyForMoney((float)XmlModel.Items[i]);
            break;
          case ItemsChoiceType.AskFriend:
            // Nothing is stored here, so this slot stays null.
            Debug.Assert(false, "AskFriend UnlockCondition term is not supported in the current version.");
            break;
          case ItemsChoiceType.Sponsors:
            Conditions[i] = new SponsortsCondition((UnlockConditionSponsors)XmlModel.Items[i]);
            break;
          case ItemsChoiceType.Items:
            Conditions[i] = new ItemsCondition((UnlockConditionItems)XmlModel.Items[i]);
            break;
          case ItemsChoiceType.Quest:
            Conditions[i] = new QuestCondition((UnlockConditionQuest)XmlModel.Items[i]);
            break;
          default:
            throw new ArgumentOutOfRangeException();
        }
      }
    }

    private XMLModel.UnlockCondition XmlModel { get; set; }
    public object[] Conditions { get; private set; }

    public override string ToString() {
      // With two conditions A and B, this gives "Conditions: \nA\nB". A null slot adds an empty
      // line.
      return Conditions.Aggregate("Conditions: ", (current, obj) => current + "\n" + obj);
    }
  }
}
