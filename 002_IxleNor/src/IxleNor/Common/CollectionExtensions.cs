using System.Collections.Generic;

namespace IxleNor.Common
{
  public static class CollectionExtensions
  {
    /// <summary>
    /// A random element, or the default value when the list is empty.
    /// </summary>
    public static T RandomOrDefault<T>(this IList<T> list)
    {
      if (list == null || list.Count == 0)
      {
        return default(T);
      }
      return list[UnityEngine.Random.Range(0, list.Count)];
    }
  }
}
