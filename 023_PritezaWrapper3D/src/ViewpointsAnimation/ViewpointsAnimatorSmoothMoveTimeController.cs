/*
 * Measures a sequence's progress in drawn frames: each EndFrame adds one, and the value given to
 * StartViewpointsSequence is the frame target.
 */
namespace Priteza.Wrapper3D.ViewpointsAnimation
{
    /// <summary>
    /// Stops the viewpoint animation after a fixed number of frames have been drawn
    /// </summary>
    public class ViewpointsAnimatorSmoothMoveTimeController : IViewpointsAnimatorTimeController
    {
        private long mCurrentFramesCount = 0;
        private long mFramesCount = 0;

        public void StartViewpointsSequence(int framesCount)
        {
            mFramesCount = framesCount;
            mCurrentFramesCount = 0;
        }
        public void EndViewpointsSequence() { }
        
        public void StartFrame()
        {
        }
        public void EndFrame()  
        { 
            mCurrentFramesCount++;
        }
        public void EndStereoFrame(bool leftEye) { }

        public bool IsViewpointsSequenceCompletelyAnimated()
        {
            bool draw = false;

            // Exact equality, so completion is reported only while the count matches the target,
            // not once it has passed it.
            if (mCurrentFramesCount == mFramesCount)
            {
                draw = true;
            }
            return draw;
        }

        public float GetViewpointsSequencePart()
        {
            // For example, 30 of 60 frames gives 0.5.
            return (float)mCurrentFramesCount / mFramesCount;
        }
    }
}
