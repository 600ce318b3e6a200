/*
 * Gathers float and int tuning values for catchable generation as const fields in a stateless
 * class, so each value is compiled into any code that reads it.
 */
namespace Minigame
{
	public class CatchableGenerationConstants
	{
		public CatchableGenerationConstants() {}
		public const float NoLootWeight = 1000f;
		public const float LootStrenght = 1f;
		public const float FishStrenghtMaxCoef = 1f;
		/// <summary>
		/// Lower end of a pair with the max coefficient above, giving a range from 0.5 to 1.
		/// </summary>
		public const float FishStrenghtMinCoef = 0.5f;
		public const float DefaultBaitWeightCoef = 0.1f;
		public const float DefaultChumWeightCoef = 1f;
		public const float CrapWeight = 50f;
		public const float RodCoefWeightSFactor = 5f;
		public const float StrongFishMult = 1.5f;
		/// <summary>
		/// Rod length bounds, 4 to 14, paired with the max below.
		/// </summary>
		public const float MinRodLength = 4f;
		public const float MaxRodLength = 14f;
		public const float FishExpBonusOnRelease = 0.2f;
		public const float TrothyFishMult = 1.8f;
		public const int FishFinderChangePeriod = 3;
		public const int DoNotGenerateHardRoeUntil = 7;
		public const int DoNotGenerateCrapUntil = 1;
	}
}
