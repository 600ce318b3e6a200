/*
 * Adds JMBaseMap's constructors. The JSON one builds the buildings and plants lists from the
 * "buildings" and "plants" arrays, reading each element as a strongly typed object. The default
 * one starts both lists empty.
 */
namespace ZennoNix.UserProfile.JSONModel
{
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;
	using JsonCSharpClassGenerator;
	using System.Collections.Generic;
	
	public partial class JMBaseMap
	{
		#region Constructors
		
		/// <summary>
		/// Constructor for decerialisation.
		/// </summary>
		public JMBaseMap(JObject obj)
		{
			// ReadArray builds an array of the type named by its last argument; the cast and List
			// copy turn it into a list that can grow or shrink.
			buildings = new List<JMBuilding>( (JMBuilding[])JsonClassHelper.ReadArray<JMBuilding>(JsonClassHelper.GetJToken<JArray>(obj, "buildings"), JsonClassHelper.ReadStronglyTypedObject<JMBuilding>, typeof(JMBuilding[])) );
			plants = new List<JMPlant>( (JMPlant[])JsonClassHelper.ReadArray<JMPlant>(JsonClassHelper.GetJToken<JArray>(obj, "plants"), JsonClassHelper.ReadStronglyTypedObject<JMPlant>, typeof(JMPlant[])) );
		}
		
		/// <summary>
		/// Default constructor.
		/// </summary>
		public JMBaseMap()
		{
			// Both lists start empty rather than null, so a map built in code can be added to at
			// once.
			buildings = new List<JMBuilding>();
			plants = new List<JMPlant>();
		}
		#endregion
	}
}
