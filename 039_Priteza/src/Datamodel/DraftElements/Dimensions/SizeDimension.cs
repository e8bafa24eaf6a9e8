/*
 * Represents a read-only two-point dimension that carries two extra numeric values alongside its
 * endpoints. It builds two SimpleKnots with a shift of 0 and refuses shift, line-width and text
 * changes. Its copy constructor and serialization carry both values together with the points.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D;

namespace Priteza.Datamodel.DraftElements.Dimensions
{
     /// <summary>
    /// Размер габаритов.
    /// ! в текущей реализации используется только для сваи как размер трафарета торца сваи !
    /// </summary>
    [Serializable]
    public class SizeDimension : Dimension
    {
        public SizeDimension(AssociatedMode associatedMode, Point2D p1, Point2D p2)
            : base(associatedMode)
        {
            StartKnot = new SimpleKnot(p1);
            EndKnot = new SimpleKnot(p2);
        }

        /// <summary>
        /// Копирует размер.
        /// </summary>
        protected SizeDimension(SizeDimension dimension)
            : base(dimension)
        {
            // Fresh knots at the same locations keep the copy independent of the source's knots.
            StartKnot = new SimpleKnot(dimension.StartPoint);
            EndKnot = new SimpleKnot(dimension.EndPoint);
            m_value1 = dimension.m_value1;
            m_value2 = dimension.m_value2;
        }

        public override bool ReadOnly
        {
            get { return true; }
        }

        /// <summary>
        /// The Shift setter consults this, so the shift stays at its constructed or loaded value.
        /// </summary>
        public override bool EnableChangeShift
        {
            get
            {
                return false;
            }
        }

        public override bool EnableChangeLineWidth
        {
            get
            {
                return false;
            }
        }

        public override bool EnableModifyText
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Both values stay NaN until assigned.
        /// </summary>
        private double m_value1 = double.NaN;// первое значчение размера (напр.: высота сваи)
        private double m_value2 = double.NaN; // второе значение (напр.: уклон)

        // первое значчение размера (напр.: высота сваи)
        public double Value1
        {
            get { return m_value1; }
            set { m_value1 = value; }
        }

        // второе значение (напр.: уклон)
        public double Value2
        {
            get { return m_value2; }
            set { m_value2 = value; }
        }

        public override DraftElement Copy()
        {
            return new SizeDimension(this);
        }
        #region ISerializable Members
        protected SizeDimension(SerializationInfo info, StreamingContext context)
			: base(info, context)
        {
            // GetDouble has no fallback, so data lacking these entries throws a
            // SerializationException.
            m_value1 = info.GetDouble("m_value1");
            m_value2 = info.GetDouble("m_value2");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_value1", m_value1);
            info.AddValue("m_value2", m_value2);
        }

        #endregion
    }
}
