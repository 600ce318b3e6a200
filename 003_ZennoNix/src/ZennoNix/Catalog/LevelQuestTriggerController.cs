/*
 * Becomes ready once the profile level reaches the level in the description, checked at
 * construction and on every profile update.
 */
using System;
using ZennoNix.Quests;
using ZennoNix.UserProfile;

namespace ZennoNix.Catalog
{
	public class LevelQuestTriggerController : BaseQuestTriggerController<LevelQT>
	{
		public LevelQuestTriggerController (Action<IQuestTriggerController> triggerReady, LevelQT questTriggerDescription, UPProfile userProfile) : base (triggerReady, questTriggerDescription)
		{
            UserProfileWasUpdated(userProfile);
		}

		public override void Reset ()
		{
			GameEventsManager.SharedInstance.UserProfileWasUpdated -= UserProfileWasUpdated;
		}

		~LevelQuestTriggerController ()
		{
			Reset ();
		}

		protected override void Init ()
		{
			GameEventsManager.SharedInstance.UserProfileWasUpdated += UserProfileWasUpdated;
		}

		void UserProfileWasUpdated (UPProfile userProfile)
		{
			// Skips the work once the condition is met, so TriggerReady runs only the first time.
			if (IsConditionTrue ()) {
				return;
			}

			// Reaching the level exactly is enough: level 5 against a required 5 passes.
			if (userProfile.Level >= QuestTriggerDescription.Level) {
				m_state = true;
			}

			if (IsConditionTrue ()) {
                TriggerReady ();
			}
		}
	}
}
