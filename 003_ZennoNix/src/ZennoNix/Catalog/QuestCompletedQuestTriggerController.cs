/*
 * Becomes ready once every quest that the description lists appears among the profile's completed
 * quests, checked at construction and on each profile update.
 */
using System;
using ZennoNix.Quests;
using ZennoNix.UserProfile;

namespace ZennoNix.Catalog
{
	public class QuestCompletedQuestTriggerController : BaseQuestTriggerController<CompletedQuestQT>
	{
		public QuestCompletedQuestTriggerController (Action<IQuestTriggerController> triggerReady, CompletedQuestQT questTriggerDescription, UPProfile userProfile) : base (triggerReady, questTriggerDescription)
		{
            // Evaluates the current profile immediately, so quests finished before this controller
            // existed still count.
            UserProfileWasUpdated(userProfile);
		}

		public override void Reset ()
		{
			GameEventsManager.SharedInstance.UserProfileWasUpdated -= UserProfileWasUpdated;
		}

		~QuestCompletedQuestTriggerController ()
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

            // Starts true, and the first quest not yet completed clears it, so an empty list is
            // met at once.
            m_state = true;

            foreach (var quest in QuestTriggerDescription.Quests)
            {
                if (!userProfile.QuestsCompleted.IsObjectExists(quest.XmlModel.id))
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
