/*
 * Marks the condition as met on the first ItemWasFixed event received after construction.
 * StateNumber goes from 0 to 1 and ConditionReady runs once, because every later event returns at
 * the first check.
 */
using ZennoNix.Quests;
using ZennoNix.UserProfile.JSONModel;
using System;

namespace ZennoNix.Catalog
{
	public class FixItemQuestConditionController : BaseQuestConditionController
	{
		private FixItemQC QuestConditionDescription;


		public FixItemQuestConditionController (FixItemQC questConditionDescription, Action<IQuestConditionController> conditionReady, 
			Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state) : base (questConditionDescription, conditionReady, conditionUpdated, state) {
			QuestConditionDescription = questConditionDescription;
			Init();
		}

		/// <summary>
		/// Removes the handler from the shared GameEventsManager. Until this runs, the controller
		/// keeps reacting to fix events, even after it is met.
		/// </summary>
		public override void Reset () {
			GameEventsManager.SharedInstance.ItemWasFixed -= ItemWasFixed;
		}
		~FixItemQuestConditionController() {
			Reset();
		}

		public void Init() {
			GameEventsManager.SharedInstance.ItemWasFixed += ItemWasFixed;
		}

		private void ItemWasFixed() {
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
