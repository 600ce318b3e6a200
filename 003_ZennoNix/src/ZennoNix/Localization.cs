/*
 * Serves translated strings and currency formatting from XML text assets, loaded lazily on the
 * first Translate or FormatCurrency call. Every asset under the strings folder is parsed either as
 * the config file, matched by file name, or as a strings file for one language, keyed by its
 * systemLanguage value. The current language is then chosen from the system language or from the
 * config's default. All state is static, and once s_initialized is set nothing is reloaded.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using UnityEngine;
using IxleNor;
using IxleNor.Common;

namespace ZennoNix
{
	public class Localization
	{
		private const string STRING_RESOURCES_PATH = "_Internationalization";
		private const string LOCALIZATION_CONFIG_FILE = "_Configs/internationalization_config";
		
		private static log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(Localization));
		
		private static Dictionary<string, TranslationStringsHash> s_translationData = null;
		private static TranslationStringsHash s_currentTranslationStrings = null; // Current translation
		
		private static bool s_initialized = false;
		
		private static LocalizationConfig s_config = null;

		public static string Translate(string id)
		{			
			Init();
			IxleNor.Debug.Assert(s_currentTranslationStrings != null);
			string translation = s_currentTranslationStrings.GetTranslation(id);			
			// An id that is absent from the current language trips this assertion.
			IxleNor.Debug.Assert(translation != null, "Translate fail: " + id);
			return translation;
		}
		
		public static string Translate(string id, params object[] args)
		{
            // The translated text serves as the format string, so args fill its {0} and {1}
            // placeholders.
            return String.Format(Translate(id), args);
		}
		
		private static void Init()
		{
			if(!s_initialized)
			{
				LoadTranslations();
				SetCurrentLanguage();
				// This is set only after loading and language selection have both finished.
				s_initialized = true;
			}
		}
		
		private static void LoadTranslations()
		{			
			s_translationData = new Dictionary<string, TranslationStringsHash>();
			
			LOG.Debug("Loading translations");
			TextAsset[] translationAssets = IxleNor.Common.UnityHelper.LoadAllResources<TextAsset>(STRING_RESOURCES_PATH);
			LOG.Debug(String.Format("Loaded {0} text assets", translationAssets.Length));
			foreach(TextAsset translationAsset in translationAssets)
			{
				LOG.Debug("Parsing " + translationAsset.name);
				string text = IxleNor.Common.UnityHelper.GetTextWithoutBOM(translationAsset);
				
				// The check compares against the file-name part of the config path, so an asset
				// named internationalization_config is read as the config and never as a strings
				// file.
				if(translationAsset.name == Path.GetFileName(LOCALIZATION_CONFIG_FILE))
				{
					ParseConfigText(text, translationAsset.name);
				}
				else
				{
					ParseStringsXmlText(text, translationAsset.name);
				}
			}
			
			if(s_translationData.Keys.Count == 0)
			{
				LOG.Error(String.Format("No valid translation files are found in '{0}'", STRING_RESOURCES_PATH));
			}
			
			if(s_config == null)
			{
				LOG.Warn(String.Format("No valid localization configuration file is found in '{0}'. Using default configuration.", STRING_RESOURCES_PATH));
				// The defaults are english, auto-detect on, and a dollar currency format.
				s_config = new LocalizationConfig();
			}
		}

		private static void ParseConfigText(string text, string filename)
		{
			LocalizationConfig parsedConfig = null;
			try
			{
				parsedConfig = XMLHelper.LoadFromXMLText<LocalizationConfig>(text);				
			}
		    catch(Exception e)
			{
				LOG.Error(e);
			}
			
			if(parsedConfig == null)
			{
				LOG.Error("Can not parse config file: " + Path.Combine(STRING_RESOURCES_PATH, filename));
				return;
			}
			
			s_config = parsedConfig;
		}
		
		private static void ParseStringsXmlText(string text, string filename)
		{
			XmlLocalizedStrings parsedStrings = null;
			try
			{
				parsedStrings = XMLHelper.LoadFromXMLText<XmlLocalizedStrings>(text);
			}
		    catch(Exception e)
			{
				LOG.Error(e);
			}
			
			if(parsedStrings == null)
			{
				LOG.Error("Can not parse strings from resource file: " + Path.Combine(STRING_RESOURCES_PATH, filename));
				return;
			}
			
			TranslationStringsHash translation = new TranslationStringsHash(parsedStrings);
			
			if(s_translationData.ContainsKey(translation.Language))
			{
				LOG.Error(String.Format("Found duplicate translation. Language: {0} Resource file: {1}", translation.Language, Path.Combine(STRING_RESOURCES_PATH, filename)));
				// The first file for a language wins, and later duplicates are logged and dropped.
				return;
			}
			
			s_translationData[translation.Language] = translation;
		}
		
		private static void SetCurrentLanguage()
		{				
			if(s_config.autoDetectLanguage)
			{
				// The enum name is lowercased, so SystemLanguage.English becomes english. A
				// strings file matches only if its systemLanguage value is written in lowercase,
				// because stored keys are not lowercased.
				string systemLanguage = Application.systemLanguage.ToString().ToLower();
				
				if(s_translationData.ContainsKey(systemLanguage))
				{
					s_currentTranslationStrings = s_translationData[systemLanguage];
					return;
				}
				LOG.Warn(String.Format("There is no translation for current system language ({0}). Using default language ({1})", systemLanguage, s_config.defaultLanguage));
			}
			
			// Use default language
			if(s_translationData.ContainsKey(s_config.defaultLanguage))
			{
				s_currentTranslationStrings = s_translationData[s_config.defaultLanguage];
			} 
			else
			{
				// With no match, no current translation is set, and later Translate calls hit the
				// non-null assertion.
				LOG.Error("There is no translation for default language: " + s_config.defaultLanguage);
			}
		}
		
		private class TranslationStringsHash
		{
			private Dictionary<string, string> m_strings;
			
			private string m_systemLanguage;
			
			public TranslationStringsHash(XmlLocalizedStrings xmlStrings)
			{
				m_systemLanguage = xmlStrings.systemLanguage;
				m_strings = new Dictionary<string, string>();
				foreach(XmlLocalizedStrings.LocalizedString localizedString in xmlStrings.strings)
				{
					// Ids are lowercased here and in GetTranslation, so lookup ignores case:
					// IDS_QUIT and ids_quit are the same key. If an id repeats within one file,
					// its last value is kept.
					m_strings[localizedString.id.ToLower()] = localizedString.value;
				}
			}
			
			public Dictionary<string, string> Strings
			{
				get { return m_strings; }
			}
			
			public string Language
			{
				get { return m_systemLanguage; }
			}
			
			public string GetTranslation(string id)
			{
				string processedId = id.ToLower();
				string translation;
				if(m_strings.TryGetValue(processedId, out translation))
				{
					return translation;
				}				
				return null;
			}
		}
		
		public static string FormatCurrency(float value)
		{
			Init();
			// With the default format, 1234.5 becomes $1,234.50 under a culture that uses comma
			// grouping and a dot decimal point.
			return String.Format(s_config.currencyFormat, value);					
		}
		
		public static string TryTranslate(string text)
		{
			// This behaves the same as Translate, including the assertion on a missing id.
			return Translate(text);
		}
	}
	
	[Serializable]
	public class LocalizationConfig
	{
		public string defaultLanguage = "english";
		public bool autoDetectLanguage = true;
		public string currencyFormat = "${0:0,0.00}";
	}
}
