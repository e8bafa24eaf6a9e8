/*
 * Specializes SizeDimension without adding state, so its points, extra values and locked settings
 * behave the same. It overrides Copy so a copy keeps this type, and its serialization members only
 * delegate to the base.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Geom2D;

namespace Priteza.Datamodel.DraftElements.Dimensions
{
    /// <summary>
    /// Размер габаритов.
    /// </summary>
    
    [Serializable]
    public class TileSizeDimension : SizeDimension
    {
        public TileSizeDimension(AssociatedMode associatedMode, Point2D p1, Point2D p2)
            : base(associatedMode, p1, p2)
        {
        }

        /// <summary>
        /// Копирует размер.
        /// </summary>
        protected TileSizeDimension(TileSizeDimension dimension)
            : base(dimension)
        {
        }

        public override DraftElement Copy()
        {
            return new TileSizeDimension(this);
        }
        #region ISerializable Members
        protected TileSizeDimension(SerializationInfo info, StreamingContext context)
			: base(info, context)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        #endregion
    }
}
