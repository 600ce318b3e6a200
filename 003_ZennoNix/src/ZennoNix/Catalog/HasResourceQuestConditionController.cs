/*
 * Marks the condition as met when the profile's Money, Coins, Attraction and Reputation all reach
 * their required values at the same moment. This is checked in the constructor and again on each
 * profile update until it holds.
 */
using ZennoNix.Quests;
using ZennoNix.UserProfile;
using ZennoNix.UserProfile.JSONModel;
using System;

namespace ZennoNix.Catalog
{
	public class HasResourceQuestConditionController : BaseQuestConditionController
	{
		private HasResourceQC QuestConditionDescription;


		public HasResourceQuestConditionController (HasResourceQC questConditionDescription, Action<IQuestConditionController> conditionReady, 
			Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state, UPProfile userProfile) : base (questConditionDescription, conditionReady, conditionUpdated, state) {
			QuestConditionDescription = questConditionDescription;
			Init();
			UserProfileWasUpdated(userProfile);
		}

		public override void Reset () {
			GameEventsManager.SharedInstance.UserProfileWasUpdated -= UserProfileWasUpdated;
		}
		~HasResourceQuestConditionController() {
			Reset();
		}

		public void Init() {
			GameEventsManager.SharedInstance.UserProfileWasUpdated += UserProfileWasUpdated;
		}

		private void UserProfileWasUpdated(UPProfile userProfile) {
			if (IsConditionTrue()) {
				return;
			}
			// Each requirement is a lower bound, and falling short on any one leaves StateNumber
			// unchanged. Example: enough Money and Coins but Reputation one short leaves the
			// condition open. Once StateNumber is 1, the early return means later drops in these
			// values do not undo it.
			if (userProfile.Money >= QuestConditionDescription.Money && userProfile.Coins >= QuestConditionDescription.Coins 
				&& userProfile.Attraction >= QuestConditionDescription.Attraction && userProfile.Reputation >= QuestConditionDescription.Reputation) {
				StateNumber = 1;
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
