/*
 * Holds a float energy amount and a time string, both read from JSON.
 */
namespace ZennoNix.UserProfile.JSONModel
{
	public partial class JMEnergy
	{
		#region Fields
		
		public float current;
		
		public string lastTime;
		
		#endregion
	}
}
