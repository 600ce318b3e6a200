using System.Linq;
using UnityEngine;

namespace IxleNor.Common
{
  public static class UnityHelper
  {
    public static T[] LoadAllResources<T>(string path) where T : Object
    {
      return Resources.LoadAll(path, typeof(T)).OfType<T>().ToArray();
    }

    /// <summary>
    /// The asset's text with a leading byte order mark removed.
    /// </summary>
    public static string GetTextWithoutBOM(TextAsset textAsset)
    {
      return textAsset.text.TrimStart('\uFEFF');
    }

    /// <summary>
    /// The active objects of the scene that hold T.
    /// </summary>
    public static T[] FindObjects<T>() where T : Object
    {
      return (T[])Object.FindSceneObjectsOfType(typeof(T));
    }
  }
}
