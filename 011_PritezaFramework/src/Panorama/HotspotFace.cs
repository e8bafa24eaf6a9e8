/*
 * The six faces a hotspot can lie on, numbered 0 to 5 in alphabetical order.
 */
namespace Priteza.Framework.Panorama
{
    public enum HotspotFace
    {
        Back,
        Bottom,
        Front,
        Left,
        Right,
        Top
    }
}
