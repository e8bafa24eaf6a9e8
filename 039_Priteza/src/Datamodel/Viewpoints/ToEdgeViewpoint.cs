/*
 * Places the camera to look at the room's current edge. Recreate picks a surface normal from the
 * pair of constructions meeting at the edge, steps back from the edge midpoint by half the edge
 * length, clamps the position into the room, and derives Pan and, where allowed, Tilt from the
 * normal.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Geom2D;
using Priteza.Geom3D;
namespace Priteza.Datamodel.Viewpoints
{
    public class ToEdgeViewpoint: AutoViewpointEx
    {
        public static string DEFAULT_NAME = string.Empty;
        /// <summary>
        /// Minimum camera height, also kept as clearance below the room height.
        /// </summary>
        private const int MIN_VIEW_HEIGHT = 60;
        /// <summary>
        /// Replaces an X or Y coordinate that is exactly 0.
        /// </summary>
        private const int MIN_VIEW_SIDE_LOCATION = 10;
              
        public ToEdgeViewpoint() :
            base(DEFAULT_NAME)
        {
        }

        public override void Recreate(Room room)
        {
            
            var currentEdge = room.EdgeManager.CurrentEdge;
            
            var locationBetweenPoints = Point3D.GetCenterPoint(currentEdge.Start.Location, currentEdge.End.Location);
            Vector3D normal;
            bool allowTilt = true;
            
            var leftSurface = currentEdge.Left.Face.Surface.Construction;
            var rightSurface = currentEdge.Right.Face.Surface.Construction;

            // Branch order matters: a mural on the left wins over everything, then a half aperture
            // on either side, which also disables tilting.
            if (leftSurface is Mural)
            {
                normal = GetNormalForMuralEdge(currentEdge);
            }            
            else if (leftSurface is HalfAperture || rightSurface is HalfAperture)
            {
                normal = (leftSurface as HalfAperture ?? rightSurface as HalfAperture).Aperture.BasePlane.Normal;
                allowTilt = false;
            }
            else if(leftSurface is RoofBevel || (leftSurface is RoofDormer && rightSurface is RoofBevel || rightSurface is RoofDormer))
            {
                normal = currentEdge.Right.GetNormalAt(new Point2D(0, 0));
                allowTilt = false;
            }
            else if((leftSurface is Wall && rightSurface is RoomCeil) || (leftSurface is RoomCeil && rightSurface is Wall))
            {
                // Wall meeting ceiling: the left normal is kept only if it is horizontal,
                // otherwise the right one is used; the floor case below does the same.
                normal = currentEdge.Left.GetNormalAt(new Point2D(0, 0));
                if (!normal.Z.Equals(0))
                {
                    normal = currentEdge.Right.GetNormalAt(new Point2D(0, 0));
                }
            }
            else if ((leftSurface is Wall && rightSurface is RoomFloor) || (leftSurface is RoomFloor && rightSurface is Wall))
            {
                normal = currentEdge.Left.GetNormalAt(new Point2D(0, 0));
                if (!normal.Z.Equals(0))
                {
                    normal = currentEdge.Right.GetNormalAt(new Point2D(0, 0));
                }
            }
            else
            {
                normal = currentEdge.Left.GetNormalAt(new Point2D(0, 0));
            }
            
            // After reversal the location is the midpoint plus distance times the original normal;
            // an edge 300 long puts the camera 150 out.
            normal = normal * -1;
            var distance = GetDistance(currentEdge.Start.Location, currentEdge.End.Location) / 2;
            Location = locationBetweenPoints - distance * new Vector3D(normal);

            // Below the minimum the height is raised by 60, not set to 60: Z 20 becomes 80.
            if(Location.Z < MIN_VIEW_HEIGHT)
            {
                Location += new Vector3D(0, 0, MIN_VIEW_HEIGHT);
            }

            if (Location.Z >= room.Height)
            {
                Location = new Point3D(Location.X, Location.Y, room.Height - MIN_VIEW_HEIGHT);
            }

            if (Location.Y.Equals(0))
            {
                Location = new Point3D(Location.X, MIN_VIEW_SIDE_LOCATION, Location.Z);
            }            
                        
            if (Location.X.Equals(0))
            {
                Location = new Point3D(MIN_VIEW_SIDE_LOCATION,Location.Y, Location.Z);
            }

            // For a mural edge at or below the mural's mounting height, the position is recomputed
            // from the mural normal and lifted by the mural height.
            if (leftSurface is Mural)
            {
                if (Location.Z <= leftSurface.GlobalMountingHeight)
                {
                    normal = GetNormalForMuralEdge(currentEdge);
                    Location = locationBetweenPoints - distance * new Vector3D(normal);
                    Location = new Point3D(Location.X, Location.Y, Location.Z + leftSurface.Height);
                }
            }
            
            Pan = normal.GetAngle(-Vector3D.OrtY);
            Pan *= -1;

            // Any vertical component in the view normal makes the camera look straight down,
            // unless a half aperture or roof branch turned tilting off.
            if (allowTilt)
            {
                if (!normal.Z.Equals(0))
                {
                    Tilt = -1.57079632679489661923;
                }
            }
        }
    

    /// <summary>
    /// Returns the left normal when the right one is exactly horizontal (Z equal to 0), otherwise
    /// the right one.
    /// </summary>
    private Vector3D GetNormalForMuralEdge(Edge edge)
        {
            var left = edge.Left.GetNormalAt(new Point2D(0, 0));
            var right = edge.Right.GetNormalAt(new Point2D(0, 0));

            if (right.Z.Equals(0))
            {
                return left;
            }
            return right;
        }

        private double GetDistance(Point3D p1, Point3D p2)
        {
            return Math.Sqrt(Math.Pow(p1.X - p2.X, 2) + Math.Pow(p1.Y - p2.Y, 2) + Math.Pow(p1.Z - p2.Z, 2));
        }



        public ToEdgeViewpoint(SerializationInfo info, StreamingContext context)
            : base(info, context) { }

        public override bool IsEnabled(Room room)
        {
            return true;
        }
    }
}
