using System;
using System.Runtime.Serialization;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Priteza.Geom3D.Objects3d {


  /// <summary>
  /// One rotate or flip step about a single coordinate axis.
  /// </summary>
  [Serializable()]
  public class RotateFlipStep : ISerializable {
    public RotateFlipStep(RotateFlipStepType stepType, Vector3D vector, double angle) {
      // Only the exact X, Y or Z unit vectors are accepted. Any other vector throws.
      if (vector != Vector3D.OrtX && vector != Vector3D.OrtY && vector != Vector3D.OrtZ)
        throw new ArgumentException();
      Vector = vector;
      StepType = stepType;
      Angle = angle;
    }

    public RotateFlipStepType StepType { get; private set; }

    public Vector3D Vector { get; private set; }

    public double Angle { get; private set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="RotateFlipStep"/> class.
    /// </summary>
    /// <param name="info">The info.</param>
    /// <param name="context">The context.</param>
    protected RotateFlipStep(SerializationInfo info, StreamingContext context) {
      StepType = (RotateFlipStepType) info.GetValue("StepType", typeof (RotateFlipStepType));
      Angle = info.GetDouble("Angle");
      Vector = (Vector3D) info.GetValue("Vector", typeof (Vector3D));
    }

    /// <summary>
    /// Gets the object data.
    /// </summary>
    /// <param name="info">The info.</param>
    /// <param name="context">The context.</param>
    public virtual void GetObjectData(SerializationInfo info, StreamingContext context) {
      info.AddValue("StepType", StepType);
      info.AddValue("Angle", Angle);
      info.AddValue("Vector", Vector);
    }
  }
}
