/*
 * Sets an element's Height through SingleValueCommandBase and returns an undo carrying the old
 * height. When the command is bound, roomElement is the bound element itself, so both returns bind
 * the same element.
 */
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;

namespace ApertureCommands
{
  public class SetHeightCommand : SingleValueCommandBase
  {
    public SetHeightCommand(string description, WorkModes workMode, double roomElementPropertyd) : base(description, workMode, roomElementPropertyd)
    {
    }

    public SetHeightCommand(string description, RoomElement roomElement, double roomElementPropertyd) : base(description, roomElement, roomElementPropertyd)
    {
    }

    protected override Command? ApplyChange(RoomElement roomElement)
    {
      double oldValue;
      oldValue = roomElement.Height;
      roomElement.Height = RoomElementProperty;
      if (RoomElement != null)
      {
        return new SetHeightCommand(Description, RoomElement, oldValue);
      }
      return new SetHeightCommand(Description, roomElement, oldValue);
    }
  }
}
