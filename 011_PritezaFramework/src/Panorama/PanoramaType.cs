/*
 * Panorama layouts: Equirectangular (0, the default) or Cubic (1).
 */
namespace Priteza.Framework.Panorama
{
    public enum PanoramaType
    {
        Equirectangular,
        Cubic
    }
}
