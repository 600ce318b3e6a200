/*
 * Adapts a catalog Transport item for a shop cell. The title, image, cost and unlock conditions
 * come from its catalog entry, and no parameter rows are shown.
 */
using UnityEngine;



using iGUI;



using ZennoNix.Catalog;
using XMLModel = ZennoNix.Catalog.XMLModel;

namespace ZennoNix.ShopAndInventory
{
	public class TransportDataProvider : IItemCellDataProvider
	{
		private Transport m_transport = null;
		
		public TransportDataProvider(Transport transport)
		{
			m_transport = transport;
		}

		public string GetName()
		{
			return m_transport.XmlModel.Title;
		}
		
		public ItemParameterGUI[] GetParams()
		{
			return null;
		}

        public ItemParameterGUI[] GetDetails()
		{
			return null;
		}

		public void GetCost(out int amount, out Currency currency)
		{
			// The cost is parsed from the catalog cost entry by the shared helper into an amount
			// and a currency.
			ShopAndInventoryHelper.ExtractCost(m_transport.XmlModel.Cost, out amount, out currency);
		}

		public UnlockConditionVariants GetUnlockConditions()
		{
			return m_transport.UnlockConditionVariants;
		}

		public XMLModel.Asset GetImageAsset()
		{
			return m_transport.XmlModel.Image;
		}

		public Texture2D GetImageTexture()
		{
			return null;
		}

		public bool DisplayCaviar()
		{
			return false;
		}
		
		public bool DisplayBroken()
		{
			return false;
		}
	}
}
