/*
 * Holds the building and plant lists that make up a base map read from JSON.
 */
using System.Collections.Generic;

namespace ZennoNix.UserProfile.JSONModel
{
	public partial class JMBaseMap
	{
		#region Fields
		
		public List<JMBuilding> buildings;
		
		public List<JMPlant> plants;
		
		#endregion
	}
}
