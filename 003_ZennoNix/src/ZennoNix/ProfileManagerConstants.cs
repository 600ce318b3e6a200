using System;

namespace ZennoNix
{
   /// <summary>
   /// These are compile-time constants, so they cannot change at runtime or be loaded from data.
   /// </summary>
   public class ProfileManagerConstants
   {
      #region Level Business Logic Constants

      public const Int32 LevelMult = 10; // This value multiplies on the LevelPower
      public const Int32 LevelPower = 2; // This value will be the power to the Level value
      public const Int32 LevelAdd = 100; // This value will be add then to the formula
      public const Int32 ProfileUpgradeBonus = 10; // This value will be the balance's upgrade bonus rate of the profile object

      #endregion

      #region Stamina and Energy Constants

      public const Int32 StaminaBaseDecreaseWithCast = 1; // Value to consider when charging the cast.
      /// <summary>
      /// Kept apart from the base cast cost so the InHot cost can be tuned on its own. Both are 1
      /// now.
      /// </summary>
      public const Int32 StaminaDecreaseWithCastInHot = 1; // Value to consider when charging the cast.
      public const Int32 EnergyCostForServeClient = 1; // Energy necessary for each client operation. Normally this value is 1.
      public const Int32 ExperienceGainForServeClient = 10; // Experience gain when serving a client. Normally this value is 10.
      public const Int32 EnergyCostForCreateBuilding = 1; // Energy necessary for create a building operation. Normally this value is 1.
      public const Int32 ExperienceGainForCreateBuilding = 10; // Experience gain when creating a building operation. Normally this value is 10.
      public const Int32 EnergyCostForGatherResources = 1; // Energy necessary for each gain operation. Normally this value is 1.
      public const Int32 ExperienceGainForGatherResources = 10; // Experience gain when gathering resource. Normally this value is 10.
      /// <summary>
      /// At one point per period, refilling from 0 to MaximumStaminaBase takes 10 x 300 s = 3000 s,
      /// which is 50 minutes. Energy uses the same numbers.
      /// </summary>
      public const Int32 StaminaRegenerationPeriodBase = 5 * 60; // Period in seconds to regenerate a stamina up point. The base value is 5 minutes.
      /// <summary>
      /// At one point per 60 s, a full base pool of 10 drains in 10 minutes. That is five times
      /// faster than base regeneration refills it.
      /// </summary>
      public const Int32 StaminaDecreasePeriodWithMosquites = 60; // Period in seconds to decreare a stamina point when there are mosquites scene.
      public const Int32 EnergyRegenerationPeriodBase = 5 * 60; // Period in seconds to regenerate a energy up point. The base value is 5 minutes.
      public const Int32 MaximumStaminaBase = 10; // Maximum Stamina this profile can have. The base value is 10.
      public const Int32 MaximumEnergyBase = 10; // Maximum Energy this profile can have. The base value is 10.

      #endregion

      #region Clients Constants

      public const Int32 ClientsGenerationPeriodBase = 6 * 60; // Custs generation interval. Normally this value is 6 minutes.

      #endregion

      #region Item amd Building Constants

      public const Single FixItemCostRate = 0.2f; // This value will rate the amount to fix an item.
      public const Single SellItemCostRate = 0.5f; // This value will rate the amount to sell an item.
      /// <summary>
      /// Equals FixItemCostRate but is kept separate so either can change alone.
      /// </summary>
      public const Single SellBrokenItemCostRate = 0.2f; // This value will rate the amount to sell a broken item.
      public const Single MoneyToCoinsConversionRate = 250; // This value will rate the amount of coins to convert in money.
      public const Single SellBuildingCostRate = 0.5f; // This value will rate the amount to sell a building.

      #endregion

      #region Tournament

      public const Single MoneyToFinishBreedingOrRemovingBase = 3f;
      public const Single MoneyToSpeedUpTournamentTimeToStartBase = 3f;

      #endregion

      #region Fishes

      public const Single BestForFishSpecieMultiplier = 5f;
      public const Single UsedForFishSpecieMultiplier = 3f;

      #endregion
   }
}
