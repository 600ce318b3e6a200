/*
 * Simulates one fishing attempt as a per-frame state machine. The cast sets the line length and
 * the bite timer counts down. After the bite, the fight models line paid out or reeled in, fish
 * aggressiveness, fatigue, line tension and random failure checks until a result is fixed. The
 * caller calls Update each frame, feeds reel rotation through RealTurned, and toggles
 * IsLineReleased to switch between letting line out and reeling in. Reel degrees add up between
 * frames and are used up by the next Update that reels.
 */
using System;
using UnityEngine;
using log4net;

namespace Minigame
{
    public class CatchingLogic
    {
        /// <summary>
        /// States only move forward, from WaitForBite to PlayingWithFish to Done.
        /// </summary>
        public enum FishingState
        {
            WaitForBite,
            PlayingWithFish,
            Done
        }

        /// <summary>
        /// Stays NotDecided until a transition to Done sets it. FishRelesed is set only by
        /// FishReleasedByPlayer.
        /// </summary>
        public enum FishingResult
        {
            NotDecided,
            FishLost,
            FishCought,
            RodIsBroken,
            LineIsBroken,
            FishTooBig,
            FishRelesed,
        }

        private static ILog LOG = LogManager.GetLogger(typeof(CatchingLogic));
        private FishingState m_gameState;
        private FishingResult m_gameResult;
        private float m_timeTillBite;
        private float m_currentLineLength;
        private float m_lineTension;
        private float m_currentFishStrength;
        /// <summary>
        /// Flipped at random during the fight. While set, the fish's pull is doubled and it tires
        /// faster.
        /// </summary>
        private bool m_isFishAgressive;
        /// <summary>
        /// True means line pays out under the fish's pull; false means reel input winds line in.
        /// </summary>
        private bool m_isLineReleased;
        /// <summary>
        /// Reel rotation in degrees added by RealTurned and not yet applied to the line.
        /// </summary>
        private float m_reelDegreeDelta;
        /// <summary>
        /// Target value that line tension moves toward on each fight frame.
        /// </summary>
        private float m_pullingForce;
        /// <summary>
        /// Reel rotation in degrees that matches the line the fish has pulled off; this class only
        /// adds to it, and callers may reset it through the setter.
        /// </summary>
        private float m_reelOffDegree;

        private Catchable m_catchable;
        private InventoryWrapper m_inventory;
        private FishingLocationWrapper m_location;

        public CatchingLogic(Catchable catchable, InventoryWrapper inventory, FishingLocationWrapper location)
        {
            m_gameState = FishingState.WaitForBite;
            m_gameResult = FishingResult.NotDecided;
            m_catchable = catchable;
            m_inventory = inventory;
            m_location = location;
            CaclulateWaitForBityTime();
            m_currentFishStrength = m_catchable.Strenght;
            //Casting logic
            float castRandom = CatchingConstants.CastRandomValue;
            // The cast puts out rod length times 10, varied by up to 20% either way; a rod of
            // length 3 gives between 24 and 36.
            m_currentLineLength = m_inventory.Rod.Length*10f * UnityEngine.Random.Range(1f- castRandom, 1f+castRandom);
            // The line starts released, so reel input has no effect until the caller clears
            // IsLineReleased.
            m_isLineReleased = true;
            m_lineTension = 0;
            m_isFishAgressive = false;
            m_reelDegreeDelta = 0;
            m_reelOffDegree = 0;
        }

        public float TimeTillBite { get { return m_timeTillBite; } set { m_timeTillBite = value; } }
        public bool IsLineReleased { get { return m_isLineReleased; } set { m_isLineReleased = value; } }
        public float ReelOffDegree { get { return m_reelOffDegree; } set { m_reelOffDegree = value; } }

        public float LineLength { get { return m_currentLineLength; } }
        public float LineTension { get { return m_lineTension; } }
        public float FishStrength { get { return m_currentFishStrength; } }
        public FishingState GameState { get { return m_gameState; } }
        public FishingResult GameResult { get { return m_gameResult; } }
        public bool IsFishAgressive { get { return m_isFishAgressive; } }

