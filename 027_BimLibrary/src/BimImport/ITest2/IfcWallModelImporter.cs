/*
 * Converts IFC2x3 space and wall entities read through xBIM into plan-view FreeMural shapes,
 * wrapped in IfcSpaceInfo and IfcWallInfo records with a height. Both importers pick the body item
 * from the entity's representations and build a local-to-world matrix from its placement. They
 * then branch on geometry type: an extruded polyline, composite-curve or rectangle profile, and
 * for spaces also a faceted brep or a boolean clipping result. The BuildShape overloads and
 * BuildCurveShape push profile points through that matrix and keep only X and Y. An entity whose
 * geometry fits no branch, or whose processing throws, produces no record.
 */
using System;
using System.Collections.Generic;
using Xbim.Ifc;
using Priteza.IfcDataAccess;
using Xbim.IO;
using Xbim.Ifc2x3;
using Xbim.Ifc2x3.Interfaces;
using Xbim.Ifc2x3.DateTimeResource;
using Xbim.Ifc2x3.ExternalReferenceResource;
using Xbim.Ifc2x3.GeometricConstraintResource;
using Xbim.Ifc2x3.GeometricModelResource;
using Xbim.Ifc2x3.GeometryResource;
using Xbim.Ifc2x3.MaterialResource;
using Xbim.Ifc2x3.MeasureResource;
using Xbim.Ifc2x3.ProductExtension;
using Xbim.Ifc2x3.ProfileResource;
using Xbim.Ifc2x3.PropertyResource;
using Xbim.Ifc2x3.QuantityResource;
using Xbim.Ifc2x3.RepresentationResource;
using Xbim.Ifc2x3.TopologyResource;
using Xbim.Ifc2x3.UtilityResource;
using Priteza.Datamodel.Architect;
using Priteza.Repositories;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D;
using System.Linq;
using Xbim.Common;
using Priteza.Geom2D.Monitor;
using Priteza.Framework.UI.Tools.Transform;
using Xbim.Common.Geometry;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Layout.GraphicsItems;
using Math = System.Math;
using Priteza.Framework.UI.Tools.Util;

namespace BimImport.ITest2
{
    /// <summary>
    /// Holds no state besides LightFaceCollections, so one instance can serve both importers, but
    /// the composite-curve faces from different calls overwrite each other.
    /// </summary>
    public class IfcWallModelImporter
    {
        /// <summary>
        /// Set to the faces of the most recent composite-curve profile imported by either
        /// ImportSpace or ImportWalls; each later composite-curve import replaces it.
        /// </summary>
        private LightFaceCollection LightFaceCollections;

        /// <summary>
        /// Calls ImportSpace for each space in order and keeps only non-null results. A space with
        /// unsupported geometry or one that threw is left out, so the output can be shorter than
        /// the input and indexes need not line up.
        /// </summary>
        public List<IfcSpaceInfo> ImportSpaces(List<IIfcSpace> spaces)
        {
            var spaceInfoList = new List<IfcSpaceInfo>();
            foreach (var space in spaces)
            {
                IfcSpaceInfo newSpace = ImportSpace(space);
                if (newSpace != null)
                    spaceInfoList.Add(newSpace);
            }

            return spaceInfoList;
        }

