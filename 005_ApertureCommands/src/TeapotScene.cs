/*
 * Scenario commands that set up sample scenes. Each builds a rectangular room through RoomBuilder.
 * Two of them also place a teapot model from the data folder at the origin and then switch the
 * main document to its default viewpoint.
 */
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
            // This room is 3780 by 2830, while TeapotScene uses 4000 by 3000; otherwise the two
            // scenes run the same steps.
            InvokeCommand(RoomBuilder.RectangularRoomCommand(3780.0, 2830.0));
            Point2D origin = new Point2D(0.0, 0.0);
            RoomObject teapot = LoadRotatedRoomObject(PritezaSettings.PritezaDataPath + "\\3dengine\\Teapot.WRL", 0.003);
            InvokeCommand(new SceneObject2("!", teapot, origin, origin, false));
            // The viewpoint is activated last, after the room and object commands have run.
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
            // Builds only the room, with no object and no viewpoint change.
            InvokeCommand(RoomBuilder.RectangularRoomCommand(4000.0, 3000.0));
        }
    }
}
