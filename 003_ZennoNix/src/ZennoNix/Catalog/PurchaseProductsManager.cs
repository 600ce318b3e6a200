/*
 * Builds one PurchaseProduct per catalog entry at construction and then, as a separate later step,
 * has each product resolve its reward.
 */
namespace ZennoNix.Catalog
{
	using System;
	using System.Collections.Generic;
	using XmlModel = ZennoNix.Catalog.XMLModel;
	
	public class PurchaseProductsManager
	{
		private readonly XmlModel.Catalog m_catalog;
		private readonly List<PurchaseProduct> m_productsList;
		
		public PurchaseProductsManager (XmlModel.Catalog catalog)
		{
			m_catalog = catalog;
		    // Products keep the order they have in the catalog.
		    m_productsList = new List<PurchaseProduct>(Array.ConvertAll(m_catalog.PurchaseProductsCatalog.PurchaseProduct,
		        delegate(XmlModel.PurchaseProduct item)
		        {
		            return new PurchaseProduct(item);
                }));
			
		}
		
		public void SetCrossReferences ()
		{
			Array.ForEach (GetAllProducts (), delegate (PurchaseProduct product) { product.SetCrossReferences (); });
		}

        public PurchaseProduct[] GetAllProducts ()
        {
            // Returns a new array on each call, so changing it does not change the stored list.
            return  m_productsList.ToArray();
        }

        public int LotteryDaysCount { get; private set; }
	}
}
