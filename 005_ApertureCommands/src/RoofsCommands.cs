/*
 * Adds, enables, removes, selects and edits roof bevels on the walls of a level. Each BuildCommand
 * first checks its guards and returns DoNothing when nothing would change. Otherwise it mutates
 * the model, invalidates what changed through ChangeManager and returns the command that undoes
 * it. The shared state is each bevel's IsAvailable flag and the level's CurrentWall, which the
 * enable, add and select commands switch and whose previous value their undo carries. The value
 * commands set one bevel property from Slope and return a command of their own type holding the
 * old value, bound to that bevel.
 */
using System;
using Priteza.Framework;
using Priteza.Geom2D;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.Command;
using Priteza.Framework.Materials;
using Priteza.Framework.ModuleCommunications;
using DWall = Priteza.Datamodel.Architect.Wall;
using DRoofs = Priteza.Datamodel.Architect.RoofBevel;

namespace ApertureCommands
{
    #region Base class

    public abstract class RoofBevelCommandBase : LevelEditCommand
    {
        public RoofBevelCommandBase(string s) : base(s) { }
        /// <summary>
        /// The bevel gets the given aspect. Its own wall and every wall at both of its knots get
        /// ParentChanged, so walls joined at either corner also refresh.
        /// </summary>
        public static void InvalidateRoofBevel(DRoofs faceRoof, ChangeAspect mod)
        {
            ChangeAspect modwall = ChangeAspect.ParentChanged;
            ChangeManager.Invalidate(faceRoof, mod);
            ChangeManager.Invalidate(faceRoof.Wall, modwall);
            ChangeManager.Invalidate(faceRoof.Wall.StartKnot.Walls, modwall);
            ChangeManager.Invalidate(faceRoof.Wall.EndKnot.Walls, modwall);
        }

        public static Command RemoveRoofBevel(Command prevCommand, DWall wall)
        {
            // Angle and mounting height are read before the bevel is detached, so the inserted
            // EnableRoofBevelCommand2 can restore them. The steps go into one cumulative command
            // chained to prevCommand, which callers pass as null.
            double angle = wall.RoofBevel.Angle;
            double mountingHeight = wall.RoofBevel.MountingHeight;
            UndoCumulativeCommand createCommand = new UndoCumulativeCommand(prevCommand);
            createCommand.Insert(new DetachElementCommand(wall.RoofBevel).BuildCommand(wall.RoofBevel.Level));
            createCommand.Insert(new EnableRoofBevelCommand2(null, wall, angle, mountingHeight));
            // The flag is cleared only after the undo steps are built; the bevel is then
            // invalidated as deleted.
            wall.RoofBevel.IsAvailable = false;
            RoofBevelCommandBase.InvalidateRoofBevel(wall.RoofBevel, ChangeAspect.Delete);
            return createCommand;
        }
    }

    #endregion

    #region Enable/Disable roof commands

    internal class ClearRoofBevelsCommand : RoofBevelCommandBase
    {
        public ClearRoofBevelsCommand(string s) : base(s) { }

        /// <summary>
        /// Removes every available bevel on the level, resetting its bottom-face surface first. It
        /// then removes every RoofCornerMural from every room, gathering all undo steps into one
        /// cumulative command.
        /// </summary>
        public override Command BuildCommand(Level receiver)
        {
            UndoCumulativeCommand createCommand = new UndoCumulativeCommand(this);
            foreach (DWall wall in receiver.Walls)
            {
                if (wall.RoofBevel.IsAvailable)
                {
                    createCommand.Add(RoomSurfaceCommand.BuildSurfaceCommand(wall.RoofBevel.BottomFace.Surface, false));
                    createCommand.Add(RoofBevelCommandBase.RemoveRoofBevel(null, wall));
                }
            }
            foreach (Room room in receiver.Rooms)
            {
                // Iterates from the end so that, if a removal shortens room.Murals, the indexes
                // still to be visited stay valid.
                for (int i = room.Murals.Count - 1; i >= 0; i--)
                {
                    if (room.Murals[i] is RoofCornerMural)
                    {
                        createCommand.Add(new RemoveMuralCommand(room.Murals[i]).PerformInRoom(room));
                    }
                }
            }
            return createCommand;
        }
    }

