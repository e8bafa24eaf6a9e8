using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Materials;
using Priteza.Geom2D;

namespace Priteza.Datamodel.DraftElements.Dimensions
{
     /// <summary>
    /// Размер инфо. отображает информацию о шве.
    /// </summary>
    [Serializable]
    public class GroutInfoDimension : InfoDimension
    {
        /// <summary>
        /// Carried over by Copy, so a copied grout info keeps the same Grout.
        /// </summary>
        private Grout m_grout;

        public GroutInfoDimension(AssociatedMode associatedMode, Point2D p1, Point2D p2) : base(associatedMode, p1, p2) { }

        /// <summary>
        /// Копирует размер
        /// </summary>
        public override DraftElement Copy()
        {
            // Copies the mode, the points, the font and the Grout; the shift of an info dimension
            // stays 0.
            GroutInfoDimension copy = new GroutInfoDimension(AssociatedMode, StartPoint, EndPoint);
            copy.FontData = FontData.Clone();
            copy.m_grout = m_grout;
            return copy;
        }

        public Grout Grout
        {
            get
            {
                return m_grout;
            }
            set
            {
                m_grout = value;
            }
        }
        #region ISerializable Members

        protected GroutInfoDimension(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            m_grout = (Grout)info.GetValue("m_grout", typeof(Grout));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_grout", m_grout);
        }

        #endregion
    }
}
