using System;
using System.Collections.Generic;

namespace Priteza.Geom2D.Shapes
{
    /// <summary>
    /// Builds the outline of an area from the monotonic curves of one or two outlines. The curves
    /// are swept top-down in rows within which their left-to-right order doesn't change; in each
    /// row the operation classifies every edge as entering, leaving or not changing the result,
    /// and the kept edge pieces are linked into closed rings.
    /// AddOp, SubOp, IntOp and XorOp combine a left and a right outline; NZWindOp and EOWindOp
    /// turn one outline into a clean area by the non-zero or even-odd rule.
    /// </summary>
    public abstract class AreaOp
    {
        public const int CtagLeft = 0;
        public const int CtagRight = 1;

        public const int EtagIgnore = 0;
        public const int EtagEnter = 1;
        public const int EtagExit = -1;

        public const int RstagInside = 1;
        public const int RstagOutside = -1;

        private static readonly CurveLink[] EmptyLinkList = new CurveLink[2];
        private static readonly ChainEnd[] EmptyChainList = new ChainEnd[2];

        /// <summary>
        /// Starts a new row: nothing is inside.
        /// </summary>
        public abstract void NewRow();

        /// <summary>
        /// Passes the edge (left to right) and tells whether the result is entered or left there.
        /// </summary>
        private protected abstract int Classify(Edge e);

        public abstract int GetState();

        #region operations

        /// <summary>
        /// Combination of two outlines, inside where NewClassification says so.
        /// </summary>
        public abstract class CAGOp : AreaOp
        {
            private bool m_inLeft;
            private bool m_inRight;
            private bool m_inResult;

            public override void NewRow()
            {
                m_inLeft = false;
                m_inRight = false;
                m_inResult = false;
            }

            private protected override int Classify(Edge e)
            {
                if (e.CurveTag == CtagLeft)
                {
                    m_inLeft = !m_inLeft;
                }
                else
                {
                    m_inRight = !m_inRight;
                }
                bool newClass = NewClassification(m_inLeft, m_inRight);
                if (m_inResult == newClass)
                {
                    return EtagIgnore;
                }
                m_inResult = newClass;
                return newClass ? EtagEnter : EtagExit;
            }

            public override int GetState()
            {
                return m_inResult ? RstagInside : RstagOutside;
            }

            public abstract bool NewClassification(bool inLeft, bool inRight);
        }

        public class AddOp : CAGOp
        {
            public override bool NewClassification(bool inLeft, bool inRight)
            {
                return inLeft || inRight;
            }
        }

        public class SubOp : CAGOp
        {
            public override bool NewClassification(bool inLeft, bool inRight)
            {
                return inLeft && !inRight;
            }
        }

        public class IntOp : CAGOp
        {
            public override bool NewClassification(bool inLeft, bool inRight)
            {
                return inLeft && inRight;
            }
        }

        public class XorOp : CAGOp
        {
            public override bool NewClassification(bool inLeft, bool inRight)
            {
                return inLeft != inRight;
            }
        }

        /// <summary>
        /// Inside where the outline winds around a non-zero number of times.
        /// </summary>
        public class NZWindOp : AreaOp
        {
            private int m_count;

            public override void NewRow()
            {
                m_count = 0;
            }

            private protected override int Classify(Edge e)
            {
                int newCount = m_count;
                int type = newCount == 0 ? EtagEnter : EtagIgnore;
                newCount += e.Curve.GetDirection();
                m_count = newCount;
                return newCount == 0 ? EtagExit : type;
            }

            public override int GetState()
            {
                return m_count == 0 ? RstagOutside : RstagInside;
            }
        }

        /// <summary>
        /// Inside where an odd number of edges lies to the left.
        /// </summary>
        public class EOWindOp : AreaOp
        {
            private bool m_inside;

            public override void NewRow()
            {
                m_inside = false;
            }

            private protected override int Classify(Edge e)
            {
                m_inside = !m_inside;
                return m_inside ? EtagEnter : EtagExit;
            }

            public override int GetState()
            {
                return m_inside ? RstagInside : RstagOutside;
            }
        }

        #endregion

