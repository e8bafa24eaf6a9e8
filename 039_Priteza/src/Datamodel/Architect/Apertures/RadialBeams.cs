/*
 * Builds the 3D geometry of a fan of beams inside an aperture outline: one vertical beam and two
 * diagonals that rise from the bottom middle of the outline's bounding box, plus an optional low
 * arch at their common base. Construct puts all beams into one textured face set and the arch into
 * a second textured object, and returns both in a group. Shape, BasePlane, the size properties and
 * TextureName are read only when geometry is built, so they must be set before that. Copies are
 * made through the deep-clone constructor at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Materials;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Architect.Apertures
{
    /// <summary>
    /// The outline lives in the 2D coordinates of BasePlane; every point built below is mapped to
    /// 3D through that plane, and the beams and arch are centred on it in depth.
    /// </summary>
    public class RadialBeams : ApertureElement
    {
        /// <summary>
        /// Location is only stored and copied; building the geometry uses Shape and BasePlane
        /// alone.
        /// </summary>
        public RadialBeams(Area shape, Plane basePlane, Point3D location)
        {
            Location = location;
            Shape = shape;
            BasePlane = basePlane;
            TextureName = @"DoorWindow\Wood2.jpg";
        }

        public Plane BasePlane { get; private set; }
        public Area Shape { get; private set; }
        public Point3D Location { get; private set; }

        public override List<ApertureSchematicPresentation> GetSchematicPresentationOnWall()
        {
            return new List<ApertureSchematicPresentation>();
        }

        public override List<ApertureSchematicPresentation> GetSchematicPresentationOnFloor()
        {
            return new List<ApertureSchematicPresentation>();
        }

        /// <summary>
        /// Full beam depth across the base plane; CreateBeam puts half of it on each side of the
        /// plane.
        /// </summary>
        private double m_beamsThickness = 6;

        public double BeamsThickness
        {
            get { return m_beamsThickness; }
            set { m_beamsThickness = value; }
        }

        /// <summary>
        /// Beam width along the plane's X axis. It is also how far each diagonal beam is pushed
        /// past the point where it meets the outline.
        /// </summary>
        private double m_beamsWidth = 20;

        public double BeamsWidth
        {
            get { return m_beamsWidth; }
            set { m_beamsWidth = value; }
        }

        private double m_circleWidth = 30;

        public double CircleWidth
        {
            get { return m_circleWidth; }
            set { m_circleWidth = value; }
        }


        /// <summary>
        /// Depth of the arch extrusion, split evenly as -h to +h around the base plane.
        /// </summary>
        private double m_circleThickness = 20;

        public double CircleThickness
        {
            get { return m_circleThickness; }
            set { m_circleThickness = value; }
        }

        /// <summary>
        /// When false, Construct adds no arch, only the beams.
        /// </summary>
        private bool m_placeCircle = true;

        public bool PlaceCircle
        {
            get { return m_placeCircle; }
            set { m_placeCircle = value; }
        }
        public override ElementType ElementType
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Each child gets its own material built from TextureName at this moment, so a texture set
        /// after construction does not reach geometry already built.
        /// </summary>
        protected override Object3D Construct()
        {
            var group = new Object3DGroup();
            group.Children.Add(new MaterialObejct3D(
                new Material(TextureSourceFactory.Application(TextureName)), CreateBeams()));
            if (PlaceCircle)
            {
                group.Children.Add(CreateBottomCircle());
            }
            return group;
        }

        public override Plane GetChildBasePlane(ApertureElement element)
        {
            throw new NotImplementedException();
        }

        public override RectangularShape GetChildBBox(ApertureElement element)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// For bounds X 0..100 and Y 0..50, the beams start at (50,0). The vertical beam ends at
        /// (50,50), and the diagonals aim at (0,50) and (100,50), ending where they first cross the
        /// outline.
        /// </summary>
        private IndexedFaceSet CreateBeams()
        {
            var area = Shape;
            var bounds = area.GetBounds();
            var faceset = new IndexedFaceSet();

            // Straight segments of the outline, searched by FindCrossPoint for where each diagonal
            // leaves the shape.
            var lines = ShapeTools.CreateLinesFromShape(area, null, 1.0);
            var centerPoint = new Point2D(bounds.CenterX, bounds.MinY);
            var topCentralPoint = new Point2D(bounds.CenterX, bounds.MaxY);
            var topLeftPoint = new Point2D(bounds.MinX, bounds.MaxY);
            var topRightPoint = new Point2D(bounds.MaxX, bounds.MaxY);
            var centralVxJoinedTopRight = topRightPoint - centerPoint;
            // Unit directions, so adding BeamsWidth times them moves the end exactly BeamsWidth
            // further along the diagonal.
            centralVxJoinedTopRight.Normalize();
            var centralVxJoinedTopLeft = topLeftPoint - centerPoint;
            centralVxJoinedTopLeft.Normalize();

            // Прямая от центральной точки до верхней центральной
            CreateBeam(faceset, centerPoint, topCentralPoint);

            // If the diagonal meets no outline segment, FindCrossPoint returns NaN and this beam
            // is left out.
            var line = new Line2D(centerPoint, topLeftPoint);
            var crossPoint = FindCrossPoint(lines, line);
            if (!Point2D.IsNaN(crossPoint))
            {
                crossPoint = crossPoint + centralVxJoinedTopLeft * BeamsWidth;
                CreateBeam(faceset, centerPoint, crossPoint);
            }

            line = new Line2D(centerPoint, topRightPoint);
            crossPoint = FindCrossPoint(lines, line);
            if (!Point2D.IsNaN(crossPoint))
            {
                crossPoint = crossPoint + centralVxJoinedTopRight * BeamsWidth;
                CreateBeam(faceset, centerPoint, crossPoint);
            }

            return faceset;
        }

        /// <summary>
        /// Builds a low arch across the bottom middle of the bounds. A cubic Bezier whose two
        /// control points sit circleHeight above both ends peaks at 0.75 of that height. For bounds
        /// 100 wide and 50 high, the arch spans 84..100 only if centred at 92; here it spans 42..58
        /// around 50 and peaks 7.5 above the bottom.
        /// </summary>
        private Object3D CreateBottomCircle()
        {
            var areaBounds = Shape.GetBounds();
            Point2D circleCenter = new Point2D(areaBounds.CenterX, areaBounds.MinY);
            var circleDeviation = areaBounds.Width * 8.0 / 100.0;// (0 - 0.5] -- разброс значений окружности.
            var circleHeight = areaBounds.Height * 20.0 / 100.0;// (0 - 1]  -- высота окружности
            var ellipse = new GeneralPath();
            ellipse.MoveTo(circleCenter.X - circleDeviation, circleCenter.Y);
            ellipse.CurveTo(circleCenter.X - circleDeviation, circleCenter.Y + circleHeight, circleCenter.X + circleDeviation,
                circleCenter.Y + circleHeight, circleCenter.X + circleDeviation, circleCenter.Y);
            ellipse.ClosePath();
            GeneralPath circlePath = new GeneralPath();
            // The curve is read back as straight segments with a tolerance of 0.5 before it
            // becomes an Area.
            circlePath.Append(ellipse.GetPathIterator(null, 0.5), false);
            Area circleShape = new Area(circlePath);
            var h = CircleThickness / 2.0;
            // Extruded from -h to +h along the plane normal with both caps, so the arch is centred
            // on the base plane.
            var faceset = BaseTool3D.ExtrudeWithCaps(BasePlane, circleShape, -h, +h, true, true);
            faceset.AddTexCoords(Point2D.Zero);

            return new MaterialObejct3D(new Material(TextureSourceFactory.Application(TextureName)), faceset);
        }

        /// <summary>
        /// Builds one beam as a box of four rectangles: front, right side, left side and back. The
        /// two end faces at p1 and p2 are not added.
        /// </summary>
        private void CreateBeam(IndexedFaceSet faceset, Point2D p1, Point2D p2)
        {
            var plane = BasePlane;
            var beamsThickness = BeamsThickness / 2.0;
            var beamsWidth = BeamsWidth;

            var shift = BasePlane.Normal * beamsThickness;
            // The ends are widened along the plane's X axis only, so a diagonal beam becomes a
            // slanted parallelogram with horizontal ends BeamsWidth wide.
            var topLeft = plane.TransformTo3D(new Point2D(p1.X - beamsWidth / 2.0, p1.Y)) + shift;
            var topRight = plane.TransformTo3D(new Point2D(p1.X + beamsWidth / 2.0, p1.Y)) + shift;
            var bottomRight = plane.TransformTo3D(new Point2D(p2.X + beamsWidth / 2.0, p2.Y)) + shift;
            var bottomLeft = plane.TransformTo3D(new Point2D(p2.X - beamsWidth / 2.0, p2.Y)) + shift;

            // Subtracting 2·shift from the front corners gives the back face, at -BeamsThickness/2
            // from the plane.
            var topRightInv = topRight - 2 * shift;
            var bottomRightInv = bottomRight - 2 * shift;
            var topLeftInv = topLeft - 2 * shift;
            var bottomLeftInv = bottomLeft - 2 * shift;
            var rectSize = 500.0;
            faceset.AddRectangle(topLeft, bottomLeft, bottomRight, topRight, true, rectSize);
            faceset.AddRectangle(topRight, bottomRight, bottomRightInv, topRightInv, true, rectSize);
            faceset.AddRectangle(topLeftInv, bottomLeftInv, bottomLeft, topLeft, true, rectSize);
            faceset.AddRectangle(bottomLeftInv, topLeftInv, topRightInv, bottomRightInv, true, rectSize);
        }

        /// <summary>
        /// Returns the crossing with the first segment that properly intersects the line, in
        /// collection order, or Point2D.NaN when none does.
        /// </summary>
        private static Point2D FindCrossPoint(Line2DCollection lines, Line2D line)
        {
            var accuracy = 0.5; 

            foreach (var checkLine in lines)
            {
                // Segments that pass within 0.5 of either end of the line are skipped, such as the
                // bottom edge under the start point. Without this the start point itself would be
                // returned as the crossing.
                if (checkLine.IsPointBelongToLine(line.GetP1(), accuracy))
                {
                    continue;
                }
                if (checkLine.IsPointBelongToLine(line.GetP2(), accuracy))
                {
                    continue;
                }

                if (checkLine.IntersectsLine(line))
                {
                    return RingTools.CalculateCrossPoint(checkLine, line);
                }
            }
            return Point2D.NaN;
        }

        #region Копирование

        /// <summary>
        /// Глубоко клонирует объект. При этом структура должна быть без циклов.
        /// </summary>
        /// <returns>Клон объекта</returns>
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new RadialBeams(this, mapDict);
        }

        /// <summary>
        /// Shape must be non-null here, because it is cloned without a check. A null BasePlane
        /// stays null.
        /// </summary>
        private RadialBeams(RadialBeams s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            m_beamsThickness = s.m_beamsThickness;
            m_beamsWidth = s.m_beamsWidth;
            m_circleThickness = s.m_circleThickness;
            m_circleWidth = s.m_circleWidth;
            m_placeCircle = s.m_placeCircle;
            BasePlane = s.BasePlane != null ? s.BasePlane.Clone() : null;
            Shape = s.Shape.Clone();
            Location = s.Location;
        }

        #endregion
    }
}
