/*
 * Hooks an animator's QualityController gets when a sequence or a viewpoint showing starts.
 */
namespace Priteza.Wrapper3D.ViewpointsAnimation
{
    public interface IViewpointsAnimatorQualityController
    {
        void StartViewpointShowing();
        void StartViewpointsSequence();    	
    }
}
