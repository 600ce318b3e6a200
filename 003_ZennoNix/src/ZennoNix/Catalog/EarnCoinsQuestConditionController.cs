/*
 * Adds up coins gained since the controller was built toward an EarnCoins target. It remembers the
 * last seen coin balance. On each profile update it adds only the positive difference to
 * StateNumber and caps the total at Number. Reset unsubscribes from profile updates, and the
 * finalizer calls Reset.
 */
using System;
using IxleNor;
using ZennoNix.UserProfile;
using ZennoNix.UserProfile.JSONModel;

namespace ZennoNix.Catalog {
	public class EarnCoinsQuestConditionController : ZennoNix.Quests.BaseCountableQuestConditionController {
		private int m_lastCoinsCount;
		private EarnCoinsQC QuestConditionDescription;

		public EarnCoinsQuestConditionController(EarnCoinsQC questConditionDescription, System.Action<ZennoNix.Quests.IQuestConditionController> conditionReady, System.Action<ZennoNix.Quests.IQuestConditionController> conditionUpdated, UPQuestConditionState state, UPProfile userProfile) 
			: base(questConditionDescription, conditionReady, conditionUpdated, state) {

			this.QuestConditionDescription = questConditionDescription;
			Init();
			// The starting balance is recorded after subscribing, and only coins gained after this
			// point count.
			m_lastCoinsCount = userProfile.Coins;
		}

		public override void Reset() {
			GameEventsManager.SharedInstance.UserProfileWasUpdated -= UserProfileWasUpdated;
		}

		~EarnCoinsQuestConditionController() {
			Reset();
		}

		public void Init() {
			GameEventsManager.SharedInstance.UserProfileWasUpdated += UserProfileWasUpdated;
		}

		/** when gold will count update 
		 * @param userProfile User profile entity
		 */
		private void UserProfileWasUpdated(UPProfile userProfile) {
			if (IsConditionTrue())
				return;
			// Spending is never subtracted. From 100 to 150 coins adds 50. A later drop from 150
			// to 80 adds 0, and 80 becomes the new baseline.
			StateNumber += Math.Max(userProfile.Coins - m_lastCoinsCount, 0);
			m_lastCoinsCount = userProfile.Coins;
			// The cap keeps the stored progress from going past the target: with Number 200, a
			// total of 230 is stored as 200.
			if (StateNumber > QuestConditionDescription.Number) {
				StateNumber = QuestConditionDescription.Number;
			}
			if (IsConditionTrue())
				ConditionReady();
		}

		public override bool IsConditionTrue() {
			return StateNumber >= QuestConditionDescription.Number;
		}

		public override string ToString() {
			return "" + QuestConditionDescription + "/" + StateNumber + "/" + IsConditionTrue();
		}
	}
}
