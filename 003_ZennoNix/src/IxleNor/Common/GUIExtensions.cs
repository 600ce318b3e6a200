/*
 * Extension methods that return a Rect's x/y position and its width/height as Vector2 values.
 */
using UnityEngine;

namespace IxleNor.Common
{
	public static class GUIExtensions
	{
		public static Vector2 GetPosition(this Rect rect)
		{
			return new Vector2(rect.x, rect.y);
		}

		public static Vector2 GetSize(this Rect rect)
		{
			return new Vector2(rect.width, rect.height);
		}
	}
}
