/*
 * Completes a quest condition the first time a fish is removed from a lake that passes the
 * description's optional lake and species filters. The constructor subscribes to the
 * RemoveFishFromLake event. Each matching event raises the inherited StateNumber, and
 * ConditionReady is called once the count turns positive. Reset detaches the handler and should be
 * called when the controller is dropped.
 */
using System;
using ZennoNix.UserProfile;
using ZennoNix.UserProfile.JSONModel;
using System.Runtime.Remoting.Messaging;
using ZennoNix.Catalog;

namespace ZennoNix.Quests
{
  public class RemoveFishFromLakeQuestConditionController : BaseQuestConditionController
  {
    ZennoNix.Catalog.RemoveFishFromLakeQC QuestConditionDescription;

    public RemoveFishFromLakeQuestConditionController (ZennoNix.Catalog.RemoveFishFromLakeQC questConditionDescription, Action<IQuestConditionController> conditionReady, Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state) : base (questConditionDescription, conditionReady, conditionUpdated, state)
    {
      QuestConditionDescription = questConditionDescription;
      Init ();
    }

    // MARK: - IQuestConditionController
    public override void Reset ()
    {
      GameEventsManager.SharedInstance.RemoveFishFromLake -= RemoveFishFromLake;
    }
    ~RemoveFishFromLakeQuestConditionController()
    {
      Reset ();
    }

    public void Init ()
    {
      GameEventsManager.SharedInstance.RemoveFishFromLake += RemoveFishFromLake;
    }

    private void RemoveFishFromLake (Lake lake, FishSpecies fishSpecies)
    {
      // Once satisfied, further removals are ignored, so ConditionReady is not called a second
      // time.
      if (IsConditionTrue ()){
        return;
      }
      // A null Lake or FishSpecies means any; otherwise the XmlModel ids must be equal. For
      // example, with Lake set and FishSpecies null, removing any species from that lake counts.
      if (QuestConditionDescription.Lake == null || QuestConditionDescription.Lake.XmlModel.id.Equals(lake.XmlModel.id)) {
        if(QuestConditionDescription.FishSpecies == null || QuestConditionDescription.FishSpecies.XmlModel.id.Equals (fishSpecies.XmlModel.id)){
          StateNumber++;
        }
      }
      if (IsConditionTrue ()) {
        ConditionReady ();
      }
    }

    public override bool IsConditionTrue ()
    {
      // No target number is used here: a single matching removal is enough.
      return StateNumber > 0;
    }

    public override string ToString ()
    {
      // Debug text made of the description's own string, the count and the completion flag,
      // separated by slashes.
      return QuestConditionDescription + "/" + StateNumber + "/" + IsConditionTrue ();
    }
  }

}
