/*
 * Projects a mural onto a plane along a projection line, producing one FaceProjectionData per face
 * span, and keeps their union as this object's shape. For vertical, column and roof-corner murals
 * the projected face area is cut to the line's extent. Other murals go through a sweep over
 * intersection events along the line, which picks for each span the face nearest along the line's
 * normal. The constructor then clips the union and every face area to the wall or level height and
 * to the roof-bevel region, and keeps the clipped union as ShapeOnFace. Finally it shifts the
 * shape to the origin and puts the offset in Location.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using System.Linq;
using Priteza.Datamodel.Regions;

namespace Priteza.Framework.UI.Auxiliary
{
    public class MuralProjectionOnFace : Transformed2DObject
    {
        private readonly Mural sourceMural;
        /// <summary>
        /// The constructors replace this initial empty list, except a copy of a source whose list
        /// is null.
        /// </summary>
        private readonly List<FaceProjectionData> faceProjections = new List<FaceProjectionData>();
        /// <summary>
        /// The clipped union in plane coordinates, before the shift to the origin.
        /// </summary>
        private readonly Area shapeOnFace;

        /// <summary>
        /// The base starts with an empty Area; Shape.Set at the end fills it.
        /// </summary>
        public MuralProjectionOnFace(Mural mural, Plane plane, StreightLine2D projectionLine, WallFace baseFace) : base(new Area())
        {
            sourceMural = mural;
            faceProjections = BuildProjection(mural, plane, projectionLine);

            Area area = new Area();
            // Union of the non-null face areas. bottomLimit starts at the union's top, so without
            // a wall no height clipping happens.
            foreach (FaceProjectionData data in FaceProjectionData)
                if (data.Area != null) area.Add(data.Area);
            Rectangle2D bounds = area.GetBounds();
            double bottomLimit = bounds.MaxY;

            // The level height takes precedence over the wall height. Clipping happens only when
            // the limit lies below the union's top: with bounds Y 0..350 and a level height of
            // 300, the rectangle keeps Y 0..300 and cuts the top 50 from the union and from each
            // face area.
            if (baseFace?.Wall != null)
            {
                bottomLimit = baseFace.Wall.Height;
                if (baseFace.Wall.Level != null) bottomLimit = baseFace.Wall.Level.Height;
                if (bottomLimit < bounds.MaxY)
                {
                    Area aBottomLimit = new Area(new Rectangle2D(bounds.MinX, bounds.MinY, bounds.Width,
                        bottomLimit - bounds.MinY));
                    area.Intersect(aBottomLimit);
                    foreach (FaceProjectionData data in FaceProjectionData)
                        if (data.Area != null) data.Area.Intersect(aBottomLimit);
                }
            }

            // Null when there is no base face, wall, region or bevel; otherwise the allowed
            // region, applied the same way to the union and to every face area.
            Area aRoofBevel = AreaRoofBevel(plane, baseFace, projectionLine, bottomLimit);
            if (aRoofBevel != null)
            {
                Rectangle2D rb = aRoofBevel.GetBounds();
                area.Intersect(aRoofBevel);
                foreach (FaceProjectionData data in FaceProjectionData)
                    if (data.Area != null) data.Area.Intersect(aRoofBevel);
            }

            // Cloned because area is translated just below.
            shapeOnFace = area.Clone();
            bounds = area.GetBounds();
            // With clipped bounds starting at (120, 40), the shape is moved to start at the origin
            // and Location becomes (120, 40).
            area.Transform(AffineTransform.GetTranslateInstance(-bounds.MinX, -bounds.MinY));
            Shape.Set(area);
            Location = new Point2D(bounds.X, bounds.Y);
        }

        /// <summary>
        /// Returns null without a base face, wall or main surface region, or when neither this wall
        /// nor its previous or next wall face has a roof bevel. Otherwise it starts from the base
        /// face's region projected onto the plane, using FullArea when present and Area otherwise.
        /// If this wall has its own bevel, it then adds the part of the bevel's bottom face that
        /// falls under the line.
        /// </summary>
        private Area AreaRoofBevel(Plane plane, WallFace baseFace, StreightLine2D projectionLine, double bottomLimit)
        {
            if (baseFace == null) return null;
            if (baseFace.Wall == null) return null;
            if (baseFace.Surface?.MainRegion == null) return null;
            Area area = null;
            if (baseFace.Wall.RoofBevel.IsAvailable || baseFace.Wall.GetPrevWallFaceWithBevel() != null ||
                baseFace.Wall.GetNextWallFaceWithBevel() != null)
            {
                Vector2D ln = new Vector2D(projectionLine.P1, projectionLine.P2);
                ln.Normalize();
                Plane ownerPlane = plane;
                area = ownerPlane.Project2(baseFace.Surface.MainRegion.FullArea ?? baseFace.Surface.MainRegion.Area, baseFace.Surface);

                if (baseFace.Wall.RoofBevel.IsAvailable)
                {
                    Point3D ptOrigin = new Point3D(projectionLine.P1, 0);
                    Point3D ptEnd = new Point3D(projectionLine.P2, 0);

                    // Vertical lines through the two line endpoints at height 0 meet the bevel's
                    // bottom plane; these give the bevel height above each end.
                    Point3D ptB1 = ((PlaneSurface)baseFace.Wall.RoofBevel.BottomFace.Surface).GlobalPlane
                        .Intersect(ptOrigin, Vector3D.OrtZ);
                    Point3D ptB2 = ((PlaneSurface)baseFace.Wall.RoofBevel.BottomFace.Surface).GlobalPlane
                        .Intersect(ptEnd, Vector3D.OrtZ);

                    Point2D pb1 = plane.Project(ptB1);
                    Point2D pb2 = plane.Project(ptB2);

                    // Heights are capped at bottomLimit so the added region never reaches above
                    // the wall or level limit used by the constructor.
                    if (pb1.Y > bottomLimit) pb1 = new Point2D(pb1.X, bottomLimit);
                    if (pb2.Y > bottomLimit) pb2 = new Point2D(pb2.X, bottomLimit);

                    // The quadrilateral runs from both endpoints on the ground up to their bevel
                    // heights. Only the part of the projected bevel bottom face inside it is
                    // added.
                    GeneralPath br = new GeneralPath();
                    br.MoveTo(plane.Project(ptOrigin));
                    br.LineTo(pb1);
                    br.LineTo(pb2);
                    br.LineTo(plane.Project(ptEnd));
                    br.ClosePath();

                    Surface brf = baseFace.Wall.RoofBevel.BottomFace.Surface;
                    Area ba = plane.Project2(brf.MainRegion.FullArea ?? brf.MainRegion.Area, brf);
                    ba.Intersect(new Area(br));

                    area.Add(ba);
                }
            }

            return area;
        }

        public Mural Mural => sourceMural;

        public List<FaceProjectionData> FaceProjectionData => faceProjections;
        public Area ShapeOnFace => shapeOnFace;

        /// <summary>
        /// RoofCornerMural projects each face on its own and skips any face whose projected bounds
        /// are under 0.1 wide or high. Every other mural merges its side faces, top face and bottom
        /// face into one area, giving a single projection. That projection is attributed to the
        /// bottom face, or else the top face, for VerticalMural, and to the first face otherwise,
        /// which requires Faces to be non-empty.
        /// </summary>
        public static List<FaceProjectionData> BuildFullProjection(Mural mural, Plane plane, StreightLine2D line)
        {
            Area area = new Area();
            if (mural is RoofCornerMural)
            {
                List<FaceProjectionData> projections = new List<FaceProjectionData>();
                foreach (ConstructionFace face in mural.Faces)
                {
                    area = plane.Project2(face.Surface.MainRegion.Area, face.Surface);
                    Rectangle2D bounds = area.GetBounds();
                    if (!(bounds.Width < 0.1) && !(bounds.Height < 0.1))
                        projections.AddRange(FullProjection(face, mural.GlobalConnector.Location, plane, line, area));
                }

                return projections;
            }

            foreach (ConstructionFace face in mural.Faces)
                area.Add(plane.Project2(face.CalculateFaceArea(false), face.Surface));
            if (mural.TopFace != null)
                area.Add(plane.Project2(mural.TopFace.Surface.MainRegion.Area, mural.TopFace.Surface));
            if (mural.BottomFace != null)
                area.Add(plane.Project2(mural.BottomFace.Surface.MainRegion.Area, mural.BottomFace.Surface));
            return FullProjection(mural is VerticalMural
                    ? mural.BottomFace ?? mural.TopFace
                    : mural.Faces[0], mural.GlobalConnector.Location, plane, line,
                area);
        }

        /// <summary>
        /// The line endpoints are projected at height 0, and the area is cut to the X range from
        /// their smaller X over their distance. Endpoints at X 200 and 50, for example, keep X
        /// 50..200. The resulting segment starts at the mural's connector location and runs along
        /// plane.OrtX for the cut area's width.
        /// </summary>
        private static List<FaceProjectionData> FullProjection(ConstructionFace face, Point3D location, Plane plane,
            StreightLine2D line, Area area)
        {
            Point2D lineStart = plane.Project(new Point3D(line.P1, 0.0));
            Point2D lineEnd = plane.Project(new Point3D(line.P2, 0.0));
            FullCut(area, Math.Min(lineStart.X, lineEnd.X), lineStart.Distance(lineEnd));
            Rectangle2D bounds = area.GetBounds();
            Point3D p2 = location + plane.OrtX * bounds.Width;
            return new List<FaceProjectionData>()
            {
                new FaceProjectionData(face, new Segment2D(location.ToPointXY(), p2.ToPointXY()), area)
            };
        }

        /// <summary>
        /// Straight faces contribute their global endpoints. Curved faces contribute each line
        /// produced by CreateLinesFromShape. Both kinds go through _processFaceShape into the event
        /// list, which _sortIntersects orders from the line's start before CreateProjectedData
        /// walks it.
        /// </summary>
        public static List<FaceProjectionData> BuildProjection(Mural mural, Plane plane,
            StreightLine2D line)
        {
            if (mural is VerticalMural || mural is ColumnMural || mural is RoofCornerMural)
                return BuildFullProjection(mural, plane, line);
            Segment2D segment2D = new Segment2D(line);
            Vector2D lineDirection = new Vector2D(segment2D.P1, segment2D.P2);
            lineDirection.Normalize();
            // The unit normal is scaled to 1,000,000 so a segment from an event point along it
            // serves as a long probe toward the faces.
            Vector2D normalVector = lineDirection.Normal() * 1000000.0;
            List<Tuple<Point2D, List<Tuple<ConstructionFace, Segment2D>>>>
                tupleList = new List<Tuple<Point2D, List<Tuple<ConstructionFace, Segment2D>>>>();
            foreach (ConstructionFace face in mural.Faces)
            {
                if (face.Shape is Line2D)
                {
                    Point2D globalStartPoint = face.GlobalStartPoint;
                    Point2D globalEndPoint = face.GlobalEndPoint;
                    SideElevationShell._processFaceShape(face, globalStartPoint, globalEndPoint, new Segment2D(line), lineDirection,
                        normalVector, tupleList);
                }
                else
                    foreach (Line2D ln in ShapeTools.CreateLinesFromShape(face.Shape, face.Construction.GetMatrix2D(), 10.0))
                    {
                        Point2D p1 = ln.GetP1();
                        Point2D p2 = ln.GetP2();
                        SideElevationShell._processFaceShape(face, p1, p2, new Segment2D(line), lineDirection, normalVector, tupleList);
                    }
            }

            SideElevationShell._sortIntersects(tupleList, segment2D.P1);
            return CreateProjectedData(plane, tupleList, normalVector);
        }

        /// <summary>
        /// Sweeps the events in order. Each entry holds an event point and the face segments found
        /// there; null, NaN or empty entries are skipped. The active list holds the segments
        /// currently under the line, nearest is the face currently seen along the normal, and
        /// spanStart is where its span began.
        /// </summary>
        private static List<FaceProjectionData> CreateProjectedData(Plane plane,
            List<Tuple<Point2D, List<Tuple<ConstructionFace, Segment2D>>>> list,
            Vector2D normalVector)
        {
            Point2D f = default(Point2D);
            List<FaceProjectionData> projections = new List<FaceProjectionData>();
            if (list == null) return projections;
            List<Tuple<ConstructionFace, Segment2D>> activeSegments
                = new List<Tuple<ConstructionFace, Segment2D>>();
            Tuple<ConstructionFace, Segment2D> nearest = null;
            Point2D spanStart = Point2D.NaN;
            for (int index1 = 0; index1 < list.Count; ++index1)
            {
                if (list[index1] != null &&
                    !list[index1].Item1.IsNaN() && list[index1].Item2 != null &&
                    list[index1].Item2.Count != 0)
                {
                    Point2D eventPoint = list[index1].Item1;
                    // The first event seeds the sweep: the nearest segment from the event becomes
                    // current, its crossing starts the span, and all the event's segments become
                    // active.
                    if (index1 == 0)
                    {
                        Tuple<Tuple<ConstructionFace, Segment2D>, Point2D>
                            tuple2 = MinimumDistance(eventPoint, normalVector, list[index1].Item2);
                        nearest = tuple2.Item1;
                        spanStart = tuple2.Item2;
                        activeSegments.AddRange(list[index1].Item2);
                    }
                    else
                    {
                        foreach (Tuple<ConstructionFace, Segment2D> tuple2
                            in list[index1].Item2)
                        {
                            // A segment already active ends at this event and is removed;
                            // otherwise it starts here and is added.
                            int index2 = SideElevationShell._getIndexOfIntersect(activeSegments, tuple2);
                            if (index2 != -1)
                                activeSegments.RemoveAt(index2);
                            else
                                activeSegments.Add(tuple2);
                        }

                        if (nearest != null)
                        {
                            // f is where the normal probe from this event meets the current
                            // nearest segment, the end of its span.
                            new Segment2D(eventPoint, normalVector).CrossedWith(nearest.Item2, out f, true);
                            int index2 = SideElevationShell._getIndexOfIntersect(list[index1].Item2, nearest);
                            // The nearest segment ends here, so it is dropped from this event's
                            // list and the span closes.
                            if (index2 != -1)
                            {
                                list[index1].Item2.RemoveAt(index2);
                            }
                            else
                            {
                                double nearestDistance = eventPoint.Distance(f);
                                Tuple<Tuple<ConstructionFace, Segment2D>, Point2D>
                                    tuple2 = MinimumDistance(eventPoint, normalVector, list[index1].Item2);
                                if (tuple2 != null)
                                {
                                    // A segment starting here that is no nearer than the current
                                    // one leaves the span open. So does a case where no crossing
                                    // is found; continue then also skips the nearest refresh
                                    // below.
                                    if (nearestDistance < eventPoint.Distance(tuple2.Item2))
                                        continue;
                                }
                                else if (list[index1].Item2.Count != 0)
                                    continue;
                            }

                            // Without a plane the span closes without producing an entry.
                            if (plane != null)
                                projections.Add(FullProjection(plane, nearest.Item1, spanStart, f));
                        }
                        else
                        {
                            // With no visible face, a gap entry with null face and area covers
                            // spanStart to the event point.
                            projections.Add(new FaceProjectionData(null,
                                new StreightLine2D(spanStart, eventPoint), null));
                        }

                        // Only segments still active stay candidates at this event.
                        for (int index2 = list[index1].Item2.Count - 1; index2 >= 0; --index2)
                        {
                            if (SideElevationShell._getIndexOfIntersect(activeSegments, list[index1].Item2[index2]) == -1)
                            {
                                list[index1].Item2.RemoveAt(index2);
                            }
                        }

                        // The next nearest comes from this event's remaining segments, or from all
                        // active segments if none remain. At the last event, or with no
                        // candidates, the sweep starts an empty span at the event point.
                        List<Tuple<ConstructionFace, Segment2D>>
                            candidates = list[index1].Item2.Count > 0 ? list[index1].Item2 : activeSegments;
                        if (index1 != list.Count - 1 && candidates.Count > 0)
                        {
                            Tuple<Tuple<ConstructionFace, Segment2D>, Point2D>
                                tuple2 = MinimumDistance(eventPoint, normalVector, candidates);
                            nearest = tuple2.Item1;
                            spanStart = tuple2.Item2;
                        }
                        else
                        {
                            nearest = null;
                            spanStart = eventPoint;
                        }
                    }
                }
            }
            return projections;
        }

        /// <summary>
        /// Projects the whole face area onto the plane, then cuts it to the X range of the span's
        /// endpoints, projected at height 0.
        /// </summary>
        private static FaceProjectionData FullProjection(Plane plane, ConstructionFace face, Point2D pntbeg,
            Point2D pntend)
        {
            Area area = new Area();
            Area anArea = plane.Project2(face.CalculateFaceArea(false), face.Surface);
            area.Add(anArea);
            Point2D startOnPlane = plane.Project(new Point3D(pntbeg, 0.0));
            Point2D endOnPlane = plane.Project(new Point3D(pntend, 0.0));
            double offset = Math.Min(startOnPlane.X, endOnPlane.X);
            double nextOffset = startOnPlane.Distance(endOnPlane);
            FullCut(area, offset, nextOffset);
            return new FaceProjectionData(face, new StreightLine2D(pntbeg, pntend), area);
        }

        /// <summary>
        /// Removes everything left of offset and right of offset + nextOffset across the full
        /// height. With bounds X 0..500, offset 100 and nextOffset 250, strips 0..100 and 350..500
        /// are removed. Bounds are recomputed after the left cut so the right strip uses the
        /// narrowed extent.
        /// </summary>
        private static void FullCut(Area area, double offset, double nextOffset)
        {
            Rectangle2D bounds = area.GetBounds();
            if (offset > bounds.X)
            {
                area.Subtract(new Area(new Rectangle2D(bounds.X, bounds.Y, offset - bounds.X, bounds.Height)));
                bounds = area.GetBounds();
            }

            if (offset + nextOffset < bounds.X + bounds.Width)
                area.Subtract(new Area(new Rectangle2D(offset + nextOffset, bounds.Y,
                    bounds.X + bounds.Width - (offset + nextOffset), bounds.Height)));
        }

        /// <summary>
        /// Returns the segment whose crossing with the normal probe from point is closest, paired
        /// with that crossing, or null for an empty list. Distances within 0.001 of the best are
        /// treated as ties. A tie is settled by a probe shifted one unit sideways, and the segment
        /// nearer there wins. minDistance then holds that sideways distance while the stored
        /// crossing stays on the main probe.
        /// </summary>
        private static Tuple<Tuple<ConstructionFace, Segment2D>, Point2D> MinimumDistance(Point2D point,
            Vector2D normalVector,
            IEnumerable<Tuple<ConstructionFace, Segment2D>> list)
        {
            double minDistance = double.MaxValue;
            Segment2D normalSegment = new Segment2D(point, normalVector);
            Tuple<Tuple<ConstructionFace, Segment2D>, Point2D> nearest = null;
            Point2D crossing = default(Point2D);
            Point2D sideCrossing = default(Point2D);
            foreach (Tuple<ConstructionFace, Segment2D> tuple2 in list)
            {
                Segment2D segment = tuple2.Item2;
                normalSegment.CrossedWith(segment, out crossing, true);
                double distance = point.Distance(crossing);
                if (Math.Abs(minDistance - distance) < 0.001 && nearest != null)
                {
                    Vector2D sideStep = -normalVector.Normal();
                    sideStep.Normalize();
                    Segment2D sideSegment = new Segment2D(point + sideStep, normalVector);
                    sideSegment.CrossedWith(segment, out sideCrossing, true);
                    if (!sideCrossing.IsNaN())
                    {
                        double sideDistance = (point + sideStep).Distance(sideCrossing);
                        sideSegment.CrossedWith(nearest.Item1.Item2, out sideCrossing, true);
                        double nearestSideDistance;
                        if (!sideCrossing.IsNaN())
                        {
                            nearestSideDistance = (point + sideStep).Distance(sideCrossing);
                            if (sideDistance < nearestSideDistance)
                            {
                                nearest = new Tuple<Tuple<ConstructionFace, Segment2D>, Point2D>(tuple2, crossing);
                                minDistance = sideDistance;
                            }
                        }
                    }
                }
                else if (minDistance > distance)
                {
                    nearest = new Tuple<Tuple<ConstructionFace, Segment2D>, Point2D>(tuple2, crossing);
                    minDistance = distance;
                }
            }

            return nearest;
        }

        /// <summary>
        /// Each projection's aperture objects are disposed and their lists cleared before the base
        /// releases its own state.
        /// </summary>
        public override void Dispose()
        {
            foreach (FaceProjectionData faceProjectionData in faceProjections)
            {
                foreach (ApertureOnFace apertureOnFace in faceProjectionData.AperturesOnFace)
                    apertureOnFace.Dispose();
                faceProjectionData.AperturesOnFace.Clear();
                foreach (Transformed2DObject transformed2Dobject in faceProjectionData.AperturesOnFaceEx)
                    transformed2Dobject.Dispose();
                faceProjectionData.AperturesOnFaceEx.Clear();
            }

            base.Dispose();
        }

        #region -- Copy ctor --

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new MuralProjectionOnFace(this, mapDict);
        }

        /// <summary>
        /// The mural, shape and every projection are copied through mapDict, so shared objects map
        /// to the same copies. If the source's list is null, the copy keeps the empty list from the
        /// field initializer.
        /// </summary>
        protected MuralProjectionOnFace(MuralProjectionOnFace source, IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(source,
            mapDict)
        {
            shapeOnFace = DeepCloneable.CopyIfNotNull(source.shapeOnFace, mapDict);
            sourceMural = DeepCloneable.CopyIfNotNull(source.sourceMural, mapDict);
            if (source.faceProjections == null)
                return;
            faceProjections = new List<FaceProjectionData>();
            foreach (FaceProjectionData projectionData in source.faceProjections)
                faceProjections.Add((FaceProjectionData)projectionData.DeepClone(mapDict));
        }

        #endregion
    }
}
