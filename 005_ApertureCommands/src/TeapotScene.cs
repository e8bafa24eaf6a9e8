using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D;
using static Priteza.Framework.Get;
using Priteza.Framework.Util;
using Priteza.Framework.UI;

namespace ApertureCommands
{
    public class TeapotRoomScene : ScenarioHelpers
    {
        protected override void ExecuteCore()
        {
            // The room is 3780 by 2830, unlike the 4000 by 3000 used by the other scenes.
            InvokeCommand(RoomBuilder.RectangularRoomCommand(3780.0, 2830.0));
            Point2D origin = new Point2D(0.0, 0.0);
            // The teapot model is loaded from the data path at a scale factor of 0.003.
            RoomObject teapot = LoadRotatedRoomObject(PritezaSettings.PritezaDataPath + "\\3dengine\\Teapot.WRL", 0.003);
            // The teapot is placed with both points at the origin (0,0) of the room that was just
            // created.
            InvokeCommand(new SceneObject2("!", teapot, origin, origin, false));
            // The default viewpoint is switched on only after the room and object exist.
            DocumentManager.ActivateDefaultViewpointForMainDocument();
        }
    }

    public class TeapotScene : ScenarioHelpers
    {
        protected override void ExecuteCore()
        {
            InvokeCommand(RoomBuilder.RectangularRoomCommand(4000.0, 3000.0));
            Point2D origin = new Point2D(0.0, 0.0);
            RoomObject teapot = LoadRotatedRoomObject(PritezaSettings.PritezaDataPath + "\\3dengine\\Teapot.WRL", 0.003);
            InvokeCommand(new SceneObject2("!", teapot, origin, origin, false));
            DocumentManager.ActivateDefaultViewpointForMainDocument();
        }
    }

    public class EmptyScene : ScenarioHelpers
    {
        protected override void ExecuteCore()
        {
            InvokeCommand(RoomBuilder.RectangularRoomCommand(4000.0, 3000.0));
        }
    }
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
