/*
 * Adapts a catalog Support item for a shop cell. The title, image, cost and unlock conditions come
 * from its catalog entry. The one parameter row names the feature the support applies to, which
 * the profile manager looks up, and says whether the support is full or partial.
 */
using UnityEngine;

using System.Collections.Generic;


using iGUI;



using ZennoNix.Catalog;
using XMLModel = ZennoNix.Catalog.XMLModel;

namespace ZennoNix.ShopAndInventory
{
	public class SupportDataProvider : IItemCellDataProvider
	{
		private Support m_support = null;
		
		public SupportDataProvider(Support support)
		{
			m_support = support;
		}

		public string GetName()
		{
			return m_support.XmlModel.Title;
		}
		
		public ItemParameterGUI[] GetParams()
		{
			List<ItemParameterGUI> parameterList = new List<ItemParameterGUI>();
			// Asks the profile manager which feature this support item applies to, so the
			// description can name it.
			var feature = GameObjectGameSingleton<UserProfileManager>.GetInstance().GetSupportItemFeature(m_support);
			string description;
			// The check uses exact float equality: only an efficiency of exactly 1 counts as full
			// support, and any other value, such as 0.5, uses the partial text.
			if (m_support.XmlModel.Efficienty == 1f)
			{
				description = Localization.Translate("IDS_ITEM_DESC_SUPPORT_FULL", feature.XmlModel.Title);
			}
			else
			{
				description = Localization.Translate("IDS_ITEM_DESC_SUPPORT_PART", feature.XmlModel.Title);
			}
			parameterList.Add(new ItemParameterGUI(description));
			return parameterList.ToArray();
		}

        public ItemParameterGUI[] GetDetails()
		{
			return null;
		}

		public void GetCost(out int amount, out Currency currency)
		{
			// The cost is parsed from the catalog cost entry by the shared helper into an amount
			// and a currency.
			ShopAndInventoryHelper.ExtractCost(m_support.XmlModel.Cost, out amount, out currency);
		}

		public UnlockConditionVariants GetUnlockConditions()
		{
			return m_support.UnlockConditionVariants;
		}

		public XMLModel.Asset GetImageAsset()
		{
			return m_support.XmlModel.Image;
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
