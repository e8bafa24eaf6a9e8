/*
 * Sets the hinge direction on the level's current aperture and returns a command holding the
 * previous direction as its undo. Only standard and constructive apertures have a hinge direction;
 * for any other type nothing changes and no undo is made. After a change, the current aperture's
 * geometry is invalidated.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    public class ApertureHingesCommand : ApertureCommand
    {
        public ApertureHingesCommand(string description, HingesDirections hDir) :
            base(description)
        {
            HingesDirection = hDir;
        }

        protected HingesDirections HingesDirection { get; set; }

        protected override Command DoCommand()
        {
            var oldValue = SetHingesProperty();

            // Null means the current aperture takes no hinges.
            if (oldValue == null)
            {
                return DoNothing;
            }

            ChangeManager.Invalidate(CurrentLevel.CurrentAperture, ChangeAspect.Geometry | ChangeAspect.ConstructionGeometry);
            return new ApertureHingesCommand(Description, oldValue.Value);
        }

        /// <summary>
        /// Tries the standard aperture type first, then the constructive one. It returns the
        /// replaced direction, or null when the current aperture is neither type or there is no
        /// current aperture.
        /// </summary>
        private HingesDirections? SetHingesProperty()
        {
            var stdAperture = CurrentLevel.CurrentAperture as StandardAperture;
            if (stdAperture != null)
            {
                var oldValue = stdAperture.HingesDirection;
                stdAperture.HingesDirection = HingesDirection;
                return oldValue;
            }
            var haaperture_ = CurrentLevel.CurrentAperture as ConstructiveAperture;
            if (haaperture_ != null)
            {
                var oldValue = haaperture_.HingesDirection;
                haaperture_.HingesDirection = HingesDirection;
                return oldValue;
            }
            return null;
        }
    }
}
