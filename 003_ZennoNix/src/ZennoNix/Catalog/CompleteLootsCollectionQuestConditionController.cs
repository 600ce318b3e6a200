/*
 * Counts completed loot collections for a quest condition, either any collection or only the one
 * named by the description. The constructor subscribes to the loot-collection-completed event.
 * Each matching event adds one to StateNumber, and ConditionReady fires once the count reaches
 * Number. Reset removes the subscription, and the finalizer calls Reset.
 */
using ZennoNix.UserProfile.JSONModel;
using IxleNor;

namespace ZennoNix.Catalog {
	public class CompleteLootsCollectionQuestConditionController : ZennoNix.Quests.BaseCountableQuestConditionController {
		private CompleteLootsCollectionQC QuestConditionDescription;

		public CompleteLootsCollectionQuestConditionController(CompleteLootsCollectionQC questConditionDescription, System.Action<ZennoNix.Quests.IQuestConditionController> conditionReady, System.Action<ZennoNix.Quests.IQuestConditionController> conditionUpdated, UPQuestConditionState state) 
			: base(questConditionDescription, conditionReady, conditionUpdated, state) {

			this.QuestConditionDescription = questConditionDescription;
			Init();
		}

		public override void Reset() {
			GameEventsManager.SharedInstance.LootsCollectionWasCompleted -= LootsCollectionWasCompleted;
		}

		~CompleteLootsCollectionQuestConditionController() {
			Reset();
		}

		public void Init() {
			GameEventsManager.SharedInstance.LootsCollectionWasCompleted += LootsCollectionWasCompleted;
		}

		// when loot completes collection 
		private void LootsCollectionWasCompleted(LootsCollection lootsCollection) {
			// Once the target is met, further events change nothing.
			if (IsConditionTrue())
				return;
			// if CompleteLootsCollectionQC have not lootsCollection set
			if (QuestConditionDescription.Object == null
				|| QuestConditionDescription.Object.XmlModel.id.Equals(lootsCollection.XmlModel.id)) {
				StateNumber++;
			}
			// With Number 3 and two collections already counted, the third matching completion
			// makes the condition true and fires ConditionReady.
			if (IsConditionTrue())
				ConditionReady();
		}

		/// <summary>
		/// Reaching the target or going past it both count as met.
		/// </summary>
		public override bool IsConditionTrue() {
			return StateNumber >= QuestConditionDescription.Number;
		}

		public override string ToString() {
			return "" + QuestConditionDescription + "/" + StateNumber + "/" + IsConditionTrue();
		}
	}
}
