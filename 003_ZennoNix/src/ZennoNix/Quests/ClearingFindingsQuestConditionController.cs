/*
 * Counts the findings turned up by clearing plants, listening to the same plant-cleared event that
 * ClearPlant conditions use. Each event adds the length of its findings array, whatever the plant.
 * The total is capped at Number, and ConditionReady fires once it is reached. Reset unsubscribes
 * the handler.
 */
using ZennoNix.Catalog;
using ZennoNix.UserProfile;
using ZennoNix.UserProfile.JSONModel;
using IxleNor;

namespace ZennoNix.Quests
{
	public class ClearingFindingsQuestConditionController : BaseCountableQuestConditionController
	{
		private ClearingFindingsQC QuestConditionDescription;

		public ClearingFindingsQuestConditionController(ClearingFindingsQC questConditionDescription, System.Action<IQuestConditionController> conditionReady, System.Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state)
			: base(questConditionDescription, conditionReady, conditionUpdated, state)
		{
			this.QuestConditionDescription = questConditionDescription;
			Init();
		}

		public override void Reset()
		{
			GameEventsManager.SharedInstance.PlantWasCleared -= PlantWasCleared;
		}

		~ClearingFindingsQuestConditionController()
		{
			Reset();
		}

		public void Init()
		{
			GameEventsManager.SharedInstance.PlantWasCleared += PlantWasCleared;
		}

		// when users Clear plant 
		private void PlantWasCleared(UPPlant plant, BaseInventoryItem[] findings)
		{
			if (IsConditionTrue())
				return;
			
			// The findings count adds up across events: clearing with 3 findings then 2 findings
			// gives 5.
			StateNumber += findings.Length;
			// With Number 4 and a count of 3, an event with 3 findings stores 4 rather than 6.
			if (StateNumber > QuestConditionDescription.Number) {
				StateNumber = QuestConditionDescription.Number;
			}
			if (IsConditionTrue())
				ConditionReady();
		}

		public override bool IsConditionTrue()
		{
			return StateNumber >= QuestConditionDescription.Number;
		}

		public override string ToString()
		{
			return "" + QuestConditionDescription + "/" + StateNumber + "/" + IsConditionTrue();
		}
	}
}
