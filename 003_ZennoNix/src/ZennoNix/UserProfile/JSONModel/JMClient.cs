/*
 * Holds a client type name and its count, both read from JSON.
 */
namespace ZennoNix.UserProfile.JSONModel
{
	public partial class JMClient
	{
		#region Fields
		
		public string type;
		
		public int count;
		
		#endregion
	}
}
