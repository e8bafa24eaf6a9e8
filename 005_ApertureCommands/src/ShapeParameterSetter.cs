/*
 * Changes one named shape parameter on the profile of the IDM object behind a room object, and
 * returns another setter that holds the previous value as its inverse. Running that inverse with
 * the saved value and the saved Modified flag restores both. ResetSize follows every change so the
 * room object matches the new shape.
 */
using System;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    internal class ShapeParameterSetter : CabinetPlacementBase
    {
        private readonly RoomObject roomObject;

        private readonly string parameterName;

        private readonly double parameterValue;

        private readonly bool markModified;

        public ShapeParameterSetter(string description, RoomObject roomObject, string parameterName, double parameterValue, bool markModified = true)
            : base(description)
        {
            this.roomObject = roomObject;
            this.parameterName = parameterName;
            this.parameterValue = parameterValue;
            this.markModified = markModified;
        }

        protected override Command DoCommand()
        {
            // Any null link in the chain from room object to IDM object ends the command with no
            // change.
            if (!(this.roomObject?.SanitaryObject?.GetIDMObjectData()?.IDMObject is IDMObject iDMObject))
            {
                return Command.DoNothing;
            }
            if (iDMObject.BasicProfile?.ShapeParameters == null)
            {
                return Command.DoNothing;
            }
            if (!iDMObject.BasicProfile.ShapeParameters.ContainsKey(this.parameterName))
            {
                return Command.DoNothing;
            }
            double value = iDMObject.BasicProfile.ShapeParameters[this.parameterName].Value;
            // Differences under 0.1 count as equal. At 600.05, a request for 600 does nothing,
            // while a request for 600.2 would be written.
            if (Math.Abs(value - this.parameterValue) < 0.1)
            {
                return Command.DoNothing;
            }
            IDMWorktopObject iDMWorktopObject = iDMObject as IDMWorktopObject;
            // The worktop's current flag is kept for the inverse, which passes it back as
            // markModified.
            bool modified = iDMWorktopObject != null && iDMWorktopObject.Modified;
            if (iDMWorktopObject != null)
            {
                if (this.markModified)
                {
                    iDMWorktopObject?.MakeBasicProfileCopy();
                }
                iDMWorktopObject.Modified = this.markModified;
            }
            iDMObject.BasicProfile.SetShapeParameters(this.parameterName, this.parameterValue, false);
            this.roomObject.ResetSize();
            return new ShapeParameterSetter(((Command)this).Description, this.roomObject, this.parameterName, value, modified);
        }
    }
}
