/*
 * Completes after the LargeStockOfFishWereSold event has fired Number times while this controller
 * is subscribed. The event carries no data, so there is no filter and every occurrence counts as
 * one. Subscription happens in the constructor, and Reset undoes it.
 */
using System;
using ZennoNix.UserProfile;
using ZennoNix.UserProfile.JSONModel;
using System.Runtime.Remoting.Messaging;
using ZennoNix.Catalog;

namespace ZennoNix.Quests
{
  public class SellLargeStockOfFishQuestConditionController : BaseCountableQuestConditionController
  {
    ZennoNix.Catalog.SellLargeStockOfFishQC QuestConditionDescription;

    public SellLargeStockOfFishQuestConditionController (ZennoNix.Catalog.SellLargeStockOfFishQC questConditionDescription, Action<IQuestConditionController> conditionReady, Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state) : base (questConditionDescription, conditionReady, conditionUpdated, state)
    {
      QuestConditionDescription = questConditionDescription;
      Init ();
    }

    // MARK: - IQuestConditionController
    public override void Reset ()
    {
      GameEventsManager.SharedInstance.LargeStockOfFishWereSold -= LargeStockOfFishWereSold;
    }
    ~SellLargeStockOfFishQuestConditionController()
    {
      Reset ();
    }

    public void Init ()
    {
      GameEventsManager.SharedInstance.LargeStockOfFishWereSold += LargeStockOfFishWereSold;
    }

    private void LargeStockOfFishWereSold ()
    {
      if (IsConditionTrue ()){
        return;
      }
      // No cap is applied here. The early return above stops counting once Number is reached, so a
      // count that starts at or below Number never passes it.
      StateNumber++;
      if (IsConditionTrue ()) {
        ConditionReady ();
      }
    }
    
    public override bool IsConditionTrue ()
    {
      // With Number 3, the third event makes this true and triggers ConditionReady. A Number of
      // zero or less is already true before any event arrives.
      return StateNumber >= QuestConditionDescription.Number;
    }

    public override string ToString ()
    {
      return QuestConditionDescription + "/" + StateNumber + "/" + IsConditionTrue ();
    }
  }

}
