/*
 * Tracks how far the player's reputation has risen since the controller was created, and completes
 * when the total gain reaches the description's Number. It listens to ReputationWasRised, which
 * supplies the new reputation total. Each event adds only the positive difference from the last
 * total seen, so drops never reduce progress.
 */
using System.Linq;
using System;
using ZennoNix.UserProfile;
using ZennoNix.UserProfile.JSONModel;
using System.Runtime.Remoting.Messaging;
using ZennoNix.Catalog;

namespace ZennoNix.Quests
{
  public class RiseReputationQuestConditionController : BaseCountableQuestConditionController
  {
    ZennoNix.Catalog.RiseReputationQC QuestConditionDescription;

    /// <summary>
    /// The last reputation total observed. It starts from the profile and is overwritten on every
    /// handled event, including drops.
    /// </summary>
    int m_lastReputation;

    public RiseReputationQuestConditionController (ZennoNix.Catalog.RiseReputationQC questConditionDescription, Action<IQuestConditionController> conditionReady, Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state, UPProfile userProfile) : base (questConditionDescription, conditionReady, conditionUpdated, state)
    {
      QuestConditionDescription = questConditionDescription;
      Init ();
      m_lastReputation = userProfile.Reputation;
    }

    // MARK: - IQuestConditionController
    public override void Reset ()
    {
      GameEventsManager.SharedInstance.ReputationWasRised -= ReputationWasRised;
    }
    ~RiseReputationQuestConditionController()
    {
      Reset ();
    }

    public void Init ()
    {
      GameEventsManager.SharedInstance.ReputationWasRised += ReputationWasRised;
    }

    private void ReputationWasRised (int reputation)
    {
      if (IsConditionTrue ()){
        return;
      }
      // Trace with Number 10 and a baseline of 100: an event with 104 adds 4. An event with 102
      // adds 0 but moves the baseline down to 102. An event with 110 then adds 8, giving 12, which
      // is clamped to 10 below and completes the condition.
      StateNumber += Math.Max(reputation - m_lastReputation, 0);
      m_lastReputation = reputation;
      // Pulls any negative count back to zero. Math.Max above keeps each increment non-negative,
      // but a negative starting count would otherwise survive.
      if(StateNumber < 0){
        StateNumber = 0;
      }
      // Caps progress at Number, so a large single rise never stores more than the target.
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
