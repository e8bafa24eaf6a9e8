using Priteza.Datamodel.Architect;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    /// <summary>
    /// Undo команда для изменения толщины стены
    /// </summary>
    internal class ChangeWallThicknessCommand : UndoCommand
    {
        private Wall wall;
        private double thickness;

        /// <summary>
        /// The parent is always null and DoCommand returns Command.NoUndo, so this step records no
        /// reverse step.
        /// </summary>
        public ChangeWallThicknessCommand(Wall wall, double value)
          : base(null)
        {
            this.wall = wall;
            this.thickness = value;
        }

        protected override Command DoCommand()
        {
            this.wall.Thickness = this.thickness;
            ChangeManager.Invalidate(this.wall.StartKnot, ChangeAspect.LightConstruction);
            ChangeManager.Invalidate(this.wall.EndKnot, ChangeAspect.LightConstruction);
            return Command.NoUndo;
        }
    }
}
