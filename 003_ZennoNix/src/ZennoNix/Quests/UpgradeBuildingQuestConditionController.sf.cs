/*
 * Counts building upgrades, optionally for one building type, and completes when the count reaches
 * Number. BuildingWasUpgraded is subscribed at construction and removed in Reset. Progress is kept
 * in the inherited StateNumber.
 */
using System;
using ZennoNix.UserProfile;
using ZennoNix.UserProfile.JSONModel;
using System.Runtime.Remoting.Messaging;
using ZennoNix.Catalog;

namespace ZennoNix.Quests
{
  public class UpgradeBuildingQuestConditionController : BaseCountableQuestConditionController
  {
    ZennoNix.Catalog.UpgradeBuildingQC QuestConditionDescription;

    public UpgradeBuildingQuestConditionController (ZennoNix.Catalog.UpgradeBuildingQC questConditionDescription, Action<IQuestConditionController> conditionReady, Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state) : base (questConditionDescription, conditionReady, conditionUpdated, state)
    {
      QuestConditionDescription = questConditionDescription;
      // Init runs inside the constructor, so only upgrades reported after construction are counted
      // by this handler.
      Init ();
    }

    // MARK: - IQuestConditionController
    public override void Reset ()
    {
      GameEventsManager.SharedInstance.BuildingWasUpgraded -= BuildingWasUpgraded;
    }
    ~UpgradeBuildingQuestConditionController()
    {
      Reset();
    }

    public void Init ()
    {
      GameEventsManager.SharedInstance.BuildingWasUpgraded += BuildingWasUpgraded;
    }

    private void BuildingWasUpgraded (Building building)
    {
      if (IsConditionTrue ()){
        return;
      }
      // The upgraded building's XmlModel id must equal that of the description's Object, and a
      // null Object lets any upgrade count. Upgrading the same building twice counts twice.
      if (QuestConditionDescription.Object == null || QuestConditionDescription.Object.XmlModel.id.Equals(building.XmlModel.id)) {
        StateNumber++;
      }
      if (IsConditionTrue ()) {
        ConditionReady ();
      }
    }
    
    public override bool IsConditionTrue ()
    {
      // With Number 2 and a null Object, any two upgrade events make this true, and ConditionReady
      // is called on the second.
      return StateNumber >= QuestConditionDescription.Number;
    }

    public override string ToString ()
    {
      return QuestConditionDescription + "/" + StateNumber + "/" + IsConditionTrue ();
    }
  }

}
