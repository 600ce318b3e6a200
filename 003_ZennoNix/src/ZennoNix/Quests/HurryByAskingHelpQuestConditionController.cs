/*
 * Marks the condition as met on the first HurryByAskingHelp event received after construction.
 * StateNumber rises from 0 to 1 and ConditionReady runs once, while further events return early.
 * Reset removes the handler from the shared event source; until then it stays subscribed.
 */
using ZennoNix.Catalog;
using ZennoNix.UserProfile.JSONModel;
using System;

namespace ZennoNix.Quests
{
	public class HurryByAskingHelpQuestConditionController : BaseQuestConditionController
	{
		private HurryByAskingHelpQC QuestConditionDescription;


		public HurryByAskingHelpQuestConditionController (HurryByAskingHelpQC questConditionDescription, Action<IQuestConditionController> conditionReady, 
			Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state) : base (questConditionDescription, conditionReady, conditionUpdated, state) {
			QuestConditionDescription = questConditionDescription;
			Init();
		}

		public override void Reset () {
			GameEventsManager.SharedInstance.HurryByAskingHelp -= HurryByAskingHelp;
		}
		~HurryByAskingHelpQuestConditionController() {
			Reset();
		}

		public void Init() {
			GameEventsManager.SharedInstance.HurryByAskingHelp += HurryByAskingHelp;
		}

		private void HurryByAskingHelp() {
			if (IsConditionTrue()) {
				return;
			}
			StateNumber++;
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
