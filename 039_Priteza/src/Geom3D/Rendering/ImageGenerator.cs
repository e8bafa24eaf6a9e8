using System.Drawing;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Geom3D.Rendering
{
    /// <summary>
    /// Preview pictures of a 3D object seen from the given angles and distance. The renderer
    /// behind them (the 3D engine's offscreen view) is not in the commit; this plain form draws
    /// the object's own picture (Object3D.BuildPicture on the XY plane) fitted into the size.
    /// </summary>
    public static class ImageGenerator
    {
        public static Image GenerateImageByZoom(Object3D obj, Size size, float horizontalAngle, float verticalAngle, float distance)
        {
            Bitmap result = new Bitmap(size.Width, size.Height);
            using (Bitmap picture = obj.BuildPicture(new Plane(), 1.0))
            using (Graphics graphics = Graphics.FromImage(result))
            {
                graphics.DrawImage(picture, new Rectangle(Point.Empty, size));
            }
            return result;
        }
    }
}
