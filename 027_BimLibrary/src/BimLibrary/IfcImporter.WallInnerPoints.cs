using System;
using System.Collections.Generic;
using System.Linq;
using BimLibrary.Diagnostics;
using Microsoft.Win32;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Xbim.Common;
using Xbim.Common.Geometry;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.ProductExtension;
using Xbim.Ifc4.UtilityResource;
using Xbim.ModelGeometry.Scene;
using static BimLibrary.IfcGeometry;

namespace BimLibrary
{
    /// <summary>
    /// Provides results of processing IfcSpace existed in an IFC file.
    /// </summary>
    public partial class IfcImporter : IDisposable
    {
        #region CalculateInnerPointsOfWalls

        /// <summary>
        /// Calculate coordinates of walls relative to the inner end of all walls and writes
        /// the collection of end point of walls that can be used for defining the inner points of walls
        /// </summary>
        /// <param name="ifcWalls">IfcWalls those are bounds room</param>
        /// <param name="ifcSpace">IfcSpace which contains these walls boundaries</param>
        private void CalculateInnerPointsOfWalls(IEnumerable<WallInfo> ifcWalls, IIfcSpace ifcSpace = null)
        {
            // The sequence is materialised once so the list can be searched, cut and counted again
            // below; ifcWalls itself is enumerated a second time further on for the count
            // comparison.
            var wallArray = ifcWalls.ToList();
            //Additional step. If there is no any information about wall distance than we try to process walls manually using wall lines
            if (!IsAllDataAvailable())
            {
                // This fallback fills m_wallsInfo and their inner lines straight from triangulated
                // shape points, for models that carry no wall distance data.
                ImportWallWithoutDistanceInformation(wallArray);
            }

            var roomBoundLines = ImportRoomBoundaries(wallArray);
            foreach (var item in roomBoundLines)
            {
                // Room boundary lines override whatever inner line a wall had; a boundary key with
                // no matching wall in the list makes FirstOrDefault return null and this
                // assignment throw.
                wallArray.FirstOrDefault(x => x.Wall.GlobalId == item.Key).InnerLine = item.Value;
            }
            //Step 0. Prepare lines - cut all lines if there are intersections of lines.
            var completedWalls = new List<WallInfo>();
            foreach (var wall in wallArray)
            {
                completedWalls.Add(wall);
            }
            // Lines are trimmed to the intersections with the first and last connected wall before
            // sorting, so that consecutive ends meet and the chain can be ordered.
            CutSegmentAfterIntersection(completedWalls);

            DiagnosticForm?.SwitchStage(2);
            DiagnosticForm?.InitData(null, completedWalls.Select(x => x.InnerLine));
            DiagnosticForm?.Redraw();

            if (completedWalls.Count == 0)
            {
                // With no walls left there is no outline to build, so the import stops here rather
                // than producing an empty zone.
                throw new Exception();
            }

            // Keys are the wall GlobalIds as strings, so two walls with the same id would make
            // ToDictionary throw.
            var sortedCompletedWalls = SortLines(completedWalls.ToDictionary(x => x.Wall.GlobalId.ToString(), x => x.InnerLine)).Values;
            if (sortedCompletedWalls == null) return;
            // The sorted wall lines are used as the working zone only when every wall was chained;
            // otherwise the zone falls back to the lines of the objects inside the space.
            var workingZone = sortedCompletedWalls.Count() == ifcWalls.Count()
                ? new Line2DCollection(sortedCompletedWalls).ToGeneralPath(true)
                : GetObjectsLines(ifcSpace).ToGeneralPath(true);
            //Step 1. Importing found location points and calculate rest
            foreach (var wall in wallArray)
            {
                // A null distance marks a wall without straight length data, which is handled as a
                // curved wall below.
                double? distance = GetDistance(wall.Wall, globalScale);
                var mainLocation = new Point2D(Math.Round(GetTransformation(wall.Wall).OffsetX * globalScale, 2), Math.Round(GetTransformation(wall.Wall).OffsetY * globalScale, 2));
                var materialOffset = GetMaterialOffset(wall.Wall);
                var direction = new[] { wall.Direction.X, wall.Direction.Y };

                //Calculation points
                if (distance == null)
                {
                    ImportCurvedHullWall(wall, materialOffset, direction, workingZone);
                    continue;
                }

                // Direction components are passed as (Y, X) here but as (X, Y) for the Left vector
                // below; the order is part of how TransformPoint moves the point and must stay in
                // step with it.
                var endLocation = TransformPoint(mainLocation, direction[1], direction[0], distance.Value);
                direction = new[] { GetTransformation(wall.Wall).Left.X, GetTransformation(wall.Wall).Left.Y };
                var innerPoints = new Line2D(TransformPoint(mainLocation, direction[0], direction[1], materialOffset),
                                          TransformPoint(endLocation, direction[0], direction[1], materialOffset));
                // The probe point is pushed five material offsets beyond the shifted line, far
                // enough past the wall face to land clearly on one side of the zone border; with
                // offset 0.1 it sits 0.6 from the axis.
                var tmpPoint = TransformPoint(innerPoints.GetCenterPoint(), direction[0], direction[1], materialOffset * 5);
                var isInside = workingZone.Contains(tmpPoint);
                var outerPoints = new Line2D(TransformPoint(mainLocation, -direction[0], -direction[1], materialOffset),
                                          TransformPoint(endLocation, -direction[0], -direction[1], materialOffset));
                var tmpPoint2 = TransformPoint(outerPoints.GetCenterPoint(), -direction[0], -direction[1], materialOffset * 5);
                // The probe that falls inside the zone decides which face of the wall is the room
                // side.
                var crossingWithZoneBorder = GetWallEdgePoints(wall, workingZone, isInside ? tmpPoint : tmpPoint2,
                    new Line2D(mainLocation, endLocation));
                //Calculating external direction
                var externalDirection = isInside ? new Vector2D(direction[0], direction[1]) : new Vector2D(-direction[0], -direction[1]);
                // The external direction found here replaces any direction recorded by the
                // fallback import.
                m_wallExternalDirection[wall] = externalDirection;

                // When no crossing with the zone border is found, the offset face on the room side
                // is used as the inner line instead.
                if (crossingWithZoneBorder.IsNaN() || crossingWithZoneBorder == Line2D.Empty)
                {
                    m_wallsInfo.FirstOrDefault(x => x.Wall.GlobalId == wall.Wall.GlobalId).InnerLine = isInside ? innerPoints : outerPoints;
                }
                else
                {
                    m_wallsInfo.FirstOrDefault(x => x.Wall.GlobalId == wall.Wall.GlobalId).InnerLine = crossingWithZoneBorder;
                }
            }

            DiagnosticForm?.SwitchStage(3);
            DiagnosticForm?.InitData(m_wallsInfo, m_wallsInfo.Select(x => x.InnerLine));
            DiagnosticForm?.Redraw();

            //Step 3. Cut each line in a place where two lines are intersected.
            //If there is a wall i that is distant from the others, longer widths can occur, so shortening
            //makes sense only if the connections have already been built.
            CutSegmentAfterIntersection(m_wallsInfo);

            //Sort the imported walls by their connected lines
            var newWallsInfo = IfcGeometry.SortLines(Walls).Select(item => m_wallsInfo.FirstOrDefault(x => x.Wall.GlobalId == item.Key)).ToList();

            //If a wall is isolated, it first fails but is added after the loop is restarted.
            //If e.g. the entrance door is qualified as a wall, the first and last entries differ in position only slightly.
            //(Zoneoverlaps a bit), then the exception doesn't seem to be justified.
            if (completedWalls.Count() != newWallsInfo.Count())
            {
                // Taken only when sorting dropped a wall; the gap between the start of the chain
                // and its end is measured.
                var startPoint = newWallsInfo.FirstOrDefault().InnerLine.GetP1();
                var endPoint = newWallsInfo.LastOrDefault().InnerLine.GetP2();
                // A gap over 100 is treated as a missing wall, which is closed by a line from the
                // chain end back to its start; smaller gaps are left open.
                if (startPoint.Distance(endPoint) > 100)
                {
                    // The first wall absent from the sorted chain is reused to carry the closing
                    // line; if none is absent this is null and the next line throws.
                    var wallInfo = m_wallsInfo.FirstOrDefault(x => !newWallsInfo.Any(y => y.Wall.GlobalId == x.Wall.GlobalId));
                    wallInfo.InnerLine = new Line2D(endPoint, startPoint);
                    newWallsInfo.Add(wallInfo);
                }
            }

            m_wallsInfo = newWallsInfo;
        }

