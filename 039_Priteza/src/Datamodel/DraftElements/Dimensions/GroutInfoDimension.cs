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
        /// Not saved by Copy, so a copied grout info has no Grout.
        /// </summary>
        private Grout m_grout;

        public GroutInfoDimension(AssociatedMode associatedMode, Point2D p1, Point2D p2) : base(associatedMode, p1, p2) { }

        /// <summary>
        /// Копирует размер
        /// </summary>
        public override DraftElement Copy()
        {
            // Copies only the mode and the points. Text, font, shift and Grout are left at their
            // defaults.
            return new GroutInfoDimension(AssociatedMode, StartPoint, EndPoint);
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
