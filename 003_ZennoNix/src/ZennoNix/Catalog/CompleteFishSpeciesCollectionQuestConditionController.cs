/*
 * Tracks a quest condition that counts completed fish species collections, either any collection
 * or only the one named by the description. The constructor first subscribes to the
 * collection-completed event. It then rebuilds the counter from zero by scanning every lake in the
 * profile. Completions that happen later arrive through the event handler. Both paths stop
 * counting once the target Number is met, and both report through ConditionReady. Reset
 * unsubscribes the handler, and the finalizer calls Reset.
 */
using IxleNor;
using ZennoNix.UserProfile.JSONModel;
using ZennoNix.UserProfile;
using log4net;

namespace ZennoNix.Catalog {
	public class CompleteFishSpeciesCollectionQuestConditionController : ZennoNix.Quests.BaseCountableQuestConditionController {
		private CompleteFishSpeciesCollectionQC QuestConditionDescription;
		private static ILog LOG = LogManager.GetLogger(typeof(CompleteFishSpeciesCollectionQuestConditionController));

		public CompleteFishSpeciesCollectionQuestConditionController(CompleteFishSpeciesCollectionQC questConditionDescription, System.Action<ZennoNix.Quests.IQuestConditionController> conditionReady, System.Action<ZennoNix.Quests.IQuestConditionController> conditionUpdated, UPQuestConditionState state, UPProfile userProfile) 
			: base(questConditionDescription, conditionReady, conditionUpdated, state) {
			this.QuestConditionDescription = questConditionDescription;
			Init();
			// The counter is rebuilt from the profile's current ownership instead of being resumed
			// from the stored state value.
			StateNumber = 0;
			foreach (UPLake lake in userProfile.Lakes.Objects) {
				foreach (FishCollectionEntry entry in lake.LakeDescription.FishCollections) {
					// Checking before each collection lets the scan stop as soon as the target is
					// met.
					if (IsConditionTrue())
						break;
					// A collection counts as complete when the fully owned fish reach its species
					// total: 5 owned of 5 species gives true, 4 of 5 gives false.
					bool isCollectionCompleted = GameObjectGameSingleton<UserProfileManager>.GetInstance().Lakes.GetLakeFishFullyOwnedInCollection(lake, entry) >= entry.Collection.FishSpecies.Length;
					if (isCollectionCompleted) {
						LOG.Debug("isCollectionCompleted: "+lake.LakeDescription.XmlModel.id + "/" + entry.Collection.XmlModel.id);
					}
					if (isCollectionCompleted) {
						// If no target collection is set, any completed collection counts;
						// otherwise only the collection whose id matches counts.
						if (QuestConditionDescription.Object == null
							|| QuestConditionDescription.Object.XmlModel.id.Equals(entry.Collection.XmlModel.id)) {
							StateNumber++;
						}
					}
				}
				if (IsConditionTrue())
					break;
			}
			// Readiness is reported once, after the whole scan, so a profile that already meets
			// the target is ready as soon as the controller is built.
			if (IsConditionTrue())
				ConditionReady();
		}

		public override void Reset() {
			GameEventsManager.SharedInstance.FishSpeciesCollectionWasCompleted -= FishSpeciesCollectionWasCompleted;
		}

		~CompleteFishSpeciesCollectionQuestConditionController() {
			Reset();
		}

		public void Init() {
			GameEventsManager.SharedInstance.FishSpeciesCollectionWasCompleted += FishSpeciesCollectionWasCompleted;
		}

		// when fish species completes collection 
		private void FishSpeciesCollectionWasCompleted(FishSpeciesCollection fishSpeciesCollection) {
			// Events that arrive after the target is met are ignored, so neither the counter nor
			// ConditionReady advances again.
			if (IsConditionTrue())
				return;
			// if CompleteFishSpeciesCollectionQC have not fishSpeciesCollection set
			if (QuestConditionDescription.Object == null
				|| QuestConditionDescription.Object.XmlModel.id.Equals(fishSpeciesCollection.XmlModel.id)) {
				StateNumber++;
			}
			if (IsConditionTrue())
				ConditionReady();
		}

		public override bool IsConditionTrue() {
			return StateNumber >= QuestConditionDescription.Number;
		}

		public override string ToString() {
			return "" + QuestConditionDescription + "/" + StateNumber + "/" + IsConditionTrue();
		}
	}
}
