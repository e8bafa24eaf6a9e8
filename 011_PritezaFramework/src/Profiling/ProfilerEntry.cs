using System.Diagnostics;

namespace Priteza.Framework.Profiling
{
    /// <summary>
    /// An open time probe: its message and the stopwatch measuring it.
    /// </summary>
    internal class ProfilerEntry
    {
        /// <summary>
        /// Entries form the stack of open probes. The stopwatch is already running when an entry is
        /// added.
        /// </summary>
        public ProfilerEntry(string message, Stopwatch stopwatch)
        {
            Message = message;
            Stopwatch = stopwatch;
        }

        public string Message { get; }

        public Stopwatch Stopwatch { get; }
    }
}
