/*
 * Undo step that takes an aperture off its owner. It marks the aperture and its former owner as
 * changed, forces a disconnect while any half still has a face, and makes a patch aperture current
 * if one is given.
 */
using Priteza.Datamodel.Architect;
using Priteza.Framework.Command;
using Priteza.Datamodel.Architect.Apertures;

namespace ApertureCommands
{
    /// <summary>
    /// Undo команда для отсоединения проема от владельца
    /// </summary>
    internal class DetachApertureCommand : UndoCommand
    {
        private Aperture aperture;
        private Level level;
        private Aperture patch;
        private bool reselectAperture;

        public DetachApertureCommand(Command parent, Level level, Aperture broken, Aperture patch, bool reSelectApert)
          : base(parent)
        {
            this.aperture = broken;
            this.level = level;
            this.patch = patch;
            this.reselectAperture = reSelectApert;
        }

        protected override Command DoCommand()
        {
            // The owner is read before SetOwner(null); after that this local is the only path to
            // it for the invalidation below.
            IAperturable owner = this.aperture.Owner;
            this.aperture.SetOwner(null);
            Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(this.aperture, Priteza.Framework.ModuleCommunications.ChangeAspect.MassiveRelations);
            Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(owner, Priteza.Framework.ModuleCommunications.ChangeAspect.ManyToManyRelations);
            // ForcedDisconnect runs only if at least one half exists and still has a face;
            // otherwise it is skipped.
            if ((this.aperture.FrontHalf != null && this.aperture.FrontHalf.Face != null) || (this.aperture.BackHalf != null && this.aperture.BackHalf.Face != null))
            {
                this.aperture.ForcedDisconnect();
            }
            // The level is read only here, so with a null patch the current aperture is left
            // unchanged.
            if (this.patch != null)
            {
                this.level.CurrentAperture = this.patch;
            }
            return base.DoCommand();
        }
    }
}
