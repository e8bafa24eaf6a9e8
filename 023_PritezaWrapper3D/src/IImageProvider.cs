/*
 * Declares a renderer that starts image generation at a given size and optional quality, fills
 * bitmaps, then finishes.
 */
using Priteza.Framework.Panorama.Rendering;

namespace Priteza.Wrapper3D
{
    public interface IImageProvider
  {
    bool FillBitmap(System.Drawing.Bitmap bitmap, int numberTaaRequestRefining);

    void StartImageGeneration(int width, int height, RenderQuality? renderQuality = null);

    void FinishImageGeneration();
  }
}
