using System;
using System.Collections.Generic;

namespace Priteza.Geom2D.Triangulation
{
    /// <summary>
    /// Graph of the end points of segments; segments sharing an end point (within 1e-6) meet in
    /// one node. Used to trace the closed loops that the segments form.
    /// </summary>
    public class PointsGraph
    {
        private const double Precision = 1e6;

        private readonly List<PointNode> m_nodes = new List<PointNode>();
        private readonly Dictionary<long, Dictionary<long, PointNode>> m_index = new Dictionary<long, Dictionary<long, PointNode>>();

        public IList<PointNode> Nodes
        {
            get { return m_nodes; }
        }

        /// <summary>
        /// Adds the segment as an edge between the nodes of its end points; a segment of zero
        /// length adds only its node.
        /// </summary>
        public void Add(Segment2D segment)
        {
            PointNode n1 = GetNode(segment.P1);
            PointNode n2 = GetNode(segment.P2);
            if (n1 == n2)
            {
                return;
            }
            if (!n1.NearNodes.Contains(n2))
            {
                n1.NearNodes.Add(n2);
                n2.NearNodes.Add(n1);
            }
        }

        private PointNode GetNode(Point2D p)
        {
            long kx = (long)Math.Round(p.X * Precision);
            long ky = (long)Math.Round(p.Y * Precision);
            Dictionary<long, PointNode> column;
            if (!m_index.TryGetValue(kx, out column))
            {
                column = new Dictionary<long, PointNode>();
                m_index[kx] = column;
            }
            PointNode node;
            if (!column.TryGetValue(ky, out node))
            {
                node = new PointNode(p);
                column[ky] = node;
                m_nodes.Add(node);
            }
            return node;
        }

        /// <summary>
        /// Walks from start over next, at each node taking the sharpest right turn, until start
        /// is reached again. Begun at a corner of the outer hull this walks round the face on the
        /// right of the first edge. A dead end is left by turning back.
        /// </summary>
        public static PointNodeCollection GetLoop(PointNode start, PointNode next)
        {
            PointNodeCollection loop = new PointNodeCollection();
            loop.Add(start);
            PointNode previous = start;
            PointNode current = next;
            // Every edge can be walked at most once in each direction.
            int limit = 1;
            foreach (PointNode node in EnumerateReachable(start))
            {
                limit += node.NearNodes.Count;
            }
            while (current != start && loop.Count <= limit)
            {
                loop.Add(current);
                PointNode following = NextRightmost(previous, current);
                previous = current;
                current = following;
            }
            return loop;
        }

        private static PointNode NextRightmost(PointNode previous, PointNode current)
        {
            double back = Math.Atan2(previous.Point.Y - current.Point.Y, previous.Point.X - current.Point.X);
            PointNode best = null;
            double bestAngle = double.MaxValue;
            foreach (PointNode candidate in current.NearNodes)
            {
                if (candidate == previous)
                {
                    continue;
                }
                double angle = Math.Atan2(candidate.Point.Y - current.Point.Y, candidate.Point.X - current.Point.X) - back;
                // Counterclockwise from the way back, in (0, 2 pi].
                while (angle <= 0)
                {
                    angle += 2 * Math.PI;
                }
                while (angle > 2 * Math.PI)
                {
                    angle -= 2 * Math.PI;
                }
                if (angle < bestAngle)
                {
                    bestAngle = angle;
                    best = candidate;
                }
            }
            return best ?? previous;
        }

        private static IEnumerable<PointNode> EnumerateReachable(PointNode start)
        {
            HashSet<PointNode> seen = new HashSet<PointNode> { start };
            Stack<PointNode> stack = new Stack<PointNode>();
            stack.Push(start);
            while (stack.Count > 0)
            {
                PointNode node = stack.Pop();
                yield return node;
                foreach (PointNode near in node.NearNodes)
                {
                    if (seen.Add(near))
                    {
                        stack.Push(near);
                    }
                }
            }
        }

        public static void Mark(PointNodeCollection nodes, bool visited)
        {
            foreach (PointNode node in nodes)
            {
                node.Visited = visited;
            }
        }

        public static void Mark(PointNode node, bool visited)
        {
            node.Visited = visited;
        }

        /// <summary>
        /// Marks every node connected to the given one.
        /// </summary>
        public static void MarkFill(PointNode node, bool visited)
        {
            foreach (PointNode reachable in EnumerateReachable(node))
            {
                reachable.Visited = visited;
            }
        }
    }

    /// <summary>
    /// A point of a PointsGraph with the nodes it is joined to.
    /// </summary>
    public class PointNode
    {
        public PointNode(Point2D point)
        {
            Point = point;
            NearNodes = new List<PointNode>();
        }

        public Point2D Point { get; }

        public List<PointNode> NearNodes { get; }

        public bool Visited { get; set; }
    }

    /// <summary>
    /// Nodes of a loop in walking order.
    /// </summary>
    public class PointNodeCollection : List<PointNode>
    {
        /// <summary>
        /// Area enclosed by the loop (not signed).
        /// </summary>
        public double Area
        {
            get
            {
                double sum = 0;
                for (int i = 0; i < Count; i++)
                {
                    Point2D p1 = this[i].Point;
                    Point2D p2 = this[(i + 1) % Count].Point;
                    sum += p1.X * p2.Y - p2.X * p1.Y;
                }
                return Math.Abs(sum) / 2;
            }
        }
    }
}
