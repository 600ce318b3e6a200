/*
 * Tracks a quest condition that the player holds at least Number fish across large stocks,
 * optionally of one species only. It subscribes to profile updates when constructed and evaluates
 * the given profile immediately, so a condition already met fires ConditionReady from the
 * constructor. Reset removes the subscription and is also run by the finalizer.
 */
using System;
using System.Linq;
using ZennoNix.Catalog;
using Quest = ZennoNix.Catalog.Quest;
using ZennoNix.UserProfile.JSONModel;
using ZennoNix.UserProfile;
using IxleNor;


namespace ZennoNix.Quests
{
	public class AcquireLargeStockOfFishQuestConditionController : BaseCountableQuestConditionController
	{
		private AcquireLargeStockOfFishQC QuestConditionDescription;
		
		public AcquireLargeStockOfFishQuestConditionController(AcquireLargeStockOfFishQC questConditionDescription, Action<IQuestConditionController> conditionReady, Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state, UPProfile userProfile) : base(questConditionDescription, conditionReady, conditionUpdated, state)
		{
			QuestConditionDescription = questConditionDescription;
			Init();
			UserProfileWasUpdated(userProfile);
		}
		
		public override void Reset()
		{
			GameEventsManager.SharedInstance.UserProfileWasUpdated -= UserProfileWasUpdated;
		}
		
		~AcquireLargeStockOfFishQuestConditionController()
		{
			Reset();
		}
		
		public void Init()
		{
			GameEventsManager.SharedInstance.UserProfileWasUpdated += UserProfileWasUpdated;
		}
		
		private void UserProfileWasUpdated(UPProfile userProfile)
		{
			// Once the condition is satisfied the count is frozen, so a later drop in stock does
			// not undo it.
			if (IsConditionTrue())
			{
				return;
			}

			UPLargeStockOfFishes[] largeStockOfFishes;
			// A non-null Object restricts counting to stocks whose species id matches it; a null
			// Object counts every stock.
			if (QuestConditionDescription.Object != null)
			{
				largeStockOfFishes = userProfile.LargeStockOfFishes.Objects.Where(stock => stock.Species.XmlModel.id == QuestConditionDescription.Object.XmlModel.id).ToArray();
			}
			else
			{
				largeStockOfFishes = userProfile.LargeStockOfFishes.Objects;			
			}

			// Example: with Number 10 and stocks of 4 and 8, the sum is 12, which the cap below
			// turns into 10, making the condition true.
			StateNumber = largeStockOfFishes.Aggregate(0, (sum, largeStockOfFish) => sum + largeStockOfFish.Count);
			
			// Capping keeps the stored progress from exceeding the target.
			if (StateNumber > QuestConditionDescription.Number)
			{
				StateNumber = QuestConditionDescription.Number;
			}
			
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
