using Priteza.Datamodel.Architect;
using Priteza.Geom2D;

namespace ApertureCommands
{
    /// <summary>
    /// Puts a room object into the current room on the connector nearest to the connector point
    /// and places it at the location, as a dropped object is placed; the undo takes it out again.
    /// </summary>
    internal class SceneObject2 : PlacementCommand
    {
        private readonly RoomObject roomObject;
        private readonly Point2D connectorPoint;
        private readonly Point2D location;
        private readonly bool makeLocationCorrection;

        public SceneObject2(string description, RoomObject roomObject, Point2D connectorPoint, Point2D location, bool makeLocationCorrection)
            : base(description)
        {
            this.roomObject = roomObject;
            this.connectorPoint = connectorPoint;
            this.location = location;
            this.makeLocationCorrection = makeLocationCorrection;
        }

        protected override Priteza.Framework.Command.Command DoCommand()
        {
            Priteza.Datamodel.Architect.Connectors.AbstractConnector connector = Priteza.Datamodel.Architect.Connectors.ConnectorUtil.GetNearestConnector(EffectiveRoom, roomObject, connectorPoint, null);
            if (connector == null)
            {
                return DoNothing;
            }
            Priteza.Framework.Command.Command undo = new AddRoomObjectCommand(roomObject, connector).Perform();
            PlaceElement(roomObject, location, makeLocationCorrection);
            return undo;
        }
    }
}
