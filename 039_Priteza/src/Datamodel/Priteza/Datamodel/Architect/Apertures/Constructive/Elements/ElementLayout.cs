/*
 * An immutable, serializable set of layout values: an edge shift, X and Y shifts, a width, a
 * height and a shift along the normal, each of the last five held as a relative and an absolute
 * part. Every field is readonly and is set once, by the public constructor or by the serialization
 * constructor. GetObjectData writes each field under the same name the serialization constructor
 * reads, so renaming a key on one side alone breaks loading.
 */
namespace Priteza.Datamodel.Priteza.Datamodel.Architect.Apertures.Constructive.Elements {

	[System.Serializable()]
	public struct ElementLayout : System.Runtime.Serialization.ISerializable {
		/// <summary>
		/// The arguments alternate Rel then Abs for each quantity; since all are double, a swapped
		/// pair still compiles.
		/// </summary>
		public ElementLayout(double edgeShiftAll, double shiftXRel, double shiftXAbs, double shiftYRel, double shiftYAbs,
			double widthRel, double widthAbs, double heightRel, double heightAbs, double shiftNormalRel, double shiftNormalAbs) {
			this.EdgeShiftAll = edgeShiftAll;
			this.ShiftXRel = shiftXRel;
			this.ShiftXAbs = shiftXAbs;
			this.ShiftYRel = shiftYRel;
			this.ShiftYAbs = shiftYAbs;
			this.WidthRel = widthRel;
			this.WidthAbs = widthAbs;
			this.HeightRel = heightRel;
			this.HeightAbs = heightAbs;
			this.ShiftNormalRel = shiftNormalRel;
			this.ShiftNormalAbs = shiftNormalAbs;
		}

		/// <summary>
		/// Readonly fields: to change a value, build a new layout. default(ElementLayout) has every
		/// field at zero.
		/// </summary>
		public readonly double EdgeShiftAll;
		public readonly double ShiftXRel;
		public readonly double ShiftXAbs;
		public readonly double ShiftYRel;
		public readonly double ShiftYAbs;

		public readonly double WidthRel;
		public readonly double WidthAbs;
		public readonly double HeightRel;
		public readonly double HeightAbs;

		public readonly double ShiftNormalRel;
		public readonly double ShiftNormalAbs;

		/// <summary>
		/// Used by the formatter because the struct implements ISerializable; GetDouble throws
		/// SerializationException when a key is missing.
		/// </summary>
		private ElementLayout(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {

			EdgeShiftAll = info.GetDouble("EdgeShiftAll");
			ShiftXRel = info.GetDouble("ShiftXRel");
			ShiftXAbs = info.GetDouble("ShiftXAbs");
			ShiftYRel = info.GetDouble("ShiftYRel");
			ShiftYAbs = info.GetDouble("ShiftYAbs");
			WidthRel = info.GetDouble("WidthRel");
			WidthAbs = info.GetDouble("WidthAbs");
			HeightRel = info.GetDouble("HeightRel");
			HeightAbs = info.GetDouble("HeightAbs");
			ShiftNormalRel = info.GetDouble("ShiftNormalRel");
			ShiftNormalAbs = info.GetDouble("ShiftNormalAbs");
		}

		///<inheritdoc/>
		public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {

			info.AddValue("EdgeShiftAll", EdgeShiftAll);
			info.AddValue("ShiftXRel", ShiftXRel);
			info.AddValue("ShiftXAbs", ShiftXAbs);
			info.AddValue("ShiftYRel", ShiftYRel);
			info.AddValue("ShiftYAbs", ShiftYAbs);
			info.AddValue("WidthRel", WidthRel);
			info.AddValue("WidthAbs", WidthAbs);
			info.AddValue("HeightRel", HeightRel);
			info.AddValue("HeightAbs", HeightAbs);
			info.AddValue("ShiftNormalRel", ShiftNormalRel);
			info.AddValue("ShiftNormalAbs", ShiftNormalAbs);
		}
	}
}
