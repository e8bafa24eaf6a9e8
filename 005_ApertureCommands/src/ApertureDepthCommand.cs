/*
 * Sets an aperture's depth through the shared set-property flow and returns a command holding the
 * previous depth, which serves as the undo. For a window with a dependent sill, the sill's
 * thickness changes by the same amount as the depth, its faces are fitted to the new depth, and
 * the sill is invalidated.
 */
using System;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Util;

namespace ApertureCommands
{
    internal class ApertureDepthCommand : ApertureSetPropertyCommand
    {
        public ApertureDepthCommand(string description, double value)
            : base(description, value)
        {
        }

        protected override Command ApplyChange(Level level, Priteza.Datamodel.Architect.Apertures.Aperture aperture)
        {
            var oldValue = aperture.Depth;

            if (ApertureTypeHelper.IsWindow(aperture.Type))
            {
                var wallSill = Priteza.Framework.ObjectShells.ConstructionShell.GetDependentWidowSill(aperture);

                // Signed change in depth. For example, going from 0.20 to 0.30 gives 0.10, so the
                // sill thickens by 0.10; the undo command later applies -0.10.
                double d = NewValue - oldValue;

                if (wallSill != null)
                {
                    wallSill.Thickness += d;
                    // Runs before aperture.Depth is assigned, so the sill faces receive the new
                    // depth directly.
                    wallSill.EditFacesForDepth(NewValue);
                    ChangeManager.Invalidate(wallSill, ChangeAspect.Geometry | ChangeAspect.ConstructionGeometry);
                }
            }

            aperture.Depth = NewValue;
            return new ApertureDepthCommand(Description, oldValue);
        }
    }
}
