/*
 * Holds a camera pose as plain values: tilt, pan, offset, angle of view and a 3D location. NaN
 * marks any value a constructor was not given. The shorter constructors chain into the six- and
 * eight-argument ones, and the Camera overload copies every pose value from a live camera. The
 * properties read and write the fields directly, with no checks or conversions.
 */
namespace ApertureCommands
{
  public class CameraState
  {
    /// <summary>
    /// Only the Camera constructor sets this; every other constructor leaves it true.
    /// </summary>
    private readonly bool limitCamera = true;
    private double offset = double.NaN;
    private double tilt = double.NaN;
    private double pan = double.NaN;
    private Priteza.Geom3D.Point3D location = Priteza.Geom3D.Point3D.NaN;
    private double angleOfView = double.NaN;

    /// <summary>
    /// Leaves every pose value at NaN, including each location coordinate.
    /// </summary>
    public CameraState(string name)
    {
    }

    /// <summary>
    /// Sets only tilt and pan. The location becomes a point with three NaN coordinates, and offset
    /// and angle of view stay NaN.
    /// </summary>
    public CameraState(string name, double tilt, double pan)
      : this(name, tilt, pan, double.NaN, double.NaN, double.NaN)
    {
    }

    /// <summary>
    /// Sets the location only. Tilt and pan are passed as NaN, and offset and angle of view stay
    /// NaN.
    /// </summary>
    public CameraState(string name, double pointX, double pointY, double pointZ)
      : this(name, double.NaN, double.NaN, pointX, pointY, pointZ)
    {
    }

    public CameraState(
      string name,
      double tilt,
      double pan,
      double pointX,
      double pointY,
      double pointZ)
    {
      this.tilt = tilt;
      this.pan = pan;
      this.location = new Priteza.Geom3D.Point3D(pointX, pointY, pointZ);
    }

    public CameraState(
      string name,
      double tilt,
      double pan,
      double offset,
      double angleOfView,
      double pointX,
      double pointY,
      double pointZ)
    {
      this.tilt = tilt;
      this.pan = pan;
      this.offset = offset;
      this.angleOfView = angleOfView;
      this.location = new Priteza.Geom3D.Point3D(pointX, pointY, pointZ);
    }

    public CameraState(string name, Priteza.Geom3D.Camera camera, bool limitCamera = true)
      : this(name, camera.Tilt, camera.Pan, camera.Offset, camera.AngleOfView, camera.Location.X, camera.Location.Y, camera.Location.Z)
    {
      this.limitCamera = limitCamera;
    }

    public double Offset
    {
      get
      {
        return this.offset;
      }
      set
      {
        this.offset = value;
      }
    }

    public double Tilt
    {
      get
      {
        return this.tilt;
      }
      set
      {
        this.tilt = value;
      }
    }

    public double Pan
    {
      get
      {
        return this.pan;
      }
      set
      {
        this.pan = value;
      }
    }

    /// <summary>
    /// The three coordinate setters write into the stored location field in place. They have no
    /// matching getters, so read coordinates through Location.
    /// </summary>
    public double LocationX
    {
      set
      {
        this.location.X = value;
      }
    }

    public double LocationY
    {
      set
      {
        this.location.Y = value;
      }
    }

    public double LocationZ
    {
      set
      {
        this.location.Z = value;
      }
    }

    public Priteza.Geom3D.Point3D Location
    {
      get
      {
        return this.location;
      }
      set
      {
        this.location = value;
      }
    }

    public double AngleOfView
    {
      get
      {
        return this.angleOfView;
      }
      set
      {
        this.angleOfView = value;
      }
    }

    /// <summary>
    /// Returns a fixed 60.0 that no constructor applies; angleOfView stays NaN unless it is given.
    /// </summary>
    public static double DefaultAngleOfView
    {
      get
      {
        return 60.0;
      }
    }
  }
}
