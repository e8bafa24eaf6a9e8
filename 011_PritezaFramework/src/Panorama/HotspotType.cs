/*
 * Two hotspot kinds: Info (0, the default) and Action (1).
 */
namespace Priteza.Framework.Panorama
{
    public enum HotspotType
    {
        Info,
        Action
    }
}