        public void Update(float deltaTime)
        {
            switch (m_gameState)
            {
                case FishingState.WaitForBite:
                    UpdateWaitForBite(deltaTime);
                    break;
                case FishingState.PlayingWithFish:
                    UpdatePlayingWithFish(deltaTime);
                    break;
                case FishingState.Done:
                    UpdateDone(deltaTime);
                    break;
            }
        }

        /// <summary>
        /// Adds to the pending rotation. Values over 180 are logged as an error but still added,
        /// and the next Update that reels applies the total and clears it.
        /// </summary>
        public void RealTurned(float reelDegreeDelta)
        {
            if (reelDegreeDelta > 180)
            {
                LOG.Error("Too big reel value "+ reelDegreeDelta);
            }
            this.m_reelDegreeDelta += reelDegreeDelta;
        }

        /// <summary>
        /// Ends the attempt at once from any state; later Update calls do nothing.
        /// </summary>
        public void FishReleasedByPlayer()
        {
            m_gameState = FishingState.Done;
            m_gameResult = FishingResult.FishRelesed;
        }

        private void UpdateWaitForBite(float deltaTime)
        {
            float lineDelta;

            // While the line is released before a bite, the line holds still and the pending
            // degrees are kept rather than dropped.
            if (m_isLineReleased)
            {
                lineDelta = 0;
            }
            else
            {
                // Reeling in gives a negative delta; the cap below limits both directions.
                lineDelta = -(CatchingConstants.LineRetrive) *m_reelDegreeDelta / 360;
                //Reel speed limit
                float maxLineDelta = CatchingConstants.MaxReelingSpeed * Time.deltaTime;
                // Example: a full 360-degree turn asks for -48, but at 1/60 s frame time the cap
                // of 0.5 limits it to -0.5.
                lineDelta = Mathf.Clamp(lineDelta, -maxLineDelta, maxLineDelta);
                m_reelDegreeDelta = 0;
            }
            m_currentLineLength += lineDelta;
            // Line length never goes below zero.
            if (m_currentLineLength < 0)
            {
                m_currentLineLength = 0;
            }
            m_timeTillBite -= deltaTime;
            // The fight starts on the frame the timer drops below zero; the leftover time is not
            // carried into the fight.
            if (m_timeTillBite < 0)
            {
                m_gameState = FishingState.PlayingWithFish;
            }
        }

        private void CaclulateWaitForBityTime()
        {
            m_timeTillBite = CalculateBiteTimeForFishAndLocation(m_catchable, m_location, m_inventory);
        }

        /// <summary>
        /// Static, so a wait time can be computed without a running game. Weight 4 gives 2 + 2×0.5
        /// = 3 s; a well-fed location doubles that to 6, and a fish finder then halves it back to
        /// 3. The finder factor applies only in well-fed locations, and a null inventory or finder
        /// skips it.
        /// </summary>
        public static float CalculateBiteTimeForFishAndLocation(Catchable catchable, FishingLocationWrapper location, InventoryWrapper inventory)
        {
            float time = CatchingConstants.BiteWaitTimeBase + Mathf.Sqrt(catchable.Weight) * CatchingConstants.BiteWaitTimeWeightCoef;
            if (location.IsWellFedFish)
            {
                time *= CatchingConstants.WellFedFishWaitTimeCoef;
                if (inventory != null && inventory.FishFinder != null)
                {
                    time *= CatchingConstants.WellFedFishWaitSonarCoef;
                }
            }
            return time;
        }


