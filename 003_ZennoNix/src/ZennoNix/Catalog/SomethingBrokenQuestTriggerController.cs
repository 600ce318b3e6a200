/*
 * Becomes ready once any item in the profile reports itself broken, checked at construction and on
 * each profile update.
 */
using System;
using ZennoNix.Quests;
using ZennoNix.UserProfile;

namespace ZennoNix.Catalog
{
    public class SomethingBrokenQuestTriggerController : BaseQuestTriggerController<SomethingBrokenQT>
    {
        public SomethingBrokenQuestTriggerController(Action<IQuestTriggerController> triggerReady, SomethingBrokenQT questTriggerDescription, UPProfile userProfile) : base(triggerReady, questTriggerDescription)
        {
            // Runs the check against the current profile right away, so an item broken beforehand
            // fires the trigger during construction.
            UserProfileWasUpdated(userProfile);
        }

        public override void Reset ()
        {
            GameEventsManager.SharedInstance.UserProfileWasUpdated -= UserProfileWasUpdated;
        }

        ~SomethingBrokenQuestTriggerController ()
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

            // Only items that implement IUPBrokenableItem are tested, and the type check skips all
            // others before the cast.
            if (Array.Exists(userProfile.Items.Objects, item => (item is IUPBrokenableItem) && ((IUPBrokenableItem)item).Broken))
            {
                m_state = true;
            }

            if (IsConditionTrue()) {
                TriggerReady ();
            }
        }
    }
}
