/*
 * Counts sold items that match the description's optional item type, and completes when the total
 * reaches Number. InventoryWasSold is subscribed in the constructor through Init, and Reset
 * removes the handler again. Stacked items contribute their whole amount at once.
 */
using System;
using ZennoNix.UserProfile;
using ZennoNix.UserProfile.JSONModel;
using System.Runtime.Remoting.Messaging;
using ZennoNix.Catalog;

namespace ZennoNix.Quests
{
  public class SellInventoryQuestConditionController : BaseCountableQuestConditionController
  {
    ZennoNix.Catalog.SellInventoryQC QuestConditionDescription;

    public SellInventoryQuestConditionController (ZennoNix.Catalog.SellInventoryQC questConditionDescription, Action<IQuestConditionController> conditionReady, Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state) : base (questConditionDescription, conditionReady, conditionUpdated, state)
    {
      QuestConditionDescription = questConditionDescription;
      Init ();
    }

    // MARK: - IQuestConditionController
    public override void Reset ()
    {
      GameEventsManager.SharedInstance.InventoryWasSold -= InventoryWasSold;
    }
    ~SellInventoryQuestConditionController()
    {
      Reset ();
    }

    public void Init ()
    {
      GameEventsManager.SharedInstance.InventoryWasSold += InventoryWasSold;
    }

    private void InventoryWasSold (UPBaseItem item)
    {
      if (IsConditionTrue ()){
        return;
      }
      // A null Object lets any sold item count. Otherwise Object.ID must equal the sold item's
      // BaseItemType.ID.
      if (QuestConditionDescription.Object == null || QuestConditionDescription.Object.ID.Equals (item.BaseItemType.ID)) {
        // Countable items add their full Amount, and anything else adds one. With Number 5,
        // selling a stack of 3 and then a stack of 4 gives 3, then 7. The 7 is clamped to 5 below
        // and fires ConditionReady.
        if (item is IUPCountableItem) {
          StateNumber += ((IUPCountableItem)item).Amount;
        } else {
          StateNumber++;
        }
      }
      // Clamps an overshoot from a large stack, so stored progress never exceeds the target.
      if(StateNumber > QuestConditionDescription.Number){
        StateNumber = QuestConditionDescription.Number;
      }
      if (IsConditionTrue ()) {
        ConditionReady ();
      }
    }
    
    public override bool IsConditionTrue ()
    {
      return StateNumber >= QuestConditionDescription.Number;
    }

    public override string ToString ()
    {
      return QuestConditionDescription + "/" + StateNumber + "/" + IsConditionTrue ();
    }
  }

}
