/*
 * Undo step that attaches an aperture to an owner. It gives each half that exists its connector,
 * sets the owner, makes the aperture current on the level if one is given, and marks the
 * aperture's 3D data as changed before the base command runs.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Framework.Command;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    /// <summary>
    /// Команда для привязывания проема к владельцу
    /// </summary>
    internal class AttachApertureCommand : UndoCommand
    {
        private Aperture aperture;
        private Level level;
        private IAperturable aperturable;
        private AbstractConnector firstHalfConnector;
        private AbstractConnector secondHalfConnector;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="parent">Родительская команда</param>
        /// <param name="level">Уровень, на котором работаем</param>
        /// <param name="aAperturable">Объект, в который помещаем проем</param>
        /// <param name="aAperture">Помещаемый проем</param>
        /// <param name="aFirstHalfConn">Соединитель для передней половинки</param>
        /// <param name="aSecondHalfConn">Соединитель для задней половинки</param>
        public AttachApertureCommand(Command parent, Level level, IAperturable aAperturable, Aperture aAperture, AbstractConnector aFirstHalfConn, AbstractConnector aSecondHalfConn)
          : base(parent)
        {
            this.aperture = aAperture;
            this.level = level;
            this.aperturable = aAperturable;
            this.firstHalfConnector = aFirstHalfConn;
            this.secondHalfConnector = aSecondHalfConn;
        }

        protected override Command DoCommand()
        {
            // The front half takes the first connector and the back half takes the second; a
            // missing half is skipped and its connector argument is ignored.
            if (this.aperture.FrontHalf != null)
            {
                this.aperture.FrontHalf.Connector = this.firstHalfConnector;
            }
            if (this.aperture.BackHalf != null)
            {
                this.aperture.BackHalf.Connector = this.secondHalfConnector;
            }
            this.aperture.SetOwner(this.aperturable);
            // A null level is allowed; the current aperture is then left as it was.
            if (this.level != null)
            {
                this.level.CurrentAperture = this.aperture;
            }
            // The aperture is marked as changed only after its owner and connectors are set.
            ChangeManager.Invalidate(this.aperture, ChangeAspect.Render3DData);
            return base.DoCommand();
        }
    }
}
