using System;

namespace ZennoNix.Management
{
    /// <summary>
    /// The production period of a resource feature, counted on MainTimer from the last collection
    /// time that the building state keeps.
    /// </summary>
    public class ResourceGenerationTimer
    {
        private readonly Func<DateTime> m_getStartTime;

        /// <summary>
        /// The start time is read on every query, so resetting it in the profile restarts the
        /// timer.
        /// </summary>
        public ResourceGenerationTimer(Func<DateTime> getStartTime, TimeSpan timeTotal)
        {
            m_getStartTime = getStartTime;
            TimeTotal = timeTotal;
        }

        public TimeSpan TimeTotal { get; private set; }

        public TimeSpan TimeElapsed
        {
            get
            {
                // A start time ahead of the clock (after a server time correction) counts as
                // just started.
                TimeSpan elapsed = MainTimer.Now - m_getStartTime();
                return elapsed < TimeSpan.Zero ? TimeSpan.Zero : elapsed;
            }
        }

        public bool IsReady
        {
            get { return TimeElapsed >= TimeTotal; }
        }
    }
}
