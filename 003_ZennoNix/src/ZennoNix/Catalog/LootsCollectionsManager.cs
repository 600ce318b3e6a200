/*
 * Builds an id-keyed table of every loots collection in the catalog, then lets SetCrossReferences
 * resolve each collection's loots and reward. That second step reads
 * CatalogManager.Shared.LootsManager, so it has to run after that manager exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxleNor;
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
	public class LootsCollectionsManager
	{
		public LootsCollectionsManager(ZennoNix.Catalog.XMLModel.Catalog catalog)
		{
			m_catalog = catalog;
			// ToDictionary throws ArgumentException on duplicate ids.
			m_lootsCollectionsMap = (from item in new List<LootsCollection>(Array.ConvertAll(m_catalog.LootsCollectionsCatalog.LootsCollection, 
                                                item => 
                                                    new LootsCollection(item)))
			                         select item).ToDictionary(item => item.XmlModel.id);
		}

		public void SetCrossReferences()
		{
			foreach (LootsCollection lootsCollection in GetAllLootsCollections())
			{
				lootsCollection.SetCrossReferences();
			}
		}

		public LootsCollection GetLootsCollection(string id)
		{
			Debug.Assert(m_lootsCollectionsMap.ContainsKey(id), "Collection of [LootsCollection] must contain requested object with ID: '" + id + "'");
			// Past the assertion, an unknown id makes the indexer throw KeyNotFoundException.
			return m_lootsCollectionsMap[id];
		}

		public LootsCollection[] GetAllLootsCollections()
		{
			// Returns a new array each call, so changing it leaves the map untouched.
			return m_lootsCollectionsMap.Values.ToArray();
		}

		private readonly ZennoNix.Catalog.XMLModel.Catalog m_catalog;
		private readonly Dictionary<string, LootsCollection> m_lootsCollectionsMap;
	}
}
