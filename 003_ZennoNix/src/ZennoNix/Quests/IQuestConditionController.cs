namespace ZennoNix.Quests
{
	/// <summary>
	/// Follows one quest condition in the running game.
	/// </summary>
	public interface IQuestConditionController
	{
		void Reset();

		bool IsConditionTrue();

		void SkipForMoney();
	}

	public interface ICountableQuestConditionController : IQuestConditionController
	{
		int GetCount();
	}

	/// <summary>
	/// Follows one quest trigger: it becomes true once, when what the trigger waits for happens.
	/// </summary>
	public interface IQuestTriggerController
	{
		bool IsConditionTrue();

		void Reset();
	}
}
