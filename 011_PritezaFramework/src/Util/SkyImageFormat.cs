/*
 * Sky image formats: Bitmap 0 (the default), Exr 1, Hdr 2.
 */
namespace Priteza.Framework.Util
{
    public enum SkyImageFormat
    {
        Bitmap,
        Exr,
        Hdr
    }
}
