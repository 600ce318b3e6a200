/*
 * Decides when every trigger of a catalog quest holds for a user profile, and reports that once
 * through the constructor's callback. Init asks QuestTriggerControllerFactory for one controller
 * per entry in Quest.Triggers, wires each one to TriggerBecameReady, then checks readiness
 * straight away. After that, each trigger that reports ready causes all triggers to be checked
 * again. Reset passes through to every trigger controller.
 */
using System;
using System.Collections.Generic;

using IxleNor;
using log4net;


using Quest = ZennoNix.Catalog.Quest;


namespace ZennoNix.Quests
{
	public class PotentialQuestController
	{
		private bool m_initialized;
		private Action<PotentialQuestController> m_potentialQuestReady;
		private static ILog LOG = LogManager.GetLogger(typeof(PotentialQuestController));
		
		public PotentialQuestController(Action<PotentialQuestController> potentialQuestReady, Quest quest)
		{
			m_potentialQuestReady = potentialQuestReady;
			Quest = quest;
			QuestTriggers = new List<IQuestTriggerController>();
			m_initialized = false;
		}
		
		public void Init(ZennoNix.UserProfile.UPProfile userProfile)
		{
			// Set before the triggers are created, so the assertion in TriggerBecameReady holds if
			// a trigger reports ready while it is being created.
			m_initialized = true;
			
			foreach(var questTrigger in Quest.Triggers)
			{
				QuestTriggers.Add(QuestTriggerControllerFactory.CreateQuestTriggerController(TriggerBecameReady, questTrigger, userProfile));
			}
			
			if(IsQuestReady)
			{
				if(m_potentialQuestReady != null)
				{
					m_potentialQuestReady(this);
					// Clearing the callback makes the ready notification fire at most once,
					// whether Init or TriggerBecameReady reaches it first.
					m_potentialQuestReady = null;
				}
			}
		}
		
		public void Reset()
		{
			foreach(var t in QuestTriggers)
			{
				t.Reset();
			}
		}
		
		private void TriggerBecameReady(IQuestTriggerController trigger)
		{
			Debug.Assert(m_initialized);
			LOG.Debug("TriggerBecameReady (" + Quest.XmlModel.id + "): " + trigger.GetType());
			
			// While Init is still adding controllers, the list is shorter than Quest.Triggers and
			// early reports are ignored; the IsQuestReady check at the end of Init covers them.
			if(QuestTriggers.Count != Quest.Triggers.Length)
				return;
			
			foreach(var questTrigger in QuestTriggers)
			{
				if(!questTrigger.IsConditionTrue())
					return;
			}

			if(m_potentialQuestReady != null)
			{
				m_potentialQuestReady(this);
				m_potentialQuestReady = null;
			}
		}
		
		public Quest Quest
		{
			get;
			private set;
		}
		
		public List<IQuestTriggerController> QuestTriggers
		{
			get;
			private set;
		}
		
		public bool IsQuestReady
		{
			get
			{
				Debug.Assert(QuestTriggers.Count == Quest.Triggers.Length);
				Debug.Assert(m_initialized);
				
				foreach(var questTrigger in QuestTriggers)
				{
					if(!questTrigger.IsConditionTrue())
						return false;
				}
				return true;
			}
		}
	}
}
