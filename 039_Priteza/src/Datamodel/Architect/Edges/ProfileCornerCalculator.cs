/*
 * Works out how a profiled edge's length changes at a corner, and whether it must be cut, where it
 * meets another edge. CalculateParams uses EdgeTools.SortSurfaces to find the corner's common
 * surface and takes the first other corner edge on that surface as the neighbour.
 * CalculateEdgeParams then branches on which of the two edges carries an EdgeOverlap and on the
 * corner type. Overlap depths are clamped at zero, and the geometry is projected into the common
 * surface's 2D coordinates. Every case that does not apply yields ProfileCornerParams.Empty.
 */
using System;
using System.Collections.Generic;
using Priteza.Geom3D;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes.Tools;

namespace Priteza.Datamodel.Architect.Edges {
    internal sealed class ProfileCornerCalculator {
        private Edge m_edge = null;
        private CornerEdge m_cornerEdge = null;

        /// <summary>
        /// Preconditions: the edge must have a profile and must belong to the corner, or an
        /// ArgumentException is thrown.
        /// </summary>
        public ProfileCornerCalculator(Edge edge, CornerEdge corner) {
            if (edge == null) throw new ArgumentNullException("edge");
            if (corner == null) throw new ArgumentNullException("corner");
            if (edge.Profile == null)
                throw new ArgumentException("The specified edge should contain profile", "edge");
            if (!corner.Edges.Contains(edge))
                throw new ArgumentException("The specified corner should contain specified edge", "corner");

            this.m_edge = edge;
            this.m_cornerEdge = corner;
        }

        private Edge Edge {
            get { return this.m_edge; }
        }

        private CornerEdge Corner {
            get { return this.m_cornerEdge; }
        }

        public ProfileCornerParams CalculateParams() {
            PlaneSurface commonSurface, buffer1, buffer2;
            Edge neighbourEdge;

            EdgeTools.SortSurfaces(Corner, out commonSurface, out buffer1, out buffer2);

            // A null common surface, or no other edge on it, ends the calculation with Empty.
            neighbourEdge = GetNeighbouringEdge(commonSurface);
            if (neighbourEdge == null)
                return ProfileCornerParams.Empty;

            return CalculateEdgeParams(neighbourEdge, commonSurface);
        }

        public static ProfileCornerParams CalculateParams(Edge edge, CornerEdge corner) {
            return new ProfileCornerCalculator(edge, corner).CalculateParams();
        }

