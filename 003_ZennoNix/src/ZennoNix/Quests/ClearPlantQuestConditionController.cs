/*
 * Counts cleared plants toward a ClearPlant target. The controller subscribes to the plant-cleared
 * event. It adds one per event whose plant matches the described object, or per any event if no
 * object is set. ConditionReady fires at Number, and Reset unsubscribes the handler.
 */
using IxleNor;
using ZennoNix.Catalog;
using ZennoNix.UserProfile.JSONModel;
using ZennoNix.UserProfile;

namespace ZennoNix.Quests {
	public class ClearPlantQuestConditionController : BaseCountableQuestConditionController {
		private ClearPlantQC QuestConditionDescription;

		public ClearPlantQuestConditionController(ClearPlantQC questConditionDescription, System.Action<IQuestConditionController> conditionReady, System.Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state) 
			: base(questConditionDescription, conditionReady, conditionUpdated, state) {

			this.QuestConditionDescription = questConditionDescription;
			Init();
		}

		public override void Reset() {
			GameEventsManager.SharedInstance.PlantWasCleared -= PlantWasCleared;
		}

		~ClearPlantQuestConditionController() {
			Reset();
		}

		public void Init() {
			GameEventsManager.SharedInstance.PlantWasCleared += PlantWasCleared;
		}

		// when users Clear plant 
		private void PlantWasCleared(UPPlant plant, BaseInventoryItem[] findings) {
			if (IsConditionTrue())
				return;
			// if ClearPlantQC have not plant set
			if (QuestConditionDescription.Object == null
				|| QuestConditionDescription.Object.XmlModel.id.Equals(plant.Slot.XmlModel.SlotTypeLink.id)) {
				// The match compares the described object's id with the type link of the slot the
				// plant sits in, not with an id of the plant itself.
				StateNumber++;
			}
			if (IsConditionTrue())
				ConditionReady();
		}

		public override bool IsConditionTrue() {
			// Reaching the target is enough, and the findings passed with the event play no part
			// here.
			return StateNumber >= QuestConditionDescription.Number;
		}

		public override string ToString() {
			return "" + QuestConditionDescription + "/" + StateNumber + "/" + IsConditionTrue();
		}
	}
}
