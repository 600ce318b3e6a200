/*
 * Wraps each share template of the XML catalog in a read-only PostTemplate and indexes them by id
 * in a dictionary built once in the PostTemplatesManager constructor. Callers then read single
 * templates through GetPostTemplate or all of them through GetAllPostTemplates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxleNor;

namespace ZennoNix.Catalog
{
	/// <summary>
	/// Simple value model object related to XML-part of ShareTemplate
	/// </summary>
	public class PostTemplate
	{
		public PostTemplate(XMLModel.ShareTemplate xmlModel)
		{
			XmlModel = xmlModel;
			// Allows a missing image but rejects any backslash, so a present image reference must
			// use forward slashes.
			Debug.Assert(XmlModel.Image == null || !XmlModel.Image.Contains("\\"), "Invalid image url");
		}

		public XMLModel.ShareTemplate XmlModel { get; private set; }

		public string Name { get { return XmlModel.Name; } }
		public string Caption { get { return XmlModel.Caption; } }
		public string Description { get { return XmlModel.Description; } }

		public string Image { get { return XmlModel.Image; } }
		public string Link { get { return XmlModel.Link; } }


		public override string ToString()
		{
		    // Yields the type name followed by Name, Description and Image, joined by slashes;
		    // Caption and Link are left out.
		    return base.ToString() + "/" +
                Name + "/" +
		        Description + "/" +
		        Image;

		}
	}

	/// <summary>
	/// Accumulates all of PostTemplates
	/// </summary>
	public class PostTemplatesManager
	{
        private readonly XMLModel.Catalog m_catalog;
        private readonly Dictionary<string, PostTemplate> m_postTemplatesMap;

        public PostTemplatesManager(XMLModel.Catalog catalog)
		{
			m_catalog = catalog;
            // ToDictionary throws ArgumentException if two templates share an id, so ids must be
            // unique across the share template section.
            m_postTemplatesMap = (from item in new List<PostTemplate>(System.Array.ConvertAll(m_catalog.PostTemplatesCatalog.ShareTemplate, item => new PostTemplate(item))) select item).ToDictionary(item => item.XmlModel.id);
		}
        
		/// <summary>
		/// Main accessing method.
		/// Get specific item of PostTemplate by id.
		/// </summary>
		public PostTemplate GetPostTemplate(string id)
		{
            // The assertion reports a missing id first; the indexer below still throws
            // KeyNotFoundException for an id that is not in the map.
            IxleNor.Debug.Assert(m_postTemplatesMap.ContainsKey(id), "Collection of [PostTemplate] must contain requested object with ID: '" + id + "'");
            return m_postTemplatesMap[id];
		}

        public PostTemplate[] GetAllPostTemplates()
        {
            // ToArray returns a new array on each call, so callers can change it without touching
            // the map.
            return m_postTemplatesMap.Values.ToArray();
        }
	}


}