    /// <summary>
    /// Switches an existing bevel back on without touching its angle or mounting height, so earlier
    /// values survive.
    /// </summary>
    internal class EnableRoofBevelCommand : RoofBevelCommandBase
    {
        private readonly DWall wall;

        public EnableRoofBevelCommand(string s, DWall w) : base(s)
        {
            wall = w;
        }

        protected DWall Wall
        {
            get { return wall; }
        }

        public override Command BuildCommand(Level receiver)
        {
            // Refuses a bevel that is already available, a wall whose Radius is not NaN, and a
            // wall with round neighbours; none of these cases records an undo.
            if (wall.RoofBevel.IsAvailable) return DoNothing;
            if (!double.IsNaN(wall.Radius)) return DoNothing;
            if (wall.HasNeighborRoundWalls()) return DoNothing;
            DWall curWall = receiver.CurrentWall;
            // The previous current wall is kept for the undo, which restores it together with
            // disabling the bevel.
            receiver.CurrentWall = wall;
            wall.RoofBevel.IsAvailable = true;
            MaterialsHelper.SetRoofBevelDefaultSurfaceMaterial(wall.RoofBevel);
            // A new instance is registered only when the receiver is the current level.
            if (receiver == Get.CurLevel) Enumerator.RegisterNewInstance(wall.RoofBevel);
            RoofBevelCommandBase.InvalidateRoofBevel(wall.RoofBevel, ChangeAspect.Modification);
            return new DisableRoofBevelCommand(this, receiver, curWall, wall);
        }
    }

    /// <summary>
    /// Adds a bevel either to the wall found at a point or to a given wall with given height and
    /// angle.
    /// </summary>
    public class AddRoofBevelCommand : RoofBevelCommandBase
    {
        readonly Point2D startPoint;
        private readonly DWall wall;
        /// <summary>
        /// NaN means no value was supplied; BuildCommand then applies defaults.
        /// </summary>
        private readonly double mountingHeight = double.NaN;
        private readonly double angle = double.NaN;

        public AddRoofBevelCommand(string s, Point2D sP) : base(s) { startPoint = sP; }

        public AddRoofBevelCommand(string s, DWall w, double height, double ang) : base(s)
        { wall = w; this.mountingHeight = height; this.angle = ang; }

        protected Point2D Point
        {
            get { return startPoint; }
        }

        public override Command BuildCommand(Level receiver)
        {
            // A wall given to the constructor wins over searching at the point. No wall found
            // means DoNothing.
            DWall wall = this.wall ?? FindWallAt(receiver, Point);
            if (wall == null) return DoNothing;
            if (wall.RoofBevel.IsAvailable) return DoNothing;
            if (!double.IsNaN(wall.Radius)) return DoNothing;
            if (wall.HasNeighborRoundWalls()) return DoNothing;
            DWall currentWall = receiver.CurrentWall;
            receiver.CurrentWall = wall;
            wall.RoofBevel.IsAvailable = true;
            // The default angle is π/4 and the default mounting height is half the wall height;
            // for example, a wall of height 250 gives 125.
            wall.RoofBevel.Angle = double.IsNaN(angle) ? Math.PI / 4 : angle;
            wall.RoofBevel.MountingHeight = double.IsNaN(mountingHeight) ? wall.Height * 0.5 : mountingHeight;
            MaterialsHelper.SetRoofBevelDefaultSurfaceMaterial(wall.RoofBevel);
            if (receiver == Get.CurLevel) Enumerator.RegisterNewInstance(wall.RoofBevel);
            RoofBevelCommandBase.InvalidateRoofBevel(wall.RoofBevel, ChangeAspect.Modification);
            return new DisableRoofBevelCommand(this, receiver, currentWall, wall);
        }
    }

    internal class SelectRoofBevelCommand : RoofBevelCommandBase
    {
        private readonly Point2D point;
        private readonly DRoofs roofBevel;

