/*
 * Corner overlap bound to one edge object, whose visible width sets how far a surface's tile layer
 * stands out past the edge. The edge is required when the overlap is built, and is kept through
 * serialization under a fixed key and through deep cloning.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Common;
using System.Collections;
using System.Runtime.Serialization;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Architect.Edges
{
	[Serializable()]
	public sealed class CornerEdgeObjectOverlap : CornerEdgeOverlap
	{
		#region members
		/// <summary>
		/// Never null after the public constructor, which throws on a null edge.
		/// </summary>
		private EdgeObject m_edgeObject;
		#endregion

		#region constructors
		public CornerEdgeObjectOverlap(EdgeObject edgeObject)
		{
			if (edgeObject == null)
				throw new ArgumentNullException("edgeObject");

			m_edgeObject = edgeObject;
		}
		#endregion

		#region properties
		public EdgeObject EdgeObject
		{
			get
			{
				return m_edgeObject;
			}
		}
		#endregion

		#region functions
		/// <summary>
		/// Ledge is tile thickness minus the edge's visible width: thickness 12 and width 8 give 4,
		/// and the result turns negative when the edge is wider than the tiles.
		/// </summary>
		protected override double GetOverlapLedgeValue(PlaneSurface surface)
		{
			if (surface == null)
				throw new ArgumentNullException("surface");

			return surface.FillRegionTilesThickness - EdgeObject.EVisibleWidth;
		}
		#endregion

		#region serializable
		private CornerEdgeObjectOverlap(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// This key has to match the one written in GetObjectData.
			m_edgeObject = (EdgeObject)info.GetValue("m_edgeObject", typeof(EdgeObject));
		}

		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_edgeObject", m_edgeObject);
		}
		#endregion

		#region deep cloning
		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new CornerEdgeObjectOverlap(this, mapDict);
		}

		private CornerEdgeObjectOverlap(CornerEdgeObjectOverlap s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict)
		{
			m_edgeObject = CopyIfNotNull(s.m_edgeObject, mapDict);
		}
		#endregion
	}
}
