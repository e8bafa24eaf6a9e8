/*
 * Measures the seconds between Start and Stop with the Win32 high-resolution performance counter,
 * dividing the tick difference by the frequency read once in the constructor.
 */
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Threading;

namespace VeltaZa.Tools
{
    internal class PreciseTimer
    {
        private long startTime;
        private long stopTime;
        private long freq;

        // Use to start the timer
        public void Start()
        {
            // Sleep(0) gives up the rest of the time slice before the start count is sampled.
            Thread.Sleep(0);
            QueryPerformanceCounter(out startTime);
        }

        // Use to stop the timer
        public void Stop()
        {
            QueryPerformanceCounter(out stopTime);
        }

        // Time duration in seconds
        public double Duration
        {
            get
            {
                // For example, 5,000,000 ticks at a frequency of 10,000,000 per second give 0.5
                // seconds.
                return (stopTime - startTime) / (double)freq;
            }
        }

        public PreciseTimer()
        {
            startTime = 0;
            stopTime = 0;

            // Construction fails with Win32Exception when the frequency query returns false.
            if (QueryPerformanceFrequency(out freq) != true)
            {
                // high-performance counter not supported
                throw new Win32Exception();
            }
        }

        [DllImport("Kernel32.dll")]
        private static extern bool QueryPerformanceCounter(
            out long lpPerformanceCount);

        [DllImport("Kernel32.dll")]
        private static extern bool QueryPerformanceFrequency(
            out long lpFrequency);
    }
}
