/*
 * Turns an arbitrary Area outline into a light construction. The area is moved so its bounding box
 * starts at the origin, and its path is walked segment by segment into lines, quadratic curves and
 * cubic curves. Cubics are then replaced by arc approximations, and the resulting shapes become
 * the faces. Location keeps the area's original lower-left corner and Height its bounding-box
 * height, so the faces are in local coordinates relative to Location.
 */
using System;
using System.Collections.Generic;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using System.Runtime.Serialization;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Framework.UI.Tools.Transform
{
    [SerializableAttribute]
    public sealed class RegionConstruction : LightConstruction
    {
        /// <summary>
        /// Line segments, including closing segments, that are no longer than this distance are
        /// dropped.
        /// </summary>
        private const double EPS = 1.0;

        public RegionConstruction(Area shape):
            base(NormalizeShape(shape))
        {
            Angle = 0.0;

            Rectangle2D bounds = shape.GetBounds();
            // Taken from the untranslated area, so Location plus the normalized faces gives back
            // the original position.
            this.Location = new Point2D(bounds.MinX, bounds.MinY);

            // Now run the faces detection algorithm and calculate height
            CreateFaces(shape);

            // Translation does not change height, so the original bounds give the same value as
            // the normalized ones.
            this.Height = bounds.Height;
        }
        public static Area NormalizeShape(Area shape_)
        {
            // Works on a clone so the caller's Area is not moved.
            Area shape = shape_.Clone();
            Rectangle2D bounds = shape.GetBounds();

            // With bounds starting at (50,20), the shape is shifted by (-50,-20).
            AffineTransform m = AffineTransform.GetTranslateInstance(-bounds.MinX, -bounds.MinY);
            shape.Transform(m);

            return AreaTools.RemoveSmallSegments(shape, 10.0);
        }
        /// <summary>
        /// Function is used in DEBUG mode only
        /// to display conversion steps/process
        /// </summary>
        /// <param name="shape"></param>
        /// <returns></returns>
        public static List<Shape> GetConstruction(Area shape)
        {
            return FindFaces(shape);
        }

        /// <summary>
        /// Replaces all faces with copies of the given shapes. The new faces have no original face
        /// and index -1.
        /// </summary>
        public void SetFaces( List<Shape> faces )
        {
            Faces.Clear();
            foreach (var f in faces)
            {
                Faces.Add(new LightFace((f as ICloneableShape).Copy()));
            }
        }

        /// <summary>
        /// Passing the untranslated area is fine, because FindFaces normalizes it again.
        /// </summary>
        private void CreateFaces(Area shape)
        {
            foreach (Shape f in FindFaces(shape))
            {
                Faces.Add(new LightFace(f));
            }
        }

        private static List<Shape> FindFaces(Area shape)
        {
            PathIterator it = NormalizeShape(shape).GetPathIterator(null);
            Point2D p1 = Point2D.NaN;
            Point2D closePoint = Point2D.NaN;

            List<Shape> tmp = new List<Shape>();

            double[] coord = new double[6];

            while (!it.IsDone())
            {
                PathIteratorSeg type = it.CurrentSegment(coord);
                switch (type)
                {
                    // Each MoveTo starts a new subpath and records where Close must return to. All
                    // subpaths go into one list.
                    case PathIteratorSeg.MoveTo:
                        p1 = new Point2D(coord[0], coord[1]);
                        closePoint = p1;
                        break;

                    case PathIteratorSeg.LineTo:
                        {
                            Point2D p2 = new Point2D(coord[0], coord[1]);
                            // A short segment is skipped, but p1 still advances. So for
                            // (0,0)->(0.5,0)->(10,0) the only line kept runs from (0.5,0) to
                            // (10,0).
                            if (p1.Distance(p2) > EPS)
                                tmp.Add(new Line2D(p1, p2));

                            p1 = p2;
                            break;
                        }

                    case PathIteratorSeg.QuadTo:
                        {
                            // Curves are added whatever their size.
                            QuadCurve2D quad = new QuadCurve2D(p1.X, p1.Y, coord[0], coord[1], coord[2], coord[3]);
                            tmp.Add(quad);

                            p1 = new Point2D(coord[2], coord[3]);
                            break;
                        }

                    case PathIteratorSeg.CubicTo:
                        {
                            CubicCurve2D cube = new CubicCurve2D(p1.X, p1.Y, coord[0], coord[1], coord[2], coord[3], coord[4], coord[5]);
                            tmp.Add(cube);

                            p1 = new Point2D(coord[4], coord[5]);
                            break;
                        }

                    case PathIteratorSeg.Close:
                        {
                            // Adds the closing edge back to the subpath start unless the path
                            // already ends within EPS of it.
                            if (p1.Distance(closePoint) > EPS)
                                tmp.Add(new Line2D(p1, closePoint));
                            break;
                        }
                }

                it.Next();
            }

            // Cubic curves in the list are replaced by arc approximations from ShapeTools.
            tmp = ShapeTools.ApproximateCubicCurvesWithArcs(tmp);
            return tmp;
        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new RegionConstruction(this, mapDict);
        }

        private RegionConstruction(RegionConstruction original, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(original, mapDict)
        {
        }

        /// <summary>
        /// Used by serialization. All state is restored by the base class.
        /// </summary>
        private RegionConstruction(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }
}
