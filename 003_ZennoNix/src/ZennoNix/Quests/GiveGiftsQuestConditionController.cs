/*
 * Counts GiftWasSend events after construction and reports the condition ready when the count
 * reaches Number. Every event counts the same, with no filter on the recipient or the gift.
 */
using ZennoNix.Catalog;
using ZennoNix.UserProfile.JSONModel;
using System;

namespace ZennoNix.Quests
{
	public class GiveGiftsQuestConditionController : BaseCountableQuestConditionController
	{
		private GiveGiftsQC QuestConditionDescription;


		public GiveGiftsQuestConditionController (GiveGiftsQC questConditionDescription, Action<IQuestConditionController> conditionReady, 
			Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state) : base (questConditionDescription, conditionReady, conditionUpdated, state) {
			QuestConditionDescription = questConditionDescription;
			Init();
		}

		public override void Reset () {
			GameEventsManager.SharedInstance.GiftWasSend -= GiftWasSend;
		}
		~GiveGiftsQuestConditionController() {
			Reset();
		}

		public void Init() {
			GameEventsManager.SharedInstance.GiftWasSend += GiftWasSend;
		}

		private void GiftWasSend() {
			if (IsConditionTrue()) {
				return;
			}
			// Example: with Number 3, the third event raises StateNumber to 3 and calls
			// ConditionReady. Any later events return at the first check.
			StateNumber++;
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
