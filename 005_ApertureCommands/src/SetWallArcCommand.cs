/*
 * Turns a wall into an arc around a given center, or moves an existing arc's center, and returns a
 * cumulative command that reverses the change. The wall is the one given at construction, or else
 * the level's current wall. BuildCommand handles the straight-wall case through WallRadiusCommand,
 * and ApplyArc then sets the center.
 */
using Priteza.Datamodel.Architect;
using Priteza.Framework.Command;
using System;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework;
using Geom2D = Priteza.Geom2D;

namespace ApertureCommands
{
    public class SetWallArcCommand : LevelEditCommand
    {
        protected Wall Wall { get; private set; }
        protected Geom2D.Point2D Center { get; private set; }
        protected int ArcDirection { get; private set; }
        bool Reverse { get; set; }

        public SetWallArcCommand(string name, Geom2D.Point2D center, int arcDirection, bool reverse) : base(name)
        {
            Center = center;
            ArcDirection = arcDirection;
            Reverse = reverse;
        }
        public SetWallArcCommand(string name, Wall wall, Geom2D.Point2D center, int arcDirection, bool reverse)
            : this(name, center, arcDirection, reverse)
        {
            Wall = wall;
        }

        public override Command BuildCommand(Level level)
        {
            // A current wall is required even when Wall was set at construction.
            if (level == null || Center.IsNaN() || level.CurrentWall == null)
                return Command.DoNothing;

            Wall wall = Wall ?? level.CurrentWall;
            Geom2D.Point2D oldCenter = wall.GetArcCenterPoint();

            var ufc = new UndoCumulativeCommand(this);
            if (oldCenter.IsNaN())
            {
                // A straight wall first gets a radius of ArcDirection times half the distance from
                // center to start. For example, distance 4 with direction -1 gives -2. If that
                // already places the center within 0.001, no further step is needed.
                ufc.Insert(new WallRadiusCommand(string.Empty, ArcDirection * Center.Distance(wall.StartPoint) / 2, wall).BuildCommand(level));
                if (Center.Equals(wall.GetArcCenterPoint(), 0.001))
                    return ufc;
            }
            else if (oldCenter.Equals(Center, 0.001) && Math.Sign(wall.Radius) * ArcDirection > 0)
                return Command.DoNothing;

            ufc.Insert(ApplyArc(level, wall));

            ChangeManager.Invalidate(wall.StartKnot, ChangeAspect.DisplayWallKont);
            ChangeManager.Invalidate(wall.EndKnot, ChangeAspect.DisplayWallKont);

            return ufc;
        }

        protected Command ApplyArc(Level level, Wall wall)
        {
            // A radius whose sign disagrees with ArcDirection, or any radius when ArcDirection is
            // 0, is negated. For example, radius 3 with direction -1 becomes -3.
            int sign = wall.Radius < 0 ? -1 : 1;
            Geom2D.Point2D oldCenter = wall.GetArcCenterPoint();
            if (sign * ArcDirection < 1) wall.Radius *= -1;
            if (wall.BackFace.Shape is Geom2D.Shapes.Arc2D)
            {
                wall.SetArcCenter(Center, Reverse);
                // Knots on a level other than the current one are updated here directly.
                if (level != Get.CurLevel)
                {
                    wall.StartKnot.Update();
                    wall.EndKnot.Update();
                }
                // The undo command is bound to the wall that was changed here.
                return new SetWallArcCommand(Description, wall, oldCenter, sign, Reverse);
            }
            else return Command.DoNothing;
        }
    }
}
