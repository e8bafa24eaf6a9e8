using System;
using System.Diagnostics;

namespace Priteza.JALRILIO
{

    #region SharpFPS Device
    // *********************************
    // * SharpFPS, FPS Counter
    // *********************************
    // *
    // * How to use:
    // * Add the class to your project.
    // *
    // * Add the following into a form:
    // *     SharpFPS fps = new SharpFPS();
    // *
    // * When you start your main loop, call:
    // *     fps.Reset()
    // * 
    // * During loop call:
    // *     fps.Update()
    // *
    // * After fps.Update() call you can access:
    // *     fps.FPS : the current rate of calls
    public class SharpFPS
    {
        /// <summary>
        /// Counts Update calls since the current one-second window began.
        /// </summary>
        int callsInWindow;
        long timeout;
        Stopwatch watch;

        public int FPS { get; private set; }
        public DateTime TimeStamp { get; set; }
        public ulong FrameCount { get; set; }

        public SharpFPS()
        {
            watch = new Stopwatch();
            Reset();
        }

        /// <summary>
        /// Restarts the stopwatch from zero, so the window starts at 0 ms and FPS reads 0 until a
        /// full second has passed. FrameCount and TimeStamp are left as they are.
        /// </summary>
        public void Reset()
        {
            watch.Reset();
            callsInWindow = 0;
            timeout = watch.ElapsedMilliseconds;
            FPS = 0;
            watch.Start();
        }

        public void Update()
        {
            callsInWindow++;

            // FPS is published once per window of at least 1000 ms. For example, 60 calls within
            // 1003 ms give FPS = 60. The next window starts at the moment of publishing, not at an
            // exact 1000 ms boundary.
            if (watch.ElapsedMilliseconds - timeout >= 1000)
            {
                FPS = callsInWindow;
                callsInWindow = 0;
                timeout = watch.ElapsedMilliseconds;
            }

            TimeStamp = DateTime.Now;
            // Unlike FPS, this counter keeps growing across windows and across Reset calls.
            FrameCount++;
        }
    }
    #endregion
}
