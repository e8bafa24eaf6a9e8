/*
 * Sets an aperture's width through the shared set-property flow and returns a command holding the
 * previous width and this aperture as its undo. A window's dependent sill is repositioned to the
 * new width. When the aperture has a room-object host and the width changes by more than 1, the
 * undo also includes the result of invoking a removal of that host.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Util;

namespace ApertureCommands
{
    internal class ApertureWidthCommand : ApertureSetPropertyCommand
    {
        public ApertureWidthCommand(string description, double value, Priteza.Datamodel.Architect.Apertures.Aperture aperture = null)
            : base(description, value, aperture)
        {
        }

        protected override Command ApplyChange(Level level, Priteza.Datamodel.Architect.Apertures.Aperture aperture)
        {
            var oldValue = aperture.Width;

            WindowSillMural wallSill = null;

            if (ApertureTypeHelper.IsWindow(aperture.Type))
            {
                wallSill = Priteza.Framework.ObjectShells.ConstructionShell.GetDependentWidowSill(aperture);
            }

            // The width is assigned before the sill update so that UpdatePosition reads the new
            // width.
            aperture.Width = NewValue;

            if (wallSill != null)
            {
                wallSill.UpdatePosition(aperture);
                ChangeManager.Invalidate(wallSill, ChangeAspect.Geometry | ChangeAspect.ConstructionGeometry);
            }

            var apertureHost = ToRoomObject(aperture);

            if (apertureHost != null)
            {
                // For example, 0.90 to 1.20 differs by 0.3, so it keeps the plain undo; only
                // changes larger than 1 involve the host.
                if (System.Math.Abs(oldValue - NewValue) > 1)
                {
                    var cm = new UndoCumulativeCommand(this);
                    cm.Add(new RemoveRoomObjectCommand(apertureHost).InvokeWithUndo(true));
                    // The undo holds the aperture reference, so it applies to this aperture.
                    cm.Add(new ApertureWidthCommand(Description, oldValue, aperture));
                    return cm;
                }
            }

            return new ApertureWidthCommand(Description, oldValue, aperture);
        }
    }
}
