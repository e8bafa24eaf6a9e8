using Priteza.Geom2D;

namespace Priteza.Geom3D.Objects3d.VRML
{
	/// <summary>
	/// Класс - коллекция 2D точек которые строятся из 3D точек,
	/// проекцией на плоскость.
	/// </summary>
	public class Projector : IPoint2DArray
	{
		#region constructors
		/// <summary>
		/// Коструктор.
		/// Создает коллекцию 2D точек.
		/// </summary>
		/// <param name="points">Трехмерные точки, из которых строятся двумерные.</param>
		/// <param name="projection">Плоскость проекции(одна из осей).</param>
		public Projector(Point3DF[] points, Projection projection)
		{
			m_points = points;
			m_projection = projection;
		}
		#endregion
		//============================
		#region public methods
		/// <summary>
		/// 2d точка по её индексу
		/// </summary>
		public  Point2D this[uint index]
		{
			get
			{
				// The index is not checked; an index past the array throws.
				Point3DF p = m_points[index];
				// The named axis is dropped: for Projection.Y the point (1,2,3) becomes (1,3).
				switch (m_projection)
				{
					case Projection.X: 
						return new Point2D(p.Y, p.Z);

					case Projection.Y: 
						return new Point2D(p.X, p.Z);

					case Projection.Z: 
						return new Point2D(p.X, p.Y);
						
					// Any other projection value gives Point2D.NaN instead of throwing.
					default: return Point2D.NaN;
				}
			}
		}
		#endregion
		#region private
		//Поля
		private Point3DF[] m_points; //Координаты 3d точек
		private Projection m_projection; //тип проекции.
		#endregion
	}
}
