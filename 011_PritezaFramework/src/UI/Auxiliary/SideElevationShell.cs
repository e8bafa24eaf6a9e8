/*
 * Builds side elevation data for the current room, read through Get.CurRoom. CalculateSegments
 * groups the wall faces by direction and places a view segment in front of each visible stretch.
 * CalculateElevationViewFloorData cuts each view segment into ElevationViewFloorDataItem pieces,
 * each holding the wall face seen first from that stretch and the plan polygon between the segment
 * and that face. The public methods that take this item list all build the projection plane from
 * the first item's ViewSegment. They then project wall shapes, roof bevels, apertures, murals and
 * room objects onto it, with X running along the view and Y as height. SortObjectsByDistance
 * orders murals and room objects by signed distance to the viewing line.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Priteza.Geom3D;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.DraftElements;

namespace Priteza.Framework.UI.Auxiliary
{
    /// <summary>
    /// Every member is static, and no fields are declared, so calls share nothing except the
    /// current room and the objects passed in.
    /// </summary>
    public class SideElevationShell
    {
        /// <summary>
        /// Returns one MuralOnFaceEx for each mural whose ground footprint overlaps the plan area
        /// of at least one floor item. Items with no face or no area are not tested.
        /// </summary>
        public static List<MuralOnFaceEx> GetMuralsOnFace(List<ElevationViewFloorDataItem> projectionData)
        {
            List<MuralOnFaceEx> result = new List<MuralOnFaceEx>();
            // The plane comes from the first item, so an empty list has to return before it is
            // built.
            if (projectionData.Count == 0) return result;
            Plane plane = GetProjectionPlane(projectionData[0].ViewSegment);
            foreach (Mural mural in Get.CurRoom.Murals)
            {
                Area ga = mural.GetShapeOnGround();
                foreach (ElevationViewFloorDataItem dataItem in projectionData)
                {
                    if (dataItem.Face == null || dataItem.Area == null) continue;
                    // The item's plan polygon is turned into an Area so it can be tested against
                    // the mural's ground footprint.
                    Area area = new Area(dataItem.Area);
                    if (ga.IntersectsArea(area))
                    {
                        MuralOnFaceEx muralOnFaceEx = new MuralOnFaceEx(mural, plane, new Matrix4D(), null);
                        result.Add(muralOnFaceEx);
                        // Stopping at the first overlapping item keeps a mural that spans several
                        // items from being added more than once.
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Builds one MuralProjectionOnFace for each visible mural that overlaps any floor item.
        /// The first overlapping item gives the result object, and each later item adds its
        /// FaceProjectionData pieces to it. Touching pieces on the same face are then merged,
        /// pieces on non-line faces are squared off, and the union of all pieces becomes the
        /// mural's Shape. Location is set to the lower-left corner of that union.
        /// </summary>
        public static List<MuralProjectionOnFace> CalculateMuralProjectionsOnFace(List<ElevationViewFloorDataItem> projectionData)
        {
            List<MuralProjectionOnFace> result = new List<MuralProjectionOnFace>();
            if (projectionData.Count == 0) return result;
            Plane plane = SideElevationShell.GetProjectionPlane(projectionData[0].ViewSegment);
            // Only murals that OutputShell reports as visible are taken, unlike GetMuralsOnFace,
            // which walks every mural of the room.
            foreach (Mural mural in OutputShell.GetVisibleMurals(Get.CurRoom))
            {
                MuralProjectionOnFace muralProjectionOnFace = null;
                Area ga = mural.GetShapeOnGround();
                foreach (ElevationViewFloorDataItem dataItem in projectionData)
                {
                    if (dataItem.Face == null || dataItem.Area == null) continue;
                    Area area = new Area(dataItem.Area);
                    if (ga.IntersectsArea(area))
                    {
                        // The face is cast with as, so a face that is not a WallFace reaches the
                        // constructor as null.
                        MuralProjectionOnFace data = new MuralProjectionOnFace(mural, plane, dataItem.ViewSegment, dataItem.Face as WallFace);
                        if (muralProjectionOnFace == null)
                        {
                            muralProjectionOnFace = data;
                        }
                        else
                        {
                            muralProjectionOnFace.FaceProjectionData.AddRange(data.FaceProjectionData);
                        }
                    }
                }
                if (muralProjectionOnFace != null)
                {
                    // Pieces of one mural that sit side by side on the same face are joined, so a
                    // mural split over several floor items becomes one piece per continuous
                    // stretch.
                    for (int i = 0; i < muralProjectionOnFace.FaceProjectionData.Count; i++)
                    {
                        FaceProjectionData data1 = muralProjectionOnFace.FaceProjectionData[i];
                        for (int j = i + 1; j < muralProjectionOnFace.FaceProjectionData.Count; j++)
                        {
                            FaceProjectionData data2 = muralProjectionOnFace.FaceProjectionData[j];
                            if (data1.Face == data2.Face)
                            {
                                if (data1.Area != null && data2.Area != null)
                                {
                                    Rectangle2D rect1 = data1.Area.GetBounds();
                                    Rectangle2D rect2 = data2.Area.GetBounds();
                                    // x1 is the right edge of the piece that starts further left,
                                    // and x2 is the left edge of the other one. For example, with
                                    // rect1 at X 0 and width 100 and rect2 at X 100.005, x1 is 100
                                    // and x2 is 100.005, so their gap of 0.005 counts as touching.
                                    double x1 = rect1.X < rect2.X ? rect1.X + rect1.Width : rect2.X + rect2.Width;
                                    double x2 = rect1.X < rect2.X ? rect2.X : rect1.X;
                                    if (System.Math.Abs(x1 - x2) < 0.01)
                                    {
                                        data1.Area.Add(data2.Area);
                                        // The merged face segment keeps the outer end of each
                                        // piece. If data1 is on the left it takes data2's P2,
                                        // otherwise it takes data2's P1.
                                        if (rect1.X < rect2.X)
                                        {
                                            data1.FaceSegment.P2 = data2.FaceSegment.P2;
                                        }
                                        else
                                        {
                                            data1.FaceSegment.P1 = data2.FaceSegment.P1;
                                        }
                                        // Removing j shifts the next piece into slot j, so j is
                                        // stepped back to test it too. data1 stays at i and can go
                                        // on absorbing further neighbours.
                                        muralProjectionOnFace.FaceProjectionData.RemoveAt(j);
                                        j--;
                                    }
                                }
                            }
                        }
                        if (data1.Area != null)
                        {
                            // A face whose shape is not a straight line has its projected piece
                            // replaced by the piece's bounding rectangle.
                            if (!(data1.Face.Shape is Line2D))
                            {
                                Rectangle2D rect = data1.Area.GetBounds();
                                data1.Area.Set(new Area(rect));
                            }
                        }
                    }

                    // The mural's Shape is the union of every remaining piece area. Pieces without
                    // an area add nothing.
                    Area area1 = new Area();
                    foreach (FaceProjectionData item in muralProjectionOnFace.FaceProjectionData)
                    {
                        if (item.Area != null)
                        {
                            area1.Add(item.Area);
                        }
                    }
                    muralProjectionOnFace.Shape.Set(area1);
                    Rectangle2D bounds = area1.GetBounds();
                    muralProjectionOnFace.Location = new Point2D(bounds.X, bounds.Y);
                    result.Add(muralProjectionOnFace);
                }
            }
            return result;
        }

        /// <summary>
        /// Orders the list by Item1 from largest to smallest by swapping in place. Equal keys are
        /// also swapped, so ties do not keep their input order. For example, keys [1, 3, 2] become
        /// [3, 1, 2] and then [3, 2, 1].
        /// </summary>
        private static void _sort(List<Tuple<double, object>> objects)
        {
            for (int i = 0; i < objects.Count; i++)
            {
                for (int j = i + 1; j < objects.Count; j++)
                {
                    if (objects[i].Item1 > objects[j].Item1) continue;
                    Tuple<double, object> tuple = objects[i];
                    objects[i] = objects[j];
                    objects[j] = tuple;
                }
            }
        }
        /// <summary>
        /// Returns a mixed list of FaceProjectionData (one entry per mural piece) and
        /// RoomObjectOnFace entries, so callers must check the type of each entry. Mural pieces are
        /// measured with GetFaceDistanceToLine and room objects with GetRoomObjectDistanceToLine.
        /// The list is sorted with the greatest signed distance first.
        /// </summary>
        public static List<object> SortObjectsByDistance(
            StreightLine2D viewingLine, 
            List<MuralProjectionOnFace> murals, 
            List<RoomObjectOnFace> roomObjectsOnFace)
        {
            List<Tuple<double, object>> items = new List<Tuple<double, object>>();
            foreach (MuralProjectionOnFace mural in murals)
            {
                foreach (FaceProjectionData faceProjectionData in mural.FaceProjectionData)
                {
                    double distanceToLine = GetFaceDistanceToLine(faceProjectionData, viewingLine);
                    items.Add(new Tuple<double, object>(distanceToLine, faceProjectionData));
                }
            }
            foreach (RoomObjectOnFace roomObjectOnFace in roomObjectsOnFace)
            {
                double distanceToLine = SideElevationShell.GetRoomObjectDistanceToLine(roomObjectOnFace.RoomObject, viewingLine);
                items.Add(new Tuple<double, object>(distanceToLine, roomObjectOnFace));
            }
            _sort(items);
            List<object> result = new List<object>();
            for (int i = 0; i < items.Count; i++)
            {
                result.Add(items[i].Item2);
            }
            return result;
        }
        /// <summary>
        /// Gives the signed perpendicular distance of both face segment ends to the line and
        /// returns the smaller one. A point lying on the side that the line's normal points to gets
        /// a positive value, and a point on the other side gets a negative value.
        /// </summary>
        private static double GetFaceDistanceToLine(FaceProjectionData projData, StreightLine2D line)
        {
            double minDistance = double.MaxValue;

            Vector2D lineVector = new Vector2D(line.P1, line.P2);
            lineVector = lineVector.Normal();
            Point2D projPoint = line.Project(projData.FaceSegment.P1);
            double dist = projPoint.Distance(projData.FaceSegment.P1);
            // The vector from the point to its foot on the line points back toward the line. When
            // it agrees with the normal, the point is on the far side of the normal, and its
            // distance is negated.
            if (lineVector * new Vector2D(projData.FaceSegment.P1, projPoint) > 0) dist *= -1;
            if (dist < minDistance) minDistance = dist;
            projPoint = line.Project(projData.FaceSegment.P2);
            dist = projPoint.Distance(projData.FaceSegment.P2);
            if (lineVector * new Vector2D(projData.FaceSegment.P2, projPoint) > 0) dist *= -1;
            if (dist < minDistance) minDistance = dist;

            return minDistance;
        }

        /// <summary>
        /// Returns a RoomObjectOnFace for each room object whose ground footprint overlaps a floor
        /// item's plan area. An object is dropped when the mural check finds it hidden behind a
        /// mural. Only items without an area are skipped here, so items without a face still count.
        /// If mode is given, the list is then filtered by OutputShell.GetVisibleRoomObjectsOnFace.
        /// </summary>
        public static List<RoomObjectOnFace> GetRoomObjectsOnFace(List<ElevationViewFloorDataItem> projectionData, List<MuralProjectionOnFace> murals = null, AssociatedMode mode = null)
        {
            List<RoomObjectOnFace> result = new List<RoomObjectOnFace>();
            if (projectionData.Count == 0) return result;
            Plane plane = GetProjectionPlane(projectionData[0].ViewSegment);

            foreach (RoomObject roomObject in Get.CurRoom.RoomObjects)
            {
                Area ga = roomObject.GetShapeOnGround();
                foreach (ElevationViewFloorDataItem dataItem in projectionData)
                {
                    if (dataItem.Area == null) continue;
                    Area area = new Area(dataItem.Area);
                    if (ga.IntersectsArea(area))
                    {
                        RoomObjectOnFace roomObjectOnFace = new RoomObjectOnFace(roomObject, plane, new Matrix4D(), null, RoomObject.ViewMode);
                        // The outside vector is the plane normal flattened to the plan and
                        // reversed, and it is passed on to the corner side test in
                        // _checkMuralAlighment.
                        if (_checkMuralAlighment(roomObjectOnFace, murals, -new Vector2D(plane.Normal.X, plane.Normal.Y)))
                        {
                            result.Add(roomObjectOnFace);
                            break;
                        }
                        else
                        {
                            // A rejected object is disposed here because it is never added to the
                            // result. Either way the loop stops at the first overlapping item, so
                            // each object is tested against one item only.
                            roomObjectOnFace.Dispose();
                            break;
                        }
                    }
                }
            }
            if (mode != null)
            {
                result = OutputShell.GetVisibleRoomObjectsOnFace(result, mode);
            }
            return result;
        }

        /// <summary>
        /// Returns false when the object is hidden behind a mural piece, and true when murals is
        /// null or no piece hides it. A mural is considered only if it spans the object's full
        /// height range. A piece is considered only if it overlaps the object horizontally in the
        /// elevation and all four plan corners of the object lie behind the piece's face segment.
        /// </summary>
        static private bool _checkMuralAlighment(RoomObjectOnFace roomObjectOnFace, IEnumerable<MuralProjectionOnFace> murals, Vector2D outsideVector)
        {
            if (murals == null) return true;

            RoomObject roomObject = roomObjectOnFace.RoomObject;
            double bottom = roomObject.GlobalMountingHeight;
            double top = bottom + roomObject.Height;
            Rectangle2D rect = roomObjectOnFace.ShapeOnFace.GetBounds();

            foreach (MuralProjectionOnFace muralProjection in murals)
            {
                // Murals that start above the object's bottom or end below its top are ignored.
                // For example, an object mounted at 900 with height 600 spans 900 to 1500. A mural
                // from 800 with height 1000 spans 800 to 1800 and is checked, while a mural
                // starting at 1000 is skipped.
                if (muralProjection.Mural.GlobalMountingHeight > bottom || muralProjection.Mural.GlobalMountingHeight + muralProjection.Mural.Height < top) continue;
                AffineTransform at = roomObject.GetMatrix2D();
                foreach (FaceProjectionData faceProj in muralProjection.FaceProjectionData)
                {
                    bool outOfCheck = false;
                    if (faceProj.Area == null) continue;
                    Rectangle2D projRect = faceProj.Area.GetBounds();
                    // A piece that does not overlap the object's horizontal range cannot hide it.
                    if (projRect.MaxX <= rect.X || projRect.X >= rect.MaxX) continue;
                    // outOfCheck marks a piece that covers only part of the object's width. Such a
                    // piece narrows the visible part instead of hiding the object at once.
                    if (projRect.X > rect.X || projRect.X + projRect.Width < rect.X + rect.Width)
                    {
                        outOfCheck = true;
                    }


                    Vector2D faceVector = new Vector2D(faceProj.FaceSegment.P1, faceProj.FaceSegment.P2);
                    Vector2D outerVector = -outsideVector;
                    // Cross product of the face direction with the outward vector gives the sign
                    // of the "behind" side. Multiplying it by each corner's cross product gives a
                    // value that is non-positive when the corner is on that side. All four
                    // corners are multiplied by it, so the tests agree for either sign.
                    double vectorMultiply = faceVector.X * outerVector.Y - outerVector.X * faceVector.Y;
                    // Each corner's cross product with the face direction, multiplied by
                    // vectorMultiply, tells which side of the face line the corner is on.
                    Point2D pt = at.Transform(roomObject.GetUserLocationPoint(RoomObject.UserLocationTypes.TopLeft));
                    Vector2D v = new Vector2D(faceProj.FaceSegment.P1, pt);
                    double multiply = faceVector.X * v.Y - v.X * faceVector.Y;
                    double result = vectorMultiply * multiply;

                    pt = at.Transform(roomObject.GetUserLocationPoint(RoomObject.UserLocationTypes.TopRight));
                    v = new Vector2D(faceProj.FaceSegment.P1, pt);
                    double multiply2 = vectorMultiply * (faceVector.X * v.Y - v.X * faceVector.Y);

                    pt = at.Transform(roomObject.GetUserLocationPoint(RoomObject.UserLocationTypes.BottomRight));
                    v = new Vector2D(faceProj.FaceSegment.P1, pt);
                    double multiply3 = vectorMultiply * (faceVector.X * v.Y - v.X * faceVector.Y);

                    pt = at.Transform(roomObject.GetUserLocationPoint(RoomObject.UserLocationTypes.BottomLeft));
                    v = new Vector2D(faceProj.FaceSegment.P1, pt);
                    double multiply4 = vectorMultiply * (faceVector.X * v.Y - v.X * faceVector.Y);
                    if (result <= 0 && multiply2 <= 0 && multiply3 <= 0 && multiply4 <= 0)
                    {
                        if (outOfCheck)
                        {
                            // A partial cover first keeps the uncovered strip to the left, if it
                            // is wider than 1. Otherwise it keeps the strip to the right. For
                            // example, an object from 0 to 300 behind a piece from 100 to 400
                            // keeps 0 to 100. rect carries over to later pieces, so several pieces
                            // can together hide the object.
                            if (rect.X < projRect.X && Math.Abs(rect.X - projRect.X) > 1)
                            {
                                rect = new Rectangle2D(rect.X, rect.Y, projRect.X - rect.X, rect.Height);
                            }
                            if (rect.MaxX > projRect.MaxX)
                            {
                                rect = new Rectangle2D(projRect.MaxX, rect.Y, rect.MaxX - projRect.MaxX, rect.Height);
                            }
                            // Only when less than 1 unit of width is left uncovered is the object
                            // treated as hidden.
                            if (rect.Width < 1)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Transforms the object's four corner points to plan coordinates and measures the signed
        /// perpendicular distance of each to the line. A corner with a positive cross product
        /// against the line direction, measured from P1, gets a negative distance. The smallest
        /// value is returned by default, or the largest when useMinDistance is false.
        /// </summary>
        public static double GetRoomObjectDistanceToLine(RoomObject roomObject, StreightLine2D line, bool useMinDistance = true)
        {
            double minDistance = double.MaxValue;
            // double.MinValue is the most negative double, so any real corner distance replaces it
            // in max mode.
            double maxDistance = double.MinValue;

            AffineTransform at = roomObject.GetMatrix2D();
            Vector2D lineVector = new Vector2D(line.P1, line.P2);

            Point2D roomObjPos = at.Transform(roomObject.GetUserLocationPoint(RoomObject.UserLocationTypes.TopLeft));
            Vector2D lineToRoomPointV = new Vector2D(line.P1, roomObjPos);

            double dist = minDistance;
            Point2D projPoint = line.Project(roomObjPos);
            dist = projPoint.Distance(roomObjPos);
            if (lineVector.X * lineToRoomPointV.Y - lineToRoomPointV.X * lineVector.Y > 0) dist *= -1;
            if (useMinDistance && minDistance > dist) minDistance = dist;
            if (!useMinDistance && maxDistance < dist) maxDistance = dist;


            roomObjPos = at.Transform(roomObject.GetUserLocationPoint(RoomObject.UserLocationTypes.TopRight));
            lineToRoomPointV = new Vector2D(line.P1, roomObjPos);
            dist = line.Project(roomObjPos).Distance(roomObjPos);
            if (lineVector.X * lineToRoomPointV.Y - lineToRoomPointV.X * lineVector.Y > 0) dist *= -1;
            if (useMinDistance && minDistance > dist) minDistance = dist;
            if (!useMinDistance && maxDistance < dist) maxDistance = dist;

            roomObjPos = at.Transform(roomObject.GetUserLocationPoint(RoomObject.UserLocationTypes.BottomRight));
            lineToRoomPointV = new Vector2D(line.P1, roomObjPos);
            dist = line.Project(roomObjPos).Distance(roomObjPos);
            if (lineVector.X * lineToRoomPointV.Y - lineToRoomPointV.X * lineVector.Y > 0) dist *= -1;
            if (useMinDistance && minDistance > dist) minDistance = dist;
            if (!useMinDistance && maxDistance < dist) maxDistance = dist;


            roomObjPos = at.Transform(roomObject.GetUserLocationPoint(RoomObject.UserLocationTypes.BottomLeft));
            lineToRoomPointV = new Vector2D(line.P1, roomObjPos);
            dist = line.Project(roomObjPos).Distance(roomObjPos);
            if (lineVector.X * lineToRoomPointV.Y - lineToRoomPointV.X * lineVector.Y > 0) dist *= -1;
            if (useMinDistance && minDistance > dist) minDistance = dist;
            if (!useMinDistance && maxDistance < dist) maxDistance = dist;
            // Only one of the two trackers is updated, depending on useMinDistance, so the other
            // keeps its starting sentinel value.
            if (!useMinDistance) return maxDistance;
            return minDistance;
        }

        /// <summary>
        /// Returns projection plane
        /// </summary>
        /// <param name="segment">view segment on the floor</param>
        /// <returns></returns>
        public static Plane GetProjectionPlane(Segment2D segment)
        {
            // The plane's origin is the segment's P1 at height 0. Its first axis runs along the
            // unit segment direction and its second is world Z. The rest of this class therefore
            // treats projected X as distance along the view from P1 and projected Y as height.
            Point2D viewPtStart = segment.P1;
            Point2D viewPtEnd = segment.P2;
            Vector2D view2DVector = new Vector2D(viewPtStart, viewPtEnd);
            view2DVector.Normalize();
            Vector2D normal = view2DVector.Normal();

            Plane plane = new Plane(new Point3D(segment.P1, 0), new Vector3D(view2DVector, 0), Vector3D.OrtZ, true);
            return plane;
        }

        /// <summary>
        /// Fills apertures and aperturesEx for the whole elevation, one floor item at a time. For a
        /// wall face with a roof bevel, the bevel's bottom face is processed with the same item.
        /// The item's index is passed along so that _throughArea can check the aperture against
        /// this item's stretch and the following stretches of the same face.
        /// </summary>
        public static void CalculateAperturesOnFace(List<ElevationViewFloorDataItem> projectionData, List<ApertureOnFace> apertures, List<Transformed2DObject> aperturesEx)
        {
            if (projectionData.Count == 0) return;
            Plane plane = GetProjectionPlane(projectionData[0].ViewSegment);
            Point2D pt1 = projectionData[0].ViewSegment.P1;
            Point2D pt2 = projectionData[0].ViewSegment.P2;
            StreightLine2D viewLine = new StreightLine2D(pt1, pt2);
            for (int i = 0; i < projectionData.Count; i++)
            {
                ElevationViewFloorDataItem dataItem = projectionData[i];
                ConstructionFace face = dataItem.Face;
                if (face == null) continue;
                // The lists are shared across items, and ExistsAperture inside the helper stops an
                // aperture reached from two items from being added twice.
                _calculateAperturesOnFace(face, dataItem.ViewSegment, plane, viewLine, i, projectionData, apertures, aperturesEx);

                WallFace wallFace = face as WallFace;
                if (wallFace != null && wallFace.Wall.RoofBevel.IsAvailable)
                {
                    ConstructionFace rbFace = wallFace.Wall.RoofBevel.BottomFace;
                    _calculateAperturesOnFace(rbFace, dataItem.ViewSegment, plane, viewLine, i, projectionData, apertures, aperturesEx);
                }
            }
        }
        /// <summary>
        /// Like the other overload, but it works per mural piece. It keeps only apertures whose
        /// projected X range fits inside the piece's span along the view, and stores them on the
        /// piece's own AperturesOnFace and AperturesOnFaceEx lists.
        /// </summary>
        public static void CalculateAperturesOnFace(List<ElevationViewFloorDataItem> projectionData, List<MuralProjectionOnFace> muralsOnFace)
        {
            if (projectionData.Count == 0) return;
            Plane plane = GetProjectionPlane(projectionData[0].ViewSegment);
            Point2D pt1 = projectionData[0].ViewSegment.P1;
            Point2D pt2 = projectionData[0].ViewSegment.P2;
            StreightLine2D viewLine = new StreightLine2D(pt1, pt2);
            for (int i = 0; i < muralsOnFace.Count; i++)
            {
                foreach (FaceProjectionData faceData in muralsOnFace[i].FaceProjectionData)
                {
                    ConstructionFace face = faceData.Face;
                    if (face == null) continue;
                    PlaneSurface wallSurface = face.Surface as PlaneSurface;
                    // A non-planar face skips only this piece, so later faces are still processed.
                    if (wallSurface == null) continue;

                    // The face ends are projected onto the view line, so the min and max range is
                    // a distance along the view whatever its direction.
                    double d1 = viewLine.Project(faceData.FaceSegment.P1).Distance(pt1);
                    // d1 and d2 are distances from the view start, so the same numbers can be
                    // compared with the projected X values.
                    double d2 = viewLine.Project(faceData.FaceSegment.P2).Distance(pt1);
                    double min = Math.Min(d1, d2);
                    double max = Math.Max(d1, d2);

                    // When the face's main region has a master region, the connection surfaces are
                    // taken from the master's face rather than from this face.
                    System.Collections.ICollection allSurfaces = face.Surface.MainRegion.MasterRegion == null ? face.GetAllConnectionSurfaces() : face.Surface.MainRegion.MasterRegion.Surface.Face.GetAllConnectionSurfaces();
                    foreach (Surface surface in allSurfaces)
                    {
                        foreach (HalfAperture hA in face.GetAllHalfApertures())
                        {
                            if (hA.ContainsSurface(surface))
                            {
                                // Only surfaces on a face whose plane normal matches the
                                // projection plane normal (dot product 1 within 1e-6) are
                                // projected as front openings. A parallel opening that does not
                                // fit the range falls through to the edge projection below.
                                if (Math.Abs(wallSurface.GlobalPlane.Normal * plane.Normal - 1) < 1e-6)
                                {
                                    // Breaking on an already listed aperture moves on to the next
                                    // surface without adding an edge entry for it.
                                    if (SideElevationShell.ExistsAperture(faceData.AperturesOnFace, hA.Aperture)) break;
                                    Area proj = plane.Project2(surface.MainRegion.FullArea, surface);
                                    Rectangle2D projRect = proj.GetBounds();
                                    if (projRect.X >= min && (projRect.X + projRect.Width) <= max)
                                    {
                                        // The area is shifted so that its bounds start at the
                                        // origin, and the removed offset is stored in Location.
                                        // The shape is kept in local coordinates and placed by
                                        // Location.
                                        proj.Transform(AffineTransform.GetTranslateInstance(-projRect.MinX, -projRect.MinY));
                                        ApertureOnFace apofA = new ApertureOnFace(hA, surface, proj);
                                        apofA.Location = new Point2D(projRect.MinX, projRect.MinY);
                                        apofA.Height = apofA.Aperture.Height;
                                        faceData.AperturesOnFace.Add(apofA);
                                        break;
                                    }
                                }
                                // The opening's full area is projected with the top face's
                                // surface, or with the bottom face's if there is no top face. It
                                // is then clipped to this piece's stretch by
                                // _createTransformed2DObject. A null result means nothing is left
                                // inside the stretch.
                                Surface otherSurf = null;
                                if (hA.TopFace != null) otherSurf = hA.TopFace.Surface;
                                else if (hA.BottomFace != null) otherSurf = hA.BottomFace.Surface;
                                if (otherSurf != null)
                                {
                                    Area eProj = plane.Project2(surface.MainRegion.FullArea, otherSurf);
                                    Transformed2DObject eTransformedArea = _createTransformed2DObject(projectionData[0].ViewSegment, new Segment2D(faceData.FaceSegment), eProj, viewLine.P1);
                                    if (eTransformedArea == null) break;
                                    faceData.AperturesOnFaceEx.Add(eTransformedArea);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Does the same work as the mural overload for one face of a floor item, but collects into
        /// the shared lists. Front openings are accepted only when _throughArea confirms they lie
        /// within this item's run of the same face. Each surface yields at most one entry, because
        /// every accepted or rejected half aperture ends with a break.
        /// </summary>
        private static void _calculateAperturesOnFace(ConstructionFace face, Segment2D viewSegment, Plane plane, StreightLine2D viewLine, int index, List<ElevationViewFloorDataItem> projectionData, List<ApertureOnFace> apertures, List<Transformed2DObject> aperturesEx)
        {
            PlaneSurface wallSurface = face.Surface as PlaneSurface;
            if (wallSurface == null) return;
            foreach (Surface s in (face.Surface.MainRegion.MasterRegion == null ? face.GetAllConnectionSurfaces() : face.Surface.MainRegion.MasterRegion.Surface.Face.GetAllConnectionSurfaces()))
            {
                foreach (HalfAperture hA in face.GetAllHalfApertures())
                {
                    if (hA.ContainsSurface(s))
                    {
                        if (Math.Abs(wallSurface.GlobalPlane.Normal * plane.Normal - 1) < 1e-6)
                        {
                            if (SideElevationShell.ExistsAperture(apertures, hA.Aperture)) break;
                            Area proj = plane.Project2(s.MainRegion.FullArea, s);
                            Rectangle2D projRect = proj.GetBounds();
                            if (_throughArea(projRect.X, projRect.Width, index, viewLine, projectionData))
                            {
                                proj.Transform(AffineTransform.GetTranslateInstance(-projRect.MinX, -projRect.MinY));
                                ApertureOnFace apof = new ApertureOnFace(hA, s, proj);
                                apof.Location = new Point2D(projRect.MinX, projRect.MinY);
                                apof.Height = apof.Aperture.Height;
                                apertures.Add(apof);
                                break;
                            }
                        }
                        Surface otherSurf = null;
                        if (hA.TopFace != null) otherSurf = hA.TopFace.Surface;
                        else if (hA.BottomFace != null) otherSurf = hA.BottomFace.Surface;
                        if (otherSurf != null)
                        {
                            Area proj = plane.Project2(s.MainRegion.FullArea, otherSurf);
                            Transformed2DObject transformedArea = _createTransformed2DObject(projectionData[0].ViewSegment, viewSegment, proj, viewLine.P1);
                            if (transformedArea == null) break;
                            aperturesEx.Add(transformedArea);
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Clips the projected area to the part of the view covered by the face segment, and
        /// returns null when nothing is left. The distance from the view start to the projection of
        /// faceSegment.P1 is used as the lower bound, and to faceSegment.P2 as the upper bound. For
        /// example, with bounds 200 and 500 and an area spanning 150 to 350, the part from 150 to
        /// 200 is cut away. Location becomes (200, minY).
        /// </summary>
        private static Transformed2DObject _createTransformed2DObject(Segment2D viewSegment, Segment2D faceSegment, Area proj, Point2D viewLineP1)
        {
            Rectangle2D projRect = proj.GetBounds();

            Point2D viewP1 = viewSegment.Project(faceSegment.P1);
            Point2D viewP2 = viewSegment.Project(faceSegment.P2);
            Point2D pt0 = viewLineP1;
            double d = pt0.Distance(viewP1);
            if (d > projRect.MinX)
            {
                // If the area ends at or before the lower bound, the whole of it lies outside the
                // face.
                if (projRect.MaxX <= d) return null;
                proj.Subtract(new Area(new Rectangle2D(projRect.MinX, projRect.MinY, d - projRect.MinX, projRect.Height)));
                projRect = proj.GetBounds();
            }
            d = pt0.Distance(viewP2);
            if (projRect.MinX > d) return null;
            d = pt0.Distance(viewP2);
            if (projRect.MaxX > d)
            {
                proj.Subtract(new Area(new Rectangle2D(d, projRect.MinY, projRect.MaxX - d, projRect.Height)));
                projRect = proj.GetBounds();
            }

            // The shape is moved to local coordinates, with its offset kept in Location and its
            // height taken from the clipped bounds.
            proj.Transform(AffineTransform.GetTranslateInstance(-projRect.MinX, -projRect.MinY));
            Transformed2DObject eTransformedArea = new Transformed2DObject(proj);
            eTransformedArea.Shape.Set(proj);
            eTransformedArea.Location = new Point2D(projRect.MinX, projRect.MinY);
            eTransformedArea.Height = projRect.Height;
            return eTransformedArea;
        }
        /// <summary>
        /// Returns true when the range from x to x+w along the view lies inside the stretch that
        /// starts at item index. The stretch can grow with the lengths of the following items for
        /// as long as they show the same face. For example, an item starting at 100 with length 200
        /// covers up to 300, so x 150 with w 100 fits. With x 250 and w 100, a next same-face item
        /// of length 80 extends the stretch to 380, and the range fits.
        /// </summary>
        private static bool _throughArea(double x, double w, int index, StreightLine2D viewLine, List<ElevationViewFloorDataItem> projectionData)
        {
            // A range that starts before the view start, or before this item's start, is refused.
            if (x < 0) return false;
            Point2D pt = viewLine.Project(projectionData[index].ViewSegment.P1);
            double d1 = pt.Distance(viewLine.P1);
            if (d1 > x) return false;
            double length = projectionData[index].ViewSegment.P1.Distance(projectionData[index].ViewSegment.P2);
            if (d1 + length >= x + w) return true;
            d1 += length;
            for (int i = index + 1; i < projectionData.Count; i++)
            {
                // A different face ends the run, since an opening cannot continue across another
                // wall's stretch.
                if (projectionData[index].Face != projectionData[i].Face) return false;
                length = projectionData[i].ViewSegment.P1.Distance(projectionData[i].ViewSegment.P2);
                d1 += length;
                if (d1 >= x + w) return true;
            }
            return false;
        }
        /// <summary>
        /// Scans the list in a straight line and compares each entry's Aperture with ==.
        /// </summary>
        public static bool ExistsAperture(List<ApertureOnFace> apertures, Aperture aperture)
        {
            foreach (ApertureOnFace apoF in apertures)
            {
                if (apoF.Aperture == aperture) return true;
            }
            return false;
        }

        /// <summary>
        /// Projects each face's surface onto the view plane and stores the result in
        /// WallShapeProjection. When the projection is more than 5 wider than the item's view
        /// segment, the parts outside the segment are cut off. A roof bevel on a wall face is also
        /// projected: its ends are trimmed to the wall on the first and last items, and the strip
        /// below the view ends' bevel height is kept in CutRoofBevelShapeProjection.
        /// </summary>
        public static void CalculateWallShapes(List<ElevationViewFloorDataItem> projectionData)
        {
            if (projectionData == null || projectionData.Count == 0) return;
            Plane plane = GetProjectionPlane(projectionData[0].ViewSegment);
            for (int i = 0; i < projectionData.Count; i++)
            {
                ElevationViewFloorDataItem dataItem = projectionData[i];
                ConstructionFace face = dataItem.Face;
                if (face == null) continue;
                // FullArea is used when present, otherwise the region's Area.
                Area proj = plane.Project2(face.Surface.MainRegion.FullArea ?? face.Surface.MainRegion.Area, face.Surface);
                Rectangle2D rect = proj.GetBounds();
                if (rect.Width - dataItem.ViewSegment.Length > 5)
                {
                    Point2D pts = face.GlobalStartPoint;
                    Point2D pte = face.GlobalEndPoint;
                    pts = dataItem.ViewSegment.Project(pts);
                    pte = dataItem.ViewSegment.Project(pte);
                    Vector2D v = new Vector2D(pts, pte);
                    Vector2D vw = new Vector2D(dataItem.ViewSegment.P1, dataItem.ViewSegment.P2);
                    double summ = v * vw;
                    // Face ends are projected onto the segment. des1 and des2 measure the overhang
                    // beyond the segment ends. When the face runs against the view (negative dot
                    // product), the pairs are matched crosswise and then swapped, so that des1
                    // always belongs to the left end at P1 and des2 to the right end at P2.
                    double des1 = summ < 0 ? pts.Distance(dataItem.ViewSegment.P2) : pts.Distance(dataItem.ViewSegment.P1);
                    double des2 = summ < 0 ? pte.Distance(dataItem.ViewSegment.P1) : pte.Distance(dataItem.ViewSegment.P2);
                    if (summ < 0)
                    {
                        double tmp = des1;
                        des1 = des2;
                        des2 = tmp;
                    }
                    // Cuts of 1 or less are ignored. Each cut is a rectangle from height 0 up to
                    // the construction height.
                    if (des1 > 1)
                    {
                        Rectangle2D r = new Rectangle2D(rect.MinX, 0, des1, face.Construction.Height);
                        proj.Subtract(new Area(r));
                        // Bounds are recomputed after the left cut, so the right cut is measured
                        // from the new right edge.
                        rect = proj.GetBounds();
                    }
                    if (des2 > 1)
                    {
                        Rectangle2D r = new Rectangle2D(rect.MinX + rect.Width - des2, 0, des2, face.Construction.Height);
                        proj.Subtract(new Area(r));
                    }
                }
                dataItem.WallShapeProjection = proj;

                WallFace wallFace = face as WallFace;
                if (wallFace != null && wallFace.Wall.RoofBevel.IsAvailable)
                {
                    face = wallFace.Wall.RoofBevel.BottomFace;
                    proj = new Area();
                    proj.Add(plane.Project2(face.Surface.MainRegion.Area, face.Surface));
                    // Only the outer items clip the bevel. The first item removes the part left of
                    // the wall projection, and the last removes the part to its right. With a
                    // single item, only the left clip runs.
                    if (i == 0)
                    {
                        rect = dataItem.WallShapeProjection.GetBounds();
                        Rectangle2D projRect = proj.GetBounds();
                        Rectangle2D rrect = new Rectangle2D(projRect.MinX, projRect.MinY, rect.MinX - projRect.MinX, projRect.Height);
                        proj.Subtract(new Area(rrect));
                    }
                    else if (i == projectionData.Count - 1)
                    {
                        rect = dataItem.WallShapeProjection.GetBounds();
                        Rectangle2D projRect = proj.GetBounds();
                        Rectangle2D rrect = new Rectangle2D(rect.MaxX, projRect.MinY, projRect.MaxX - rect.MaxX, projRect.Height);
                        proj.Subtract(new Area(rrect));
                    }

                    Point3D viewVectorPtStart = new Point3D(dataItem.ViewSegment.P1, 0);
                    Point3D viewVectorPtEnd = new Point3D(dataItem.ViewSegment.P2, 0);
                    // Vertical lines through the view segment ends are intersected with the bevel
                    // plane. Projected onto the view plane, the Y of these points is the bevel
                    // height at each end.
                    Point3D ptInter1 = ((PlaneSurface)face.Surface).GlobalPlane.Intersect(viewVectorPtStart, Vector3D.OrtZ);
                    Point3D ptInter2 = ((PlaneSurface)face.Surface).GlobalPlane.Intersect(viewVectorPtEnd, Vector3D.OrtZ);
                    Point2D prStart = plane.Project(ptInter1);
                    Point2D prEnd = plane.Project(ptInter2);

                    Rectangle2D rectRB = proj.GetBounds();
                    double h1 = Math.Max(prStart.Y, prEnd.Y);
                    // The cut is stored only when h1 falls strictly inside the bevel's vertical
                    // range. For example, with bounds from 2400 to 3000 and h1 at 2700, the strip
                    // from 2400 to 2700 is kept. With h1 at 3000, the strip would be the full 600,
                    // no cut is made, and CutRoofBevelShapeProjection is left untouched.
                    if (h1 > rectRB.MinY && h1 - rectRB.MinY < rectRB.Height)
                    {
                        Rectangle2D cr = new Rectangle2D(rectRB.X, rectRB.Y, rectRB.Width, h1 - rectRB.MinY);
                        Area cut = (Area)proj.Copy();
                        cut.Intersect(new Area(cr));
                        dataItem.CutRoofBevelShapeProjection = cut;
                    }
                    dataItem.RoofBevelShapeProjection = proj;
                }
            }
        }

        /// <summary>
        /// For each view segment, collects the wall face lines that lie in front of it. Straight
        /// faces count as one line, and other shapes are flattened into lines by ShapeTools. Each
        /// line is recorded at the points where its ends project onto the segment, and the points
        /// are sorted from the segment start and swept by _calculateViewAreas into items.
        /// </summary>
        public static List<ElevationViewFloorDataItem> CalculateElevationViewFloorData(List<Segment2D> segments)
        {
            List<ElevationViewFloorDataItem> list = new List<ElevationViewFloorDataItem>();
            if (segments == null || segments.Count == 0) return list;
            foreach (Segment2D segment in segments)
            {
                Vector2D viewV = new Vector2D(segment.P1, segment.P2);
                viewV.Normalize();
                // vn is the unit normal of the view scaled to a million, used as a long ray that
                // looks from the segment toward the walls.
                Vector2D vn = viewV.Normal() * 1000000;
                List<Tuple<Point2D, List<Tuple<ConstructionFace, Segment2D>>>> resultIntersects = new List<Tuple<Point2D, List<Tuple<ConstructionFace, Segment2D>>>>();

                foreach (ConstructionFace face in Get.CurRoom.WallFaces)
                {
                    if (face.Shape is Line2D)
                    {
                        Point2D pt1 = face.GlobalStartPoint;
                        Point2D pt2 = face.GlobalEndPoint;
                        _processFaceShape(face, pt1, pt2, segment, viewV, vn, resultIntersects);
                    }
                    else
                    {
                        foreach (Line2D line in ShapeTools.CreateLinesFromShape(face.Shape, face.Construction.GetMatrix2D(), 10))
                        {
                            Point2D pt1 = line.GetP1();
                            Point2D pt2 = line.GetP2();
                            _processFaceShape(face, pt1, pt2, segment, viewV, vn, resultIntersects);
                        }
                    }
                }
                _sortIntersects(resultIntersects, segment.P1);
                list.AddRange(_calculateViewAreas(segment, resultIntersects, vn));
            }
            // Items with no area at the start and end are removed, so the list begins and ends
            // with a visible wall. Gaps in the middle stay, and a segment that sees no wall yields
            // no items at all.
            for (; list.Count > 0; )
            {
                if (list[0].Area == null) list.RemoveAt(0); else break;
            }
            for (; list.Count > 0; )
            {
                if (list[list.Count - 1].Area == null) list.RemoveAt(list.Count - 1); else break;
            }
            return list;
        }

        /// <summary>
        /// Sweeps the sorted event points. currentIntersect holds the face lines spanning the
        /// current position, and toGo is the line nearest along vn, found by
        /// _getMinimumDistanceLine. When the nearest line changes or ends, the span since spStart
        /// is emitted as an item with a plan polygon. Spans with no line in view become items with
        /// no face and no area.
        /// </summary>
        private static IEnumerable<ElevationViewFloorDataItem> _calculateViewAreas(Segment2D segment, List<Tuple<Point2D, List<Tuple<ConstructionFace, Segment2D>>>> resultIntersects, Vector2D vn)
        {
            Point2D placeHolderPoint = default(Point2D);
            List<ElevationViewFloorDataItem> list = new List<ElevationViewFloorDataItem>();
            // With no wall in front, the whole segment is a single empty item, which the caller
            // then strips.
            if (resultIntersects.Count == 0)
            {
                list.Add(new ElevationViewFloorDataItem(segment, null, null));
                return list;
            }
            List<Tuple<ConstructionFace, Segment2D>> currentIntersect = new List<Tuple<ConstructionFace, Segment2D>>();
            Tuple<ConstructionFace, Segment2D> toGo = null;
            Point2D tPoint = Point2D.NaN;
            Point2D spStart = Point2D.NaN;

            // An empty item covers the part before the first event, unless the first event is
            // within 0.01 of the segment start.
            if (!segment.P1.Equals(resultIntersects[0].Item1, 0.01))
            {
                list.Add(new ElevationViewFloorDataItem(new Segment2D(segment.P1, resultIntersects[0].Item1), null, null));
            }

            for (int i = 0; i < resultIntersects.Count; i++)
            {
                Point2D pt = resultIntersects[i].Item1;
                if (i == 0)
                {
                    Tuple<Tuple<ConstructionFace, Segment2D>, Point2D> minT = _getMinimumDistanceLine(pt, vn, resultIntersects[i].Item2);
                    toGo = minT.Item1;
                    tPoint = minT.Item2;
                    currentIntersect.AddRange(resultIntersects[i].Item2);
                    spStart = pt;
                    continue;
                }
                foreach (Tuple<ConstructionFace, Segment2D> e in resultIntersects[i].Item2)
                {
                    // A line listed at an event either starts or ends there, so its presence in
                    // the active set is toggled.
                    int indx = _getIndexOfIntersect(currentIntersect, e);
                    if (indx != -1)
                    {
                        currentIntersect.RemoveAt(indx);
                    }
                    else
                    {
                        currentIntersect.Add(e);
                    }
                }

                if (toGo != null)
                {
                    // placeHolderPoint is where the ray from the current point hits the currently
                    // visible line.
                    new Segment2D(pt, vn).CrossedWith(toGo.Item2, out placeHolderPoint, true);
                    int indz = _getIndexOfIntersect(resultIntersects[i].Item2, toGo);
                    // If the visible line ends here, it is dropped from the event list and the
                    // span closes. Otherwise the span closes only when a line starting here is
                    // closer than the visible one.
                    if (indz != -1)
                    {
                        resultIntersects[i].Item2.RemoveAt(indz);
                    }
                    else
                    {
                        double length1 = pt.Distance(placeHolderPoint);
                        Tuple<Tuple<ConstructionFace, Segment2D>, Point2D> minTP = _getMinimumDistanceLine(pt, vn, resultIntersects[i].Item2);
                        if (minTP != null)
                        {
                            double length2 = pt.Distance(minTP.Item2);
                            // Continuing skips the emit and the reset below, so the current span
                            // and its start carry on to the next event.
                            if (length1 < length2) continue;
                        }
                        else if (resultIntersects[i].Item2.Count > 0)
                        {
                            continue;
                        }
                    }
                    // The polygon runs from the previous hit on the wall to the current hit, down
                    // to the view segment, and back to the span start. A corner is skipped when it
                    // coincides within 0.01 with the next one, such as when a wall touches the
                    // segment.
                    GeneralPath gp = new GeneralPath();
                    gp.MoveTo(tPoint);
                    gp.LineTo(placeHolderPoint);
                    if (!placeHolderPoint.Equals(pt, 0.01)) gp.LineTo(pt);
                    if (!tPoint.Equals(spStart, 0.01)) gp.LineTo(spStart);
                    gp.ClosePath();
                    list.Add(new ElevationViewFloorDataItem(new Segment2D(spStart, pt), toGo.Item1, gp));
                }
                else
                {
                    list.Add(new ElevationViewFloorDataItem(new Segment2D(spStart, pt), null, null));
                }

                // Only lines still active stay on this event. If any remain, they are lines that
                // start here and are preferred for the next nearest choice. Otherwise every active
                // line is searched.
                for (int j = resultIntersects[i].Item2.Count - 1; j >= 0; j--)
                {
                    if (_getIndexOfIntersect(currentIntersect, resultIntersects[i].Item2[j]) == -1)
                    {
                        resultIntersects[i].Item2.RemoveAt(j);
                    }
                }
                List<Tuple<ConstructionFace, Segment2D>> currentIntersect1 = resultIntersects[i].Item2.Count > 0 ? resultIntersects[i].Item2 : currentIntersect;
                if (i != resultIntersects.Count - 1 && currentIntersect1.Count > 0)
                {
                    Tuple<Tuple<ConstructionFace, Segment2D>, Point2D> minT = _getMinimumDistanceLine(pt, vn, currentIntersect1);
                    toGo = minT.Item1;
                    tPoint = minT.Item2;
                    spStart = pt;
                }
                else
                {
                    toGo = null;
                    tPoint = pt;
                    spStart = pt;
                }
            }
            // An empty item covers the part after the last event, unless the last event is within
            // 0.01 of the segment end.
            if (!segment.P2.Equals(resultIntersects[resultIntersects.Count - 1].Item1, 0.01))
            {
                list.Add(new ElevationViewFloorDataItem(new Segment2D(resultIntersects[resultIntersects.Count - 1].Item1, segment.P2), null, null));
            }

            return _removeDuplicate(list);

        }

        /// <summary>
        /// Merges neighbouring items that show the same face and whose segments meet within 1e-6.
        /// Their polygons are appended into one cloned path. Items without an area never merge.
        /// Closed spans shorter than 0.001 are dropped, but the last span is always added. Lists of
        /// fewer than two items are returned as they are.
        /// </summary>
        private static IEnumerable<ElevationViewFloorDataItem> _removeDuplicate(List<ElevationViewFloorDataItem> list)
        {
            if (list.Count < 2) return list;
            List<ElevationViewFloorDataItem> mergedItems = new List<ElevationViewFloorDataItem>();
            GeneralPath gp = null;
            Point2D lastPt = Point2D.NaN;
            ElevationViewFloorDataItem lastItem = null;
            foreach (ElevationViewFloorDataItem item in list)
            {
                if (lastItem == null)
                {
                    lastItem = item;
                    gp = item.Area == null ? null : item.Area.Clone();
                    lastPt = item.ViewSegment.P2;
                    continue;
                }
                if (gp != null && lastItem.Face == item.Face && lastPt.Equals(item.ViewSegment.P1, 1e-6))
                {
                    gp.Append(item.Area, true);
                    lastPt = item.ViewSegment.P2;
                    continue;
                }
                else
                {
                    if (lastItem.ViewSegment.P1.Distance(lastPt) > 0.001)
                    {
                        mergedItems.Add(new ElevationViewFloorDataItem(new Segment2D(lastItem.ViewSegment.P1, lastPt), lastItem.Face, gp));
                    }
                    lastItem = item;
                    gp = item.Area == null ? null : item.Area.Clone();
                    lastPt = item.ViewSegment.P2;
                }
            }
            mergedItems.Add(new ElevationViewFloorDataItem(new Segment2D(lastItem.ViewSegment.P1, lastPt), lastItem.Face, gp));
            return mergedItems;
        }

        /// <summary>
        /// Returns the line whose hit along the ray from pt in direction vn is nearest, with that
        /// hit point, or null for an empty list. When two lines are within 1e-3 of each other, a
        /// parallel ray one unit aside decides which is nearer there. This separates walls that
        /// meet exactly at the current point.
        /// </summary>
        private static Tuple<Tuple<ConstructionFace, Segment2D>, Point2D> _getMinimumDistanceLine(Point2D pt, Vector2D vn, IEnumerable<Tuple<ConstructionFace, Segment2D>> currentIntersect)
        {
            double minDistance = double.MaxValue;
            Segment2D vseg = new Segment2D(pt, vn);
            Tuple<Tuple<ConstructionFace, Segment2D>, Point2D> toGoP = null;
            Point2D spRes = default(Point2D);
            Point2D spResD = default(Point2D);
            foreach (Tuple<ConstructionFace, Segment2D> eis in currentIntersect)
            {
                Segment2D curLine = (Segment2D)eis.Item2;
                vseg.CrossedWith(curLine, out spRes, true);
                double d = pt.Distance(spRes);
                if (Math.Abs(minDistance - d) < 1e-3 && toGoP != null)
                {
                    Vector2D vn2 = -vn.Normal();
                    vn2.Normalize();
                    Segment2D vseg2 = new Segment2D((Point2D)(pt + vn2), vn);
                    vseg2.CrossedWith(curLine, out spResD, true);
                    if (!spResD.IsNaN())
                    {
                        double distD = ((Point2D)(pt + vn2)).Distance(spResD);
                        vseg2.CrossedWith(toGoP.Item1.Item2, out spResD, true);
                        double distMin;
                        if (!spResD.IsNaN())
                        {
                            distMin = ((Point2D)(pt + vn2)).Distance(spResD);
                            if (distD < distMin)
                            {
                                toGoP = new Tuple<Tuple<ConstructionFace, Segment2D>, Point2D>(eis, spRes);
                                // After a tie is decided by the side ray, the stored distance is
                                // the one measured on that side ray.
                                minDistance = distD;
                            }
                        }

                    }
                }
                else if (minDistance > d)
                {
                    toGoP = new Tuple<Tuple<ConstructionFace, Segment2D>, Point2D>(eis, spRes);
                    minDistance = d;
                }
            }
            return toGoP;
        }

        /// <summary>
        /// Finds an entry with the same face and exactly equal segment ends in the same order. A
        /// reversed segment is not a match. Returns the first match, or -1.
        /// </summary>
        internal static int _getIndexOfIntersect(List<Tuple<ConstructionFace, Segment2D>> l, Tuple<ConstructionFace, Segment2D> i1)
        {
            for (int i = 0; i < l.Count; i++)
            {
                if (l[i].Item1 == i1.Item1)
                {
                    Segment2D s1 = l[i].Item2;
                    if (s1.P1.Equals(i1.Item2.P1))
                    {
                        if (s1.P2.Equals(i1.Item2.P2))
                        {
                            return i;
                        }
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Clips the face line to the region the view segment can see, then projects its ends onto
        /// the segment. Lines that shrink below 0.01 there are dropped. The line is added to the
        /// event at each projected end, and a new event is created for an end that has none. Each
        /// surviving line is therefore recorded under two distinct event points.
        /// </summary>
        internal static void _processFaceShape(ConstructionFace wallFace, Point2D pt1, Point2D pt2, Segment2D segment, Vector2D viewV, Vector2D vn, List<Tuple<Point2D, List<Tuple<ConstructionFace, Segment2D>>>> resultIntersects)
        {
            if (!_updatePointToSeg(segment, viewV, ref pt1, ref pt2)) return;
            Point2D projectPt1;
            Point2D projectPt2;
            _projectPtsToSeg(segment, viewV, vn, ref pt1, ref pt2, out projectPt1, out projectPt2);

            if (projectPt1.Equals(projectPt2, 0.01)) return;
            bool foundStart = false;
            bool foundEnd = false;
            foreach (Tuple<Point2D, List<Tuple<ConstructionFace, Segment2D>>> e in resultIntersects)
            {
                if (foundStart && foundEnd) break;
                if (!foundStart)
                {
                    // Event points are matched with Equals without a tolerance argument.
                    if (e.Item1.Equals(projectPt1))
                    {
                        e.Item2.Add(new Tuple<ConstructionFace, Segment2D>(wallFace, new Segment2D(pt1, pt2)));
                        foundStart = true;
                    }
                }
                if (!foundEnd)
                {
                    if (e.Item1.Equals(projectPt2))
                    {
                        e.Item2.Add(new Tuple<ConstructionFace, Segment2D>(wallFace, new Segment2D(pt1, pt2)));
                        foundEnd = true;
                    }
                }
            }
            if (!foundStart)
            {
                resultIntersects.Add(new Tuple<Point2D, List<Tuple<ConstructionFace, Segment2D>>>(projectPt1, new List<Tuple<ConstructionFace, Segment2D>>() { new Tuple<ConstructionFace, Segment2D>(wallFace, new Segment2D(pt1, pt2)) }));
            }
            if (!foundEnd)
            {
                resultIntersects.Add(new Tuple<Point2D, List<Tuple<ConstructionFace, Segment2D>>>(projectPt2, new List<Tuple<ConstructionFace, Segment2D>>() { new Tuple<ConstructionFace, Segment2D>(wallFace, new Segment2D(pt1, pt2)) }));
            }
        }

        /// <summary>
        /// Projects both ends onto the line. An end whose projection lies past P2 along viewV is
        /// pulled back to P2, or one lying before P1 is pulled back to P1. The face point is moved
        /// to where the ray from that end along vn crosses the face line. On each side only the
        /// first end found is clamped, because of the else branches.
        /// </summary>
        private static void _projectPtsToSeg(StreightLine2D l, Vector2D viewV, Vector2D vn, ref Point2D pt1, ref Point2D pt2, out Point2D projectPt1, out Point2D projectPt2)
        {
            projectPt1 = l.Project(pt1);
            projectPt2 = l.Project(pt2);
            if ((new Vector2D(l.P2, projectPt1) * viewV) > 0)
            {
                projectPt1 = l.P2;
                new Segment2D(projectPt1, vn).CrossedWith(new Segment2D(pt1, pt2), out pt1, true);
            }
            else if ((new Vector2D(l.P2, projectPt2) * viewV) > 0)
            {
                projectPt2 = l.P2;
                new Segment2D(projectPt2, vn).CrossedWith(new Segment2D(pt1, pt2), out pt2, true);
            }

            if ((new Vector2D(l.P1, projectPt1) * viewV) < 0)
            {
                projectPt1 = l.P1;
                new Segment2D(projectPt1, vn).CrossedWith(new Segment2D(pt1, pt2), out pt1, true);
            }
            else if ((new Vector2D(l.P1, projectPt2) * viewV) < 0)
            {
                projectPt2 = l.P1;
                new Segment2D(projectPt2, vn).CrossedWith(new Segment2D(pt1, pt2), out pt2, true);
            }
        }

        /// <summary>
        /// Orders events by distance from pt, nearest first. d1 follows the value swapped into slot
        /// i, so each pass leaves the minimum of the rest in place.
        /// </summary>
        internal static void _sortIntersects(List<Tuple<Point2D, List<Tuple<ConstructionFace, Segment2D>>>> l, Point2D pt)
        {
            for (int i = 0; i < l.Count; i++)
            {
                double d1 = pt.Distance(l[i].Item1);
                for (int j = i + 1; j < l.Count; j++)
                {
                    double d2 = pt.Distance(l[j].Item1);
                    if (d1 > d2)
                    {
                        Tuple<Point2D, List<Tuple<ConstructionFace, Segment2D>>> temp = l[i];
                        l[i] = l[j];
                        l[j] = temp;
                        d1 = d2;
                    }
                }
            }
        }

        /// <summary>
        /// Restricts a face line to the part the view segment can see and returns false when none
        /// is left. The parameter named vn receives the view direction here. Lines that run along
        /// that direction are edge-on and refused. Lines wholly behind the segment, wholly past P2,
        /// or wholly before P1 are refused as well.
        /// </summary>
        private static bool _updatePointToSeg(Segment2D s, Vector2D vn, ref Point2D pt1, ref Point2D pt2)
        {
            Vector2D v = new Vector2D(pt1, pt2);
            v.Normalize();
            Vector2D vn1 = v.Normal();
            Vector2D vn2 = vn.Normal();
            // vn1 and vn2 are the normals of the face line and of the view. Their dot product is
            // zero when the face runs straight away from the segment.
            double r = Math.Abs(vn1 * vn2);
            if (r < 1e-8)
            {
                return false;
            }
            // d1 and d2 are the signed distances of the face ends in front of the view line, where
            // negative means behind it.
            double d1 = new Vector2D(s.P1, pt1) * vn2;
            double d2 = new Vector2D(s.P1, pt2) * vn2;
            if (d1 < 0 && d2 < 0) return false;
            if (new Vector2D(s.P2, pt1) * vn > 0 && new Vector2D(s.P2, pt2) * vn > 0) return false;
            if (new Vector2D(s.P1, pt1) * vn < 0 && new Vector2D(s.P1, pt2) * vn < 0) return false;
            Vector2D vn3 = vn2 * 1000000;
            // When the face crosses the view line, its behind end is replaced by the crossing with
            // the segment. If the crossing is off the segment, the face is instead cut by long
            // rays from P1 and P2. With two hits, the face keeps only the part between them, in
            // its own direction. With one hit, only the behind end moves. With none, the face is
            // refused.
            if (d1 * d2 < 0)
            {
                Point2D ip = default(Point2D);
                if (!new Segment2D(pt1, pt2).CrossedWith(s, out ip, true))
                {
                    Point2D ip2 = default(Point2D);
                    if (!new Segment2D(pt1, pt2).CrossedWith(new Segment2D(s.P1, vn3), out ip2, true))
                    {
                        ip2 = Point2D.NaN;
                    }
                    Point2D ip3 = default(Point2D);
                    if (!new Segment2D(pt1, pt2).CrossedWith(new Segment2D(s.P2, vn3), out ip3, true))
                    {
                        ip3 = Point2D.NaN;
                    }
                    if (!ip2.IsNaN() && !ip3.IsNaN())
                    {
                        if ((new Vector2D(ip2, ip3) * v) > 0)
                        {
                            pt1 = ip2;
                            pt2 = ip3;
                        }
                        else
                        {
                            pt1 = ip3;
                            pt2 = ip2;
                        }
                    }
                    else
                    {
                        ip = ip2.IsNaN() ? ip3 : ip2;
                        if (!ip.IsNaN())
                        {
                            if (d1 < 0) pt1 = ip;
                            else pt2 = ip;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    if (d1 < 0)
                    {
                        pt1 = ip;
                    }
                    else
                    {
                        pt2 = ip;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Finds the wall face that crosses the line nearest to its P1 and returns the crossing
        /// point, or NaN and null when nothing crosses. Walls nearly parallel to the line are
        /// skipped. A later crossing replaces the stored one only if it is more than 1 unit closer,
        /// so near ties keep the first face found.
        /// </summary>
        private static void _calcHighestPoint(StreightLine2D viewLine, out Point2D ptHigh, out ConstructionFace highFace)
        {
            ptHigh = Point2D.NaN;
            highFace = null;
            Segment2D sViewLine = new Segment2D(viewLine);
            foreach (ConstructionFace wallFace in Get.CurRoom.WallFaces)
            {
                Segment2D sWallFace = new Segment2D(wallFace.GlobalStartPoint, wallFace.GlobalEndPoint);
                if (Math.Abs(sWallFace.Vector * sViewLine.Vector.Normal()) < 1e-3) continue;
                Point2D crossPt = default(Point2D);
                if (!sWallFace.CrossedWith(sViewLine, out crossPt, true)) continue;

                if (ptHigh.IsNaN())
                {
                    ptHigh = crossPt;
                    highFace = wallFace;
                }
                else
                {
                    double d1 = sViewLine.P1.Distance(crossPt);
                    double d0 = sViewLine.P1.Distance(ptHigh);
                    if (Math.Abs(d1 - d0) > 1 && d1 < d0)
                    {
                        ptHigh = crossPt;
                        highFace = wallFace;
                    }
                }
            }
        }

        /// <summary>
        /// Groups the room's wall faces by Direction. A face joins the first group whose vector has
        /// a dot product of 1 with it, within 1e-6. Faces of length 1 or less are skipped, and
        /// opposite directions form separate groups.
        /// </summary>
        private static IEnumerable<List<ConstructionFace>> _sortWallsOnDirection()
        {
            List<Tuple<Vector2D, List<ConstructionFace>>> result = new List<Tuple<Vector2D, List<ConstructionFace>>>();
            foreach (ConstructionFace wallFace in Get.CurRoom.WallFaces)
            {
                if (wallFace.GlobalStartPoint.Equals(wallFace.GlobalEndPoint, 1)) continue;
                Vector2D vector = wallFace.Direction;
                bool newDirection = true;
                foreach (Tuple<Vector2D, List<ConstructionFace>> e in result)
                {
                    if (Math.Abs(e.Item1 * vector - 1) < 1e-6)
                    {
                        e.Item2.Add(wallFace);
                        newDirection = false;
                        break;
                    }
                }
                if (newDirection)
                {
                    result.Add(new Tuple<Vector2D, List<ConstructionFace>>(vector, new List<ConstructionFace>() { wallFace }));
                }
            }
            return result.Select<Tuple<Vector2D, List<ConstructionFace>>, List<ConstructionFace>>(p => p.Item2).ToList();
        }

        /// <summary>
        /// Projects every face's start and end onto a line parallel to the first face and 1e7
        /// behind it. Faces are grouped at each projected point, using a tolerance of 0.01. The
        /// list must not be empty, since faces[0] sets the reference line.
        /// </summary>
        private static List<Tuple<Point2D, List<ConstructionFace>>> _findOnPlanSequences(List<ConstructionFace> faces)
        {
            List<Tuple<Point2D, List<ConstructionFace>>> result = new List<Tuple<Point2D, List<ConstructionFace>>>();
            Vector2D n = faces[0].Normal;
            double distance = 1e7;
            StreightLine2D l = new StreightLine2D(faces[0].GlobalStartPoint - distance * n, faces[0].GlobalEndPoint - distance * n);
            foreach (ConstructionFace wallFace in faces)
            {
                _addFaceToSequences(l.Project(wallFace.GlobalStartPoint), wallFace, result);
                _addFaceToSequences(l.Project(wallFace.GlobalEndPoint), wallFace, result);
            }
            return result;
        }

        private static void _addFaceToSequences(Point2D pt, ConstructionFace face, List<Tuple<Point2D, List<ConstructionFace>>> sequences)
        {
            foreach (Tuple<Point2D, List<ConstructionFace>> e in sequences)
            {
                if (e.Item1.Equals(pt, 0.01))
                {
                    e.Item2.Add(face);
                    return;
                }
            }
            sequences.Add(new Tuple<Point2D, List<ConstructionFace>>(pt, new List<ConstructionFace>() { face }));
        }

        /// <summary>
        /// Sorts the points along the first face's direction, with the point furthest back first. A
        /// later point is swapped forward whenever it lies behind the current one.
        /// </summary>
        private static void _orderSequences(List<Tuple<Point2D, List<ConstructionFace>>> sequences)
        {
            Vector2D wallDirection = sequences[0].Item2[0].Direction;
            for (int i = 0; i < sequences.Count; i++)
            {
                for (int j = i + 1; j < sequences.Count; j++)
                {
                    double s = new Vector2D(sequences[i].Item1, sequences[j].Item1) * wallDirection;
                    if (s < 0)
                    {
                        Tuple<Point2D, List<ConstructionFace>> temp = sequences[j];
                        sequences[j] = sequences[i];
                        sequences[i] = temp;
                    }
                }
            }
        }

        #region Visible walls
        
        /// <summary>
        /// Returns one list of view segments for each wall direction group, in the order the groups
        /// were formed.
        /// </summary>
        public static List<List<Segment2D>> CalculateSegments()
        {
            List<List<Segment2D>> result = new List<List<Segment2D>>();
            foreach (List<ConstructionFace> wallFaces in _sortWallsOnDirection())
            {
                result.Add(_calculateVisibleWalls(wallFaces));
            }
            return result;
        }

        /// <summary>
        /// Removes faces of length 1 or less from the passed list and walks the ordered sequence
        /// points. Between neighbouring points it chooses the face to show, and each shown stretch
        /// becomes a view segment from _shiftLine at offset 800. A face that continues past a point
        /// keeps its stretch open until its own end point is reached.
        /// </summary>
        private static List<Segment2D> _calculateVisibleWalls(List<ConstructionFace> wallFaces)
        {
            for (int i=wallFaces.Count-1; i>=0; i--)
            {
                if (wallFaces[i].GlobalStartPoint.Equals(wallFaces[i].GlobalEndPoint, 1))
                {
                    wallFaces.RemoveAt(i);
                }
            }
            if (wallFaces.Count == 0) return new List<Segment2D>();
            Vector2D viewingVector = wallFaces[0].Direction;
            List<Tuple<Point2D, List<ConstructionFace>>> sequences = _findOnPlanSequences(wallFaces);
            _orderSequences(sequences);
            List<Segment2D> result = new List<Segment2D>();
            Point2D start = Point2D.NaN;
            Point2D sequenceStart = Point2D.NaN;
            double currentViewDistance = 0;
            ConstructionFace currentFace = null;
            for (int j = 0; j < sequences.Count; j++)
            {
                Point2D endSequence = sequences[j].Item1;
                List<ConstructionFace> faceList = sequences[j].Item2;

                // At the last point, the open stretch is closed. If no face is open, the nearest
                // face at this point is used, with its start placed length back from its end along
                // the view.
                if (j == sequences.Count - 1)
                {
                    double length = sequenceStart.Distance(endSequence);
                    if (currentFace == null)
                    {
                        currentFace = _getCurrentFace(endSequence, double.MaxValue, faceList);
                        start = currentFace.GlobalEndPoint - length * viewingVector;
                    }
                    result.Add(_shiftLine(currentFace, start, length, 800));
                    continue;
                }
                if (j > 0)
                {
                    // When the open face ends here, its stretch is emitted and the face is removed
                    // from this point's list, so it is not picked again below.
                    if ((currentFace != null) && faceList.Contains(currentFace))
                    {
                        result.Add(_shiftLine(currentFace, start, sequenceStart.Distance(endSequence), 800));
                        faceList.Remove(currentFace);
                    }
                    else
                    {
                        // A different face may only start showing when one of its ends is closer
                        // to this point than currentViewDistance. Without such a face, the loop
                        // moves on and the current state stays.
                        ConstructionFace toBePainted = _getCurrentFace(endSequence, currentViewDistance, faceList);
                        if (toBePainted == null) continue;
                        double length = sequenceStart.Distance(endSequence);
                        if (currentFace == null)
                        {
                            currentFace = toBePainted;
                            double distanceToStart = currentFace.GlobalStartPoint.Distance(endSequence);
                            double distanceToEnd = currentFace.GlobalEndPoint.Distance(endSequence);
                            Point2D realStartPoint = distanceToStart < distanceToEnd ? currentFace.GlobalStartPoint : currentFace.GlobalEndPoint;
                            start = realStartPoint - length * viewingVector;
                            currentViewDistance = realStartPoint.Distance(endSequence);
                            // When no face was open, the nearest face at this point is adopted. If
                            // it starts here, the stretch is left open rather than emitted.
                            if (realStartPoint == currentFace.GlobalStartPoint) continue;
                        }
                        result.Add(_shiftLine(currentFace, start, length, 800));
                        faceList.Remove(currentFace);
                    }
                }
                // Of the faces that remain at this point, the one whose start is nearest opens the
                // next stretch. With none left, the state is cleared.
                if (faceList.Count > 0)
                {
                    currentFace = _getCurrentFace(endSequence, faceList);
                    start = currentFace.GlobalStartPoint;
                    currentViewDistance = start.Distance(endSequence);
                    sequenceStart = endSequence;
                }
                else
                {
                    sequenceStart = endSequence;
                    currentFace = null;
                    start = Point2D.NaN;
                    currentViewDistance = double.MaxValue;
                }
            }
            return result;
        }

        /// <summary>
        /// Places the view segment in front of the face. d is half the distance from the face
        /// centre to the crossing found by probing along the face normal with length h. When
        /// nothing is found, d is h. For example, a crossing 3000 from the centre puts the segment
        /// 1500 off the face. The segment starts at sequenceStart and runs length along the face
        /// direction.
        /// </summary>
        private static Segment2D _shiftLine(ConstructionFace face, Point2D sequenceStart, double length, double h)
        {
            Vector2D v = face.Direction;
            Vector2D vhalf = v.Normal();
            Point2D c = (new Segment2D(face.GlobalStartPoint, face.GlobalEndPoint)).Center;
            Point2D pd;
            ConstructionFace crfF;
            _calcHighestPoint(new StreightLine2D(c - vhalf, -h * vhalf), out pd, out crfF);
            double d = h;
            if (crfF != null)
            {
                d = pd.Distance(c) / 2;
            }
            Point2D resultPoint = sequenceStart - d * vhalf;
            return new Segment2D(resultPoint, resultPoint + length * v);
        }

        /// <summary>
        /// Returns the face with the nearest end point to start, or null when the list is empty or
        /// that distance is not below maximumDistance.
        /// </summary>
        private static ConstructionFace _getCurrentFace(Point2D start, double maximumDistance, IEnumerable<ConstructionFace> faces)
        {
            ConstructionFace result = null;
            double distance = double.MaxValue;
            foreach (ConstructionFace wallFace in faces)
            {
                double d1 = start.Distance(wallFace.GlobalStartPoint);
                double d2 = start.Distance(wallFace.GlobalEndPoint);
                double md = Math.Min(d1, d2);
                if (md < distance)
                {
                    result = wallFace;
                    distance = md;
                }
            }
            if (distance < maximumDistance)
                return result;
            return null;
        }

        /// <summary>
        /// Returns the face whose start point is nearest to start. The list must hold at least one
        /// face, and a single face is returned without measuring.
        /// </summary>
        private static ConstructionFace _getCurrentFace(Point2D start, List<ConstructionFace> faces)
        {
            ConstructionFace result = faces[0];
            if (faces.Count == 1) return result;
            double distance = double.MaxValue;
            foreach (ConstructionFace wallFace in faces)
            {
                double d1 = start.Distance(wallFace.GlobalStartPoint);
                if (d1 < distance)
                {
                    distance = d1;
                    result = wallFace;
                }
            }
            return result;
        }
        #endregion
    }
}
