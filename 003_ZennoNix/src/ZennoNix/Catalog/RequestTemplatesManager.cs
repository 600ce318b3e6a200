/*
 * Builds an id-keyed map of request templates once, at construction, from the catalog's template
 * array. Callers can then look one up by id or fetch them all as an array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxleNor;

namespace ZennoNix.Catalog
{
    public class RequestTemplatesManager
    {
        private readonly XMLModel.Catalog m_catalog;
        private readonly Dictionary<string, RequestTemplate> m_requestTemplatesMap;


        public RequestTemplatesManager(XMLModel.Catalog catalog)
        {
            m_catalog = catalog;

            // ToDictionary throws ArgumentException if two templates share an id, so every id in
            // the catalog must be unique.
            m_requestTemplatesMap = new List<RequestTemplate>(Array.ConvertAll(m_catalog.RequestTemplatesCatalog.RequestTemplate, item => new RequestTemplate(item))).ToDictionary(item => item.XmlModel.id);
        }


        public RequestTemplate GetRequestTemplate(string id)
        {
            Debug.Assert(m_requestTemplatesMap.ContainsKey(id), "Collection of [RequestTemplate] must contain requested object with ID: '" + id + "'");
            // Whatever the assert does, this indexer throws KeyNotFoundException for an unknown
            // id.
            return m_requestTemplatesMap[id];
        }

        public RequestTemplate[] GetAllRequestTemplates()
        {
            // Returns a new array on each call, in the dictionary's enumeration order.
            return m_requestTemplatesMap.Values.ToArray();
        }
    }
}
