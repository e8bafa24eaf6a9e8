/*
 * Undo step that makes a dormer current on a level and makes the wall of its roof bevel the
 * current wall; it is flagged as not considerable.
 */
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Datamodel.Architect.RoofDormers;

namespace ApertureCommands
{
    /// <summary>
    /// Undo команда для выделения мансардного окна на скатной крыше после окончания работы команды
    /// </summary>
    internal class SetCurrentRoofDormerCommand : UndoCommand
    {
        private RoofDormer dormer;

        private Level level;

        public SetCurrentRoofDormerCommand(Command parent, Level level, RoofDormer aDormer)
          : base(parent)
        {
            this.dormer = aDormer;
            this.level = level;
            base.Considerable = false;
        }

        protected override Command DoCommand()
        {
            // A null dormer changes nothing, and the level is not read in that case.
            if (this.dormer != null)
            {
                this.level.CurrentRoofDormer = this.dormer;
                this.level.CurrentWall = this.dormer.RoofBevel.Wall;
            }
            return base.DoCommand();
        }
    }
}
