/*
 * Enumerates wall kinds publicly and building element kinds for internal use.
 */
namespace BimLibrary
{
    public enum IfcWallType
    {
        StraightWall,
        CurvedWall,
        Mural
    }

    internal enum IfcBuildingElementType
    {
        None,
        Window,
        Door
    }
}
