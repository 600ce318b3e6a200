/*
 * Completes the first time the player travels to the fishing location named in the description, or
 * to any location when none is named. UserWasTravelledToFishingLocation is subscribed in the
 * constructor. The handler raises the inherited StateNumber on a match and calls ConditionReady
 * once it turns positive.
 */
using System;
using ZennoNix.UserProfile;
using ZennoNix.UserProfile.JSONModel;
using System.Runtime.Remoting.Messaging;
using ZennoNix.Catalog;

namespace ZennoNix.Quests
{
  public class TravelToLocationQuestConditionController : BaseQuestConditionController
  {
    ZennoNix.Catalog.TravelToLocationQC QuestConditionDescription;

    public TravelToLocationQuestConditionController (ZennoNix.Catalog.TravelToLocationQC questConditionDescription, Action<IQuestConditionController> conditionReady, Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state) : base (questConditionDescription, conditionReady, conditionUpdated, state)
    {
      QuestConditionDescription = questConditionDescription;
      Init ();
    }

    // MARK: - IQuestConditionController
    public override void Reset ()
    {
      // Unsubscribes the handler, after which travel no longer affects this controller, whatever
      // StateNumber holds.
      GameEventsManager.SharedInstance.UserWasTravelledToFishingLocation -= UserWasTravelledToFishingLocation;
    }

    ~TravelToLocationQuestConditionController()
    {
      Reset();
    }

    public void Init ()
    {
      GameEventsManager.SharedInstance.UserWasTravelledToFishingLocation += UserWasTravelledToFishingLocation;
    }

    private void UserWasTravelledToFishingLocation (FishingLocation location)
    {
      if (IsConditionTrue ()){
        return;
      }
      // Locations are compared by XmlModel id, not by object reference, so any instance with the
      // same id counts. A null Object lets every trip count.
      if (QuestConditionDescription.Object == null || QuestConditionDescription.Object.XmlModel.id.Equals(location.XmlModel.id)) {
        StateNumber++;
      }
      if (IsConditionTrue ()) {
        ConditionReady ();
      }
    }

    public override bool IsConditionTrue ()
    {
      // One matching trip is enough. The description's number is not consulted, so any count above
      // zero means done.
      return StateNumber > 0;
    }

    public override string ToString ()
    {
      return QuestConditionDescription + "/" + StateNumber + "/" + IsConditionTrue ();
    }
  }

}
