/*
 * Measures frame rate by timing the span between BeginFrame and EndFrame. It uses the Windows
 * high-resolution performance counter and falls back to the millisecond timeGetTime clock when
 * that counter is unavailable. EndFrame turns each span into an instantaneous FPS and keeps a
 * running mean over all frames since the last Restart. The clock choice and the counter frequency
 * are static, so all instances share them and every constructor sets them again.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace VeltaZa.Tools
{
    /// <summary>
    /// Used to calculate FPS
    /// </summary>
    public class FpsCounter
    {
        #region Static

        /// <summary>
        /// True when QueryPerformanceFrequency succeeded; it decides which clock BeginFrame and
        /// EndFrame read.
        /// </summary>
        private static bool m_UsingQPF;
        /// <summary>
        /// Performance-counter ticks per second, used to turn a tick delta into frames per second.
        /// </summary>
        private static long m_QPFTicksPerSec;

        [DllImport("kernel32")]
        [SuppressUnmanagedCodeSecurityAttribute]
        private static extern bool QueryPerformanceFrequency(ref long PerformanceFrequency);

        [DllImport("kernel32")]
        [SuppressUnmanagedCodeSecurityAttribute]
        private static extern bool QueryPerformanceCounter(ref long PerformanceCount);

        [DllImport("winmm.dll")]
        [SuppressUnmanagedCodeSecurityAttribute]
        internal static extern int timeGetTime();

        #endregion

        #region Private Fields

        // Fps calculation
        private float m_AverageFps;
        private float m_CurrentFps;
        private float m_TotalFps;
        private long m_FramesCounter;

        // Timing information.
        private long m_PrevTime;

        #endregion

        #region Public Methods

        /// <summary>
        /// Restart FPS counter.
        /// </summary>
        public void Restart()
        {
            // m_CurrentFps and m_PrevTime are left as they are, so the next EndFrame still
            // measures from the last recorded time.
            m_TotalFps = 0;
            m_AverageFps = 0;
            m_FramesCounter = 0;
        }

        /// <summary>
        /// Call before frame rendering.
        /// </summary>
        public void BeginFrame()
        {
            if (m_UsingQPF)
                QueryPerformanceCounter(ref m_PrevTime);
            else
                m_PrevTime = timeGetTime();
        }

        /// <summary>
        /// Call after frame rendering.
        /// </summary>
        public void EndFrame()
        {
            // The frame is counted before the average is computed below, so the first frame
            // divides by 1.
            m_FramesCounter++;

            long dt;

            // Get current frame time.
            long time = 0;
            if (m_UsingQPF)
                QueryPerformanceCounter(ref time);
            else
                time = timeGetTime();

            // Get frame delta time.
            dt = time - m_PrevTime;

            // A zero delta, which the millisecond clock can give for very short frames, is raised
            // to one tick so the division below cannot be by zero.
            if (dt == 0)
                dt = 1;

            // Calculate the current FPS from the frame delta time.
            if (m_UsingQPF)
                m_CurrentFps = (float)m_QPFTicksPerSec / (float)dt;
            else
                m_CurrentFps = 1000.0f / dt;

            // For the next frame save the current time.
            m_PrevTime = time;

            // Both branches add the current FPS to the running sum. Example: with the millisecond
            // clock a 16 ms frame gives 1000 / 16 = 62.5 FPS; with a 10,000,000 Hz counter a
            // 200,000-tick frame gives 50 FPS.
            if (m_TotalFps == 0)
                m_TotalFps = m_CurrentFps;
            else
                m_TotalFps += m_CurrentFps;

            // The average is the mean of the per-frame FPS values, not the total frame count
            // divided by total time.
            m_AverageFps = m_TotalFps / m_FramesCounter;
        }

        /// <summary>
        /// Gets the current FPS.
        /// </summary>
        /// <returns>The current FPS.</returns>
        public float GetCurrentFps()
        {
            return m_CurrentFps;
        }

        /// <summary>
        /// Gets the average FPS.
        /// </summary>
        /// <returns>The average FPS.</returns>
        public float GetAverageFps()
        {
            return m_AverageFps;
        }

        #endregion

        #region Constractor

        /// <summary>
        /// Creates a new instance of <code>FpsCounter</code>.
        /// </summary>
        public FpsCounter()
        {
            // BeginFrame and EndFrame depend on these static values, so at least one instance must
            // be constructed before they are used.
            m_UsingQPF = QueryPerformanceFrequency(ref m_QPFTicksPerSec);
        }

        #endregion
    }
}
