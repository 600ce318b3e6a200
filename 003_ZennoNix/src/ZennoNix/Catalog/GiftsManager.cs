/*
 * Wraps each gift entry of the XML catalog in a Gift keyed by its id. SetCrossReferences then
 * makes every gift resolve its conditions and items, so the inventory manager behind
 * CatalogManager.Shared must be ready first.
 */
namespace ZennoNix.Catalog {
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class GiftsManager {
        private readonly XMLModel.Catalog m_catalog;

        private readonly Dictionary<string, Gift> m_giftsMap;

        public GiftsManager(XMLModel.Catalog catalog) {
            this.m_catalog = catalog;

            this.m_giftsMap = new List<Gift>(Array.ConvertAll(catalog.GiftsCatalog.Gift, (XMLModel.Gift item) => {
                return new Gift(item);
            })).ToDictionary(item => item.XmlModel.id);
        }

        public void SetCrossReferences() {
            Array.ForEach(this.GetAllGifts(), (Gift gift) => {
                gift.SetCrossReferences();
            });
        }

        /// <summary>
        /// If the assertion lets execution go on, a missing id makes the dictionary indexer throw
        /// KeyNotFoundException.
        /// </summary>
        public Gift GetGift(string id) {
            IxleNor.Debug.Assert(this.m_giftsMap.ContainsKey(id),
                "Collection of [Gift] must contain requested object with ID: '" + id + "'");

            return this.m_giftsMap[id];
        }

        public Gift[] GetAllGifts() {
            return this.m_giftsMap.Values.ToArray();
        }
    }
}
