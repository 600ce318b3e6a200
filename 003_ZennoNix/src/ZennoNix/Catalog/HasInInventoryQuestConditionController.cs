/*
 * Totals how many of one item the inventory holds and treats the condition as met at Number. The
 * total is recounted on every profile update, starting with the profile passed to the constructor,
 * until the target is first reached. After that, updates return early.
 */
using ZennoNix.Quests;
using ZennoNix.UserProfile;
using ZennoNix.UserProfile.JSONModel;
using System;

namespace ZennoNix.Catalog
{
	public class HasInInventoryQuestConditionController : BaseCountableQuestConditionController
	{
		private HasInInventoryQC QuestConditionDescription;


		public HasInInventoryQuestConditionController (HasInInventoryQC questConditionDescription, Action<IQuestConditionController> conditionReady, 
			Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state, UPProfile userProfile) : base (questConditionDescription, conditionReady, conditionUpdated, state) {
			QuestConditionDescription = questConditionDescription;
			Init();
			UserProfileWasUpdated(userProfile);
		}

		public override void Reset () {
			GameEventsManager.SharedInstance.UserProfileWasUpdated -= UserProfileWasUpdated;
		}
		~HasInInventoryQuestConditionController() {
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
			foreach (UPBaseItem item in userProfile.Items.Objects) {
				if (item.ItemRaw.id.Equals(QuestConditionDescription.Object.ID)) {
					// A countable item adds its Amount, and any other matching item counts as one.
					// Example: a countable stack of 5 plus one non-countable copy gives 6.
					if (item is IUPCountableItem) {
						amount += ((IUPCountableItem)item).Amount;
					} else {
						amount++;
					}
				}
			}
			StateNumber = amount;
			// Caps the count, so StateNumber never exceeds Number even when the player holds more.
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