        /// <summary>
        /// This function calculate inner point for <see cref="WallInfo"/> which not have information about <see cref="IfcDirectionSense.Positive"/> and <see cref="IfcVirtualElement.ConnectedTo"/>.
        /// </summary>
        /// <param name="ifcWalls">collection of <see cref="WallInfo"/></param>
        private void ImportWallWithoutDistanceInformation(List<WallInfo> ifcWalls)
        {
            //Collect only end points
            Dictionary<WallInfo, Point3DCollection> knotPoints = new Dictionary<WallInfo, Point3DCollection>();

            foreach (var wall in ifcWalls)
            {
                var shapePoints = wall.GetShapePoints();
                var maxZPoint = shapePoints.Max(z => z.Z);
                var minZPoint = shapePoints.Min(z => z.Z);
                // Height is taken from absolute Z values, so it matches the top minus bottom only
                // while both are on the same side of zero.
                var heightBetweenZStory = Math.Abs(maxZPoint) - Math.Abs(minZPoint);
                // WallHeight keeps the largest height seen across all walls.
                WallHeight = WallHeight < heightBetweenZStory ? heightBetweenZStory : WallHeight;
                knotPoints[wall] = new Point3DCollection();
                // Only top-level points are kept, and a point within TOLERANCE in X and Y of one
                // already kept is skipped as a duplicate.
                foreach (Point3D point in shapePoints.Where(item => !knotPoints[wall].Any(z => Math.Abs(z.X - item.X) < TOLERANCE && Math.Abs(z.Y - item.Y) < TOLERANCE) && Math.Abs(item.Z - maxZPoint) < TOLERANCE))
                {
                    knotPoints[wall].Add(new Point3D(point.X, point.Y, point.Z));
                }
            }

            #region Find lines
            var lines = new List<Tuple<WallInfo, Line2D>>();
            foreach (var point in knotPoints)
            {
                var wallDirection = point.Key.Direction;
                foreach (var firstPoint in point.Value)
                {
                    foreach (var secondPoint in point.Value)
                    {
                        if (firstPoint == secondPoint) continue;
                        // A pair of knot points forms a wall line only when its direction, either
                        // way round, matches the wall direction in both cosine and sine after
                        // rounding to four places.
                        var radiansDirection = Math.Atan2(wallDirection.Y, wallDirection.X);
                        var cosDirection = Math.Round(Math.Cos(radiansDirection), 4);
                        var sinDirection = Math.Round(Math.Sin(radiansDirection), 4);
                        var radiansFirstLocation = Math.Atan2(firstPoint.Y - secondPoint.Y, firstPoint.X - secondPoint.X);
                        var cosFirstLocation = Math.Round(Math.Cos(radiansFirstLocation), 4);
                        var sinFirstLocation = Math.Round(Math.Sin(radiansFirstLocation), 4);
                        var radiansSecondLocation = Math.Atan2(secondPoint.Y - firstPoint.Y, secondPoint.X - firstPoint.X);
                        var cosSecondLocation = Math.Round(Math.Cos(radiansSecondLocation), 4);
                        var sinSecondLocation = Math.Round(Math.Sin(radiansSecondLocation), 4);
                        var directionCondition = (Math.Abs(cosDirection - cosFirstLocation) < TOLERANCE && Math.Abs(sinDirection - sinFirstLocation) < TOLERANCE) || (Math.Abs(cosDirection - cosSecondLocation) < TOLERANCE && Math.Abs(sinDirection - sinSecondLocation) < TOLERANCE);
                        var directionCondition2 = Math.Abs(sinDirection - sinFirstLocation) < TOLERANCE || Math.Abs(sinDirection - sinSecondLocation) < TOLERANCE;
                        var line = new Line2D(firstPoint.X, firstPoint.Y, secondPoint.X, secondPoint.Y);
                        // The reversed copy of a line already found is rejected, so each edge is
                        // stored once per direction pair.
                        if (directionCondition && directionCondition2 && !lines.Any(x => x.Item2.GetP1() == line.GetP2() && x.Item2.GetP2() == line.GetP1()))
                        {
                            if (!m_wallExternalDirection.ContainsKey(point.Key))
                                m_wallExternalDirection.Add(point.Key, new Vector2D(-wallDirection.X, -wallDirection.Y));
                            lines.Add(new Tuple<WallInfo, Line2D>(point.Key, line));
                        }
                    }
                }
            }
            #endregion

            // Lines not touching any other line are dropped so the chain is built only from
            // connected edges.
            var filteredLines = lines.Where(tuple => IsConnectedLine(tuple.Item2, lines.Select(x => x.Item2).ToList())).ToList();
            var startLine = filteredLines.FirstOrDefault();
            // Nothing is imported when no line survives or the starting wall has already been
            // imported.
            if (startLine == null || m_wallsInfo.Any(x => x.Wall.GlobalId == startLine.Item1.Wall.GlobalId)) return;
            startLine.Item1.InnerLine = startLine.Item2;
            m_wallsInfo.Add(startLine.Item1);
            filteredLines.RemoveAll(x => x.Item1.Wall.GlobalId == m_wallsInfo.FirstOrDefault().Wall.GlobalId);
            // Twice the remaining line count bounds the loop, so it ends even when some lines
            // never connect.
            var count = filteredLines.Count * 2;

            #region Finding inner lines of walls
            for (int id = 0; filteredLines.Any() && id < count; id++)
            {
                var lastLine = m_wallsInfo.LastOrDefault().InnerLine;
                // A line joins the chain when one of its ends lies within 5 of the last chain end;
                // a match at its second end is reversed so the chain keeps one running direction.
                var connectedWall = filteredLines.FirstOrDefault(x => lastLine.GetP2().Distance(x.Item2.GetP1()) < 5);
                var connectedWallInverse = filteredLines.FirstOrDefault(x => lastLine.GetP2().Distance(x.Item2.GetP2()) < 5);
                if (connectedWall != null)
                {
                    if (!m_wallsInfo.Any(x => x.Wall.GlobalId == connectedWall.Item1.Wall.GlobalId))
                    {
                        connectedWall.Item1.InnerLine = connectedWall.Item2;
                        m_wallsInfo.Add(connectedWall.Item1);
                    }
                    filteredLines.Remove(connectedWall);
                }
                if (connectedWallInverse != null)
                {
                    var line = connectedWallInverse.Item2;
                    // Inverse changes this line in place, so the tuple in the list holds the
                    // reversed line as well.
                    line.Inverse();
                    if (!m_wallsInfo.Any(x => x.Wall.GlobalId == connectedWallInverse.Item1.Wall.GlobalId))
                    {
                        connectedWallInverse.Item1.InnerLine = line;
                        m_wallsInfo.Add(connectedWallInverse.Item1);
                    }
                    filteredLines.Remove(connectedWallInverse);
                }
            }
            #endregion
        }

