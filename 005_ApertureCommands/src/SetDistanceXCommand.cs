/*
 * Sets an element's DistanceX and returns a bound undo that carries the old value and has
 * reconnection off.
 */
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework.Command;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace ApertureCommands
{
  public class SetDistanceXCommand : PropertyCommandBase
  {
    public SetDistanceXCommand(string description, Priteza.Framework.UI.WorkModes workMode, double roomElementPropertyd) : base(description, workMode, roomElementPropertyd, true)
    {
    }

    public SetDistanceXCommand(string description, RoomElement roomElement, double roomElementPropertyd) : base(description, roomElement, roomElementPropertyd, true)
    {
    }

    protected override Command? ApplyChange(RoomElement roomElement)
    {
      double oldValue;
      oldValue = roomElement.DistanceX;
      // A group is moved instead of assigned. The new value replaces X in its local location,
      // LocalConnectorMatrix maps that point to global space, and the group is translated by the
      // gap to its current global location. For example, changing local X from 50 to 80 moves the
      // group by whatever global vector that change of 30 maps to.
      if (roomElement is GroupObject groupObject)
      {
        Point3D global = groupObject.GlobalConnector.Location;
        Point3D local = groupObject.Location;
        Point3D point3D = new Point3D(RoomElementProperty, local.Y, local.Z);
        Vector3D globalDeltaShape = groupObject.LocalConnectorMatrix.Transform(point3D) - global;
        groupObject.TranslateBy(globalDeltaShape);
        return new SetDistanceXCommand(Description, groupObject, oldValue)
        {
          reconnectObjects = false
        };
      }
      roomElement.DistanceX = RoomElementProperty;
      return new SetDistanceXCommand(Description, roomElement, oldValue)
      {
        reconnectObjects = false
      };
    }
  }
}
