/*
 * Completes a one-shot quest condition when a lake is bought. The lake is either any lake or the
 * one the description names by id. The controller listens to the lake-purchase event, and the
 * first match fires ConditionReady. Reset unsubscribes the handler.
 */
using IxleNor;
using ZennoNix.Catalog;
using ZennoNix.UserProfile.JSONModel;

namespace ZennoNix.Quests {
	/// <summary>
	/// This is a plain BaseQuestConditionController, so the condition can also be skipped through
	/// SkipForMoney.
	/// </summary>
	public class BuyLakeQuestConditionController : BaseQuestConditionController {
		private BuyLakeQC QuestConditionDescription;

		public BuyLakeQuestConditionController(BuyLakeQC questConditionDescription, System.Action<IQuestConditionController> conditionReady, System.Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state) 
			: base(questConditionDescription, conditionReady, conditionUpdated, state) {

			this.QuestConditionDescription = questConditionDescription;
			Init();
		}

		public override void Reset() {
			GameEventsManager.SharedInstance.LakeWasBought -= LakeWasBought;
		}

		~BuyLakeQuestConditionController() {
			Reset();
		}

		public void Init() {
			GameEventsManager.SharedInstance.LakeWasBought += LakeWasBought;
		}

		// when users buy lake 
		private void LakeWasBought(Lake lake) {
			if (IsConditionTrue())
				return;
			// if BuyLakeQC have not lake set
			if (QuestConditionDescription.Object == null
				|| QuestConditionDescription.Object.XmlModel.id.Equals(lake.XmlModel.id)) {
				StateNumber++;
			}
			if (IsConditionTrue())
				ConditionReady();
		}

		public override bool IsConditionTrue() {
			// One matching lake purchase is enough to meet the condition.
			return StateNumber > 0;
		}

		public override string ToString() {
			return "" + QuestConditionDescription + "/" + StateNumber + "/" + IsConditionTrue();
		}
	}
}
