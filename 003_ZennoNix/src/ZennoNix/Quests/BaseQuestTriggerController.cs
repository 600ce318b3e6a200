using System;

namespace ZennoNix.Quests
{
	/// <summary>
	/// Holds the trigger's description and state; Init runs from the constructor, so subclasses
	/// subscribe there, set m_state and call TriggerReady when their event comes.
	/// </summary>
	public abstract class BaseQuestTriggerController<T> : IQuestTriggerController
	{
		private readonly Action<IQuestTriggerController> m_triggerReady;

		protected bool m_state;

		protected T QuestTriggerDescription { get; private set; }

		protected BaseQuestTriggerController(Action<IQuestTriggerController> triggerReady, T questTriggerDescription)
		{
			m_triggerReady = triggerReady;
			QuestTriggerDescription = questTriggerDescription;
			Init();
		}

		public bool IsConditionTrue()
		{
			return m_state;
		}

		protected void TriggerReady()
		{
			if (m_triggerReady != null)
			{
				m_triggerReady(this);
			}
		}

		public abstract void Reset();

		protected abstract void Init();
	}
}
