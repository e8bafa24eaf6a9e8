/*
 * Base for dormer constructors that derive the default aperture space from the dormer's own shape,
 * scaled through ShapeScaler, by taking its bounding rectangle. It adds no serialized or cloned
 * state of its own.
 */
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Architect.RoofDormers
{
	[Serializable]
	public abstract class SingleLevelConstructor : RoofDormerConstructor
	{
		// ------------------------
		protected SingleLevelConstructor()
		{
		}

		// ------------------------
		public override Rectangle2D GetDefaultApertureSpace()
		{
		    // Passes -50 to ScaleShapeProtected and returns the bounds of the result. It reads
		    // RoofDormer.Shape, so the dormer must already be linked.
		    var sP = -50.0;
			var result = ShapeScaler.ScaleShapeProtected(RoofDormer.Shape, sP);
		    return result.GetBounds();
		}

		#region serialization
		// ------------------------
		protected SingleLevelConstructor(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		// ------------------------
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			
		}
		#endregion

		#region deep cloneable
		// ------------------------
		protected SingleLevelConstructor(SingleLevelConstructor s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict)
		{
			
		}
		#endregion
	}
}
