using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Geom2D.Shapes;
using Priteza.Framework.Command;
using Priteza.Geom2D;
using Priteza.Framework.ModuleCommunications;
using Priteza.Datamodel.Architect.RoofDormers;

namespace ApertureCommands
{
    /// <summary>
    /// Undo команда для удаления фаски со стены
    /// </summary>
    internal class DisableRoofBevelCommand : UndoCommand
    {
        private Wall selectWall;
        private Level level;
        private Wall wall;

        /// <summary>
        /// Конструктор, передаем уровень на котором удаляем фаску, ту стену, которая будет выделена после завершения работы команды, и стену к которой приклеена фаска
        /// </summary>
        public DisableRoofBevelCommand(Command parent, Level level, Wall selectWall, Wall wall)
          : base(parent)
        {
            this.wall = wall;
            this.level = level;
            this.selectWall = selectWall;
        }

        /// <summary>
        /// Switches off the wall's roof bevel and, if selectWall is given, moves the selection to
        /// it.
        /// </summary>
        protected override Command DoCommand()
        {
            // A null wall makes the step a no-op, and it returns Command.DoNothing without
            // invalidating anything or changing the selection.
            if (this.wall == null)
            {
                return Command.DoNothing;
            }
            this.wall.RoofBevel.IsAvailable = false;
            RoofBevelCommandBase.InvalidateRoofBevel(this.wall.RoofBevel, ChangeAspect.MassiveRelations);
            // A null selectWall leaves the current wall unchanged.
            if (this.selectWall != null)
            {
                this.level.CurrentWall = this.selectWall;
            }
            return base.DoCommand();
        }
    }
}
