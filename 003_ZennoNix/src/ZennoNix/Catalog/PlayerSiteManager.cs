/*
 * Owns the catalog's lakes, keyed by their XML id, together with the field map, and forwards the
 * cross-reference phase to every lake.
 */
namespace ZennoNix.Catalog
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using XmlModel = ZennoNix.Catalog.XMLModel;
	
	public class PlayerSiteManager
	{
		private readonly XmlModel.Catalog m_catalog;
		
		public PlayerSiteManager (XmlModel.Catalog catalog)
		{
			m_catalog = catalog;
			// ToDictionary throws if two lakes share the same id.
			Lakes = Array.ConvertAll (m_catalog.PlayerSite.Lakes.Lake,
				delegate (XmlModel.Lake item) {
					return new Lake (item);
				}).ToDictionary (item => item.XmlModel.id);

			FieldMap = new FieldMap (m_catalog.PlayerSite.FieldMap);
		}
		
		private Dictionary<string, Lake> Lakes { get; set; }

		public FieldMap FieldMap { get; set; }

		public void SetCrossReferences ()
		{
			foreach (Lake site in GetAllLakes ()) {
				site.SetCrossReferences ();
			}
		}
		
		public bool ContainsLake (string id)
		{
			return Lakes.ContainsKey (id);
		}
		
		public Lake GetLake (string id)
		{
			// The assert reports a missing id; the indexer below would then throw
			// KeyNotFoundException.
			IxleNor.Debug.Assert (Lakes.ContainsKey (id), "Collection of [Lake] must contain requested object with ID: '" + id + "'");
			return Lakes [id];
		}

		public Lake[] GetAllLakes ()
		{
			// Returns a fresh array copied from the dictionary values.
			return Lakes.Values.ToArray ();
		}
	}
}
