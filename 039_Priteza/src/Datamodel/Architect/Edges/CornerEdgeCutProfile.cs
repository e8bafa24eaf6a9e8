/*
 * Corner-edge profile that adds no geometry of its own: it always reports itself valid and builds
 * an empty 3D group as its object. Serialization and deep cloning just pass through to the base
 * profile, since the class adds no fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Materials;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Architect.Edges;

namespace Priteza.Datamodel.Architect.Edges
{
	[Serializable()]
	public class CornerEdgeCutProfile : BaseCornerEdgeProfile
	{
		public CornerEdgeCutProfile(EdgeObject edgeObject)
			: base(edgeObject)
		{
		}

		#region overrides
		public override bool IsValid()
		{
			return true;
		}

		protected override Object3D CreateObject3D()
		{
			return new Object3DGroup();
		}
		#endregion

		#region serialize / deserialize
		protected CornerEdgeCutProfile(SerializationInfo info, StreamingContext context) : base(info, context){}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}
		#endregion

		#region deep cloning
		/// <summary>
		/// Builds the clone through the copy constructor so the copy keeps this derived type rather
		/// than the base one, handing the map on to the base.
		/// </summary>
		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new CornerEdgeCutProfile(this, mapDict);
		}

		protected CornerEdgeCutProfile(CornerEdgeCutProfile s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict)
		{
		}
		#endregion
	}
}
