/*
 * Builds a GameObject's hierarchy path by joining ancestor names with '/', root first.
 */
using UnityEngine;

namespace IxleNor
{
  public static class GameObjectExtensions
  {
    public static string GetFullName(this GameObject go)
    {
      var parentTransform = go.transform.parent;
      GameObject parentGo = null;
      if (parentTransform != null)
      {
        parentGo = parentTransform.gameObject;
      }
      if (parentGo == null)
      {
        return go.name;
      }
      // Recurses up the parents: Button under Panel under Root yields "Root/Panel/Button".
      return GetFullName(parentGo) + "/" + go.name;
    }
  }
}
