/*
 * Puts a wall back on a level with the knots it had when the command was built. It re-adds the
 * wall and any missing knots, restores the wall's current status, and marks the knots as changed.
 * It returns a RemoveWallCommand for the same wall.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    /// <summary>
    /// Undo команда для добавления стены
    /// </summary>
    internal class RestoreWallCommand : UndoCommand
    {
        private Level level;
        private Wall wall;
        private WallKnot startKnot;
        private WallKnot endKnot;
        private bool wasCurrent;

        /// <summary>
        /// Конструктор, передаем уровень, на котором строим, стену и пару её вершин
        /// </summary>
        public RestoreWallCommand(Command parent, Level level, Wall wall)
          : base(parent)
        {
            this.level = level;
            this.wall = wall;
            // The knots are captured at construction, so later changes to the wall's knots do not
            // change what is restored.
            this.startKnot = wall.StartKnot;
            this.endKnot = wall.EndKnot;
            // Whether the wall was current is also fixed at construction; DoCommand reselects it
            // only in that case.
            this.wasCurrent = this.level != null && this.level.CurrentWall == wall;
        }

        protected override Command DoCommand()
        {
            // The wall first gets fresh knots and then the saved ones, so each knot setter runs
            // with a value that differs from the one it holds.
            this.wall.StartKnot = new WallKnot();
            this.wall.EndKnot = new WallKnot();
            this.wall.StartKnot = this.startKnot;
            this.wall.EndKnot = this.endKnot;
            // The Contains checks keep the wall and its knots from being added twice if they are
            // still on the level.
            if (!this.level.Walls.Contains(this.wall))
            {
                this.level.Walls.Add(this.wall);
            }
            if (!this.level.Knots.Contains(this.startKnot))
            {
                this.level.Knots.Add(this.startKnot);
            }
            if (!this.level.Knots.Contains(this.endKnot))
            {
                this.level.Knots.Add(this.endKnot);
            }
            if (this.wasCurrent)
            {
                this.level.CurrentWall = this.wall;
            }
            if (this.level == Get.CurLevel)
            {
                ChangeManager.Invalidate(this.wall.StartKnot, ChangeAspect.LightConstruction);
                ChangeManager.Invalidate(this.wall.EndKnot, ChangeAspect.LightConstruction);
                // An update is performed only when the level now has exactly one wall, for example
                // after restoring the only wall of an emptied level.
                if (this.level.Walls.Count == 1)
                {
                    ChangeManager.PerformUpdate();
                }
            }
            return new RemoveWallCommand(null, this.level, this.wall);
        }
    }
}
