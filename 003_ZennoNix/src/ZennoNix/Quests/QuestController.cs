/*
 * Tracks a user's progress on one started quest. It pairs each saved condition state with the
 * catalog condition at the same index, and reports progress and completion through two constructor
 * callbacks. Init builds one condition controller per state through
 * QuestConditionControllerFactory and wires ConditionUpdated and ConditionBecameReady back into
 * this object. If every condition already holds, Init completes the quest at once, unless it is a
 * control point or a popup.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using ZennoNix.Catalog;
using IxleNor;
using log4net;

using UPQuest = ZennoNix.UserProfile.UPQuest;

namespace ZennoNix.Quests
{
	public class QuestController
	{
		private bool m_initialized;
		private Action<QuestController> m_questCompleted;
		private Action<QuestController> m_questUpdated;
		private static ILog LOG = LogManager.GetLogger(typeof(QuestController));
		
		public QuestController(Action<QuestController> questCompleted, Action<QuestController> questUpdated, UPQuest quest)
		{
			Quest = quest;
			QuestConditions = new List<IQuestConditionController>();
			m_questCompleted = questCompleted;
			m_questUpdated = questUpdated;
			m_initialized = false;
		}
		
		public void Init(ZennoNix.UserProfile.UPProfile userProfile)
		{
			m_initialized = true;
			
			// Quests must have identically size
			for(int i = 0; i < Quest.States.Count; i++)
			{
				var state = Quest.States[i];
				var condition = Quest.QuestDescription.Conditions[i];
				QuestConditions.Add(QuestConditionControllerFactory.CreateQuestConditionController(ConditionBecameReady, ConditionUpdated, condition, state, userProfile));
			}

			// Control-point and popup quests are not completed here at start-up, even when every
			// condition already holds; they complete only through ConditionBecameReady.
			if(!Quest.QuestDescription.XmlModel.IsControlPoint && !Quest.QuestDescription.XmlModel.IsPopup && IsQuestCompleted)
			{
				m_questCompleted(this);
				m_questCompleted = null;
			}
		}
		
		public void Reset()
		{
			foreach(var questCondition in QuestConditions)
			{
				questCondition.Reset();
			}
		}
		
		private void ConditionUpdated(IQuestConditionController condition)
		{
			Debug.Assert(m_initialized);
			// Skips updates raised while Init is still building the list, when there are fewer
			// controllers than states.
			if(QuestConditions.Count != Quest.States.Count)
			{
				return;
			}
			
			m_questUpdated(this);
		}
		
		private void ConditionBecameReady(IQuestConditionController condition)
		{
			Debug.Assert(m_initialized);
			LOG.Debug("ConditionBecameReady (" + Quest.QuestDescription.XmlModel.id + "): " + condition.GetType());
			
			if(QuestConditions.Count != Quest.States.Count)
				return;
			
			// Progress is reported before the completion check, so the update callback also sees
			// the change that finishes the quest.
			m_questUpdated(this);
			
			if(IsQuestCompleted)
			{
				m_questUpdated = null;
				Debug.Assert(m_questCompleted != null, "QuestCompleted callback of QuestController is trying to invoke at second time.");
				m_questCompleted(this);
				m_questCompleted = null;
			}
		}
		
		public UPQuest Quest
		{
			get;
			private set;
		}
		
		public List<IQuestConditionController> QuestConditions
		{
			get;
			private set;
		}
		
		public int ResolvedQuestConditionsCount
		{
			get
			{
				Debug.Assert(m_initialized);
				// Counts the conditions that currently hold: for three conditions where the first
				// and third are true, this returns 2.
				return QuestConditions.FindAll(obj => obj.IsConditionTrue()).Count;
			}
		}
		
		public bool IsQuestCompleted
		{
			get
			{
				Debug.Assert(m_initialized);
				foreach(var questCondition in QuestConditions)
				{
					if(!questCondition.IsConditionTrue())
						return false;
				}
				return true;
			}
		}
	}
}
