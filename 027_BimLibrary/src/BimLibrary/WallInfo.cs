using Priteza.Datamodel.Architect;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom2D.Shapes;
using Xbim.Common.Geometry;
using Xbim.Ifc4.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace BimLibrary
{
    /// <summary>
    /// Class that holds the information of a wall and its shape points
    /// </summary>
    public class WallInfo
    {
        private readonly List<Point3D> m_shapePoints;

        /// <summary>
        /// The Global Id of the IFc Wall
        /// </summary>
        public string GlobalId => Wall.GlobalId;
        /// <summary>
        /// Ifc Wall interface
        /// </summary>
        public IIfcWall Wall { get; private set; }
        /// <summary>
        /// Type of Ifc wall
        /// </summary>
        public IfcWallType IfcWallType { get; private set; }
        /// <summary>
        /// The PriteZa Wall associated to this Ifc Wall
        /// </summary>
        public Priteza.Datamodel.Architect.Wall PriteZaWall { get; set; }
        /// <summary>
        /// The radius of the IfcWall if is type <see cref="IfcWallType.ArcedWall"/>
        /// </summary>
        public double Radius { get; private set; }
        /// <summary>
        /// The exterior direction of arced wall , if is not <see cref="IfcWallType.ArcedWall"/> is zero vector
        /// </summary>
        public XbimVector3D ExternalDirection { get; private set; }
        /// <summary>
        /// List of the associated props(walls and others) when two or more walls are connected
        /// </summary>
        public List<WallInfo> ConnectedWalls { get; private set; }
        /// <summary>
        /// The direction of the Wall
        /// </summary>
        public XbimVector3D Direction { get; private set; }
        /// <summary>
        /// The Inner line of the wall if avaliable
        /// </summary>
        public Line2D InnerLine { get; set; }
        /// <summary>
        /// The offset of the material of the Wall 
        /// </summary>
        public double MaterialOffset { get; private set; }
        /// <summary>
        /// The bounding box 2D of the wall
        /// </summary>
        public BoundingBox2D BoundingBox2D { get; private set; }
        /// <summary>
        /// Constructor of the WallInfo
        /// </summary>
        /// <param name="wall">Wall</param>
        /// <param name="shapePoints">the shape points of the wall</param>
        /// <param name="direction">The direction of the wall</param>
        /// <param name="ifcWallType">The type of the ifc <see cref="IfcWallType"/></param>
        /// <param name="materialOffset">The offset of the material</param>
        public WallInfo(IIfcWall wall, List<Point3D> shapePoints,  XbimVector3D direction, IfcWallType ifcWallType, double materialOffset)
        {
            // The shape point list is stored as given, not copied; later changes to the caller's
            // list affect this wall.
            Wall = wall;
            m_shapePoints = shapePoints;
            Direction = direction;
            IfcWallType = ifcWallType;
            // The inner line starts empty and is only replaced when a caller assigns one.
            InnerLine = Line2D.Empty;
            MaterialOffset = materialOffset;
            ConnectedWalls = new List<WallInfo>();
            // The bounding box is computed once here from the distinct XY-projections; later
            // changes to the point list do not update it.
            BoundingBox2D = IfcGeometry.GetBoundingBox2D(m_shapePoints.Select(x => x.ToPointXY()).Distinct());
        }
        /// <summary>
        /// Add a wall(prop) to the ConnectedWalls
        /// </summary>
        /// <param name="connectedWall"></param>
        public void AddConnectedWall(WallInfo connectedWall)
        {
            // No check for duplicates or for the wall itself; adding the same wall twice keeps two
            // entries, and the link is one-way only.
            ConnectedWalls.Add(connectedWall);
        }
        /// <summary>
        /// Gets the ConnectedWalls that have the same direction of this wall
        /// </summary>
        /// <returns></returns>
        public List<WallInfo> GetConnectedWallWithSameDirection() =>
            ConnectedWalls.Where(x => x.Direction == Direction || x.Direction.Negated() == Direction).ToList();
        /// <summary>
        /// Removes the connected wall from the Walls
        /// </summary>
        /// <param name="connectedWall"></param>
        /// <returns></returns>
        public bool RemoveConnectedWall(WallInfo connectedWall) => ConnectedWalls.Remove(connectedWall);
        /// <summary>
        /// Gets the shape points
        /// </summary>
        /// <returns></returns>
        public List<Point3D> GetShapePoints() => m_shapePoints.Distinct().ToList();

        /// <summary>
        /// Gets the top face points of the 2D boundary geometry of the wall in floor plan
        /// </summary>
        /// <param name="tolerance"></param>
        /// <returns></returns>
        public List<Point2D> GetTopFacePoints2D(double tolerance)
        {
            // Throws when the wall has no shape points, since Max needs at least one value.
            var maxZ = m_shapePoints.Max(x => x.Z);
            // A point belongs to the top face when its Z is within tolerance of the highest Z;
            // with maxZ 2500 and tolerance 1, points at 2499.5 are kept and points at 2499 are
            // not.
            return m_shapePoints.Where(x => System.Math.Abs(x.Z - maxZ) < tolerance).Select(s => s.ToPointXY()).Distinct().ToList();
        }
    }
}
