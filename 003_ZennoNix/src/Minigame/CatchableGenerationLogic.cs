/*
 * Picks what the player hooks. Loot is rolled first from the location's loot table, and only when
 * that roll yields nothing does it go on to choose a fish species, with bait, chums, rod and
 * player level applied.
 */
using ZennoNix.Catalog;
using Troschuetz.Random;
using UnityEngine;

namespace Minigame
{
    /**Generates loot or a fish for the working fishing location**/
    public class CatchableGenerationLogic
    {
        public static Catchable GenerateCatchableToCatch(FishingLocationWrapper location, InventoryWrapper inventory, FishFood[] workingChums, int playerLevel, FishSpecies specVisibleInFinder, bool isLootInFishFinder)
        {
            Catchable catchable = LootGenerationLogic.GenerateLootToCatch(location, inventory.FishFinder, isLootInFishFinder);
            if (catchable == null)
            {
                catchable = FishGenerationLogic.GenerateFishToCatch(location, inventory.FishFinder, specVisibleInFinder, inventory.Bait, workingChums, inventory.Rod, playerLevel);
            }
            return catchable;
        }
    }
}
