/*
 * Common base for quest conditions that count toward a target. Progress lives in the
 * UPQuestConditionState passed in, and writes here change that state object directly. Subclasses
 * change progress through StateNumber and report completion with ConditionReady.
 */
using System;
using ZennoNix.Catalog;
using Quest = ZennoNix.Catalog.Quest;
using ZennoNix.UserProfile.JSONModel;

namespace ZennoNix.Quests
{
	public abstract class BaseCountableQuestConditionController : ICountableQuestConditionController
	{
		private UPQuestConditionState m_state;
		private Action<IQuestConditionController> m_conditionReady;
		private Action<IQuestConditionController> m_conditionUpdated;
		private ICountableQuestCondition m_questConditionDescription;
		
		public abstract void Reset();
		public abstract Boolean IsConditionTrue();
		
		protected BaseCountableQuestConditionController(ICountableQuestCondition questConditionDescription, Action<IQuestConditionController> conditionReady, Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state)
		{
			m_state = state;
			m_conditionReady = conditionReady;
			m_conditionUpdated = conditionUpdated;
			m_questConditionDescription = questConditionDescription;
		}
		
		protected Int32 StateNumber
		{
			get
			{
				return m_state.Number;
			}
			set
			{
				// Unchanged values are ignored. A change that leaves the condition false reports
				// progress through m_conditionUpdated, while the change that completes it is left
				// to the subclass's ConditionReady call.
				if (m_state.Number != value)
				{
					m_state.Number = value;
					if (!IsConditionTrue())
					{
						m_conditionUpdated(this);	
					}
				}
			}
		}
		
		protected void ConditionReady()
		{
			IxleNor.Debug.Assert(IsConditionTrue(),"Quest condition can not be set as ready when conditon is false.");
			
			// The ready action may be null, in which case completion is only asserted.
			if (m_conditionReady != null)
			{
				m_conditionReady(this);
			}
		}
		
		public Int32 GetCount()
		{
			return m_state.Number;
		}
		
		public void SkipForMoney()
		{
			// Writes the target count straight into the state and bypasses StateNumber, so no
			// progress update is sent before ConditionReady.
			m_state.Number = m_questConditionDescription.GetCount();
			ConditionReady();
		}
	}
}
