/*
 * Becomes ready on the first loot-caught event after Init subscribes, whatever the fishing
 * location.
 */
using System;
using ZennoNix.Quests;

namespace ZennoNix.Catalog
{
	public class LootCaughtQuestTriggerController : BaseQuestTriggerController<LootCaughtQT>
	{
		public LootCaughtQuestTriggerController (Action<IQuestTriggerController> triggerReady, LootCaughtQT questTriggerDescription) : base (triggerReady, questTriggerDescription)
		{
		}

		public override void Reset ()
		{
			GameEventsManager.SharedInstance.LootWasCaught -= LootWasCaught;
		}

		~LootCaughtQuestTriggerController ()
		{
			Reset ();
		}

		protected override void Init ()
		{
			GameEventsManager.SharedInstance.LootWasCaught += LootWasCaught;
		}

		void LootWasCaught (FishingLocation fishingLocation)
		{
			// Later catches return here once the condition holds.
			if (IsConditionTrue ()) {
				return;
			}

			// Any catch sets the state, and the location argument is not inspected.
			m_state = true;


			if (IsConditionTrue ()) {
				TriggerReady ();
			}
		}
	}
}
