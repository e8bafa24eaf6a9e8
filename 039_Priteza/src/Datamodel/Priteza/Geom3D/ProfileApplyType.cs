/*
 * BevelProfile is 0, so default(ProfileApplyType) is BevelProfile.
 */
namespace Priteza.Datamodel.Priteza.Geom3D
{
    public enum ProfileApplyType
    {
        BevelProfile = 0,
        SkipProfile = 1
    }
}
