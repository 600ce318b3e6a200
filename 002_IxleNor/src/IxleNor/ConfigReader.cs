/*
 * Parses a text resource of key=value lines into a dictionary at construction, then answers
 * lookups by key; failed checks go through IxleNor.Debug.Assert.
 */
using UnityEngine;
using System.Collections.Generic;

namespace IxleNor
{
  public class ConfigReader
  {
    private Dictionary<string, string> m_vals;

    public ConfigReader(string assetPath)
    {
      var textAsset = Resources.Load(assetPath) as TextAsset;
      Debug.Assert(textAsset != null, "Resource at path \"" + assetPath + "\" must exist.");
      m_vals = new Dictionary<string, string>();
      var lines = textAsset.text.Split('\n');

      foreach (var line in lines)
      {
        // Only a ';' in the very first column marks a comment.
        if (line.StartsWith(";")) { continue; } // Line is a comment
        // Trimming '\r' lets blank lines in CRLF files be skipped too.
        if (line.TrimEnd('\r').Equals(string.Empty)) { continue; } // Line is an empty one
        int x = line.IndexOf('=');
        Debug.Assert(x != -1, "Config at path \"" + assetPath + "\" contains incorrect line: " + line);
        // Split at the first '=', so "a = b=c" gives key "a" and value "b=c"; a repeated key makes
        // Add throw.
        m_vals.Add(line.Substring(0, x).Trim(), line.Substring(x + 1).Trim());
      }

    }

    public bool ContainsKey(string key)
    {
      return m_vals.ContainsKey(key);
    }

    public string GetValue(string key)
    {
      Debug.Assert(ContainsKey(key), "ConfigReader must containt value for requested key: " + key);
      return m_vals[key];
    }
    
    /// <summary>
    /// Returns the live dictionary, so caller edits change what GetValue returns.
    /// </summary>
    public Dictionary<string, string> GetDictionary() 
    {
      return m_vals;
    }
  }
}