        private void UpdatePlayingWithFish(float deltaTime)
        {
            // Always true, so the XOR below toggles the aggressive flag.
            const bool flip = true;
            // Drag comes from line strength times 0.1; a line strength of 20 gives a friction of
            // 2.
            float friction = m_inventory.ReelAndLine.Strenght * CatchingConstants.ReelDragToLineStrenghtCoef;
            
            float lineDelta;

            if (m_isLineReleased)
            {
                // Released line: the fish's strength, doubled when aggressive, minus friction sets
                // the pull, and the speed is 30 × pull / weight. Strength 4, friction 2, weight 6,
                // calm: 30×2/6 = 10 units per second.
                float aggressivenessCoeff = m_isFishAgressive ? CatchingConstants.AggressiveForce : 0;
                float strenghtWithAggressiveness = m_currentFishStrength * (1f + aggressivenessCoeff);
                float strenghtAfterFriction = strenghtWithAggressiveness - friction;
                if (strenghtAfterFriction < 0)
                    strenghtAfterFriction = 0;
                float webSpeed = CatchingConstants.ForceSpeedCoefficient * strenghtAfterFriction / m_catchable.Weight;
                lineDelta = webSpeed * deltaTime;
                // Turns paid-out line into reel degrees using Retrive×0.25 units of line per turn;
                // with Retrive 40, that is 10 per turn, so 0.5 units adds 18 degrees.
                m_reelOffDegree += lineDelta / (m_inventory.ReelAndLine.Retrive * CatchingConstants.ReelingTurnSpeedCoefficient) * 360;
            }
            else
            {
                //Reel turned
                lineDelta = -m_inventory.ReelAndLine.Retrive * CatchingConstants.ReelingTurnSpeedCoefficient * m_reelDegreeDelta/360;
                //Reel speed limit
                float maxLineDelta = CatchingConstants.MaxReelingSpeed * Time.deltaTime;
                // Reeling during the fight winds in per degree according to the reel's Retrive,
                // not the LineRetrive constant used before the bite.
                lineDelta = Mathf.Clamp(lineDelta, -maxLineDelta, maxLineDelta);
                m_reelDegreeDelta = 0;
            }

            m_currentLineLength += lineDelta;
            if (m_currentLineLength < 0)
            {
                m_currentLineLength = 0;
            }

            // Speed comes from this frame's actual line change in either direction, after the cap.
            float reelingSpeed = Math.Abs(lineDelta) / deltaTime;

            //Fish agressiveness
            float newAggressivenessState;
            if (m_isFishAgressive)
            {
                // Chance per second to calm down: 0.2 × (1 − aggressiveness) × (initial strength /
                // current strength), so a tired fish calms sooner.
                newAggressivenessState = CatchingConstants.CalmTimeCoefficient* (1-m_catchable.Aggressiveness)*(m_catchable.Strenght / m_currentFishStrength);
            }
            else
            {
                // Chance per second to turn aggressive: aggressiveness × strength fraction ×
                // reeling factor × rod factor. The reeling factor runs from 0.2 at standstill to 1
                // at maximum speed. The rod factor is 1 at Action 3 and 1.4 at Action 0.
                // Aggressiveness 0.5, full strength, speed 15, Action 3 gives 0.5 × 0.6 × 1 = 0.3.
                newAggressivenessState = m_catchable.Aggressiveness * (m_currentFishStrength / m_catchable.Strenght) *
                    (1 - (CatchingConstants.AggressivenessFromReeling * (CatchingConstants.MaxReelingSpeed - reelingSpeed) / CatchingConstants.MaxReelingSpeed)) *
                    (1 - (CatchingConstants.AggressivenessFromAction * (m_inventory.Rod.Action - CatchingConstants.MaxRodAction) / CatchingConstants.MaxRodAction));
            }
            // The per-second chance times the frame time serves as this frame's probability of
            // toggling the state.
            if (UnityEngine.Random.value < newAggressivenessState * deltaTime)
            {
                m_isFishAgressive ^= flip;
            }

            //Fish fatigue
            if (m_isLineReleased)
            {
                // Released line: an aggressive fish loses 5% of its current strength per second,
                // plus a drain of friction × speed × 0.003.
                m_currentFishStrength -= deltaTime * ((m_isFishAgressive ? m_currentFishStrength * CatchingConstants.AggressiveStateFatigue : 0) +
                             friction * reelingSpeed * CatchingConstants.LengthStrengthCoefficient);
            }
            else
            {

                // Reeling: the aggressive drain, plus up to 0.1 per second at maximum reeling
                // speed, scaled linearly with speed.
                m_currentFishStrength -= deltaTime * ((m_isFishAgressive ? m_currentFishStrength * CatchingConstants.AggressiveStateFatigue : 0) +
                         CatchingConstants.FatigueFromReeling*(reelingSpeed/ CatchingConstants.MaxReelingSpeed));
            }
            if (m_currentFishStrength < 0)
            {
                m_currentFishStrength = 0;
            }

            float aggressivenessCoeff2 = m_isFishAgressive ? CatchingConstants.AggressiveForce : 0;

            //Pulling strenght
            if (m_isLineReleased)
            {
                // While line runs out, the tension target can't exceed the drag friction.
                m_pullingForce = Math.Min(m_currentFishStrength * (1f + aggressivenessCoeff2), friction);
            }
            else
            {
                // While reeling, the target is the fish's pull plus water drag of 2 × weight × the
                // speed fraction.
                m_pullingForce = m_currentFishStrength * (1f + aggressivenessCoeff2) + CatchingConstants.ReelingWaterFriction * m_catchable.Weight * reelingSpeed / CatchingConstants.MaxReelingSpeed;
            }
            // Tension closes part of the gap each frame, divided by Rod.Action so a higher action
            // responds more slowly. With tension 0, target 6, Action 2 and dt 0.1, tension rises
            // by 0.3.
            m_lineTension += (m_pullingForce - m_lineTension) / m_inventory.Rod.Action* deltaTime;
          
            CheckEndOfPlaying(deltaTime);
        }

