/*
 * Sets the angle at a wall knot between the current wall and its neighbour there by moving one
 * knot, and returns the command that moves it back. When the current wall is straight, is on the
 * current level and touches the knot, a direction is built by turning the neighbour wall's
 * direction by the angle in degrees. With ConnectedWall set, the far knot slides along an adjacent
 * wall's line to meet that direction. Otherwise, or if no adjacent line crosses it, the far knot
 * is placed at the current wall's length along it. Every other case falls back to RotateWall.
 */
using System;
using Priteza.Datamodel.Architect;
using Priteza.Framework.Command;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Geom2D = Priteza.Geom2D;

namespace ApertureCommands
{
    public class KnotAngleCommand : LevelEditCommand
    {
        private double angle;
        private WallKnot knot;
        private bool ConnectedWall;

        public KnotAngleCommand(string name, double angle, WallKnot knot, bool ConnectedWall) : base(name)
        {
            this.angle = angle;
            this.knot = knot;
            this.ConnectedWall = ConnectedWall;
        }

        public override Command BuildCommand(Level level)
        {
            Wall specifiedWall = level.CurrentWall;
            // The code treats a NaN Radius as a straight wall, so arcs, walls not at the knot and
            // walls on other levels all go to RotateWall.
            if (specifiedWall != null && level == Get.CurLevel &&
                (specifiedWall.StartKnot == knot || specifiedWall.EndKnot == knot) && double.IsNaN(specifiedWall.Radius))
            {
                if (specifiedWall.StartKnot == knot)
                {
                    Wall prevWall = null;
                    foreach (Wall w in knot.Walls)
                    {
                        if (w.EndKnot == knot)
                        {
                            prevWall = w;
                            break;
                        }
                    }
                    if (prevWall == null || !double.IsNaN(prevWall.Radius))
                        return new RotateWall(Description, angle).BuildCommand(level);

                    if (ConnectedWall)
                    {
                        // The reversed neighbour direction is turned by -angle, converted from
                        // degrees, so 90 gives -π/2 radians. sl is the target line through the
                        // knot end of the current wall.
                        Geom2D.Vector2D dirOrt = -1 * prevWall.Direction.Rotate(-angle * Math.PI / 180);
                        Geom2D.StreightLine2D sl = new Geom2D.StreightLine2D(specifiedWall.StartPoint, dirOrt);
                        // Each wall leaving the far knot is tried in turn, and the first one whose
                        // line crosses sl decides the result. Parallel lines give null, and then
                        // the next wall is tried.
                        foreach (Wall w in specifiedWall.EndKnot.Walls)
                            if (w != prevWall && w.StartKnot == specifiedWall.EndKnot)
                            {
                                var g = RotateWalls(w, sl, false);
                                if (g != null)
                                    return g;
                            }
                    }
                    return RotateFreeWall(specifiedWall.EndKnot, prevWall.Direction * specifiedWall.Length, -1);
                }
                // This is the mirror case. The knot is the current wall's end and the neighbour
                // starts there, so the current wall's start knot moves and the turn uses +angle.
                if (specifiedWall.EndKnot == knot)
                {
                    Wall nextWall = null;
                    foreach (Wall w in knot.Walls)
                    {
                        if (w.StartKnot == knot)
                        {
                            nextWall = w;
                            break;
                        }
                    }
                    if (nextWall == null || !double.IsNaN(nextWall.Radius))
                        return new RotateWall(Description, angle).BuildCommand(level);

                    if (ConnectedWall)
                    {
                        Geom2D.Vector2D oDir = -1.0 * nextWall.Direction;
                        Geom2D.Vector2D mVDir = oDir.Rotate(angle * Math.PI / 180);
                        Geom2D.StreightLine2D sl = new Geom2D.StreightLine2D(specifiedWall.EndPoint, mVDir);
                        foreach (Wall w in specifiedWall.StartKnot.Walls)
                            if (w != specifiedWall && w.EndKnot == specifiedWall.StartKnot)
                            {
                                var g = RotateWalls(w, sl, true);
                                if (g != null)
                                    return g;
                            }
                    }
                    return RotateFreeWall(specifiedWall.StartKnot, nextWall.Direction * specifiedWall.Length, 1);
                }
                return Command.DoNothing;
            }
            return new RotateWall(Description, angle).BuildCommand(level);
        }

        /// <summary>
        /// Moves the knot that wall shares with the current wall to where firstWall crosses wall's
        /// own line, so wall keeps its direction and only changes length. isLeft picks which end of
        /// wall is the shared one. Returns null when the cross point is NaN, and otherwise a
        /// MoveWallKnotCommand holding the knot's old point.
        /// </summary>
        private Command RotateWalls(Wall wall, Geom2D.StreightLine2D firstWall, bool isLeft)
        {
            WallKnot next = isLeft ? wall.StartKnot : wall.EndKnot;
            WallKnot prev = isLeft ? wall.EndKnot : wall.StartKnot;
            Geom2D.Vector2D nextDir = isLeft ? wall.Direction : -wall.Direction;
            Geom2D.StreightLine2D secondWall = new Geom2D.StreightLine2D(next.Point, nextDir);
            Geom2D.Point2D crossKnot = firstWall.AbsoluteCross(secondWall);
            if (!Geom2D.Point2D.IsNaN(crossKnot))
            {
                Geom2D.Point2D oldPoint = prev.Point;
                prev.Point = crossKnot;
                prev.Update();
                ChangeManager.Invalidate(prev, ChangeAspect.DisplayWallKont);
                return new MoveWallKnotCommand(this, prev, oldPoint);
            }
            return null;
        }

        private Command RotateFreeWall(WallKnot wallKont, Geom2D.Vector2D direction, int sign)
        {
            // Angles under 5 degrees in magnitude become +5, so both 2 and -3 give 5. This
            // overwrites the angle field.
            if (Math.Abs(angle) < 5)
                angle = 5;
            // With sign -1 the neighbour-length vector is reversed and turned by -angle; with sign
            // 1 it is kept and turned by +angle. The free knot ends up at knot.Point plus the
            // result.
            Geom2D.Vector2D dir = sign * direction;
            Geom2D.Vector2D next = dir.Rotate(sign * angle * Math.PI / 180);
            Geom2D.Point2D oldKnotPoint = wallKont.Point;
            Geom2D.Point2D newKnotPoint = knot.Point + next;
            wallKont.Point = newKnotPoint;

            UndoCumulativeCommand udc = new UndoCumulativeCommand(this);
            LevelEditCommand.AdjustArcRadii(wallKont, udc);
            wallKont.Update();
            ChangeManager.Invalidate(wallKont, ChangeAspect.DisplayWallKont);

            udc.Insert(new MoveWallKnotCommand(this, wallKont, oldKnotPoint));
            return udc;
        }
    }
}
