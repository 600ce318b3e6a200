/*
 * Counts loot caught while fishing, optionally limited to one fishing location matched by id. The
 * controller subscribes to the loot-caught event. Each matching catch adds one to StateNumber, and
 * ConditionReady fires at Number. Reset unsubscribes the handler, and the finalizer calls Reset.
 */
using IxleNor;
using ZennoNix.Catalog;
using ZennoNix.UserProfile;
using ZennoNix.UserProfile.JSONModel;

namespace ZennoNix.Quests {
	public class CatchLootQuestConditionController : BaseCountableQuestConditionController {
		private CatchLootQC QuestConditionDescription;

		public CatchLootQuestConditionController(CatchLootQC questConditionDescription, System.Action<IQuestConditionController> conditionReady, System.Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state) 
			: base(questConditionDescription, conditionReady, conditionUpdated, state) {

			this.QuestConditionDescription = questConditionDescription;
			Init();
		}

		public override void Reset() {
			GameEventsManager.SharedInstance.LootWasCaught -= LootWasCaught;
		}

		~CatchLootQuestConditionController() {
			Reset();
		}

		public void Init() {
			GameEventsManager.SharedInstance.LootWasCaught += LootWasCaught;
		}

		// when users Catch Loot 
		private void LootWasCaught(FishingLocation location) {
			// Once the target is met, further loot is ignored.
			if (IsConditionTrue())
				return;
			// if CatchLootQC have not fishingLocation set
			if (QuestConditionDescription.Object == null
				|| QuestConditionDescription.Object.XmlModel.id.Equals(location.XmlModel.id)) {
				// The counter adds one per loot event, whatever was caught, as long as the
				// location matches.
				StateNumber++;
			}
			if (IsConditionTrue())
				ConditionReady();
		}

		public override bool IsConditionTrue() {
			// With Number 5, the fifth loot from a matching location meets the condition.
			return StateNumber >= QuestConditionDescription.Number;
		}

		public override string ToString() {
			return "" + QuestConditionDescription + "/" + StateNumber + "/" + IsConditionTrue();
		}
	}
}
