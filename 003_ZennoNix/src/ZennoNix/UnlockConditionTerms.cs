namespace ZennoNix
{
	public enum UCTermType
	{
		UCTT_BUYFORMONEY,
		UCTT_ITEMS,
		UCTT_LEVEL,
		UCTT_NEIGHBOURSNUMBER,
		UCTT_QUEST,
		UCTT_SPONSORS
	}

	/// <summary>
	/// One term of an unlock condition, checked against the profile.
	/// </summary>
	public interface IUCTerm
	{
		UCTermType Type { get; }

		bool Result { get; }
	}

	public interface IUCCountableTerm : IUCTerm
	{
		int CurrentValue { get; }

		int RequiredValue { get; }
	}

	public interface IUCObjectBasedTerm : IUCCountableTerm
	{
		object[] CurrentObjects { get; }

		object[] RequiredObjects { get; }
	}
}
