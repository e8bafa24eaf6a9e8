/*
 * Describes geometry that slides along a fixed direction by a settable amount, turning
 * CurrentShift and ShiftVector into a translation matrix expressed in the frame of the parent
 * aperture. The same state travels through serialization, deep cloning and CopyParametersTo.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using System.Collections.Generic;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Priteza.Geom3D.Objects3d {
	[Serializable]
  public sealed class TranslatableGeometry : TransformableGeometry {
    public TranslatableGeometry(TranslateTransformation translate, AbstractChild parent, Object3DGroup geometry, Vector3D shiftVector, double maxShift) : base(parent, geometry) {
      MaxShift = maxShift;
      ShiftVector = shiftVector;
      Transformation = translate;
    }

    public TranslateTransformation Transformation { get; }

    public Vector3D ShiftVector { get; private set; }

    public double MaxShift { get; private set; }

		/// <summary>
		/// Степень уже произведённого сдвига
		/// </summary>
		public double CurrentShift { get; set; }

    /// <summary>
    /// Only CurrentShift is copied, and only when the target is also a TranslatableGeometry; other
    /// targets are left unchanged.
    /// </summary>
    public override void CopyParametersTo(TransformableGeometry geom) {
      if (geom is TranslatableGeometry tg)
        tg.CurrentShift = CurrentShift;
    }

    /// <summary>
    /// The shift vector is rotated by the aperture matrix m and scaled by CurrentShift, then the
    /// translation is placed between m.Inverse and m. For ShiftVector (1,0,0) and CurrentShift 2,
    /// the translation is twice the rotated unit vector. When Parent is not an Aperture, m is a new
    /// Matrix4D.
    /// </summary>
    public override Matrix4D GetMatrix() {
      var aperture = Parent as Aperture;
      var m = MatrixTools.CalculateApertureMatrix(aperture);
      double p = CurrentShift;
      var shift = m.Transform(ShiftVector)*p;
      var t = Matrix4D.BuildTranslation(shift.X, shift.Y, shift.Z);
      return new Matrix4D()*m.Inverse*t*m;
    }

    #region Serialization

		/// <summary>
		/// Initializes a new instance of the <see cref="TranslatableGeometry"/> class.
		/// </summary>
		/// <param name="info">The info.</param>
		/// <param name="context">The context.</param>
    private TranslatableGeometry(SerializationInfo info, StreamingContext context)
      : base(info, context) {
      // GetDouble requires MaxShift and CurrentShift to be present in the stream, while
      // ShiftVector is read through SerializationInfoEx with OrtX as the default argument.
      MaxShift = info.GetDouble("MaxShift");
      CurrentShift = info.GetDouble("CurrentShift");
      var infoEx = new SerializationInfoEx(info);
      ShiftVector = infoEx.GetValue("ShiftVector", Vector3D.OrtX);
    }

    /// <summary>
    /// Gets the object data.
    /// </summary>
    /// <param name="info">The info.</param>
    /// <param name="context">The context.</param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context) {
      base.GetObjectData(info, context);
      info.AddValue("MaxShift", MaxShift);
      info.AddValue("CurrentShift", CurrentShift);
      info.AddValue("ShiftVector", ShiftVector);
    }
    #endregion

    protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict) {
      return new TranslatableGeometry(this, mapDict);
    }

    /// <summary>
    /// Passes mapDict to the base constructor and to CopyIfNotNull, and the clone's Transformation
    /// is taken from CopyIfNotNull with that same dictionary.
    /// </summary>
    private TranslatableGeometry(TranslatableGeometry srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(srcObj, mapDict) {
      MaxShift = srcObj.MaxShift;
      CurrentShift = srcObj.CurrentShift;
      ShiftVector = srcObj.ShiftVector;
      Transformation = CopyIfNotNull(srcObj.Transformation, mapDict);
    }

  }
}
