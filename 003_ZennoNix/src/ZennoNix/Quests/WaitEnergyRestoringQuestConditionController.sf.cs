/*
 * Completes the first time an energy restoration is reported after construction. EnergyWasRestored
 * is subscribed in the constructor and detached by Reset. The event carries no data, so there is
 * nothing to filter.
 */
using System;
using ZennoNix.UserProfile;
using ZennoNix.UserProfile.JSONModel;
using System.Runtime.Remoting.Messaging;
using ZennoNix.Catalog;

namespace ZennoNix.Quests
{
  public class WaitEnergyRestoringQuestConditionController : BaseQuestConditionController
  {
    ZennoNix.Catalog.WaitEnergyRestoringQC QuestConditionDescription;

    public WaitEnergyRestoringQuestConditionController (ZennoNix.Catalog.WaitEnergyRestoringQC questConditionDescription, Action<IQuestConditionController> conditionReady, Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state) : base (questConditionDescription, conditionReady, conditionUpdated, state)
    {
      QuestConditionDescription = questConditionDescription;
      Init ();
    }

    // MARK: - IQuestConditionController
    public override void Reset ()
    {
      GameEventsManager.SharedInstance.EnergyWasRestored -= EnergyWasRestored;
    }
    ~WaitEnergyRestoringQuestConditionController()
    {
      Reset ();
    }

    public void Init ()
    {
      GameEventsManager.SharedInstance.EnergyWasRestored += EnergyWasRestored;
    }

    /// <summary>
    /// Any later restorations are ignored once the condition holds, so ConditionReady runs a single
    /// time.
    /// </summary>
    private void EnergyWasRestored ()
    {
      if (IsConditionTrue ()){
        return;
      }
      // Every restoration counts as one, and there is no filter or cap.
      StateNumber++;
      if (IsConditionTrue ()) {
        ConditionReady ();
      }
    }

    public override bool IsConditionTrue ()
    {
      // A single restoration is enough. The description supplies no target here, so any positive
      // count means complete.
      return StateNumber > 0;
    }

    public override string ToString ()
    {
      return QuestConditionDescription + "/" + StateNumber + "/" + IsConditionTrue ();
    }
  }

}
