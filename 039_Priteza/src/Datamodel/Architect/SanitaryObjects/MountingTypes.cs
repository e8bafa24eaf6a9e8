/*
 * Mounting kinds numbered from zero in declaration order, so inserting a member anywhere but the
 * end shifts every later value.
 */
namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    public enum MountingTypes
    {
        Unknown, Floor,Wall,Ceiling,
        FloorWall,FloorWallCeil,
        WashBasin, Bath,Surface,
        WallCorner,Bidet,WallBath,
        FreeStanding, DEFAULT, OWN, BUILT, MULTIPLE,
        UnderCeiling, CeilingLamp, JunctionBox, JunctionCeiling, Outdoor,
        Locker, Mount, CornerMount, CornerMountWithNiche, CORNER_FLOOR_MOUNTED,
        FloorFixing, FloorNiche, Suspended, RoomIndependent, BAR, PointMounting
    }
}
