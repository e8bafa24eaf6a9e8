/*
 * Measures windows, doors and walls of a loaded IFC model: opening sizes, distances from openings
 * to wall ends, wall connections, material offsets, directions and world positions. Sizes and
 * positions come from bounding boxes of the geometry context's shape instances, scaled by
 * globalScale. Opening distances use the top-face points of an opening's shape, and wall length is
 * read from a Curve2D polyline. Public overloads take GlobalId strings, resolve them through
 * GetObjectByGlobalId or the cached m_wallsInfo and m_openingElementsInfo lists, and delegate to
 * the private methods. An id missing from those lists makes FirstOrDefault yield null and the next
 * member access throw.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Xbim.Common;
using Xbim.Common.Geometry;
using Xbim.ModelGeometry.Scene;
using Priteza.Geom2D.Shapes;
using Xbim.Ifc2x3.GeometryResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Priteza.Geom3D;
using Xbim.Ifc4.Kernel;
using Xbim.Ifc4.MaterialResource;
using Xbim.Ifc4.ProfileResource;
using Xbim.Ifc4.ProductExtension;
using Xbim.Ifc4.RepresentationResource;
using Xbim.Ifc4.UtilityResource;
using Xbim.IO;
using Point3D = Priteza.Geom3D.Point3D;

namespace BimLibrary
{
    public partial class IfcImporter : IDisposable
    {
        private Size GetOpeningSize(IIfcBuildingElement ifcOpening)
        {
            // A window or door that fills a void is measured by the opening element it fills, not
            // by its own geometry.
            IIfcRelFillsElement fillElement = ((IIfcElement) ifcOpening).FillsVoids?.FirstOrDefault();

            XbimRect3D boundingBox;
            if (fillElement != null)
                boundingBox = GetBoundingBox(fillElement.RelatingOpeningElement);
            else
                boundingBox = GetBoundingBox(ifcOpening);

            // An empty box from the filled opening falls back to the element's own box, so both
            // sources are tried before the size falls back to the overall width and height.
            if (boundingBox.IsEmpty)
                boundingBox = GetBoundingBox(ifcOpening);

            switch (ifcOpening)
            {
                case IIfcWindow window:
                    return GetCorrectedOpeningSize(window.OverallWidth, window.OverallHeight, boundingBox, ifcOpening);
                case IIfcDoor door:
                    return GetCorrectedOpeningSize(door.OverallWidth, door.OverallHeight, boundingBox, ifcOpening);
            }

            // Elements that are neither windows nor doors get Size.Empty.
            return Size.Empty;
        }

        private Size GetCorrectedOpeningSize(IfcPositiveLengthMeasure? width, IfcPositiveLengthMeasure? height,
            XbimRect3D boundingBox, IIfcBuildingElement ifcOpening)
        {
            // A box with positive X and Y extents wins over the IFC overall dimensions.
            if (boundingBox.SizeY > 0 && boundingBox.SizeX > 0)
                switch (ifcOpening)
                {
                    case IIfcWindow iifcWindow:
                    {
                        // The box is truncated to whole scaled units. The width is taken from
                        // SizeY unless the element's direction leans more towards X. For a box 200
                        // by 1200 by 1500 with scale 1, direction (0,1) gives Size(1200, 1500),
                        // while direction (1,0) gives Size(200, 1500).
                        int sizeX = (int) (boundingBox.SizeY * globalScale);
                        int sizeY = (int) (boundingBox.SizeZ * globalScale);
                        var direction = GetDirection(iifcWindow);
                        if (Math.Abs(direction.X) > Math.Abs(direction.Y))
                            sizeX = (int) (boundingBox.SizeX * globalScale);
                        return new Size(sizeX, sizeY);
                    }
                    case IIfcDoor iIfcDoor:
                    {
                        int sizeX = (int) (boundingBox.SizeY * globalScale);
                        int sizeY = (int) (boundingBox.SizeZ * globalScale);
                        var direction = GetDirection(iIfcDoor);
                        if (Math.Abs(direction.X) > Math.Abs(direction.Y))
                            sizeX = (int) (boundingBox.SizeX * globalScale);
                        return new Size(sizeX, sizeY);
                    }
                }

            IfcPositiveLengthMeasure? w = width;
            IfcPositiveLengthMeasure? h = height;

            switch (ifcOpening)
            {
                // A door's dimensions are ordered so the smaller one becomes the width: width 2100
                // and height 900 give Size(900, 2100).
                case IIfcDoor iIfcDoor:
                    if ((double?) width > (double?) height)
                    {
                        w = height;
                        h = width;
                    }

                    // Calling .Value throws InvalidOperationException when the door lacks either
                    // overall dimension.
                    return new Size((int) w.Value, (int) h.Value);
            }

            if (boundingBox.SizeX > boundingBox.SizeY && (double?) height > (double?) width)
            {
                w = width;
                h = height;
            }

            // The nullable multiply keeps null, so a window without OverallWidth or OverallHeight
            // throws at .Value below.
            w = (IfcPositiveLengthMeasure?) ((double?) w * globalScale);
            h = (IfcPositiveLengthMeasure?) ((double?) h * globalScale);
            return new Size((int) w.Value, (int) h.Value);
        }

        /// <summary>
        /// Collects the walls joined to ifcWall through connection relations, read from both sides
        /// of each relation. ifcWall must be an IIfcWall or the cast throws.
        /// </summary>
        private static List<IIfcElement> GetConnectedWalls(IEnumerable<IIfcWall> ifcWalls, IIfcObject ifcWall)
        {
            var ifcWallsArray = ifcWalls.Where(x => x != ifcWall).ToArray();
            var wall = (IIfcWall) ifcWall;
            var results = wall.ConnectedTo.Select(x => x.RelatedElement)
                .Concat(wall.ConnectedFrom.Select(x => x.RelatingElement))
                .ToList();
            // Two or more direct relations are returned as they are, without deduplication and
            // without mapping to wall instances.
            if (results.Count >= 2)
                return results;

            // Otherwise the other walls are scanned for relations whose far end is this wall,
            // matched by GlobalId, and the near end of each such relation is taken.
            foreach (var variableWall in ifcWallsArray)
                results.AddRange(variableWall.ConnectedTo.Where(x => x.RelatedElement.GlobalId == wall.GlobalId)
                    .Select(y => y.RelatingElement)
                    .Concat(variableWall.ConnectedFrom.Where(x => x.RelatingElement.GlobalId == wall.GlobalId)
                        .Select(y => y.RelatedElement)));

            var resultIds = results.Select(x => x.GlobalId).Distinct();
            results.Clear();
            // Results are deduplicated by GlobalId and replaced with the matching instance from
            // the other walls. An id not among them, such as a non-wall element, becomes a null
            // entry.
            results.AddRange(resultIds.Select(wallId => ifcWallsArray.FirstOrDefault(x => x.GlobalId == wallId)));
            return results;
        }

        private double GetMaterialOffset(IIfcObject ifcElement)
        {
            try
            {
                var offset = (ifcElement.Material as IIfcMaterialLayerSetUsage).OffsetFromReferenceLine.Value;
                // 100 is the fallback when the layer set gives no offset, when the material is
                // missing, or when a null is hit along the way. A material that is not a layer set
                // usage also falls back to 100.
                return offset != null ? Convert.ToDouble(offset) : 100;
            }
            catch (NullReferenceException)
            {
                return 100;
            }
        }

        /// <summary>
        /// Resolves the element by GlobalId and applies the same fallback of 100.
        /// </summary>
        public double GetMaterialOffset(string ifcElementId)
        {
            return GetMaterialOffset(GetObjectByGlobalId(ifcElementId));
        }

        public Priteza.Geom2D.Vector2D GetObjectDirection(string id)
        {
            var xbimVector3D = GetDirection(GetObjectByGlobalId(id));
            // A zero vector means no direction was found. It is reported as Vector2D.NaN so
            // callers can tell it apart from a real axis.
            if (xbimVector3D == XbimVector3D.Zero)
                return Priteza.Geom2D.Vector2D.NaN;
            return new Priteza.Geom2D.Vector2D(xbimVector3D.X, xbimVector3D.Y);
        }

        public double GetOpeningDistance(string objectId, Priteza.Geom2D.Point2D wallPoint, double xShift, double yShift)
        {
            // Returns 0 when the opening has no shape points.
            var opening = GetOpeningShapePoints(objectId);
            if (opening == null || opening.Count == 0)
                return 0;
            double maxHeight = opening.Max(x => x.Z);
            // Only points on the top face are kept, within TOLERANCE of the highest Z. They are
            // shifted into the caller's frame and deduplicated, and the distance is measured from
            // wallPoint to the nearest of them.
            var op = opening.Where(x => Math.Abs(x.Z - maxHeight) < TOLERANCE)
                .Select(x => new Priteza.Geom2D.Point2D(x.X + xShift, x.Y + yShift)).Distinct().ToArray();
            return IfcGeometry.GetClosestPoint(op, wallPoint).Distance(wallPoint);
        }

        private List<Priteza.Geom3D.Point3D> GetOpeningShapePoints(string objectId)
        {
            // Uses the cached opening info. An unknown id gives null here and the next line
            // throws.
            var opening = m_openingElementsInfo.FirstOrDefault(x => x.OpeningElement.GlobalId == objectId);
            var voids = opening.OpeningElement.FillsVoids?.FirstOrDefault();
            if (voids != null)
            {
                // For an element that fills a void, the void's shape points are preferred. If none
                // are found, the points stored in ShapePoints3d are used.
                var nodes = GetProductShapePoints(GetProductShapes(voids.RelatingOpeningElement, true))
                    ?.Distinct().ToList();
                if (nodes == null || nodes.Count == 0)
                    return opening.ShapePoints3d;
                return nodes;
            }

            var areaNodes = GetProductShapePoints(GetProductShapes(opening.OpeningElement, true))
                ?.Distinct().ToList();
            // Without a filled void the element's own shapes are used, and a null result is passed
            // on to callers.
            if (areaNodes == null)
                return null;
            return areaNodes;
        }

        public double GetOpeningDistance(string objectId, string wallId, bool fromEnd = true)
        {
            var opening = GetOpeningShapePoints(objectId);
            // Max throws on an empty list and the call throws on null, because this overload does
            // not check the way the point-based overload does.
            double maxHeight = opening.Max(x => x.Z);
            var result = opening.Where(x => Math.Abs(x.Z - maxHeight) < TOLERANCE).Select(x => x.ToPointXY())
                .Distinct();
            // fromEnd selects the wall end to measure from: P2 when true, P1 when false. The
            // distance is to the closest top-face point of the opening.
            if (!fromEnd)
                return IfcGeometry.GetClosestPoint(result.ToArray(), Walls[wallId].GetP1()).Distance(Walls[wallId].GetP1());
            return IfcGeometry.GetClosestPoint(result.ToArray(), Walls[wallId].GetP2()).Distance(Walls[wallId].GetP2());
        }

        public double GetOpeningDistance(string objectId, Line2D wallLine, bool fromEnd = true)
        {
            var opening = GetOpeningShapePoints(objectId);
            double maxHeight = opening.Max(x => x.Z);
            var result = opening.Where(x => Math.Abs(x.Z - maxHeight) < TOLERANCE).Select(x => x.ToPointXY())
                .Distinct();
            // Same rule as the wall-id overload, but the ends come from the given line instead of
            // the Walls lookup.
            if (!fromEnd)
                return IfcGeometry.GetClosestPoint(result.ToArray(), wallLine.GetP1()).Distance(wallLine.GetP1());
            return IfcGeometry.GetClosestPoint(result.ToArray(), wallLine.GetP2()).Distance(wallLine.GetP2());
        }

        private double GetThickness(string wallId)
        {
            // The thickness is the unscaled Y extent of the wall's bounding box.
            return GetBoundingBox(m_wallsInfo.FirstOrDefault(x => x.Wall.GlobalId == wallId).Wall).SizeY;
        }

        public double? GetDistance(string wallId)
        {
            // Looks up the cached wall and converts the length with the current globalScale.
            return GetDistance(m_wallsInfo.FirstOrDefault(x => x.Wall.GlobalId == wallId).Wall, globalScale);
        }

        private static double? GetDistance(IIfcWall wall, double globalScale = 1)
        {
            // Reads the X of the last point of the first polyline in the Curve2D representation. A
            // last point of (4500, 0) with scale 0.001 gives 4.5.
            var repr = wall.Representation.Representations.FirstOrDefault(x => x.RepresentationType == "Curve2D");
            var curves = repr?.Items.OfType<Xbim.Ifc4.GeometryResource.IfcPolyline>();
            var repr2 = wall.Representation.Representations.FirstOrDefault(x => x.RepresentationType == "Curve2D");
            var curves2d = repr2?.Items.OfType<Xbim.Ifc2x3.GeometryResource.IfcPolyline>();
            // IFC4 polylines are tried first, then IFC2x3 ones. The result is null when there is
            // no Curve2D representation, no polyline or no points.
            if (curves != null && curves.Any())
            {
                var curve = curves.FirstOrDefault();
                if (curve == null)
                    return null;
                double? dist = curve.Points.LastOrDefault()?.X;
                return dist * globalScale;
            }

            if (curves2d == null)
                return null;
            var curve2D = curves2d.FirstOrDefault();
            if (curve2D == null)
                return null;
            double? dist2D = curve2D.Points.LastOrDefault()?.X;
            return dist2D * globalScale;
        }

        private XbimMatrix3D GetTransformation(IIfcObject ifcObject)
        {
            // Takes the first shape instance whose product label matches. With none, the struct
            // default is returned instead of null.
            var shapeInstances = m_context.ShapeInstances(); 
            var instances = shapeInstances
                .FirstOrDefault(x => x.IfcProductLabel == ifcObject.EntityLabel);
            return instances?.Transformation ?? default;
        }

        private XbimPoint3D GetGlobalPosition(IIfcObject ifcObject)
        {
            var shapeInstances = m_context.ShapeInstances(); 
            var instances = shapeInstances
                .Where(x => x.IfcProductLabel == ifcObject.EntityLabel);

            var boundingBox = XbimRect3D.Empty;
            var instance = instances.FirstOrDefault();
            // The world-space boxes of all the product's shape instances are merged. Each local
            // box is transformed by its own instance transformation before the union.
            foreach (var itemShape in instances)
            {
                var worldBB = itemShape.BoundingBox.Transform(itemShape.Transformation);
                boundingBox.Union(worldBB);
            }

            var translation = instance?.Transformation.Translation ?? XbimVector3D.Zero;
            // The position is the scaled minimum corner of the merged box, not the placement
            // origin.
            if (instance != null)
            {
                var point = boundingBox.Location;
                var scaledPoint = new XbimPoint3D(point.X * globalScale, point.Y * globalScale,
                    point.Z * globalScale);
                return scaledPoint;
            }

            // With no instance, translation is zero here, so the result is the origin.
            var globalTranslation =
                new XbimPoint3D(translation.X * globalScale, translation.Y * globalScale, translation.Z * globalScale);
            return globalTranslation;
        }

        /// <summary>
        /// Method to get global position of element.
        /// </summary>
        public Priteza.Geom3D.Point3D GetGlobalPosition(string objectId)
        {
            // The result is the scaled minimum corner of the element's world bounding box,
            // converted to Point3D.
            return GetGlobalPosition(GetObjectByGlobalId(objectId)).ToPoint3D();
        }
    }
}
