/*
 * Completes a one-shot quest condition when a fish species is bought. The species is either any
 * species or the one set in the description. The controller listens to the purchase event and
 * counts matching purchases. The first match is enough to fire ConditionReady. Reset unsubscribes
 * the handler, and the finalizer calls Reset.
 */
using IxleNor;
using ZennoNix.Catalog;
using ZennoNix.UserProfile.JSONModel;

namespace ZennoNix.Quests {
	/// <summary>
	/// The class derives directly from BaseQuestConditionController, so SkipForMoney's assertion
	/// against countable conditions accepts it.
	/// </summary>
	public class BuyFishSpeciesQuestConditionController : BaseQuestConditionController {
		private BuyFishSpeciesQC QuestConditionDescription;

		public BuyFishSpeciesQuestConditionController(BuyFishSpeciesQC questConditionDescription, System.Action<IQuestConditionController> conditionReady, System.Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state) 
			: base(questConditionDescription, conditionReady, conditionUpdated, state) {

			this.QuestConditionDescription = questConditionDescription;
			Init();
		}

		public override void Reset() {
			GameEventsManager.SharedInstance.FishSpeciesWasBought -= FishSpeciesWasBought;
		}

		~BuyFishSpeciesQuestConditionController() {
			Reset();
		}

		public void Init() {
			GameEventsManager.SharedInstance.FishSpeciesWasBought += FishSpeciesWasBought;
		}

		// when users buy fishSpecies 
		private void FishSpeciesWasBought(FishSpecies fishSpecies) {
			if (IsConditionTrue())
				return;
			// if BuyFishSpeciesQC have not fishSpecies set
			if (QuestConditionDescription.Object == null
				|| QuestConditionDescription.Object.XmlModel.id.Equals(fishSpecies.XmlModel.id)) {
				StateNumber++;
			}
			if (IsConditionTrue())
				ConditionReady();
		}

		public override bool IsConditionTrue() {
			// There is no target count, so a single matching purchase moves StateNumber from 0 to
			// 1 and meets the condition.
			return StateNumber > 0;
		}

		public override string ToString() {
			return "" + QuestConditionDescription + "/" + StateNumber + "/" + IsConditionTrue();
		}
	}
}