        /// <summary>
        /// The checks run in order, and each one that triggers overwrites state and result, so the
        /// last to trigger in a frame decides the outcome. Landing and a line break in the same
        /// frame end as LineIsBroken.
        /// </summary>
        private void CheckEndOfPlaying(float deltaTime)
        {
            //Fish too big
            if (m_catchable.Weight > m_inventory.ReelAndLine.Strenght* CatchingConstants.FishEscapeLineStrenghtCoef)
            {
                m_gameState = FishingState.Done;
                m_gameResult = FishingResult.FishTooBig;
            }

            //Too much line out
            if (m_currentLineLength > m_inventory.ReelAndLine.LineCapacity)
            {
                m_gameState = FishingState.Done;
                m_gameResult = FishingResult.FishLost;
            }

            //Fish coughed
            if (m_currentLineLength < CatchingConstants.LandingLength)
            {
                m_gameState = FishingState.Done;
                m_gameResult = FishingResult.FishCought;
            }

            //Rod is broken
            float rodBreakChance = (m_lineTension - m_inventory.Rod.Power) / (m_inventory.Rod.Power* CatchingConstants.RodBreakCoefficient);
            if (UnityEngine.Random.value < rodBreakChance * deltaTime)
            {
                m_gameState = FishingState.Done;
                m_gameResult = FishingResult.RodIsBroken;
            }

            //Line is broken
            float lineBreakChange = (m_lineTension - (m_inventory.ReelAndLine.Strenght))/ (m_inventory.ReelAndLine.Strenght* CatchingConstants.LineBreakCoefficient);
            if (UnityEngine.Random.value < lineBreakChange * deltaTime)
            {
                m_gameState = FishingState.Done;
                m_gameResult = FishingResult.LineIsBroken;
            }

            //Fish can just shoot off the line
            float fishOffHookLimit = m_inventory.ReelAndLine.Strenght;
            // Uses the same threshold and, with the current constants, the same rate as a line
            // break; because this check runs last, its FishLost wins when both trigger.
            float fishOffHookChange = (m_lineTension - fishOffHookLimit) / (m_inventory.ReelAndLine.Strenght * CatchingConstants.FishOffHookCoefficient);
            if (UnityEngine.Random.value < fishOffHookChange * deltaTime)
            {
                m_gameState = FishingState.Done;
                m_gameResult = FishingResult.FishLost;
            }
        }

        /// <summary>
        /// Done has no per-frame work, so the state and result stay fixed.
        /// </summary>
        private void UpdateDone(float deltaTime)
        {
        }
    }
}
