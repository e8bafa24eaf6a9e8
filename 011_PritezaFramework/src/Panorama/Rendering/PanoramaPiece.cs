/*
 * The six cube pieces in the order Front, Right, Back, Left, Top, Bottom (0 to 5). HotspotFace
 * orders the same faces differently, so a cast between the two enums changes the face.
 */
namespace Priteza.Framework.Panorama.Rendering
{
    public enum PanoramaPiece
    {
        Front,
        Right,
        Back,
        Left,
        Top,
        Bottom
    }
}
