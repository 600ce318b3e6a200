/*
 * Counts buildings that get built, toward a BuildBuilding quest target. It listens to the
 * building-built event. A building matches if no specific building is set, or if its id equals the
 * described one. Each match adds one, and ConditionReady fires when Number is reached. Reset
 * unsubscribes the handler.
 */
using IxleNor;
using ZennoNix.Catalog;
using ZennoNix.UserProfile.JSONModel;

namespace ZennoNix.Quests {
	public class BuildBuildingQuestConditionController : BaseCountableQuestConditionController {
		private BuildBuildingQC QuestConditionDescription;

		public BuildBuildingQuestConditionController(BuildBuildingQC questConditionDescription, System.Action<IQuestConditionController> conditionReady, System.Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state) 
			: base(questConditionDescription, conditionReady, conditionUpdated, state) {

			this.QuestConditionDescription = questConditionDescription;
			Init();
		}

		public override void Reset() {
			GameEventsManager.SharedInstance.BuildingWasBuilt -= BuildingWasBuilt;
		}

		~BuildBuildingQuestConditionController() {
			Reset();
		}

		public void Init() {
			GameEventsManager.SharedInstance.BuildingWasBuilt += BuildingWasBuilt;
		}

		// when users build building 
		private void BuildingWasBuilt(Building building) {
			// Once the target is met, later builds are ignored.
			if (IsConditionTrue())
				return;
			// if BuildBuildingQC have not building set
			if (QuestConditionDescription.Object == null
				|| QuestConditionDescription.Object.XmlModel.id.Equals(building.XmlModel.id)) {
				// Each matching build adds exactly one, whatever the building.
				StateNumber++;
			}
			if (IsConditionTrue())
				ConditionReady();
		}

		/// <summary>
		/// With Number 2, the second matching build meets the condition.
		/// </summary>
		public override bool IsConditionTrue() {
			return StateNumber >= QuestConditionDescription.Number;
		}

		public override string ToString() {
			return "" + QuestConditionDescription + "/" + StateNumber + "/" + IsConditionTrue();
		}
	}
}
