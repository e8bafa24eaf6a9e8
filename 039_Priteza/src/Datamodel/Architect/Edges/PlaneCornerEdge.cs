/*
 * A corner point of an edge that lies on a single plane surface. It stores its position as 2D
 * coordinates on that surface and turns them into 3D only when its location is computed. OnAdd and
 * OnRemove register and unregister the corner in the surface's CornerEdges list. The location and
 * the edge limit are carried through serialization and deep cloning.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Edges
{
	/// <summary>
	/// Summary description for PlaneCornerEdge.
	/// </summary>
	[Serializable]
	public class PlaneCornerEdge : CornerEdge
	{
		/// <summary>
		/// Position in the surface's own 2D frame; CalculateLocation lifts it to 3D through
		/// Surface1.TransformTo3D.
		/// </summary>
		private Point2D m_locationOnSurface;
		private const uint DefaultEdgeCount = 2;
		/// <summary>
		/// Holds only 1 or 2 once set through MaxEdgesCount, because the setter clamps.
		/// </summary>
		private uint m_maxEdgesCount = DefaultEdgeCount;

		/// <summary>
		/// Creates a new PlaneCornerEdge
		/// </summary>
		/// <param name="s">Surface that the corner edge will refer to; null reference is not permitted</param>
		public PlaneCornerEdge(PlaneSurface s, Point2D location)
		: base(s, null, null)
		{
			this.m_locationOnSurface = location;
			// Only the first surface is given to the base, and this corner never builds a profile
			// of its own.
			this.CanCreateProfile = false;
		}

		public override EdgePlacementTypes PlacementType
		{
			get { return EdgePlacementTypes.Plane; }
		}

		public override bool IsValid()
		{
			base.IsValid();
			// A corner with no attached edges is invalid; the room check and IsLocationValid
			// follow only after this passes.
			if (Edges.Count == 0)
			{
				return false;
			}
			if (this.Surface1?.Room == null)
			{
				return false; // wierzchołek nie może być poza pokojem
			}
			return IsLocationValid();
		}

		public Point2D LocationOnSurface
		{
			get { return m_locationOnSurface; }
			set { m_locationOnSurface = value; }
		}

		public uint MaxEdgesCount
		{
			get { return m_maxEdgesCount; }
			set
			{
				// Clamps to the range 1..2: assigning 0 stores 1, and assigning 5 stores 2.
				if (value < 1) value = 1;
				if (value > 2) value = 2;
				m_maxEdgesCount = value;
			}
		}

		public bool IsSingle
		{
			// True only when the limit was clamped or set to 1.
			get { return m_maxEdgesCount < 2; }
		}

		protected override Point3D CalculateLocation()
		{
			PlaneSurface s = this.Surface1;
			// Surface1 is used without a null check, so the surface must be assigned first.
			return s.TransformTo3D(this.m_locationOnSurface);
		}

		public override bool IsLocationValid()
		{
			return true;
		}

		public override List<Surface> GetSurfaces()
		{
			return new List<Surface>(new Surface[] { Surface1 });
		}

		protected override void OnAdd()
		{
			PlaneSurface s = this.Surface1;
			s.CornerEdges.Add(this);
		}

		protected override void OnRemove()
		{
			// Tolerates a detached surface on removal, unlike OnAdd, which dereferences Surface1
			// directly.
			if (Surface1 != null)
			{
				PlaneSurface s = this.Surface1;
				s.CornerEdges.Remove(this);
			}
		}

		#region Serialization
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the PlaneCornerEdge class
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected PlaneCornerEdge(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			m_locationOnSurface = (Point2D)info.GetValue("m_locationOnSurface", typeof(Point2D));
			SerializationInfoEx infoEx = new SerializationInfoEx(info);
			// Read with DefaultEdgeCount as the fallback value, so a stream without this entry
			// gives a limit of 2.
			m_maxEdgesCount = infoEx.GetValue<uint>("m_maxEdgesCount", DefaultEdgeCount);
		}
		#endregion

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_locationOnSurface", m_locationOnSurface);
			info.AddValue("m_maxEdgesCount", m_maxEdgesCount);
		}
		#endregion Serialization

		#region ICloneable
		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new PlaneCornerEdge(this, mapDict);
		}

		protected PlaneCornerEdge(PlaneCornerEdge s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict)
		{
			this.m_locationOnSurface = s.LocationOnSurface;
			this.m_maxEdgesCount = s.MaxEdgesCount;
		}
		#endregion ICloneable

		public override string ToString()
		{
			return String.Format("PlainCornerEdge, Type: {1}, Edges num: {0}, S1: {2}", Edges.Count, Type, this.Surface1);
		}
	}
}
