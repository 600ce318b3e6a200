/*
 * Becomes ready on the first caught fish that the fish-caught event flags as a trophy.
 */
using System;
using ZennoNix.Quests;

namespace ZennoNix.Catalog
{
	public class TrophyCaughtQuestTriggerController : BaseQuestTriggerController<TrophyCaughtQT>
	{
		public TrophyCaughtQuestTriggerController (Action<IQuestTriggerController> triggerReady, TrophyCaughtQT questTriggerDescription) : base (triggerReady, questTriggerDescription)
		{
		}

		public override void Reset ()
		{
			GameEventsManager.SharedInstance.FishWasCaught -= FishWasCaught;
		}

		~TrophyCaughtQuestTriggerController ()
		{
			Reset ();
		}

		protected override void Init ()
		{
			GameEventsManager.SharedInstance.FishWasCaught += FishWasCaught;
		}

		void FishWasCaught (FishSpecies fishSpecies, bool isFishTrophy, bool withRoe, float fishWeight, FishingLocation location, Lure lure, Baits baits, FishFood[] fishFoods, ReelAndLine reelAndLine, Rod rod)
		{
			// Further catches return here once the condition is met.
			if (IsConditionTrue ()) {
				return;
			}

			// Only the isFishTrophy flag is read, and species, weight and tackle are ignored.
			if (isFishTrophy) {
				m_state = true;
			}
			
			if (IsConditionTrue ()) {
				TriggerReady ();
			}
		}
	}
}
