/*
 * Indexes every client type in the catalog by id, fans out the cross-reference pass to each one
 * and ranks a type by its minimum attraction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class ClientTypeManager
    {
        readonly XMLModel.Catalog m_catalog;
        readonly Dictionary<string, ClientType> m_clientTypesMap;

        public ClientTypeManager(XMLModel.Catalog catalog) {
            m_catalog = catalog;
            // ToDictionary throws ArgumentException if two client types share an id.
            m_clientTypesMap = new List<ClientType>(Array.ConvertAll(m_catalog.ClientTypesCatalog.ClientType, clientType =>
            {
                return new ClientType(clientType);
            })).ToDictionary(clientType =>
                             clientType.XmlModel.id);
        }

        public void SetCrossReferences() {
            foreach (ClientType clientType in GetAllClientTypes()) {
                clientType.SetCrossReferences();
            }
        }

        public ClientType GetClientType(string id) {
            // Beyond the assertion, the dictionary indexer throws KeyNotFoundException for an
            // unknown id.
            IxleNor.Debug.Assert(m_clientTypesMap.ContainsKey(id), "Collection of [ClientType] must contain requested object with ID: '" + id + "'");
            return m_clientTypesMap[id];
        }

        /// <summary>
        /// The level is the count of all types whose MinimumAttraction is at or below this one's,
        /// itself included. With minima 0, 10 and 25, the type at 10 is level 2. With 0, 10 and 10,
        /// both types at 10 are level 3.
        /// </summary>
        public int GetClientLevel(ClientType clientType)
        {
            return Array.FindAll(
                m_clientTypesMap.Values.ToArray(),
                obj => obj.XmlModel.MinimumAttraction <= clientType.XmlModel.MinimumAttraction).Length;
        }

        /// <summary>
        /// Each call builds a new array in the dictionary's enumeration order.
        /// </summary>
        public ClientType[] GetAllClientTypes()
        {
            return (m_clientTypesMap.Values.ToArray());
        }
    }
}
