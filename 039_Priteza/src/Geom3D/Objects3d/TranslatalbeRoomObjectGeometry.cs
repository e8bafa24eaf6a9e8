using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Common;

namespace Priteza.Geom3D.Objects3d
{
	/// <summary>
	/// Room object geometry that can be shifted along a direction.
	/// </summary>
	[Serializable]
	public class TranslatalbeRoomObjectGeometry : TransformableRoomObjectGeometry
	{
		public TranslatalbeRoomObjectGeometry(AbstractChild parent, TransformableObject3DPart part) :
			base(parent, part)
		{
		}

		/// <summary>
		/// Serialization constructor; all state lives in the base.
		/// </summary>
		public TranslatalbeRoomObjectGeometry(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public Vector3D ShiftDirection { get { return TransformablePart.ShiftDirection; } }
		public double Shift { get { return TransformablePart.Shift; } }
		public double MaxShift { get { return TransformablePart.MaxShift; } }

		protected override Matrix4D TransformationMatrix
		{
			// Translation by Shift units along ShiftDirection; with direction (0,1,0) and Shift
			// 2.5 the offset is (0, 2.5, 0). Shift is not clamped to MaxShift here.
			get { return Matrix4D.BuildTranslation(Shift * ShiftDirection.X, Shift * ShiftDirection.Y, Shift *ShiftDirection.Z); }
		}
		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new TranslatalbeRoomObjectGeometry(this, mapDict);
		}

		/// <summary>
		/// Copying the parameters is not supported for this geometry: its shift lives in the
		/// transformable part.
		/// </summary>
		public override void CopyParametersTo(TransformableGeometry geom)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Copy constructor used by DeepCloneHelper; mapDict is passed to the base so shared parts
		/// map to one clone.
		/// </summary>
		private TranslatalbeRoomObjectGeometry(TranslatalbeRoomObjectGeometry srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict) : 
			base(srcObj, mapDict)
		{

		}
	}
}
