/*
 * Rect geometry helpers that compute the overlap of two rects and the area of that overlap, which
 * is 0 when they do not overlap.
 */
using UnityEngine;

namespace IxleNor.Common
{
  public static class MathHelper
  {
    public static float GetArea(Rect rect)
    {
      return rect.width * rect.height;
    }

    /// <summary>
    /// The overlap of two rects, or null when they don't overlap.
    /// </summary>
    public static Rect? IntersectRects(Rect a, Rect b)
    {
      float xMin = Mathf.Max(a.xMin, b.xMin);
      float yMin = Mathf.Max(a.yMin, b.yMin);
      float xMax = Mathf.Min(a.xMax, b.xMax);
      float yMax = Mathf.Min(a.yMax, b.yMax);
      // Touching edges give zero width and count as no overlap: for (0,0,10,10) and (10,0,5,5),
      // xMin and xMax are both 10, so the result is null.
      if (xMax <= xMin || yMax <= yMin)
      {
        return null;
      }
      return new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
    }

    public static float GetIntersectionArea(Rect a, Rect b)
    {
      Rect? intersection = IntersectRects(a, b);
      return intersection.HasValue ? GetArea(intersection.Value) : 0f;
    }
  }
}
