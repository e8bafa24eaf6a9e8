/*
 * Implements a straight two-point dimension with optional text, a second text line and a
 * measurement type. Its constructors create fresh SimpleKnot objects for both ends, with a default
 * shift of 50. Copy duplicates the knots and the control point. Reverse swaps the point locations,
 * moves the control point and negates the shift. ChainDimension and RadiusDimension derive from
 * it; both override Copy, and ChainDimension extends Reverse.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Output;
using Priteza.Datamodel.Util;
using Priteza.Geom2D;

namespace Priteza.Datamodel.DraftElements.Dimensions
{
    /// <summary>
    /// Простой размер
    /// </summary>
    [Serializable]
    public class SimpleDimension : Dimension
    {
        public enum MeasurementTypes
        {
            Undefined,
            Distance,
            Width,
            Thickness,
            Height,
            SideThickness,
            // Names the dimension builders and tools use: the direction a dimension measures in,
            // and what a room element's dimension refers to.
            Horizontal,
            Vertical,
            Aligned,
            Flexible,
            SizeX,
            SizeY,
            XPlusDX,
            YPlusDY,
            ABSOLUTE,
            FRAME_OUTER,
            FRAME_INNER,
            FRAME_CENTER,
            MeasurementTypes_Angular
        }

        // Текст
        private string m_text;

        public SimpleDimension(AssociatedMode associatedMode, Point2D p1, Point2D p2, double shift)
            : base(associatedMode, shift)
        {
            StartKnot = new SimpleKnot(p1);
            EndKnot = new SimpleKnot(p2);
        }


        public SimpleDimension(AssociatedMode associatedMode, Point2D p1, Point2D p2)
            : this(associatedMode, p1, p2, 50) { }

        /// <summary>
        /// Копирует размер.
        /// </summary>
        protected SimpleDimension(SimpleDimension dimension)
            : base(dimension)
        {
            // New knots at the source's locations mean the copy never shares knot objects with the
            // source; ControlPoint is left to Copy.
            StartKnot = new SimpleKnot(dimension.StartPoint);
            EndKnot = new SimpleKnot(dimension.EndPoint);
            m_text = dimension.Text;
            SecondLineText = dimension.SecondLineText;
            MeasurementType = dimension.MeasurementType;
        }

        public override bool ReadOnly
        {
            get { return true; }
        }

        #region Члены IClonableElement

        public override DraftElement Copy()
        {
            // The base copy constructor does not carry the control point, so it is set here.
            return new SimpleDimension(this) { ControlPoint = ControlPoint};
        }
        #endregion

        /// <summary>
        /// Текст
        /// </summary>
        public string Text
        {
            get { return m_text; }
            set { m_text = value; }
        }

        /// <summary>
        /// Желательно вызывать при изменении точек размера, что бы поменять направление 
        /// </summary>                                                    
        public virtual void Reverse()
        {
            Point2D tmp = EndPoint;
            EndPoint = StartPoint;
            StartPoint = tmp;
            if(!ControlPoint.IsNaN())
            {
                // After the swap this equals oldEnd + (ControlPoint - oldStart), which moves the
                // control point by the start-to-end vector. Example: start (0,0), end (100,0) and
                // control (20,30) give control (120,30).
                ControlPoint = StartPoint + new Vector2D(EndPoint, ControlPoint);
            }

            // Shift goes through its setter, so a subclass with EnableChangeShift false keeps its
            // shift unchanged.
            Shift *= -1;
        }

        /// <summary>
        /// Текст нижней вторичной строки размера
        /// </summary>
        public string SecondLineText
        { get; set; }

        /// <summary>
        /// GetObjectData does not write this, so after loading it reads as Undefined, the enum's
        /// zero value; only the copy constructor carries it over.
        /// </summary>
        public MeasurementTypes MeasurementType { get; set; }

        #region ISerializable Members
        protected SimpleDimension(SerializationInfo info, StreamingContext context)
			: base(info, context)
        {
            var s = new SerializationInfoEx(info);

            // Read with no fallback, unlike SecondLineText, which becomes an empty string when the
            // entry is absent.
            m_text = s.GetValue<string>("m_text");

            SecondLineText = s.GetValue<string>("SecondLineText", string.Empty);
        }
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_text", m_text);

            info.AddValue("SecondLineText", SecondLineText);
        }

        #endregion
    }

}
