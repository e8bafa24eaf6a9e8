/*
 * Base for commands that set one numeric aperture property. DoCommand resolves the target, meaning
 * the aperture given at construction or else the level's current aperture, and calls the
 * subclass's ApplyChange, which makes the change and returns its undo. Afterwards it invalidates
 * the aperture's dimensions and geometry. It also invalidates the owner's geometry when the
 * aperture sits at floor level.
 */
using System;
using Priteza.Datamodel.Architect;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    public abstract class ApertureSetPropertyCommand : ApertureCommand
    {
        private readonly Priteza.Datamodel.Architect.Apertures.Aperture _aperture;
        private double _mvAperturePropertyValue;

        protected ApertureSetPropertyCommand(string description, double value, Priteza.Datamodel.Architect.Apertures.Aperture aperture = null) : base(description)
        {
            NewValue = value;
            _aperture = aperture;
        }

        protected override Command DoCommand()
        {
            Console.WriteLine(@"~~~~~~~~~~ SetAperturePropertyCommand");

            // With no aperture given and none current, nothing runs and no undo is produced.
            var aperture = _aperture ?? CurrentLevel.CurrentAperture;
            if (aperture == null)
            {
                return DoNothing;
            }

            // The undo or no-op command from ApplyChange is passed through unchanged.
            var cmd = ApplyChange(CurrentLevel, aperture);

            ChangeManager.Invalidate(aperture, ChangeAspect.Dimensions);
            ChangeManager.Invalidate(aperture, ChangeAspect.Geometry | ChangeAspect.ConstructionGeometry);
            if (aperture.Owner != null)
            {
                // A mounting height below 0.001 counts as floor level, where the owner's geometry
                // is also affected.
                if (aperture.MountingHeight < 0.001)
                {
                    ChangeManager.Invalidate(aperture.Owner, ChangeAspect.Geometry | ChangeAspect.ConstructionGeometry);
                }
            }
            return cmd;
        }


        /// <summary>
        /// Settable so that ApplyChange can clamp the requested value, as the distance command
        /// does, before applying it.
        /// </summary>
        public double NewValue
        {
            get { return _mvAperturePropertyValue; }
            set { _mvAperturePropertyValue = value; }
        }

        protected abstract Command ApplyChange(Level level, Priteza.Datamodel.Architect.Apertures.Aperture aperture);
    }
}
