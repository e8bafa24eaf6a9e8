/*
 * Sets an element's mounting height after clamping the value, writing either UserMountingHeight
 * or, in global mode, the Z of its global connector. When a room object that the floor cuts as a
 * shower tray is or was below floor level, one of three things happens: its floor hole is
 * refreshed, a hole is created, or reconnection is switched on. The undo restores the old height
 * in the same mode.
 */
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace ApertureCommands
{
  public class SetMountingHeightCommand : PropertyCommandBase
  {
    public SetMountingHeightCommand(string description, WorkModes workMode, double roomElementPropertyd, bool globaly = false) : base(description, workMode, roomElementPropertyd, false, globaly)
    {
    }

    public SetMountingHeightCommand(string description, RoomElement roomElement, double roomElementPropertyd, bool globaly = false, bool enabledGlobalNegativeValues = false) : base(description, roomElement, roomElementPropertyd, false, globaly)
    {
      EnabledGlobalNegativeValues = enabledGlobalNegativeValues;
    }

    private bool EnabledGlobalNegativeValues { get; set; }

    protected override Command? ApplyChange(RoomElement roomElement)
    {
      double oldValue;
      double currentGlobalMountY;
      double minMountingHeight;
      double localMountY;
      double globalDeltaY;

      {
        Point3D point3D;
        oldValue = roomElement.UserMountingHeight;
        point3D = roomElement.GlobalConnector.Location;
        currentGlobalMountY = point3D.Z;
        minMountingHeight = roomElement.GetMinUserMountingHeight();
        double arg;
        if (roomElement.Connector != null)
        {
          // Local Z of the connector's origin, added to the user value when checking the minimum;
          // it is 0 when the element has no connector.
          point3D = roomElement.LocalConnectorMatrix.Transform(Point3D.Zero);
          arg = point3D.Z;
        }
        else
        {
          arg = 0.0;
        }
        localMountY = arg;
      }
      // Global values below zero become 0 unless negatives are enabled. A local value is raised so
      // that value plus localMountY reaches the minimum; e.g. localMountY 10 and a minimum of 30
      // turn an entered 5 into 20.
      if (useGlobalCoordinates)
      {
        if (!EnabledGlobalNegativeValues && RoomElementProperty < 0.0)
        {
          RoomElementProperty = 0.0;
        }
      }
      else if (RoomElementProperty + localMountY < minMountingHeight)
      {
        RoomElementProperty = (0.0 - localMountY) + minMountingHeight;
      }
      if (useGlobalCoordinates)
      {
        Point3D point3D2 = roomElement.GlobalConnector.Location;
        oldValue = point3D2.Z;
        Point3D point3D3 = roomElement.GlobalConnector.Location;
        roomElement.GlobalConnector.Location = new Point3D(point3D3.X, point3D3.Y, RoomElementProperty);
      }
      else
      {
        roomElement.UserMountingHeight = RoomElementProperty;
      }
      Point3D point3D4 = roomElement.GlobalConnector.Location;
      // The product of the new and previous global Z is positive only when both are nonzero and on
      // the same side of zero.
      globalDeltaY = point3D4.Z * currentGlobalMountY;
      if ((currentGlobalMountY < 0.0 || roomElement.GlobalConnector.Location.Z < 0.0)
          && roomElement is RoomObject obj
          && RoomObjectConnectionRegion.IsShowerTrayToBeCut(obj))
      {
        // One of the two heights is negative here, so a positive product means the object was
        // already below the floor; its existing floor hole is found and its shape invalidated.
        if (globalDeltaY > 0.0)
        {
          for (int num = EffectiveRoom.Floor.Apertures.Count - 1; num >= 0; num--)
          {
            Aperture aperture = EffectiveRoom.Floor.Apertures[num];
            if (aperture.Type != ApertureTypes.RoomObjectHole)
            {
              continue;
            }
            RoomObjectHole roomObjectHole = (RoomObjectHole)aperture;
            if (roomObjectHole.RoomObject == obj)
            {
              ChangeManager.Invalidate(roomObjectHole, ChangeAspect.Shape);
              break;
            }
          }
        }
        else
        {
          Point3D location = roomElement.GlobalConnector.Location;
          // A new Z below zero creates a floor hole. A new Z at or above zero enables
          // reconnection, which ApplyToElement applies after this method returns.
          if (location.Z < 0.0)
          {
            Command command = RoomObjectHoleCommand.Create(obj, EffectiveRoom.Floor, -1);
            if (command != null && command != Command.DoNothing)
            {
              command.BlankInvoke();
            }
          }
          else
          {
            reconnectObjects = true;
          }
        }
      }
      if (roomElement.Connector != null)
      {
        roomElement.Connector.Location = roomElement.Location;
      }
      return new SetMountingHeightCommand(Description, roomElement, oldValue, useGlobalCoordinates, EnabledGlobalNegativeValues);
    }
  }
}
