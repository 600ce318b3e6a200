using System.Collections.Generic;
using System.Linq;
using IxleNor;

namespace ZennoNix.Catalog
{
	/// <summary>
	/// Accumulates all of Quests
	/// </summary>
	public class QuestsCatalogManager
	{
		private readonly XMLModel.Catalog m_catalog;
		private readonly Dictionary<string, Quest> m_questsMap;

		/// <summary>
		/// Every Quest constructor runs here, with its image asserts. ToDictionary throws on a
		/// duplicate or null quest id.
		/// </summary>
		public QuestsCatalogManager(XMLModel.Catalog catalog)
		{
			m_catalog = catalog;
			m_questsMap = (from item in new List<Quest>(System.Array.ConvertAll(m_catalog.QuestsCatalog.Quest, item => new Quest(item))) select item).ToDictionary(item => item.XmlModel.id);
		}

		/// <summary>
		/// Must run once this manager is reachable as CatalogManager.Shared.QuestsCatalogManager,
		/// since CompletedQuestQT looks quests up there.
		/// </summary>
		public void SetCrossReferences()
		{
			// Cross references between XML models of types
			foreach (var quest in GetAllQuests())
			{
				quest.SetCrossReferences();
			}
		}

		/// <summary>
		/// Main accessing method.
		/// Get specific item of Quest by id.
		/// </summary>
		public Quest GetQuest(string id)
		{
			// If the assert does not halt, the indexer throws KeyNotFoundException for an unknown
			// id.
			Debug.Assert(m_questsMap.ContainsKey(id), "Collection of [Quest] must contain requested object with ID: '" + id + "'");
			return m_questsMap[id];
		}

		/// <summary>
		/// Gets linear index of Quest in collection by its id.
		/// </summary>
		public int GetQuestIndex(string id)
		{
			Debug.Assert(m_questsMap.ContainsKey(id), "Collection of [Quest] must contain requested object with ID: '" + id + "'");
			// Copies and scans all keys on every call, so this is O(n). The index follows the
			// dictionary's key enumeration order, and it is -1 for an unknown id past the assert.
			return System.Array.IndexOf(m_questsMap.Keys.ToArray(), id);
		}

		public Quest[] GetAllQuests()
		{
			// Returns a new array on each call, so changing it leaves the map untouched.
			return m_questsMap.Values.ToArray();
		}
	}
}
