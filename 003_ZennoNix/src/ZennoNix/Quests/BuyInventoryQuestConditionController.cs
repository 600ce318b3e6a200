/*
 * Counts bought inventory toward a BuyInventory target, matched by item type ID when a type is
 * set. Stackable items add their Amount, and other items add one. The total is capped at Number
 * before readiness is checked. The controller subscribes on construction and unsubscribes in
 * Reset.
 */
using IxleNor;
using ZennoNix.UserProfile;
using ZennoNix.UserProfile.JSONModel;
using ZennoNix.Catalog;

namespace ZennoNix.Quests {
	public class BuyInventoryQuestConditionController : BaseCountableQuestConditionController {
		private BuyInventoryQC QuestConditionDescription;

		public BuyInventoryQuestConditionController(BuyInventoryQC questConditionDescription, System.Action<IQuestConditionController> conditionReady, System.Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state) 
			: base(questConditionDescription, conditionReady, conditionUpdated, state) {

			this.QuestConditionDescription = questConditionDescription;
			Init();
		}

		public override void Reset() {
			GameEventsManager.SharedInstance.InventoryWasBought -= InventoryWasBought;
		}

		~BuyInventoryQuestConditionController() {
			Reset();
		}

		public void Init() {
			GameEventsManager.SharedInstance.InventoryWasBought += InventoryWasBought;
		}

		// when users buy inventory 
		private void InventoryWasBought(UPBaseItem item) {
			if (IsConditionTrue())
				return;
			// if BuyInventoryQC have not inventory set
			if (QuestConditionDescription.Object == null
				|| QuestConditionDescription.Object.ID.Equals(item.BaseItemType.ID)) {
				// Buying a stack of 5 countable items adds 5, while a single non-countable item
				// adds 1.
				if (item is IUPCountableItem) {
					StateNumber += ((IUPCountableItem) item).Amount;
				} else {
					StateNumber++;
				}
			}
			// The cap applies after every event: with Number 10 and a count of 8, a purchase of 4
			// stores 10, not 12.
			if (StateNumber > QuestConditionDescription.Number) {
				StateNumber = QuestConditionDescription.Number;
			}
			if (IsConditionTrue())
				ConditionReady();
		}

		public override bool IsConditionTrue() {
			return StateNumber >= QuestConditionDescription.Number;
		}

		public override string ToString() {
			return "" + QuestConditionDescription + "/" + StateNumber + "/" + IsConditionTrue();
		}
	}
}
