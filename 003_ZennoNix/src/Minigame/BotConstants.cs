/*
 * Groups fixed integer and single-precision tuning values for a bot under one static class,
 * holding no logic or state of its own.
 */
using System;

namespace Minigame
{
    public static class BotConstants
    {
        #region Konstanten for | Trial
        public const Int32 MIN_PLAYING_CONSTANT = 2;
        public const Int32 PLAYING_CONSTANT = 15;
        public const Single EXP_CONSTANT = 0.1f;
        public const Single DIVIDER_CONSTANT = 10f;
        public const Single HARD_LEVEL_CONSTANT = 30f;
        public const Single MIN_LEVEL_CONSTANT = 3f;
        #endregion
    }
}
