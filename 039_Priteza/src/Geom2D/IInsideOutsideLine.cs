using System.Collections.Generic;

namespace Priteza.Geom2D
{
    /// <summary>
    /// Unknown is 0, so an unset value reads as Unknown; the sign of the other two marks the
    /// turning sense.
    /// </summary>
    public enum Directions
    {
        Clockwise=1,
        Counterclockwise=-1,
        Unknown=0
    }

    /// <summary>
    /// Demarkierende Linie ... InsideLine ist z.B. die Linie, die den Bereich einschließt oder aussperrt, 
    /// </summary>
    public interface IChainLine
    {
        Point2D P1 { get; set; }
        Point2D P2 { get; set; }

        double SegmentLength();

        // Gilt nicht fuer Linie auf denen Bogen/Krummen liegen
        // hier werden nur Geradenpunkte gelesen
        List<Point2D> GetInnerPoints();

        int InnerPointsCount { get; }

        List<Point2D> GetAllPoints();
        void RemoveInsidePoints();
        void RemovePoint(int index);
        void RemovePoint(Point2D p);
    }
}
