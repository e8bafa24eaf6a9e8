using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Geom3D.Objects3d
{
  /// <summary>
  /// Rotatable room object geometry - it can be rotated along its orientation axis
  /// </summary>
  [Serializable]
  public class RotatableRoomObjectGeometry: TransformableRoomObjectGeometry
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="RotatableRoomObjectGeometry"/> class.
    /// </summary>
    /// <param name="parent">The parent.</param>
    /// <param name="part">The transformable part.</param>
    public RotatableRoomObjectGeometry(AbstractChild parent, TransformableObject3DPart part) :base(parent,part)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="RotatableRoomObjectGeometry"/> class.
    /// </summary>
    /// <param name="info">The info.</param>
    /// <param name="context">The context.</param>
    public RotatableRoomObjectGeometry(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    /// <summary>
    /// Gets or sets the angle.
    /// </summary>
    public double Angle
    {
      // Angle is stored in the part, so the part's clamping applies and every geometry using the
      // same part sees the change.
      get { return TransformablePart.Angle; }
      set { TransformablePart.Angle = value; }
    }

    /// <summary>
    /// Gets the rotation vector.
    /// </summary>
    public Vector3D RotateVector { get { return TransformablePart.RotVector; } }

    /// <summary>
    /// The minimal possible angle setting
    /// </summary>
    public double MinAngle { get { return TransformablePart.MinAngle; } }

    /// <summary>
    /// The maximal possible angle setting
    /// </summary>
    public double MaxAngle { get { return TransformablePart.MaxAngle; } }

    /// <summary>
    /// The middle angle of possibly settable angles
    /// </summary>
    public double MiddleAngle { get { return (MaxAngle + MinAngle) / 2; } }

    /// <summary>
    /// Gets the transformation matrix.
    /// </summary>
    protected override Matrix4D TransformationMatrix
    {
      get
      {
        // Angle is passed on as stored in the part, with no degree-to-radian conversion, unlike
        // RotatableGeometry.
        var rotationMatrix = Matrix4D.BuildRotation(RotateVector, Angle);
        // MaxX, MaxY and MaxZ hold the pivot point, so the rotation is done about that point, not
        // about the origin.
        var translationMatrix = Matrix4D.BuildTranslation(-TransformablePart.MaxX, -TransformablePart.MaxY, -TransformablePart.MaxZ);
        // Moves the pivot to the origin, rotates, then moves back; the part's Shift is not used
        // here.
        var result = new Matrix4D() * translationMatrix.Inverse * rotationMatrix * translationMatrix;
        return result;
      }
    }

    #region DeepCloneable  
    /// <summary>
    /// A helper method for the deep cloning operation.
    /// </summary>
    /// <param name="mapDict">A dictionary mapping the already handovered original objects to their deep copies (useful for e.g. recursive calls).</param>
    /// <returns>A clone object of the instance on which this method is called.</returns>
    protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
    {
      return new RotatableRoomObjectGeometry(this, mapDict);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="RotatableRoomObjectGeometry" /> class.   
    /// This constructor is only for internal usage for the deep cloning operation.
    /// </summary>
    /// <param name="srcObj">The object from which to create a deep copy.</param>
    /// <param name="mapDict">A dictionary mapping the already handovered original objects to their deep copies (useful for e.g. recursive calls).</param>
    private RotatableRoomObjectGeometry(RotatableRoomObjectGeometry srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict) :
      base(srcObj, mapDict)
    {
    }

    /// <summary>
    /// Copying the parameters is not supported for this geometry.
    /// </summary>
    /// <param name="geom">The geom.</param>
    public override void CopyParametersTo(TransformableGeometry geom)
    {
      // Callers must not rely on CopyParametersTo being valid for every TransformableGeometry.
      throw new NotSupportedException();
    }
    #endregion
  }
}
