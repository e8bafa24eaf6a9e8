/*
 * Sets the opening direction on the level's current aperture when that aperture is a standard
 * aperture, and returns a command with the previous direction as its undo. When the aperture sits
 * at floor level, the current room's floor is also invalidated, because the change affects it.
 */
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    public class ApertureOpeningCommand : ApertureCommand
    {
        private OpeningDirections _openingDirection;

        public ApertureOpeningCommand(string description, OpeningDirections openingDirection) : 
            base(description)
        {
            OpeningDirection = openingDirection;
        }

        protected OpeningDirections OpeningDirection
        {
            get { return _openingDirection; }
            set { _openingDirection = value; }
        }

        protected override Command DoCommand()
        {
            var stdAperture = CurrentLevel.CurrentAperture as StandardAperture;
            if (stdAperture == null)
            {
                return DoNothing;
            }

            var oldValue = stdAperture.OpeningDirection;
            stdAperture.OpeningDirection = OpeningDirection;
            // A mounting height below 0.001 is treated as sitting on the floor.
            if (stdAperture.MountingHeight < 0.001)
            {
                ChangeManager.Invalidate(Priteza.Framework.Get.CurRoom.Floor, ChangeAspect.Geometry);
            }
            ChangeManager.Invalidate(stdAperture, ChangeAspect.Geometry | ChangeAspect.ConstructionGeometry);
            return new ApertureOpeningCommand(Description, oldValue);
        }
    }
}
