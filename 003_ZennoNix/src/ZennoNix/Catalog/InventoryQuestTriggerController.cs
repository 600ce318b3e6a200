/*
 * Becomes ready when the profile owns at least one item of every base type that the description
 * lists, checked at construction and on each profile update.
 */
using System;
using ZennoNix.Quests;
using ZennoNix.UserProfile;

namespace ZennoNix.Catalog
{
	public class InventoryQuestTriggerController : BaseQuestTriggerController<InventoryQT>
	{
		public InventoryQuestTriggerController (Action<IQuestTriggerController> triggerReady, InventoryQT questTriggerDescription, UPProfile userProfile) : base (triggerReady, questTriggerDescription)
		{
            UserProfileWasUpdated(userProfile);
		}

		public override void Reset ()
		{
			GameEventsManager.SharedInstance.UserProfileWasUpdated -= UserProfileWasUpdated;
		}

		~InventoryQuestTriggerController ()
		{
			Reset ();
		}

		protected override void Init ()
		{
			GameEventsManager.SharedInstance.UserProfileWasUpdated += UserProfileWasUpdated;
		}

		void UserProfileWasUpdated (UPProfile userProfile)
		{
			if (IsConditionTrue ()) {
				return;
			}

            // The condition is assumed met, and the first listed type with no owned match clears
            // it, so an empty list counts as met.
            m_state = true;
            foreach (var item in QuestTriggerDescription.InventoryItems)
            {
                // Copies the loop variable into a local that the lambda below captures.
                var baseInventoryItem = item;
                if (!Array.Exists(userProfile.Items.Objects, itemInProfile => itemInProfile.BaseItemType.ID.Equals(baseInventoryItem.ID)))
                {
                    m_state = false;
                    break;
                }
            }

            if (IsConditionTrue())
            {
                TriggerReady();
            }
		}
	}
}
