/*
 * Counts the player's buildings of one type across every lake and the field, and treats the
 * condition as met when that count reaches Number. The constructor subscribes to profile updates
 * and checks the given profile at once. Each update recounts from zero rather than adding to the
 * last value, so StateNumber follows the current count until it first reaches Number. After that,
 * updates return early and the value no longer changes.
 */
using ZennoNix.Quests;
using ZennoNix.UserProfile;
using ZennoNix.UserProfile.JSONModel;
using System;

namespace ZennoNix.Catalog
{
	public class HasBuildingQuestConditionController : BaseCountableQuestConditionController
	{
		private HasBuildingQC QuestConditionDescription;


		public HasBuildingQuestConditionController (HasBuildingQC questConditionDescription, Action<IQuestConditionController> conditionReady, 
			Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state, UPProfile userProfile) : base (questConditionDescription, conditionReady, conditionUpdated, state) {
			QuestConditionDescription = questConditionDescription;
			Init();
			UserProfileWasUpdated(userProfile);
		}

		public override void Reset () {
			GameEventsManager.SharedInstance.UserProfileWasUpdated -= UserProfileWasUpdated;
		}
		~HasBuildingQuestConditionController() {
			Reset();
		}

		public void Init() {
			GameEventsManager.SharedInstance.UserProfileWasUpdated += UserProfileWasUpdated;
		}

		private void UserProfileWasUpdated(UPProfile userProfile) {
			if (IsConditionTrue()) {
				return;
			}
			int amount = 0;
			foreach (UPLake lake in userProfile.Lakes.Objects) {
				foreach (UPBuilding building in lake.Buildings.Objects) {
					if (building.Type.XmlModel.id.Equals(QuestConditionDescription.Object.XmlModel.id)) {
						amount++;
					}
				}
			}
			// The field is counted separately because the lake loop above does not include it.
			foreach (UPBuilding building in userProfile.Field.Buildings.Objects) {
				if (building.Type.XmlModel.id.Equals(QuestConditionDescription.Object.XmlModel.id)) {
					amount++;
				}
			}
			StateNumber = amount;
			// Caps progress at the target. Example: with Number 3, two matching buildings on a
			// lake and two on the field give amount 4, which is stored as 3.
			if (StateNumber > QuestConditionDescription.Number) {
				StateNumber = QuestConditionDescription.Number;
			}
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
