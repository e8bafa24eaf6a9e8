/*
 * Undo step that inserts a knot into a wall. It adds the new knot to the level's knot list, moves
 * the wall's end at the target knot onto the new knot, and sets the target knot to the given
 * point. It then selects the new knot and marks both knots as changed.
 */
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Framework.Command;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Framework.ModuleCommunications;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework;
using Priteza.Geom2D;

namespace ApertureCommands
{
    /// <summary>
    /// Undo команда для создания новой вершины на выделенной стене
    /// </summary>
    internal class InsertWallKnotCommand : UndoCommand
    {
        private WallKnot targetKnot;
        private WallKnot newKnot;
        private Wall wall;
        private Point2D point;
        /// <summary>
        /// Position of the new knot in level.Knots; a negative value appends it instead.
        /// </summary>
        private int index;

        //передаем стену в которой создаем вершину и вершину к которой привязаны, стена и координаты построенной вершины
        public InsertWallKnotCommand(Command parent, WallKnot aTar, Wall aWall, WallKnot newTar, Point2D point, int index)
          : base(parent)
        {
            this.targetKnot = aTar;
            this.newKnot = newTar;
            this.wall = aWall;
            this.point = point;
            this.index = index;
        }

        protected override Command DoCommand()
        {
            Level level = targetKnot.Level;
            if (this.index < 0)
            {
                level.Knots.Add(this.newKnot);
            }
            else
            {
                level.Knots.Insert(this.index, this.newKnot);
            }
            // If the wall does not start at the target knot, its end knot is replaced, without
            // checking that it ends there.
            if (this.wall.StartKnot == this.targetKnot)
            {
                wall.StartKnot = this.newKnot;
            }
            else
            {
                wall.EndKnot = this.newKnot;
            }
            targetKnot.Point = point;
            level.Knots.Select(this.newKnot);
            // The target knot only moved, so it gets LightConstruction, while the new knot gets
            // Render3DData.
            ChangeManager.Invalidate(this.targetKnot, ChangeAspect.LightConstruction);
            ChangeManager.Invalidate(this.newKnot, ChangeAspect.Render3DData);
            return base.DoCommand();
        }
    }
}
