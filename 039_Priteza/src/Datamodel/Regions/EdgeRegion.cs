/*
 * A visible region tied to one architectural edge. It has no thickness and refuses plain Clone.
 * Serialization and deep cloning carry the edge along with the base region data.
 */
using System;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D;
using System.Runtime.Serialization;
namespace Priteza.Datamodel.Regions
{
    [Serializable]
	public class EdgeRegion : VisibleRegion
	{
        private global::Priteza.Datamodel.Architect.Edges.Edge m_edge;

		public EdgeRegion(global::Priteza.Datamodel.Architect.Edges.Edge edge)
		{
            m_edge = edge;
		}

        public global::Priteza.Datamodel.Architect.Edges.Edge Edge
        {
            get { return m_edge; }
        }

        public override double GetThickness(Point2D point)
        {
            // NaN is returned for every point. ConnectionRegion falls back to 0 instead.
            return double.NaN;
        }

        public override Region Clone()
        {
            // Copies of this type have to be made with DeepClone.
            throw new NotImplementedException("Can't clone " + GetType().Name);
        }

        #region Serialization
        protected EdgeRegion(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            m_edge = (global::Priteza.Datamodel.Architect.Edges.Edge)info.GetValue("m_edge", typeof(global::Priteza.Datamodel.Architect.Edges.Edge));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_edge", m_edge);
        }
        #endregion

        #region IDeepClonable Members

        protected override DeepCloneable DeepCloneHelper(System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new EdgeRegion(this, mapDict);
        }

        protected EdgeRegion(EdgeRegion srcObj, System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(srcObj, mapDict)
        {
            // The edge is read through the Edge property and dereferenced, so deep cloning needs a
            // non-null edge.
            this.m_edge = (global::Priteza.Datamodel.Architect.Edges.Edge)srcObj.Edge.DeepClone(mapDict);
        }
		#endregion		
	}
}
