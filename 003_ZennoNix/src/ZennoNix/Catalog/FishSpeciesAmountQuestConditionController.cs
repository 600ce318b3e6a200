/*
 * Marks a quest condition as met once some fish population in the player's profile reaches a
 * required FishSpeciesAmount level. The check can be limited to one lake and to one species. The
 * constructor subscribes to profile updates and then checks the given profile at once, so a
 * condition that is already satisfied fires without waiting for an event. Each update scans the
 * chosen lakes and populations for the highest amount. Reaching the target sets StateNumber to 1,
 * and every later update then returns early, so the result does not revert.
 */
using ZennoNix.Catalog.XMLModel;
using ZennoNix.Quests;
using ZennoNix.UserProfile;
using ZennoNix.UserProfile.JSONModel;
using System;

namespace ZennoNix.Catalog
{
	public class FishSpeciesAmountQuestConditionController : BaseQuestConditionController
	{
		private FishSpeciesAmountQC QuestConditionDescription;


		public FishSpeciesAmountQuestConditionController (FishSpeciesAmountQC questConditionDescription, Action<IQuestConditionController> conditionReady, 
			Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state, UPProfile userProfile) : base (questConditionDescription, conditionReady, conditionUpdated, state) {
			QuestConditionDescription = questConditionDescription;
			Init();
			UserProfileWasUpdated(userProfile);
		}

		public override void Reset () {
			GameEventsManager.SharedInstance.UserProfileWasUpdated -= UserProfileWasUpdated;
		}
		~FishSpeciesAmountQuestConditionController() {
			Reset();
		}

		public void Init() {
			GameEventsManager.SharedInstance.UserProfileWasUpdated += UserProfileWasUpdated;
		}

		private void UserProfileWasUpdated(UPProfile userProfile) {
			if (IsConditionTrue()) {
				return;
			}
			// Starts at none so that any real population amount can raise it. If no lake or
			// population matches, the highest value stays none and the condition stays unmet.
			FishSpeciesAmount max = FishSpeciesAmount.none;
			UPLake[] lakes;
			// A null Lake means every lake in the profile counts. A Lake that is missing from the
			// profile gives an empty array rather than null, so the loop below simply does
			// nothing.
			if (QuestConditionDescription.Lake == null) {
				lakes = userProfile.Lakes.Objects;
			} else {
				UPLake lake = userProfile.Lakes.GetObjectByIdentifier(QuestConditionDescription.Lake.XmlModel.id);
				if (lake != null) {
					lakes = new UPLake[] { lake };
				} else {
					lakes = new UPLake[] {};
				}
			}
			foreach (UPLake lake in lakes) {
				UPFishPopulation[] fishPopulations;
				// A null FishSpecies takes every population of the lake; otherwise only the
				// population with that id counts.
				if (QuestConditionDescription.FishSpecies == null) {
					fishPopulations = lake.FishPopulation.Objects;
				} else {
					UPFishPopulation fishPopulation = lake.FishPopulation.GetObjectByIdentifier(QuestConditionDescription.FishSpecies.XmlModel.id);
					if (fishPopulation != null) {
						fishPopulations = new UPFishPopulation[] { fishPopulation };
					} else {
						fishPopulations = new UPFishPopulation[] {};
					}
				}
				foreach (UPFishPopulation fishPopulation in fishPopulations) {
					if (max < fishPopulation.Amount) {
						max = fishPopulation.Amount;
					}
				}
			}
			if (max >= QuestConditionDescription.Amount) {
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
