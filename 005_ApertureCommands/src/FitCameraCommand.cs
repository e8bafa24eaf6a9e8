/*
 * Moves the view back so it frames the current room, then returns a command that puts the camera
 * back. When the camera is above the room height, DoCommand switches to a top viewpoint. Otherwise
 * it measures how far the nearest crossed wall lies along the pan direction and places a level
 * AutoViewpoint beyond it. GetDistanceToWalls supplies that distance by casting a long ray from
 * the camera's floor-plane position against each wall face.
 */
using System;
using System.Drawing;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace ApertureCommands
{
  public class FitCameraCommand : Command
  {
    /// <summary>
    /// An empty size makes DoCommand return Command.DoNothing.
    /// </summary>
    private Size maxSize;
    private bool fitToMax;

    public FitCameraCommand(string description, Size maxSize, bool fitToMax = false)
      : base(description)
    {
      this.maxSize = maxSize;
      this.fitToMax = fitToMax;
    }

    protected override Command DoCommand()
    {
      Room curRoom = Get.CurRoom;
      if (curRoom == (Room) null)
        return Command.DoNothing;
      Camera camera = Get.Camera;
      if (camera == (Camera) null)
        return Command.DoNothing;
      // These values are captured before anything changes, so the returned RestoreCameraCommand
      // can put back the original location, offset and tilt.
      Point3D location = camera.Location;
      double offset = camera.Offset;
      double tilt = camera.Tilt;
      if (maxSize.IsEmpty)
        return Command.DoNothing;
      AutoViewpoint autoViewpoint = (AutoViewpoint) null;
      // Above the room height the top viewpoint is used, and FitToView is not called.
      if (camera.Location.Z > curRoom.Height)
      {
        autoViewpoint = new TopViewpoint();
        autoViewpoint.FitToMax = true;
      }
      else
      {
        Vector2D viewDirection = -Vector2D.OrtY.Rotate(camera.Pan);
        Point2D p2D = camera.Location.ToPointXY();
        // The distance is measured along -viewDirection, and newLocation moves the same way, 100
        // units past that wall. A wall 350 away gives a length of 450, so the camera ends 450
        // units from its old plan position at its old height.
        double length = GetDistanceToWalls(curRoom, p2D, -viewDirection) + 100.0;
        Point2D newLocation = p2D - length * viewDirection;
        autoViewpoint = new AutoViewpoint("")
        {
          FitToMax = true,
          Location = new Point3D(newLocation, camera.Location.Z),
          Offset = 0.0,
          AngleOfView = camera.AngleOfView,
          Tilt = 0.0,
          Pan = camera.Pan
        };
        // If fitting fails, DoCommand returns DoNothing before any setting or viewpoint is
        // changed.
        if (!autoViewpoint.FitToView(curRoom, maxSize, fitToMax))
          return Command.DoNothing;
      }
      if (autoViewpoint != null)
      {
        // Turns on the three wall-hiding user settings before the viewpoint is activated; they
        // stay on after the command.
        Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedMuralsIn3DView = true;
        Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedObjectsIn3DView = true;
        Get.PritezaSettings.CurrentUserSettings.AutoHideWallsAndCeil = true;
        ViewpointManager.Instance.ActivateViewpoint((Viewpoint) autoViewpoint, curRoom);
      }
      return (Command) new RestoreCameraCommand("Move camera", location, offset, tilt);
    }

    private double GetDistanceToWalls(Room room, Point2D p2D, Vector2D v2D)
    {
      double nearestDistance = -1.0;
      // A segment starting at p2D along v2D, scaled by 1,000,000.
      Segment2D ray = new Segment2D(p2D, 1000000.0 * v2D);
      foreach (ConstructionFace wallFace in room.WallFaces)
      {
        Point2D hintCross = Point2D.NaN;
        Point2D globalStartPoint = wallFace.GlobalStartPoint;
        Point2D globalEndPoint = wallFace.GlobalEndPoint;
        if (ray.CrossedWith(new Segment2D(globalStartPoint, globalEndPoint), out hintCross, true))
        {
          Point2D startProjection = ((StreightLine2D) ray).Project(globalStartPoint);
          Point2D endProjection = ((StreightLine2D) ray).Project(globalEndPoint);
          // An endpoint counts only when its projection lies ahead of p2D, meaning its dot product
          // with v2D is positive; otherwise it is -1.
          double startDistance = !startProjection.IsNaN() && new Vector2D(p2D, startProjection) * v2D > 0.0 ? p2D.Distance(startProjection) : -1.0;
          double endDistance = !endProjection.IsNaN() && new Vector2D(p2D, endProjection) * v2D > 0.0 ? p2D.Distance(endProjection) : -1.0;
          // The farther endpoint of each crossed wall is taken, and the smallest of these across
          // walls is kept. For far ends of 300 and 650 the method returns 300. A stored negative
          // value is replaced by the next wall's value.
          double farEndDistance = Math.Max(startDistance, endDistance);
          if (nearestDistance < 0.0)
            nearestDistance = farEndDistance;
          else if (nearestDistance > farEndDistance)
            nearestDistance = farEndDistance;
        }
      }
      // If no wall is crossed, or the result is negative, the method returns 0, so the camera
      // moves back only the 100-unit margin.
      return nearestDistance < 0.0 ? 0.0 : nearestDistance;
    }
  }
}
