using Priteza.Datamodel;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom2D.Shapes;
using Xbim.Common.Geometry;
using Xbim.Ifc4.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BimLibrary
{
    /// <summary>
    /// Class that represents an Ifc Opening Element: a Window or a Door
    /// </summary>
    public class OpeningElementInfo
    {
        internal IfcBuildingElementType ifcBuildingElementType { get; private set; }
        internal XbimVector3D Direction { get; private set; }
        /// <summary>
        /// All the 3D points of the shapes (without repetitions)
        /// </summary>
        public List<Point3D> ShapePoints3d { get; private set; }
        /// <summary>
        /// Opening Element of type IfcDoor or IfcWindow
        /// </summary>
        public IIfcBuildingElement OpeningElement { get; private set; }
        /// <summary>
        /// Line that represents the inner deck line of the wall in which the current OpeningElement is placed
        /// </summary>
        public Line2D InnerLine { get; set; }
        /// <summary>
        /// Bounding 2D box of the shape
        /// </summary>
        public BoundingBox2D BoundingBox { get; private set; }
        /// <summary>
        /// convex hull of the points on the XY-plane, converted into a Line2DCollection
        /// </summary>
        public Line2DCollection ConvexHull { get; private set; }
        /// <summary>
        /// Max Z of the shape points
        /// </summary>
        public double MaxZ { get; private set; }
        /// <summary>
        /// Min Z of the shape points
        /// </summary>
        public double MinZ { get; private set; }
        /// <summary>
        /// convex hull of the points on the XY-plane
        /// </summary>
        public Point2DCollection EdgePoints { get; private set; }
        /// <summary>
        /// All the 2D points of the shapes (without repetitions)
        /// </summary>
        public Point2DCollection ShapePoints2d { get; private set; }
        /// <summary>
        /// Volume of the points
        /// </summary>
        public double Volume { get; private set; }
        /// <summary>
        /// The unique Id of this opening element
        /// </summary>
        public string GlobalId { get; private set; }
        /// <summary>
        /// Mounting height of the Opening Element
        /// </summary>
        public double MountingHeight { get; set; }
        /// <summary>
        /// The opening Element width
        /// </summary>
        public double Width { get; private set; }
        /// <summary>
        /// The opening element height
        /// </summary>
        public double Height { get; private set; }
        /// <summary>
        /// Constructor of the OpeningElementInfo
        /// <see cref="IfcImporter"/>
        /// </summary>
        /// <param name="openingElement">Opening element</param>
        /// <param name="shapePoints">shape points</param>
        /// <param name="direction">direction of the opening element</param>
        /// <param name="innerLine">inner line of the opening element</param>
        public OpeningElementInfo(IIfcBuildingElement openingElement, List<Point3D> shapePoints, XbimVector3D direction, Line2D innerLine)
        {
            // The element is required, but the other arguments are stored as given; a null
            // shapePoints list throws at the count check below.
            OpeningElement = openingElement ?? throw new ArgumentNullException(nameof(openingElement));
            InnerLine = innerLine;
            ShapePoints3d = shapePoints;
            GlobalId = openingElement.GlobalId.ToString();

            // Only doors and windows get a specific type; any other building element is kept with
            // type None rather than rejected.
            switch (openingElement)
            {
                case Xbim.Ifc4.Interfaces.IIfcDoor _:
                    ifcBuildingElementType = IfcBuildingElementType.Door;
                    break;
                case Xbim.Ifc4.Interfaces.IIfcWindow _:
                    ifcBuildingElementType = IfcBuildingElementType.Window;
                    break;
                default:
                    ifcBuildingElementType = IfcBuildingElementType.None;
                    break;
            }
            // With no shape points, the 2D points, bounding box, hull and Z range stay unset (null
            // or zero), so callers must handle an opening with no geometry.
            if (ShapePoints3d.Count > 0)
            {
                // Points are projected onto the XY-plane before removing duplicates, so 3D points
                // that differ only in Z collapse into one floor-plan point.
                var shapePointsXy = ShapePoints3d.Select(x => x.ToPointXY()).Distinct().ToList();
                ShapePoints2d = new Point2DCollection();
                ShapePoints2d.AddRange(shapePointsXy);
                // MaxZ and MinZ are taken from the full 3D list, not the projected points; for
                // points at Z 0, 900 and 2100 they are 2100 and 0.
                MaxZ = shapePoints.Max(x => x.Z);
                MinZ = shapePoints.Min(x => x.Z);
                BoundingBox = IfcGeometry.GetBoundingBox2D(shapePointsXy);
                // The hull is built from the distinct projected points, and the outline lines are
                // derived from the hull points, so this order must be kept.
                EdgePoints = IfcGeometry.MakeConvexHull(shapePointsXy);
                ConvexHull = IfcGeometry.GetLinesFromPoints(EdgePoints);
            }

            Direction = direction;
        }
        /// <summary>
        /// Gets the 3D shape points withoout repetitions
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Point3D> GetShapePoints() => ShapePoints3d.Distinct();
        
    }
}
