/*
 * Holds the catalog's tutorial sections in their XML order and, through SetCrossReferences,
 * resolves each section's quest links through the shared quests manager. Sections are addressed by
 * position rather than by id.
 */
using System;
using System.Collections.Generic;
using ZennoNix.Catalog.XMLModel;
using IxleNor;

namespace ZennoNix.Catalog
{
    public class TutorialManager
    {
        private readonly XMLModel.Catalog m_catalog;

        private readonly List<TutorialSection> m_tutorial;


        public TutorialManager(XMLModel.Catalog catalog)
        {
            m_catalog = catalog;

            // A List keeps the XML order, which the index lookups depend on.
            m_tutorial = new List<TutorialSection>(Array.ConvertAll(m_catalog.TutorialCatalog.TutorialSection, item => new TutorialSection(item)));
        }

        public void SetCrossReferences()
        {
            foreach (var o in GetAllTutorialSections())
            {
                o.SetCrossReferences();
            }
        }

        public TutorialSection GetTutorialSection(int index)
        {
            Debug.Assert((m_tutorial.Count > index), "Collection of [TutorialSection] must contain requested section index: '" + index + "'");
            // List's indexer throws ArgumentOutOfRangeException for any index outside 0 to
            // Count-1; for example, index 3 fails when there are three sections.
            return m_tutorial[index];
        }

        public TutorialSection[] GetAllTutorialSections()
        {
            // Returns a copy, so callers cannot reorder the stored sections.
            return m_tutorial.ToArray();
        }
    }


    /// <summary>
    /// One tutorial section. SetCrossReferences turns its quest links into Quest objects.
    /// </summary>
    public class TutorialSection
    {
        public TutorialSection(XMLModel.TutorialSection xmlModel)
        {
            XmlModel = xmlModel;
        }

        public void SetCrossReferences()
        {
            // Until this runs, Quests is null and ToString throws on Quests.Length.
            Quests =
                Array.ConvertAll(XmlModel.Quests.QuestLink,
                                 quest => CatalogManager.Shared.QuestsCatalogManager.GetQuest(quest.id));
        }

        public XMLModel.TutorialSection XmlModel { get; private set; }

        public Quest[] Quests { get; private set; }

        public override string ToString()
        {
            string result = XmlModel.Title
                + "\n\tQuests count: " + Quests.Length;
            return result;
        }
    }
}
