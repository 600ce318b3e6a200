/*
 * Maps a currency and a requested size to a Unity resource name of the form
 * icon_resource_<currency>_<size>, then loads that texture. Each currency has its own private size
 * table, so the same requested size can yield different suffixes: some tables fold Big into
 * medium, and others fold Small into medium or mini. Any currency without its own case uses the
 * experience icon and its table. The name builder is public, so callers can get the resource name
 * without loading anything.
 */
using UnityEngine;
using System;

namespace iGUI
{
    public static class CurrencyIconResourceLoader
    {
        /// <summary>
        /// Resources.Load returns null when no resource has that name, and the as cast yields null
        /// when the asset is not a Texture2D, so callers can receive null here.
        /// </summary>
        public static Texture2D GetTextureForCurrency(Currency currency, CurrencyResourceSize size)
        {
            string resourceName = GetResourceNameForCurrency(currency, size);
            return Resources.Load(resourceName) as Texture2D;
        }

        /// <summary>
        /// Example: Coins with Big gives icon_resource_coin_big, while Money with Big gives
        /// icon_resource_fish_medium because the money table has no big entry.
        /// </summary>
        public static string GetResourceNameForCurrency(Currency currency, CurrencyResourceSize size)
        {
            string currencyName;
            string sizeName;
            
            switch (currency)
            {
                case Currency.Experience:
                    currencyName = "exp";
                    sizeName = GetSizeForExperience(size);
                    
                    break;
                case Currency.Coins:
                    currencyName = "coin";
                    sizeName = GetSizeForCoins(size);
                    
                    break;
                case Currency.Money:
                    // Money uses the fish icon name, not a name matching the enum value.
                    currencyName = "fish";
                    sizeName = GetSizeForMoney(size);
                    
                    break;
                case Currency.Reputation:
                    currencyName = "reputation";
                    sizeName = GetSizeForReputation(size);
                    
                    break;
                case Currency.Invitation:
                    currencyName = "invitation";
                    sizeName = GetSizeForInvitation(size);
                    
                    break;
                case Currency.Attraction:
                    currencyName = "attraction";
                    sizeName = GetSizeForAttraction(size);

                    break;
                case Currency.Energy:
                    currencyName = "energy";
                    sizeName = GetSizeForEnergy(size);

                    break;
                case Currency.Stamina:
                    currencyName = "stamina";
                    sizeName = GetSizeForStamina(size);

                    break;
                // Any currency without its own case is shown with the experience icon and the
                // experience size table.
                default:
                    currencyName = "exp";
                    sizeName = GetSizeForExperience(size);

                    break;
            }
            
            // A name with no matching asset is not detected here; it shows up only when
            // Resources.Load returns null.
            return String.Format("icon_resource_{0}_{1}", currencyName, sizeName);
        }

        /// <summary>
        /// Experience keeps a distinct name for each listed size, but Small and any unlisted size
        /// map to mini rather than small.
        /// </summary>
        private static string GetSizeForExperience(CurrencyResourceSize size)
        {
            string retSize;
            
            switch (size)
            {
                case CurrencyResourceSize.Big:
                    retSize = "big";
                    break;
                case CurrencyResourceSize.Medium:
                    retSize = "medium";
                    break;
                case CurrencyResourceSize.Small:
                    retSize = "mini";
                    break;
                default:
                    retSize = "mini";
                    break;
            }

            return retSize;
        }

        /// <summary>
        /// Money never yields big: Big and Medium both give medium, while Small and unlisted sizes
        /// give small.
        /// </summary>
        private static string GetSizeForMoney(CurrencyResourceSize size)
        {
            string retSize;

            switch (size)
            {
                case CurrencyResourceSize.Big:
                    retSize = "medium";
                    break;
                case CurrencyResourceSize.Medium:
                    retSize = "medium";
                    break;
                case CurrencyResourceSize.Small:
                    retSize = "small";
                    break;
                default:
                    retSize = "small";
                    break;
            }

            return retSize;
        }

        /// <summary>
        /// Coins map each listed size to its own name; unlisted sizes give small.
        /// </summary>
        private static string GetSizeForCoins(CurrencyResourceSize size)
        {
            string retSize;

            switch (size)
            {
                case CurrencyResourceSize.Big:
                    retSize = "big";
                    break;
                case CurrencyResourceSize.Medium:
                    retSize = "medium";
                    break;
                case CurrencyResourceSize.Small:
                    retSize = "small";
                    break;
                default:
                    retSize = "small";
                    break;
            }

            return retSize;
        }

        /// <summary>
        /// Reputation has no smaller variant: everything except Big, including unlisted sizes,
        /// gives medium.
        /// </summary>
        private static string GetSizeForReputation(CurrencyResourceSize size)
        {
            string retSize;

            switch (size)
            {
                case CurrencyResourceSize.Big:
                    retSize = "big";
                    break;
                case CurrencyResourceSize.Medium:
                    retSize = "medium";
                    break;
                case CurrencyResourceSize.Small:
                    retSize = "medium";
                    break;
                default:
                    retSize = "medium";
                    break;
            }

            return retSize;
        }

        /// <summary>
        /// Invitation maps the listed sizes one to one, but unlisted sizes give medium instead of
        /// small.
        /// </summary>
        private static string GetSizeForInvitation(CurrencyResourceSize size)
        {
            string retSize;

            switch (size)
            {
                case CurrencyResourceSize.Big:
                    retSize = "big";
                    break;
                case CurrencyResourceSize.Medium:
                    retSize = "medium";
                    break;
                case CurrencyResourceSize.Small:
                    retSize = "small";
                    break;
                default:
                    retSize = "medium";
                    break;
            }

            return retSize;
        }

        /// <summary>
        /// Attraction uses mini for Small, unlike Coins and Invitation; unlisted sizes give medium.
        /// </summary>
        private static string GetSizeForAttraction(CurrencyResourceSize size)
        {
            string retSize;

            switch (size)
            {
                case CurrencyResourceSize.Big:
                    retSize = "big";
                    break;
                case CurrencyResourceSize.Medium:
                    retSize = "medium";
                    break;
                case CurrencyResourceSize.Small:
                    retSize = "mini";
                    break;
                default:
                    retSize = "medium";
                    break;
            }

            return retSize;
        }

        /// <summary>
        /// Energy never yields big: Big and Medium give medium, Small gives small, and unlisted
        /// sizes fall back to medium.
        /// </summary>
        private static string GetSizeForEnergy(CurrencyResourceSize size)
        {
            string retSize;

            switch (size)
            {
                case CurrencyResourceSize.Big:
                    retSize = "medium";
                    break;
                case CurrencyResourceSize.Medium:
                    retSize = "medium";
                    break;
                case CurrencyResourceSize.Small:
                    retSize = "small";
                    break;
                default:
                    retSize = "medium";
                    break;
            }

            return retSize;
        }

        /// <summary>
        /// Stamina follows exactly the same table as Energy.
        /// </summary>
        private static string GetSizeForStamina(CurrencyResourceSize size)
        {
            string retSize;

            switch (size)
            {
                case CurrencyResourceSize.Big:
                    retSize = "medium";
                    break;
                case CurrencyResourceSize.Medium:
                    retSize = "medium";
                    break;
                case CurrencyResourceSize.Small:
                    retSize = "small";
                    break;
                default:
                    retSize = "medium";
                    break;
            }

            return retSize;
        }
    }
}
