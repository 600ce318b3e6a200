/*
 * Counts help given in friends' buildings and reports the condition ready when the count reaches
 * Number. The count can be limited to one friend. Only HelpFriendInBuildings events raised after
 * construction count.
 */
using ZennoNix.Catalog;
using ZennoNix.UserProfile;
using ZennoNix.UserProfile.JSONModel;
using System;

namespace ZennoNix.Quests
{
	public class HelpFriendInBuildingsQuestConditionController : BaseCountableQuestConditionController
	{
		private HelpFriendInBuildingsQC QuestConditionDescription;


		public HelpFriendInBuildingsQuestConditionController (HelpFriendInBuildingsQC questConditionDescription, Action<IQuestConditionController> conditionReady, 
			Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state) : base (questConditionDescription, conditionReady, conditionUpdated, state) {
			QuestConditionDescription = questConditionDescription;
			Init();
		}

		public override void Reset () {
			GameEventsManager.SharedInstance.HelpFriendInBuildings -= HelpFriendInBuildings;
		}
		~HelpFriendInBuildingsQuestConditionController() {
			Reset();
		}

		public void Init() {
			GameEventsManager.SharedInstance.HelpFriendInBuildings += HelpFriendInBuildings;
		}

		private void HelpFriendInBuildings(UPFriend friend) {
			if (IsConditionTrue()) {
				return;
			}
			// A null FriendID counts every friend; otherwise only events for the friend whose
			// UserId equals it count. Example: with Number 5 and FriendID null, five helps spread
			// over different friends meet the condition.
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
