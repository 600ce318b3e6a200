/*
 * Holds the single value read from a building's bait_generation JSON object.
 */
namespace ZennoNix.UserProfile.JSONModel
{
	public partial class JMBaitGenerationProperty
	{
		#region Fields
		
		public string last;
		
		#endregion
	}
}
