/*
 * Builds the snap points and snap lines for a tiled region, in view coordinates whenever
 * RegionInViewMatrix is set. PerformCalculation offsets each tile outline outward by half the
 * inner joint to get joint centre lines and their corner crossings, then adds optional tile
 * centres, centre lines and region bounds. Points near the region edge are moved onto it, short
 * lines are merged by TileTools, and lines close to the bounds are stretched or shifted onto them.
 * The helpers only search, project and edit the collections passed in.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;

namespace Priteza.Datamodel.Priteza.Datamodel.Tiles.Tiling.Snapping
{
    internal sealed class DefaultSchemaGridShell : TilingGridShell
    {

        public DefaultSchemaGridShell(TiledRegion tiledRegion)
            : base(tiledRegion)
        {

        }

        /// <summary>
        /// Returns TiledRegionSnapObjects.Empty when there are no tile regions or the schema has no
        /// tiles; otherwise the steps run in this order because later ones filter and project what
        /// earlier ones added.
        /// </summary>
        protected override TiledRegionSnapObjects PerformCalculation()
        {
            var tiledRegion = TiledRegion;
            var matrix = RegionInViewMatrix;

            var buffer = new Point2DCollection();

            if (tiledRegion.TileRegions.Count == 0)
                return TiledRegionSnapObjects.Empty;

            if (tiledRegion.TilingSchema.Tiles.Count == 0)
                return TiledRegionSnapObjects.Empty;

            var area = tiledRegion.Area.Clone();

            // linie zawierajace obwiednie mozaiki.
            var regionLines = ShapeTools.CreateLinesFromShape(area, matrix, 1);
            var viewArea = matrix == null ? area : area.CreateTransformedArea(matrix);

            viewArea = ShapeScaler.ScaleShapeProtected(viewArea, 0.5, false);

            var snapPoints = new Point2DCollection();
            var snapLines = new Line2DCollection();
            // jointInner is half the inner joint, the gap from a tile edge to the joint centre;
            // innerHypo is that times √2, the diagonal that moves a right-angle corner by
            // jointInner along both edges. Example: an inner joint of 4 gives jointInner 2 and
            // innerHypo ≈ 2.83.
            var jointInner = tiledRegion.JointSettings.CalculateInnerJoint(tiledRegion.TilingSchema.MainTile) / 2;
            var innerHypo = System.Math.Sqrt(2 * jointInner * jointInner);

            
            // points and lines from each CENTER tile
            foreach (var tileRegion in tiledRegion.TileRegions)
            {
                var lines1 = ShapeTools.CreateLinesFromShape(tileRegion.Area.Clone(), matrix, 1);

                // Drops segments shorter than 0.1 (squared length under 0.01), stepping i back
                // after each removal so the next segment is not skipped.
                for(int i = 0; i< lines1.Count; i++)
                {
                    if(lines1[i].GetP1().DistanceSqr(lines1[i].GetP2()) < 0.01)
                    {
                        lines1.RemoveAt(i);
                        i--;
                    }
                }

                buffer.Clear();

                //-----    PHASE I    -----
                // STANDARD CENTER POINTS AND LINES SETUP
                // Looking local crosspoints

                for (int i = 0; i < lines1.Count; i++)
                {
                    var line1 = lines1[i];
                    var line2 = i < lines1.Count - 1 ? lines1[i + 1] : lines1[0];

                    // a runs along line1 into the shared corner and b runs back along line2 into
                    // it, so a + b bisects a convex corner outward. Example: edges (0,0)→(1,0) and
                    // (1,0)→(1,1) give bisector (1,−1)/√2 and the corner moves to (1+j, −j) for j
                    // = jointInner.
                    var a = line1.GetP2() - line1.GetP1();
                    var b = line2.GetP1() - line2.GetP2();
                    a.Normalize();
                    b.Normalize();

                    var vecHalf = a + b;
                    vecHalf.Normalize();

                    var point = line1.GetP2() + vecHalf * innerHypo;

                    // Collinear neighbours make a + b zero and the point NaN, which stays out of
                    // snapPoints but still goes into buffer; points outside viewArea or within 0.1
                    // of an existing snap point are also not added.
                    if (viewArea.Contains(point) && !IsPointPresent(snapPoints, point) && !point.IsNaN())
                        snapPoints.Add(point);

                    buffer.Add(point);
                }

                for (int i = 0; i < buffer.Count; i++)
                {
                    var p1 = buffer[i];
                    var p2 = i < buffer.Count - 1 ? buffer[i + 1] : buffer[0];

                    var testline = new Line2D(p1, p2);

                    // An end outside viewArea is pulled onto the first region boundary line the
                    // segment crosses and added as a snap point; if nothing crosses, the original
                    // end is added.
                    if (!viewArea.Contains(p1))
                    {
                        var cross = SearchCrossPoint(testline, regionLines);

                        if (!Point2D.IsNaN(cross))
                            p1 = cross;
                        snapPoints.Add(p1);
                    }
                    if (!viewArea.Contains(p2))
                    {
                        var cross = SearchCrossPoint(testline, regionLines);

                        if (!Point2D.IsNaN(cross))
                            p2 = cross;
                        snapPoints.Add(p2);
                    }
                    snapLines.Add(p1, p2);
                }

                if (IncludeCenterPoints)
                {
                    snapPoints.Add(matrix == null ? tileRegion.TileCenter : matrix.Transform(tileRegion.TileCenter));
                }

                if (IncludeCenterLines)
                {
                    snapLines.AddRange(TileTools.GetCenterLines(matrix, tileRegion, area));
                }
            }

            var jointOuter = tiledRegion.JointSettings.CalculateOuterJoint(tiledRegion.TilingSchema.MainTile);

            // Runs only when the outer joint is at least the full inner joint; each snap point
            // within jointOuter of a boundary segment contributes its nearest point on that line.
            if (jointOuter >= 2 * jointInner)
            {
                var jointOuterSquare = jointOuter * jointOuter;
                var extraPoints = new Point2DCollection();

                foreach (var point in snapPoints.ToArray())
                {
                    foreach (var line in regionLines)
                    {
                        //sprawdz czy punkt lezy nie dalej od lini niz wynosi spoina zewnetrzna.
                        if (line.PtSegDistSq(point) <= jointOuterSquare)
                        {
                            var newPoint = RingTools.FindNearestPoint(line, point);
                            extraPoints.Add(newPoint);
                        }
                    }
                }

                // Snap points within 1 of extJointDist from any extra point are removed. Example:
                // jointOuter 5 and jointInner 2 give extJointDist 4, so points 3 to 5 units away
                // go.
                var extJointDist = jointOuter - jointInner / 2;
                foreach (var point in extraPoints)
                {
                    for (int i = 0; i < snapPoints.Count; i++)
                    {
                        var dist = point.Distance(snapPoints[i]);
                        if (System.Math.Abs(extJointDist - dist) < 1)
                        {
                            snapPoints.RemoveAt(i);
                            i--;
                        }
                    }
                }
                snapPoints.AddRange(extraPoints);
            }


            if (IncludeBoundLines)
            {
                var linesFromShape = ShapeTools.CreateLinesFromShape(area, matrix, 1);
                snapLines.AddRange(linesFromShape);
                snapPoints.AddRange(linesFromShape.Select(t => t.GetP1()));
                // The argument is evaluated first, so points within jointOuter of an outline
                // segment are removed from snapPoints before their projections are added.
                snapPoints.AddRange(ProjectNearPointsToRegionLines(linesFromShape, snapPoints, jointOuter * jointOuter));
            }

            snapLines = TileTools.JointShortSnapLines(snapLines);

            if (IncludeBoundLines)
            {
                // The threshold is squared: 2·jointOuter² lets ends within jointOuter·√2 of a
                // boundary crossing snap onto it.
                ExtendLinesToBounds(area, snapLines, jointOuter * jointOuter * 2);
            }

            snapPoints.RemoveDuplicates(1e-5);

            return new TiledRegionSnapObjects(snapPoints, snapLines);
        }

        /// <summary>
        /// True when any point lies closer than 0.1 (squared distance under 0.01).
        /// </summary>
        private bool IsPointPresent(IEnumerable<Point2D> points, Point2D snapPoint)
        {
            return points.Any(delegate (Point2D point)
            {
                return point.DistanceSqr(snapPoint) < 0.01;
            });
        }

        /// <summary>
        /// Returns the crossing with the first line in tRegLines that the segment intersects, or
        /// Point2D.NaN when none does.
        /// </summary>
        private Point2D SearchCrossPoint(Line2D line, IEnumerable<Line2D> tRegLines)
        {
            foreach (Line2D regLine in tRegLines)
            {
                if (line.IntersectsLine(regLine))
                {
                    return RingTools.CalculateCrossPoint(line, regLine);
                }
            }
            return Point2D.NaN;
        }

        /// <summary>
        /// Modifies snapPoints.
        /// </summary>
        /// <param name="outerJoint">Squared.</param>
        private IEnumerable<Point2D> ProjectNearPointsToRegionLines(IEnumerable<Line2D> regionLines, Point2DCollection snapPoints, double outerJoint)
        {
            // Removals are applied after every line is searched, so each line sees the full point
            // set and a point near two lines yields two projections.
            var resultCoils = new Point2DCollection();

            double jointDist = outerJoint;
            var pointsToRemove = new Point2DCollection();

            foreach (var regionLine in regionLines)
            {
                Point2DCollection pointsToRem;
                var coils = SearchNearPoints(regionLine, snapPoints, jointDist, out pointsToRem);

                resultCoils.AddRange(coils);
                pointsToRemove.AddRange(pointsToRem);
            }

            foreach (var point in pointsToRemove)
            {
                if (snapPoints.Contains(point))
                {
                    snapPoints.Remove(point);
                }
            }

            return resultCoils;
        }

        /// <summary>
        /// Keeps the projection of each point within sqrt(maxDistanceSq) of the segment where
        /// IsPointBelongToLine accepts it; pointsToRemove lists the matching originals.
        /// </summary>
        public Point2DCollection SearchNearPoints(Line2D line, Point2DCollection points, double maxDistanceSq, out Point2DCollection pointsToRemove)
        {
            //przechowalnia wspolrzednych ktore na pewno istna i sa za bliskie lini
            var closePoints = new Point2DCollection();
            pointsToRemove = new Point2DCollection();

            foreach (var pt in points)
            {
                if (line.PtSegDistSq(pt) > maxDistanceSq)
                    continue;

                var proj = line.GetProjection(pt);

                if (!line.IsPointBelongToLine(proj))
                    continue;

                closePoints.Add(proj);
                pointsToRemove.Add(pt);
            }
            return closePoints;
        }

        /// <summary>
        /// Edits snap lines in place: an end within sqrt(minDistance) of a crossing with a boundary
        /// line moves onto it, and a parallel line that close is shifted by the gap along its
        /// normal, RelativeCCW picking the side, so it lands on the boundary.
        /// </summary>
        private void ExtendLinesToBounds(Area area, IEnumerable<Line2D> snapLines, double minDistance)
        {
            var boundLines = ShapeTools.CreateLinesFromShape(area, RegionInViewMatrix, double.NaN);

            foreach (var sLine in snapLines)
            {

                foreach (var bLine in boundLines)
                {
                    var cross = sLine.CalculateCrossPoint(bLine);

                    if (cross.IsNaN())
                        continue;

                    if (sLine.GetP1().DistanceSqr(cross) <= minDistance)
                    {
                        sLine.SetP1(cross);
                    }

                    if (sLine.GetP2().DistanceSqr(cross) <= minDistance)
                    {
                        sLine.SetP2(cross);
                    }

                    if (ShapeTools.AreLinesParallel(sLine, bLine))
                    {
                        var distance = ShapeTools.GetDistanceBetweenParallelLines(sLine, bLine);

                        if (!(distance * distance <= minDistance)) continue;

                        var normalVec = sLine.GetNormal(true);
                        int ccw = sLine.RelativeCCW(bLine.GetP1());

                        var shiftVec = normalVec * (double)ccw * distance;

                        sLine.Shift(shiftVec, 1);
                    }
                }
            }
        }
    }
}
