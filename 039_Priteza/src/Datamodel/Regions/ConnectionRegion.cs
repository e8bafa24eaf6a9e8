/*
 * Models one side of a joint between two surfaces. CreatePair builds the two sides together: each
 * gets its own full area and its owning surface, points to the other side as its opposite, and is
 * added to its surface's main-region Connections list. Thickness comes from the building material,
 * or 0 when none is set. Plain Clone always throws, so copies go through deep cloning, which
 * clones the owner and the opposite with the same map dictionary. Serialization stores both links.
 */
using System;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Regions
{
    [Serializable]
	public class ConnectionRegion : VisibleRegion
	{
        private Surface m_owner;
        private ConnectionRegion m_oppositeRegion;

        internal ConnectionRegion(Area fullArea)
        {
            this.FullArea = fullArea;
        }

        internal ConnectionRegion() { }

        /// <summary>
        /// Both owners and both opposite links are set before either region is added to a
        /// Connections list, so each region is fully linked when it enters its surface's
        /// collection.
        /// </summary>
        internal static void CreatePair(Surface s1, Surface s2,out ConnectionRegion r1,out ConnectionRegion r2,Area fullArea1,Area fullArea2) {
            r1 = new ConnectionRegion(fullArea1);
            r2 = new ConnectionRegion(fullArea2);
            r1.m_owner = s1;
            r2.m_owner = s2;
            r1.m_oppositeRegion = r2;
            r2.m_oppositeRegion = r1;
            
            s1.MainRegion.Connections.Add(r1);
            s2.MainRegion.Connections.Add(r2);
        }

        /// <summary>
        /// The thickness is the same across the whole region; the point is not used.
        /// </summary>
        public override double GetThickness(Point2D point)
        {
            if (this.BuildingMaterial != null)
                return this.BuildingMaterial.GetThickness();
            else
                return 0;
        }

        public Surface OwnerSurface
        {
            get { return m_owner; }
            internal set { m_owner = value; }
        }


        /// <summary>
        /// Gets the polar pair for this ConnectionRegion.
        /// </summary>
        public ConnectionRegion Opposite
        {
            get
            {
                return m_oppositeRegion;
            }
        }


        /// <summary>
        /// Sets polar pair for this ConnectionRegion.
        /// </summary>
        public void SetOpposite(ConnectionRegion oppositeRegion)
        {
            // Only this side's link changes and the other region keeps its own opposite, so
            // re-linking a pair needs a call on both regions.
            m_oppositeRegion = oppositeRegion;
        }

        public override Region Clone()
        {
            // Copies of this type have to be made with DeepClone.
            throw new NotImplementedException("Can't clone "+this.GetType().Name);
        }

        #region Serialization
        protected ConnectionRegion(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Owner and opposite are restored from the serialized graph under the same keys that
            // GetObjectData writes.
            m_oppositeRegion = (ConnectionRegion)info.GetValue("m_oppositeRegion", typeof(ConnectionRegion));
            m_owner = (Surface)info.GetValue("m_owner", typeof(Surface));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_oppositeRegion", m_oppositeRegion);
            info.AddValue("m_owner", m_owner);
        }
        #endregion

        #region IDeepClonable Members

        protected override DeepCloneable DeepCloneHelper(System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new ConnectionRegion(this, mapDict);
        }

        protected ConnectionRegion(ConnectionRegion srcObj, System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(srcObj, mapDict)
        {
            // Both the owner and the opposite are dereferenced, so this needs both of them set; a
            // region made with the parameterless constructor and never linked cannot be
            // deep-cloned.
            this.m_owner = (Surface)srcObj.m_owner.DeepClone(mapDict);
            this.m_oppositeRegion = (ConnectionRegion)srcObj.m_oppositeRegion.DeepClone(mapDict);

        }		
		#endregion
	}
}
