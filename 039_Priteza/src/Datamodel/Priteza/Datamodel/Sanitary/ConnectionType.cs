/*
 * Connection kinds are numbered 1 to 6; value 0 has no name.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Sanitary
{
    public enum ConnectionType
    {
        Pin = 1,
        Socket = 2,
        WaterHotIn = 3,
        WaterColdIn = 4,
        WaterOut = 5,
        SnappingPoint = 6
        
    }
}
