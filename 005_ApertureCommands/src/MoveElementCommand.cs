/*
 * Moves, rotates and resizes the current room element to match a target transform, optionally
 * reattaching it to another connector. It returns a command that restores the previous transform
 * and connector as its undo. Floor connection regions of the element, or of each room object in a
 * group, are detached before the move and attached again after it. For a group, the shift of its
 * global connector and the angle change are passed to every child, recursing into nested groups.
 */
using System;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace ApertureCommands
{
  public class MoveElementCommand : ElementCommandBase
  {
    /// <summary>
    /// Supplies the target location, angle and, for non-group elements, width, thickness and
    /// height; the height above the floor comes from the element's mounting height instead.
    /// </summary>
    private AbstractTransformable targetTransform;
    private AbstractConnector targetConnector;
    public MoveElementCommand(string description, WorkModes workMode, AbstractTransformable curLocation, AbstractConnector connector) : base(description, workMode)
    {
      targetTransform = curLocation;
      targetConnector = connector;
    }

    protected override Command DoCommand()
    {
      RoomElement roomElement = CurrentRoomElement;
      // Floor regions are detached before anything moves and connected again at the end, so the
      // connection is made at the new position.
      DisconnectRegions(roomElement);

      // The connector and a transform snapshot are taken before any change; together they form the
      // undo returned at the end.
      var previousConnector = roomElement.Connector;
      XYTransformable obj = new XYTransformable(roomElement, roomElement.Shape);
      Transformed2DObject previousTransform = new Transformed2DObject(new Area());
      previousTransform.Set(obj);

      GroupObject? group = roomElement as GroupObject;
      if (targetConnector != null)
        roomElement.Connector = targetConnector;

      // Global connector location before and after the new location is set; their difference is
      // the shift applied to group children.
      var beforeTransformMatrix = roomElement.GlobalConnector.Location;
      roomElement.Location = new Point3D(targetTransform.Location, roomElement.MountingHeight);
      var afterTransformMatrix = roomElement.GlobalConnector.Location;

      // Taken before Angle is overwritten below; e.g. a target of 90 and a current 30 give 60
      // degrees to turn the group children by.
      double angleDelta = targetTransform.Angle - roomElement.Angle;

      if (group == null)
      {
        const double epsilon = 0.001;
        // A dimension is reassigned only when it differs by more than 0.001, so a gap of 0.0005
        // leaves that dimension untouched.
        if (Math.Abs(obj.Width - targetTransform.Width) > epsilon)
          obj.Width = targetTransform.Width;
        if (Math.Abs(obj.Thickness - targetTransform.Thickness) > epsilon)
          obj.Thickness = targetTransform.Thickness;
        if (Math.Abs(obj.Height - targetTransform.Height) > epsilon)
          obj.Height = targetTransform.Height;
      }

      roomElement.Angle = targetTransform.Angle;
      roomElement.SetUserLocationType(obj.UserLocationType);

      if (group != null)
      {
        Vector3D delta = new Vector3D(beforeTransformMatrix, afterTransformMatrix);
        foreach (RoomElement child in group.Children)
        {
          // Each child is first shifted with the group. Its XY offset from the group's global
          // location is then rotated by angleDelta, converted from degrees to radians, while its Z
          // offset is kept. Its own RotationZ gains the same angle.
          child.GlobalConnector.Location += delta;
          Vector3D childLocationWithZeroRelativeGroup = child.GlobalConnector.Location - group.GlobalConnector.Location;
          Vector2D target = new Vector2D(childLocationWithZeroRelativeGroup.X, childLocationWithZeroRelativeGroup.Y);
          Vector2D rotated = target.Rotate(angleDelta * Math.PI / 180.0);

          child.GlobalConnector.Location =
            group.GlobalConnector.Location 
            + new Vector3D(rotated, child.GlobalConnector.Location.Z - group.GlobalConnector.Location.Z);
          child.GlobalConnector.RotationZ += angleDelta;
          // Nested groups pass the same shift and angle down, pivoting on the nested group's
          // location as just updated.
          if (child is GroupObject childGroup)
            RotateGroupChildren(childGroup, delta, angleDelta);
          child.InvalidateLocation();
        }

        group.SetupLocation(true);
      }
      ChangeManager.Invalidate(roomElement, ChangeAspect.ObjectSize);
      ConnectRegions(roomElement);
      if (roomElement is RoomObject)
        ((AbstractChild)roomElement).Update();


      return new MoveElementCommand(Description, Modes, previousTransform, previousConnector);
    }

    /// <summary>
    /// Applies the same shift and rotation as the child loop in DoCommand to a nested group's
    /// children, about that group's global location, recursing for deeper groups.
    /// </summary>
    private void RotateGroupChildren(GroupObject group, Vector3D delta, double angleDelta)
    {
      foreach (RoomElement child in group.Children)
      {
        child.GlobalConnector.Location += delta;
        Vector3D targetWithZeroRelativeGroup = child.GlobalConnector.Location - group.GlobalConnector.Location;
        Vector2D target = new Vector2D(targetWithZeroRelativeGroup.X, targetWithZeroRelativeGroup.Y);
        Vector2D rotated = target.Rotate(angleDelta * Math.PI / 180.0);

        child.GlobalConnector.Location =
          group.GlobalConnector.Location
          + new Vector3D(rotated, child.GlobalConnector.Location.Z - group.GlobalConnector.Location.Z);
        child.GlobalConnector.RotationZ += angleDelta;
        if (child is GroupObject childGroup)
          RotateGroupChildren(childGroup, delta, angleDelta);
      }
    }

    private void DisconnectFromFloor(RoomObject roomObject)
    {
      if (roomObject.CutOutFillingInMurals)
        RoomObjectConnectionRegion.Disconnect(Get.CurRoom.Floor, roomObject);
    }

    private void ConnectToFloor(RoomObject roomObject)
    {
      if (roomObject.CutOutFillingInMurals)
        RoomObjectConnectionRegion.Connect(Get.CurRoom.Floor, roomObject, true);
    }
    /// <summary>
    /// A room object is handled itself and a group through each of its room objects; any other
    /// element has no floor region to touch.
    /// </summary>
    private void DisconnectRegions(RoomElement roomElement)
    {
      if (roomElement is RoomObject)
        DisconnectFromFloor((RoomObject)roomElement);
      else if (roomElement is GroupObject)
      {
        foreach (var item in ((GroupObject)roomElement).RoomObjects)
          DisconnectFromFloor(item);
      }
    }
    private void ConnectRegions(RoomElement roomElement)
    {
      if (roomElement is RoomObject)
        ConnectToFloor((RoomObject)roomElement);
      else if (roomElement is GroupObject)
      {
        foreach (var item in ((GroupObject)roomElement).RoomObjects)
          ConnectToFloor(item);
      }
    }
  }
}
