/*
 * Sets an aperture's mounting height through the shared set-property flow and returns a command
 * with the previous value as its undo. A window's dependent sill is raised or lowered by the same
 * amount. For apertures lying in a floor or ceiling, the value is treated as relative to the inner
 * bounds' MinY, which is added when storing and subtracted from the undo value.
 */
using System;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.Util;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
    internal class ApertureMountingHeightCommand : ApertureSetPropertyCommand
    {
        public ApertureMountingHeightCommand(string description, double value)
            : base(description, value)
        {
        }

        protected override Command ApplyChange(Level level, Priteza.Datamodel.Architect.Apertures.Aperture aperture)
        {
            var oldValue = aperture.MountingHeight;

            if (ApertureTypeHelper.IsWindow(aperture.Type))
            {
                var wallSill = Priteza.Framework.ObjectShells.ConstructionShell.GetDependentWidowSill(aperture);

                if (wallSill != null)
                {
                    // The shift is computed before MountingHeight changes. For example, going from
                    // 0.80 to 1.00 raises the sill by 0.20.
                    wallSill.MountingHeight += NewValue - oldValue;
                    ChangeManager.Invalidate(wallSill, ChangeAspect.Geometry | ChangeAspect.ConstructionGeometry);
                }
            }

            double offset = 0;

            if (aperture.IsHorizontal())
            {
                var isFloor = aperture.Parent is RoomFloor;
                if (isFloor || aperture.Parent is RoomCeil)
                {
                    // Horizontal apertures hosted in a floor or ceiling measure their height from
                    // the bottom edge of the host's inner bounds; other hosts keep offset 0.
                    var rect =
                        (RectangularShape)
                            (isFloor
                                ? ((RoomFloor)aperture.Parent).GetInnerBounds()
                                : ((RoomCeil)aperture.Parent).GetInnerBounds());

                    offset = rect.MinY;
                }
            }

            // The undo stores the old value minus the offset, so undoing on a floor or ceiling
            // restores the original height.
            aperture.MountingHeight = NewValue + offset;

            return new ApertureMountingHeightCommand(Description, oldValue - offset);
        }
    }
}
