/*
 * Becomes ready once the profile's friend count reaches the Count in the description, checked at
 * construction and on each profile update.
 */
using System;
using ZennoNix.Quests;
using ZennoNix.UserProfile;

namespace ZennoNix.Catalog
{
	public class NeighboursCountQuestTriggerController : BaseQuestTriggerController<NeighboursCountQT>
	{
		public NeighboursCountQuestTriggerController (Action<IQuestTriggerController> triggerReady, NeighboursCountQT questTriggerDescription, UPProfile userProfile) : base (triggerReady, questTriggerDescription)
		{
            UserProfileWasUpdated(userProfile);
		}

		public override void Reset ()
		{
			GameEventsManager.SharedInstance.UserProfileWasUpdated -= UserProfileWasUpdated;
		}

		~NeighboursCountQuestTriggerController ()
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

			// Equal counts pass: 3 friends against a Count of 3 sets the state, and a Count of 0
			// or less passes even with no friends.
			if (userProfile.Friends.Objects.Length >= QuestTriggerDescription.Count) {
				m_state = true;
			}

			if (IsConditionTrue ()) {
				TriggerReady ();
			}
		}
	}
}
