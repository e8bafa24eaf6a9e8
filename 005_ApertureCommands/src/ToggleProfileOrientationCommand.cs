/*
 * Flips a plane edge profile's border between the DownRight and TopLeft creating types and leaves
 * any other type as it is. It then marks the edge of every profile on that border as changed and
 * redraws the border's surface.
 */
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D.Shapes.BorderTools;

namespace ApertureCommands
{
    public class ToggleProfileOrientationCommand : RoomCommand
    {
        private PlaneEdgeProfile ChangedProfile;

        public ToggleProfileOrientationCommand(PlaneEdgeProfile profile)
        {
            Description = FrameworkStrings.CHANGE_PROFILE_OREINTATION;
            ChangedProfile = profile;
        }

        public override Command BuildCommand(Room room)
        {
            if (ChangedProfile == null)
            {
                // A null profile gives no change and no undo.
                return DoNothing;
            }
            if (ChangedProfile.EdgeBorder.CreatingType == CreatingTypes.DownRight)
                ChangedProfile.EdgeBorder.CreatingType = CreatingTypes.TopLeft;
            else if (ChangedProfile.EdgeBorder.CreatingType == CreatingTypes.TopLeft)
                ChangedProfile.EdgeBorder.CreatingType = CreatingTypes.DownRight;

            foreach (var profile in ChangedProfile.EdgeBorder.GetProfiles())
            {
                ChangeManager.Invalidate(profile.Edge, ChangeAspect.ChangeProperty);
            }
            ChangeManager.Invalidate(ChangedProfile.EdgeBorder.Surface, ChangeAspect.Redraw);
            
            // The undo is the same toggle on the same profile, so running it flips the type back.
            return new ToggleProfileOrientationCommand(ChangedProfile);
        }
    }
}
