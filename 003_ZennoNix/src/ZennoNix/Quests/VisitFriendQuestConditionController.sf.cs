/*
 * Counts visits to friends, optionally to one friend given by FriendID, and completes when the
 * count reaches Number. VisitFriend is subscribed in the constructor and detached by Reset. Visits
 * arriving after completion are ignored.
 */
using System;
using ZennoNix.UserProfile;
using ZennoNix.UserProfile.JSONModel;
using System.Runtime.Remoting.Messaging;
using ZennoNix.Catalog;

namespace ZennoNix.Quests
{
  public class VisitFriendQuestConditionController : BaseCountableQuestConditionController
  {
    ZennoNix.Catalog.VisitFriendQC QuestConditionDescription;

    public VisitFriendQuestConditionController (ZennoNix.Catalog.VisitFriendQC questConditionDescription, Action<IQuestConditionController> conditionReady, Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state) : base (questConditionDescription, conditionReady, conditionUpdated, state)
    {
      QuestConditionDescription = questConditionDescription;
      Init ();
    }

    // MARK: - IQuestConditionController
    public override void Reset ()
    {
      GameEventsManager.SharedInstance.VisitFriend -= VisitFriend;
    }
    ~VisitFriendQuestConditionController()
    {
      Reset ();
    }

    public void Init ()
    {
      GameEventsManager.SharedInstance.VisitFriend += VisitFriend;
    }

    private void VisitFriend (UPFriend friend)
    {
      if (IsConditionTrue ()){
        return;
      }
      // A null FriendID accepts any friend; otherwise it must equal the visited friend's UserId.
      // Visits are not deduplicated, so visiting one friend three times satisfies a Number of 3.
      if (QuestConditionDescription.FriendID == null || QuestConditionDescription.FriendID.Equals (friend.UserId)) {
        StateNumber++;
      }
      if (IsConditionTrue ()) {
        ConditionReady ();
      }
    }
    
    public override bool IsConditionTrue ()
    {
      // A Number of zero or less is already true before any visit, so the handler returns at once.
      return StateNumber >= QuestConditionDescription.Number;
    }

    public override string ToString ()
    {
      return QuestConditionDescription + "/" + StateNumber + "/" + IsConditionTrue ();
    }
  }

}
