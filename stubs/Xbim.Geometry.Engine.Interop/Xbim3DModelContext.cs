// Stand-in for xbim's geometry engine (Xbim.ModelGeometry.Scene.Xbim3DModelContext): the native
// engine that meshes IFC geometry is not available. Creating the context meshes only the plainest
// body, a rectangle profile extruded along a direction (IfcExtrudedAreaSolid of an
// IfcRectangleProfileDef, as walls, doors, windows and openings are written), into a box of
// triangles placed by the product's local placements; every other body is left unmeshed and no
// opening is cut out of its wall.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xbim.Common;
using Xbim.Common.Geometry;
using Xbim.Ifc4.Interfaces;

namespace Xbim.ModelGeometry.Scene
{
    public class Xbim3DModelContext
    {
        private readonly IModel model;
        private readonly List<XbimShapeInstance> shapeInstances = new List<XbimShapeInstance>();
        private readonly Dictionary<XbimShapeInstance, XbimShapeGeometry> shapeGeometries = new Dictionary<XbimShapeInstance, XbimShapeGeometry>();

        public Xbim3DModelContext(IModel model)
        {
            this.model = model ?? throw new ArgumentNullException(nameof(model));
        }

        /// <summary>Meshes every product's extruded rectangles; true when any shape was made.</summary>
        public bool CreateContext(ReportProgressDelegate progDelegate = null, bool adjustWcs = true)
        {
            shapeInstances.Clear();
            shapeGeometries.Clear();
            foreach (IIfcProduct product in model.Instances.OfType<IIfcProduct>())
            {
                if (product.Representation == null)
                    continue;
                foreach (IIfcExtrudedAreaSolid solid in product.Representation.Representations.SelectMany(r => r.Items).OfType<IIfcExtrudedAreaSolid>())
                {
                    if (!(solid.SweptArea is IIfcRectangleProfileDef rectangle))
                        continue;
                    List<XbimPoint3D> vertices = Box(rectangle, solid);
                    var instance = new XbimShapeInstance
                    {
                        IfcProductLabel = product.EntityLabel,
                        RepresentationType = product is IIfcFeatureElement ? XbimGeometryRepresentationType.OpeningsAndAdditionsOnly : XbimGeometryRepresentationType.OpeningsAndAdditionsIncluded,
                        Transformation = Placement(product.ObjectPlacement),
                        BoundingBox = Bounds(vertices),
                    };
                    shapeInstances.Add(instance);
                    shapeGeometries[instance] = new XbimShapeGeometry { ShapeData = Write(vertices) };
                }
            }
            progDelegate?.Invoke(100, "Extruded rectangles meshed");
            return shapeInstances.Count > 0;
        }

        public IEnumerable<XbimShapeInstance> ShapeInstances()
        {
            return shapeInstances;
        }

        public IEnumerable<XbimShapeInstance> ShapeInstancesOf(IIfcProduct product)
        {
            return shapeInstances.Where(s => s.IfcProductLabel == product.EntityLabel);
        }

        public XbimShapeGeometry ShapeGeometry(XbimShapeInstance shapeInstance)
        {
            if (shapeInstance == null || !shapeGeometries.TryGetValue(shapeInstance, out XbimShapeGeometry geometry))
                throw new InvalidOperationException("The model context holds no shape geometry for this instance.");
            return geometry;
        }

        /// <summary>The 8 corners in the product's coordinates: the profile's 4 (bottom), then the same moved by the extrusion (top).</summary>
        private static List<XbimPoint3D> Box(IIfcRectangleProfileDef rectangle, IIfcExtrudedAreaSolid solid)
        {
            double x = rectangle.XDim / 2.0, y = rectangle.YDim / 2.0;
            XbimMatrix3D profile = Axes(rectangle.Position?.Location, null, rectangle.Position?.RefDirection);
            XbimMatrix3D position = Axes(solid.Position?.Location, solid.Position?.Axis, solid.Position?.RefDirection);
            XbimVector3D extrusion = Direction(solid.ExtrudedDirection, new XbimVector3D(0, 0, 1)).Normalized() * solid.Depth;
            var bottom = new[] { new XbimPoint3D(-x, -y, 0), new XbimPoint3D(x, -y, 0), new XbimPoint3D(x, y, 0), new XbimPoint3D(-x, y, 0) }.Select(profile.Transform).ToList();
            return bottom.Concat(bottom.Select(p => p + extrusion)).Select(position.Transform).ToList();
        }