        public SelectRoofBevelCommand(string s, Point2D p) : base(s)
        {
            point = p;
            Considerable = false;
        }

        public SelectRoofBevelCommand(string s, DRoofs rb) : base(s)
        {
            roofBevel = rb;
            Considerable = false;
        }

        public override Command BuildCommand(Level receiver)
        {
            // A bevel given to the constructor wins over searching at the point.
            DRoofs roof = roofBevel;
            if (roof == null) roof = FindRoofBevelAt(receiver, point);
            if (roof == null) return DoNothing;
            // The bevel is invalidated with Update even when it turns out to be on the current
            // wall already.
            ChangeManager.Invalidate(roof, ChangeAspect.Update);
            DWall curWall = receiver.CurrentWall;
            // Selecting the bevel of the current wall changes nothing and records no undo.
            if (curWall == roof.Wall) return DoNothing;
            receiver.CurrentWall = roof.Wall;
            return new SetCurrentWallCommand(this, receiver, curWall);
        }

        public static DRoofs FindRoofBevelAt(Level receiver, Point2D p)
        {
            // Returns the first wall in Walls order whose available bevel's ground shape contains
            // p, so overlapping shapes resolve by wall order. Returns null when none matches.
            foreach (DWall wall in receiver.Walls)
            {
                if (wall.RoofBevel.IsAvailable && wall.RoofBevel.GetShapeOnGround().Contains(p))
                {
                    return wall.RoofBevel;
                }
            }
            return null;
        }
    }

    #endregion

    #region Delegate to set value

    /// <summary>
    /// In these subclasses Slope carries the new value of whichever property the subclass sets, not
    /// only an angle.
    /// </summary>
    public sealed class RoofBevelAngleCommand : RoofBevelCommand2
    {
        public RoofBevelAngleCommand(string s, double ang) : base(s, ang) { }
        private RoofBevelAngleCommand(string s, double ang, DRoofs rb) : base(s, ang, rb) { }

        protected override Command BuildCommand(DRoofs roof)
        {
            double oldAngle = roof.Angle;
            roof.Angle = Slope;
            // The undo holds the old angle and is bound to this bevel, so it sets the value back
            // without searching again.
            return new RoofBevelAngleCommand(base.Description, oldAngle, roof);
        }
    }

    public sealed class RoofBevelDepthCommand : RoofBevelCommand2
    {
        public RoofBevelDepthCommand(string s, double w) : base(s, w) { }
        private RoofBevelDepthCommand(string s, double w, DRoofs rb) : base(s, w, rb) { }

        protected override Command BuildCommand(DRoofs roof)
        {
            double oldWidth = roof.Depth;
            // Same pattern as the angle command, applied to Depth.
            roof.Depth = Slope;
            return new RoofBevelDepthCommand(base.Description, oldWidth, roof);
        }
    }

    internal sealed class RoofBevelDepth2Command : RoofBevelCommand2
    {
        public RoofBevelDepth2Command(string s, double d) : base(s, d) { }

        private RoofBevelDepth2Command(string s, double d, DRoofs rb) : base(s, d, rb) { }

        protected override Command BuildCommand(DRoofs roof)
        {
            double oldDepth = roof.Depth2;
            // Same pattern, applied to Depth2.
            roof.Depth2 = Slope;
            return new RoofBevelDepth2Command(base.Description, oldDepth, roof);
        }
    }

    public sealed class RoofBevelMountingHeightCommand : RoofBevelCommand2
    {
        public RoofBevelMountingHeightCommand(string s, double h) : base(s, h) { }

        private RoofBevelMountingHeightCommand(string s, double h, DRoofs rb) : base(s, h, rb) { }

        protected override Command BuildCommand(DRoofs roof)
        {
            // Heights of at least the level height minus 1 are refused with no undo; for example,
            // with level height 250, any value of 249 or more is rejected.
            if (Slope >= roof.Wall.Level.Height - 1) return DoNothing;
            double oldHeight = roof.MountingHeight;
            roof.MountingHeight = Slope;
            return new RoofBevelMountingHeightCommand(base.Description, oldHeight, roof);
        }
    }

    #endregion
}
