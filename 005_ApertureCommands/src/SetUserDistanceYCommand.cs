/*
 * Sets an element's Y distance, either as UserDistanceY or, in global mode, as the global
 * connector's Y, leaving X and Z unchanged. The old value is read from the same place it is
 * written to. The undo is bound to the changed element with the same mode and reconnection off, so
 * undoing does not move connected elements again.
 */
using Priteza.Datamodel.Architect;
using Priteza.Framework.Command;
using Priteza.Framework.UI;
using Priteza.Geom3D;

namespace ApertureCommands
{
  public class SetUserDistanceYCommand : PropertyCommandBase
  {
    public SetUserDistanceYCommand(string description, WorkModes workMode, double roomElementPropertyd, bool globaly = false) : base(description, workMode, roomElementPropertyd, true, globaly)
    {
    }

    public SetUserDistanceYCommand(string description, RoomElement roomElement, double roomElementPropertyd, bool globaly = false) : base(description, roomElement, roomElementPropertyd, true, globaly)
    {
    }

    protected override Command? ApplyChange(RoomElement roomElement)
    {
      double oldValue;
      oldValue = roomElement.UserDistanceY;
      if (useGlobalCoordinates)
      {
        oldValue = roomElement.GlobalConnector.Location.Y;
        Point3D loc = roomElement.GlobalConnector.Location;
        roomElement.GlobalConnector.Location = new Point3D(loc.X, RoomElementProperty, loc.Z);
      }
      else
      {
        roomElement.UserDistanceY = RoomElementProperty;
      }
      // When the command is bound, this.RoomElement is the element just changed, so both returns
      // target the same element.
      if (this.RoomElement == null)
      {
        return new SetUserDistanceYCommand(Description, roomElement, oldValue, useGlobalCoordinates)
        {
          reconnectObjects = false
        };
      }
      return new SetUserDistanceYCommand(Description, this.RoomElement, oldValue, useGlobalCoordinates)
      {
        reconnectObjects = false
      };
    }
  }
}