        /// <summary>
        /// The curves of the resulting area: each ring an Order0 followed by its pieces.
        /// </summary>
        public List<Curve> Calculate(List<Curve> left, List<Curve> right)
        {
            List<Edge> edges = new List<Edge>();
            AddEdges(edges, left, CtagLeft);
            AddEdges(edges, right, CtagRight);
            return PruneEdges(edges);
        }

        private static void AddEdges(List<Edge> edges, List<Curve> curves, int curvetag)
        {
            foreach (Curve c in curves)
            {
                if (c.GetOrder() > 0)
                {
                    edges.Add(new Edge(c, curvetag));
                }
            }
        }

        private static int CompareYXTop(Edge e1, Edge e2)
        {
            Curve c1 = e1.Curve;
            Curve c2 = e2.Curve;
            double v1, v2;
            if ((v1 = c1.GetYTop()) == (v2 = c2.GetYTop()))
            {
                if ((v1 = c1.GetXTop()) == (v2 = c2.GetXTop()))
                {
                    return 0;
                }
            }
            return v1 < v2 ? -1 : 1;
        }

        private List<Curve> PruneEdges(List<Edge> edges)
        {
            int numedges = edges.Count;
            if (numedges < 2)
            {
                return new List<Curve>();
            }
            Edge[] edgelist = edges.ToArray();
            // A stable sort, so that equal edges keep their input order.
            Edge[] sorted = new Edge[numedges];
            int[] order = new int[numedges];
            for (int k = 0; k < numedges; k++)
            {
                order[k] = k;
            }
            Array.Sort(order, (a, b) =>
            {
                int c = CompareYXTop(edgelist[a], edgelist[b]);
                return c != 0 ? c : a.CompareTo(b);
            });
            for (int k = 0; k < numedges; k++)
            {
                sorted[k] = edgelist[order[k]];
            }
            edgelist = sorted;

            Edge e;
            int left = 0;
            int right = 0;
            int cur;
            int next;
            double[] yrange = new double[2];
            List<CurveLink> subcurves = new List<CurveLink>();
            List<ChainEnd> chains = new List<ChainEnd>();
            List<CurveLink> links = new List<CurveLink>();
            // The active edges lie between left (inclusive) and right (exclusive).
            while (left < numedges)
            {
                double y = yrange[0];
                // Drop the active edges that end above the row.
                for (cur = next = right - 1; cur >= left; cur--)
                {
                    e = edgelist[cur];
                    if (e.Curve.GetYBot() > y)
                    {
                        if (next > cur)
                        {
                            edgelist[next] = e;
                        }
                        next--;
                    }
                }
                left = next + 1;
                // With no active edges the next row starts at the next edge.
                if (left >= right)
                {
                    if (right >= numedges)
                    {
                        break;
                    }
                    y = edgelist[right].Curve.GetYTop();
                    if (y > yrange[0])
                    {
                        FinalizeSubCurves(subcurves, chains);
                    }
                    yrange[0] = y;
                }
                // Take in the edges that start in the row.
                while (right < numedges)
                {
                    e = edgelist[right];
                    if (e.Curve.GetYTop() > y)
                    {
                        break;
                    }
                    right++;
                }
                // Sort the active edges by X and find how far down that order holds.
                yrange[1] = edgelist[left].Curve.GetYBot();
                if (right < numedges)
                {
                    y = edgelist[right].Curve.GetYTop();
                    if (yrange[1] > y)
                    {
                        yrange[1] = y;
                    }
                }
                int nexteq = 1;
                for (cur = left; cur < right; cur++)
                {
                    e = edgelist[cur];
                    e.Equivalence = 0;
                    for (next = cur; next > left; next--)
                    {
                        Edge prevedge = edgelist[next - 1];
                        int ordering = e.CompareTo(prevedge, yrange);
                        if (yrange[1] <= yrange[0])
                        {
                            throw new InternalError("backstepping to " + yrange[1] + " from " + yrange[0]);
                        }
                        if (ordering >= 0)
                        {
                            if (ordering == 0)
                            {
                                // Coinciding edges share an equivalence number, so that they can
                                // cancel each other out below.
                                int eq = prevedge.Equivalence;
                                if (eq == 0)
                                {
                                    eq = nexteq++;
                                    prevedge.Equivalence = eq;
                                }
                                e.Equivalence = eq;
                            }
                            break;
                        }
                        edgelist[next] = prevedge;
                    }
                    edgelist[next] = e;
                }
                // Classify the edges of the row and keep those where the result changes.
                NewRow();
                double ystart = yrange[0];
                double yend = yrange[1];
                for (cur = left; cur < right; cur++)
                {
                    e = edgelist[cur];
                    int etag;
                    int eq = e.Equivalence;
                    if (eq != 0)
                    {
                        // Of a group of coinciding edges keep at most one, preferably the one that
                        // was already active above or else the one reaching farthest down.
                        int origstate = GetState();
                        etag = origstate == RstagInside ? EtagExit : EtagEnter;
                        Edge activematch = null;
                        Edge longestmatch = e;
                        double furthesty = yend;
                        do
                        {
                            Classify(e);
                            if (activematch == null && e.IsActiveFor(ystart, etag))
                            {
                                activematch = e;
                            }
                            y = e.Curve.GetYBot();
                            if (y > furthesty)
                            {
                                longestmatch = e;
                                furthesty = y;
                            }
                        }
                        while (++cur < right && (e = edgelist[cur]).Equivalence == eq);
                        --cur;
                        if (GetState() == origstate)
                        {
                            etag = EtagIgnore;
                        }
                        else
                        {
                            e = activematch ?? longestmatch;
                        }
                    }
                    else
                    {
                        etag = Classify(e);
                    }
                    if (etag != EtagIgnore)
                    {
                        e.Record(yend, etag);
                        links.Add(new CurveLink(e.Curve, ystart, yend, etag));
                    }
                }
                ResolveLinks(subcurves, chains, links);
                links.Clear();
                yrange[0] = yend;
            }
            FinalizeSubCurves(subcurves, chains);
            List<Curve> ret = new List<Curve>();
            foreach (CurveLink first in subcurves)
            {
                CurveLink link = first;
                ret.Add(link.GetMoveto());
                CurveLink nextlink = link;
                while ((nextlink = nextlink.Next) != null)
                {
                    if (!link.Absorb(nextlink))
                    {
                        ret.Add(link.GetSubCurve());
                        link = nextlink;
                    }
                }
                ret.Add(link.GetSubCurve());
            }
            return ret;
        }

