/*
 * Quest condition that counts how often help is asked until the count reaches Number. Each
 * HelpWasAsked event adds one through StateNumber. The event that reaches Number triggers
 * ConditionReady, and events after that are ignored.
 */
using System;
using ZennoNix.Catalog;
using Quest = ZennoNix.Catalog.Quest;
using ZennoNix.UserProfile.JSONModel;

using IxleNor;

namespace ZennoNix.Quests
{
	public class AskForHelpQuestConditionController : BaseCountableQuestConditionController
	{
		private AskForHelpQC QuestConditionDescription;
		
		public AskForHelpQuestConditionController(AskForHelpQC questConditionDescription, Action<IQuestConditionController> conditionReady, Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state) : base(questConditionDescription, conditionReady, conditionUpdated, state)
		{
			QuestConditionDescription = questConditionDescription;
			Init();
		}
		
		public override void Reset()
		{
			GameEventsManager.SharedInstance.HelpWasAsked -= HelpWasAsked;
		}
		
		~AskForHelpQuestConditionController()
		{
			Reset();
		}
		
		public void Init()
		{			
			GameEventsManager.SharedInstance.HelpWasAsked += HelpWasAsked;
		}
		
		private void HelpWasAsked()
		{
			// Counting stops once the condition is complete, so increments never push StateNumber
			// past Number.
			if (IsConditionTrue())
			{
				return;
			}
			
			StateNumber++;
			
			if (IsConditionTrue())
			{
				ConditionReady();
			}
		}
		
		public override bool IsConditionTrue()
		{
			return StateNumber >= QuestConditionDescription.Number;
		}		
		
		public override string ToString()
		{
			return QuestConditionDescription + "/" + StateNumber + "/" + IsConditionTrue();
		}
	}
}
