/*
 * Pairs a raw completed-quest record with its catalog quest, so the reward can be read from the
 * description.
 */
using ZennoNix.Catalog;
using ZennoNix.UserProfile.JSONModel;

namespace ZennoNix.UserProfile
{
	public class UPQuestCompleted
	{

       public UPQuestCompleted(JMQuestCompleted questRaw)
        {
            QuestRaw = questRaw;
            // Loading looks up the catalog quest by the stored id.
            QuestDescription = CatalogManager.Shared.QuestsCatalogManager.GetQuest(questRaw.id);
        }

        public UPQuestCompleted(Quest quest)
        {
            QuestRaw = new JMQuestCompleted(quest.XmlModel.id);
            QuestDescription = quest;
        }

        public JMQuestCompleted QuestRaw { get; private set; }
        public Quest QuestDescription { get; private set; }
        public Reward Reward { get { return QuestDescription.Reward; } }

    }
}
