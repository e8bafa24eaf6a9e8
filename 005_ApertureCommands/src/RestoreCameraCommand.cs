/*
 * Sets the current camera's location, offset and tilt to the stored values. It returns another
 * RestoreCameraCommand holding the values it replaced, so running each returned command swaps the
 * two states back and forth.
 */
using Priteza.Datamodel.Document;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Geom3D;

namespace ApertureCommands
{
  internal class RestoreCameraCommand : Command
  {
    private Point3D position;
    private double offset;
    private double tilt;

    public RestoreCameraCommand(string title, Point3D position, double offset, double tilt)
      : base(title)
    {
      this.position = position;
      this.offset = offset;
      this.tilt = tilt;
    }

    protected override Command DoCommand()
    {
      Camera camera = Get.Camera;
      Point3D location = camera.Location;
      double oldOffset = camera.Offset;
      double oldTilt = camera.Tilt;
      // Pan and angle of view are not touched.
      camera.Location = this.position;
      camera.Tilt = this.tilt;
      camera.Offset = this.offset;
      Priteza.Datamodel.Document.Updator.Invalidate(camera);
      Priteza.Datamodel.Document.Updator.FireUpdate();
      return new RestoreCameraCommand(this.Description, location, oldOffset, oldTilt);
    }
  }
}
