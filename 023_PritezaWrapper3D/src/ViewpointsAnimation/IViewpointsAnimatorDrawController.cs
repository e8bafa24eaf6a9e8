/*
 * Single drawing hook held by an animator's DrawController property.
 */
namespace Priteza.Wrapper3D.ViewpointsAnimation
{
    public interface IViewpointsAnimatorDrawController
    {
        void Draw();
    }
}
