using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework.Command;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace ApertureCommands
{
  public class SetDistanceYCommand : PropertyCommandBase
  {
    public SetDistanceYCommand(string description, Priteza.Framework.UI.WorkModes workMode, double roomElementPropertyd) : base(description, workMode, roomElementPropertyd, true)
    {
    }

    public SetDistanceYCommand(string description, RoomElement roomElement, double roomElementPropertyd) : base(description, roomElement, roomElementPropertyd, true)
    {
    }

    protected override Command? ApplyChange(RoomElement roomElement)
    {
      double oldValue;
      oldValue = roomElement.DistanceY;
      // The new value is written directly, and this command has no special handling for groups.
      roomElement.DistanceY = RoomElementProperty;
      // The undo command restores the previous DistanceY on this same element and skips
      // reconnecting, so undoing does not re-run mural or room-object reconnection.
      return new SetDistanceYCommand(Description, roomElement, oldValue)
      {
        reconnectObjects = false
      };
    }
  }
}
