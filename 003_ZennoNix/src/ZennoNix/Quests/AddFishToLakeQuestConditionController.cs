/*
 * Quest condition that completes when a fish is added to a lake. It listens to FishAddedToLake
 * from construction until Reset, which the finalizer also calls. It calls ConditionReady on the
 * first matching addition, and ignores events after that.
 */
using System;
using ZennoNix.Catalog;
using Quest = ZennoNix.Catalog.Quest;
using ZennoNix.UserProfile.JSONModel;

using IxleNor;

namespace ZennoNix.Quests
{
	public class AddFishToLakeQuestConditionController : BaseQuestConditionController
	{
		private AddFishToLakeQC QuestConditionDescription;
		
		public AddFishToLakeQuestConditionController(AddFishToLakeQC questConditionDescription, Action<IQuestConditionController> conditionReady, Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state) : base(questConditionDescription, conditionReady, conditionUpdated, state)
		{
			QuestConditionDescription = questConditionDescription;
			Init();
		}
		
		public override void Reset()
		{
			GameEventsManager.SharedInstance.FishAddedToLake -= FishAddedToLake;
		}
		
		~AddFishToLakeQuestConditionController()
		{
			Reset();
		}
		
		public void Init()
		{			
			GameEventsManager.SharedInstance.FishAddedToLake += FishAddedToLake;
		}
		
		private void FishAddedToLake(Lake lake, FishSpecies fishSpecies)
		{
			if (IsConditionTrue())
			{
				return;
			}
			
			// A null Lake or FishSpecies in the description matches any lake or species; both
			// filters must pass for an addition to count.
			if (QuestConditionDescription.Lake == null || QuestConditionDescription.Lake.XmlModel.id.Equals(lake.XmlModel.id))
			{
				if (QuestConditionDescription.FishSpecies == null || QuestConditionDescription.FishSpecies.XmlModel.id.Equals(fishSpecies.XmlModel.id))
				{
					StateNumber++;
				}
			}
			
			if (IsConditionTrue())
			{
				ConditionReady();
			}
		}
		
		public override bool IsConditionTrue()
		{
			// A single matching addition is enough.
			return StateNumber > 0;
		}		
		
		public override string ToString()
		{
			return QuestConditionDescription + "/" + StateNumber + "/" + IsConditionTrue();
		}
	}
}
