/*
 * Exposes catalog constants, which are stored as id and string value pairs, by id. Callers can
 * read a value as a raw string or parse it as an integer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZennoNix.Catalog
{
    /// <summary>
    /// Thin wrapper over one XML constant entry. It has no cross references, and ConstantsManager
    /// gets no SetCrossReferences call.
    /// </summary>
    public class CatalogConstant
    {
        public CatalogConstant(XMLModel.ConstantsCatalogConstant xmlModel)
        {
            XmlModel = xmlModel;
        }

        public XMLModel.ConstantsCatalogConstant XmlModel { get; private set; }

        public override string ToString()
        {
            return XmlModel.id;
        }
    }

    public class ConstantsManager
    {
        readonly XMLModel.Catalog m_catalog;
        readonly Dictionary<string, CatalogConstant> m_constantsMap;

        /// <summary>
        /// Duplicate constant ids make ToDictionary throw ArgumentException while the catalog
        /// loads.
        /// </summary>
        public ConstantsManager(XMLModel.Catalog catalog)
        {
            m_catalog = catalog;
            m_constantsMap = new List<CatalogConstant>(Array.ConvertAll(m_catalog.ConstantsCatalog.Constant, item =>
            {
                return new CatalogConstant(item);
            })).ToDictionary(item => item.XmlModel.id);
        }

        public CatalogConstant GetConstant(string id)
        {
            IxleNor.Debug.Assert(m_constantsMap.ContainsKey(id), "Collection of [CatalogConstant] must contain requested object with ID: '" + id + "'");
            return m_constantsMap[id];
        }

        /// <summary>
        /// The value is parsed at every call with no caching. For example, a stored "42" returns
        /// 42. A non-numeric value throws FormatException, and a null value throws
        /// ArgumentNullException.
        /// </summary>
        public int GetIntConstant(string id)
        {
            return Int32.Parse(GetStringConstant(id));
        }

        /// <summary>
        /// An unknown id fails in GetConstant before the value is read.
        /// </summary>
        public string GetStringConstant(string id)
        {
            return this.GetConstant(id).XmlModel.value;
        }

        /// <summary>
        /// Returns a new array each call, in dictionary order.
        /// </summary>
        public CatalogConstant[] GetAllConstants()
        {
            return (m_constantsMap.Values.ToArray());
        }

    }
}
