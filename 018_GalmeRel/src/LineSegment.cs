using GalmeRel.Shapes2;
using Float2 = GalmeRel.Float2;

namespace GalmeRel
{
    /// <summary>
    /// A line segment where Start and End are values of the 2D vectors. 
    /// </summary>
    public class LineSegment
    {
        public readonly Float2 End;

        public readonly Float2 Start;

        public LineSegment(Float2 start, Float2 end)
        {
            this.Start = start;
            this.End = end;
        }

        /// <summary>
        /// Checks the intersection of two segments.
        /// </summary>
        /// <param name="segment"></param>
        /// <returns></returns>
        public bool CheckIntersection(LineSegment segment)
        {
            var v1 = (segment.End.X - segment.Start.X) * (Start.Y - segment.Start.Y) - (segment.End.Y - segment.Start.Y) * (Start.X - segment.Start.X);
            var v2 = (segment.End.X - segment.Start.X) * (End.Y - segment.Start.Y) - (segment.End.Y - segment.Start.Y) * (End.X - segment.Start.X);
            var v3 = (End.X - Start.X) * (segment.Start.Y - Start.Y) - (End.Y - Start.Y) * (segment.Start.X - Start.X);
            var v4 = (End.X - Start.X) * (segment.End.Y - Start.Y) - (End.Y - Start.Y) * (segment.End.X - Start.X);

            // Each endpoint pair must lie on opposite sides of the other segment's line.
            return (v1 * v2 < 0) && (v3 * v4 < 0);

        }

        /// <summary>
        /// Returns the distance from the line segment to the chosen point.
        /// https://stackoverflow.com/a/6853926/5821212
        /// </summary>
        /// <param name="point"></param>
        public float DistanceTo(Float2 point)
        {
            // Return minimum distance between line segment vw and point p
            return (float)System.Math.Sqrt(SegmentDistanceSquared(point));
        }

        public Float2 GetNearestPointOnLineSegment(Float2 point)
        {
            Float2 vector = End - Start;

            // A zero-length segment divides by zero here, unlike SegmentDistanceSquared, which
            // returns the distance to Start.
            float t = Float2.Dot(point - Start, vector) / Start.DistanceToSquared(End);
            // Clamping t to the range zero to one keeps the result between Start and End.
            t = MathF.Saturate(t);

            return Start + t * vector;
        }

        private float SegmentDistanceSquared(Float2 p)
        {
            var l2 = Start.DistanceToSquared(End);
            if (l2 == 0) return p.DistanceToSquared(Start);
            // Consider the line extending the segment, parameterized as v + t (w - v).
            // We find projection of point p onto the line. 
            // It falls where t = [(p-v) . (w-v)] / |w-v|^2
            // We clamp t from [0,1] to handle points outside the segment.
            var t = ((p.X - Start.X) * (End.X - Start.X) + (p.Y - Start.Y) * (End.Y - Start.Y)) / l2;
            if (t < 0) return p.DistanceToSquared(Start); // Beyond the 'v' end of the segment
            if (t > 1) return p.DistanceToSquared(End); // Beyond the 'w' end of the segment
            var projection = new Float2(Start.X + t * (End.X - Start.X), Start.Y + t * (End.Y - Start.Y));  // Projection falls on the segment
            return p.DistanceToSquared(projection);
        }
    }
}
