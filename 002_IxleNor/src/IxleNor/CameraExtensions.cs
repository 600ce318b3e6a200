/*
 * Converts points between world space and GUI coordinates, whose y axis runs downward from the
 * top.
 */
using UnityEngine;

namespace IxleNor
{
  public static class CameraExtensions
  {
    public static Vector3 WorldToGUIPoint(this Camera camera, Vector3 worldPoint)
    {
      Vector3 pos = camera.WorldToScreenPoint(worldPoint);
      // Flip y: with pixelHeight 600, screen y 100 becomes GUI y 500.
      pos.y = camera.pixelHeight - pos.y;
      return pos;
    }

    public static Vector3 GUIToWorldPoint(this Camera camera, Vector3 guiPoint)
    {
      Vector3 worldPos = guiPoint;
      worldPos.y = camera.pixelHeight - worldPos.y;
      return camera.ScreenToWorldPoint(worldPos);
    }
  }
}