        /// <summary>
        /// This function calculated inner point for curved <see cref="WallInfo"/>
        /// </summary>
        /// <param name="wall">Instance of <see cref="WallInfo"/></param>
        /// <param name="materialOffset">Material offset from <see cref="GetMaterialOffset"/></param>
        /// <param name="direction">Direction for x and y</param>
        /// <param name="generalPath">Current work zone <see cref="GeneralPath"/></param>
        private void ImportCurvedHullWall(WallInfo wall, double materialOffset, double[] direction, GeneralPath generalPath)
        {
            var centerPoint = GetCircleCenter(wall.InnerLine.GetP1(), wall.InnerLine.GetP2(), m_curvedWallRadiuses[wall.Wall]);
            // Angles use (X, Y) swapped in Atan2, measuring from the Y axis; TransformPoint with a
            // single angle must use the same convention.
            var radianP1 = Math.Atan2(centerPoint.X - wall.InnerLine.GetP1().X, centerPoint.Y - wall.InnerLine.GetP1().Y);
            var radianP2 = Math.Atan2(centerPoint.X - wall.InnerLine.GetP2().X, centerPoint.Y - wall.InnerLine.GetP2().Y);
            var innerLine = new Line2D(TransformPoint(wall.InnerLine.GetP1(), radianP1, materialOffset),
                TransformPoint(wall.InnerLine.GetP2(), radianP2, materialOffset));
            var tmpPoint = TransformPoint(innerLine.GetCenterPoint(), direction[0], direction[1], materialOffset * 5);
            var isInside = generalPath.Contains(tmpPoint);
            var outerLine = new Line2D(TransformPoint(wall.InnerLine.GetP1(), radianP1, -materialOffset),
                                       TransformPoint(wall.InnerLine.GetP2(), radianP2, -materialOffset));
            var externalDirection = isInside ? new Tuple<double, double>(radianP1, radianP2) : new Tuple<double, double>(-radianP1, -radianP2);

            // Add throws if this wall already has a curved external direction.
            m_curvedWallExternalDirection.Add(wall, externalDirection);

            var productPoints = wall.GetShapePoints();
            // Despite the name, these are the points at the maximum Z, that is the top face.
            var lowerPointsCollection = productPoints.Where(x => Math.Abs(x.Z - productPoints.Max(y => y.Z)) < TOLERANCE).Select(x => x.ToPointXY()).ToList();
            var firstArray = lowerPointsCollection.Where(x => x.Distance(wall.InnerLine.GetP1()) <= Math.Abs(materialOffset) + TOLERANCE);
            // Of the shape points within one material offset of each arc end, the one nearest the
            // circle centre is chosen as the inner end.
            var firstPoint = GetClosestPoint(firstArray.ToArray(), centerPoint);
            var secondArray = lowerPointsCollection.Where(x => x.Distance(wall.InnerLine.GetP2()) <= Math.Abs(materialOffset) + TOLERANCE);
            var secondPoint = GetClosestPoint(secondArray.ToArray(), centerPoint);
            wall.InnerLine = new Line2D(firstPoint, secondPoint);

            // When no shape point lies near an arc end the result is NaN, and the offset line on
            // the room side is used instead.
            if (firstPoint.IsNaN() || secondPoint.IsNaN())
            {
                wall.InnerLine = isInside ? innerLine : outerLine;
            }
        }

