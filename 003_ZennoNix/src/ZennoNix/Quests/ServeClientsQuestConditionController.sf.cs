/*
 * Counts served clients, optionally only those of one client type, and completes when the count
 * reaches Number. ClientWasServed is subscribed in the constructor through Init and unsubscribed
 * in Reset. Progress lives in the inherited StateNumber.
 */
using System;
using ZennoNix.UserProfile;
using ZennoNix.UserProfile.JSONModel;
using System.Runtime.Remoting.Messaging;
using ZennoNix.Catalog;

namespace ZennoNix.Quests
{
  public class ServeClientsQuestConditionController : BaseCountableQuestConditionController
  {
    ZennoNix.Catalog.ServeClientsQC QuestConditionDescription;

    public ServeClientsQuestConditionController (ZennoNix.Catalog.ServeClientsQC questConditionDescription, Action<IQuestConditionController> conditionReady, Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state) : base (questConditionDescription, conditionReady, conditionUpdated, state)
    {
      QuestConditionDescription = questConditionDescription;
      Init ();
    }

    // MARK: - IQuestConditionController
    public override void Reset ()
    {
      GameEventsManager.SharedInstance.ClientWasServed -= ClientWasServed;
    }
    ~ServeClientsQuestConditionController()
    {
      Reset ();
    }

    public void Init ()
    {
      GameEventsManager.SharedInstance.ClientWasServed += ClientWasServed;
    }

    private void ClientWasServed (ClientType client)
    {
      // After completion, later clients are ignored, which also prevents a repeated ConditionReady
      // call.
      if (IsConditionTrue ()){
        return;
      }
      // A null Object accepts every client; otherwise the served ClientType's XmlModel id must
      // equal the description's. Each match adds exactly one, and non-matching clients leave the
      // count unchanged.
      if(QuestConditionDescription.Object == null || QuestConditionDescription.Object.XmlModel.id.Equals(client.XmlModel.id)){
        StateNumber++;
      }
      if (IsConditionTrue ()) {
        ConditionReady ();
      }
    }
    
    public override bool IsConditionTrue ()
    {
      // With Number 4 and Object set, four served clients of that type are needed; clients of
      // other types never advance it.
      return StateNumber >= QuestConditionDescription.Number;
    }

    public override string ToString ()
    {
      return QuestConditionDescription + "/" + StateNumber + "/" + IsConditionTrue ();
    }
  }

}
