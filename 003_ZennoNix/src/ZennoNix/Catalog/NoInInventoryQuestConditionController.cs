/*
 * Meets the condition when the inventory holds none of one item. This is checked in the
 * constructor and on each profile update until it holds. StateNumber is set to 1 for absent and 0
 * for present.
 */
using ZennoNix.Quests;
using ZennoNix.UserProfile;
using ZennoNix.UserProfile.JSONModel;
using System;

namespace ZennoNix.Catalog
{
	public class NoInInventoryQuestConditionController : BaseQuestConditionController
	{
		private NoInInventoryQC QuestConditionDescription;


		public NoInInventoryQuestConditionController (NoInInventoryQC questConditionDescription, Action<IQuestConditionController> conditionReady, 
			Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state, UPProfile userProfile) : base (questConditionDescription, conditionReady, conditionUpdated, state) {
			QuestConditionDescription = questConditionDescription;
			Init();
			UserProfileWasUpdated(userProfile);
		}

		public override void Reset () {
			GameEventsManager.SharedInstance.UserProfileWasUpdated -= UserProfileWasUpdated;
		}
		~NoInInventoryQuestConditionController() {
			Reset();
		}

		public void Init() {
			GameEventsManager.SharedInstance.UserProfileWasUpdated += UserProfileWasUpdated;
		}

		private void UserProfileWasUpdated(UPProfile userProfile) {
			if (IsConditionTrue()) {
				return;
			}
			int won = 1;
			foreach (UPBaseItem item in userProfile.Items.Objects) {
				if (item.ItemRaw.id.Equals(QuestConditionDescription.Object.ID)) {
					// A countable item counts as present only when ItemRaw.amount is set and above
					// zero; a matching entry with a null or zero amount is skipped. Example: a
					// countable entry with amount 0 leaves won at 1, while any non-countable
					// matching entry sets it to 0.
					if (item is IUPCountableItem) {
						if (!(item.ItemRaw.amount != null && ((int)item.ItemRaw.amount) > 0)) {
							continue;
						}
					}
					won = 0;
					break;
				}
			}
			StateNumber = won;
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
