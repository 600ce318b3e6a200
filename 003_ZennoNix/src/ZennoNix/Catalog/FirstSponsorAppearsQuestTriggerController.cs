/*
 * Becomes ready once the profile holds at least one sponsor, checked at construction and on every
 * profile update.
 */
using System;
using ZennoNix.Quests;
using ZennoNix.UserProfile;

namespace ZennoNix.Catalog
{
    public class FirstSponsorAppearsQuestTriggerController : BaseQuestTriggerController<FirstSponsorAppearsQT>
    {
        public FirstSponsorAppearsQuestTriggerController(Action<IQuestTriggerController> triggerReady, FirstSponsorAppearsQT questTriggerDescription, UPProfile userProfile) : base(triggerReady, questTriggerDescription)
        {
            // Checks the profile right away, so a player who already has a sponsor triggers it
            // during construction.
            UserProfileWasUpdated(userProfile);
        }

        public override void Reset ()
        {
            GameEventsManager.SharedInstance.UserProfileWasUpdated -= UserProfileWasUpdated;
        }

        ~FirstSponsorAppearsQuestTriggerController ()
        {
            Reset ();
        }

        protected override void Init ()
        {
            GameEventsManager.SharedInstance.UserProfileWasUpdated += UserProfileWasUpdated;
        }

        void UserProfileWasUpdated (UPProfile userProfile)
        {
            // After the condition holds, further updates return here and TriggerReady isn't
            // repeated.
            if (IsConditionTrue ()) {
                return;
            }

            // This only sets m_state true and never false, so losing sponsors later doesn't undo
            // it.
            if (userProfile.Sponsors.Objects.Length > 0)
            {
                m_state = true;
            }


            if (IsConditionTrue())
            {
                TriggerReady();
            }
        }
    }
}
