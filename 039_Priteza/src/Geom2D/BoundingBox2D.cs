using System;

namespace Priteza.Geom2D
{
    /// <summary>
    /// Axis-aligned box that starts empty: min at MaxValue and max at MinValue, so the first added
    /// point sets all four bounds.
    /// </summary>
    public class BoundingBox2D
    {
        private double m_minX = Double.MaxValue ;
 	    private double m_maxX = Double.MinValue;
	    private double m_minY = Double.MaxValue;
	    private double m_maxY = Double.MinValue;

        public BoundingBox2D()
        {
        }
        
        public BoundingBox2D(Point2D p)
        {
            m_minX = p.X;
            m_maxX = p.X;
            m_minY = p.Y;
            m_maxY = p.Y;
        }

        /// <summary>
        /// Adding to an empty box works without a special case because of the inverted start
        /// values.
        /// </summary>
        public void Add(Point2D p)
        {
            if (p.X < MinX)
                m_minX = p.X;
            if (p.X > MaxX)
                m_maxX = p.X;
            if (p.Y < MinY)
                m_minY = p.Y;
            if (p.Y > MaxY)
                m_maxY = p.Y;
        }

        public void Add(BoundingBox2D box)
        {
            if (box.MinX < MinX)
                m_minX = box.MinX;
            if (box.MaxX > MaxX)
                m_maxX = box.MaxX;
            if (box.MinY < MinY)
                m_minY = box.MinY;
            if (box.MaxY > MaxY)
                m_maxY = box.MaxY;
        }

        /// <summary>
        /// Индикатор пустого бокса.
        /// </summary>
    	public bool IsEmpty
    	{
            // Only the X bounds are checked; the Y bounds are always set together with X.
            get { return MinX > MaxX; }
    	}

    	/// <summary>
    	/// Нижняя граница координаты X.
    	/// </summary>
    	public double MinX
        {
            get { return m_minX; }
        }

        /// <summary>
        /// Верхняя граница координаты X.
        /// </summary>
        public double MaxX
        {
            get { return m_maxX; }
        }

        /// <summary>
        /// Нижняя граница координаты Y.
        /// </summary>
        public double MinY
        {
            get { return m_minY; }
        }

        /// <summary>
        /// Верхняя граница координаты Y.
        /// </summary>
        public double MaxY
        {
            get { return m_maxY; }
        }

        /// <summary>
        /// Ширина бокса.
        /// </summary>
        public double Width
        {
            // Width, Height and Area return 0 for an empty box instead of a huge negative
            // difference.
            get { return IsEmpty ? 0.0 : (MaxX - MinX); }
        }

        /// <summary>
        /// Высота бокса.
        /// </summary>
        public double Height
        {
            get { return IsEmpty ? 0.0 : (MaxY - MinY); }
        }

        /// <summary>
        /// Площадь бокса.
        /// </summary>
        public double Area
        {
            get { return IsEmpty ? 0.0 : (Width * Height); }
        }

        /// <summary>
        /// Проверяет содержится ли точка в боксе.
        /// </summary>
        /// <returns>Возвращает true, если содержится.</returns>
        public bool Contains(Point2D p)
        {
            // Edges count as inside. An empty box contains no point.
            return (MaxX >= p.X) && (MinX <= p.X) && (MaxY >= p.Y) && (MinY <= p.Y);
        }

        /// <summary>
        /// Проверяет полностью ли содержится бокс box в данном боксе.
        /// </summary>
        /// <returns>Возвращает true, если содержится.</returns>
        public bool Contains(BoundingBox2D box)
        {
            return (MaxX >= box.MaxX) && (MinX <= box.MinX) && (MaxY >= box.MaxY) && (MinY <= box.MinY);
        }

        /// <summary>
        /// Проверяет пересекается ли бокс с боксом box.
        /// </summary>
        /// <returns>Возвращает true, если пересекается.</returns>
        public bool Intersects(BoundingBox2D box)
        {
            return MaxX >= box.MinX && MinX <= box.MaxX && MaxY >= box.MinY && MinY <= box.MaxY; 
        }

        /// <summary>
        /// Увеличивает бокс.
        /// </summary>
        public void Enlarge(double value)
        {
            // Throws on an empty box, because growing the sentinel values would overflow toward
            // infinity or produce a box that looks non-empty.
            if (IsEmpty)
                throw new InvalidOperationException("Can't enlarge empty BoundingBox");
            m_minX -= value;
            m_maxX += value;
            m_minY -= value;
            m_maxY += value;
        }

        /// <summary>
        /// Возвращает центр бокса в двумерных мировых координатах.
        /// </summary>
        public Point2D Center
        {
            // The center of an empty box is (NaN, NaN).
            get { return IsEmpty ? (new Point2D(Double.NaN, Double.NaN)) : (new Point2D((MinX + MaxX) / 2, (MinY + MaxY) / 2)); }
        }

 
    }
}