        /// <summary>
        /// Returns null when there is no representation, when the geometry matches no branch, or
        /// when any step throws, since the whole body is inside the try.
        /// </summary>
        public IfcSpaceInfo ImportSpace(IIfcSpace space)
        {
            IfcSpaceInfo newspace = null;
            IfcExtrudedAreaSolid? sweptSolid = null;
            IfcFacetedBrep? facetedBrep = null;
            IfcPolyline? polyline = null;
            IfcBooleanResult? booleanRes = null; //IfcBooleanClippingResult
            try
            {
                // Spaces without any representation are skipped before any indexing.
                if (space.Representation == null) return null;
                // With more than one representation, the second one's first item is taken as the
                // body solid and the first one's first item as a polyline. With a single
                // representation, only that one is read as the body. An empty Items list throws
                // here and is absorbed by the catch.
                if (space.Representation.Representations.Count > 1)
                {
                    sweptSolid = space.Representation.Representations[1].Items[0] as IfcExtrudedAreaSolid;
                    facetedBrep = space.Representation.Representations[1].Items[0] as IfcFacetedBrep;
                    polyline = space.Representation.Representations[0].Items[0] as IfcPolyline;
                    booleanRes = space.Representation.Representations[1].Items[0] as IfcBooleanClippingResult;
                }
                else
                {
                    sweptSolid = space.Representation.Representations[0].Items[0] as IfcExtrudedAreaSolid;
                    facetedBrep = space.Representation.Representations[0].Items[0] as IfcFacetedBrep;
                }

                // A placement that is not an IfcLocalPlacement with a 3D axis placement makes
                // these casts null, and the next dereference throws into the catch.
                var localPlace = space.ObjectPlacement as IfcLocalPlacement;
                var relPlace = localPlace.RelativePlacement as IfcAxis2Placement3D;
                XbimMatrix3D localToWorld = relPlace.ToMatrix3D();
                // Without an explicit Axis, only the translation part of the placement matrix is
                // kept and any rotation or scale from it is dropped.
                if (relPlace.Axis == null)
                {
                    localToWorld.Decompose(out XbimVector3D sc, out XbimQuaternion rotQ, out XbimVector3D t);
                    localToWorld = XbimMatrix3D.CreateTranslation(t);
                }

                IfcArbitraryClosedProfileDef? arbSec = null;
                IfcRectangleProfileDef? rect = null;
                IfcClosedShell? closedShell = null;
                // The branches below form one else-if chain, so a swept solid always wins; the
                // brep and boolean cases are reached only when it is absent.
                if (sweptSolid != null)
                {
                    arbSec = ((IfcSweptAreaSolid)sweptSolid).SweptArea as IfcArbitraryClosedProfileDef;
                    rect = ((IfcSweptAreaSolid)sweptSolid).SweptArea as IfcRectangleProfileDef;
                }
                else if (facetedBrep != null)
                {
                    closedShell = facetedBrep.Outer;
                }

                if (arbSec != null)
                {
                    var polyLine = arbSec.OuterCurve as IfcPolyline;
                    var compCurve = arbSec.OuterCurve as IfcCompositeCurve;
                    // The profile's own Position matrix is combined with the placement so profile
                    // coordinates are carried into world space before projection.
                    var localMatrix = ((IfcSweptAreaSolid)sweptSolid).Position.ToMatrix3D();
                    localMatrix.Decompose(out XbimVector3D sc, out XbimQuaternion rotQ, out XbimVector3D t2);
                    localToWorld = localMatrix * localToWorld;
                    if (polyLine != null)
                    {
                        var shape = BuildShape(polyLine, localToWorld);
                        var mural = new FreeMural(shape);
                        mural.Height = sweptSolid.Depth;
                        IfcSpaceInfo spaceInfo = new IfcSpaceInfo(space, mural, sweptSolid.Depth);
                        newspace = spaceInfo;
                    }
                    else if (compCurve != null)
                    {
                        // Composite curves become arc and line faces instead of a single path.
                        // FacesHelper then merges those faces into an Area, and the same faces are
                        // kept in LightFaceCollections.
                        LightFaceCollection? faces = BuildCurveShape(compCurve, localToWorld);
                        LightFaceCollections = faces;
                        Area shape = FacesHelper.PrepareFacesShapes(faces);
                        var mural = new FreeMural(shape, false);
                        mural.Height = sweptSolid.Depth;
                        IfcSpaceInfo spaceInfo = new IfcSpaceInfo(space, mural, sweptSolid.Depth);
                        newspace = spaceInfo;
                    }
                }
                else if (rect != null)
                {
                    // The rectangle is built around the profile's Position location in BuildShape
                    // and then moved only by localToWorld.
                    XbimMatrix3D localMatrix = rect.Position.ToMatrix3D();
                    Area s = BuildShape((rect.Position.Location.XbimPoint3D()), rect.XDim, rect.YDim, localToWorld);
                    var mural = new FreeMural(s);
                    mural.Height = sweptSolid.Depth;
                    IfcSpaceInfo spaceInfo = new IfcSpaceInfo(space, mural, sweptSolid.Depth);
                    newspace = spaceInfo;
                }
                else if (closedShell != null)
                {
                    // Each face of the closed shell adds its outer polygon, projected to plan,
                    // into one shared path, so overlapping faces stack into a single Area.
                    GeneralPath generalPath = new GeneralPath();
                    foreach (var item in closedShell.CfsFaces)
                    {
                        // Only the first bound of each face is used, and it must be an
                        // IfcPolyLoop; any other bound type gives null and throws in BuildShape.
                        var outerbook = item.Bounds.FirstOrDefault();
                        var polyLoop = outerbook.Bound as IfcPolyLoop;
                        Area s = BuildShape(polyLoop, localToWorld);
                        generalPath.Append(s, false);
                    }
                    var mural = new FreeMural(new Area(generalPath));
                    // A brep carries no extrusion depth, so a fixed height of 500.0 is used for
                    // both the mural and the record.
                    mural.Height = 500.0;
                    IfcSpaceInfo spaceInfo = new IfcSpaceInfo(space, mural, 500.0);
                    newspace = spaceInfo;
                }
                else if (booleanRes != null)
                {
                    // Only the first operand is used for the shape, and only when it is an
                    // extruded solid with a polyline outer curve. A composite-curve profile here
                    // leaves the result null.
                    var firstOperand = booleanRes.FirstOperand as IfcExtrudedAreaSolid;
                    var secondOperand = booleanRes.SecondOperand as IfcPolygonalBoundedHalfSpace;
                    if (firstOperand != null)
                    {
                        arbSec = ((IfcSweptAreaSolid)firstOperand).SweptArea as IfcArbitraryClosedProfileDef;
                        var polyLine = arbSec.OuterCurve as IfcPolyline;
                        var compCurve = arbSec.OuterCurve as IfcCompositeCurve;
                        var localMatrix = ((IfcSweptAreaSolid)firstOperand).Position.ToMatrix3D();
                        localMatrix.Decompose(out XbimVector3D sc, out XbimQuaternion rotQ, out XbimVector3D t2);
                        localToWorld = localMatrix * localToWorld;
                        if (polyLine != null)
                        {
                            var shape = BuildShape(polyLine, localToWorld);
                            var mural = new FreeMural(shape);
                            mural.Height = firstOperand.Depth;
                            IfcSpaceInfo spaceInfo = new IfcSpaceInfo(space, mural, firstOperand.Depth);
                            newspace = spaceInfo;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return newspace;
        }

        /// <summary>
        /// Mirrors ImportSpace for the body geometry, but handles only extruded-solid profiles. It
        /// also fills PreviewPoints from the first representation's polyline when one exists.
        /// </summary>
        public List<IfcWallInfo> ImportWalls(List<IIfcWall> walls)
        {
            var wallInfoList = new List<IfcWallInfo>();

            foreach (var wall in walls)
            {
                // The try sits inside the loop, so a wall that throws is skipped and the remaining
                // walls are still processed.
                try
                {
                    IfcExtrudedAreaSolid? sweptSolid = null;
                    IfcFacetedBrep? facetedBrep = null;
                    IfcPolyline? polyline = null;

                    // The faceted brep is read here, but no branch below uses it, so brep walls
                    // produce no record.
                    if (wall.Representation.Representations.Count > 1)
                    {
                        sweptSolid = wall.Representation.Representations[1].Items[0] as IfcExtrudedAreaSolid;
                        facetedBrep = wall.Representation.Representations[1].Items[0] as IfcFacetedBrep;
                        polyline = wall.Representation.Representations[0].Items[0] as IfcPolyline;
                    }
                    else
                    {
                        sweptSolid = wall.Representation.Representations[0].Items[0] as IfcExtrudedAreaSolid;
                        facetedBrep = wall.Representation.Representations[0].Items[0] as IfcFacetedBrep;
                    }

                    var localPlace = wall.ObjectPlacement as IfcLocalPlacement;
                    var relPlace = localPlace.RelativePlacement as IfcAxis2Placement3D;
                    XbimMatrix3D localToWorld = relPlace.ToMatrix3D();
                    if (relPlace.Axis == null)
                    {
                        localToWorld.Decompose(out XbimVector3D sc, out XbimQuaternion rotQ, out XbimVector3D t);
                        localToWorld = XbimMatrix3D.CreateTranslation(t);
                    }

                    IfcArbitraryClosedProfileDef? arbSec = null;
                    IfcRectangleProfileDef? rect = null;
                    if (sweptSolid != null)
                    {
                        arbSec = ((IfcSweptAreaSolid)sweptSolid).SweptArea as IfcArbitraryClosedProfileDef;
                        rect = ((IfcSweptAreaSolid)sweptSolid).SweptArea as IfcRectangleProfileDef;
                    }

                    if (arbSec != null)
                    {
                        var polyLine = arbSec.OuterCurve as IfcPolyline;
                        var compCurve = arbSec.OuterCurve as IfcCompositeCurve;
                        var localMatrix = ((IfcSweptAreaSolid)sweptSolid).Position.ToMatrix3D();
                        localMatrix.Decompose(out XbimVector3D sc, out XbimQuaternion rotQ, out XbimVector3D t2);
                        localToWorld = localMatrix * localToWorld;
                        if (polyLine != null)
                        {
                            var shape = BuildShape(polyLine, localToWorld);
                            var mural = new FreeMural(shape);
                            mural.Height = sweptSolid.Depth;
                            IfcWallInfo spaceInfo = new IfcWallInfo(wall, mural, sweptSolid.Depth);
                            // Preview points pass through the same combined matrix as the body
                            // profile, so they land in the same plan coordinates.
                            if (polyline != null)
                            {
                                spaceInfo.PreviewPoints = TransformPoints(polyline, localToWorld);
                            }

                            wallInfoList.Add(spaceInfo);
                        }
                        else if (compCurve != null)
                        {
                            // Also replaces LightFaceCollections, so after a mixed import it holds
                            // whichever composite curve was processed last.
                            LightFaceCollection? faces = BuildCurveShape(compCurve, localToWorld);
                            LightFaceCollections = faces;
                            Area shape = FacesHelper.PrepareFacesShapes(faces);
                            var mural = new FreeMural(shape, false);
                            mural.Height = sweptSolid.Depth;
                            IfcWallInfo spaceInfo = new IfcWallInfo(wall, mural, sweptSolid.Depth);
                            if (polyline != null)
                            {
                                spaceInfo.PreviewPoints = TransformPoints(polyline, localToWorld);
                            }

                            wallInfoList.Add(spaceInfo);
                        }
                    }
                    else if (rect != null)
                    {
                        XbimMatrix3D localMatrix = rect.Position.ToMatrix3D();
                        // Same centred-rectangle construction as in ImportSpace; the rectangle
                        // Position's rotation is not applied to the corners.
                        Area s = BuildShape((rect.Position.Location.XbimPoint3D()), rect.XDim, rect.YDim, localToWorld);
                        var mural = new FreeMural(s);
                        mural.Height = sweptSolid.Depth;
                        IfcWallInfo spaceInfo = new IfcWallInfo(wall, mural, sweptSolid.Depth);
                        if (polyline != null)
                        {
                            spaceInfo.PreviewPoints = TransformPoints(polyline, localToWorld);
                        }

                        wallInfoList.Add(spaceInfo);
                    }
                }
                catch (Exception ex)
                {
                }
            }

            return wallInfoList;
        }

        /// <summary>
        /// Walks the composite curve's segments in order. Each trimmed circle becomes one arc face,
        /// and each polyline adds one line face per pair of consecutive points. Other segment types
        /// are ignored. Only the returned face list is used by callers.
        /// </summary>
        private LightFaceCollection BuildCurveShape(IfcCompositeCurve ifcCompositeCurve, XbimMatrix3D matrix)
        {
            // Flips for each arc segment, so the first, third, fifth arc and so on have their
            // direction reversed below, while the others keep the direction given by
            // ConstructArcBy3Points.
            bool isOneTime = true;
            LightFaceCollection faceList = new LightFaceCollection();
            GeneralPath s = new GeneralPath();
            Area s2 = new Area();
            foreach (var segment in ifcCompositeCurve.Segments)
            {
                var trimmedCurve = segment.ParentCurve as IfcTrimmedCurve;
                var polyline = segment.ParentCurve as IfcPolyline;
                // The circle centre is taken from a 2D placement, transformed with Z set to 0, and
                // only its X and Y are used; the circle's own rotation is not read.
                if (trimmedCurve != null && trimmedCurve.BasisCurve is IfcCircle)
                {
                    var circle = trimmedCurve.BasisCurve as IfcCircle;
                    var placement = circle.Position as IfcAxis2Placement2D;
                    var circleCenter = placement.Location;
                    var circleXBimPoint = new XbimPoint3D(circleCenter.X, circleCenter.Y, 0);
                    circleXBimPoint = matrix.Transform(circleXBimPoint);
                    var radius = (double)circle.Radius;
                    Point2D cc = new Point2D(circleXBimPoint.X, circleXBimPoint.Y);
                    // Each trim is taken as its first select value cast to IfcParameterValue and
                    // treated as degrees. A cartesian-point trim fails the cast and throws to the
                    // caller's catch.
                    var trim1 = trimmedCurve.Trim1.FirstOrDefault();
                    var parameterValue = (IfcParameterValue)trim1;
                    var angle = 0.017453292519943295 * (double)parameterValue.Value;
                    var trim2 = trimmedCurve.Trim2.FirstOrDefault();
                    var parameterValue2 = (IfcParameterValue)trim2;
                    var angleEnd = 0.017453292519943295 * (double)parameterValue2.Value;

                    // Negative angles are moved into the 0 to 2π range, then the end is pushed one
                    // turn forward if it lies before the start. For example, trims of 270 and 90
                    // degrees become about 4.712 and 7.854 radians.
                    var angle1 = angle < 0 ? angle + 6.283185307179586 : angle;
                    var angle2 = angleEnd < 0 ? angleEnd + 6.283185307179586 : angleEnd;
                    if (angle2 < angle1) angle2 += 6.283185307179586;
                    Point2D p1 = cc + new Vector2D(Math.Cos(angle1), Math.Sin(angle1)) * radius;
                    Point2D p2 = cc + new Vector2D(Math.Cos(angle2), Math.Sin(angle2)) * radius;
                    var center = new Point2D(circleXBimPoint.X, circleXBimPoint.Y);
                    var startPoint = new Point2D(p1.X, p1.Y);
                    var endPoint = new Point2D(p2.X, p2.Y);
                    // The third point for ConstructArcBy3Points comes from PointOnArc, which
                    // places it opposite the bisector of the two end radii.
                    var midPoint = PointOnArc(radius, center, startPoint, endPoint);
                    s.MoveTo(startPoint);
                    var arc = Arc2D.ConstructArcBy3Points(endPoint, midPoint, startPoint);
                    // Reversing sets the start angle to the old end angle and negates the extent,
                    // so the same arc is swept the other way.
                    if (isOneTime)
                    {
                        arc.SetAngleStart(arc.Start + arc.Extent);
                        arc.SetAngleExtent(-arc.Extent);
                        isOneTime = false;
                    }
                    else isOneTime = true;
                    faceList.Add(new LightFace(arc));
                    s.Append(arc.GetPathIterator(null), false);
                }
                else if (polyline != null)
                {
                    var s3 = new GeneralPath();
                    // The first polyline point only starts the path. Each later point is
                    // transformed, with Z set to 0, and joined to the previous one by a Line2D
                    // face.
                    var startPoint = new XbimPoint3D(polyline.Points[0].X, polyline.Points[0].Y, 0);
                    startPoint = matrix.Transform(startPoint);
                    Point2D f = new Point2D(startPoint.X, startPoint.Y);
                    s.MoveTo(f);
                    s3.MoveTo(f);
                    int i = 0;
                    foreach (var cd in polyline.Points)
                    {
                        i++;
                        if (i == 1) continue;
                        XbimPoint3D cd2 = new XbimPoint3D(cd.X, cd.Y, 0);
                        cd2 = matrix.Transform(cd2);
                        s.LineTo(new Point2D(cd2.X, cd2.Y));
                        s3.LineTo(new Point2D(cd2.X, cd2.Y));
                        Point2D p2 = new Point2D(cd2.X, cd2.Y);
                        Line2D line = new Line2D(f, p2);
                        faceList.Add(new LightFace(line));
                        f = p2;
                    }

                    var shape = s3;
                }
            }

            s.ClosePath();
            return faceList;
        }

        /// <summary>
        /// Adds the two radius vectors, normalizes the sum and steps one radius from the centre in
        /// the opposite direction. For centre (0,0), radius 1, p1 (1,0) and p2 (0,1), the sum (1,1)
        /// normalizes to about (0.707,0.707), giving (-0.707,-0.707), which lies on the far side
        /// from the short arc between the ends.
        /// </summary>
        public static Point2D PointOnArc(double radius, Point2D cp, Point2D p1, Point2D p2)
        {
            Vector2D v1 = p1 - cp;
            Vector2D v2 = p2 - cp;

            Vector2D n = v1 + v2;
            n.Normalize();
            Point2D midPoint = cp + n * radius * -1;

            return midPoint;
        }

        /// <summary>
        /// Builds the four corners of a width-by-height rectangle centred on location in profile
        /// coordinates, transforms each with Z set to 0, and keeps X and Y. The path starts and
        /// ends at p1.
        /// </summary>
        private Area BuildShape(XbimPoint3D location, double width, double height, XbimMatrix3D matrix)
        {
            GeneralPath s = new GeneralPath();
            // With location (0,0), width 4 and height 2, the corners are p1 (-2,1), p2 (2,1), p3
            // (2,-1) and p4 (-2,-1), assuming Rotate turns counter-clockwise for positive angles.
            Point2D p1 = new Point2D(location.X - (width / 2.0), location.Y + (height / 2));
            Point2D p2 = p1 + Vector2D.OrtX * width;
            double angle = -System.Math.PI / 2;
            Vector2D La = Vector2D.OrtX.Rotate(angle);
            Point2D p3 = p2 + La * height;
            angle = -System.Math.PI;
            Vector2D vn = Vector2D.OrtX.Rotate(angle);
            Point2D p4 = p3 + vn * width;
            var xbimP1 = new XbimPoint3D(p1.X, p1.Y, 0);
            xbimP1 = matrix.Transform(xbimP1);
            var xbimP2 = new XbimPoint3D(p2.X, p2.Y, 0);
            xbimP2 = matrix.Transform(xbimP2);
            var xbimP3 = new XbimPoint3D(p3.X, p3.Y, 0);
            xbimP3 = matrix.Transform(xbimP3);
            var xbimP4 = new XbimPoint3D(p4.X, p4.Y, 0);
            xbimP4 = matrix.Transform(xbimP4);
            p1 = new Point2D(xbimP1.X, xbimP1.Y);
            p2 = new Point2D(xbimP2.X, xbimP2.Y);
            p3 = new Point2D(xbimP3.X, xbimP3.Y);
            p4 = new Point2D(xbimP4.X, xbimP4.Y);
            s.MoveTo(p1);
            s.LineTo(p2);
            s.LineTo(p3);
            s.LineTo(p4);
            s.LineTo(p1);
            return new Area(s);
        }

        /// <summary>
        /// Draws a rectangle with startPoint as one corner: along +X by length, a quarter turn by
        /// thickness, then back by length. With start (0,0), length 5 and thickness 1, the corners
        /// are (5,0), (5,1) and (0,1), then back to (0,0).
        /// </summary>
        public static Area BuildRectangleShape(Point2D startPoint, double length, double thickness)
        {
            GeneralPath s = new GeneralPath();
            s.MoveTo(startPoint);
            Point2D endPoint = startPoint + Vector2D.OrtX * length;
            s.LineTo(endPoint);

            double angle = Math.PI / 2;
            Vector2D direction = Vector2D.OrtX.Rotate(angle);
            Point2D p3 = endPoint + direction * thickness;
            s.LineTo(p3);

            angle = Math.PI;
            Vector2D vn = Vector2D.OrtX.Rotate(angle);
            Point2D endPoint2 = p3 + vn * length;
            s.LineTo(endPoint2);
            s.LineTo(startPoint);
            return new Area(s);
        }

        /// <summary>
        /// Each polyline point is transformed with Z forced to 0 and joined in order. The path is
        /// not explicitly closed, so a polyline that does not repeat its first point relies on Area
        /// for closure. An empty point list throws at the first index.
        /// </summary>
        private Area BuildShape(IfcPolyline polyLine, XbimMatrix3D matrix)
        {
            GeneralPath s = new GeneralPath();
            var startPoint = new XbimPoint3D(polyLine.Points[0].X, polyLine.Points[0].Y, 0);
            startPoint = matrix.Transform(startPoint);
            Point2D f = new Point2D(startPoint.X, startPoint.Y);
            s.MoveTo(f);
            int i = 0;
            foreach (var cd in polyLine.Points)
            {
                i++;
                if (i == 1) continue;
                XbimPoint3D cd2 = new XbimPoint3D(cd.X, cd.Y, 0);
                cd2 = matrix.Transform(cd2);
                s.LineTo(new Point2D(cd2.X, cd2.Y));
            }

            return new Area(s);
        }

        /// <summary>
        /// Works like the polyline overload but reads the loop's Polygon. Each vertex's own Z is
        /// replaced by 0 before transforming, so brep faces are flattened onto the placement's
        /// plan.
        /// </summary>
        private Area BuildShape(IfcPolyLoop polyLoop, XbimMatrix3D matrix)
        {
            GeneralPath s = new GeneralPath();
            var startPoint = new XbimPoint3D(polyLoop.Polygon[0].X, polyLoop.Polygon[0].Y, 0);
            startPoint = matrix.Transform(startPoint);
            Point2D f = new Point2D(startPoint.X, startPoint.Y);
            s.MoveTo(f);
            int i = 0;
            foreach (var cd in polyLoop.Polygon)
            {
                i++;
                if (i == 1) continue;
                var z = cd.Z;
                XbimPoint3D cd2 = new XbimPoint3D(cd.X, cd.Y, 0);
                cd2 = matrix.Transform(cd2);
                s.LineTo(new Point2D(cd2.X, cd2.Y));
            }

            return new Area(s);
        }

        /// <summary>
        /// Returns every polyline point transformed with Z set to 0, keeping only X and Y, in the
        /// same order and count as the input. ImportWalls stores the result as PreviewPoints.
        /// </summary>
        private List<Point2D> TransformPoints(IfcPolyline polyLine, XbimMatrix3D matrix)
        {
            var points = new List<Point2D>();
            foreach (var cd in polyLine.Points)
            {
                XbimPoint3D cd2 = new XbimPoint3D(cd.X, cd.Y, 0);
                cd2 = matrix.Transform(cd2);
                points.Add(new Point2D(cd2.X, cd2.Y));
            }

            return points;
        }
    }
}
