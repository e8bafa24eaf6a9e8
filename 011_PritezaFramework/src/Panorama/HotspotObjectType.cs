/*
 * Two hotspot object kinds: Tile (0, the default) and Sanitary (1).
 */
namespace Priteza.Framework.Panorama
{
    public enum HotspotObjectType
    {
        Tile,
        Sanitary
    }
}
