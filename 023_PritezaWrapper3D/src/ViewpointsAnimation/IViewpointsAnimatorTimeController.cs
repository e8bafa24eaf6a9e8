/*
 * Measures a viewpoint sequence's progress: frames are bracketed by start and end calls, and
 * progress is read as a flag or fraction.
 */
namespace Priteza.Wrapper3D.ViewpointsAnimation
{
    public interface IViewpointsAnimatorTimeController
    {
        void StartViewpointsSequence(int duration);
        void EndViewpointsSequence();
        
        void StartFrame();
        void EndFrame();
        void EndStereoFrame(bool leftEye); 	

        bool IsViewpointsSequenceCompletelyAnimated();
        float GetViewpointsSequencePart();        
    }
}