        private static void FinalizeSubCurves(List<CurveLink> subcurves, List<ChainEnd> chains)
        {
            int numchains = chains.Count;
            if (numchains == 0)
            {
                return;
            }
            if ((numchains & 1) != 0)
            {
                throw new InternalError("Odd number of chains!");
            }
            for (int i = 1; i < numchains; i += 2)
            {
                CurveLink subcurve = chains[i - 1].LinkTo(chains[i]);
                if (subcurve != null)
                {
                    subcurves.Add(subcurve);
                }
            }
            chains.Clear();
        }

        /// <summary>
        /// Connects the edge pieces of a row (links) to the open chains coming from above, or
        /// pairs them up as new chains, or closes chains against each other.
        /// </summary>
        private static void ResolveLinks(List<CurveLink> subcurves, List<ChainEnd> chains, List<CurveLink> links)
        {
            int numlinks = links.Count;
            CurveLink[] linklist;
            if (numlinks == 0)
            {
                linklist = EmptyLinkList;
            }
            else
            {
                if ((numlinks & 1) != 0)
                {
                    throw new InternalError("Odd number of new curves!");
                }
                linklist = new CurveLink[numlinks + 2];
                links.CopyTo(linklist);
            }
            int numchains = chains.Count;
            ChainEnd[] endlist;
            if (numchains == 0)
            {
                endlist = EmptyChainList;
            }
            else
            {
                if ((numchains & 1) != 0)
                {
                    throw new InternalError("Odd number of chains!");
                }
                endlist = new ChainEnd[numchains + 2];
                chains.CopyTo(endlist);
            }
            int curchain = 0;
            int curlink = 0;
            chains.Clear();
            ChainEnd chain = endlist[0];
            ChainEnd nextchain = endlist[1];
            CurveLink link = linklist[0];
            CurveLink nextlink = linklist[1];
            while (chain != null || link != null)
            {
                // Only chains or only links are left: connect them among themselves.
                bool connectchains = link == null;
                bool connectlinks = chain == null;
                if (!connectchains && !connectlinks)
                {
                    // A pair that closes off an area at the same X.
                    connectchains = (curchain & 1) == 0 && chain.GetX() == nextchain.GetX();
                    connectlinks = (curlink & 1) == 0 && link.GetX() == nextlink.GetX();
                    if (!connectchains && !connectlinks)
                    {
                        // A pair whose successor lies between it and the other candidate.
                        double cx = chain.GetX();
                        double lx = link.GetX();
                        connectchains = nextchain != null && cx < lx && Obstructs(nextchain.GetX(), lx, curchain);
                        connectlinks = nextlink != null && lx < cx && Obstructs(nextlink.GetX(), cx, curlink);
                    }
                }
                if (connectchains)
                {
                    CurveLink subcurve = chain.LinkTo(nextchain);
                    if (subcurve != null)
                    {
                        subcurves.Add(subcurve);
                    }
                    curchain += 2;
                    chain = endlist[curchain];
                    nextchain = endlist[curchain + 1];
                }
                if (connectlinks)
                {
                    ChainEnd openend = new ChainEnd(link, null);
                    ChainEnd closeend = new ChainEnd(nextlink, openend);
                    openend.Partner = closeend;
                    chains.Add(openend);
                    chains.Add(closeend);
                    curlink += 2;
                    link = linklist[curlink];
                    nextlink = linklist[curlink + 1];
                }
                if (!connectchains && !connectlinks)
                {
                    // The link continues the chain.
                    chain.AddLink(link);
                    chains.Add(chain);
                    curchain++;
                    chain = nextchain;
                    nextchain = endlist[curchain + 1];
                    curlink++;
                    link = nextlink;
                    nextlink = linklist[curlink + 1];
                }
            }
        }

