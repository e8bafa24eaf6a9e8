/*
 * Describes a radius dimension defined by a circle centre and two points, with its value measured
 * from the centre to the start point. GetPointOnArc treats Shift as an angle rather than an offset
 * and uses it to pick a point on the circle turned from the start point. The class locks control
 * point, line width and text edits but keeps shift editable. The centre is carried through the
 * copy constructor and serialization along with the base state.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Geom2D;

namespace Priteza.Datamodel.DraftElements.Dimensions
{
    /// <summary>
    /// Размер радиуса.
    /// </summary>
    [Serializable]
    public class RadiusDimension : SimpleDimension
    {
        // координаты Центра окружности 
        public Point2D m_centerPoint;

        /// <summary>
        /// Shift starts at 0, so GetPointOnArc initially turns by exactly half the angle.
        /// </summary>
        public RadiusDimension(AssociatedMode associatedMode, Point2D center, Point2D startPoint, Point2D endPoint)
            : base(associatedMode, startPoint, endPoint, 0)
        {
            m_centerPoint = center;
        }

        /// <summary>
        /// Координаты Центра окружности
        /// </summary>
        public Point2D CenterPoint
        {
            get
            {
                return m_centerPoint;
            }
        }

        public Point2D GetPointOnArc()
        {
            var ptCenter = CenterPoint;
            var ptStart = StartPoint;
            var ptEnd = EndPoint;

            var vStart = new Vector2D(ptCenter, ptStart);
            var vEnd = new Vector2D(ptCenter, ptEnd);

            var fAngle = new StreightLine2D(vStart).GetAngle(new StreightLine2D(vEnd)) / 2;
            fAngle -= Shift;

            vStart = vStart.Rotate(-fAngle * Math.PI/180);

            // Rotation keeps the vector's length, so the result lies on the circle through
            // StartPoint around the centre.
            return ptCenter + vStart;
        }

		#region Copy and Clone members

		/// <summary>
		/// Копирует размер из другого размера
		/// </summary>
		/// <param name="dimension"></param>
        protected RadiusDimension(RadiusDimension dimension)
			: base(dimension)
		{
            m_centerPoint = dimension.CenterPoint;
		}

		public override DraftElement Copy()
		{
			return new RadiusDimension( this );
		}
		#endregion

        public override bool IsEditable
        {
            get
            {
                return false;
            }
        }

        public override bool EnableChangeShift
        {
            get
            {
                return true;
            }
        }

        public override double CalculatedValue
        {
            get
            {
                // The radius is taken from the start point only; EndPoint does not affect the
                // value.
                return CenterPoint.Distance(StartPoint);
            }
        }

        /// <summary>
        /// Returning false here marks control point editing as unavailable for radius dimensions.
        /// </summary>
        public override bool EnabledControlPoint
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
        protected RadiusDimension(SerializationInfo info, StreamingContext context)
            : base(info, context)
		{
            m_centerPoint = (Point2D)info.GetValue("m_centerPoint", typeof(Point2D));
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
            info.AddValue("m_centerPoint", m_centerPoint);
		}

		#endregion
    }
}
