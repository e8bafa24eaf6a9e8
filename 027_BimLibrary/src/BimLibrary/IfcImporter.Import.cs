/*
 * Imports the layout of one IFC space and its surroundings into shared importer state. Import
 * picks the space and, when requested, first collects murals: slabs and walls that overlap the
 * space in height and touch its outline. It then builds WallLinesUsingSpaceData from the space
 * coordinates and tries the wall-information import, falling back to space-shape mode on failure.
 * Space-shape mode moves the collected walls into m_wallFor3dImport, rebuilds the wall lines from
 * the space, and attaches each roof covering to the nearest wall with a slope angle and mounting
 * height. The remaining helpers return outlines, per-axis bounds and name lookups, and
 * ClearObjects resets the shared collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;
using Xbim.Common.Geometry;
using BimLibrary.Diagnostics;
using BimImport.Import;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace BimLibrary
{
    public partial class IfcImporter : IDisposable
    {
        /// <summary>
        /// Returns the mural's 2D outline as a closed chain of lines rotated by 45 degrees, or null
        /// when its hull is empty.
        /// </summary>
        private Line2DCollection GetMuralShape(IIfcObject mural)
        {
            var points3d = GetProductShapePoints(GetProductShapes((IIfcProduct)mural, true), double.NaN).Distinct().ToList();
            var points = points3d.Select(x => new Point2D(x.X, x.Y)).Distinct().ToList();

            // Only the hull drives the result; an empty hull ends the method before any line is
            // built.
            var muralShapeHull = GetObjectHull2(mural, true);

            if (muralShapeHull.IsEmpty())
                return null;

            var lines = IfcGeometry.ConvertGeneralPathToLines(muralShapeHull);


            // Closes the outline: if the first line does not start where the last one ends, a
            // closing segment is appended, so the collection always forms a loop.
            if (lines.FirstOrDefault().GetP1() != lines.LastOrDefault().GetP2())
                lines.Add(new Line2D(lines.LastOrDefault().GetP2(), lines.FirstOrDefault().GetP1()));

            Line2DCollection line2DCollection = new Line2DCollection(lines);

            // Each line is replaced in place by its copy under a rotation of π/4 (45°).
            for (int i = 0; i < line2DCollection.Count; i++)
                line2DCollection[i] = line2DCollection[i].Transform(Priteza.Geom2D.Shapes.AffineTransform.GetRotateInstance(Math.PI / 4));

            return line2DCollection;

        }

        /// <summary>
        /// Returns whichever is longest among longerLine and two candidate lines reaching toward
        /// enlargeLine's endpoints. Example: longerLine (0,0)-(10,0) and enlargeLine (12,0)-(15,0);
        /// if (12,0) is the endpoint picked below, the first candidate (0,0)-(12,0) has length 12
        /// &gt; 10 and is kept. The second candidate (15,0)-(12,0) has length 3 and is dropped, so
        /// (0,0)-(12,0) is returned.
        /// </summary>
        private Line2D EnlargeByLine2D(Line2D longerLine, Line2D enlargeLine)
        {
            var defaultLengthLonger = longerLine.Length;

            // Picks the endpoint of enlargeLine that GetClosestPoint reports for longerLine's
            // start.
            var point2d = IfcGeometry.GetClosestPoint(
                new Point2D[]
                {
                    enlargeLine.GetP1(),
                    enlargeLine.GetP2()
                }, longerLine.GetP1());

            // The other endpoint is used next; if both endpoints are equal, P2 is taken.
            var enlargePoint = enlargeLine.GetP1() == point2d
                ? enlargeLine.GetP2()
                : enlargeLine.GetP1();


            // The candidate keeps longerLine's start; the length to beat is updated so that the
            // second test compares against the winner of the first.
            var resultLine = new Line2D(longerLine.GetP1(), point2d);
            if (resultLine.Length > defaultLengthLonger)
            {
                longerLine = resultLine;
                defaultLengthLonger = longerLine.Length;
            }

            // Built from the possibly replaced longerLine, so its end point may already be the
            // endpoint chosen above.
            resultLine = new Line2D(enlargePoint, longerLine.GetP2());
            if (resultLine.Length > defaultLengthLonger)
            {
                longerLine = resultLine;
                defaultLengthLonger = longerLine.Length;
            }

            return longerLine;
        }

        /// <summary>
        /// Looks the object up by global id and returns its per-axis minimum and maximum corners.
        /// </summary>
        public (Point3D VertexTopLeft, Point3D VertexRightBottom) GetExtremumPoints(string objectId)
        {
            var ifcObject = GetObjectByGlobalId(objectId);
            var extremumPoints = this.GetExtremumPoints(ifcObject);
            return extremumPoints;
        }
        /// <summary>
        /// The first entry in m_objectsToImport with a matching GlobalId supplies the value; the
        /// same lookup is used in GetObjectName.
        /// </summary>
        public string GetObjectType(string globalId)
        {
            return m_objectsToImport
              .FirstOrDefault(x => x.GlobalId == globalId)
              .ObjectType;
        }
        public string GetObjectName(string globalId)
        {
            return m_objectsToImport
              .FirstOrDefault(x => x.GlobalId == globalId)
              .Name;
        }

        /// <summary>
        /// VertexTopLeft holds the minimum X, Y and Z and VertexRightBottom the maximum, each taken
        /// per axis, so the corners need not be actual shape vertices.
        /// </summary>
        private (Point3D VertexTopLeft, Point3D VertexRightBottom) GetExtremumPoints(IIfcObject ifcObject)
        {
            // A missing object yields two zero points, while a shape with no points yields NaN
            // points; callers such as the mural scan in Import test for NaN only.
            if (ifcObject == null)
                return (Point3D.Zero, Point3D.Zero);

            var ifcProduct = (IIfcProduct)ifcObject;

            var shape = GetProductShapes(ifcProduct, false);
            
            var points = GetProductShapePoints(shape, double.NaN);
            if(!points.Any())
                return (Point3D.NaN, Point3D.NaN);

            return (new Point3D(
                  points.Min(x => x.X),
                  points.Min(x => x.Y),
                  points.Min(x => x.Z)),
                new Point3D(
                  points.Max(x => x.X),
                  points.Max(x => x.Y),
                  points.Max(x => x.Z)));
        }

        /// <summary>
        /// Resets the per-import collections and restores the room height to 1000;
        /// m_wallFor3dImport and WallLinesUsingSpaceData are not touched here.
        /// </summary>
        public void ClearObjects()
        {
            m_availableForImportObjects.Clear();
            m_curvedWallExternalDirection.Clear();
            m_curvedWallRadiuses.Clear();
            m_objectsToImport.Clear();
            m_openingElementsInfo.Clear();
            m_objectToObject3dGroup.Clear();
            m_roomHeight = 1000d;
            m_wallExternalDirection.Clear();
            m_wallsInfo.Clear();
            m_murals.Clear();
        }

        /// <summary>
        /// Falls back to the first space when spaceGlobalId is null or matches no space.
        /// </summary>
        public void Import(string spaceGlobalId = null,
                           bool isImportObjects = false,
                           bool isImportMurals = false)
        {                     
            var ifcSpace = m_ifcSpaces.FirstOrDefault(x => x.GlobalId == spaceGlobalId)
                                                        ?? m_ifcSpaces.FirstOrDefault();


            double scale =  1000d/m_ifcModel.ModelFactors.OneMeter;
            // Distance tolerance for deciding that an object's corner lies on the space outline.
            double delta = 0.05;

            // Mural detection runs only for a model with exactly one space and a globalScale other
            // than 1, and it finishes before the wall import, so m_murals is filled before
            // ImportUsingWallInformation runs.
            if(m_ifcSpaces.Count == 1 && globalScale != 1)
            {
                var globalSpaceshPoints = GetProductShapePoints(GetProductShapes(ifcSpace, true), double.NaN)
                    .Distinct().ToList();

                var points = globalSpaceshPoints.Select(x => new Point2D(x.X, x.Y)).Distinct().ToList();

                var spaceShape2D = GetObjectHull2(ifcSpace, false);

                var spaceShape2DLines = Priteza.Geom2D.Shapes.Tools.ShapeTools.CreateLinesFromShape(spaceShape2D, new AffineTransform(), 1);

                if (isImportMurals)
                {
                    List<IIfcObject> objectsInSpace = new List<IIfcObject>();

                    // Every slab and wall in the model is a candidate, not only those related to
                    // the space.
                    objectsInSpace.AddRange(m_ifcModel.Instances.OfType<IIfcSlab>().Select(s => (IIfcObject)s));
                    objectsInSpace.AddRange(m_ifcModel.Instances.OfType<IIfcWall>().Select(s => (IIfcObject)s));

                    var spaceZLimit = GetZLimitsOfObject(ifcSpace);

                    foreach (var obj in objectsInSpace)
                    {
                        // The corners are checked for NaN, which GetExtremumPoints returns when an
                        // object has no shape points.
                        var extremumPoints = GetExtremumPoints(obj);

                        if (!extremumPoints.VertexRightBottom.IsNaN() && !extremumPoints.VertexTopLeft.IsNaN())
                        {
                            var intersectionLength = IfcGeometry.GetZLengthInContainer(spaceZLimit.maxZ, spaceZLimit.minZ,
                                                              GetZLimitsOfObject(obj).maxZ, GetZLimitsOfObject(obj).minZ);

                            // An object is near the outline when either its minimum or its maximum
                            // corner, projected onto XY, lies within delta of the space shape.
                            var nearLine = spaceShape2D.GetDistanceFromPoint(extremumPoints.VertexRightBottom.ToPointXY()) < delta ||
                                            spaceShape2D.GetDistanceFromPoint(extremumPoints.VertexTopLeft.ToPointXY()) < delta;



                            // A mural needs a positive height overlap with the space and a corner
                            // near its outline.
                            if (intersectionLength > 0 & nearLine)
                                m_murals.Add(obj);
                        }
                    }
                }
            }

            if (ifcSpace!= null )
            {
                // Space-coordinate wall lines are prepared before the wall mode runs, so the
                // diagnostics in the catch block and later covering assignment have data to use.
                WallLinesUsingSpaceData = ImportUsingSpaceCoordinates(ifcSpace, true);
            }

            // Any failure in wall mode switches to space-shape mode. When globalScale is not 1,
            // space-shape mode also runs after success and replaces the wall lines, if there is
            // a space to take them from.
            try
            {
                ImportUsingWallInformation(ifcSpace, isImportObjects, isImportMurals);

                if(globalScale != 1 && ifcSpace != null)
                    ImportUsingSpaceShape(ifcSpace);

            }
            catch(Exception)
            {
                ImportUsingSpaceShape(ifcSpace);

                DiagnosticForm?.SwitchStage(DiagnosticForm.Stage.SPACE_STAGE);
                DiagnosticForm?.InitData(null, WallLinesUsingSpaceData.Select(item => item.InnerLine));
                DiagnosticForm?.Redraw();
            }

        }


        /// <summary>
        /// Switches to space-shape mode: walls found so far move to the 3D-only list, and the room
        /// walls are rebuilt from the space.
        /// </summary>
        private void ImportUsingSpaceShape(IIfcSpace ifcSpace)
        {
            // The walls are moved out of m_wallsInfo before the null check, so this move also
            // happens for a model without spaces.
            m_wallFor3dImport.AddRange(m_wallsInfo.Select(w => w.Wall));
            m_wallsInfo.Clear();
            // Without a space (a model without spaces) there is no shape to take the room from,
            // as in Import and the space-mode roof step: the walls stay for the 3D import only.
            if (ifcSpace == null)
                return;
            WallLinesUsingSpaceData = ImportUsingSpaceCoordinates(ifcSpace, false);
            var points = GetProductShapePoints(GetProductShapes(ifcSpace, true), double.NaN)
                .Distinct().ToList().Select(s => new Point2D(s.X, s.Y)).Distinct().ToList();
            // If the space coordinates give three or fewer wall lines, the walls are rebuilt as
            // bare BasicWall objects from lines through the space's distinct XY points.
            if (WallLinesUsingSpaceData.Count <= 3)
                WallLinesUsingSpaceData = IfcGeometry.GetLinesFromPoints(points).Select(item => new BasicWall()
                { InnerLine = item }).ToList();

            // Runs after WallLinesUsingSpaceData is final, because the roof step attaches each
            // covering to one of these walls.
            ImportDoorsWindowsInfo(ifcSpace);
            ImportRoofInfoByCoveringsInSpaceMode(ifcSpace);
        }






        /// <summary>
        /// Builds the space footprint and its height range, then passes every IfcCovering in the
        /// model to FillWallsWithCoverings.
        /// </summary>
        private void ImportRoofInfoByCoveringsInSpaceMode(IIfcSpace ifcSpace)
        {
            if (ifcSpace == null)
                return;

            var roofCovering = m_ifcModel.Instances.OfType<IIfcCovering>().ToList();

            Point2DCollection pointSpace = new Point2DCollection();
            // The footprint polygon takes the distinct XY projections of the space shape points in
            // the order they are returned.
            pointSpace.AddRange(GetProductShapePoints(GetProductShapes(ifcSpace, true), double.NaN)
                .Select(s => new Point2D(s.X, s.Y)).Distinct());

            var space = new Area(new GeneralPath(pointSpace));

            var zSpaceLimits = GetZLimitsOfObject(ifcSpace);

            if (roofCovering != null)
                FillWallsWithCoverings(ifcSpace, roofCovering, space, zSpaceLimits.maxZ, zSpaceLimits.minZ);
        }

        /// <summary>
        /// Any exception inside the try block ends the whole method quietly. Coverings that were
        /// already handled keep their assigned roofs, and the remaining coverings are skipped.
        /// </summary>
        private void FillWallsWithCoverings(IIfcSpace ifcSpace, List<IIfcCovering> coverings, Area spaceArea, double spaceMaxZ, double spaceMinZ)
        {
            try
            {
                // Minimum bounding-box size on every axis: 500 at globalScale 1, or 50 at
                // globalScale 10.
                double scaledSquareMetr = 500 / globalScale;

                if (!coverings.Any())
                    return;

                // Keeps coverings that overlap the space in height by more than 5 and whose global
                // position lies inside the footprint or within 100 of it.
                var coverColl = coverings.Select(item => new
                {
                    item,
                    objectGlobalPosition = GetGlobalPosition(item),
                })
                   .Where(t => IfcGeometry.GetZLengthInContainer(spaceMaxZ, spaceMinZ, GetZLimitsOfObject(t.item).maxZ, GetZLimitsOfObject(t.item).minZ) > 5 &&
                                (spaceArea.Contains(t.objectGlobalPosition.X, t.objectGlobalPosition.Y) ||
                                spaceArea.GetDistanceFromPoint(new Point2D(t.objectGlobalPosition.X, t.objectGlobalPosition.Y)) < 100));

                var roofs = coverColl != null && coverColl.Any()
                    ? coverColl.Select(t => t.item).ToList()
                    : null;



                if (roofs == null)
                    return;

                foreach (var r in roofs)
                {
                    var roofPoints = GetProductShapePoints(GetProductShapes(r, true), double.NaN)
                        .Distinct().ToList();

                    
                    var roofBoundingBox = GetBoundingBox(r, false);

                    var sortedMinPoints = roofPoints.OrderBy(u => u.Z).Distinct().ToList();
                    var sortedMaxPoints = roofPoints.OrderByDescending(u => u.Z).Distinct().ToList();
                    (double maxZ, double minZ) = GetZLimitsOfObject(r);

                    // Skips a covering whose bottom is more than 300 above the top of the space,
                    // or whose bounding box is thinner than the threshold on any axis.
                    if (minZ > spaceMaxZ + 300 ||
                        roofBoundingBox.SizeZ < scaledSquareMetr ||
                        roofBoundingBox.SizeY < scaledSquareMetr ||
                        roofBoundingBox.SizeX < scaledSquareMetr
                        )
                        continue;

                   // Points lying exactly at the covering's lowest Z form its low edge; the exact
                   // double comparison keeps only points that match minZ exactly.
                   var saledRidgePointsMin =
                        roofPoints.Where(i => i.Z == minZ).ToList();


                    // Takes the space vertices at the same height as the covering's lowest point;
                    // if there are none, the covering is skipped.
                    var roofSpacePoints = GetProductShapePoints(GetProductShapes(ifcSpace, true), double.NaN).Where(s => s.Z == sortedMinPoints.FirstOrDefault().Z);

                    Point2DCollection p2 = new Point2DCollection();

                    p2.AddRange(roofSpacePoints.Select(s => new Point2D(s.X, s.Y)).Distinct());


                    if (p2.Count == 0)
                        continue;

                    // The midpoint of the two most distant of these vertices is used to choose the
                    // wall that receives the roof.
                    var mostDistantPoints = p2.GetMostDistantPoints();

                    Priteza.Geom2D.Point2D centerPointNearWall = new Priteza.Geom2D.Shapes.Line2D(mostDistantPoints[0], mostDistantPoints[1]).GetCenterPoint();

                    var saledRidgePointsMaxCenter = roofPoints.Where(i => i.Z == maxZ).ToList();

                    Priteza.Geom3D.StreightLine3D lineMin = default;

                    Priteza.Geom3D.StreightLine3D midLine = default;

                    // lineMin runs from the lowest point to the highest point of the covering and
                    // is used for the fallback slope below.
                    lineMin = new Priteza.Geom3D.StreightLine3D(sortedMinPoints.FirstOrDefault(), sortedMinPoints.LastOrDefault());

                    midLine = new Priteza.Geom3D.StreightLine3D(saledRidgePointsMin.FirstOrDefault(), saledRidgePointsMaxCenter.FirstOrDefault());

                    // c and d are the low edge and the high edge, and each is built from the first
                    // two points at its height. Fewer than two points at either height throws, and
                    // the outer catch then ends all processing.
                    var c = new Priteza.Geom2D.Shapes.Line2D(saledRidgePointsMin[0].X, saledRidgePointsMin[0].Y, saledRidgePointsMin[1].X, saledRidgePointsMin[1].Y);

                    var d = new Priteza.Geom2D.Shapes.Line2D(saledRidgePointsMaxCenter[0].X, saledRidgePointsMaxCenter[0].Y, saledRidgePointsMaxCenter[1].X, saledRidgePointsMaxCenter[1].Y);


                    // Each edge's midpoint is projected onto the other edge to find a run across
                    // the slope.
                    var minMaxProjection = c.GetProjection(d.GetCenterPoint());

                    var maxMinProjection = d.GetProjection(c.GetCenterPoint());


                    var globalPositionSpace = GetGlobalPosition(ifcSpace);
                    var globalPositionRoof = GetGlobalPosition(r);

                    var boundbox = GetBoundingBox(ifcSpace, false);

                    // The lower end of the slope line is set at the space's global Z plus its
                    // bounding-box height multiplied by globalScale.
                    var spaceCover2dmin = globalPositionSpace.Z + boundbox.SizeZ * globalScale;

                    var roofCoveringMin = globalPositionRoof.Z ;

                    // If the foot of the perpendicular lies on c, the slope line runs from that
                    // foot up to d's midpoint at the roof's Z. Otherwise, if the foot lies on d,
                    // it runs from c's midpoint to that foot. If neither holds, the first-to-first
                    // line between the edges is kept.
                    if(c.IsPointBelongToLine(minMaxProjection))
                        midLine = new Priteza.Geom3D.StreightLine3D(new Priteza.Geom3D.Point3D(minMaxProjection.X, minMaxProjection.Y, spaceCover2dmin),
                                                                                             new Priteza.Geom3D.Point3D(
                                                                                                 d.GetCenterPoint().X, 
                                                                                                 d.GetCenterPoint().Y, 
                                                                                                 roofCoveringMin));
                    else if (d.IsPointBelongToLine(maxMinProjection))
                        midLine = new Priteza.Geom3D.StreightLine3D(new Priteza.Geom3D.Point3D(
                                                                                                  c.GetCenterPoint().X, 
                                                                                                  c.GetCenterPoint().Y, 
                                                                                                  spaceCover2dmin),
                                                                                              new Priteza.Geom3D.Point3D(maxMinProjection.X, maxMinProjection.Y, roofCoveringMin));



                    // Mounting height is the difference between the roof's and the space's global
                    // Z.
                    var mountingHeight = globalPositionRoof.Z - globalPositionSpace.Z;

                    

                    Priteza.Geom3D.Vector3D roofVector = midLine.Vector;

                    roofVector.Normalize();

                    Priteza.Geom3D.Vector3D axisVector = new Priteza.Geom3D.Vector3D(0, 1, 0);

                    // Angle in degrees between the slope direction and the Y axis, folded into
                    // 0–90: a direction of 120° becomes 60, and a direction along X gives 90.
                    double angle = Math.Abs(roofVector.GetAngle(axisVector) * (180 / Math.PI));

                    if (angle > 90)
                        angle = 180 - angle;

                    var threshold = 70;

                    // Above 70° the value becomes the elevation of lineMin instead. Example:
                    // lineMin from (0,0,0) to (3,0,4) has length 5, so the angle is asin(4/5) ≈
                    // 53.13°. At or below 70°, the angle to the Y axis is stored as it is.
                    if (angle > threshold)
                    {
                        var vectorLength = (lineMin.P2.X - lineMin.P1.X) * (lineMin.P2.X - lineMin.P1.X) +
                            (lineMin.P2.Y - lineMin.P1.Y) * (lineMin.P2.Y - lineMin.P1.Y) +
                            (lineMin.P2.Z - lineMin.P1.Z) * (lineMin.P2.Z - lineMin.P1.Z);

                        angle = Math.Asin((lineMin.P2.Z - lineMin.P1.Z) / Math.Sqrt(vectorLength)) * (180 / Math.PI);
                    }


                    // Min throws on an empty wall list, and the outer catch handles it.
                    var minDistance = WallLinesUsingSpaceData.Min(qw => qw.InnerLine.GetCenterPoint().Distance(centerPointNearWall));

                    // On equal distances the first wall in list order receives the covering.
                    var basicWall = WallLinesUsingSpaceData.FirstOrDefault(w =>  w.InnerLine.GetCenterPoint().Distance(centerPointNearWall) == minDistance);

                    var coveringInfo = new CoveringInfo(r, GetProductShapes(r, true));
                    coveringInfo.Angle = angle;
                    coveringInfo.MountingHeight = mountingHeight;

                    // A later covering that is nearest to the same wall replaces this Roof.
                    basicWall.Roof = coveringInfo;

                }
            }
            catch (Exception)
            {

            }
        }

    }
}
