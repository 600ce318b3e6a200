using System;
using System.Collections.Generic;

namespace IxleNor.Common
{
  public static class StringHelper
  {
    /// <summary>
    /// The name=value pairs of a URL's query (or of a bare query string), unescaped; a later
    /// repeat of a name wins.
    /// </summary>
    public static Dictionary<string, string> ParseUrlParameters(string url)
    {
      var parameters = new Dictionary<string, string>();
      if (string.IsNullOrEmpty(url))
      {
        return parameters;
      }
      int start = url.IndexOf('?');
      string query = start >= 0 ? url.Substring(start + 1) : url;
      int fragment = query.IndexOf('#');
      if (fragment >= 0)
      {
        query = query.Substring(0, fragment);
      }
      foreach (string pair in query.Split('&'))
      {
        if (pair.Length == 0)
        {
          continue;
        }
        int eq = pair.IndexOf('=');
        string name = eq >= 0 ? pair.Substring(0, eq) : pair;
        string value = eq >= 0 ? pair.Substring(eq + 1) : string.Empty;
        parameters[Uri.UnescapeDataString(name.Replace('+', ' '))] = Uri.UnescapeDataString(value.Replace('+', ' '));
      }
      return parameters;
    }
  }
}
