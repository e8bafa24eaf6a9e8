/*
 * Five corner kinds with implicit values 0 to 4, Streight first.
 */
namespace Priteza.Geom2D.Shapes.Outline
{
    public enum CornerType
    {
        Streight,
        FirstCoverFollowed,
        FollowedCoverFirst,
        Cut,
        Rounded
    }
}
