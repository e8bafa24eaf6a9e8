/*
 * An abstract base that builds an area on demand through the subclass's BuildArea and keeps the
 * results. Offset zero has a dedicated slot filled on first use. Two further slots hold the two
 * most recent other offsets. Nothing in this class clears a filled slot. Callers receive the
 * cached instances themselves. Deep copies clone every cached area, while serialization writes the
 * slots and offsets as they are.
 */
using System;
using Geom2D = Priteza.Geom2D;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D.Shapes;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Regions
{
	[Serializable]
    public abstract class ExtraArea : DeepCloneable, ISerializable
    {
        // Fairly simple two-level cache
        private Area m_area0, m_area1, m_area2;
        /// <summary>
        /// NaN marks an empty slot. NaN never compares equal to any offset, so an empty slot never
        /// matches.
        /// </summary>
        private double m_offset1 = double.NaN, m_offset2 = double.NaN;

        protected ExtraArea() { }
        
        public Area Area
        {
            get
            {
                if (m_area0 == null)
                    m_area0 = BuildArea(0);
                return m_area0;
            }
        }

		public Area GetArea(double offset)
        {
            // Offset zero never touches the two offset slots.
            if (offset == 0)
                return Area;

            if (m_offset1 == offset)
                return m_area1;
            
			// For GetArea(1) and then GetArea(2): 1 moves to slot 2 and 2 is built into slot 1. A
			// later GetArea(1) is answered from slot 2 without reordering. GetArea(3) then pushes
			// 2 into slot 2 and drops 1.
			if (m_area1 != null)
            {
                if (m_offset2 == offset)
                    return m_area2;
                m_area2 = m_area1;
                m_offset2 = m_offset1;
            }
            m_area1 = BuildArea(offset);
            m_offset1 = offset;
            return m_area1;
        }

        protected abstract Area BuildArea(double offset);

        public abstract bool IsValid();
        #region Serialization
		protected ExtraArea(SerializationInfo info, StreamingContext context)
		{
			m_area0 = (Area) info.GetValue("m_area0", typeof (Area));
			m_area1 = (Area) info.GetValue("m_area1", typeof (Area));
			m_area2 = (Area) info.GetValue("m_area2", typeof (Area));
			// The cached areas and their offsets are restored as stored, so a loaded object does
			// not rebuild areas it already held.
			m_offset1 = info.GetDouble("m_offset1");
			m_offset2 = info.GetDouble("m_offset2");
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_area0", m_area0);
			info.AddValue("m_area1", m_area1);
			info.AddValue("m_area2", m_area2);
			info.AddValue("m_offset1", m_offset1);
			info.AddValue("m_offset2", m_offset2);
		}
        #endregion
        #region IDeepClonable Members

        protected ExtraArea(ExtraArea srcObj, System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(srcObj, mapDict)
        {
            // Each cached area is cloned, so the copy and the source never share Area instances.
            this.m_area0 = srcObj.m_area0 != null ? srcObj.m_area0.Clone() : null;
            this.m_area1 = srcObj.m_area1 != null ? srcObj.m_area1.Clone() : null;
            this.m_area2 = srcObj.m_area2 != null ? srcObj.m_area2.Clone() : null;
            this.m_offset1 = srcObj.m_offset1;
            this.m_offset2 = srcObj.m_offset2;
        }
        #endregion
    }
}