        private ProfileCornerParams CalculateEdgeParams(Edge neighbourEdge, PlaneSurface commonSurface) {
            // If this edge does not border the common surface, the result comes from the overlap
            // depths of another profiled edge instead.
            if (Edge.Left != commonSurface && Edge.Right != commonSurface)
                return CalculateEdgeParamsWithoutCommonSurface();

            EdgeOverlap overlap = this.Edge.Overlap as EdgeOverlap;
            EdgeOverlap neighbourOverlap = neighbourEdge.Overlap as EdgeOverlap;
            bool edgeHasOverlap = overlap != null, edgeHasProfile = neighbourEdge.Profile != null,
                neighbourEdgeHasOverlap = neighbourOverlap != null;

            // Empty when the neighbouring edge has no profile.
            if (!edgeHasProfile) return ProfileCornerParams.Empty;

            CornerType cType = GetCornerType(neighbourEdge);
            Point2D overlapCornerPoint = GetOverlapCornerPoint(neighbourEdge, overlap, commonSurface);
            // GetOverlapCornerPoint returns NaN when the corner has no overlap. With an overlapped
            // edge, that gives Empty.
            if (edgeHasOverlap && overlapCornerPoint.IsNaN())
                return ProfileCornerParams.Empty;

            Point2D cornerPoint = commonSurface.Project(Corner.Location);
            double profileHeight = 0;

            if (edgeHasOverlap) {
                // Both edges overlapped: delta is the 2D distance between the overlap corner point
                // and the corner's projection onto this edge's offset overlap line. An outer
                // corner returns +delta and an inner one returns -delta, so a delta of 5 gives 5
                // or -5.
                if (neighbourEdgeHasOverlap) {
                    bool isCutNeeded = IsCutNeeded(commonSurface, neighbourEdge);
                    Point2D intersectionPoint = GetEdgeOverlapLine(this.Edge, overlap, commonSurface)
                        .Project(cornerPoint);
                    double delta = overlapCornerPoint.Distance(intersectionPoint);

                    if (cType == CornerType.Outer) {
                        if (isCutNeeded) delta -= profileHeight / 2;
                        return new ProfileCornerParams(isCutNeeded, delta, commonSurface);
                    }
                    if (cType == CornerType.Inner) {
                        if (isCutNeeded) delta += profileHeight / 2;
                        return new ProfileCornerParams(isCutNeeded, -delta, commonSurface);
                    }

                    return ProfileCornerParams.Empty;
                }

                // An overlap on this edge alone gives no adjustment.
                return ProfileCornerParams.Empty;
            }
            else {
                if (!neighbourEdgeHasOverlap) {
                    CornerEdgeCutProfile ccProfile = Corner.Profile as CornerEdgeCutProfile;
                    // Cutting is possible when the corner cannot create a profile or already holds
                    // a cut profile.
                    bool canCutProfile = !Corner.CanCreateProfile || ccProfile != null;
                    double profileModification = canCutProfile ? profileHeight / 2 : 0;
                    
                    // An inner corner without a corner profile gives Empty. When it cannot cut,
                    // the change grows by the corner profile's EVisibleHeight, so a height of 20
                    // gives a LengthChange of -20 and NeedCut false.
                    if (cType == CornerType.Inner) {
                        if (Corner.Profile == null) return ProfileCornerParams.Empty;

                        if (!canCutProfile) {
                            var ceProfile = Corner.Profile as CornerEdgeProfile;
                            
                            if (ccProfile != null)
                                profileModification += ccProfile.EdgeObject.EVisibleHeight;
                            else if (ceProfile != null)
                                profileModification += ceProfile.EdgeObject.EVisibleHeight;
                        }
                        return new ProfileCornerParams(canCutProfile, -profileModification, commonSurface);
                    }
                    if (cType == CornerType.Outer) {
                        return new ProfileCornerParams(canCutProfile, -profileModification, commonSurface);
                    }
                }
            }

            return ProfileCornerParams.Empty;
        }

        /// <summary>
        /// Uses the first other edge that has both a profile and an overlap. Its depth on each of
        /// this edge's two surfaces is 0 unless it borders that surface. The larger of the two
        /// becomes the change, with no cut and no common surface.
        /// </summary>
        private ProfileCornerParams CalculateEdgeParamsWithoutCommonSurface() {
            foreach (Edge ce in Corner.Edges) {
                if (ce != Edge && ce.Profile != null && ce.Overlap != null) {
                    EdgeOverlap overlap = ce.Overlap as EdgeOverlap;
                    double lDepth = GetOverlapValue(ce, overlap, Edge.Left);
                    double rDepth = GetOverlapValue(ce, overlap, Edge.Right);

                    return new ProfileCornerParams(false, Math.Max(lDepth, rDepth), null);
                }
            }

            return ProfileCornerParams.Empty;
        }

        /// <summary>
        /// Returns false if either enlarged-surface list is null, and true if neither list holds
        /// the common surface. With one surface in each list, it is true only when they are the
        /// same. With two in each, it is true only when both hold the common surface. Any other
        /// shape gives false.
        /// </summary>
        private bool IsCutNeeded(PlaneSurface commonSurface, Edge neighbourEdge) {
            List<Surface> srfs1 = EdgeTools.GetOverlapEnlargedSurface(Edge);
            List<Surface> srfs2 = EdgeTools.GetOverlapEnlargedSurface(neighbourEdge);

            if (srfs1 == null || srfs2 == null) return false;
            if (!srfs1.Contains(commonSurface) && !srfs2.Contains(commonSurface)) return true;

            if (srfs1.Count == 1 && srfs2.Count == 1) return srfs1[0] == srfs2[0];
            if (srfs1.Count == srfs2.Count && srfs1.Count == 2) {
                return srfs1.Contains((Surface)commonSurface) && srfs2.Contains((Surface)commonSurface);
            }

            return false;
        }

