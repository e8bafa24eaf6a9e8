/*
 * Turns IFC spaces, walls and openings into 2D geometry for the importer. It produces product
 * outlines by projecting or slicing their shapes, finds the wall that hosts an opening, and builds
 * one start-to-end line per wall. Outline methods first read a product's shapes into an
 * Object3DGroup with ReadSingleIfcProduct, then flatten that group onto a plane or cut it. Opening
 * lookups read importer state that has to be populated before they run: WallLinesUsingSpaceData,
 * m_openingElementsInfo, m_wallsInfo and the wall direction dictionaries. ImportRoomBoundaries
 * adds entries to m_curvedWallRadiuses, and GetWallAssociatedWithOpening checks that collection to
 * decide whether a wall is curved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom2D.Triangulation;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using BimImport.Import;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.GeometryResource;
using Xbim.Ifc4.UtilityResource;

namespace BimLibrary
{
    public partial class IfcImporter : IDisposable
    {
        /// <summary>
        /// Returns the flattened outline of the space with the given GlobalId, or null when
        /// m_ifcSpaces has no such space.
        /// </summary>
        public GeneralPath GetSpaceProjection(string globalId)
        {
            var connectedSpace =
                        m_ifcSpaces.FirstOrDefault(x => x.GlobalId == ((IfcGloballyUniqueId)(globalId)));

            if (connectedSpace == null) { return null; }

            Object3DGroup iso = new Object3DGroup();
            // Double.MaxValue and Double.MinValue are the same argument pair that GetObjectHull
            // splits at middleZ, so here the whole shape is read with no split.
            ReadSingleIfcProduct(
                GetProductShapes(connectedSpace, true)
                , iso
                , Double.MaxValue
                , Double.MinValue);

            // The projection is closed so the outline is a closed path even when the projected
            // edges do not end where they started.
            GeneralPath spaceProjection = iso.BuildProjection(new Plane());
            spaceProjection.ClosePath();

            return spaceProjection;
        }

        /// <summary>
        /// Takes the outline from a horizontal cut near the bottom of the object rather than from a
        /// projection, so overhangs higher up do not widen the result.
        /// </summary>
        public GeneralPath GetObjectHull2(IIfcObject ifcObject, bool getTopFace = false)
        {
            if (ifcObject == null)
            {
                return null;
            }

            Object3DGroup iso = new Object3DGroup();
            ReadSingleIfcProduct(
                GetProductShapes((IIfcProduct)ifcObject, false)
                , iso
                , Double.MaxValue
                , Double.MinValue);

            (Point3D minP, Point3D maxP) = GetExtremumPoints(ifcObject);

            var zBegin = minP.Z;
            var zEnd = maxP.Z;

            // The cut sits one tenth of the height above the lowest point. For example, with Z
            // from 0 to 3000, diff is 300 and the plane is placed at Z = 300.
            var diff = (zEnd - zBegin) / 10;
            zBegin = minP.Z + diff;

            var pT = new Point3D(0, 0, zBegin);
            Plane cuttingPlane = new Plane(pT, Priteza.Geom3D.Vector3D.OrtX, Priteza.Geom3D.Vector3D.OrtY, true);

            // The raw cut area, with repeated points removed, becomes the fallback contour when no
            // outer ring is found below.
            var cuttedArea = AreaTools.GetIntersection(cuttingPlane, iso);
            cuttedArea = RingTools.RemoveRepeatingPoints(cuttedArea);
            var contour = cuttedArea.ToGeneralPath();

            // The area is split into segments using 10 as the tolerance argument, and the outer
            // rings are rebuilt from those segments.
            var segments = ShapeTools.CreateSegmentsFromShape(cuttedArea, AffineTransform.Empty, 10d);
            RingCollection rings = RingTools.GetOutterRings(segments);

            // When at least one outer ring exists, only the first ring is returned and any other
            // rings are dropped.
            if (rings.Count > 0)
            {
                contour = RingTools.RingToGeneralPath(rings[0]);
            }

            return contour;
        }

        /// <summary>
        /// With getTopFace set, the shape is read twice, once above and once below its middle
        /// height. The projection with the larger bounding box is returned. Otherwise the whole
        /// shape is projected, as in GetSpaceProjection.
        /// </summary>
        private GeneralPath GetObjectHull(IIfcObject ifcObject, bool getTopFace = false)
        {
            if (ifcObject == null)
            {
                return null;
            }

            Object3DGroup iso = new Object3DGroup();
            (Point3D minP, Point3D maxP) = GetExtremumPoints(ifcObject);
            double middleZ = (maxP.Z + minP.Z) / 2;
            GeneralPath spaceProjection;

            // middleZ is passed as the lower limit for the top half and as the upper limit for the
            // bottom half. With Z from 0 to 3000, the split is at 1500.
            if (getTopFace)
            {
                Object3DGroup ISOTop = new Object3DGroup();
                ReadSingleIfcProduct(
                    GetProductShapes((IIfcProduct)ifcObject, true)
                    , ISOTop
                    , Double.MaxValue
                    , middleZ);

                GeneralPath projectionTop = ISOTop.BuildProjection(new Plane(Point3D.Zero, Priteza.Geom3D.Vector3D.OrtZ));
                projectionTop.ClosePath();

                Object3DGroup ISOBot = new Object3DGroup();
                ReadSingleIfcProduct(
                    GetProductShapes((IIfcProduct)ifcObject, true)
                    , ISOBot
                    , middleZ
                    , Double.MinValue);

                GeneralPath projectionBot = ISOBot.BuildProjection(new Plane(Point3D.Zero, Priteza.Geom3D.Vector3D.OrtZ));
                projectionBot.ClosePath();

                //Chon hull voi top hoac bot de co dien tich lon hon
                var topF = projectionTop.GetBounds().Height * projectionTop.GetBounds().Width;
                var botF = projectionBot.GetBounds().Height * projectionBot.GetBounds().Width;

                // The comparison uses bounding-box areas, not path areas. For example, a 4×2 top
                // (8) loses to a 3×3 bottom (9). On a tie the top projection is kept.
                if (botF > topF)
                {
                    spaceProjection = projectionBot;
                }
                else
                {
                    spaceProjection = projectionTop;
                }
            }
            else
            {
                ReadSingleIfcProduct(
                    GetProductShapes((IIfcProduct)ifcObject, true)
                    , iso
                    , Double.MaxValue
                    , Double.MinValue);

                spaceProjection = iso.BuildProjection(new Plane());
                spaceProjection.ClosePath();
            }
            
            return spaceProjection;
        }

        /// <summary>
        /// Projects every shape point of the product onto XY and lets IfcGeometry build 2D lines
        /// from those points.
        /// </summary>
        private Line2DCollection GetObjectsLines(IIfcObject ifcObject)
        {
            var spaceShapePoints =
                GetProductShapePoints(GetProductShapes((IIfcProduct)ifcObject, true), double.NaN)
                .Select(x => x.ToPointXY());

            return IfcGeometry.GetLinesFromPoints(spaceShapePoints);
        }

        /// <summary>
        /// Finds the first wall in WallLinesUsingSpaceData whose band around its inner line
        /// overlaps the opening's 2D box. Returns that wall's PritezaWall, or null when no band
        /// overlaps.
        /// </summary>
        public Priteza.Datamodel.Architect.Wall GetConnectedWallForOpeningElementBySpaceWalls(OpeningElementInfo openingElement)
        {
            // Without a stored bounding box, the opening's box is built from the two ends of its
            // inner line. After this step openingBB is never null.
            var openingBB = openingElement.BoundingBox;
            if (openingBB == null)
            {
                openingBB = new BoundingBox2D();
                openingBB.Add(openingElement.InnerLine.GetP1());
                openingBB.Add(openingElement.InnerLine.GetP2());
            }

            // The winding of all wall inner lines together decides which side of each line
            // receives the wide part of the band.
            var wallLines = WallLinesUsingSpaceData.Select(l => l.InnerLine).ToList();
            var axisDirection = IfcGeometry.FindLinesDirection(wallLines);

            List<Line2D> copyConnectedWallLines = new List<Line2D>();
            Rectangle2D rectangle = new Rectangle2D();
            
            if (openingBB != null)
            {
                rectangle = new Rectangle2D(openingBB.MinX,
                    openingBB.MinY,
                    openingBB.Width,
                    openingBB.Height);
            }

            var openingBBox = GetBoundingBox(openingElement.OpeningElement, false);

            if (!openingBBox.IsEmpty)
            {
                openingBBox = openingBBox.Inflate(globalScale / 2);
                var openingRectangle = new Rectangle2D(
                    openingBBox.Min.X,
                    openingBBox.Min.Y,
                    openingBBox.SizeX,
                    openingBBox.SizeY);
                
                copyConnectedWallLines.AddRange(wallLines);
                copyConnectedWallLines.AddRange(rectangle.ToLines().ToList());
                copyConnectedWallLines.AddRange(openingRectangle.ToLines().ToList());
            }
            else
            {
                copyConnectedWallLines.AddRange(wallLines);
                copyConnectedWallLines.AddRange(rectangle.ToLines().ToList());
            }

            List<BasicWall> connectedWalls = new List<BasicWall>();

            // Walls are tested in list order. When several walls overlap the opening, the first
            // match wins.
            foreach (var entitiesWall in WallLinesUsingSpaceData)
            {
                //We move a line outside they openingElement and check if that line intersects with the tested wall. If it does,
                //that wall is a connected wall for that openingElement

                var innerLine = entitiesWall.InnerLine;
                // The band reaches 50 along the normal and 5 against it, or the reverse when the
                // walls run clockwise. If the normal of a line from (0,0) to (1000,0) were (0,1),
                // the band would span X 0..1000 and Y -5..50.
                var externalNormal = innerLine.GetNormal(true);
                var internalNormal = innerLine.GetNormal(true) * -1;

                var externalDistance = 50;
                var internalDistance = 5;

                var wallExternalDist = externalDistance;
                var wallInternalDist = internalDistance;
                if (axisDirection == Directions.Clockwise)
                {
                    wallExternalDist = internalDistance;
                    wallInternalDist = externalDistance;
                }

                var p1e = innerLine.GetP1() + externalNormal * wallExternalDist;
                var p2e = innerLine.GetP2() + externalNormal * wallExternalDist;
                var p1i = innerLine.GetP1() + internalNormal * wallInternalDist;
                var p2i = innerLine.GetP2() + internalNormal * wallInternalDist;

                // The band is the axis-aligned box of the four offset end points, so for a slanted
                // wall it covers more than the strip along the line.
                var bb = new BoundingBox2D();
                bb.Add(p1e);
                bb.Add(p2e);
                bb.Add(p1i);
                bb.Add(p2i);
                
                Rectangle2D wallSideRectangle = new Rectangle2D(
                    bb.MinX,
                    bb.MinY,
                    bb.Width,
                    bb.Height);

                List<Line2D> copyConnectedWallLines2 = new List<Line2D>();
                copyConnectedWallLines2.AddRange(wallLines);
                copyConnectedWallLines2.AddRange(wallSideRectangle.ToLines().ToList());
                copyConnectedWallLines2.AddRange(rectangle.ToLines().ToList());

                // Only a box overlap is tested. The rectangles and line lists built above do not
                // affect which wall is chosen.
                if (openingBB != null)
                {
                    if (openingBB.Intersects(bb))
                    {
                        connectedWalls.Add(entitiesWall);
                    }
                }
            }

            if (connectedWalls.Count > 0)
            {
                _ = connectedWalls.Count;
                return connectedWalls[0].PritezaWall;
            }

            return null;
        }

        /// <summary>
        /// Gets the associated wall with opening by openingId.
        /// </summary>
        /// <param name="openingId">The openingId.</param>
        public string GetWallAssociatedWithOpening(string openingId)
        {
            // The string is converted to IfcGloballyUniqueId before it is compared with each
            // opening's GlobalId.
            var opening = m_openingElementsInfo.FirstOrDefault(x => x.OpeningElement.GlobalId == ((IfcGloballyUniqueId)openingId));
            if (opening == null)
            {
                return null;
            }
            // First pass: a wall whose 2D bounding box contains the centre of the opening's box is
            // returned at once, with no direction check.
            foreach (var wall in m_wallsInfo)
            {
                if (wall.BoundingBox2D.Contains(opening.BoundingBox.Center))
                {
                    return ((IfcGloballyUniqueId)(wall.Wall.GlobalId));
                }
            }
            // Second pass: each wall's thickness is rebuilt as a quadrilateral from its inner line
            // and a line offset by twice GetMaterialOffset against the stored external direction.
            // The wall matches when that quadrilateral contains an opening point.
            foreach (WallInfo wall in m_wallsInfo)
            {

                var hasStartingPointDifferentDirection = false;
                var multP = GetMaterialOffset(wall.Wall);

                var externalLine = Line2D.Empty;

                // Curved walls store separate start and end directions, so each end is pushed
                // along its own direction. The external line is built from P2 to P1.
                if (m_curvedWallRadiuses.Any(x => x.Key.GlobalId == wall.Wall.GlobalId))
                {

                    (var startingPointDirection, var endingPointDirection) = m_curvedWallExternalDirection[wall];
                    externalLine = new Line2D(
                        IfcGeometry.TransformPoint(wall.InnerLine.GetP2(), -endingPointDirection, multP * 2),
                        IfcGeometry.TransformPoint(wall.InnerLine.GetP1(), -startingPointDirection, multP * 2)
                    );
                    hasStartingPointDifferentDirection = true;
                }
                else
                {
                    var externalDirection = m_wallExternalDirection[wall];
                    externalLine = new Line2D(
                    IfcGeometry.TransformPoint(wall.InnerLine.GetP2(), -externalDirection.X, -externalDirection.Y, multP * 2),
                    IfcGeometry.TransformPoint(wall.InnerLine.GetP1(), -externalDirection.X, -externalDirection.Y, multP * 2));
                }



                // These two connectors close the loop inner P1→P2 → external P1 → external P2 →
                // inner P1, so ToGeneralPath(true) encloses the wall thickness.
                var line1Dir = new Line2D(wall.InnerLine.GetP2(), externalLine.GetP1());
                var line2Dir = new Line2D(externalLine.GetP2(), wall.InnerLine.GetP1());

                var lines = new Line2DCollection()
                {
                    wall.InnerLine,
                    line1Dir,
                    externalLine,
                    line2Dir
                };

                var generalPath = lines.ToGeneralPath(true);

                var openingPoints = opening.GetShapePoints().Select(x => x.ToPointXY()).Distinct();

                bool isInsideOpeningInProjection = false;
                // A single contained point of the opening is enough. The loop keeps scanning but
                // cannot reset the flag.
                foreach (var p in openingPoints)
                {
                    if (generalPath.Contains(p))
                    {
                        isInsideOpeningInProjection = true;
                    }
                }

                // Straight walls need a direction modulus within TOLERANCE of the opening's.
                // Curved walls skip this check.
                bool hasSameDirection = Math.Abs(wall.Direction.Modulus - opening.Direction.Modulus) < TOLERANCE
                    || m_curvedWallRadiuses.Any(x => x.Key.GlobalId == wall.Wall.GlobalId);

                if (isInsideOpeningInProjection && hasSameDirection)
                {
                    // A curved wall that matches ends the search with null instead of its
                    // GlobalId, so later walls are never tried.
                    return !hasStartingPointDifferentDirection ? (string)wall.Wall.GlobalId : null;
                }
            }
            return null;
        }


        /// <summary>
        /// Builds, per wall GlobalId, a line from the wall's placement offset to its computed end
        /// point, scaling both by globalScale. It also raises WallHeight to the tallest wall box
        /// seen.
        /// </summary>
        private Dictionary<string, Line2D> ImportRoomBoundaries(List<WallInfo> ifcWalls)
        {
            var result = new Dictionary<string, Line2D>();

            foreach (var ifcWall in ifcWalls)
            {
                // A distance from GetDistance marks a straight wall. Without one, the wall is
                // treated as a possible arc.
                var distance = GetDistance(ifcWall.Wall, globalScale);
                var startP = Point2D.NaN;
                var offset = new Point2D(GetTransformation(ifcWall.Wall).OffsetX * globalScale, GetTransformation(ifcWall.Wall).OffsetY * globalScale);

                var WallBB = GetBoundingBox(ifcWall.Wall, false);

                // WallHeight acts as a running maximum across calls, so it only grows.
                WallHeight = WallHeight < WallBB.SizeZ ? WallBB.SizeZ : WallHeight;

                // If no "Curve2D" representation or trimmed curve exists, startP stays Point2D.NaN
                // and the stored line ends at NaN.
                if (!distance.HasValue)
                {
                    var curve3D = ifcWall.Wall.Representation.Representations.FirstOrDefault(x => x.RepresentationType == "Curve2D");

                    var ifcTrimmedCurve = curve3D?.Items.OfType<IfcTrimmedCurve>().FirstOrDefault();
                    if (ifcTrimmedCurve != null)
                    {
                        // The value named center is the radius of the basis circle. A basis curve
                        // that is not an IIfcCircle makes this cast throw InvalidCastException.
                        var center = ((IIfcCircle)ifcTrimmedCurve.BasisCurve).Radius;
                        var startPointRadiant = Convert.ToDouble(ifcTrimmedCurve.Trim1.FirstOrDefault()?.ToString());
                        var endPointRadiant = Convert.ToDouble(ifcTrimmedCurve.Trim2.FirstOrDefault()?.ToString());
                        startP = GetCurvedWallEndPoint(ifcWall.Wall, offset, Convert.ToDouble((double)center), startPointRadiant, endPointRadiant);
                        m_curvedWallRadiuses.Add(ifcWall.Wall, center);
                    }

                }
                else
                {
                    var dir = new double[2]
                    {
                        GetDirection(ifcWall.Wall).X, GetDirection(ifcWall.Wall).Y,
                    };
                    // The direction's Y component is passed before its X component, and the
                    // distance is taken from GetDistance.
                    startP = IfcGeometry.TransformPoint(offset, dir[1], dir[0], distance.Value);
                }

                // result is a Dictionary, so two walls with the same GlobalId make Add throw
                // ArgumentException.
                result.Add(ifcWall.Wall.GlobalId, new Line2D(offset, startP));

            }

            return result;
        }
    }
}