        /// <summary>Rows x, y, z and the origin of an axis placement (z defaults to up, x to the X axis).</summary>
        private static XbimMatrix3D Axes(IIfcCartesianPoint location, IIfcDirection axis, IIfcDirection refDirection)
        {
            XbimVector3D z = Direction(axis, new XbimVector3D(0, 0, 1)).Normalized();
            XbimVector3D x = Direction(refDirection, new XbimVector3D(1, 0, 0));
            x = (x - z * x.DotProduct(z)).Normalized();
            XbimVector3D y = z.CrossProduct(x);
            return new XbimMatrix3D(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0,
                location?.X ?? 0, location?.Y ?? 0, double.IsNaN(location?.Z ?? 0) ? 0 : location?.Z ?? 0, 1);
        }

        private static XbimVector3D Direction(IIfcDirection direction, XbimVector3D fallback)
        {
            if (direction == null)
                return fallback;
            return new XbimVector3D(direction.X, direction.Y, double.IsNaN(direction.Z) ? 0 : direction.Z);
        }

        /// <summary>The local placements from the product's outwards: first its own, then the one it is relative to.</summary>
        private static XbimMatrix3D Placement(IIfcObjectPlacement placement)
        {
            XbimMatrix3D result = XbimMatrix3D.Identity;
            for (var local = placement as IIfcLocalPlacement; local != null; local = local.PlacementRelTo as IIfcLocalPlacement)
            {
                if (local.RelativePlacement is IIfcAxis2Placement3D axes)
                    result = result * Axes(axes.Location, axes.Axis, axes.RefDirection);
                else if (local.RelativePlacement is IIfcAxis2Placement2D axes2D)
                    result = result * Axes(axes2D.Location, null, axes2D.RefDirection);
            }
            return result;
        }

        private static XbimRect3D Bounds(IEnumerable<XbimPoint3D> vertices)
        {
            XbimRect3D bounds = XbimRect3D.Empty;
            foreach (XbimPoint3D p in vertices)
                bounds.Union(new XbimRect3D(p.X, p.Y, p.Z, 0, 0, 0));
            return bounds;
        }

        /// <summary>The box's six sides, two triangles each, in the form ReadShapeTriangulation reads.</summary>
        private static byte[] Write(List<XbimPoint3D> corners)
        {
            int[][] sides = { new[] { 0, 3, 2, 1 }, new[] { 4, 5, 6, 7 }, new[] { 0, 1, 5, 4 }, new[] { 1, 2, 6, 5 }, new[] { 2, 3, 7, 6 }, new[] { 3, 0, 4, 7 } };
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write(corners.Count);
                foreach (XbimPoint3D p in corners)
                {
                    writer.Write(p.X);
                    writer.Write(p.Y);
                    writer.Write(p.Z);
                }
                writer.Write(sides.Length);
                foreach (int[] side in sides)
                {
                    writer.Write(6);
                    foreach (int index in new[] { side[0], side[1], side[2], side[0], side[2], side[3] })
                        writer.Write(index);
                    XbimVector3D normal = (corners[side[1]] - corners[side[0]]).CrossProduct(corners[side[2]] - corners[side[0]]).Normalized();
                    writer.Write(normal.X);
                    writer.Write(normal.Y);
                    writer.Write(normal.Z);
                }
                writer.Flush();
                return stream.ToArray();
            }
        }
    }
}
