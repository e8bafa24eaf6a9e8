/*
 * Sets an element's rotation, either its own Angle or, in global mode, its global connector's
 * RotationZ, reading the old value from the same place it writes. The undo is bound to the changed
 * element, keeps the global flag and has reconnection off, so undoing does not move connected
 * elements again.
 */
using Priteza.Datamodel.Architect;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;

namespace ApertureCommands
{
  public class SetAngleCommand : PropertyCommandBase
  {
    public SetAngleCommand(string description, WorkModes workMode, double roomElementPropertyd, bool globaly = false) : base(description, workMode, roomElementPropertyd, true, globaly)
    {
    }

    public SetAngleCommand(string description, RoomElement roomElement, double roomElementPropertyd, bool globaly = false) : base(description, roomElement, roomElementPropertyd, true, globaly)
    {
    }

    protected override Command? ApplyChange(RoomElement roomElement)
    {
      double oldValue;
      oldValue = roomElement.Angle;
      if (useGlobalCoordinates)
      {
        oldValue = roomElement.GlobalConnector.RotationZ;
        roomElement.GlobalConnector.RotationZ = RoomElementProperty;
      }
      else
      {
        roomElement.Angle = RoomElementProperty;
      }
      ChangeManager.Invalidate(roomElement, ChangeAspect.Move);
      // When the command itself is bound, DoCommand changes only that element, so both returns
      // bind the same element.
      if (this.RoomElement == null)
      {
        return new SetAngleCommand(Description, roomElement, oldValue, useGlobalCoordinates)
        {
          reconnectObjects = false
        };
      }
      return new SetAngleCommand(Description, this.RoomElement, oldValue, useGlobalCoordinates)
      {
        reconnectObjects = false
      };
    }
  }
}
