/*
 * Tracks money collected from buildings, optionally restricted to one building by id. The
 * condition runs in one of three modes chosen by the description. If Count is set, each collection
 * counts as one. Otherwise, if Coins is set, the coins are summed and capped at Coins. If neither
 * is set, a single collection completes it. Events from other buildings return before any
 * counting.
 */
using IxleNor;
using ZennoNix.Catalog;
using ZennoNix.UserProfile.JSONModel;

namespace ZennoNix.Quests {
	public class CollectFromBuildingsQuestConditionController : BaseCountableQuestConditionController {
		private CollectFromBuildingsQC QuestConditionDescription;

		public CollectFromBuildingsQuestConditionController(CollectFromBuildingsQC questConditionDescription, System.Action<IQuestConditionController> conditionReady, System.Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state) 
			: base(questConditionDescription, conditionReady, conditionUpdated, state) {

			this.QuestConditionDescription = questConditionDescription;
			Init();
		}

		public override void Reset() {
			GameEventsManager.SharedInstance.MoneyWasCollectedFromBuilding -= MoneyWasCollectedFromBuilding;
		}

		~CollectFromBuildingsQuestConditionController() {
			Reset();
		}

		public void Init() {
			GameEventsManager.SharedInstance.MoneyWasCollectedFromBuilding += MoneyWasCollectedFromBuilding;
		}

		// when money are collected from building 
		private void MoneyWasCollectedFromBuilding(Building building, int coins) {
			if (IsConditionTrue())
				return;
			// if CollectFromBuildingsQC have another building set
			if (QuestConditionDescription.Building != null && !QuestConditionDescription.Building.XmlModel.id.Equals(building.XmlModel.id)) {
				return;
			}
			// Count takes precedence: when both Count and Coins are set, StateNumber counts
			// collections instead of coins.
			if (QuestConditionDescription.Count != null) {
				// if CollectFromBuildingsQC have count set
				StateNumber++;
			} else if (QuestConditionDescription.Coins != null) {
				// if CollectFromBuildingsQC have coins set
				StateNumber += coins;
				// The coin total is capped at the target: with Coins 500, collections of 300 and
				// 250 store 500 rather than 550.
				if (QuestConditionDescription.Coins != null && StateNumber > (int) QuestConditionDescription.Coins) {
					StateNumber = (int) QuestConditionDescription.Coins;
				}
			} else {
				StateNumber++;
			}
			if (IsConditionTrue())
				ConditionReady();
		}

		public override bool IsConditionTrue() {
			// Either threshold alone can satisfy the check. In the fallback case with neither
			// threshold set, a single counted collection is enough.
			return (QuestConditionDescription.Count != null && StateNumber >= QuestConditionDescription.Count)
			|| (QuestConditionDescription.Coins != null && StateNumber >= QuestConditionDescription.Coins)
			|| (QuestConditionDescription.Count == null && QuestConditionDescription.Coins == null && StateNumber > 0);
		}

		public override string ToString() {
			return "" + QuestConditionDescription + "/" + StateNumber + "/" + IsConditionTrue();
		}
	}
}
