/*
 * Builds a polygon outline from points, with optional nested inner rings. Add drops a point that
 * lies too close to the previous point or to the first point, so consecutive duplicates and a
 * repeated closing point are never stored. Direction is computed from the points on every call.
 * Normalise makes the outer ring counterclockwise and flips the required winding at each nested
 * level. SelfCross checks non-adjacent edges for crossings, and Colone rebuilds a copy through
 * Add.
 */
using System;
using System.Linq;

namespace Priteza.Geom2D.Triangulation
{
    [Serializable]
    public class Ring
    {
        public Point2DCollection Points
        {
            get
            {
                return this.m_points;
            }
        }

        /// <summary>
        /// Compared with squared lengths, so points closer than about 0.0707 (the square root of
        /// 0.005) count as the same point.
        /// </summary>
        private const double epsilon = 0.005;

        /// <summary>
        /// With one stored point, only that point is checked. From two points on, the candidate
        /// must be far enough from both the last point and the first, which stops the ring from
        /// closing onto its own start.
        /// </summary>
        public void Add(Point2D point)
        {
            int count = this.Points.Count;
            switch (count)
            {
                case 0:
                    {
                        this.Points.Add(point);
                        break;
                    }
                case 1:
                    {
                        if ((this.Points[0] - point).LengthSqr() >= Ring.epsilon)
                        {
                            this.Points.Add(point);
                        }
                        break;
                    }
                default:
                    {
                        if ((this.Points[count - 1] - point).LengthSqr() >= Ring.epsilon && (this.Points[0] - point).LengthSqr() >= Ring.epsilon)
                        {
                            this.Points.Add(point);
                        }
                        break;
                    }
            }
        }

        private readonly Point2DCollection m_points = new Point2DCollection();

        public RingCollection InnerRings
        {
            get
            {
                return m_rings;
            }
        }

        private readonly RingCollection m_rings = new RingCollection();

        public Directions Direction
        {
            get
            {
                return DirectionCalculator.GetRingBypassDirection(this.Points);
            }
        }

        /// <summary>
        /// Reverses the point order of this ring and of every nested ring, at any depth.
        /// </summary>
        public void Reverse()
        {
            this.ReverseThisOnly();
            foreach (Ring inRing in this.InnerRings)
            {
                inRing.Reverse();
            }
        }

        private void ReverseThisOnly()
        {
            this.Points.Reverse();
        }

        /// <summary>
        /// Makes this ring counterclockwise and gives each deeper level the opposite requirement of
        /// the level above it.
        /// </summary>
        public void Normalise()
        {
            this.SetDirection(Directions.Counterclockwise);
        }

        private void SetDirection(Directions directionToSet)
        {
            if (this.Direction != directionToSet)
            {
                ReverseThisOnly();
            }

            // Casts -1 when this level must be clockwise and 1 otherwise. Which Directions member
            // these numbers match is fixed by the enum itself.
            Directions opposingDirection = (Directions)(directionToSet == Directions.Clockwise ? -1 : 1);
            foreach (Ring inRing in this.InnerRings)
            {
                inRing.SetDirection(opposingDirection);
            }
        }

        /// <summary>
        /// Tests edge i→i+1 against each later edge j→nextJ. For the last j, nextJ wraps to 0, so
        /// the closing edge is tested as the second edge. Edges with a zero length or a shared
        /// endpoint value are skipped, so touching neighbours are not reported.
        /// </summary>
        public bool SelfCross()
        {
            for (int i = 0; i < Points.Count - 1; i++)
            {
                int next = i + 1;
                if (Points[i] == Points[next])
                {
                    continue;
                }

                Segment2D checkingSegment = new Segment2D(Points[i], Points[next]);
                for (int j = i + 2; j < Points.Count; j++)
                {
                    if (Points[i] == Points[j] || Points[next] == Points[j])
                    {
                        continue;
                    }

                    int nextJ = j == Points.Count - 1 ? 0 : j + 1;
                    if (Points[i] == Points[nextJ] || Points[next] == Points[nextJ] || Points[j] == Points[nextJ])
                    {
                        continue;
                    }

                    Segment2D segmentToCheck = new Segment2D(Points[j], Points[nextJ]);
                    if (checkingSegment.CrossedWith(segmentToCheck, false))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Copies points through Add, so the near-duplicate filter runs again; inner rings are
        /// copied recursively.
        /// </summary>
        public Ring Colone()
        {
            Ring result = new Ring();
            foreach (Point2D point in Points)
            {
                result.Add(point);
            }
            foreach (Ring innerRing in InnerRings)
            {
                result.InnerRings.Add(innerRing.Colone());
            }
            return result;
        }
    }
}
