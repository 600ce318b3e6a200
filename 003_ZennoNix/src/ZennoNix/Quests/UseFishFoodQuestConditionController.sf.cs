/*
 * Counts uses of fish food, optionally of one kind, and completes when the count reaches Number.
 * The constructor subscribes to FishFoodWasUsed, and Reset unsubscribes. Each matching use adds
 * one to the inherited StateNumber.
 */
using System;
using ZennoNix.UserProfile;
using ZennoNix.UserProfile.JSONModel;
using System.Runtime.Remoting.Messaging;
using ZennoNix.Catalog;

namespace ZennoNix.Quests
{
  public class UseFishFoodQuestConditionController : BaseCountableQuestConditionController
  {
    ZennoNix.Catalog.UseFishFoodQC QuestConditionDescription;

    public UseFishFoodQuestConditionController (ZennoNix.Catalog.UseFishFoodQC questConditionDescription, Action<IQuestConditionController> conditionReady, Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state) : base (questConditionDescription, conditionReady, conditionUpdated, state)
    {
      QuestConditionDescription = questConditionDescription;
      Init ();
    }

    // MARK: - IQuestConditionController
    public override void Reset ()
    {
      GameEventsManager.SharedInstance.FishFoodWasUsed -= FishFoodWasUsed;
    }
    ~UseFishFoodQuestConditionController()
    {
      Reset ();
    }

    public void Init ()
    {
      GameEventsManager.SharedInstance.FishFoodWasUsed += FishFoodWasUsed;
    }

    private void FishFoodWasUsed (FishFood fishFood)
    {
      if (IsConditionTrue ()){
        return;
      }
      // Here the description's Object is compared through its ID property with the used food's
      // XmlModel id. A null Object accepts any fish food.
      if (QuestConditionDescription.Object == null || QuestConditionDescription.Object.ID.Equals(fishFood.XmlModel.id)) {
        // Each reported use adds exactly one, with no cap; the early return at the top stops
        // counting once the target is reached.
        StateNumber++;
      }
      if (IsConditionTrue ()) {
        ConditionReady ();
      }
    }
    
    public override bool IsConditionTrue ()
    {
      // With Number 3, the third matching use makes this true and fires ConditionReady once.
      return StateNumber >= QuestConditionDescription.Number;
    }

    public override string ToString ()
    {
      return QuestConditionDescription + "/" + StateNumber + "/" + IsConditionTrue ();
    }
  }

}
