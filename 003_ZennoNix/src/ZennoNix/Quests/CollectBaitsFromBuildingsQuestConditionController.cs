/*
 * Counts how often baits are collected from buildings, toward a Number target. The event carries
 * no data, so every collection adds exactly one. Subscribing happens in the constructor, and Reset
 * undoes it. ConditionReady fires when the count reaches Number.
 */
using IxleNor;
using ZennoNix.Catalog;
using ZennoNix.UserProfile.JSONModel;

namespace ZennoNix.Quests {
	public class CollectBaitsFromBuildingsQuestConditionController : BaseCountableQuestConditionController {
		private CollectBaitsFromBuildingsQC QuestConditionDescription;

		public CollectBaitsFromBuildingsQuestConditionController(CollectBaitsFromBuildingsQC questConditionDescription, System.Action<IQuestConditionController> conditionReady, System.Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state) 
			: base(questConditionDescription, conditionReady, conditionUpdated, state) {

			this.QuestConditionDescription = questConditionDescription;
			Init();
		}

		public override void Reset() {
			GameEventsManager.SharedInstance.BaitsWasCollectedFromBuilding -= BaitsWasCollectedFromBuilding;
		}

		~CollectBaitsFromBuildingsQuestConditionController() {
			Reset();
		}

		public void Init() {
			GameEventsManager.SharedInstance.BaitsWasCollectedFromBuilding += BaitsWasCollectedFromBuilding;
		}

		// when baits are collected from building 
		private void BaitsWasCollectedFromBuilding() {
			if (IsConditionTrue())
				return;
			// There is no filter, so any bait collection counts.
			StateNumber++;
			if (IsConditionTrue())
				ConditionReady();
		}

		public override bool IsConditionTrue() {
			// With Number 3, the third collection meets the condition.
			return StateNumber >= QuestConditionDescription.Number;
		}

		public override string ToString() {
			return "" + QuestConditionDescription + "/" + StateNumber + "/" + IsConditionTrue();
		}
	}
}
