/*
 * Finds catalog items that a change to a profile unlocks. It clones the profile, changes the clone
 * (one level lower, or with one extra sponsor), and compares unlock checks on the two versions. It
 * can also list the items whose conditions name a given sponsor, and it can test whether a profile
 * owns every sponsor that a set of conditions names. Lists of items come back sorted by price,
 * most expensive first.
 */
using ZennoNix.Catalog;
using ZennoNix.Catalog.XMLModel;
using UnlockCondition = ZennoNix.Catalog.UnlockCondition;
using Sponsor = ZennoNix.Catalog.Sponsor;
using System;
using System.Collections.Generic;
using System.Linq;
using ZennoNix.UserProfile;
using IxleNor;

namespace ZennoNix
{
	class UnlockedItemsSearcher
	{
		static log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(UnlockedItemsSearcher));
		/// <summary>
		/// Example: at level 5 the clone drops to level 4, and the result is the items that pass at
		/// 5 but fail at 4. At level 0 there is no lower level, so the result is an empty array.
		/// </summary>
		public static BaseInventoryItem[] SearchUnlockedItems(UPProfile profile)
		{
			UPProfile testProfile = profile.CloneProfile();
			if (testProfile.Level > 0)
				testProfile.Level -= 1;
			else
				return new BaseInventoryItem[0];
			List<BaseInventoryItem> items = GetNewItems(testProfile, profile);
			return SortItemsByPrice(items);
		}

		public static BaseInventoryItem[] SearchSponsorUnlockedItems(UPProfile profile, Sponsor sponsor)
		{
			// The sponsor must not be owned yet; otherwise both profiles would match and the
			// result would be empty. Here the original profile is the "old" side and the clone
			// with the added sponsor is the "new" side.
			Debug.Assert(!profile.Sponsors.IsObjectExists(sponsor.XmlModel.id));
			UPProfile testProfile = profile.CloneProfile();
			testProfile.Sponsors.AddObject(sponsor);
			
			List<BaseInventoryItem> items = GetNewItems(profile, testProfile);
			
			return SortItemsByPrice(items);
		}
		
		public static BaseInventoryItem[] GetSponsoredItems(Sponsor sponsor)
		{
			List<BaseInventoryItem> items = new List<BaseInventoryItem>();
			foreach(BaseInventoryItem item in CatalogManager.Shared.InventoryManager.GetAllItems())
			{
				Debug.Assert(item.UnlockConditionVariants.ConditionVariants.Length <= 1);
				if(item.UnlockConditionVariants.ConditionVariants.Length == 0)
					continue;
				// An item matches if any condition in its variant is a SponsortsCondition whose
				// sponsor list contains this sponsor's id.
				if(Array.Exists(item.UnlockConditionVariants.ConditionVariants, variant => 
					Array.Exists(variant.Conditions, condition => 
						condition is SponsortsCondition && 
						Array.Exists(((SponsortsCondition)condition).Sponsors, sponsorObj => sponsorObj.XmlModel.id.Equals(sponsor.XmlModel.id)))))
					items.Add(item);
			}
			LOG.Debug("GetSponsoredItems: " + sponsor.XmlModel.id + "/" + items.Count);
			
			return SortItemsByPrice(items);
		}

		private static BaseInventoryItem[] SortItemsByPrice(List<BaseInventoryItem> items) {
			// Items are ordered by Money, highest first, and ties are broken by Coins, highest
			// first. Example: Money 10 with Coins 0 comes before Money 5 with Coins 100, and at
			// Money 5, Coins 50 comes before Coins 20.
			items.Sort((x, y) => x.Cost.XmlModel.Money != y.Cost.XmlModel.Money ? y.Cost.XmlModel.Money.CompareTo(x.Cost.XmlModel.Money) : y.Cost.XmlModel.Coins.CompareTo(x.Cost.XmlModel.Coins));
			return items.ToArray();
		}

		private static List<BaseInventoryItem> GetNewItems(UPProfile oldProfile, UPProfile newProfile)
		{
			List<BaseInventoryItem> items = new List<BaseInventoryItem>();
			foreach(BaseInventoryItem item in CatalogManager.Shared.InventoryManager.GetAllItems())
			{
				Debug.Assert(item.UnlockConditionVariants.ConditionVariants.Length <= 1);
				if(item.UnlockConditionVariants.ConditionVariants.Length == 0)
					continue;
				// Only the first check result is read, which relies on the single-variant
				// assertion above. An item counts as new when it passes for the new profile and
				// fails for the old one.
				if(UnlockConditionChecker.CheckUnlockCondition(item.UnlockConditionVariants, newProfile)[0].Result && 
				   !UnlockConditionChecker.CheckUnlockCondition(item.UnlockConditionVariants, oldProfile)[0].Result)
					items.Add(item);
			}
			return items;
		}

		/// <summary>
		/// Returns false on the first sponsor, named in any SponsortsCondition, that the profile
		/// lacks by id. Other condition types are ignored, and an empty variant list gives true.
		/// </summary>
		public static bool IsProfileHasSponsorsForUnlockConditionVariants(UPProfile profile, 
		                                                                  UnlockConditionVariants unlockConditionVariants)
		{
			foreach (UnlockCondition variant in unlockConditionVariants.ConditionVariants)
			{
				foreach (object condition in variant.Conditions)
				{
					if (condition is SponsortsCondition)
					{
						foreach (Sponsor conditionSponsor in ((SponsortsCondition)condition).Sponsors)
						{
							if (!Array.Exists(profile.Sponsors.Objects, sponsor => sponsor.XmlModel.id.Equals(conditionSponsor.XmlModel.id))) {
								return false;
							}
						}											
					}	
				}
			}
			return true;
		}			
		
	}
}
