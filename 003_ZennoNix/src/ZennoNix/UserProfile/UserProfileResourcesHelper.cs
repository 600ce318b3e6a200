/*
 * Reads, checks and changes a profile's Coins and Money balances. Each operation comes in two
 * forms: a catalog Cost, which may hold both currencies and is multiplied by a count, and a single
 * amount with its currency. Shortfalls are reported through IxleNor.Debug.Assert, and deductions
 * and additions apply only positive amounts.
 */
using System;
using ZennoNix.Catalog.XMLModel;
using iGUI;
using ZennoNix.ShopAndInventory;
using UnityEngine;

namespace ZennoNix.UserProfile
{
    static public class UserProfileResourcesHelper
    {
		/// <summary>
		/// Each currency is checked separately against its price times count. Example: a Cost of 20
		/// Coins with count 3 needs at least 60 coins.
		/// </summary>
		public static void AssertHaveEnoughMoneyOrCoins(UPProfile profile, Cost cost, int count)
		{
			if (cost.Coins > 0)
			{
				IxleNor.Debug.Assert(profile.Coins >= ((int)cost.Coins) * count,
					string.Format("Not enough coins. Need: {0}({1}x{2}) Have: {3}", cost.Coins * count, count, cost.Coins, profile.Coins));
			}

			if (cost.Money > 0)
			{
				IxleNor.Debug.Assert(profile.Money >= ((int)cost.Money) * count,
					string.Format("Not enough shiners. Need: {0}({1}x{2}) Have: {3}", cost.Money * count, count, cost.Money, profile.Money));
			}
		}

		public static void DeductCost(UPProfile profile, Cost cost, int count)
		{
			if (cost.Coins > 0)
			{
				// The price is multiplied by count before the int cast, so any fractional part is
				// dropped only after multiplying.
				profile.Coins -= (int)(cost.Coins * count);
			}
			if (cost.Money > 0)
			{
				profile.Money -= (int)(cost.Money * count);
			}
		}

        public static void AppendCost(UPProfile profile, Cost cost, int count)
        {
            if (cost.Coins > 0)
            {
                profile.Coins += (int)(cost.Coins * count);
            }
            if (cost.Money > 0)
            {
                profile.Money += (int)(cost.Money * count);
            }
        }

		/// <summary>
		/// Checks one currency; zero or negative amounts pass without a check.
		/// </summary>
		public static void AssertHaveEnoughMoneyOrCoins(UPProfile profile, int amount, Currency currency)
		{
            if (amount > 0)
            {
                IxleNor.Debug.Assert(currency == Currency.Coins || currency == Currency.Money, "Invalid currency", "{0}", currency);

                int profileValue = 0;
                if (currency == Currency.Coins)
                {
                    profileValue = profile.Coins;
                }
                else if (currency == Currency.Money)
                {
                    profileValue = profile.Money;
                }

                IxleNor.Debug.Assert(profileValue >= amount, string.Format("Do not have enough {0}. Need: {1} Have: {2}", currency.ToString(), amount, profileValue));
            }
		}

		public static void DeductCost(UPProfile profile, int amount, Currency currency)
		{
		    if (amount > 0)
		    {
                IxleNor.Debug.Assert(currency == Currency.Coins || currency == Currency.Money, "Invalid currency", "{0}", currency);

                if (currency == Currency.Coins)
                {
                    profile.Coins -= amount;
                }
                else if (currency == Currency.Money)
                {
                    profile.Money -= amount;
                }
		    }
		}

        public static void AppendCost(UPProfile profile, int amount, Currency currency)
        {
            if (amount > 0)
            {
                IxleNor.Debug.Assert(currency == Currency.Coins || currency == Currency.Money, "Invalid currency", "{0}", currency);

                if (currency == Currency.Coins)
                {
                    profile.Coins += amount;
                }
                else if (currency == Currency.Money)
                {
                    profile.Money += amount;
                }
            }
        }

        /// <summary>
        /// Coins take precedence: a Cost with both Coins and Money reports only the coins, and with
        /// no coins Money is returned even when it is 0.
        /// </summary>
        public static void ExtractCost(Cost cost, out int amount, out Currency currency)
        {
            if (cost.Coins > 0)
            {
                amount = (int)cost.Coins;
                currency = Currency.Coins;
            }
            else
            {
                amount = (int)cost.Money;
                currency = Currency.Money;
            }
        }

        /// <summary>
        /// Gets an ammount of Money to finish timed activity.
        /// </summary>
        /// <param name="timeLeft">time before completing, minimum 0</param>
        /// <param name="baseValue">value to multiply the value by</param>
        /// <returns>Amount of Money</returns>
        static public int GetMoneyToFinishTimedAction(TimeSpan timeLeft, float baseValue)
        {
            // The price grows with the log of the minutes left. With baseValue 10, 9 minutes gives
            // 10 × log10(10) = 10, 99 minutes gives 20, and 0 minutes gives 0.
            float timeInMinutes = (float)timeLeft.TotalMinutes;
            
            // Negative time means the action is already due, so finishing it costs nothing.
            if (timeInMinutes < 0)
            {
                return 0;
            }
            
            return Mathf.CeilToInt(baseValue * Mathf.Log10(timeInMinutes + 1)); //+1 since Log10(1) = 0
        }
    }
}
