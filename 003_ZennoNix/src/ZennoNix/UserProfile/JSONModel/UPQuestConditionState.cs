/*
 * Wraps a raw quest condition state and passes its number straight through to that raw object.
 */
namespace ZennoNix.UserProfile.JSONModel {
public class UPQuestConditionState
	{
       public JMQuestConditionState  StateRaw;

        public UPQuestConditionState(JMQuestConditionState stateRaw)
        {
            StateRaw = stateRaw;
        }

        /// <summary>
        /// Copies only the number into a fresh raw object, so the two wrappers no longer share
        /// state.
        /// </summary>
        public UPQuestConditionState(UPQuestConditionState state)
        {
            StateRaw = new JMQuestConditionState();
            StateRaw.number = state.Number;
        }

        public UPQuestConditionState()
        {
            StateRaw = new JMQuestConditionState();
        }

        public int Number { get { return StateRaw.number; } set { StateRaw.number = value; } }
    }
}
