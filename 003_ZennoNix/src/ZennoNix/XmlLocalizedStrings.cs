/*
 * XML-serializable data: a language, a locale and an array of localized strings, each written as a
 * "string" element.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

namespace ZennoNix
{
  [Serializable]
  public class XmlLocalizedStrings
  {
    public string systemLanguage;
    public string locale;

    [XmlArray]
    [XmlArrayItem("string", typeof (LocalizedString))]
    public LocalizedString[] strings;

    [Serializable]
    public class LocalizedString
    {
      /// <summary>
      /// The id is written as an attribute, and the value as the element's text.
      /// </summary>
      [XmlAttribute]
      public string id;
      [XmlText]
      public string value;
    }
  }
}
