// Stand-in for SharpDX.Direct3D9's PixHelper (the D3DPERF event markers of d3d9.dll that PIX
// records): only the members that the Direct3D 11 render system (007) calls. No PIX tool is attached
// on this machine, so the markers only keep their nesting level.
using SharpDX.Mathematics.Interop;

namespace SharpDX.Direct3D
{
    public static class PixHelper
    {
        private static readonly object s_locker = new object();
        private static int s_eventLevel;

        /// <summary>Whether profiling tools may record the application.</summary>
        public static bool IsProfilingAllowed { get; private set; } = true;

        public static void AllowProfiling(bool enableFlag)
        {
            IsProfilingAllowed = enableFlag;
        }

        /// <summary>Opens a named event; returns its nesting level, counted from zero.</summary>
        public static int BeginEvent(RawColorBGRA color, string name)
        {
            lock (s_locker)
            {
                return s_eventLevel++;
            }
        }

        /// <summary>Closes the innermost open event; returns the nesting level left, or -1 when none was open.</summary>
        public static int EndEvent()
        {
            lock (s_locker)
            {
                if (s_eventLevel == 0)
                    return -1;
                return --s_eventLevel;
            }
        }
    }
}
