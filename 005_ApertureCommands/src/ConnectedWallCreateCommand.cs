/*
 * Builds a wall through the base create command, then selects the new wall's end point and
 * connects knots again. The undo entries of all three steps are gathered, in order, into one
 * cumulative command. After building, the command's wall type is assigned to whichever wall is
 * current, if there is one.
 */
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Geom2D;

namespace ApertureCommands
{
    /// <summary>
    /// Creates a new wall, selects its end point and connects knots.
    /// </summary>
    internal class ConnectedWallCreateCommand : WallCreateCommand
    {
        public ConnectedWallCreateCommand(string description, Point2D start, Point2D end, WallTypes type)
            : base(description, start, end, type)
        {
        }

        public override global::Priteza.Framework.Command.Command BuildCommand(global::Priteza.Datamodel.Architect.Level level)
        {
            var command = new global::Priteza.Framework.Command.UndoCumulativeCommand(this);

            command.Insert(base.BuildCommand(level));

            // This runs after the base command has ended with a deselect, so the wall's end point
            // becomes the only selection when knots are connected.
            var selector = new SelectionCommand("", EndPoint, false);
            command.Insert(selector.BuildCommand(level));

            var connector = new ConnectKnotsCommand("Connect knot");
            command.Insert(connector.BuildCommand(level));

            Wall curWall = Get.CurWall;
            if (curWall != null)
            {
                curWall.WallType = WallType;
            }

            return command;
        }

    }
}
