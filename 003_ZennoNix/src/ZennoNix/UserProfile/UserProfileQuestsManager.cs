/*
 * Keeps the profile's active and completed quest lists. New quests are added to the active list,
 * and completing a quest moves it to the completed list and grants its reward. Skipping a
 * condition deducts its Money price. Each change is followed by UpdateProfile on the shared
 * manager instance.
 */
using IxleNor;
using ZennoNix;
using ZennoNix.Catalog;
using ZennoNix.ShopAndInventory;
using iGUI;
using UnityEngine;
using Debug = IxleNor.Debug;

namespace ZennoNix.UserProfile
{
    public class UserProfileQuestsManager
    {
        private UserProfileManager m_manager;

        public UPProfile Profile { get; set; }

        public UserProfileQuestsManager(UserProfileManager manager)
        {
            m_manager = manager;
        }

        /// <summary>
        /// Zero or negative amounts are ignored; only Coins or Money can be deducted.
        /// </summary>
        static void DeductCost(UPProfile profile, int amount, Currency currency)
        {
            if (amount > 0)
            {
                Debug.Assert(currency == Currency.Coins || currency == Currency.Money, "Invalid currency", "{0}", currency);

                if (currency == Currency.Coins)
                {
                    profile.Coins -= amount;
                }
                else if (currency == Currency.Money)
                {
                    profile.Money -= amount;
                }
            }
        }

        public UPQuest[] GetCurrentQuests()
        {
            return Profile.Quests.Objects;
        }
		
		public UPQuestCompleted[] GetCompletedQuests()
		{
			return Profile.QuestsCompleted.Objects;
		}

        public UPQuest PutNewQuest(Quest quest)
        {
            UPQuest newQuest = new UPQuest(quest);
            Profile.Quests.AddObject(newQuest);
            UserProfileManager.GetInstance().UpdateProfile();
            return newQuest;
        }


        /// <summary>
        /// Removes the active quest by its description id, records it as completed and grants its
        /// reward, all between BeginUpdate and EndUpdate.
        /// </summary>
        public void CompleteQuest(UPQuest quest)
        {
            UserProfileManager.GetInstance().BeginUpdate();

			Profile.Quests.RemoveObjectByIdentifier(quest.QuestDescription.XmlModel.id);
            Profile.QuestsCompleted.AddObject(new UPQuestCompleted(quest.QuestDescription));
            m_manager.Inventory.ReceiveReward(quest.Reward);

            UserProfileManager.GetInstance().UpdateProfile();
            UserProfileManager.GetInstance().EndUpdate();
        }

        /// <summary>
        /// Deducts the condition's complete-for-money price in Money; this method does not check
        /// funds first.
        /// </summary>
        public void ReduceMoneyForSkippingQuestCondition(IQuestCondition questCondition)
        {
            DeductCost(Profile, questCondition.GetCompleteForMoney().Value, Currency.Money);
            UserProfileManager.GetInstance().UpdateProfile();
        }

    }
}
