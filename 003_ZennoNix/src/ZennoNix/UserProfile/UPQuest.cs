/*
 * Wraps an active quest: its raw record, its catalog description and one state wrapper per
 * condition, all over shared raw state objects. Loading wraps the stored states, and starting a
 * quest creates one empty state per condition.
 */
using System;
using ZennoNix.Catalog;
using ZennoNix.UserProfile.JSONModel;
using System.Collections.Generic;
using ZennoNix;

namespace ZennoNix.UserProfile
{
	public class UPQuest
	{

        public UPQuest(JMQuest questRaw)
        {
            QuestRaw = questRaw;
            QuestDescription = CatalogManager.Shared.QuestsCatalogManager.GetQuest(questRaw.id);
            States = new List<UPQuestConditionState>();

            // Raw states must pair one to one with the catalog conditions; the message gives the
            // id, the expected count and the stored count.
            IxleNor.Debug.Assert(QuestDescription.Conditions.Length == questRaw.states.Count, "Quest states have been corrupted: " + questRaw.id+"/"+QuestDescription.Conditions.Length+ "/"+questRaw.states.Count);

            foreach (var state in questRaw.states)
            {
                States.Add(new UPQuestConditionState (state));
            }
        }

        public UPQuest(Quest quest)
        {
            QuestRaw = new JMQuest(quest.XmlModel.id);
            QuestDescription = quest;
            States = new List<UPQuestConditionState>();

            for (int i = 0; i < QuestDescription.Conditions.Length; i++)
            {
                var questConditionsStateRaw = new JMQuestConditionState();
                // Each new raw state goes into both lists, so index i in States wraps index i of
                // the raw list; a quest with three conditions gets three of each.
                QuestRaw.states.Add(questConditionsStateRaw);
                States.Add(new UPQuestConditionState(questConditionsStateRaw));
            }
        }

        public JMQuest QuestRaw { get; private set; }
        public Quest QuestDescription { get; private set; }
        public List<UPQuestConditionState> States { get; private set; }
        public Reward Reward { get { return QuestDescription.Reward; } }

    }
}
