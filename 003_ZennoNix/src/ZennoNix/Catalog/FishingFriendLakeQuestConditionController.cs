/*
 * Counts fishing trips to friends' lakes and reports the condition ready once the count reaches
 * Number. The count can be limited to one friend. Only FishingInFriendLake events raised after
 * construction count, because the profile is never inspected.
 */
using ZennoNix.Quests;
using ZennoNix.UserProfile;
using ZennoNix.UserProfile.JSONModel;
using System;

namespace ZennoNix.Catalog
{
	public class FishingFriendLakeQuestConditionController : BaseCountableQuestConditionController
	{
		private FishingFriendLakeQC QuestConditionDescription;


		public FishingFriendLakeQuestConditionController (FishingFriendLakeQC questConditionDescription, Action<IQuestConditionController> conditionReady, 
			Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state) : base (questConditionDescription, conditionReady, conditionUpdated, state) {
			QuestConditionDescription = questConditionDescription;
			Init();
		}

		public override void Reset () {
			GameEventsManager.SharedInstance.FishingInFriendLake -= FishingInFriendLake;
		}
		~FishingFriendLakeQuestConditionController() {
			Reset();
		}

		public void Init() {
			GameEventsManager.SharedInstance.FishingInFriendLake += FishingInFriendLake;
		}

		private void FishingInFriendLake(UPFriend friend) {
			if (IsConditionTrue()) {
				return;
			}
			// A null FriendID accepts any friend; otherwise the friend's UserId must equal it.
			// Example: with Number 2 and a FriendID set, two visits to that friend meet the
			// condition, while visits to other friends change nothing.
			if (QuestConditionDescription.FriendID == null || QuestConditionDescription.FriendID.Equals(friend.UserId)) {
				StateNumber++;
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
