/*
 * Defines anchor points for dimensions, each holding a back-link to the dimension that owns it.
 * Only SetDimension changes that link, and the knot setters of Dimension and ChainDimensionElement
 * call it when attaching or detaching a knot. SimpleKnot stores only a 2D location; its 3D
 * location throws NotSupportedException on both get and set. Serialization writes the owning
 * dimension together with the location, so the back-link survives a round trip.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Output;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace Priteza.Datamodel.DraftElements.Dimensions
{
	/// <summary>
	/// Базовый класс для всех типов точек привязки
	/// </summary>
	[Serializable]
    public abstract class DimensionKnot : ISerializable, IOutputableElement
	{
		private Dimension m_dimension;

		protected DimensionKnot()
		{
		}

		/// <summary>
		/// Размер, которому пренадлежит точка
		/// </summary>
		public Dimension Dimension
		{
			get
			{
				return m_dimension;
			}
		}

		/// <summary>
		/// Местоположение точки
		/// </summary>
		public abstract Point2D Location
		{
			get;
			set;
		}

        public abstract Point3D Location3D
        {
            get;
            set;
        }

		/// <summary>
		/// Internal so that only the owning dimension types in this assembly can relink a knot.
		/// </summary>
		internal void SetDimension(Dimension value)
		{
			m_dimension = value;
		}

		
        #region ISerializable Members

		protected DimensionKnot(SerializationInfo info, StreamingContext context)
		{
			// The owner is restored from the stream rather than reattached by a setter.
			m_dimension = (Dimension)info.GetValue("m_dimension", typeof(Dimension));
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_dimension", m_dimension);
		}

		#endregion
    }
	/// <summary>
	/// Простая точка привязки
	/// </summary>
	[Serializable]
	public class SimpleKnot : DimensionKnot
	{
		private Point2D m_location;

		public SimpleKnot(Point2D p)
		{
			Location = p;
		}

		/// <summary>
		/// Местоположение точки
		/// </summary>
		public override Point2D Location
		{
			get { return m_location; }
			set { m_location = value; }
		}

        public override Point3D Location3D
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        #region ISerializable Members
        protected SimpleKnot(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			m_location = (Point2D)info.GetValue("m_location", typeof(Point2D));
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_location", m_location);
		}

		#endregion
	}
}
