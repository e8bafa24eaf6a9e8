using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace MelneNix
{
	/// <summary>
	/// The bounds of the scene that the viewer builds around a single object: each corner of the
	/// room placed around it extends them, from the floor up to the height given.
	/// </summary>
	internal static class SceneBoundsHelper
	{
		internal static readonly BoundingBox Bounds = new BoundingBox();

		internal static void Extend(Point2D point, double height)
		{
			Bounds.Add(new Point3D(point.X, point.Y, 0d));
			Bounds.Add(new Point3D(point.X, point.Y, height));
		}
	}
}
