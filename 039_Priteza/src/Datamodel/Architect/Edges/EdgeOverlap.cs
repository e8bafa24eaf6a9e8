/*
 * Keeps the two surfaces joined by an edge in step with the overlap between them. Update rebuilds
 * the geometry on each side and Release removes it; that geometry is either an EdgeRegion in the
 * surface's main-region Connections or an extra area in its ExtraAreas. Type chooses which sides
 * get geometry. The working depths choose its size and kind, and by default each side's depth is
 * the tile thickness of the opposite surface. UpdateRegion projects the edge onto a surface and
 * trims it by the edge's start distance and length, then makes a region for a negative depth or an
 * extra area for a positive one.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Regions;

namespace Priteza.Datamodel.Architect.Edges
{
	/// <summary>
	/// Represents the overlap of an edge.
	/// </summary>
	[Serializable]
	public class EdgeOverlap : BaseEdgeOverlap
	{
		#region ObjectData
        /// <summary>
        /// Left is the default type. With no profile, a Left overlap gets geometry only on the
        /// right surface, and UpdateLeftRegion removes any on the left.
        /// </summary>
        private EdgeOverlapType m_type = EdgeOverlapType.Left;
        /// <summary>
        /// Each side owns one region and one extra area. After UpdateRegion runs for a side, at
        /// most one of its pair is non-null.
        /// </summary>
        private EdgeRegion m_leftRegion = null;
        private EdgeRegion m_rightRegion = null;
        private ExtraArea m_leftExtraArea = null;
        private ExtraArea m_rightExtraArea = null;
        /// <summary>
        /// These stored depths are set through the properties, serialized and cloned. UpdateRegion
        /// sizes the geometry from LeftDepthWorking and RightDepthWorking instead.
        /// </summary>
        private double m_rightDepth = 0;
        private double m_leftDepth = 0;
		#endregion

		/// <summary>
		/// <see cref="EdgeOverlap"/> constructor
		/// </summary>
		public EdgeOverlap()
			: base()
		{
		}

		#region Properties

        public EdgeOverlapType Type
        {
            get
            {
                return m_type;
            }
            set
            {
                m_type = value;
            }
        }

        public EdgeRegion LeftRegion
        {
            get
            {
                return m_leftRegion;
            }
        }

        public EdgeRegion RightRegion
        {
            get
            {
                return m_rightRegion;
            }
        }

        /// <summary>
        /// The default is crosswise: the left side is sized by the right surface's tile thickness.
        /// The property is virtual so subclasses such as EdgeObjectOverlap can subtract the visible
        /// profile size, which can make the result negative.
        /// </summary>
        public virtual double LeftDepthWorking
        {
            get
            {
                return AutoRightDepth;
            }
        }

        /// <summary>
        /// Read live from the left surface on every call. Nothing is cached, so a depth always
        /// reflects the current tiles.
        /// </summary>
        public double AutoLeftDepth
        {
            get 
            {
                return Edge.Left.FillRegionTilesThickness;
            }
        }

        public virtual double RightDepthWorking
        {
            get
            {
                return AutoLeftDepth;
            }
        }

        public double AutoRightDepth
        {
            get
            {
                return Edge.Right.FillRegionTilesThickness;
            }
        }

        public double RightDepth
        {
            get
            {
                return m_rightDepth;
            }
            set
            {
                m_rightDepth = value;
            }
        }

        public double LeftDepth
        {
            get
            {
                return m_leftDepth;
            }
            set
            {
                m_leftDepth = value;
            }
        }
		#endregion

        #region Implementation details

        /// <summary>
        /// Update
        /// </summary>
        public override void Update()
        {
            // Base state is refreshed first, so the region rebuild sees the current edge data.
            base.Update();
            UpdateRegions();
        }

        public override void Release()
        {
            base.Release();
            // Both sides are removed whatever the Type, because geometry may remain from an
            // earlier Type.
            RemoveRegions();
        }

		/// <summary>
		/// Gets whether the edge overlap is valid. An edge overlap is valid if the
		/// main regions of the edge surfaces are not full connected.
		/// </summary>
		/// <returns>If the edge overlap is valid.</returns>
		public override bool IsValid()
		{
			// Check if the attached surfaces are full connected, in this case return false
			MainRegion left = Edge.Left.MainRegion.MasterRegion != null ? Edge.Left.MainRegion.MasterRegion : Edge.Left.MainRegion;
			// When a main region has a master, the master's connectivity decides validity. If
			// either side is fully connected, the overlap is invalid.
			if (left.IsFullConnected())
			{
				return false;
			}
			MainRegion right = Edge.Right.MainRegion.MasterRegion != null ? Edge.Right.MainRegion.MasterRegion : Edge.Right.MainRegion;
			if (right.IsFullConnected())
			{
				return false;
			}
			
			return true;
		}

        /// <summary>
        /// Left is updated before right, and the two sides do not depend on each other.
        /// </summary>
        public void UpdateRegions()
        {
            UpdateLeftRegion();
            UpdateRightRegion();
        }

        private void RemoveRegions()
        {
            RemoveLeftRegion();
            RemoveRightRegion();
        }

        private void RemoveLeftRegion()
        {
            if (this.LeftRegion != null) 
            {
                Edge.Left.MainRegion.Connections.Remove(this.LeftRegion);
                m_leftRegion = null;
            }
            if (m_leftExtraArea != null)
            {
                Edge.Left.MainRegion.ExtraAreas.Remove(m_leftExtraArea);
                m_leftExtraArea = null;
            }
        }

        private void RemoveRightRegion()
        {
            if (RightRegion != null) 
            {
                Edge.Right.MainRegion.Connections.Remove(RightRegion);
                m_rightRegion = null;
            }
            if (m_rightExtraArea != null)
            {
                Edge.Right.MainRegion.ExtraAreas.Remove(m_rightExtraArea);
                m_rightExtraArea = null;
            }
        }

        public void UpdateLeftRegion()
        {
            // Any other Type value leaves the existing left geometry untouched.
            switch (Type)
            {
                case EdgeOverlapType.Right:
                    UpdateRegion(Edge.Left, ref m_leftRegion, ref m_leftExtraArea,LeftDepthWorking);
                    break;
                case EdgeOverlapType.Angle45:
                    UpdateRegion(Edge.Left, ref m_leftRegion, ref m_leftExtraArea,LeftDepthWorking);
                    break;
                case EdgeOverlapType.Left:
                    // A Left overlap affects the left surface only when the edge has a profile.
                    if (Edge.Profile != null)
                    {
                        UpdateRegion(Edge.Left,ref m_leftRegion, ref m_leftExtraArea,LeftDepthWorking);
                    }
                    else
                    {
                        RemoveLeftRegion();
                    }
                    break;
            }
        }

        public void UpdateRightRegion()
        {
            switch (Type)
            {
                case EdgeOverlapType.Left:
                    UpdateRegion(Edge.Right, ref m_rightRegion, ref m_rightExtraArea, RightDepthWorking);
                    break;
                case EdgeOverlapType.Angle45:
                    UpdateRegion(Edge.Right, ref m_rightRegion, ref m_rightExtraArea, RightDepthWorking);
                    break;
                case EdgeOverlapType.Right:
                    // This mirrors UpdateLeftRegion: a Right overlap affects the right surface
                    // only when the edge has a profile.
                    if (Edge.Profile != null)
                    {
                        UpdateRegion(Edge.Right, ref m_rightRegion, ref m_rightExtraArea, RightDepthWorking);
                    }
                    else
                    {
                        RemoveRightRegion();
                    }
                    break;
            }
        }

		#region UpdateRegion
        private void UpdateRegion(Surface s, ref EdgeRegion r, ref ExtraArea area, double depth)
        {
			// The previous extra area is always dropped first, even if the method returns early,
			// so a surface never holds two extra areas for the same side.
			if (area != null)
			{
				s.MainRegion.ExtraAreas.Remove(area);
				area = null;
			}

			// Without a room, the method stops here and any existing region is kept.
			if (Edge.Room == null)
			{
				return;
			}

			#region -- If the depth of the edge is 0, remove the overlap from the surface --

            // A depth of exactly 0, or an unplaced endpoint, clears the region and adds nothing.
            if (depth == 0 || !Edge.Start.IsLocationValid() || !Edge.End.IsLocationValid())
            {
                if (r != null)
                {
					s.MainRegion.Connections.Remove(r);
                    r = null;
                }

				return;
            }
			#endregion

			// The edge endpoints are projected into the surface's own coordinates before any
			// lengths are measured.
			var start = s.Project(Edge.Start.Location);
			var end = s.Project(Edge.End.Location);
			var diff = end - start;

			var length = diff.Length();
			// The direction is normalized before the normal is taken, so normal has length
			// |depth|. The rectangle therefore reaches |depth| on each side of the edge line,
			// 2·|depth| wide in total.
			diff.Normalize();
			var normal = diff.Normal();
			normal *= depth;
			Area overlapArea;
			// If the start offset lies past the projected edge, the area is empty. In that case
			// start and end stay untrimmed.
			if (Edge.StartDistance > length)
			{
				overlapArea = new Area();
			}
			else
			{
				start += diff * Edge.StartDistance;
				// The end is pulled in only for a custom length or a start offset above 1, and
				// only if the requested length fits. Example: projected length 100, StartDistance
				// 10, Length 50. Start moves 10 along the edge, end moves back 100 − 10 − 50 = 40,
				// and the segment spans 10 to 60, which is 50 long.
				if (Edge.HasCustomLength || Edge.StartDistance > 1)
				{
					if (Edge.Length > 0 && Edge.StartDistance + Edge.Length < length)
					{
						end -= diff * (length - Edge.StartDistance - Edge.Length);
					}
				}

				var p = new GeneralPath();
				p.MoveTo(start + normal);
				p.LineTo(end + normal);
				p.LineTo(end - normal);
				p.LineTo(start - normal);
				p.ClosePath();

				overlapArea = new Area(p);
			}

			// The sign of depth picks the geometry kind. A negative depth becomes an EdgeRegion
			// whose FullArea is the rectangle. A region already owned by this side is reused
			// instead of being added again.
			if (depth < 0)
			{
				if (r == null)
				{
					r = new EdgeRegion(Edge);
					s.MainRegion.Connections.Add(r);
				}
				r.FullArea = overlapArea;
			}
			else
			{
				// A positive depth replaces any region on this side with an extra area. The extra
				// area is built from the trimmed start and end and the depth.
				if(r != null)
				{
					s.MainRegion.Connections.Remove(r);
					r = null;
				}
				area = new EdgeExtraArea(start, end, depth);
				s.MainRegion.ExtraAreas.Add(area);
			}
        }
        #endregion

		/// <summary>
		/// Tells whether the given area is the extra area stored for either side of this overlap.
		/// </summary>
		public bool HasSpecifiedExtraArea(EdgeExtraArea area)
		{
			return m_rightExtraArea == area || m_leftExtraArea == area;
		}

        #endregion implementation

        #region Deserialization - deserialization constructor
        /// <remarks> 
        /// This used for serialization and deserialization purposes. 
        /// Important: change this tooo if any public/protected/internal 
        ///			metod deserializes an <see cref="EdgeOverlap"/>.
        /// </remarks>
        protected EdgeOverlap(SerializationInfo info, StreamingContext context)
            :base(info, context)
    	{ 
            // Values are read by key, so reading them in a different order from GetObjectData is
            // harmless. A missing key throws.
            m_type = (EdgeOverlapType)info.GetValue("m_type", typeof(EdgeOverlapType));
            m_leftDepth = info.GetDouble("m_leftDepth");
            m_leftExtraArea = (ExtraArea)info.GetValue("m_leftExtraArea", typeof(ExtraArea));
            m_rightExtraArea = (ExtraArea)info.GetValue("m_rightExtraArea", typeof(ExtraArea));
            m_leftRegion = (EdgeRegion)info.GetValue("m_leftRegion", typeof(EdgeRegion));
            m_rightDepth = info.GetDouble("m_rightDepth");
            m_rightRegion = (EdgeRegion)info.GetValue("m_rightRegion", typeof(EdgeRegion));
        }
	    #endregion

        #region Serialization - GetObject data
        /// <summary>
        /// The key names written here must match those read by the deserialization constructor.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_type", m_type);
            info.AddValue("m_leftDepth", m_leftDepth);
            info.AddValue("m_leftExtraArea", m_leftExtraArea);
            info.AddValue("m_leftRegion", m_leftRegion);
            info.AddValue("m_rightDepth", m_rightDepth);
            info.AddValue("m_rightExtraArea", m_rightExtraArea);
            info.AddValue("m_rightRegion", m_rightRegion);
        }
		#endregion

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new EdgeOverlap(this, mapDict);
        }

        /// <summary>
        /// Returns a deep clone of the <see cref="Edge"/> Overlap
        /// </summary>
        /// <remarks>
        /// Serialization:
        /// When serializing and deserializing <see cref="EdgeOverlap"/>, 
        /// it is important to consider undate the copy constructor (used 
        /// by the <see cref="DeepCloneHelper"/> mehtod), which relyes on the 
        /// serialization information.
        /// </remarks>
        protected EdgeOverlap(EdgeOverlap s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            // The same mapDict is passed to every DeepClone call for the regions and extra areas.
            m_type = s.m_type;
            m_leftDepth = s.m_leftDepth;
            m_rightDepth = s.m_rightDepth;
            m_leftExtraArea = s.m_leftExtraArea != null ? (ExtraArea)s.m_leftExtraArea.DeepClone(mapDict) : null;
            m_rightExtraArea = s.m_rightExtraArea != null ? (ExtraArea)s.m_rightExtraArea.DeepClone(mapDict) : null;
            m_leftRegion = s.m_leftRegion != null ? (EdgeRegion)s.m_leftRegion.DeepClone(mapDict) : null;
            m_rightRegion = s.m_rightRegion != null ? (EdgeRegion)s.m_rightRegion.DeepClone(mapDict) : null;
        }
    }
}
