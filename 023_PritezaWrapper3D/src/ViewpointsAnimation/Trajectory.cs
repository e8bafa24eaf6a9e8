/*
 * Path shapes between viewpoints: straight line, arc or full arc.
 */
namespace Priteza.Wrapper3D.ViewpointsAnimation
{
    public enum Trajectory
    {
        Line = 0,
        Arc = 1,
        FullArc = 2
    }
}