        /// <summary>
        /// Whether the next edge at v1 stands between the current edge and the candidate at v2.
        /// Entering edges need 4-connected continuity, leaving edges allow 8-connected.
        /// </summary>
        private static bool Obstructs(double v1, double v2, int phase)
        {
            return ((phase & 1) == 0) ? (v1 <= v2) : (v1 < v2);
        }

        /// <summary>
        /// A curve of an input outline during the sweep.
        /// </summary>
        private protected sealed class Edge
        {
            private double m_activey;
            private int m_etag;
            private Edge m_lastEdge;
            private int m_lastResult;
            private double m_lastLimit;

            public Edge(Curve c, int ctag)
            {
                Curve = c;
                CurveTag = ctag;
                m_etag = EtagIgnore;
            }

            public Curve Curve { get; }

            public int CurveTag { get; }

            public int Equivalence { get; set; }

            /// <summary>
            /// Curve order of the two edges, remembering the last answer while it holds.
            /// </summary>
            public int CompareTo(Edge other, double[] yrange)
            {
                if (other == m_lastEdge && yrange[0] < m_lastLimit)
                {
                    if (yrange[1] > m_lastLimit)
                    {
                        yrange[1] = m_lastLimit;
                    }
                    return m_lastResult;
                }
                if (this == other.m_lastEdge && yrange[0] < other.m_lastLimit)
                {
                    if (yrange[1] > other.m_lastLimit)
                    {
                        yrange[1] = other.m_lastLimit;
                    }
                    return 0 - other.m_lastResult;
                }
                int ret = Curve.CompareTo(other.Curve, yrange);
                m_lastEdge = other;
                m_lastLimit = yrange[1];
                m_lastResult = ret;
                return ret;
            }

            public void Record(double yend, int etag)
            {
                m_activey = yend;
                m_etag = etag;
            }

            public bool IsActiveFor(double y, int etag)
            {
                return m_etag == etag && m_activey >= y;
            }
        }

        /// <summary>
        /// The part of a curve between two rows that belongs to the result, in a chain of them.
        /// </summary>
        private sealed class CurveLink
        {
            private readonly Curve m_curve;
            private double m_ytop;
            private double m_ybot;
            private readonly int m_etag;

