/*
 * Sets an aperture's height through the shared set-property flow and returns a command with the
 * previous height as its undo. When the aperture has a room-object host and the height changes by
 * more than 1, the undo also includes the result of invoking a removal of that host.
 */
using System;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Util;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
    public class ApertureHeightCommand : ApertureSetPropertyCommand
    {
        public ApertureHeightCommand(string description, double value)
            : base(description, value)
        {
        }

        protected override Command ApplyChange(Level level, 
            Priteza.Datamodel.Architect.Apertures.Aperture aperture)
        {
            var oldValue = aperture.Height;

            aperture.Height = NewValue;

            var apertureHost = ToRoomObject(aperture);

            if (apertureHost != null)
            {
                // Small changes keep the plain undo. For example, 2.10 to 2.00 differs by 0.1, so
                // no host removal is involved.
                if (Math.Abs(oldValue - NewValue) > 1)
                {
                    var cm = new UndoCumulativeCommand(this);
                    cm.Add(new RemoveRoomObjectCommand(apertureHost).InvokeWithUndo(true));
                    // No aperture is passed here, so the undo applies to the level's current
                    // aperture when it runs.
                    cm.Add(new ApertureHeightCommand(Description, oldValue));
                    return cm;
                }
            }

            return new ApertureHeightCommand(Description, oldValue);
        }
    }
}
