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
        /// The wall and the thickness it gets back; DoCommand hands back the same command for the
        /// thickness it leaves, so that redo sets it again.
        /// </summary>
        public ChangeWallThicknessCommand(Wall wall, double value)
          : base(null)
        {
            this.wall = wall;
            this.thickness = value;
        }

        protected override Command DoCommand()
        {
            double current = this.wall.Thickness;
            this.wall.Thickness = this.thickness;
            ChangeManager.Invalidate(this.wall.StartKnot, ChangeAspect.LightConstruction);
            ChangeManager.Invalidate(this.wall.EndKnot, ChangeAspect.LightConstruction);
            return new ChangeWallThicknessCommand(this.wall, current);
        }
    }
}
