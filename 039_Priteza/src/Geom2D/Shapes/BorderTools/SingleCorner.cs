/*
 * Immutable value describing one corner: a corner point, two projection points, a source point and
 * two flags, all fixed by the constructor.
 */
namespace Priteza.Geom2D.Shapes.BorderTools
{
    /// <summary>
    /// Being a struct, copies held in SingleCornerCollection and made by its Clone are independent
    /// values. SingleCornerCollection marks a missing neighbour with every point set to Point2D.NaN
    /// and both flags false.
    /// </summary>
    public struct SingleCorner
    {
        private readonly Point2D m_cornerPoint;
        private readonly Point2D m_firstProjection;
        private readonly Point2D m_secondProjection;
        private readonly Point2D m_sourcePoint;
        private readonly bool m_isStreight;
        private readonly bool m_isInner;

        public SingleCorner(Point2D cornerPoint, Point2D firstProj, Point2D secProj, Point2D sourcePoint, bool isStreight, bool isInner)
        {
            m_cornerPoint = cornerPoint;
            m_firstProjection = firstProj;
            m_secondProjection = secProj;
            m_isStreight = isStreight;
            m_sourcePoint = sourcePoint;
            m_isInner = isInner;
        }

        public Point2D CornerPoint { get { return m_cornerPoint; } }
        public Point2D FirstProjection { get { return m_firstProjection; } }
        public Point2D SecondProjection { get { return m_secondProjection; } }
        public Point2D SourcePoint { get { return m_sourcePoint; } }
        public bool IsStreight { get { return m_isStreight; } }
        public bool IsInner { get { return m_isInner; } }
    }
}
