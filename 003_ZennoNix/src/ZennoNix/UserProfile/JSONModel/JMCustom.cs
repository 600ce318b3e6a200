/*
 * Holds two string values read from a JSON object's val1 and val2 keys.
 */
namespace ZennoNix.UserProfile.JSONModel
{
	public partial class JMCustom
	{
		#region Fields
		
		public string val1;
		
		public string val2;
		
		#endregion
	}
}
