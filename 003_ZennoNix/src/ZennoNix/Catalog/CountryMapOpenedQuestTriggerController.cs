/*
 * Fires on each country-map-opened event rather than on stored state.
 */
using System;
using ZennoNix.Quests;

namespace ZennoNix.Catalog
{
	public class CountryMapOpenedQuestTriggerController : BaseQuestTriggerController<CountryMapOpenedQT>
	{
		public CountryMapOpenedQuestTriggerController (Action<IQuestTriggerController> triggerReady, CountryMapOpenedQT questTriggerDescription) : base (triggerReady, questTriggerDescription)
		{
		}

		public override void Reset ()
		{
			GameEventsManager.SharedInstance.CountryMapOpened -= CountryMapOpened;
		}

		~CountryMapOpenedQuestTriggerController ()
		{
			Reset ();
		}

		protected override void Init ()
		{
			GameEventsManager.SharedInstance.CountryMapOpened += CountryMapOpened;
		}

		void CountryMapOpened ()
		{
			// The state is raised only while TriggerReady runs and is cleared afterward, so the
			// trigger can fire again on the next opening.
			m_state = true;
			TriggerReady ();
            m_state = false;
		}
	}
}
