using System.Collections.Generic;
using UnityEngine;
using iGUI;

/// <summary>
/// Layout and drawing helpers for the GUI. A gizmo is a blank element the designer placed to mark
/// where elements made at run time go; the rects returned are in the coordinates of the placed
/// element's container, in pixels.
/// </summary>
public static class GUIHelper
{
	/// <summary>
	/// The whole gizmo, as a rect for the element.
	/// </summary>
	public static Rect GetPositionFromGizmo(iGUIElement gizmo, iGUIElement element)
	{
		return GetAreaInContainerOf(gizmo, element);
	}

	/// <summary>
	/// The slots for count elements of the element's size, one under another.
	/// </summary>
	public static Rect[] GetPositionFromGizmo(iGUIElement gizmo, iGUIElement element, int count, float distance)
	{
		return GetPositionFromGizmo(gizmo, element, count, distance, false);
	}

	public static Rect[] GetPositionFromGizmo(iGUIElement gizmo, iGUIElement element, int count, float distance, bool horizontal)
	{
		return GetPositionFromGizmo(gizmo, element, count, distance, horizontal, true);
	}

	/// <summary>
	/// The slots for count elements of the element's size, in a row (horizontal) or a column, the
	/// given distance apart. The row is centred in the gizmo, or starts at its edge when centered is
	/// false or the row is longer than the gizmo (as a scroll view's content); across the row the
	/// elements are centred. For example, two 100 wide elements 20 apart in a 300 wide gizmo get
	/// x 40 and 160.
	/// </summary>
	public static Rect[] GetPositionFromGizmo(iGUIElement gizmo, iGUIElement element, int count, float distance, bool horizontal, bool centered)
	{
		Rect area = GetAreaInContainerOf(gizmo, element);
		Rect size = element.rect;

		float length = horizontal ? area.width : area.height;
		float itemLength = horizontal ? size.width : size.height;
		float totalLength = count * itemLength + (count - 1) * distance;
		float start = centered && totalLength <= length ? (length - totalLength) / 2 : 0;

		var rects = new List<Rect>();
		for (int i = 0; i < count; i++)
		{
			float along = start + i * (itemLength + distance);
			if (horizontal)
			{
				rects.Add(new Rect(area.x + along, area.y + (area.height - size.height) / 2, size.width, size.height));
			}
			else
			{
				rects.Add(new Rect(area.x + (area.width - size.width) / 2, area.y + along, size.width, size.height));
			}
		}
		return rects.ToArray();
	}

	/// <summary>
	/// Draws the GUI calls up to EndWithColor in the colour; calls nest.
	/// </summary>
	public static void BeginWithColor(Color color)
	{
		s_colors.Push(GUI.color);
		GUI.color = color;
	}

	public static void EndWithColor()
	{
		GUI.color = s_colors.Pop();
	}

	private static readonly Stack<Color> s_colors = new Stack<Color>();

	/// <summary>
	/// The gizmo's rect in the coordinates of the element's container: the gizmo's own area when it
	/// is that container, its rect when they share a container.
	/// </summary>
	private static Rect GetAreaInContainerOf(iGUIElement gizmo, iGUIElement element)
	{
		iGUIContainer container = element.container;
		if (gizmo == container)
		{
			return new Rect(0, 0, gizmo.rect.width, gizmo.rect.height);
		}
		if (container == null || gizmo.container == container)
		{
			return gizmo.rect;
		}
		Vector2 topLeft = container.PointToClient(new Vector2(gizmo.getAbsoluteRect().x, gizmo.getAbsoluteRect().y));
		return new Rect(topLeft.x, topLeft.y, gizmo.rect.width, gizmo.rect.height);
	}
}
