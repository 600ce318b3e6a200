/*
 * Marks the condition as met on the first tournament invitation received that matches the required
 * one. When no invitation is required, any invitation meets it. Only InvitationWasReceived events
 * raised after construction count.
 */
using ZennoNix.Catalog;
using ZennoNix.UserProfile;
using ZennoNix.UserProfile.JSONModel;
using System;

namespace ZennoNix.Quests
{
	public class GetInvitationQuestConditionController : BaseQuestConditionController
	{
		private GetInvitationQC QuestConditionDescription;


		public GetInvitationQuestConditionController (GetInvitationQC questConditionDescription, Action<IQuestConditionController> conditionReady, 
			Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state) : base (questConditionDescription, conditionReady, conditionUpdated, state) {
			QuestConditionDescription = questConditionDescription;
			Init();
		}

		public override void Reset () {
			GameEventsManager.SharedInstance.InvitationWasReceived -= InvitationWasReceived;
		}
		~GetInvitationQuestConditionController() {
			Reset();
		}

		public void Init() {
			GameEventsManager.SharedInstance.InvitationWasReceived += InvitationWasReceived;
		}

		private void InvitationWasReceived(TournamentInvitation tournamentInvitation) {
			if (IsConditionTrue()) {
				return;
			}
			// A null Object accepts every invitation; otherwise the invitation's id must equal the
			// required one. An invitation that does not match leaves StateNumber at 0.
			if (QuestConditionDescription.Object == null || QuestConditionDescription.Object.XmlModel.id.Equals(tournamentInvitation.XmlModel.id)) {
				StateNumber++;
			}
			if (IsConditionTrue()) {
				ConditionReady();
			}
		}

		public override bool IsConditionTrue () {
			return StateNumber > 0;
		}

		public override string ToString () {
			return QuestConditionDescription + "/" + StateNumber + "/" + IsConditionTrue ();
		}
	}
}
