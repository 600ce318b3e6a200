/*
 * Marks the condition as met when the profile lists the required sponsor, or at once when no
 * sponsor is specified. The given profile is checked in the constructor, then again on each
 * profile update until the condition holds.
 */
using ZennoNix.Catalog;
using ZennoNix.UserProfile;
using ZennoNix.UserProfile.JSONModel;
using System;

namespace ZennoNix.Quests
{
	public class HasSponsorQuestConditionController : BaseQuestConditionController
	{
		private HasSponsorQC QuestConditionDescription;


		public HasSponsorQuestConditionController (HasSponsorQC questConditionDescription, Action<IQuestConditionController> conditionReady, 
			Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state, UPProfile userProfile) : base (questConditionDescription, conditionReady, conditionUpdated, state) {
			QuestConditionDescription = questConditionDescription;
			Init();
			UserProfileWasUpdated(userProfile);
		}

		public override void Reset () {
			GameEventsManager.SharedInstance.UserProfileWasUpdated -= UserProfileWasUpdated;
		}
		~HasSponsorQuestConditionController() {
			Reset();
		}

		public void Init() {
			GameEventsManager.SharedInstance.UserProfileWasUpdated += UserProfileWasUpdated;
		}

		private void UserProfileWasUpdated(UPProfile userProfile) {
			if (IsConditionTrue()) {
				return;
			}
			// With Object null, the first check, which is the constructor's own call, already
			// meets the condition. Otherwise the sponsor is looked up by id in Sponsors, and a
			// null result means the sponsor is missing and nothing changes.
			if (QuestConditionDescription.Object == null || userProfile.Sponsors.GetObjectByIdentifier(QuestConditionDescription.Object.XmlModel.id) != null) {
				StateNumber++;
			}
			if (IsConditionTrue()) {
				ConditionReady();
			}
		}

		public override bool IsConditionTrue () {
			return StateNumber > 0;
		}

		public override string ToString () {
			return QuestConditionDescription + "/" + StateNumber + "/" + IsConditionTrue ();
		}
	}
}
