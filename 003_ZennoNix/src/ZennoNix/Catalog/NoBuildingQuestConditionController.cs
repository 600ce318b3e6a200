/*
 * Meets the condition when no lake and not the field holds a building of the given type. This is
 * checked in the constructor and on every profile update. StateNumber is set to 1 when the
 * building is absent and 0 when it is present, until it first becomes 1.
 */
using ZennoNix.Catalog;
using ZennoNix.Quests;
using ZennoNix.UserProfile;
using ZennoNix.UserProfile.JSONModel;
using System;

namespace ZennoNix.Catalog
{
	public class NoBuildingQuestConditionController : BaseQuestConditionController
	{
		private NoBuildingQC QuestConditionDescription;


		public NoBuildingQuestConditionController (NoBuildingQC questConditionDescription, Action<IQuestConditionController> conditionReady, 
			Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state, UPProfile userProfile) : base (questConditionDescription, conditionReady, conditionUpdated, state) {
			QuestConditionDescription = questConditionDescription;
			Init();
			UserProfileWasUpdated(userProfile);
		}

		public override void Reset () {
			GameEventsManager.SharedInstance.UserProfileWasUpdated -= UserProfileWasUpdated;
		}
		~NoBuildingQuestConditionController() {
			Reset();
		}

		public void Init() {
			GameEventsManager.SharedInstance.UserProfileWasUpdated += UserProfileWasUpdated;
		}

		private void UserProfileWasUpdated(UPProfile userProfile) {
			if (IsConditionTrue()) {
				return;
			}
			// Assumes the building is absent and clears the flag on the first map that has it. The
			// break skips the remaining lakes, and the field check is also skipped once won is 0.
			int won = 1;
			foreach (UPLake lake in userProfile.Lakes.Objects) {
				if (CheckBaseMap(lake)) {
					won = 0;
					break;
				}
			}
			if (won == 1 && CheckBaseMap(userProfile.Field)) {
				won = 0;
			}
			StateNumber = won;
			// After the flag is 1, the early return keeps the condition met even if such a
			// building is placed later.
			if (IsConditionTrue()) {
				ConditionReady();
			}
		}

		/// <summary>
		/// Returns true on the first building whose type id matches the required one. A map with no
		/// buildings returns false.
		/// </summary>
		private bool CheckBaseMap(UPBaseMap map) {
			foreach (UPBuilding building in map.Buildings.Objects) {
				if (building.Type.XmlModel.id.Equals(QuestConditionDescription.Object.XmlModel.id)) {
					return true;
				}
			}
			return false;
		}

		public override bool IsConditionTrue () {
			return StateNumber > 0;
		}

		public override string ToString () {
			return QuestConditionDescription + "/" + StateNumber + "/" + IsConditionTrue ();
		}
	}
}
