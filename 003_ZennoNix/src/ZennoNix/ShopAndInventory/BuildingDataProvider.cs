/*
 * Turns a catalog building into cell data, mostly by describing each of its abilities as one
 * translated line. GetParams walks the building's abilities in order and tests each one's runtime
 * type. It then sends the ability to the matching GetParamsForAbility overload, which returns a
 * one-element array that is appended to the result. A building with three known abilities
 * therefore yields three lines, in the same order. An ability of any other type adds nothing and
 * is reported through an assertion. Buildings have no details, texture, roe icon or broken state.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using iGUI;
using ZennoNix.Catalog.XMLModel;
using Building = ZennoNix.Catalog.Building;
using ZennoNix.Catalog;

namespace ZennoNix.ShopAndInventory
{
	public class BuildingDataProvider : IItemCellDataProvider
	{
		private Building m_building;
		
		public BuildingDataProvider(Building building)
		{
			m_building = building;
		}
		
		private ItemParameterGUI[] GetParamsForAbility(BaitGeneration ability)
		{
			// The (int) cast drops any fractional part of Amount, so 2.9 shows as 2. The shared
			// helper turns the collection period into text.
			string abilityDesc = Localization.Translate("IDS_ITEM_DESC_BUILDING_BAIT_GENERATION", (int)ability.Amount, ability.GeneratedBaits.Title, ShopAndInventoryHelper.GetCollectionPeriodString(ability.CollectionPeriod));
			return new ItemParameterGUI[] { new ItemParameterGUI(abilityDesc) };
		}
		
		private ItemParameterGUI[] GetParamsForAbility(CoinsIncome ability)
		{
			string abilityDesc = Localization.Translate("IDS_ITEM_DESC_BUILDING_COINS_INCOME", (int)ability.IncomeAmount, ShopAndInventoryHelper.GetCollectionPeriodString(ability.CollectionPeriod));
			// The Coins argument attaches a currency to this line, as the energy, stamina and food
			// lines do with theirs.
			return new ItemParameterGUI[] { new ItemParameterGUI(abilityDesc, Currency.Coins) };
		}
		
		private ItemParameterGUI[] GetParamsForAbility(FishBreedingUnlock ability)
		{
			// The flags are checked in a fixed order and the first true one decides the text, so
			// an ability that allows both storing and breeding is described only as storing. If no
			// flag is set, abilityDesc stays null and the assertion below reports it.
			string abilityDesc = null;
			if (ability.AllowToStore)
			{
				abilityDesc = Localization.Translate("IDS_ITEM_DESC_BUILDING_BREEDING_UNLOCK_1");
			}
			else if (ability.AllowToBreed)
			{
				abilityDesc = Localization.Translate("IDS_ITEM_DESC_BUILDING_BREEDING_UNLOCK_2");
			}
			else if (ability.AllowToRemove)
			{
				abilityDesc = Localization.Translate("IDS_ITEM_DESC_BUILDING_BREEDING_UNLOCK_3");
			}
			IxleNor.Debug.Assert(abilityDesc != null, "Unhandled fish breeding ability", "ability: {0}", ability);
			
			return new ItemParameterGUI[] { new ItemParameterGUI(abilityDesc) };
		}
		
		private ItemParameterGUI[] GetParamsForAbility(LootCollectionUnlock ability)
		{
			string abilityDesc = Localization.Translate("IDS_ITEM_DESC_BUILDING_LOOT_UNLOCK");
			return new ItemParameterGUI[] { new ItemParameterGUI(abilityDesc) };
		}
		
		private ItemParameterGUI[] GetParamsForAbility(MaximumClientsBonus ability)
		{
			string abilityDesc = Localization.Translate("IDS_ITEM_DESC_BUILDING_MAX_CLIENTS_BONUS", ability.Value);
			return new ItemParameterGUI[] { new ItemParameterGUI(abilityDesc) };
		}
		
		private ItemParameterGUI[] GetParamsForAbility(MaximumEnergyBonus ability)
		{
			string abilityDesc = Localization.Translate("IDS_ITEM_DESC_BUILDING_MAX_ENERGY_BONUS", ability.Value);
			return new ItemParameterGUI[] { new ItemParameterGUI(abilityDesc, Currency.Energy ) };
		}
		
		private ItemParameterGUI[] GetParamsForAbility(RecordsUnlock ability)
		{
			string abilityDesc = Localization.Translate("IDS_ITEM_DESC_BUILDING_RECORDS_UNLOCK");
			return new ItemParameterGUI[] { new ItemParameterGUI(abilityDesc) };
		}
		
		public string GetName()
		{
			return m_building.XmlModel.Name;
		}
		
		public ItemParameterGUI[] GetParams()
		{
			List<ItemParameterGUI> paramsList = new List<ItemParameterGUI>();
			foreach (var abilityBase in m_building.Abilities)
			{
				// Each branch casts to the concrete type so that the compiler picks the matching
				// overload. Overloads are chosen at compile time, not by the runtime type of
				// abilityBase, which is why the explicit type tests are needed.
				if (abilityBase is BaitGeneration)
				{
					var ability = abilityBase as BaitGeneration;
					paramsList.AddRange(GetParamsForAbility(ability));
				}
				else if (abilityBase is CoinsIncome)
				{
					CoinsIncome ability = abilityBase as CoinsIncome;
					paramsList.AddRange(GetParamsForAbility(ability));
				}
				else if (abilityBase is FishBreedingUnlock)
				{
					FishBreedingUnlock ability = abilityBase as FishBreedingUnlock;
					paramsList.AddRange(GetParamsForAbility(ability));
				}
				else if (abilityBase is LootCollectionUnlock)
				{
					var ability = abilityBase as LootCollectionUnlock;
					paramsList.AddRange(GetParamsForAbility(ability));
				}
				else if (abilityBase is MaximumClientsBonus)
				{
					var ability = abilityBase as MaximumClientsBonus;
					paramsList.AddRange(GetParamsForAbility(ability));
				}
				else if (abilityBase is MaximumEnergyBonus)
				{
					var ability = abilityBase as MaximumEnergyBonus;
					paramsList.AddRange(GetParamsForAbility(ability));
				}
				else if (abilityBase is RecordsUnlock)
				{
					var ability = abilityBase as RecordsUnlock;
					paramsList.AddRange(GetParamsForAbility(ability));
				}
				else
				{
					// An unknown ability type contributes no line; the assertion carries its type
					// and value for diagnosis.
					IxleNor.Debug.Assert(false, "Unhandled ability", "ability:{0}, {1}", abilityBase.GetType(), abilityBase);
				}
			}
			return paramsList.ToArray();
		}
		
		public ItemParameterGUI[] GetDetails()
		{
			// This null is passed on as the details content when the details sheet opens.
			return null;
		}
		
		public void GetCost(out int amount, out Currency currency)
		{
			ShopAndInventoryHelper.ExtractCost(m_building.XmlModel.Cost, out amount, out currency);
		}
		
		public UnlockConditionVariants GetUnlockConditions()
		{
			return m_building.UnlockConditionVariants;
		}
		
		public Asset GetImageAsset()
		{
			return m_building.XmlModel.Image;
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
