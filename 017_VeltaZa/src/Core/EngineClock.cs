using System;
using System.Diagnostics;

namespace VeltaZa.Core
{
    /// <summary>
    /// Real-time clock of the engine. <see cref="Step"/> takes a reading; the time between two
    /// readings is <see cref="ElapsedTime"/>, and <see cref="ElapsedAdjustedTime"/> is the same
    /// time less what passed while the clock was suspended (window resize drag, minimized).
    /// </summary>
    public class EngineClock
    {
        private readonly Stopwatch m_stopwatch = Stopwatch.StartNew();
        private TimeSpan m_lastReading;
        private TimeSpan m_suspendStart;
        private TimeSpan m_suspendedTime;
        private int m_suspendCount;

        /// <summary>The time of the last <see cref="Step"/> since the clock started.</summary>
        public TimeSpan CurrentTime { get; private set; }

        /// <summary>The time between the last two <see cref="Step"/> calls.</summary>
        public TimeSpan ElapsedTime { get; private set; }

        /// <summary><see cref="ElapsedTime"/> without the time spent suspended.</summary>
        public TimeSpan ElapsedAdjustedTime { get; private set; }

        /// <summary>Takes a reading of the clock.</summary>
        public void Step()
        {
            TimeSpan now = m_stopwatch.Elapsed;
            TimeSpan suspended = m_suspendedTime;
            if (m_suspendCount > 0)
            {
                // Time of a suspension still in progress does not count either.
                suspended += now - m_suspendStart;
                m_suspendStart = now;
            }

            CurrentTime = now;
            ElapsedTime = now - m_lastReading;
            ElapsedAdjustedTime = ElapsedTime - suspended;
            m_lastReading = now;
            m_suspendedTime = TimeSpan.Zero;
        }

        /// <summary>Stops counting adjusted time; calls nest with <see cref="Resume"/>.</summary>
        public void Suspend()
        {
            m_suspendCount++;
            if (m_suspendCount == 1)
            {
                m_suspendStart = m_stopwatch.Elapsed;
            }
        }

        /// <summary>Counts adjusted time again once every <see cref="Suspend"/> is resumed.</summary>
        public void Resume()
        {
            if (m_suspendCount == 0)
            {
                return;
            }

            m_suspendCount--;
            if (m_suspendCount == 0)
            {
                m_suspendedTime += m_stopwatch.Elapsed - m_suspendStart;
            }
        }
    }
}
