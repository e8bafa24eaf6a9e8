/*
 * Measures a sequence's progress by wall-clock time spent inside frames, counting only the time
 * between each StartFrame and EndFrame pair. The duration passed in is in milliseconds, since 10 *
 * 1000 ticks of 100 ns make one millisecond.
 */
using System;

namespace Priteza.Wrapper3D.ViewpointsAnimation
{
    /// <summary>
    /// Stops the viewpoint animation after predefined time has passed
    /// </summary>
    public class ViewpointsAnimatorExactTimeController : IViewpointsAnimatorTimeController
    {
        private long mLastFrameStartTime;
        private long mCurrentViewpointTimerTicks = 0;
        private long mViewpointsSequenceDuration = 0;

        public void StartViewpointsSequence(int duration)
        {
            mViewpointsSequenceDuration = duration;
            mCurrentViewpointTimerTicks = 0;
        }
        public void EndViewpointsSequence() { }
        
        public void StartFrame()
        {
            mLastFrameStartTime = DateTime.Now.Ticks;
        }
        public void EndFrame()  
        { 
            mCurrentViewpointTimerTicks +=DateTime.Now.Ticks - mLastFrameStartTime;
        }
        public void EndStereoFrame(bool leftEye) { }

        public bool IsViewpointsSequenceCompletelyAnimated()
        {
            bool draw = false;

            // Strictly greater: with duration 2000, completion needs more than 20,000,000 ticks,
            // over 2 s of frame time.
            if (mCurrentViewpointTimerTicks > mViewpointsSequenceDuration * 10 * 1000)
            {
                draw = true;
            }
            return draw;
        }

        public float GetViewpointsSequencePart()
        {
            // Not clamped, so it can pass 1; 1.5 s of frame time over a 1000 ms duration gives
            // 1.5.
            return (float)mCurrentViewpointTimerTicks / (mViewpointsSequenceDuration * 10 * 1000);
        }
    }
}
