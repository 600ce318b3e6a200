/*
 * Maps a quest trigger description to the controller that watches for it.
 * CreateQuestTriggerController compares the exact runtime type of the description against each
 * known trigger type in turn, builds the matching controller and hands it the ready callback.
 * Controllers tied to stored progress also get the user profile and check it in their
 * constructors. Controllers tied to one-off UI or catch events don't get the profile and react
 * only after they subscribe.
 */
using System;
using IxleNor;
using ZennoNix.Catalog;
using ZennoNix.UserProfile;

namespace ZennoNix.Quests
{
	public class QuestTriggerControllerFactory
	{
		/// <summary>
		/// Holds no state, and the factory method is static.
		/// </summary>
		public QuestTriggerControllerFactory ()
		{
		}

		/// <summary>
		/// A null triggerDescription throws on GetType, and an unmatched type asserts and leaves
		/// the result null.
		/// </summary>
		public static IQuestTriggerController CreateQuestTriggerController (Action<IQuestTriggerController> triggerReady, object triggerDescription, UPProfile userProfile)
		{
			IQuestTriggerController questTriggerController = null;
            // GetType equality means a subclass of a listed type falls through to the assertion
            // instead of matching its base type.
            if (triggerDescription.GetType() == typeof(CompletedQuestQT))
            {
                // Seven of the fourteen handled types, starting with this one, get the profile and
                // check it in their constructors, so TriggerReady may already run before this
                // method returns.
                questTriggerController = new QuestCompletedQuestTriggerController(triggerReady, (CompletedQuestQT)triggerDescription, userProfile);
            }
            else if (triggerDescription.GetType() == typeof(LevelQT))
            {
                questTriggerController = new LevelQuestTriggerController(triggerReady, (LevelQT)triggerDescription, userProfile);
            }
            else if (triggerDescription.GetType() == typeof(InventoryQT))
            {
                questTriggerController = new InventoryQuestTriggerController(triggerReady, (InventoryQT)triggerDescription, userProfile);
            }
            else if (triggerDescription.GetType() == typeof(NeighboursCountQT))
            {
                questTriggerController = new NeighboursCountQuestTriggerController(triggerReady, (NeighboursCountQT)triggerDescription, userProfile);
            }
            else if (triggerDescription.GetType() == typeof(ClientTypeAppearQT))
            {
                questTriggerController = new ClientTypeAppearQuestTriggerController(triggerReady, (ClientTypeAppearQT)triggerDescription, userProfile);
            }
            else if (triggerDescription.GetType() == typeof(SomethingBrokenQT))
            {
                questTriggerController = new SomethingBrokenQuestTriggerController(triggerReady, (SomethingBrokenQT)triggerDescription, userProfile); 
            }
            else if (triggerDescription.GetType() == typeof(CountryMapOpenedQT))
            {
                // Event-based controllers get no profile and stay unmet until their events arrive.
                questTriggerController = new CountryMapOpenedQuestTriggerController(triggerReady, (CountryMapOpenedQT)triggerDescription);
            }
            else if (triggerDescription.GetType() == typeof(SiteViewOpenedQT))
            {
                questTriggerController = new SiteViewOpenedQuestTriggerController(triggerReady, (SiteViewOpenedQT)triggerDescription);
            }
            else if (triggerDescription.GetType() == typeof(WorldMapOpenedQT))
            {
                questTriggerController = new WorldMapOpenedQuestTriggerController(triggerReady, (WorldMapOpenedQT)triggerDescription);
            }
            else if (triggerDescription.GetType() == typeof(LootCaughtQT))
            {
                questTriggerController = new LootCaughtQuestTriggerController (triggerReady, (LootCaughtQT)triggerDescription);
            }
            else if (triggerDescription.GetType() == typeof(MonsterCaughtQT))
            {
                questTriggerController = new MonsterCaughtQuestTriggerController (triggerReady, (MonsterCaughtQT)triggerDescription);
            }
            else if (triggerDescription.GetType() == typeof(TrophyCaughtQT))
            {
                questTriggerController = new TrophyCaughtQuestTriggerController (triggerReady, (TrophyCaughtQT)triggerDescription);
            }
            else if (triggerDescription.GetType() == typeof(NeighborVisitedQT))
            {
                questTriggerController = new NeighborVisitedQuestTriggerController (triggerReady, (NeighborVisitedQT)triggerDescription);
            }
            else if (triggerDescription.GetType() == typeof(FirstSponsorAppearsQT))
            {
                // FirstSponsorAppearsQT, though it is checked last, is also profile-based and
                // evaluated in its constructor.
                questTriggerController = new FirstSponsorAppearsQuestTriggerController(triggerReady, (FirstSponsorAppearsQT)triggerDescription, userProfile);
            }
			else
			{
				// This branch is reached for any description type not listed above, and
				// questTriggerController stays null.
				Debug.Assert(false, "Unexpected Quest Trigger Type " + triggerDescription.GetType());
			}
			return questTriggerController;
		}
	}
}
