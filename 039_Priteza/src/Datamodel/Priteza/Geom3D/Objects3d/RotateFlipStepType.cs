/*
 * FlipX aliases Flip (2), so value 4 has no member.
 */
namespace Priteza.Datamodel.Priteza.Geom3D.Objects3d
{
    public enum RotateFlipStepType
    {
        Rotate = 1,
        Flip = 2,
        ByUOrtY = 3,
        FlipX = Flip,
        Mirror = 5,
        Rotate90 = 6,
    }
}
