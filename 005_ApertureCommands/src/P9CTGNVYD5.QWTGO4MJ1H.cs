using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Datamodel.Details.Common;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Command;
using Priteza.Datamodel.Architect.RoofDormers;

namespace ApertureCommands
{
    /// <summary>
    /// Undo команда для выделения стены
    /// </summary>
    internal class SetCurrentWallCommand : UndoCommand
    {
        private Wall wall;
        private Level level;

        /// <summary>
        /// Конструктор, передаем уровень и стену, которую надо сделать текущей
        /// </summary>
        public SetCurrentWallCommand(Command parent, Level level, Wall aWall)
          : base(parent)
        {
            this.wall = aWall;
            this.level = level;
            // Selection-only step, with Considerable = false. A null wall is passed to CurrentWall
            // as is.
            base.Considerable = false;
        }

        protected override Command DoCommand()
        {
            this.level.CurrentWall = this.wall;
            return base.DoCommand();
        }
    }
}
