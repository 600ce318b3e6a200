/*
 * Becomes ready once the profile holds every client type that the quest description lists, checked
 * at construction and on each profile update.
 */
using System;
using ZennoNix.Quests;
using ZennoNix.UserProfile;

namespace ZennoNix.Catalog
{
	public class ClientTypeAppearQuestTriggerController : BaseQuestTriggerController<ClientTypeAppearQT>
	{
		public ClientTypeAppearQuestTriggerController (Action<IQuestTriggerController> triggerReady, ClientTypeAppearQT questTriggerDescription, UPProfile userProfile) : base (triggerReady, questTriggerDescription)
		{
            // Evaluates the current profile at once, so a condition that is already met fires
            // during construction.
            UserProfileWasUpdated(userProfile);
		}

		public override void Reset ()
		{
			GameEventsManager.SharedInstance.UserProfileWasUpdated -= UserProfileWasUpdated;
		}

		~ClientTypeAppearQuestTriggerController ()
		{
			Reset ();
		}

		protected override void Init ()
		{
			GameEventsManager.SharedInstance.UserProfileWasUpdated += UserProfileWasUpdated;
		}

		void UserProfileWasUpdated (UPProfile userProfile)
		{
			// Once the condition holds, later updates are ignored.
			if (IsConditionTrue ()) {
				return;
			}

            // Starts true, and any missing client type turns it false, so an empty list counts as
            // satisfied.
            m_state = true;

            foreach (ClientType client in QuestTriggerDescription.ClientTypes)
            {
                if (!userProfile.Clients.IsObjectExists(client.XmlModel.id))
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
