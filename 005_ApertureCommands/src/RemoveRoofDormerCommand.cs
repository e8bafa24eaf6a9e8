using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    /// <summary>
    /// Undo команда для удаления мансардного окна со скатной крыши
    /// </summary>
    internal class RemoveRoofDormerCommand : UndoCommand
    {
        private readonly RoofDormer selectRoofDormer;

        private readonly RoofDormer roofDormer;

        /// <summary>
        /// Конструктор, передаем мансардное окно и ту мансарду, которую надо выделить после завершения работы
        /// </summary>
        public RemoveRoofDormerCommand(Command parent, RoofDormer roofDormer, RoofDormer selectRoofDormer)
          : base(parent)
        {
            this.selectRoofDormer = selectRoofDormer;
            this.roofDormer = roofDormer;
        }

        protected override Command DoCommand()
        {
            // The selection is set on the level from Get.CurLevel, not on a level taken from the
            // dormer.
            Level level = Get.CurLevel;
            // The dormer leaves its bevel's list before its Connector is cleared. This reverses
            // AddRoofDormerCommand, which sets both.
            this.roofDormer.RoofBevel.RoofDormers.Remove(this.roofDormer);
            this.roofDormer.Connector = null;
            ChangeManager.Invalidate(this.roofDormer, ChangeAspect.MassiveRelations);
            // A null selectRoofDormer keeps the current dormer selection.
            if (this.selectRoofDormer != null)
            {
                level.CurrentRoofDormer = this.selectRoofDormer;
            }
            return base.DoCommand();
        }
    }
}
