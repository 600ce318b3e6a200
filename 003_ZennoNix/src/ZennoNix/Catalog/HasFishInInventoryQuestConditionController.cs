/*
 * Marks the condition as met once the profile holds at least one fish of the required species with
 * its Roe flag set. The constructor subscribes to profile updates and checks the given profile
 * straight away. Later updates are ignored once the condition holds.
 */
using ZennoNix.Quests;
using ZennoNix.UserProfile;
using ZennoNix.UserProfile.JSONModel;
using System;

namespace ZennoNix.Catalog
{
	public class HasFishInInventoryQuestConditionController : BaseQuestConditionController
	{
		private HasFishInInventoryQC QuestConditionDescription;


		public HasFishInInventoryQuestConditionController (HasFishInInventoryQC questConditionDescription, Action<IQuestConditionController> conditionReady, 
			Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state, UPProfile userProfile) : base (questConditionDescription, conditionReady, conditionUpdated, state) {
			QuestConditionDescription = questConditionDescription;
			Init();
			UserProfileWasUpdated(userProfile);
		}

		public override void Reset () {
			GameEventsManager.SharedInstance.UserProfileWasUpdated -= UserProfileWasUpdated;
		}
		~HasFishInInventoryQuestConditionController() {
			Reset();
		}

		public void Init() {
			GameEventsManager.SharedInstance.UserProfileWasUpdated += UserProfileWasUpdated;
		}

		private void UserProfileWasUpdated(UPProfile userProfile) {
			if (IsConditionTrue()) {
				return;
			}
			foreach (UPFish fish in userProfile.Fishes.Objects) {
				// Both tests must pass, so a fish of the right species without Roe is ignored. The
				// first match makes StateNumber 1, fires ConditionReady and returns, so at most
				// one fish is counted per check.
				if (fish.Species.XmlModel.id.Equals(QuestConditionDescription.Object.XmlModel.id) && fish.Roe) {
					StateNumber++;
					if (IsConditionTrue()) {
						ConditionReady();
					}
					if (IsConditionTrue()) {
						return;
					}
				}
			}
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
