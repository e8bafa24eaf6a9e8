/*
 * Splits a wall in two at a middle knot. On an arc wall that knot is moved onto the arc itself.
 * The original wall keeps its start and ends at the new knot. A second wall is created from the
 * new knot to the old end knot, takes over the arc's center and sign, and is attached to the
 * existing end knot in place of the knot it created itself. The returned JoinWallsCommand2 on the
 * middle knot serves as the undo.
 */
using System;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
    /// <summary>
    /// Splits a wall at its middle point into two walls.
    /// </summary>
    public class WallArcSplitCommand : LevelEditCommand
    {
        private Wall m_wall;

        /// <summary>
        /// Initializes a new instance of the <see cref="ApertureCommands.WallArcSplitCommand"/> class.
        /// </summary>
        /// <param name="description">Description of command.</param>
        /// <param name="wall">Wall that will be split.</param>
        public WallArcSplitCommand(string description, Wall wall) : base(description)
        {
            m_wall = wall;
        }

        /// <summary>
        /// Executes the operation and returns operation for undo
        /// </summary>
        public override Command BuildCommand(Level level)
        {
            // The selection is cleared before any knots or walls change.
            new DeselectCommand(string.Empty).Invoke(true);

            Point2D middlePoint = Point2D.GetMiddlePoint(m_wall.StartPoint, m_wall.EndPoint);
            WallKnot endKnot = m_wall.EndKnot;
            Point2D oldCenter = m_wall.GetArcCenterPoint();
            WallKnot knot = new WallKnot { Point = middlePoint };

            // A NaN center marks a straight wall, and then the chord midpoint is used as it is.
            if (!oldCenter.IsNaN())
            {
                Vector2D center2MiddlePoint = new Vector2D(oldCenter, middlePoint);
                center2MiddlePoint.Normalize();
                // The vector is zero when the chord midpoint coincides with the center, which is
                // the case for a half circle. The wall normal, flipped for a negative radius, is
                // then used as the direction.
                if (center2MiddlePoint.IsZero())
                {
                    center2MiddlePoint = m_wall.Normal * (m_wall.Radius < 0 ? -1 : 1);
                }
                int sign = 1;
                double extent = Math.Abs((m_wall.BackFace.Shape as Arc2D).Extent);
                // An arc of more than 180 degrees has its middle on the far side of the center
                // from the chord midpoint, so the direction flips. For example, with center (0,0),
                // radius 5 and chord midpoint (0,3), the knot lands at (0,5) for a short arc and
                // at (0,-5) for a long one.
                if ((Math.Abs(extent - 180) > 1e-6) && (extent > 180))
                {
                    sign = -1;
                }
                knot.Point = oldCenter + sign * center2MiddlePoint * Math.Abs(m_wall.Radius);
            }

            m_wall.EndKnot = knot;

            // The new knot goes right after the wall's start knot in the level's knot list.
            int ind = level.Knots.IndexOf(m_wall.StartKnot);
            level.Knots.Insert(ind + 1, m_wall.EndKnot);

            // Creating the second half makes the new wall current, and the next line reads it from
            // there.
            new WallCreateCommand("!", knot.Point, endKnot.Point).BlankInvoke();

            Wall newWall = Get.CurWall;
            if (!Point2D.IsNaN(oldCenter))
            {
                // The second half gets the same center and radius sign, so both halves follow the
                // original circle.
                new SetWallArcCommand("!", newWall, oldCenter, Math.Sign(m_wall.Radius), false).BlankInvoke();
            }

            // The create command made its own end knot. That knot is dropped and the old end knot
            // is reused, so walls already joined there stay connected.
            level.Knots.Remove(newWall.EndKnot);
            newWall.EndKnot = endKnot;
            endKnot.Walls.Remove(newWall);
            // The new wall is put at the front of the end knot's wall list.
            endKnot.Walls.Insert(0, newWall);
            if (level == Get.CurLevel)
            {
                Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(newWall.EndKnot, Priteza.Framework.ModuleCommunications.ChangeAspect.Selection);
            }

            // Undo joins the two halves again at the middle knot.
            return new JoinWallsCommand2(base.Description, knot);
        }

        /// <summary>
        /// Sets wall face into the room
        /// </summary>
        /// <param name="face">Face that will be set</param>
        /// <param name="oldFace">Face that will be replaced</param>
        private void SetWallFace(WallFace face, WallFace oldFace)
        {
            Room room = face.Room;
            if (room == null)
            {
                return;
            }

            int index = room.WallFaces.IndexOf(oldFace);
            if (index != -1)
            {
                room.WallFaces.RemoveAt(index);
            }

            index = room.WallFaces.IndexOf(face);
            if (index != -1)
            {
                room.WallFaces.Insert(index + 1, oldFace);
            }

            oldFace.SetRoom(room);
        }
    }
}
