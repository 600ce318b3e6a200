/*
 * Static helpers that turn cost, unlock-condition and item data into text for the shop and
 * inventory screens, mostly by adding lines and buttons to an action sheet. A buyable entity's
 * sheet gets three parts in order: any extra lock reasons, a not-enough-funds label with a button
 * for the missing currency, and one or more long lines per failed unlock term sorted by term type.
 * Unlock checks read the current profile from the UserProfileManager singleton and keep only the
 * first result. Other helpers format collection periods, pick a description from value ranges and
 * list the fish species a bait or lure suits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxleNor;
using iGUI;
using ZennoNix.Catalog.XMLModel;
using FishSpecies = ZennoNix.Catalog.FishSpecies;
using Quest = ZennoNix.Catalog.Quest;
using Sponsor = ZennoNix.Catalog.Sponsor;
using ZennoNix.UserProfile;
using ZennoNix.Catalog;

namespace ZennoNix.ShopAndInventory
{
    public class ShopAndInventoryHelper
    {
        #region Cost
        private void debug()
        {
        }

        /// <summary>
        /// Splits a Cost into its amount and currency by delegating to UserProfileResourcesHelper.
        /// </summary>
        public static void ExtractCost(Cost cost, out int amount, out Currency currency)
        {
            UserProfileResourcesHelper.ExtractCost(cost, out amount, out currency);
        }
        #endregion

        #region Local Status
        /// <summary>
        /// Returns null when there are no locks or no variants, which callers read as nothing to
        /// show. Otherwise it checks the variants against the current profile and returns only the
        /// first result.
        /// </summary>
        public static UnlockConditionCheckingResult CheckUnlockConditionVariantsNullable(UnlockConditionVariants locks)
        {
            if (locks != null && locks.ConditionVariants.Length > 0)
            {
                UPProfile profile = GameObjectGameSingleton<UserProfileManager>.GetInstance().GetProfile().Profile;
                return UnlockConditionChecker.CheckUnlockCondition(locks, profile)[0];
            }
            return null;
        }
#endregion

        #region Locked Button Title
        /// <summary>
        /// Returns an empty string for a null result. Otherwise it returns the short text of the
        /// failed term with the lowest type and appends "..." when more than one term failed. Two
        /// failed terms, for example, give the first one's text followed by "...".
        /// </summary>
        public static string GetLockedButtonTitle(UnlockConditionCheckingResult checkResult)
        {
            if (checkResult == null)
            {
                return string.Empty;
            }
            // The query is deferred and runs twice, once for FirstOrDefault and once for Count.
            // orderby is stable, so terms of equal type keep their original order.
            IOrderedEnumerable<IUCTerm> failedTerms = from term in checkResult.Terms
                                                     where !term.Result
                                                     orderby term.Type
                                                     select term;
            string str = string.Empty;
            IUCTerm firstFailedTerm = failedTerms.FirstOrDefault<IUCTerm>();
            if (firstFailedTerm != null)
            {
                str = GetShortTextForTerm(firstFailedTerm);
                if (failedTerms.Count<IUCTerm>() > 1)
                {
                    str += "...";
                }
            }
            return str;
        }

#endregion

        #region ActionSheet with info about unlock conditions
        /// <summary>
        /// Level and neighbour terms show their required value, while sponsor and item terms show
        /// the name or title of their first required entry. Quest terms get one fixed string.
        /// Buy-for-money and unknown types raise an assertion and return an empty string.
        /// </summary>
        public static string GetShortTextForTerm(IUCTerm term)
        {
            string str = string.Empty;
            UCTermType type = term.Type;
            switch (type)
            {
                case UCTermType.UCTT_LEVEL:
                    {
                        UCTermLevel level = term as UCTermLevel;
                        Debug.Assert(level != null);
                        str = Localization.Translate("IDS_UNLOCK_CONDITION_LEVEL_SHORT", new object[] { level.RequiredValue });
                        break;
                    }
                case UCTermType.UCTT_NEIGHBOURSNUMBER:
                    {
                        UCTermNeighboursNumber number = term as UCTermNeighboursNumber;
                        Debug.Assert(number != null);
                        str = Localization.Translate("IDS_UNLOCK_CONDITION_NEIGHBOURSNUMBER_SHORT", new object[] { number.RequiredValue });
                        break;
                    }
                case UCTermType.UCTT_SPONSORS:
                    {
                        UCTermSponsors sponsors = term as UCTermSponsors;
                        Debug.Assert(sponsors != null);
                        // Only the first required sponsor is named in the short form;
                        // GetLongTextForTerm lists them all.
                        Sponsor sponsor = sponsors.RequiredSponsors.FirstOrDefault<Sponsor>();
                        Debug.Assert(sponsor != null);
                        str = sponsor.XmlModel.Name;
                        break;
                    }
                case UCTermType.UCTT_ITEMS:
                    {
                        UCTermItems items = term as UCTermItems;
                        Debug.Assert(items != null);
                        BaseInventoryItem item = items.RequiredItems.FirstOrDefault<BaseInventoryItem>();
                        Debug.Assert(item != null);
                        str = item.Title;
                        break;
                    }
                case UCTermType.UCTT_QUEST:
                    {
                        str = Localization.Translate("IDS_UNLOCK_CONDITION_QUEST_SHORT");
                        break;
                    }
                case UCTermType.UCTT_BUYFORMONEY:
                default:
                    {
                        Debug.Assert(false, "Unhandled unlock condition term", "term:{0}", new object[] { term });
                        break;
                    }
            }
            return str;
        }

        /// <summary>
        /// Returns one line for a level or neighbour term, and one line per required sponsor, item
        /// or quest for those term types. Buy-for-money and unknown types raise an assertion and
        /// give an empty array.
        /// </summary>
        public static string[] GetLongTextForTerm(IUCTerm term)
        {
            List<string> list = new List<string>();
            UCTermType type = term.Type;
            switch (type)
            {
                case UCTermType.UCTT_LEVEL:
                    {
                        UCTermLevel level = term as UCTermLevel;
                        Debug.Assert(level != null);
                        list.Add(Localization.Translate("IDS_UNLOCK_CONDITION_LEVEL_LONG", new object[] { level.RequiredValue }));
                        break;
                    }
                case UCTermType.UCTT_NEIGHBOURSNUMBER:
                    {
                        UCTermNeighboursNumber number = term as UCTermNeighboursNumber;
                        Debug.Assert(number != null);
                        // A required value of 1 selects the _LONG_1 key, and any other value, such
                        // as 3, selects _LONG_2.
                        list.Add(Localization.Translate(number.RequiredValue == 1 ? "IDS_UNLOCK_CONDITION_NEIGHBOURSNUMBER_LONG_1" : "IDS_UNLOCK_CONDITION_NEIGHBOURSNUMBER_LONG_2", new object[] { number.RequiredValue }));
                        break;
                    }
                case UCTermType.UCTT_SPONSORS:
                    {
                        UCTermSponsors sponsors = term as UCTermSponsors;
                        Debug.Assert(sponsors != null);
                        foreach (Sponsor sponsor in sponsors.RequiredSponsors)
                        {
                            list.Add(Localization.Translate("IDS_UNLOCK_CONDITION_SPONSORS_LONG", new object[] { sponsor.XmlModel.Name }));
                        }
                        break;
                    }
                case UCTermType.UCTT_ITEMS:
                    {
                        UCTermItems items = term as UCTermItems;
                        Debug.Assert(items != null);
                        foreach (BaseInventoryItem item in items.RequiredItems)
                        {
                            list.Add(Localization.Translate("IDS_UNLOCK_CONDITION_ITEM_LONG", new object[] { item.Title }));
                        }
                        break;
                    }
                case UCTermType.UCTT_QUEST:
                    {
                        UCTermQuests quests = term as UCTermQuests;
                        Debug.Assert(quests != null);
                        foreach (Quest quest in quests.RequiredQuests)
                        {
                            list.Add(Localization.Translate("IDS_UNLOCK_CONDITION_QUEST_LONG", new object[] { quest.XmlModel.Name }));
                        }
                        break;
                    }
                case UCTermType.UCTT_BUYFORMONEY:
                default:
                    {
                        Debug.Assert(false, "Unhandled unlock condition term", "term:{0}", new object[] { term });
                        break;
                    }
            }
            return list.ToArray();
        }

        /// <summary>
        /// A null result leaves the sheet untouched. Otherwise every line of every failed term is
        /// added as a label, in term-type order.
        /// </summary>
        public static void FillActionSheetForCheckResult(UnlockConditionCheckingResult checkResult, iGUISmartPrefab_ActionSheet sheet)
        {
            if (checkResult == null)
            {
                return;
            }
            IOrderedEnumerable<IUCTerm> failedTerms = from term in checkResult.Terms
                                                     where !term.Result
                                                     orderby term.Type
                                                     select term;
            foreach (IUCTerm failedTerm in failedTerms)
            {
                string[] lines = GetLongTextForTerm(failedTerm);
                foreach (string str in lines)
                {
                    sheet.AddLabel(str);
                }
            }
        }

        /// <summary>
        /// This overload splits the Cost into amount and currency, then follows the same path as
        /// the overload below.
        /// </summary>
        public static void FillActionSheetWithCostCheck(iGUISmartPrefab_ActionSheet sheet, Cost buyCost, Action getShinersAction, Action getCoinsAction)
        {
            int amount;
            Currency currency;
            ExtractCost(buyCost, out amount, out currency);
            FillActionSheetWithCostCheck(sheet, amount, currency, getShinersAction, getCoinsAction);
        }

        public static void FillActionSheetWithCostCheck(iGUISmartPrefab_ActionSheet sheet, int costAmount, Currency costCurrency, Action getShinersAction, Action getCoinsAction)
        {
            // When the profile can afford the cost, nothing is added to the sheet.
            bool costMet = GameObjectGameSingleton<UserProfileManager>.GetInstance().Resource.HaveEnoughMoneyOrCoins(costAmount, costCurrency);
            if (!costMet)
                {
                sheet.AddLabel(Localization.Translate("IDS_UNLOCK_CONDITION_NO_MONEY"));
                FillActionSheetWithGetMoreMoneyOrCoinsButton(sheet, costAmount, costCurrency, getShinersAction, getCoinsAction);
            }
        }

        /// <summary>
        /// Money gets a get-shiners button and Coins a get-coins button; any other currency adds no
        /// button. Each button dismisses the sheet before running its action, and a null action
        /// only dismisses.
        /// </summary>
        public static void FillActionSheetWithGetMoreMoneyOrCoinsButton(iGUISmartPrefab_ActionSheet sheet, int costAmount, Currency costCurrency, Action getShinersAction, Action getCoinsAction)
        {
            if (costCurrency == Currency.Money)
            {
                sheet.AddButton(Localization.Translate("IDS_BUTTON_GET_SHINERS"), string.Empty, costCurrency, true, () =>
                {
                    sheet.Dismiss();
                    if (getShinersAction != null)
                    {
                        getShinersAction();
                    }
                });
            }
            else
            {
                if (costCurrency == Currency.Coins)
                {
                    sheet.AddButton(Localization.Translate("IDS_BUTTON_GET_COINS"), string.Empty, costCurrency, true, () =>
                    {
                        sheet.Dismiss();
                        if (getCoinsAction != null)
                        {
                            getCoinsAction();
                        }
                    });
                }
            }
        }

        /// <summary>
        /// A null array adds nothing. Otherwise each reason adds its long description as one label.
        /// </summary>
        public static void FillActionSheetWithAdditionalLocks(iGUISmartPrefab_ActionSheet sheet, AdditionalLockReason[] additionalLocks)
        {
            if (additionalLocks != null)
            {
                foreach (AdditionalLockReason lockReason in additionalLocks)
                {
                    sheet.AddLabel(lockReason.LongDescription);
                }
            }
        }

        public static void FillActionSheetWithLockConditionsCheck(iGUISmartPrefab_ActionSheet sheet, UnlockConditionVariants lockConditions)
        {
            UnlockConditionCheckingResult checkResult = ShopAndInventoryHelper.CheckUnlockConditionVariantsNullable(lockConditions);
            FillActionSheetForCheckResult(checkResult, sheet);
        }

        /// <summary>
        /// The sheet is filled in a fixed order: additional locks, then the funds check, then
        /// unlock conditions.
        /// </summary>
        public static void FillActionSheetForBuyableEntity(iGUISmartPrefab_ActionSheet sheet, AdditionalLockReason[] additionalLocks, UnlockConditionVariants lockConditions, Cost buyCost, Action getShinersAction, Action getCoinsAction)
        {
            FillActionSheetWithAdditionalLocks(sheet, additionalLocks);
            FillActionSheetWithCostCheck(sheet, buyCost, getShinersAction, getCoinsAction);
            FillActionSheetWithLockConditionsCheck(sheet, lockConditions);
        }

        public static void FillActionSheetForBuyableEntity(iGUISmartPrefab_ActionSheet sheet, AdditionalLockReason[] additionalLocks, UnlockConditionVariants lockConditions, int costAmount, Currency costCurrency, Action getShinersAction, Action getCoinsAction)
        {
            FillActionSheetWithAdditionalLocks(sheet, additionalLocks);
            FillActionSheetWithCostCheck(sheet, costAmount, costCurrency, getShinersAction, getCoinsAction);
            FillActionSheetWithLockConditionsCheck(sheet, lockConditions);
        }
#endregion

        #region Description Strings
        /// <summary>
        /// collectionPeriod is in minutes. At most two units are shown, largest first. Days and
        /// hours are always added when present, and minutes and seconds only while fewer than two
        /// units have been added. 1530 gives 1 day and 1 hour, 90 gives 1 hour and 30 minutes, and
        /// 0.5 gives 30 seconds. Zero or negative input yields an empty string.
        /// </summary>
        public static string GetCollectionPeriodString(float collectionPeriod)
        {
            string str = string.Empty;
            int num = 0;
            TimeSpan span = TimeSpan.FromMinutes((double)collectionPeriod);
            if (span.Days > 0)
            {
                str = str + Localization.Translate("IDS_ITEM_DESC_COLLECTION_PERIOD_DAYS", new object[] { span.Days });
                num++;
            }
            if (span.Hours > 0)
            {
                str = str + Localization.Translate("IDS_ITEM_DESC_COLLECTION_PERIOD_HOURS", new object[] { span.Hours });
                num++;
            }
            if (num < 2 && span.Minutes > 0)
            {
                str = str + Localization.Translate("IDS_ITEM_DESC_COLLECTION_PERIOD_MINUTES", new object[] { span.Minutes });
                num++;
            }
            if (num < 2 && span.Seconds > 0)
            {
                str = str + Localization.Translate("IDS_ITEM_DESC_COLLECTION_PERIOD_SECONDS", new object[] { span.Seconds });
                num++;
            }
            // Trim removes any whitespace that the joined translations leave at the ends.
            return str.Trim();
        }

        /// <summary>
        /// Returns the description of the first border that is at or above the value, or the last
        /// description when the value exceeds every border. With borders {10, 20} and three
        /// descriptions, 5 and 10 give the first, 15 the second and 25 the third. Empty borders
        /// always give the single description.
        /// </summary>
        public static string GetValueDescriptionFromRange(float value, float[] rangeBorders, string[] rangeDescriptions)
        {
            IxleNor.Debug.Assert((rangeBorders != null) && (rangeDescriptions != null), "Invalid arguments", "borders: {0} descriptions:{1}", new object[] { rangeBorders, rangeDescriptions });
            IxleNor.Debug.Assert(rangeDescriptions.Length == (rangeBorders.Length + 1), "Invalid descriptions count. Should be borders.Length + 1", "bounds: {0} descriptions:{1}", new object[] { rangeBorders, rangeDescriptions });
            int index = 0;
            while (index < rangeBorders.Length)
            {
                if (value <= rangeBorders[index])
                {
                    return rangeDescriptions[index];
                }
                index++;
            }
            return rangeDescriptions[rangeDescriptions.Length - 1];
        }
#endregion

        #region Details
        /// <summary>
        /// Asserts that the item is Transport, Support or Cloth. It returns one "already owned"
        /// reason when the inventory holds an item of that type, and null otherwise, which
        /// FillActionSheetWithAdditionalLocks skips.
        /// </summary>
        public static AdditionalLockReason[] GetAdditionalLocksForPropertyItem(BaseInventoryItem item)
        {
            IxleNor.Debug.Assert(((item is Transport) || (item is Support)) || (item is Cloth), "Unhandled item type", "item:{0}", new object[] { item });
            UserProfileInventoryManager inventory = GameObjectGameSingleton<UserProfileManager>.GetInstance().Inventory;
            if (inventory.HaveItemOfType(item))
            {
                return new AdditionalLockReason[] { new AdditionalLockReason(Localization.Translate("IDS_UNLOCK_CONDITION_ALREADY_OWNED_SHORT"), Localization.Translate("IDS_UNLOCK_CONDITION_ALREADY_OWNED_LONG")) };
            }
            return null;
        }

        public static void FillActionSheetWithDetailsAndShow(iGUISmartPrefab_ActionSheet sheet, ItemParameterGUI[] details, UnityEngine.Rect buttonRect)
        {
            // A null or empty detail list dismisses the sheet instead of showing it empty.
            if ((details == null) || (details.Length == 0))
            {
                sheet.Dismiss();
            }
            else
            {
                // The element count is reset to zero before the new labels are added.
                sheet.SetElementsCount(0);
                foreach (ItemParameterGUI detail in details)
                {
                    sheet.AddLabel(detail.Text);
                }
                // The sheet is sized to its labels before being positioned against the button's
                // rect.
                sheet.AutoSize();
                sheet.SetPosition(buttonRect);
            }
        }

        /// <summary>
        /// Sorts non-monster species into two groups by multiplier. Best-for species are at or
        /// above the best-for constant, and used-for species are at or above the used-for constant
        /// but below best-for. Species below used-for are left out. Each non-empty group gets a
        /// translated header followed by the species names, in the order of Multipliers.
        /// </summary>
        public static ItemParameterGUI[] GetFishDetailsForBaitsOrLures(FishSpeciesProbabilityWeights weights)
        {
            List<ItemParameterGUI> list = new List<ItemParameterGUI>();
            IEnumerable<KeyValuePair<FishSpecies, float>> bestFor = from x in weights.Multipliers
                                                                       where !x.Key.XmlModel.IsMonster && (x.Value >= ProfileManagerConstants.BestForFishSpecieMultiplier)
                                                                       select x;
            IEnumerable<KeyValuePair<FishSpecies, float>> usedFor = from x in weights.Multipliers
                                                                        where !x.Key.XmlModel.IsMonster && ((x.Value >= ProfileManagerConstants.UsedForFishSpecieMultiplier) && (x.Value < ProfileManagerConstants.BestForFishSpecieMultiplier))
                                                                        select x;
            // Count runs the deferred query once, and the foreach below runs it again.
            if (bestFor.Count<KeyValuePair<FishSpecies, float>>() > 0)
            {
                list.Add(new ItemParameterGUI(Localization.Translate("IDS_ITEM_DETAILS_BAITS_LURES_BEST_FOR")));
                foreach (KeyValuePair<FishSpecies, float> pair in bestFor)
                {
                    FishSpecies key = pair.Key;
                    list.Add(new ItemParameterGUI(key.XmlModel.Name));
                }
            }
            if (usedFor.Count<KeyValuePair<FishSpecies, float>>() > 0)
            {
                list.Add(new ItemParameterGUI(Localization.Translate("IDS_ITEM_DETAILS_BAITS_LURES_USED_FOR")));
                foreach (KeyValuePair<FishSpecies, float> pair in usedFor)
                {
                    FishSpecies key = pair.Key;
                    list.Add(new ItemParameterGUI(key.XmlModel.Name));
                }
            }
            return list.ToArray();
        }

        #endregion
    }
}
