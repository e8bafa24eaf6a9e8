using System;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Priteza.Geom3D.Objects3d {
  /// <summary>
  /// Builds the rotation that aligns an aperture with its owner by multiplying rotations, chosen
  /// from the owner's runtime type, onto a new Matrix4D. A null aperture or owner returns that
  /// matrix unchanged.
  /// </summary>
  static class MatrixTools {
    public static Matrix4D CalculateApertureMatrix(Aperture aperture) {
      var matrix = new Matrix4D();

      if (aperture == null || aperture.Owner == null) return matrix;

      var bevel = aperture.Owner as RoofBevel;
      if (bevel != null) {
        // The wall angle is converted from degrees, while the bevel's Angle is passed to
        // BuildRotationX without conversion.
        matrix *= Matrix4D.BuildRotationZ((bevel.Wall.GlobalAngle)*Math.PI/180);
        matrix *= Matrix4D.BuildRotationX((bevel.Angle));
      }
      var wall = aperture.Owner as Wall;
      if (wall != null) {
        matrix *= Matrix4D.BuildRotationZ(wall.GlobalAngle*Math.PI / 180);
      }
      if (aperture.Owner as RoomCeil != null) {
        matrix *= Matrix4D.BuildRotationX(Math.PI/2);
      }
      var element = aperture.Owner as RoomElement;
      if (element != null) {
        var connector = element.Connector as SideFaceConnector;
        // A room element whose connector is not a SideFaceConnector returns the matrix built so
        // far.
        if (connector == null) return matrix;
        var element2 = aperture.BasePlane;
        if (element2 != null) {
          var line = new StreightLine2D(Vector2D.OrtX);
          Vector3D vector3D = element2.OrtX;
          var vector2D = new Vector2D(vector3D.X, vector3D.Y);
          var streightLine2D = new StreightLine2D(vector2D);
          double angle = line.GetAngle(streightLine2D);
          // Angles above 180 are folded back, so a direction at 270 degrees gives 90 and a
          // rotation of -π/2 about Z.
          if (angle > 180) {
            angle = 360 - angle;
          }
          matrix *= Matrix4D.BuildRotationZ(-angle*Math.PI/180);
        }
      }
      return matrix;
    }
  }
}
