/*
 * Builds a worktop region from a region's own area by mirroring it in Y and shifting it by its
 * plane bounds, and records the face line and the bottom edge of the bounds projected to the
 * floor.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Framework.WorktopTileReuseCalculator;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using System.Collections.Generic;

namespace Priteza.Framework.WorktopTileReuseCalculator
{
    class WorktopRegion : BaseWorktopRegion
    {
        /// <summary>
        /// The base gets a null area, so its Shape and Bounds are filled in below.
        /// </summary>
        public WorktopRegion(Region region) : base(region, null)
        {
            Worktops = new();
            ShapeOnPlane = region.Area;
            BoundsOnPlane = ShapeOnPlane.GetBounds();
            GlobalFaceLine = new(Face.GlobalStartPoint, Face.GlobalEndPoint);

            var p1 = Surface.TransformTo3D(new(BoundsOnPlane.MinX, BoundsOnPlane.MinY));
            var p2 = Surface.TransformTo3D(new(BoundsOnPlane.MaxX, BoundsOnPlane.MinY));
            SegmentOnFloor = new(p1.ToPointXY(), p2.ToPointXY());

            var t1 = AffineTransform.GetScaleInstance(1, -1);
            // For plane bounds X=100, Y=50, Height=200 the offset is (-100, -250).
            t1.Translate(-BoundsOnPlane.X, -BoundsOnPlane.Height - BoundsOnPlane.Y);
            Shape = ShapeOnPlane.CreateTransformedArea(t1);

            Bounds = Shape.GetBounds();

            Transform = t1;
            // A new instance made from t1, so Transform and OriginTransform are separate objects.
            OriginTransform = new(t1);
        }

        public Area ShapeOnPlane { get; private set; }
        public Segment2D GlobalFaceLine { get; private set; }
        public Segment2D SegmentOnFloor { get; private set; }
        public Rectangle2D BoundsOnPlane { get; private set; }
        public List<BacksplashLayout.BacksplashRegion> Worktops { get; set; }
    }
}
