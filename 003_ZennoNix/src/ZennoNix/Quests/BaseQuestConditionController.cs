/*
 * Holds the state, description and callbacks shared by every quest condition controller. Progress
 * lives in the Number field of the UPQuestConditionState passed in, and derived classes change it
 * through StateNumber. The conditionUpdated callback reports progress while the condition is still
 * false. The conditionReady callback reports completion.
 */
using System;
using IxleNor;
using ZennoNix.UserProfile.JSONModel;
using ZennoNix.Catalog;

namespace ZennoNix.Quests {
	public abstract class BaseQuestConditionController : IQuestConditionController {
		/// <summary>
		/// The state object is shared with the caller, so StateNumber writes change the caller's
		/// copy.
		/// </summary>
		private UPQuestConditionState m_state;
		private System.Action<IQuestConditionController> m_conditionReady;
		private System.Action<IQuestConditionController> m_conditionUpdated;
		/** QuestCondition description. */
		private IQuestCondition m_questConditionDescription;

		public abstract void Reset();
		public abstract bool IsConditionTrue();

		protected BaseQuestConditionController(IQuestCondition questConditionDescription, System.Action<IQuestConditionController> conditionReady, System.Action<IQuestConditionController> conditionUpdated, UPQuestConditionState state) {
			m_state = state;
			m_conditionReady = conditionReady;
			m_conditionUpdated = conditionUpdated;
			m_questConditionDescription = questConditionDescription;
		}

		/// <summary>
		/// Changes the state.
		/// </summary>
		/// <value>The state.</value>
		protected int StateNumber { 
			get {
				return m_state.Number;
			}
			set {
				// Writing the same value is a no-op, so no callback fires.
				if (m_state.Number != value) {
					m_state.Number = value;
					// When a write meets the condition, conditionUpdated is skipped. Derived
					// classes report that case themselves through ConditionReady.
					if (!IsConditionTrue()) {
						m_conditionUpdated(this);
					}
				}
			}
		}

		/** 
		 * Mark condition as ready
		 */
		protected void ConditionReady() {
			// Callers must only mark the condition ready after it actually holds, and a null ready
			// callback is tolerated.
			Debug.Assert(IsConditionTrue(), "Quest condition can not be set as ready when conditon is false.");
			if (m_conditionReady != null) {
				m_conditionReady(this);
			}
		}

		/**
		 * Sets the condition to true without checking it, player bought it using money 
		 */
		public void SkipForMoney() {
			Debug.Assert(!(m_questConditionDescription is ICountableQuestCondition));
			// For a non-countable condition, a Number of 1 is enough for the condition to be met.
			// The field is written directly, bypassing StateNumber, so conditionUpdated does not
			// fire.
			m_state.Number = 1;
			ConditionReady();
		}
	}
}
