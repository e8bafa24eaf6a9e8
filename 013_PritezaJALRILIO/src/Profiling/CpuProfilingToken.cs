using System;
using System.Diagnostics;

namespace Priteza.JALRILIO.Profiling
{
    /// <summary>
    /// Provides a simple means to profiling code using the CPU clock.
    /// </summary>
    public class CpuProfilingToken : IProfilingToken, IDisposable
    {
        /// <summary>Initializes a new instance of the <see cref="CpuProfilingToken"/> class.</summary>
        public CpuProfilingToken()
        {
            // The stopwatch is not reset, so repeated Begin/End pairs add up their time.
            m_stopwatch = new Stopwatch();
        }

        /// <summary>
        /// Call this method when the code being profiled begins to execute.
        /// </summary>
        public void BeginEvent()
        {
            m_stopwatch.Start();
        }

        /// <summary>
        /// Call this method when the code being profiled finished its execution.
        /// </summary>
        public void EndEvent()
        {
            m_stopwatch.Stop();
        }

        /// <summary>
        /// Gets the time difference between a call to <see cref="BeginEvent"/> and <see cref="EndEvent"/>.
        /// </summary>
        public TimeSpan GetDutation()
        {
            // Returns the accumulated time, including a running interval if EndEvent has not been
            // called.
            return m_stopwatch.Elapsed;
        }

        private readonly Stopwatch m_stopwatch;

        /// <summary>
        /// Releases resources held by this instance; there are none to free.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
