/*
 * Provides an abstract read-only base for informational dimensions. It places SimpleKnots at the
 * two given points with a shift of 0, and turns off changes to shift, line width and text.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Geom2D;

namespace Priteza.Datamodel.DraftElements.Dimensions
{
    /// <summary>
    /// Размер инфо. Вспомогательный элемент.
    /// </summary>
    [Serializable]
    public abstract class InfoDimension : Dimension
    {
        protected InfoDimension(AssociatedMode associatedMode, Point2D p1, Point2D p2) : base(associatedMode)
		{
			StartKnot = new SimpleKnot(p1);
			EndKnot = new SimpleKnot(p2);
        }

        public override bool ReadOnly
        {
            get { return true; }
        }

        /// <summary>
        /// The Shift setter ignores new values while this is false, so ModifyShift can still set
        /// the user-edit flag but not the shift.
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

        #region ISerializable Members

        protected InfoDimension(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }

        #endregion
    }
}