        /// <summary>
        /// The order of Corner.Edges decides which edge wins when several border the common
        /// surface.
        /// </summary>
        private Edge GetNeighbouringEdge(PlaneSurface commonSurface) {
            if (commonSurface == null) return null;

            foreach (Edge ce in Corner.Edges) {
                if (ce != Edge) {
                    if (ce.Left == commonSurface || ce.Right == commonSurface)
                        return ce;
                }
            }

            return null;
        }

        private CornerType GetCornerType(Edge neighbourEdge) {
            // A negative angle means an inner corner. Zero or positive counts as outer.
            if (Edge.GetAngle(this.Edge, neighbourEdge) < 0) return CornerType.Inner;
            
            return CornerType.Outer;
        }

        /// <summary>
        /// Finds the point on the bisector of the two edges at the corner that lies the overlap
        /// depth away from this edge. Each edge vector is built according to which end sits at the
        /// corner, so both are oriented the same way relative to it.
        /// </summary>
        private Point2D GetOverlapCornerPoint(Edge neighbourEdge, EdgeOverlap overlap, PlaneSurface commonSurface) {
            if (Corner.Overlap == null) return Point2D.NaN;

            Point3D globalOrigin = Corner.Location;
            double angle = Edge.GetAngle(this.Edge, neighbourEdge);
            Vector3D vector1 = this.Edge.Start.Location == globalOrigin ?
                new Vector3D(this.Edge.End.Location, this.Edge.Start.Location) :
                new Vector3D(this.Edge.Start.Location, this.Edge.End.Location);
            Vector3D vector2 = neighbourEdge.Start.Location == globalOrigin ?
                new Vector3D(neighbourEdge.End.Location, neighbourEdge.Start.Location) :
                new Vector3D(neighbourEdge.Start.Location, neighbourEdge.End.Location);
            vector1.Normalize();
            vector2.Normalize();

            Vector3D overlapVector = vector1 + vector2;
            overlapVector.Normalize();
            // Dividing by sin(angle/2) turns the perpendicular depth into a distance along the
            // bisector. For an angle of π/2 and a depth of 10, this gives 10 / sin(π/4), about
            // 14.14.
            double overlapValue = GetOverlapValue(this.Edge, overlap, commonSurface) / Math.Sin(angle / 2);
            Point3D overlapCornerPoint = globalOrigin + overlapVector * overlapValue;


            return commonSurface.Project(overlapCornerPoint);
        }

        /// <summary>
        /// Shifts the whole edge along the other surface's normal by this edge's overlap depth,
        /// then projects the result into the common surface. If the edge does not border that
        /// surface, it returns a default line.
        /// </summary>
        private static StreightLine2D GetEdgeOverlapLine(Edge edge, EdgeOverlap overlap, Surface commonSurface) {
            Vector3D normal = Vector3D.NaN;
            if (edge.Left == commonSurface)
                normal = edge.Right.GlobalPlane.Normal;
            else if (edge.Right == commonSurface)
                normal = edge.Left.GlobalPlane.Normal;

            if (Vector3D.IsNaN(normal)) return new StreightLine2D();

            double value = GetOverlapValue(edge, overlap, commonSurface);
            Point3D startPoint = edge.Start.Location + normal * value;
            Point3D endPoint = edge.End.Location + normal * value;
            
            Point2D p1 = commonSurface.Project(startPoint);
            Point2D p2 = commonSurface.Project(endPoint);

            return new StreightLine2D(p1, p2);
        }

        /// <summary>
        /// Reads the working depth for the side that is the common surface. The result is 0 with no
        /// overlap or no matching side, and any negative depth becomes 0.
        /// </summary>
        private static double GetOverlapValue(Edge edge, EdgeOverlap overlap, Surface commonSurface) {
            double overlapValue = 0;
            if (overlap != null) {
                if (edge.Left == commonSurface)
                    overlapValue = overlap.LeftDepthWorking;
                else if (edge.Right == commonSurface)
                    overlapValue = overlap.RightDepthWorking;

                if (overlapValue < 0) overlapValue = 0;
            }

            return overlapValue;
        }
    }
}
