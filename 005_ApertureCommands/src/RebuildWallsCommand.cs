/*
 * Rebuilds a source level's walls on the current level. It clears the current walls, redraws all
 * source walls except the last with their arcs and roof bevels, and lets JoinKnotsCommand close
 * the outline in place of the last one. It then copies the closing wall's bevel and each room's
 * murals, and runs change updates so the new geometry and bevels are refreshed. Run starts the
 * process directly.
 */
using System.Collections.Generic;
using System.ComponentModel.Design;
using Newtonsoft.Json;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace ApertureCommands;

public class RebuildWallsCommand : Command
{
    /// <summary>
    /// This is the level copied from; the new walls are built on Get.CurLevel when DoCommand runs.
    /// </summary>
    private readonly Level sourceLevel;

    public RebuildWallsCommand(string name, Level level)
        : base(name)
    {
        sourceLevel = level;
    }

    public void Run()
    {
        DoCommand();
    }

    protected override Command DoCommand()
    {
        Level curLevel = Get.CurLevel;
        UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
        undoCumulativeCommand.Add(new RemoveWallsCommand(string.Empty));
        undoCumulativeCommand.Add(new RemoveWallsCommand(string.Empty).BuildCommand(curLevel));
        // The last source wall is left out for JoinKnotsCommand to close. Example: four walls give
        // three created walls, and a single wall gives zero, which is raised to one so that wall
        // is still drawn.
        int wallsToCreate = ((List<Wall>)(object)this.sourceLevel.Walls).Count - 1;
        if (wallsToCreate == 0)
        {
            wallsToCreate = 1;
        }
        for (int i = 0; i < wallsToCreate; i++)
        {
            Wall wall = ((EventedList<Wall>)(object)this.sourceLevel.Walls)[i];
            new WallCreateCommand(string.Empty, wall.FirstKnot.Point, wall.SecondKnot.Point).BuildCommand(curLevel);

            if (!double.IsNaN(((EventedList<Wall>)(object)sourceLevel.Walls)[i].Radius))
            {
                new SetWallArcCommand(string.Empty, ((EventedList<Wall>)(object)sourceLevel.Walls)[i].GetArcCenterPoint(), 1, false).BuildCommand(curLevel);
            }
            if (wall.RoofBevel.IsAvailable)
            {
                // The bevel target is a point one normal away from the wall's midpoint rather than
                // on the wall line.
                new AddRoofBevelCommand(string.Empty, Point2D.GetMiddlePoint(wall.StartPoint, wall.EndPoint) + wall.Normal).BuildCommand(curLevel);
            }
        }
        bool closingBevelAdded = false;
        if (((List<Wall>)(object)sourceLevel.Walls).Count > 1)
        {
            new JoinKnotsCommand(string.Empty).BuildCommand(curLevel);

            // The closing wall is taken to be the current level's last wall. After its bevel is
            // added, it and its neighbours at both knots are updated.
            if (((EventedList<Wall>)(object)sourceLevel.Walls)[((List<Wall>)(object)sourceLevel.Walls).Count - 1].RoofBevel.IsAvailable)
            {
                Wall closingWall = ((EventedList<Wall>)(object)curLevel.Walls)[((List<Wall>)(object)curLevel.Walls).Count - 1];
                new AddRoofBevelCommand(string.Empty, Point2D.GetMiddlePoint(closingWall.StartPoint, closingWall.EndPoint) + closingWall.Normal).BuildCommand(curLevel);
                closingWall.Update();
                foreach (Wall neighbour in (List<Wall>)(object)closingWall.StartKnot.Walls)
                {
                    if (neighbour != closingWall)
                    {
                        neighbour.Update();
                    }
                }
                foreach (Wall neighbour in (List<Wall>)(object)closingWall.EndKnot.Walls)
                {
                    if (neighbour != closingWall)
                    {
                        neighbour.Update();
                    }
                }
                closingBevelAdded = true;
            }
            foreach (Room room in (List<Room>)(object)sourceLevel.Rooms)
            {
                foreach (Mural mural in (List<Mural>)(object)room.Murals)
                {
                    // Each mural is recreated at its connector's plan position, and its height is
                    // set to the level height minus the mural's height.
                    Point2D point2D = ((RoomElement)mural).GlobalConnector.Location.ToPointXY();
                    new CreateMuralFromConnectorCommand(new MuralContext(CreateMuralType.Divider), point2D).Perform();
                    ((RoomElement)Get.CurMural).GlobalConnector.Location = new Point3D(point2D, curLevel.Height - ((RoomElement)mural).Height);
                }
            }
        }
        ChangeManager.Invalidate(Get.Document, ChangeAspect.RoomSetOfPoints);
        ChangeManager.PerformUpdate();
        // A second invalidate and update pass runs only for the closing bevel, after the first
        // pass has refreshed the room outline.
        if (closingBevelAdded)
        {
            ChangeManager.Invalidate(((EventedList<Wall>)(object)curLevel.Walls)[((List<Wall>)(object)curLevel.Walls).Count - 1], ChangeAspect.Bevel);
            ChangeManager.PerformUpdate();
        }
        return undoCumulativeCommand;
    }
}
