/*
 * Holds the mutable timing state of the drawing loop. This covers elapsed engine and real time,
 * the cap on a single step, two slow-running counters and a force-zero flag. The class computes
 * nothing itself.
 */
using System;

using Priteza.JALRILIO.Scene;
using Priteza.JALRILIO.Core;
using GalmeRel;

namespace Priteza.JALRILIO.Graphics
{
    public sealed class DrawingTime
    {
        public TimeSpan MaximumElapsedTime { get; set; }

        public TimeSpan AccumulatedElapsedEngineTime { get; set; }

        public TimeSpan LastFrameElapsedEngineTime { get; set; }

        public TimeSpan LastFrameElapsedRealTime { get; set; }

        public int UpdatesSinceRunningSlowly1 { get; set; }

        public int UpdatesSinceRunningSlowly2 { get; set; }

        public bool ForceElapsedTimeToZero { get; set; }

        public bool DrawRunningSlowly { get; set; }

        public long LastUpdateFrame { get; set; }

        public float LastUpdateTime { get; set; }

        public DrawingTime()
        {
            // A new instance caps one step at 500 ms and starts both counters at int.MaxValue.
            // ResetElapsedTime restores those same counter values and also sets
            // ForceElapsedTimeToZero.
            MaximumElapsedTime = TimeSpan.FromMilliseconds(500.0);
            UpdatesSinceRunningSlowly1 = int.MaxValue;
            UpdatesSinceRunningSlowly2 = int.MaxValue;
        }

        public void ResetElapsedTime()
        {
            ForceElapsedTimeToZero = true;
            UpdatesSinceRunningSlowly1 = int.MaxValue;
            UpdatesSinceRunningSlowly2 = int.MaxValue;
        }
    }

}
