/*
 * Counts caught fish that pass every filter set in a CatchFishes description. The filters cover
 * location, species, lure, baits, fish food, reel and line, rod, trophy, hard roe, monster and
 * minimum weight. The controller subscribes to the fish-caught event. An unset filter accepts any
 * catch. Each catch that passes all filters adds one, and readiness is judged against Count rather
 * than Number.
 */
using System;
using IxleNor;
using ZennoNix.Catalog;
using ZennoNix.UserProfile.JSONModel;

namespace ZennoNix.Quests {
	public class CatchFishesQuestConditionController : BaseCountableQuestConditionController {
		private CatchFishesQC QuestConditionDescription;

		public CatchFishesQuestConditionController(CatchFishesQC questConditionDescription, System.Action<IQuestConditionController> conditionReady, System.Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state) 
			: base(questConditionDescription, conditionReady, conditionUpdated, state) {

			this.QuestConditionDescription = questConditionDescription;
			Init();
		}

		public override void Reset() {
			GameEventsManager.SharedInstance.FishWasCaught -= FishWasCaught;
		}

		~CatchFishesQuestConditionController() {
			Reset();
		}

		public void Init() {
			GameEventsManager.SharedInstance.FishWasCaught += FishWasCaught;
		}

		// when users Catch fish 
		private void FishWasCaught(FishSpecies fishSpecies, bool isFishTrophy, bool withRoe, 
			float fishWeight, FishingLocation location, Lure lure, Baits baits, FishFood[] fishFoods, ReelAndLine reelAndLine, Rod rod) {
			// The filters are nested so that a catch counts only when all of them accept it. Lure,
			// baits and fish food may arrive null and are checked for that. Location, reel and
			// line, and rod are read directly.
			if (IsConditionTrue())
				return;
			// if CatchFishesQC have not fishingLocation set
			if (QuestConditionDescription.FishingLocation == null
				|| QuestConditionDescription.FishingLocation.XmlModel.id.Equals(location.XmlModel.id)) {
				// if CatchFishesQC have not fishSpecies set
				if (QuestConditionDescription.FishSpecies == null
					|| QuestConditionDescription.FishSpecies.XmlModel.id.Equals(fishSpecies.XmlModel.id)) {
					// if CatchFishesQC have not lure set
					if (QuestConditionDescription.Lure == null
						|| (lure != null && QuestConditionDescription.Lure.XmlModel.id.Equals(lure.XmlModel.id))) {
						// if CatchFishesQC have not baits set
						if (QuestConditionDescription.Baits == null
							|| (baits != null && QuestConditionDescription.Baits.XmlModel.id.Equals(baits.XmlModel.id))) {
							// if CatchFishesQC have not fishFood set
							if (QuestConditionDescription.FishFood == null
								|| (fishFoods != null && fishFoods.Length > 0 && Array.Exists(fishFoods, obj => QuestConditionDescription.FishFood.XmlModel.id.Equals(obj.XmlModel.id)))) {
								// if CatchFishesQC have not reelAndLine set
								if (QuestConditionDescription.ReelAndLine == null
									|| QuestConditionDescription.ReelAndLine.XmlModel.id.Equals(reelAndLine.XmlModel.id)) {
									// if CatchFishesQC have not rod set
									if (QuestConditionDescription.Rod == null
										|| QuestConditionDescription.Rod.XmlModel.id.Equals(rod.XmlModel.id)) {
										// After the item filters pass, the optional flag and
										// weight filters can still reject the catch.
										bool matches = true;
										// if CatchFishesQC have isTrophy set
										if (QuestConditionDescription.IsTrophy != null
											&& QuestConditionDescription.IsTrophy != isFishTrophy) {
											// A trophy filter of true rejects non-trophy fish,
											// false rejects trophies, and an unset filter accepts
											// both.
											matches = false;
										}
										// if CatchFishesQC have isCapturedWithHardRoe set
										if (QuestConditionDescription.WithHardROE != null
											&& QuestConditionDescription.WithHardROE != withRoe) {
											// The hard roe filter works the same way: it rejects
											// catches whose roe flag differs from the one set.
											matches = false;
										}
										// if CatchFishesQC have isMonster set
										if (QuestConditionDescription.IsMonster != null
											&& QuestConditionDescription.IsMonster != fishSpecies.XmlModel.IsMonster) {
											// The monster flag is read from the species data, not
											// from the catch event.
											matches = false;
										}
										// if CatchFishesQC have weight set
										if (QuestConditionDescription.WeightAtLeast != null
											&& QuestConditionDescription.WeightAtLeast > fishWeight) {
											// The weight limit is inclusive: with WeightAtLeast
											// 2.5, a 2.4 fish is rejected and a 2.5 fish counts.
											matches = false;
										}
										// A rejected catch leaves the counter unchanged, but
										// readiness is still checked below.
										if (matches) {
											StateNumber++;
										}
									}
								}
							}
						}
					}
				}
			}
			// With Count 3, the third qualifying catch meets the condition and fires
			// ConditionReady.
			if (IsConditionTrue())
				ConditionReady();
		}

		public override bool IsConditionTrue() {
			// The target is read from Count, unlike most controllers here, which compare against
			// Number.
			return StateNumber >= QuestConditionDescription.Count;
		}

		public override string ToString() {
			return "" + QuestConditionDescription + "/" + StateNumber + "/" + IsConditionTrue();
		}
	}
}
