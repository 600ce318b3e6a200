using System.Linq;
using Newtonsoft.Json.Linq;
using JsonCSharpClassGenerator;

using ZennoNix.UserProfile.JSONModel;

namespace ZennoNix.UserProfile
{
	/// <summary>
	/// Tournament event.
	/// </summary>
	public class UPTournamentEvent : UPEvent
	{
		public UPTournamentEvent(JMEvent eventRaw)
			: base(eventRaw)
		{
			// A missing or empty dictionary gives an empty ID array, so UserProfileIDs is never
			// null.
			if (eventRaw.@params.dictionary == null || eventRaw.@params.dictionary.Count == 0)
			{
				UserProfileIDs = new string[0];
			}
			else
			{
				// Only the first token of each dictionary entry is kept as a profile ID.
				UserProfileIDs =
					eventRaw.@params.dictionary
					.ConvertAll(input => input.First)
					.ToArray();
			}
		}

		/// <summary>
		/// User profiles that finished the game by one of the best players in some game.
		/// </summary>
		public string[] UserProfileIDs { get; private set; }

		public override string ToString()
		{
			return base.ToString() + "/" + UserProfileIDs.Length;
		}
	};
}