            public CurveLink(Curve curve, double ystart, double yend, int etag)
            {
                m_curve = curve;
                m_ytop = ystart;
                m_ybot = yend;
                m_etag = etag;
                if (m_ytop < curve.GetYTop() || m_ybot > curve.GetYBot())
                {
                    throw new InternalError("bad curvelink [" + m_ytop + "=>" + m_ybot + "] for " + curve);
                }
            }

            public CurveLink Next { get; set; }

            public int EdgeTag
            {
                get { return m_etag; }
            }

            /// <summary>
            /// Takes in the adjoining piece of the same curve.
            /// </summary>
            public bool Absorb(CurveLink link)
            {
                if (m_curve != link.m_curve || m_etag != link.m_etag || m_ybot < link.m_ytop || m_ytop > link.m_ybot)
                {
                    return false;
                }
                m_ytop = Math.Min(m_ytop, link.m_ytop);
                m_ybot = Math.Max(m_ybot, link.m_ybot);
                return true;
            }

            public Curve GetSubCurve()
            {
                if (m_ytop == m_curve.GetYTop() && m_ybot == m_curve.GetYBot())
                {
                    return m_curve.GetWithDirection(m_etag);
                }
                return m_curve.GetSubCurve(m_ytop, m_ybot, m_etag);
            }

            public Curve GetMoveto()
            {
                return new Order0(GetXTop(), m_ytop);
            }

            public double GetXTop()
            {
                return m_curve.XforY(m_ytop);
            }

            public double GetYTop()
            {
                return m_ytop;
            }

            public double GetXBot()
            {
                return m_curve.XforY(m_ybot);
            }

            public double GetX()
            {
                return m_curve.XforY(m_ytop);
            }
        }

        /// <summary>
        /// One open end of a chain of links; its partner is the other end.
        /// </summary>
        private sealed class ChainEnd
        {
            private CurveLink m_head;
            private CurveLink m_tail;
            private int m_etag;

            public ChainEnd(CurveLink first, ChainEnd partner)
            {
                m_head = first;
                m_tail = first;
                Partner = partner;
                m_etag = first.EdgeTag;
            }

            public ChainEnd Partner { get; set; }

            /// <summary>
            /// Joins the two ends; returns the head of the ring when that closes it, else null.
            /// </summary>
            public CurveLink LinkTo(ChainEnd that)
            {
                if (m_etag == EtagIgnore || that.m_etag == EtagIgnore)
                {
                    throw new InternalError("ChainEnd linked more than once!");
                }
                if (m_etag == that.m_etag)
                {
                    throw new InternalError("Linking chains of the same type!");
                }
                ChainEnd enter, exit;
                if (m_etag == EtagEnter)
                {
                    enter = this;
                    exit = that;
                }
                else
                {
                    enter = that;
                    exit = this;
                }
                m_etag = EtagIgnore;
                that.m_etag = EtagIgnore;
                enter.m_tail.Next = exit.m_head;
                enter.m_tail = exit.m_tail;
                if (Partner == that)
                {
                    // The chain has closed on itself.
                    return enter.m_head;
                }
                // Join this chain into one end of the chain formed by the partners.
                ChainEnd otherenter = exit.Partner;
                ChainEnd otherexit = enter.Partner;
                otherenter.Partner = otherexit;
                otherexit.Partner = otherenter;
                if (enter.m_head.GetYTop() < otherenter.m_head.GetYTop())
                {
                    enter.m_tail.Next = otherenter.m_head;
                    otherenter.m_head = enter.m_head;
                }
                else
                {
                    otherexit.m_tail.Next = enter.m_head;
                    otherexit.m_tail = enter.m_tail;
                }
                return null;
            }

            public void AddLink(CurveLink newlink)
            {
                if (m_etag == EtagEnter)
                {
                    m_tail.Next = newlink;
                    m_tail = newlink;
                }
                else
                {
                    newlink.Next = m_head;
                    m_head = newlink;
                }
            }

            public double GetX()
            {
                return m_etag == EtagEnter ? m_tail.GetXBot() : m_head.GetXBot();
            }
        }
    }
}
