namespace Priteza.JALRILIO.Views
{
    using System;
    using System.Diagnostics;

    /// <summary>Measures the time of a render view from one frame step to the next.</summary>
    internal sealed class RenderViewClock
    {
        private readonly Stopwatch m_stopwatch = Stopwatch.StartNew();
        private TimeSpan m_lastStepTime;

        /// <summary>Gets the time from the creation of the clock to the last step.</summary>
        public TimeSpan CurrentTime { get; private set; }

        /// <summary>Gets the real time between the last two steps.</summary>
        public TimeSpan ElapsedTime { get; private set; }

        /// <summary>Gets the time between the last two steps as counted for the view; it is never negative.</summary>
        public TimeSpan ElapsedAdjustedTime { get; private set; }

        /// <summary>Takes the current time as the time of a new step.</summary>
        public void Step()
        {
            var now = m_stopwatch.Elapsed;
            ElapsedTime = now - m_lastStepTime;
            ElapsedAdjustedTime = ElapsedTime < TimeSpan.Zero ? TimeSpan.Zero : ElapsedTime;
            CurrentTime = now;
            m_lastStepTime = now;
        }
    }
}
