namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    /// <summary>
    /// Values follow declaration order, so Unknown is 0.
    /// </summary>
    public enum MountingTypes
    {
        Unknown, Floor,Wall,Ceiling,
        FloorWall,FloorWallCeil,
        WashBasin, Bath,Surface,
        WallCorner,Bidet,WallBath
    }
}
