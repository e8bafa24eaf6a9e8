/*
 * Sets an element's X distance, either as UserDistanceX or, in global mode, as the global
 * connector's X. It returns an undo with the old value and reconnection off.
 */
using Priteza.Datamodel.Architect;
using Priteza.Framework.Command;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace ApertureCommands
{
  public class SetUserDistanceXCommand : PropertyCommandBase
  {
    public SetUserDistanceXCommand(string description, WorkModes workMode, double roomElementPropertyd, bool globaly = false) : base(description, workMode, roomElementPropertyd, true, globaly)
    {
    }

    public SetUserDistanceXCommand(string description, RoomElement roomElement, double roomElementPropertyd, bool globaly = false) : base(description, roomElement, roomElementPropertyd, true, globaly)
    {
    }

    protected override Command? ApplyChange(RoomElement roomElement)
    {
      var validatedValue = RoomElementProperty;
      // With several elements selected, each keeps its offset from the selection: its global X
      // minus the bounds' DistanceX is added to the entered value. For example, bounds at 100, an
      // element at 130 and an entered 200 give 230.
      if (Multiselection)
      {
        var averageDistanceX = MultiselectionWrapper.DistanceX;
        var current = roomElement.GlobalConnector.Location.ToPointXY();

        var delta = current.X - averageDistanceX;

        validatedValue = validatedValue + delta;
      }

      // The old value comes from the same place the new one is written to, so the undo restores it
      // in the same mode.
      var curVale = roomElement.UserDistanceX;
      if (useGlobalCoordinates)
      {
        curVale = roomElement.GlobalConnector.Location.X;
        var loc = roomElement.GlobalConnector.Location;
        roomElement.GlobalConnector.Location = new Point3D(validatedValue, loc.Y, loc.Z);
      }
      else
      {
        roomElement.UserDistanceX = validatedValue;
      }

      if (RoomElement == null)
      {
        return new SetUserDistanceXCommand(Description, roomElement, curVale, useGlobalCoordinates)
        {
          reconnectObjects = false
        };
      }
      return new SetUserDistanceXCommand(Description, RoomElement, curVale, useGlobalCoordinates)
      {
        reconnectObjects = false
      };
    }
  }
}
