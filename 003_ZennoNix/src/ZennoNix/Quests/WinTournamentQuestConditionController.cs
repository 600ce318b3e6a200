/*
 * Counts tournament wins toward one quest condition. It subscribes to TournamentWasWon on the
 * shared GameEventsManager when constructed and adds one to StateNumber for each matching win. It
 * signals ConditionReady once the count reaches the required Number. Reset unsubscribes, so no
 * further wins are counted.
 */
using System;

using ZennoNix.Catalog;
using IxleNor;
using log4net;
using ZennoNix.UserProfile.JSONModel;

namespace ZennoNix.Quests
{
	public class WinTournamentQuestConditionController : BaseCountableQuestConditionController
	{
		private WinTournamentQC QuestConditionDescription;
		
		public WinTournamentQuestConditionController(WinTournamentQC questConditionDescription, Action<IQuestConditionController> conditionReady, Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state)
			: base(questConditionDescription, conditionReady, conditionUpdated, state)
		{
			QuestConditionDescription = questConditionDescription;
			Init();
		}
		
		public override void Reset()
		{
			GameEventsManager.SharedInstance.TournamentWasWon -= TournamentWasWon;
		}
		
		~WinTournamentQuestConditionController()
		{
			Reset();
		}
		
		public void Init()
		{
			GameEventsManager.SharedInstance.TournamentWasWon += TournamentWasWon;
		}
		
		private void TournamentWasWon(Tournament tournament)
		{
			// Once the target is reached, later wins are not counted and ConditionReady is not
			// signalled again.
			if(IsConditionTrue())
			{
				return;
			}
			
			// A null Object accepts any tournament, and the advanced flag must match as well.
			// Example: with Number 3, Object null and IsAdvanced false, three non-advanced wins
			// raise StateNumber from 0 to 3; the third win signals ready, and advanced wins are
			// ignored.
			if((QuestConditionDescription.Object == null) || QuestConditionDescription.Object.XmlModel.id.Equals(tournament.XmlModel.id))
			{
				if(QuestConditionDescription.IsAdvanced == tournament.IsAdvanced)
				{
					StateNumber++;
				}
			}
			
			if(IsConditionTrue())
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
