/*
 * Supplies a cell with a fish finder's title, a single accuracy line, its cost, unlock conditions
 * and catalog image. It has no details, texture, roe icon or broken state.
 */
using System.Collections.Generic;
using System.Linq;
using iGUI;
using ZennoNix.Catalog.XMLModel;
using ZennoNix.Catalog;

namespace ZennoNix.ShopAndInventory
{
	public class FishFinderDataProvider : IItemCellDataProvider
	{
		private FishFinder m_fishFinder;

		public FishFinderDataProvider(FishFinder fishFinder)
		{
			m_fishFinder = fishFinder;
		}
		
		public string GetName()
		{
			return m_fishFinder.XmlModel.Title;
		}
		
		public ItemParameterGUI[] GetParams()
		{
			List<ItemParameterGUI> paramsList = new List<ItemParameterGUI>();
			
			// ProbabilityBonus is matched against three thresholds paired with four localization
			// keys, one more key than thresholds. The helper returns a key, which is then
			// translated. Keep that one-extra relation when editing either array, as the rod
			// action range is built the same way.
			string accuracy = ShopAndInventoryHelper.GetValueDescriptionFromRange(m_fishFinder.XmlModel.ProbabilityBonus,
				new float[] { 100.0f, 240.0f, 300.0f },
				new string[] { "IDS_ITEM_DESC_FISHFINDER_ACCURACY_1", "IDS_ITEM_DESC_FISHFINDER_ACCURACY_2", "IDS_ITEM_DESC_FISHFINDER_ACCURACY_3", "IDS_ITEM_DESC_FISHFINDER_ACCURACY_4" });
			paramsList.Add(new ItemParameterGUI(Localization.Translate(accuracy)));

			return paramsList.ToArray();
		}
		
		public ItemParameterGUI[] GetDetails()
		{
			// No details are offered; null goes to the details sheet helper.
			return null;
		}
		
		public void GetCost(out int amount, out Currency currency)
		{
			ShopAndInventoryHelper.ExtractCost(m_fishFinder.XmlModel.Cost, out amount, out currency);
		}
		
		public UnlockConditionVariants GetUnlockConditions()
		{
			return m_fishFinder.UnlockConditionVariants;
		}
		
		public Asset GetImageAsset()
		{
			return m_fishFinder.XmlModel.Image;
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
