/*
 * Supplies a cell with a reel-and-line item's title, one line describing line strength and
 * capacity, its cost, unlock conditions and catalog image. It has no details, texture, roe icon or
 * broken state.
 */
using System.Collections.Generic;
using System.Linq;
using iGUI;
using ZennoNix.Catalog.XMLModel;
using ZennoNix.Catalog;

namespace ZennoNix.ShopAndInventory
{
    public class ReelAndLineDataProvider : IItemCellDataProvider
	{
        private ReelAndLine m_reelAndLine;

		public ReelAndLineDataProvider(ReelAndLine reelAndLine)
		{
            m_reelAndLine = reelAndLine;
		}
		
		public string GetName()
		{
            return m_reelAndLine.XmlModel.Title;
		}
		
		public ItemParameterGUI[] GetParams()
		{
			List<ItemParameterGUI> paramsList = new List<ItemParameterGUI>();
            // LineStrength and LineCapacity are passed in that order, so the translated text must
            // take strength as its first argument and capacity as its second.
            paramsList.Add(new ItemParameterGUI(Localization.Translate("IDS_ITEM_DESC_REEL_AND_LINE",
                m_reelAndLine.XmlModel.LineStrength,
                m_reelAndLine.XmlModel.LineCapacity)));
			return paramsList.ToArray();
		}
		
		public ItemParameterGUI[] GetDetails()
		{
			return null;
		}
		
		public void GetCost(out int amount, out Currency currency)
		{
            ShopAndInventoryHelper.ExtractCost(m_reelAndLine.XmlModel.Cost, out amount, out currency);
		}
		
		public UnlockConditionVariants GetUnlockConditions()
		{
            return m_reelAndLine.UnlockConditionVariants;
		}

		public Asset GetImageAsset()
		{
            return m_reelAndLine.XmlModel.Image;
		}

		public UnityEngine.Texture2D GetImageTexture()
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
