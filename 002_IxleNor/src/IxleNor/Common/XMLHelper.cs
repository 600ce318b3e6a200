/*
 * Turns XML text into objects of a requested type with XmlSerializer, reading either from a Unity
 * Resources text asset or from a string.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace IxleNor.Common
{
  public static class XMLHelper
  {
    /// <summary>
    /// Deserializes the text asset at the Resources path; the asset must exist.
    /// </summary>
    public static T LoadXMLFromResources<T>(string resPath)
    {
      var textAsset = Resources.Load(resPath, typeof(TextAsset)) as TextAsset;
      Debug.Assert(textAsset != null, "Resource at path \"" + resPath + "\" must exist.");
      return LoadFromXMLText<T>(UnityHelper.GetTextWithoutBOM(textAsset));
    }

    public static T LoadFromXMLText<T>(string text)
    {
      var serializer = new XmlSerializer(typeof(T));
      // The using block disposes the reader even when Deserialize throws on malformed XML or on a
      // root element that does not match T.
      using (var reader = new StringReader(text))
      {
        return (T)serializer.Deserialize(reader);
      }
    }
  }
}
