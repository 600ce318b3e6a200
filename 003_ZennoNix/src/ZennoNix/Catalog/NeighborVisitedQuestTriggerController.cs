/*
 * Becomes ready the first time a friend-visit event arrives after Init subscribes.
 */
using System;
using ZennoNix.Quests;
using ZennoNix.UserProfile;

namespace ZennoNix.Catalog
{
	public class NeighborVisitedQuestTriggerController : BaseQuestTriggerController<NeighborVisitedQT>
	{
		public NeighborVisitedQuestTriggerController (Action<IQuestTriggerController> triggerReady, NeighborVisitedQT questTriggerDescription) : base (triggerReady, questTriggerDescription)
		{
		}

		public override void Reset ()
		{
			GameEventsManager.SharedInstance.VisitFriend -= VisitFriend;
		}

		~NeighborVisitedQuestTriggerController ()
		{
			Reset ();
		}

		protected override void Init ()
		{
			GameEventsManager.SharedInstance.VisitFriend += VisitFriend;
		}

		void VisitFriend (UPFriend friend)
		{
			// Once the condition is met, later visits return without calling TriggerReady again.
			if (IsConditionTrue ()) {
				return;
			}

			// Any visit counts, and which friend was visited is ignored.
			m_state = true;

			if (IsConditionTrue ()) {
				TriggerReady ();
			}

		}
	}
}
