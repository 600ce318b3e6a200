/*
 * Holds the tuning numbers for the catching simulation as compile-time constants. CatchingLogic
 * reads them for bite timing, reel speed caps, fish aggressiveness and fatigue, line tension and
 * the chances of the rod breaking, the line breaking or the fish getting off.
 */
namespace Minigame
{
    public abstract class CatchingConstants
    {
        public const float AggressivenessFromReeling = 0.8f;
        public const float AggressivenessFromAction = 0.4f;
        public const float CalmTimeCoefficient = 0.2f;
        public const float AggressiveStateFatigue = 0.05f;
        public const float FatigueFromReeling = 0.1f;
        public const float AggressiveForce = 1f;
        public const float ReelingWaterFriction = 2f;
        public const float MaxRodAction = 3f;
        public const float MaxReelDrag = 2f;
        /// <summary>
        /// Caps how much the line length can change per second while reeling, both before the bite
        /// and during the fight.
        /// </summary>
        public const float MaxReelingSpeed = 30f;
        public const float RodBreakCoefficient = 10f;
        public const float LineBreakCoefficient = 5f;
        public const float FishOffHookCoefficient = 5f;
        public const float LandingLength = 1f;
        public const float ReelingTurnSpeedCoefficient = 0.25f;
        /// <summary>
        /// Line wound in per full 360-degree reel turn while waiting for a bite; a 90-degree turn
        /// winds in 12 units.
        /// </summary>
        public const float LineRetrive = 48f;
        public const float CastRandomValue = 0.2f;
        public const float ForceSpeedCoefficient = 30f;
        public const float LengthStrengthCoefficient = 0.003f;
        public const float WellFedFishWaitTimeCoef = 2f;
        public const float WellFedFishWaitSonarCoef = 0.5f;
        public const float ReelDragToLineStrenghtCoef = 0.1f;
        public const float BiteWaitTimeBase = 2f;
        public const float BiteWaitTimeWeightCoef = 0.5f;
        public const float FishEscapeLineStrenghtCoef = 3f;
    }
}
