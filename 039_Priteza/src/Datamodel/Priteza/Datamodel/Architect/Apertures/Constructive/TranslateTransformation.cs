/*
 * Describes a translation that a constructive element can undergo. GetTransformablePart collects
 * the element's geometry together with its children's, maps ShiftVector through the aperture
 * matrix, and works out a travel limit from a relative and an absolute maximum. These are handed
 * to TranslatableGeometry. Copy, serialization and deep cloning carry ShiftVector and both
 * maximums unchanged, and Copy also keeps Orientation.
 */
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Priteza.Geom3D.Objects3d;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using System.Collections.Generic;

namespace Priteza.Datamodel.Priteza.Datamodel.Architect.Apertures.Constructive {
	[System.Serializable()]
	public sealed class TranslateTransformation : ElementTransformation {
		public TranslateTransformation(ConstructiveElement parentElement, TransformOrientation orientation, Vector3D shiftVector, double maxShiftRel, double maxShiftAbs)
			: base(parentElement, orientation) {
			ShiftVector = shiftVector;
			MaxShiftRelative = maxShiftRel;
			MaxShiftAbsolute = maxShiftAbs;
		}

		public Vector3D ShiftVector { get; }
		private double MaxShiftRelative { get; }
		private double MaxShiftAbsolute { get; }

		public override TransformableGeometry GetTransformablePart() {
			ConstructiveAperture owner = ParentElement.ParentAperture; 
			Matrix4D apertureMatrix = global::Priteza.Datamodel.Priteza.Geom3D.Objects3d.MatrixTools.CalculateApertureMatrix(owner);
			Object3DGroup obj = ParentElement.GetGeometryWithChildren();
			// A NaN maximum leaves that part out of the limit, and if both are NaN the limit stays
			// 0. Example: MaxShiftRelative 50 with a bounding-box width of 800 gives 400, and
			// adding MaxShiftAbsolute 20 gives 420.
			double limit = 0.0;
			if (!double.IsNaN(MaxShiftRelative)) {
				limit += MaxShiftRelative * ParentElement.GetBBox().Width / 100.0;
			}
			if (!double.IsNaN(MaxShiftAbsolute)) {
				limit += MaxShiftAbsolute;
			}
			// ShiftVector is transformed by the aperture matrix, so it is stored relative to the
			// aperture.
			Vector3D shift = apertureMatrix.Transform(ShiftVector);
			return new TranslatableGeometry(this, owner, obj, shift, limit);
		}

		/// <summary>
		/// Builds a fresh transformation bound to the given element with the same orientation,
		/// vector and maximums.
		/// </summary>
		public override ElementTransformation Copy(ConstructiveElement parentElement) {
			return new TranslateTransformation(parentElement, Orientation, ShiftVector, MaxShiftRelative, MaxShiftAbsolute);
		}

		/// <summary>
		/// Serialization constructor; NaN maximums are read back as NaN, so the no-limit meaning
		/// survives a round trip.
		/// </summary>
		private TranslateTransformation(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) {
			ShiftVector = (Vector3D)info.GetValue("ShiftVector", typeof(Vector3D));
			MaxShiftRelative = info.GetDouble("MaxShiftRelative");
			MaxShiftAbsolute = info.GetDouble("MaxShiftAbsolute");
		}
		///<inheritdoc/>
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
			base.GetObjectData(info, context);
			info.AddValue("ShiftVector", ShiftVector);
			info.AddValue("MaxShiftRelative", MaxShiftRelative);
			info.AddValue("MaxShiftAbsolute", MaxShiftAbsolute);
		}

		protected override global::Priteza.Datamodel.Details.Common.DeepCloneable DeepCloneHelper(IDictionary<global::Priteza.Datamodel.Details.Common.DeepCloneable, global::Priteza.Datamodel.Details.Common.DeepCloneable> mapDict) {
			return new TranslateTransformation(this, mapDict);
		}


		/// <summary>
		/// Deep-clone constructor: the three values are copied directly and are not looked up in
		/// mapDict.
		/// </summary>
		private TranslateTransformation(TranslateTransformation s, IDictionary<global::Priteza.Datamodel.Details.Common.DeepCloneable, global::Priteza.Datamodel.Details.Common.DeepCloneable> mapDict)
			: base(s, mapDict) {

			ShiftVector = s.ShiftVector;
			MaxShiftRelative = s.MaxShiftRelative;
			MaxShiftAbsolute = s.MaxShiftAbsolute;
		}
	}
}
