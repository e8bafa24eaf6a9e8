/*
 * Immutable description of where a room object is placed: the object, its facing vector and three
 * points (centre, right, left), fixed by the constructor and exposed read-only.
 */
using Priteza.Datamodel.Architect;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Document;
using Priteza.Framework.Command;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using tiledReg = Priteza.Datamodel.Regions.TiledRegion;
using Priteza.Datamodel.Regions;
using static Priteza.Framework.Get;

namespace ApertureCommands
{
    public class ObjectPlacement
    {
        /// <summary>
        /// Points are taken in the order centre, right, left, so callers must not swap the last
        /// two.
        /// </summary>
        public ObjectPlacement(RoomObject roomObject, Vector2D direction, Point2D center, Point2D right, Point2D left)
        {
            RoomObject = roomObject;
            Direction = direction;
            CenterPoint = center;
            RightPoint = right;
            LeftPoint = left;
        }

        public RoomObject RoomObject { get; private set; }

        public Vector2D Direction { get; private set; }

        public Point2D CenterPoint { get; private set; }

        public Point2D RightPoint { get; private set; }

        public Point2D LeftPoint { get; private set; }
    }
}
