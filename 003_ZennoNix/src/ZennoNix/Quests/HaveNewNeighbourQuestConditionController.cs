/*
 * Marks the condition as met on the first HaveNewFriend event raised after construction. Friends
 * gained earlier do not count, since the profile is never inspected. The event carries no data, so
 * any new friend satisfies it. Reset stops listening to the event.
 */
using ZennoNix.Catalog;
using ZennoNix.UserProfile.JSONModel;
using System;

namespace ZennoNix.Quests
{
	public class HaveNewNeighbourQuestConditionController : BaseQuestConditionController
	{
		private HaveNewNeighbourQC QuestConditionDescription;


		public HaveNewNeighbourQuestConditionController (HaveNewNeighbourQC questConditionDescription, Action<IQuestConditionController> conditionReady, 
			Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state) : base (questConditionDescription, conditionReady, conditionUpdated, state) {
			QuestConditionDescription = questConditionDescription;
			Init();
		}

		public override void Reset () {
			GameEventsManager.SharedInstance.HaveNewFriend -= HaveNewFriend;
		}
		~HaveNewNeighbourQuestConditionController() {
			Reset();
		}

		public void Init() {
			GameEventsManager.SharedInstance.HaveNewFriend += HaveNewFriend;
		}

		private void HaveNewFriend() {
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
