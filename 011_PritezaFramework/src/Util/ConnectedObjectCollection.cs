using System.Collections.Generic;
using System.Linq;
using ContourHelpers;
using Priteza.Datamodel.Architect;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Framework.Util
{
    /// <summary>
    /// Wrapper class for arbitrary Room Elements that are connected to an instance of type
    /// ConstructionPlate (e.g. Floor, Ceiling, Wall). Stores a reference to both objects.
    /// </summary>
    public sealed class ConnectedObject
    {
        /// <summary>
        /// Default tolerance on the connector's Y offset for counting an element as attached to its
        /// face.
        /// </summary>
        private const double TOLERANCE = 0.01;

        private Line2D floorLine;

        /// <summary>
        /// Initializes a new instance of the ConnectedObject class
        /// </summary>
        /// <param name="parent">RoomElement that is connected to element</param>
        /// <param name="element">Connected RoomElement</param>
        public ConnectedObject(RoomElement parent, RoomElement element)
        {
            this.Parent = parent;
            this.Element = element;
        }

        /// <summary>
        /// Gets the parent of Element
        /// </summary>
        public RoomElement Parent
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the RoomElement
        /// </summary>
        public RoomElement Element
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns True if this instance's Element is connected to a face
        /// </summary>
        public bool IsConnectedToFace()
        {
            // An element without a connector is never attached.
            if (Element.Connector == null)
            {
                return false;
            }
            double tolerance = TOLERANCE;
            Priteza.Datamodel.Architect.Connectors.SideFaceConnector connector =
                Element.Connector as Priteza.Datamodel.Architect.Connectors.SideFaceConnector;
            if (connector != null)
            {
                // On a side face, the tile thickness of its surface replaces the default. An
                // element whose Y offset is up to that thickness, on either side, still counts as
                // attached.
                tolerance = connector.Face.Surface.FillRegionTilesThickness;
            }
            return Element.Connector == null ? false : System.Math.Abs(Element.Connector.Location.Y) <= tolerance;
        }

        /// <summary>
        /// Returns True if the instance's connected face is equal to object face.
        /// </summary>
        /// <param name="face"></param>
        public bool IsConnectedToFace(ConstructionFace face)
        {
            Priteza.Datamodel.Architect.Connectors.SideFaceConnector sideFaceConnector =
                Element.Connector as Priteza.Datamodel.Architect.Connectors.SideFaceConnector;
            // Also requires the very same face, compared with ==.
            return sideFaceConnector != null && IsConnectedToFace() && sideFaceConnector.Face == face;
        }
        /// <summary>
        /// Retrieves the bottom side of the instance's RoomElement if the HostConnector class is
        /// valid (the RoomElement is a sub class of ConstructionPlate) and the instance is connected
        /// to a face. If the class doesn't have a face the Line2D.Empty is returned.
        /// </summary>
        public Priteza.Geom2D.Shapes.Line2D GetFloorLine()
        {
            // Computed once per instance and then reused. The Empty result below is not cached.
            if (floorLine != null)
            {
                return floorLine;
            }
            Priteza.Datamodel.Architect.Connectors.SideFaceConnector hostConnector =
                Element.Connector as Priteza.Datamodel.Architect.Connectors.SideFaceConnector;
            if (hostConnector == null)
            {
                return Line2D.Empty;
            }
            //On the face, we only care about the x and y axis, which correspend to the x and y axis in 2D
            Point2D start = hostConnector.Location.ToPointXY();
            double offsetFromVerticalAngle;
            double width;

            //Rotate the floorLine if the angle is not zero
            if (Element.Connector != null && (offsetFromVerticalAngle = Element.Angle * 3.141592653589793 / 180.0) != 0.0)
            {
                double cosinusOffset = Element.Width * System.Math.Cos(offsetFromVerticalAngle);
                double sinusOffset = Element.Thickness * System.Math.Sin(offsetFromVerticalAngle);
                // Width of the rotated footprint along X. For Width 100, Thickness 10 and 30
                // degrees this is 86.6 + 5 = 91.6.
                width = System.Math.Abs(cosinusOffset) + System.Math.Abs(sinusOffset);
                // Start shifts left by an amount chosen per quadrant: the thickness part up to 90
                // degrees, the full width up to 180, and the width part up to 270. Other angles
                // leave start where it is.
                if (offsetFromVerticalAngle >= 0.0 && offsetFromVerticalAngle <= 1.5707963267948966)
                {
                    start -= Vector2D.OrtX * sinusOffset;
                }
                else if (offsetFromVerticalAngle > 1.5707963267948966 && offsetFromVerticalAngle <= 3.141592653589793)
                {
                    start -= Vector2D.OrtX * width;
                }
                else if (offsetFromVerticalAngle > 3.141592653589793 && offsetFromVerticalAngle <= 4.71238898038469)
                {
                    start -= Vector2D.OrtX * System.Math.Abs(cosinusOffset);
                }
            }
            else
            {
                width = Element.Width;
            }

            // The line always runs along +X from start, so both ends share the connector's Y.
            Point2D end = start + Vector2D.OrtX * width;
            floorLine = new Priteza.Geom2D.Shapes.Line2D(new Point2D(start.X, start.Y), new Point2D(end.X, end.Y));

            return floorLine;
        }
    }

    /// <summary>
    /// Collection of instance of type ConnectedObject.
    /// </summary>
    public sealed class ConnectedObjectCollection : List<ConnectedObject>
    {
        /// <summary>
        /// Sorts this collection by distance of the element to the given reference point
        /// </summary>
        /// <param name="point"></param>
        public void SortByDistanceToPoint(Point2D point)
        {
            // List.Sort is not stable, so elements at equal distance may change order. A point
            // with a NaN coordinate throws ArgumentException before any sorting.
            Sort(new DistanceComparer(point));
        }

        /// <summary>
        /// Gets the objects connected to the given face.
        /// </summary>
        /// <param name="face"></param>
        public ConnectedObjectCollection GetObjectsConnectedToFace(ConstructionFace face)
        {
            ConnectedObjectCollection returnedObjects = new ConnectedObjectCollection();
            // Returns a new collection in the current order; this collection is unchanged.
            returnedObjects.AddRange(this.Where(s => s.IsConnectedToFace(face)));
            return returnedObjects;
        }
    }
}
