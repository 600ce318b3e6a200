/*
 * Wraps one fishing location feature and, during the cross-reference pass, resolves its support
 * item ids into Support objects from the inventory manager.
 */
using System;
using ZennoNix.Catalog.XMLModel;

namespace ZennoNix.Catalog
{
    public class FishingLocationFeature
    {
        public FishingLocationFeature(ZennoNix.Catalog.XMLModel.FishingLocationFeature xmlModel) {
            XmlModel = xmlModel;
		    IxleNor.Debug.Assert(XmlModel.Image.Path == null || XmlModel.Image.Path.Contains("\\") == false, "Invalid image url");
        }

        public ZennoNix.Catalog.XMLModel.FishingLocationFeature XmlModel { get; private set; }
        public Support[] Supports { get; private set; }

        public void SetCrossReferences()
        {
            // A missing SupportItems element or link list gives an empty array. Otherwise every id
            // must exist in the inventory manager.
            Supports = XmlModel.SupportItems != null && XmlModel.SupportItems.SupportItemLink != null ?
                Array.ConvertAll(XmlModel.SupportItems.SupportItemLink, item => CatalogManager.Shared.InventoryManager.GetSupport(item.id)) : new Support[0];
        }

        public override string ToString()
        {
            // The result looks like "id/<image>/<support1>/<support2>". Supports is null before
            // SetCrossReferences, and Array.ForEach throws on null.
            var str = XmlModel.id + "/" + XmlModel.Image;
            Array.ForEach(Supports, (support) => { str += "/" + support; });
            return str;
        }
    }
}
