/*
 * Holds inspector-set values with no behaviour: a tk2d sprite collection, a prototype GameObject,
 * and a slice size defaulting to 200.
 */
using UnityEngine;

using Newtonsoft.Json.Linq;


using IxleNor.Common;

namespace ZennoNix
{
	public class MapSlicesHelper : MonoBehaviour
	{
		private static readonly new log4net.ILog LOG = log4net.LogManager.GetLogger( typeof(MapSlicesHelper) );

		public	tk2dSpriteCollectionData 	slicesCollectionData;
		public 	GameObject 					slicePrototype;
		public	float						sliceSize = 200;
	}
}
