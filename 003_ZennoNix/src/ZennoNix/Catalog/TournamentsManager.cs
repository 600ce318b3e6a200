/*
 * Builds an id-keyed map of tournaments from the catalog at construction. SetCrossReferences makes
 * each tournament resolve its links and build its entry fee and victory term. Lookups return a
 * tournament by id, every tournament, or only those whose advanced flag matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxleNor;

namespace ZennoNix.Catalog
{
    public class TournamentsManager
    {
        private readonly XMLModel.Catalog m_catalog;
        private readonly Dictionary<string, Tournament> m_tournamentsMap;

        public TournamentsManager(XMLModel.Catalog catalog)
        {
            m_catalog = catalog;

            // ToDictionary throws ArgumentException on a duplicate tournament id.
            m_tournamentsMap = new List<Tournament>(Array.ConvertAll(m_catalog.TournamentsCatalog.Tournament, item => new Tournament(item))).ToDictionary(item => item.XmlModel.id);
        }

        public void SetCrossReferences()
        {
            foreach (var o in GetAllTournaments())
            {
                o.SetCrossReferences();
            }
        }

        public Tournament GetTournament(string id)
        {
            Debug.Assert(m_tournamentsMap.ContainsKey(id), "Collection of [Tournament] must contain requested object with ID: '" + id + "'");
            // Throws KeyNotFoundException for an unknown id, whatever the assert does.
            return m_tournamentsMap[id];
        }

        public Tournament[] GetAllTournaments()
        {
            return m_tournamentsMap.Values.ToArray();
        }

        /// <summary>
        /// IsAdvanced reads only XmlModel.TimePeriod, so this filter also works before
        /// SetCrossReferences has run.
        /// </summary>
        public Tournament[] GetAllTournaments(bool advancedFlag)
        {
            // Filters a snapshot array by IsAdvanced; passing false returns only tournaments whose
            // TimePeriod is zero or less.
            return Array.FindAll(m_tournamentsMap.Values.ToArray(), tournament => tournament.IsAdvanced == advancedFlag);
        }
    }
}
