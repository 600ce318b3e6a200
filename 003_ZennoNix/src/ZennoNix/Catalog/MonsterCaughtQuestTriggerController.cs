/*
 * Becomes ready on the first caught fish whose species is flagged as a monster in its catalog
 * model, listening to the fish-caught event.
 */
using System;
using ZennoNix.Quests;

namespace ZennoNix.Catalog
{
	public class MonsterCaughtQuestTriggerController : BaseQuestTriggerController<MonsterCaughtQT>
	{
		public MonsterCaughtQuestTriggerController (Action<IQuestTriggerController> triggerReady, MonsterCaughtQT questTriggerDescription) : base (triggerReady, questTriggerDescription)
		{
		}

		public override void Reset ()
		{
			GameEventsManager.SharedInstance.FishWasCaught -= FishWasCaught;
		}

		~MonsterCaughtQuestTriggerController ()
		{
			Reset ();
		}

		protected override void Init ()
		{
			GameEventsManager.SharedInstance.FishWasCaught += FishWasCaught;
		}

		void FishWasCaught (FishSpecies fishSpecies, bool isFishTrophy, bool withRoe, float fishWeight, FishingLocation location, Lure lure, Baits baits, FishFood[] fishFoods, ReelAndLine reelAndLine, Rod rod)
		{
			if (IsConditionTrue ()) {
				return;
			}

			// Other details of the catch, such as weight or tackle, play no part, and catches that
			// are not monsters leave the state unchanged.
			if (fishSpecies.XmlModel.IsMonster) {
				m_state = true;
			}

			if (IsConditionTrue ()) {
				TriggerReady ();
			}
		}
	}
}
