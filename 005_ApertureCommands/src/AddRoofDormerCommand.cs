using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Datamodel.Details.Common;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Command;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.RoofDormers;

namespace ApertureCommands
{
    /// <summary>
    /// Undo команда для вставки мансардного окна на скатную крышу
    /// </summary>
    internal class AddRoofDormerCommand : UndoCommand
    {
        private readonly RoofDormer roofDormer;
        private readonly RoofBevelConnector connector;
        private readonly bool select;

        /// <summary>
        /// Конструктор, передаем само мансардное окно (кровля берется из его соединителя) и признак того, станет ли мансардное окно выделенным объектом после завершения команды
        /// </summary>
        public AddRoofDormerCommand(Command parent, RoofDormer roofDormer, bool aSelect)
          : base(parent)
        {
            this.roofDormer = roofDormer;
            this.select = aSelect;
            // The connector is captured at construction. The dormer's connector must be a
            // RoofBevelConnector, otherwise connector is null and DoCommand cannot reach the
            // bevel.
            this.connector = roofDormer.Connector as RoofBevelConnector;
        }

        protected override Command DoCommand()
        {
            RoofBevel roofBevel = this.connector.RoofBevel;
            // A pending update is run when the bevel has no RoomFace, as in
            // EnableRoofBevelCommand2.
            if (roofBevel.RoomFace == null)
            {
                ChangeManager.PerformUpdate();
            }
            // List membership and connector are both restored, the reverse of
            // RemoveRoofDormerCommand.
            roofBevel.RoofDormers.Add(this.roofDormer);
            this.roofDormer.Connector = this.connector;
            // The selection changes only when aSelect was true.
            if (this.select)
            {
                roofBevel.Level.CurrentRoofDormer = this.roofDormer;
            }
            ChangeManager.Invalidate(this.roofDormer, ChangeAspect.Render3DData);
            return base.DoCommand();
        }
    }
}
