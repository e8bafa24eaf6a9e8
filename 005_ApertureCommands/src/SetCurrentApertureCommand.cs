/*
 * Undo step that makes an aperture current on a level. It can also make the aperture's parent
 * object current and one of its halves current, and it is flagged as not considerable.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Common;
using Priteza.Framework.Command;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.RoofDormers;

namespace ApertureCommands
{
    /// <summary>
    /// Undo команда для выделения проема и, при необходимости, его половинки
    /// </summary>
    internal class SetCurrentApertureCommand : UndoCommand
    {
        private Aperture aperture;
        private HalfAperture half;
        private Level level;
        private bool updateLevel;

        public SetCurrentApertureCommand(Command parent, Level level, Aperture aperture, HalfAperture half, bool updateLevel)
          : base(parent)
        {
            this.aperture = aperture;
            this.level = level;
            this.half = half;
            this.updateLevel = updateLevel;
            base.Considerable = false;
        }

        /// <summary>
        /// Shorter form for when no half is to be made current: it passes a null half.
        /// </summary>
        public SetCurrentApertureCommand(Command parent, Level level, Aperture aperture, bool updateLevel)
          : this(parent, level, aperture, null, updateLevel)
        {
        }

        protected override Command DoCommand()
        {
            this.level.CurrentAperture = this.aperture;
            // The parent object is made current only after CurrentAperture is set.
            if (this.updateLevel)
            {
                this.level.SetParentObjectAsCurrent(this.aperture);
            }
            // With a null half, the current half is left as it was.
            if (this.half != null)
            {
                this.half.SetAsCurrent();
            }
            return base.DoCommand();
        }
    }
}
