/*
 * Fires on every site-view-opened event instead of tracking lasting state.
 */
using System;
using ZennoNix.Quests;

namespace ZennoNix.Catalog
{
	public class SiteViewOpenedQuestTriggerController : BaseQuestTriggerController<SiteViewOpenedQT>
	{
		public SiteViewOpenedQuestTriggerController (Action<IQuestTriggerController> triggerReady, SiteViewOpenedQT questTriggerDescription) : base (triggerReady, questTriggerDescription)
		{
		}

		public override void Reset ()
		{
			GameEventsManager.SharedInstance.SiteViewOpened -= SiteViewOpened;
		}

		~SiteViewOpenedQuestTriggerController ()
		{
			Reset ();
		}

		protected override void Init ()
		{
			GameEventsManager.SharedInstance.SiteViewOpened += SiteViewOpened;
		}

		void SiteViewOpened ()
		{
			// m_state is true only while TriggerReady runs and is reset afterward, ready for the
			// next opening.
			m_state = true;
			TriggerReady ();
			m_state = false;
		}
	}
}
