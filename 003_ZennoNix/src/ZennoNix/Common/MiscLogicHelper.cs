/*
 * Static pricing and text helpers over catalog data that keep no state: a fish sell price scaled
 * by weight against the species mean, a stock price scaled by count and a collection bonus, and
 * localized tournament victory text.
 */
using System;
using UnityEngine;
using iGUI;
using ZennoNix.Catalog;

namespace ZennoNix.Common
{
    public static class MiscLogicHelper
    {
        /// <summary>
        /// Multiplier applied to the sell price of a fish carrying roe.
        /// </summary>
        const float FishPriceIfHardRoeMult = 5f;
        /// <summary>
        /// Multiplier applied to a stock sale when the collection is complete.
        /// </summary>
        const float FishStockBonusIfCollectionComplete = 5f;

        public static float GetFishSellPrice(FishSpecies specie, float weight, bool hasRoe)
        {
            float meanWeight = GetSpecieMeanWeight(specie);

            // Price scales linearly with weight relative to the mean: SellingPrice 10, weight 3
            // and mean 2 give 15, and 75 with roe.
            float fishSellPrice = specie.XmlModel.SellingPrice * weight / meanWeight;
            
            if (hasRoe)
            {
                fishSellPrice *= FishPriceIfHardRoeMult;
            }

            // Rounded up to a whole amount, so 12.1 becomes 13.
            return Mathf.Ceil(fishSellPrice);
        }

        public static float GetSpecieMeanWeight(FishSpecies specie)
        {
            // Mean weight is the product of the distribution's scale and shape parameters.
            return specie.XmlModel.WeightDistribution.Scale *
                   specie.XmlModel.WeightDistribution.Shape;
        }
                
        public static void GetFishStockPrice(FishSpecies specie, bool collectionComplete, int count, out float amount, out Currency currency)
        {
            amount = 0f;
            currency = Currency.Coins;
            
            // Coins take precedence, and Money is used only when Coins is not positive; with
            // neither positive, the result is 0 Coins.
            if (specie.XmlModel.StockSellingPrice.Cost.Coins > 0)
            {
                amount = specie.XmlModel.StockSellingPrice.Cost.Coins;
                currency = Currency.Coins;
            }
            else if (specie.XmlModel.StockSellingPrice.Cost.Money > 0)
            {
                amount = specie.XmlModel.StockSellingPrice.Cost.Money;
                currency = Currency.Money;
            }

            // Example: Money 3, count 4 and a complete collection give 3 * 4 * 5 = 60 Money.
            amount = amount * count;

            if (collectionComplete)
            {
                amount = amount * FishStockBonusIfCollectionComplete;
            }
        }
        
        public static string GetTournamentVictoryConditionText(Tournament tournament)
        {
            // Stays empty when the victory term matches none of the checked types.
            string victoryConditionText = string.Empty;
            if (tournament.VictoryTerm is TotalFishesWeight)
            {
                victoryConditionText = Localization.Translate("IDS_TOTAL_FISH_WEIGHT");
            }
            else if (tournament.VictoryTerm is TotalFishSpeciesesWeight)
            {
                TotalFishSpeciesesWeight totalFishSpeciesesWeight = (TotalFishSpeciesesWeight)tournament.VictoryTerm;
                // The translated template receives the species name as its single format argument.
                victoryConditionText = String.Format(Localization.Translate("IDS_WEIGHT_OF_ALL"), totalFishSpeciesesWeight.FishSpecies.XmlModel.Name);           
            }
            else if (tournament.VictoryTerm is SpeciesNumber)
            {
                victoryConditionText = Localization.Translate("IDS_TOTAL_SPICIES_COUNT");
            }
            else if (tournament.VictoryTerm is HighestFishWeight)
            {
                victoryConditionText = Localization.Translate("IDS_HIGHEST_FISH_WEIGHT");
            }
            else if (tournament.VictoryTerm is HighestFishSpeciesWeight)
            {
                HighestFishSpeciesWeight highestFishSpeciesWeight = (HighestFishSpeciesWeight)tournament.VictoryTerm;
                victoryConditionText = String.Format(Localization.Translate("IDS_HIGHEST_WEIGHT_OF"), highestFishSpeciesWeight.FishSpecies.XmlModel.Name);
            }
            return victoryConditionText;
        }
    }
}
