/*
 * Base for preview image rendering. GetBitmap projects every vertex of each of the object's
 * geometries onto the plane and stores its height above the plane as Z in a bounding box. It
 * derives a pixel size from the box's X and Y extent times the resolution, limits the longer side
 * to 600 pixels, and passes size and box to the subclass's RenderPicture.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Priteza.Geom2D;

namespace Priteza.Geom3D.Objects3d
{
	public abstract class ImageGenerator
	{
		#region Генератор изображений для превью
		abstract protected Bitmap RenderPicture(Object3D obj, Plane plane, Size size, BoundingBox bbox);

	  public Bitmap GetBitmap(Object3D obj, Plane plane, double resolution, out BoundingBox bbox)
	  {
	    bbox = new BoundingBox();
	    foreach (Geometry3D geom in obj.GetGeometries())
	    {
	      foreach (Point3DF pt in geom.Coords)
	      {
          Point2D pt2D = plane.Project(pt);
          // Height is the offset between the point and its projection taken back into 3D, measured
          // along the plane normal.
          double height = (new Point3D(pt) - plane.TransformTo3D(pt2D)) * plane.Normal;
	        bbox.Add(pt2D.AddZ(height));
	      }
	    }

      Size size = new Size((int)Math.Ceiling(bbox.SizeX * resolution), (int)Math.Ceiling(bbox.SizeY * resolution));
	    // An empty or flat extent gives a 1×1 bitmap without calling RenderPicture.
	    if ((size.Width <= 0) || (size.Height <= 0))
	    {
	      return new Bitmap(1, 1);
	    }

	    CorrectImageSize(ref size);

	    return RenderPicture(obj, plane, size, bbox);
	  }

	  /// <summary>
	  /// Scales down by whichever side exceeds 600 more, keeping the aspect ratio; e.g. 1200×300
	  /// gives kX = 2, kY = 0.5 and becomes 600×150. The shorter side is kept at a minimum of 1
	  /// pixel.
	  /// </summary>
	  private void CorrectImageSize(ref Size size)
		{
			int maxSize = 600;
			float maxSizeSingle = maxSize;
			float kX = size.Width / maxSizeSingle;
			float kY = size.Height / maxSizeSingle;
			if (kX > 1 && kX > kY)
			{
				size.Width = maxSize;
				size.Height = (int)(size.Height / kX);
				if (size.Height == 0)
				{
					size.Height = 1;
				}
			}
			else if (kY > 1 && kY > kX)
			{
				size.Height = maxSize;
				size.Width = (int)(size.Width / kY);
				if (size.Width == 0)
				{
					size.Width = 1;
				}
			}
		}
		#endregion Генератор изображений для превью
	}
}