        /// <summary>
        /// Find intersections between lines and cut the line to the border of points where intersection is
        /// </summary>
        /// <param name="objectLines">Collection of line on which points we cut</param>
        private static void CutSegmentAfterIntersection(IEnumerable<WallInfo> objectLines)
        {
            foreach (var current in objectLines)
            {
                var currentLine = current.InnerLine;
                // The first and last connected walls give the two intersection points; a wall with
                // no connections keeps its line as it is.
                if (current.ConnectedWalls == null || !current.ConnectedWalls.Any()) continue;
                var (connectionStart, connectionEnd) = (current.ConnectedWalls.FirstOrDefault().InnerLine, current.ConnectedWalls.LastOrDefault().InnerLine);
                current.InnerLine = new Line2D(GetIntersectionPoint(currentLine, connectionStart), GetIntersectionPoint(currentLine, connectionEnd));
            }
        }

        /// <summary>
        /// Return points of facets those are equals to maximum Z coordinate of all triangulated points of all objects
        /// </summary>
        /// <param name="shapeTriangulation">Instance of <see cref="XbimShapeTriangulation"/></param>
        /// <param name="faceTriangulation">Instance of <see cref="XbimFaceTriangulation"/></param>
        /// <param name="objectHeight">Maximum Z coordinate of all triangulated points of all objects</param>
        /// <returns></returns>
        private IEnumerable<Point3D> GetTopFacePoints(XbimShapeTriangulation shapeTriangulation, XbimFaceTriangulation faceTriangulation, double objectHeight = double.NaN)
        {
            var points = new List<Point3D>();
            // Indices come in triples, one per triangle, so every step reads one facet.
            for (int i = 0; i < faceTriangulation.Indices.Count; i += 3)
            {
                var fp1 = shapeTriangulation.Vertices[faceTriangulation.Indices[i]];
                var fp2 = shapeTriangulation.Vertices[faceTriangulation.Indices[i + 1]];
                var fp3 = shapeTriangulation.Vertices[faceTriangulation.Indices[i + 2]];
                // A NaN height keeps every triangle; otherwise all three corners must lie within
                // TOLERANCE of the given height.
                if (Math.Abs(fp1.Z - objectHeight) < TOLERANCE &&
                    Math.Abs(fp2.Z - objectHeight) < TOLERANCE &&
                    Math.Abs(fp3.Z - objectHeight) < TOLERANCE || double.IsNaN(objectHeight))
                    points.AddRange(new[]
                    {
                        new Point3D(Math.Round(fp1.X,2),Math.Round(fp1.Y,2), Math.Round(fp1.Z,2)),
                        new Point3D(Math.Round(fp2.X,2),Math.Round(fp2.Y,2), Math.Round(fp2.Z,2)),
                        new Point3D(Math.Round(fp3.X,2),Math.Round(fp3.Y,2), Math.Round(fp3.Z,2))
                    });
            }
            return points;
        }
        #endregion

    }
}
