/*
 * Fires on every world-map-opened event rather than on stored state.
 */
using System;
using ZennoNix.Quests;

namespace ZennoNix.Catalog
{
	public class WorldMapOpenedQuestTriggerController : BaseQuestTriggerController<WorldMapOpenedQT>
	{
		public WorldMapOpenedQuestTriggerController (Action<IQuestTriggerController> triggerReady, WorldMapOpenedQT questTriggerDescription) : base (triggerReady, questTriggerDescription)
		{
		}

		public override void Reset ()
		{
			GameEventsManager.SharedInstance.WorldMapOpened -= WorldMapOpened;
		}

		~WorldMapOpenedQuestTriggerController ()
		{
			Reset ();
		}

		protected override void Init ()
		{
			GameEventsManager.SharedInstance.WorldMapOpened += WorldMapOpened;
		}

		void WorldMapOpened ()
		{
			// The state is true only during TriggerReady and is cleared right after, so each later
			// opening can fire again.
			m_state = true;
			TriggerReady ();
			m_state = false;
		}
	}
}
