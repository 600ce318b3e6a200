/*
 * Counts joined tournaments that match the required tournament and its advanced flag, and reports
 * the condition ready when the count reaches Number. Only TournamentWasJoined events raised after
 * construction count.
 */
using ZennoNix.Catalog;
using ZennoNix.UserProfile.JSONModel;
using System;

namespace ZennoNix.Quests
{
	public class JoinTournamentQuestConditionController : BaseCountableQuestConditionController
	{
		private JoinTournamentQC QuestConditionDescription;


		public JoinTournamentQuestConditionController (JoinTournamentQC questConditionDescription, Action<IQuestConditionController> conditionReady, 
			Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state) : base (questConditionDescription, conditionReady, conditionUpdated, state) {
			QuestConditionDescription = questConditionDescription;
			Init();
		}

		public override void Reset () {
			GameEventsManager.SharedInstance.TournamentWasJoined -= TournamentWasJoined;
		}
		~JoinTournamentQuestConditionController() {
			Reset();
		}

		public void Init() {
			GameEventsManager.SharedInstance.TournamentWasJoined += TournamentWasJoined;
		}

		private void TournamentWasJoined(Tournament tournament) {
			if (IsConditionTrue()) {
				return;
			}
			// Two filters apply. A null Object accepts any tournament id, but IsAdvanced must
			// still equal the tournament's IsAdvanced. Example: a condition with IsAdvanced false
			// ignores every advanced tournament, even when Object is null.
			if (QuestConditionDescription.Object == null || QuestConditionDescription.Object.XmlModel.id.Equals(tournament.XmlModel.id)) {
				if (QuestConditionDescription.IsAdvanced == tournament.IsAdvanced) {
					StateNumber++;
				}
			}
			if (IsConditionTrue()) {
				ConditionReady();
			}
		}

		public override bool IsConditionTrue () {
			return StateNumber >= QuestConditionDescription.Number;
		}

		public override string ToString () {
			return QuestConditionDescription + "/" + StateNumber + "/" + IsConditionTrue ();
		}
	}
}
