/*
 * Static helpers for edges at surface corners. They pick a corner's main surface, build an edge's
 * 2D line and outline on a surface, find plane surfaces near a 3D point, and decide whether a
 * profile or overlap edge may run between two points. In CanCreateEdge, FindSurfaces collects
 * surfaces at both line ends. SortCornersSurfaces then rewrites both lists in place, and the
 * normal, profile and overlap checks read those reshaped lists. SortSurfaces relies on
 * GetEdgesOfTheSameType, CheckOverlapEquality and GetOverlapEnlargedSurface. The class keeps no
 * state, but several methods modify the lists passed to them.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Regions;
using Priteza.Geom3D;
using Priteza.Geom2D.Shapes.Tools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priteza.Geom2D.Shapes.Tools
{
    /// <summary>
    /// Has no fields; every member is static and works only on its arguments and on the objects
    /// reachable from them.
    /// </summary>
    public static class EdgeTools
    {
        /// <summary>
        ///   <para>
        /// This method gets List that contains surfaces 
        /// that produce overlap edge
        /// </para>
        /// </summary>
        /// <param name="edge"></param>
        /// <returns></returns>
        public static List<Surface> GetOverlapEnlargedSurface(Edge edge)
        {
            // Returns null for a null edge, for an Overlap that is not an EdgeOverlap, and for any
            // overlap type other than Left, Right or Angle45; CheckOverlapEquality treats a null
            // result as a mismatch.
            if (edge == null)
                return null;

            if (!(edge.Overlap is EdgeOverlap overlap))
                return null;

            // The enlarged surface is the one opposite the overlap side: a Left overlap yields the
            // Right surface, a Right overlap the Left one, and Angle45 yields both, Right first.
            if (overlap.Type == EdgeOverlapType.Left)
                return new List<Surface> { edge.Right };

            if (overlap.Type == EdgeOverlapType.Right)
                return new List<Surface> { edge.Left };

            if (overlap.Type == EdgeOverlapType.Angle45)
                return new List<Surface> { edge.Right, edge.Left };

            return null;
        }
        /// <summary>
        /// Multiplies each pair of normals to a scalar and requires all three results within 0.001
        /// of zero, so a single non-perpendicular pair fails the whole test.
        /// </summary>
        public static bool AreSurfacesPerpendicular(PlaneSurface s1, PlaneSurface s2, PlaneSurface s3)
        {
            var angle1 = s1.GlobalPlane.Normal * s2.GlobalPlane.Normal;
            var angle2 = s3.GlobalPlane.Normal * s1.GlobalPlane.Normal;
            var angle3 = s3.GlobalPlane.Normal * s2.GlobalPlane.Normal;

            // Absolute tolerance: a normal product of 0.0005 passes, 0.002 fails.
            const double distError = 0.001;

            return Math.Abs(angle1) < distError && Math.Abs(angle2) < distError && Math.Abs(angle3) < distError;
        }
        /// <summary>
        /// Two-surface form of the same test with the same 0.001 tolerance.
        /// </summary>
        public static bool AreSurfacesPerpendicular(PlaneSurface s1, PlaneSurface s2)
        {
            var angle1 = s1.GlobalPlane.Normal * s2.GlobalPlane.Normal;
            return Math.Abs(angle1) < 0.001;
        }

        /// <summary>
        /// Tests in argument order and returns the first horizontal surface, so s1 wins over s2
        /// when both qualify; null when none is horizontal.
        /// </summary>
        public static Surface GetHorizontalSurface(Surface s1, Surface s2, Surface s3)
        {
            if (IsHorizontalSurface(s1))
                return s1;

            if (IsHorizontalSurface(s2))
                return s2;

            if (IsHorizontalSurface(s3))
                return s3;

            return null;
        }

        /// <summary>
        /// Judges only the normal at the 2D origin, and the comparisons are exact, so a normal of
        /// (0, 0, 0.9999999) is not horizontal.
        /// </summary>
        public static bool IsHorizontalSurface(Surface surface)
        {
            var normal = surface.GetNormalAt(Point2D.Zero);
            return normal.X == 0.0 && normal.Y == 0.0 && (normal.Z == 1.0 || normal.Z == -1.0);
        }

        /// <summary>
        /// Chooses the corner's main surface and the two others. Two edges give the surface they
        /// share. Three edges use a pair of same-type edges, else the first horizontal surface,
        /// else Surface1. Any other edge count uses Surface1, Surface2, Surface3 in order. The
        /// two-edge path can return all nulls when the edges share no surface.
        /// </summary>
        public static void SortSurfaces(CornerEdge corner, out PlaneSurface mainSurface, out PlaneSurface s1, out PlaneSurface s2)
        {
            if (corner.Edges.Count == 2)
            {
                SortSurfacesEdges2(corner.Edges[0], corner.Edges[1], out mainSurface, out s1, out s2);
            }
            else if (corner.Edges.Count == 3)
            {
                // The result holds 0 to 3 profiles; only exactly two leads to the shared-surface
                // rule, while zero, one or all three matching fall through to the horizontal
                // search.
                var similarEdges = GetEdgesOfTheSameType(corner);

                if (similarEdges.Count == 2)
                {
                    SortSurfacesEdges2(similarEdges[0].Edge, similarEdges[1].Edge, out mainSurface, out s1, out s2);
                }
                else
                {
                    // If GetEdgesOfTheSameType() does not find similar edges
                    // because they have different overlaps than horizontal surface 
                    // must be found in main surface

                    var isSurf1Horizontal = IsHorizontalSurface(corner.Surface1);
                    var isSurf2Horizontal = IsHorizontalSurface(corner.Surface2);
                    var isSurf3Horizontal = IsHorizontalSurface(corner.Surface3);

                    // Checked in order, so Surface1 becomes main when several surfaces are
                    // horizontal.
                    if (isSurf1Horizontal)
                    {
                        mainSurface = corner.Surface1;
                        s1 = corner.Surface2;
                        s2 = corner.Surface3;
                    }
                    else if (isSurf2Horizontal)
                    {
                        mainSurface = corner.Surface2;
                        s1 = corner.Surface1;
                        s2 = corner.Surface3;
                    }
                    else if (isSurf3Horizontal)
                    {
                        mainSurface = corner.Surface3;
                        s1 = corner.Surface1;
                        s2 = corner.Surface2;
                    }
                    else
                    {
                        // no horizontal, use default
                        mainSurface = corner.Surface1;
                        s1 = corner.Surface2;
                        s2 = corner.Surface3;
                    }

                }
            }
            else
            {
                // Edge counts other than 2 or 3, including 0 and 1, use the default order without
                // inspecting the edges.
                mainSurface = corner.Surface1;
                s1 = corner.Surface2;
                s2 = corner.Surface3;
            }
        }

        /// <summary>
        ///   <para>
        /// This method gets edges of corner that have type of the object
        /// </para>
        /// </summary>
        /// <param name="corner"></param>
        /// <returns></returns>
        private static List<EdgeProfile> GetEdgesOfTheSameType(CornerEdge corner)
        {
            // Collects the profiles of edges whose Profile is an EdgeProfile with an EdgeObject;
            // other edges are skipped, so the list can be shorter than corner.Edges.
            var edgesWithProfiles = new List<EdgeProfile>();

            foreach (var edge in corner.Edges)
            {
                if (edge.Profile is EdgeProfile profile && profile.EdgeObject != null)
                {
                    edgesWithProfiles.Add(profile);
                }
            }

            if (edgesWithProfiles.Count == 0)
                return edgesWithProfiles;

            if (edgesWithProfiles.Count == 1)
                return edgesWithProfiles;

            // Two profiles stay together only if their objects are Similar and, when the first
            // edge has an overlap, the overlaps match; otherwise the second is removed, leaving
            // one.
            if (edgesWithProfiles.Count == 2)
            {
                var profile1 = edgesWithProfiles[0];
                var profile2 = edgesWithProfiles[1];

                if (profile1.EdgeObject.Similar(profile2.EdgeObject))
                {
                    if (profile1.Edge.Overlap != null)
                    {
                        if (CheckOverlapEquality(profile1, profile2))
                        {
                            return edgesWithProfiles;
                        }
                    }
                    else return edgesWithProfiles;
                }

                edgesWithProfiles.Remove(profile2);
                return edgesWithProfiles;

            }

            // With three, the first matching pair in the order (0,1), (0,2), (1,2) is kept, and
            // all three stay when 0 matches both 1 and 2. Example: only 1 and 2 similar removes
            // index 0.
            if (edgesWithProfiles.Count == 3)
            {
                var p1 = edgesWithProfiles[0].EdgeObject;
                var p2 = edgesWithProfiles[1].EdgeObject;
                var p3 = edgesWithProfiles[2].EdgeObject;

                if (p1.Similar(p2) && CheckOverlapEquality(edgesWithProfiles[0], edgesWithProfiles[1]))
                {
                    if (p1.Similar(p3) && CheckOverlapEquality(edgesWithProfiles[0], edgesWithProfiles[2]))
                    {
                        return edgesWithProfiles;
                    }

                    edgesWithProfiles.RemoveAt(2);
                    return edgesWithProfiles;
                }

                if (p1.Similar(p3) && CheckOverlapEquality(edgesWithProfiles[0], edgesWithProfiles[2]))
                {
                    edgesWithProfiles.RemoveAt(1);
                    return edgesWithProfiles;
                }

                if (p2.Similar(p3) && CheckOverlapEquality(edgesWithProfiles[1], edgesWithProfiles[2]))
                {
                    edgesWithProfiles.RemoveAt(0);
                    return edgesWithProfiles;
                }

                // No pair matches: removing index 1 twice drops the second and then the former
                // third, leaving only the first profile.
                edgesWithProfiles.RemoveAt(1);
                edgesWithProfiles.RemoveAt(1);
                return edgesWithProfiles;
            }

            // Counts above three are returned unfiltered.
            return edgesWithProfiles;
        }
        /// <summary>
        ///   <para>
        /// This function sorts surfaces by edges because
        /// two edges always have three similar surfaces. We need to
        /// find main one.
        /// </para>
        /// </summary>
        /// <param name="edge1"></param>
        /// <param name="edge2"></param>
        private static void SortSurfacesEdges2(Edge edge1, Edge edge2, out PlaneSurface mainSurface, out PlaneSurface s1, out PlaneSurface s2)
        {
            // The surface found on both edges is main; s1 is always edge1's other surface and s2
            // edge2's other surface. Pairings are tried left-left, left-right, right-left,
            // right-right.
            if (edge1.Left == edge2.Left)
            {
                mainSurface = edge1.Left;
                s1 = edge1.Right;
                s2 = edge2.Right;
            }
            else if (edge1.Left == edge2.Right)
            {
                mainSurface = edge1.Left;
                s1 = edge1.Right;
                s2 = edge2.Left;
            }
            else if (edge1.Right == edge2.Left)
            {
                mainSurface = edge1.Right;
                s1 = edge1.Left;
                s2 = edge2.Right;
            }
            else if (edge1.Right == edge2.Right)
            {
                mainSurface = edge1.Right;
                s1 = edge1.Left;
                s2 = edge2.Left;
            }
            else
            {
                // Edges with no shared surface leave all three outputs null, and SortSurfaces
                // passes these on unchanged.
                mainSurface = null;
                s1 = null;
                s2 = null;
            }
        }

        private static bool CheckOverlapEquality(EdgeProfile profile1, EdgeProfile profile2)
        {
            // Only profile1's overlap decides this shortcut; profile2 may have any overlap and
            // still count as equal.
            if (profile1.Edge.Overlap == null)
                return true;

            var overlapEnSurface1 = EdgeTools.GetOverlapEnlargedSurface(profile1.Edge);
            var overlapEnSurface2 = EdgeTools.GetOverlapEnlargedSurface(profile2.Edge);

            // An overlap type that yields no enlarged surface on either edge makes them unequal.
            if (overlapEnSurface1 == null || overlapEnSurface2 == null)
                return false;

            if (overlapEnSurface1.Count != overlapEnSurface2.Count)
                return false;

            // One enlarged surface each: equal only when it is the same surface.
            if (overlapEnSurface1.Count == 1 && overlapEnSurface1[0] == overlapEnSurface2[0])
                return true;

            // Two surfaces each happen only for Angle45, and they are compared as sets, so order
            // does not matter.
            if (overlapEnSurface1.Count == 2)
            {
                if (overlapEnSurface1.Contains(overlapEnSurface2[0])
                    && overlapEnSurface1.Contains(overlapEnSurface2[1]))
                    return true;
                else
                    return false;
            }

            // Reached with one different surface each. Such overlaps still count as equal when
            // neither enlarges the surface the two edges share. Example: edges A|B and A|C with
            // Left overlaps enlarge B and C. A is common and untouched, so the result is true.
            var commonSurface = GetCommonSurface(profile1.Edge, profile2.Edge);
            if (commonSurface != null && !overlapEnSurface1.Contains(commonSurface) && !overlapEnSurface2.Contains(commonSurface))
                return true;

            return false;
        }

        /// <summary>
        /// Prefers edge1.Left when both of edge1's surfaces are shared; null when the edges share
        /// none.
        /// </summary>
        private static Surface GetCommonSurface(Edge edge1, Edge edge2)
        {
            if (edge1.Left == edge2.Left || edge1.Left == edge2.Right)
                return edge1.Left;

            if (edge1.Right == edge2.Left || edge1.Right == edge2.Right)
                return edge1.Right;

            return null;
        }

        /// <summary>
        /// Gathers the distinct constructions of the surfaces at the edge's start and end. Returns
        /// the first start construction, in surface order, that also appears at the end, or null.
        /// </summary>
        public static Construction GetEdgeConstruction(Edge edge)
        {
            List<Construction> beginConstructions = new List<Construction>();
            foreach (var s in edge.Start.GetSurfaces())
            {
                if (!beginConstructions.Contains(s.Construction))
                    beginConstructions.Add(s.Construction);
            }

            var endConstuctions = new List<Construction>();
            foreach (var s in edge.End.GetSurfaces())
            {
                if (!endConstuctions.Contains(s.Construction))
                    endConstuctions.Add(s.Construction);
            }

            return beginConstructions.FirstOrDefault(t => endConstuctions.Contains(t));
        }

        /// <summary>
        ///   <para>
        /// line geometry
        /// </para>
        /// </summary>
        /// <param name="surface"></param>
        /// <param name="edge"></param>
        /// <returns></returns>
        public static Line2D GetEdgeLineOnSurface(Surface surface, Edge edge)
        {
            return GetEdgeLineOnSurface(surface, edge, out _);
        }

        /// <summary>
        /// Returns null, with normal left NaN, when the surface is on neither side of the edge.
        /// Otherwise projects both endpoints into the surface's 2D space and trims the segment by
        /// StartDistance and Length. normal receives the direction's Normal() scaled by this side's
        /// overlap depth.
        /// </summary>
        private static Line2D GetEdgeLineOnSurface(Surface surface, Edge edge, out Vector2D normal)
        {
            normal = Vector2D.NaN;

            var isLeft = edge.Left == surface;
            var isRight = edge.Right == surface;

            if (!isLeft && !isRight)
                return null;

            var start = surface.Project(edge.Start.Location);
            var end = surface.Project(edge.End.Location);

            var edgeOverlap = edge.Overlap as EdgeOverlap;

            // Without an EdgeOverlap both depths stay 0, so the returned normal has zero length.
            double leftOverlapDepth = 0, rightOverlapDepth = 0;
            if (edgeOverlap != null)
            {
                leftOverlapDepth = edgeOverlap.LeftDepth;
                rightOverlapDepth = edgeOverlap.RightDepth;
            }

            // The overlap depth is picked by which side of the edge this surface is, left depth
            // for the left surface.
            var overlap = isLeft ? leftOverlapDepth : rightOverlapDepth;

            var v = end - start;
            var dist = v.Length();
            v.Normalize();
            var normalVec = v.Normal();
            normalVec *= overlap;

            // Trims only when StartDistance does not exceed the projected length. Example: length
            // 100, StartDistance 20, Length 50 moves start 20 along; 70 < 100 pulls end back 30,
            // covering 20 to 70. With Length 90 the sum 110 is not below 100, so a
            // PlaneEdgeProfile sets end to start + 90. Other profiles keep the original end.
            // Length 0 or below trims only the start.
            if (!(edge.StartDistance > dist))
            {
                start += v * edge.StartDistance;

                if (edge.Length > 0)
                {
                    if (edge.StartDistance + edge.Length < dist)
                        end -= v * (dist - edge.StartDistance - edge.Length);
                    else if (edge.Profile is PlaneEdgeProfile)
                        end = start + edge.Length * v;
                }
            }

            normal = normalVec;
            return new Line2D(start, end);
        }

        /// <summary>
        /// Builds a closed four-point band around the edge line. The band is offset to both sides
        /// by GetN1() times 10 / viewScale, so viewScale 2 offsets by 5 times GetN1(). edgeLine is
        /// handed back already transformed.
        /// </summary>
        public static GeneralPath GetEdgePathOnSurface(Surface surface, Edge edge, double viewScale, AffineTransform matrix, out Line2D edgeLine)
        {
            edgeLine = GetEdgeLineOnSurface(surface, edge);
            if (edgeLine == null)
                return null;

            // Either endpoint being NaN yields no path and leaves edgeLine untransformed.
            if (edgeLine.GetP1().IsNaN() || edgeLine.GetP2().IsNaN())
                return null;

            // Transforming before the offset puts the band width in the transformed space rather
            // than the surface space.
            edgeLine = edgeLine.Transform(matrix);

            var d = edgeLine.GetN1();
            d *= 10 / viewScale;

            var path = new GeneralPath();

            path.MoveTo(edgeLine.GetP1() - d);
            path.LineTo(edgeLine.GetP1() + d);
            path.LineTo(edgeLine.GetP2() + d);
            path.LineTo(edgeLine.GetP2() - d);
            path.ClosePath();

            return path;
        }

        /// <summary>
        /// Returns plane surfaces that have a room, whose region plus extra areas contains p's
        /// projection, and that lie closer than minDist to p. A Mural construction turns off
        /// connection swapping and master/slave filtering and puts that mural's surfaces first.
        /// CheckEdgeSurfaces trims the result last.
        /// </summary>
        public static List<PlaneSurface> FindSurfaces(Point3D p, List<Surface> surfaces, Construction construction = null, double minDist = 40)
        {
            var result = new List<PlaneSurface>();

            // A null construction is not a Mural, so the checks stay on for it.
            var checkForConstruction = !(construction is Mural);
            var halfAperture = construction as HalfAperture;

            foreach (var s in surfaces)
            {
                if (!(s is PlaneSurface srfc))
                    continue;

                if (srfc.Room == null)
                    continue;

                // Only the first connection is examined. When its area is within 1.0 of the
                // region's area, the opposite surface replaces this one; areas 250.0 and 249.4
                // swap. A non-plane opposite surface is dropped.
                if (srfc.MainRegion.Connections.Count > 0)
                {
                    if (srfc.MainRegion.Connections[0] is ConnectionRegion connection && checkForConstruction)
                    {
                        var srfcArea = srfc.MainRegion.Area.CalculateArea();

                        var connectionArea = connection.Area.CalculateArea();
                        if (Math.Abs(srfcArea - connectionArea) < 1.0)
                        {
                            srfc = connection.Opposite.Surface as PlaneSurface;
                            if (srfc == null)
                                continue;
                        }
                    }
                }

                var isMasterWithSlave = false;
                // Fully connected masters are skipped. When a half aperture is involved, on either
                // side, a fully connected region is also skipped unless it has a master that is
                // not fully connected; such a region is tested against its full area.
                if (srfc.MainRegion.IsFullConnected() && checkForConstruction)
                {
                    if (srfc.MainRegion.IsMaster)
                        continue;

                    if (halfAperture != null || srfc.Construction is HalfAperture)
                    {
                        if (srfc.MainRegion.MasterRegion == null || srfc.MainRegion.MasterRegion.IsFullConnected())
                            continue;

                        isMasterWithSlave = true;
                    }
                }

                var pp = srfc.Project(p);

                var extraArea = new Area();
                foreach (var extra in srfc.MainRegion.ExtraAreas)
                    extraArea.Add(extra.Area);

                Area srfcArea2;

                if (!isMasterWithSlave)
                {
                    srfcArea2 = srfc.MainRegion.Area.Clone();
                }
                else
                { 
                    // Falls back to the plain region area when FullArea is null.
                    srfcArea2 = (srfc.MainRegion.FullArea ?? srfc.MainRegion.Area).Clone();
                }

                srfcArea2.Add(extraArea);

                // Distance runs from p to its projected point mapped back to 3D; with the default
                // minDist of 40 a point 39 units from that spot still matches.
                if (srfcArea2.ApproximateContains(pp))
                {
                    var pp2 = srfc.TransformTo3D(pp);
                    var dist = p.Distance(pp2);

                    if (!result.Contains(srfc) && dist < minDist)
                    {
                        // Insert at 0 puts surfaces of the target mural ahead of the rest; among
                        // them the latest found comes first.
                        if (!checkForConstruction && construction == srfc.Construction)
                        {
                            result.Insert(0, srfc);
                        }
                        else
                        {
                            result.Add(srfc);
                        }
                    }
                }
            }

            CheckEdgeSurfaces(result, construction);

            return result;
        }

        /// <summary>
        /// Acts only with a construction and four or more surfaces. Walking backwards keeps
        /// RemoveAt from shifting unvisited items, and it drops other half apertures whose
        /// grandparent is not the construction. It stops once three remain: with five surfaces and
        /// two foreign apertures at the end, both go and the loop ends at three.
        /// </summary>
        public static void CheckEdgeSurfaces(List<PlaneSurface> surfaces, Construction construction)
        {
            if (construction == null || surfaces == null)
                return;

            if (surfaces.Count < 4)
                return;

            for (var i = surfaces.Count - 1; i >= 0; i--)
            {
                if (surfaces[i].Construction is HalfAperture hole && hole != construction)
                {
                    if (hole.Parent?.Parent != construction)
                    {
                        surfaces.RemoveAt(i);
                        if (surfaces.Count < 4)
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Rejects a missing face or room and beveled faces. Then needs at least three surfaces at
        /// each end of the line, with no two sharing a normal at either end. Last, the profile or
        /// overlap rules decide.
        /// </summary>
        public static bool CanCreateEdge(bool isProfile, Line2D line, Surface surface, Point2D point2D, Room curRoom, EdgeProfileDestinations destination)
        {
            if (surface?.Face == null || curRoom == null)
                return false;

            if (surface.Face.IsTopSideBeveled || surface.Face.IsBottomSideBeveled)
                return false;


            var startPoint = line.GetP1();
            var endPoint = line.GetP2();

            var startPoint3D = surface.TransformTo3D(startPoint);
            var endPoint3D = surface.TransformTo3D(endPoint);

            var surfaces = GetSurfaces(curRoom, surface);
            if (surfaces == null)
                return false;

            // Check is it possible to create profile
            var p1Surfaces = FindSurfaces(startPoint3D, surfaces, surface.Construction);
            var p2Surfaces = FindSurfaces(endPoint3D, surfaces, surface.Construction);
            // Rewrites both lists in place to at most one own surface followed by the shared ones,
            // so a count of 3 means one own plus two shared, or three shared.
            SortCornersSurfaces(p1Surfaces, p2Surfaces);

            if (p1Surfaces.Count < 3 || p2Surfaces.Count < 3)
                return false;

            if (!CheckNormalsEquality(p1Surfaces))
                return false;

            if (!CheckNormalsEquality(p2Surfaces))
                return false;

            if (isProfile)
                return CheckProfileConditions(p1Surfaces, p2Surfaces, destination);

            return CheckOverlapConditions(p1Surfaces, p2Surfaces);
        }

        /// <summary>
        /// Needs two perpendicular shared surfaces, and rejects a negative global angle from s2 to
        /// s1, the sign CheckProfileConditions links to inner corners.
        /// </summary>
        public static bool CheckOverlapConditions(List<PlaneSurface> p1Surfaces, List<PlaneSurface> p2Surfaces)
        {
            DetectCommonSurfaces(p1Surfaces, p2Surfaces, out PlaneSurface s1, out PlaneSurface s2);
            if (s1 == null || s2 == null)
                return false;

            if (s2.GetGlobalAngle(s1) < 0)
                return false;

            return true;
        }

        /// <summary>
        /// Decides whether a profile fits the corner formed by the two shared surfaces. It checks
        /// the requested destination flags, the corner angle, the constructions involved and
        /// whether each end's three planes meet in one point.
        /// </summary>
        public static bool CheckProfileConditions(List<PlaneSurface> p1Surfaces, List<PlaneSurface> p2Surfaces, EdgeProfileDestinations destination)
        {
            DetectCommonSurfaces(p1Surfaces, p2Surfaces, out PlaneSurface s1, out PlaneSurface s2);
            if (s1 == null || s2 == null)
                return false;

            const double epsilon = 0.000001;

            // destination is a flag set: Corner must be present together with InnerCorner,
            // OuterCorner or both.
            if ((destination & EdgeProfileDestinations.Corner) != EdgeProfileDestinations.Corner)
                return false;

            var checkInnerCorners = ((destination & EdgeProfileDestinations.InnerCorner) == EdgeProfileDestinations.InnerCorner);
            var checkOuterCorners = ((destination & EdgeProfileDestinations.OuterCorner) == EdgeProfileDestinations.OuterCorner);

            if (!checkInnerCorners && !checkOuterCorners)
                return false;

            var isWall = false;

            // The construction rules below apply only when neither surface is a roof bevel or half
            // aperture and neither region has a slave on the other's construction.
            if ((!(s1.Construction is RoofBevel) && !(s2.Construction is RoofBevel))
                && (!(s1.Construction is HalfAperture) && !(s2.Construction is HalfAperture))
                && (!s1.MainRegion.Slaves.Any(slave => slave.Surface != null && slave.Surface.Construction == s2.Construction))
                && (!s2.MainRegion.Slaves.Any(slave => slave.Surface != null && slave.Surface.Construction == s1.Construction)))
            {
                if (s1.Construction is Wall)
                {
                    // An exact inner corner (isWall) needs InnerCorner, a negative angle and a
                    // value within 1e-6 of -π/2; -1.5707963 passes, -1.4 does not.
                    var angleBtwSrfs = s2.GetGlobalAngle(s1);
                    if (angleBtwSrfs < 0 & checkInnerCorners && Math.Abs(angleBtwSrfs + Math.PI / 2) < epsilon)
                    {
                        isWall = true;
                    }

                    // Wall against wall, or against a region with a wall slave: a negative angle
                    // needs the exact inner corner, a positive one needs OuterCorner.
                    if (s2.Construction is Wall)
                    {
                        if (angleBtwSrfs < 0 && !isWall)
                            return false;
                        if (angleBtwSrfs > 0 && !checkOuterCorners)
                            return false;
                    }
                    else if (s2.MainRegion.Slaves.Any(s => s.Surface?.Construction is Wall))
                    {
                        if (angleBtwSrfs < 0 && !isWall)
                            return false;
                        if (angleBtwSrfs > 0 && !checkOuterCorners)
                            return false;
                    }
                    else if (!isWall && s1.Construction != s2.Construction)
                    {
                        return false;
                    }
                }
                else if (s2.Construction is Wall)
                {
                    var angleBtwSrfs = s2.GetGlobalAngle(s1);
                    if (angleBtwSrfs < 0 & checkInnerCorners && Math.Abs(angleBtwSrfs + Math.PI / 2) < epsilon)
                    {
                        isWall = true;
                    }

                    if (s1.MainRegion.Slaves.Any(s => s.Surface?.Construction is Wall))
                    {
                        if (angleBtwSrfs < 0 && !isWall)
                            return false;
                        if (angleBtwSrfs > 0 && !checkOuterCorners)
                            return false;
                    }
                    else if (!isWall && s1.Construction != s2.Construction)
                    {
                        return false;
                    }
                }
                else if (s1.Construction != s2.Construction)
                {
                    // Two different non-wall constructions pass only as an exact inner corner with
                    // InnerCorner requested.
                    if (checkInnerCorners)
                    {
                        var angleBtwSrfs = s2.GetGlobalAngle(s1);
                        if (angleBtwSrfs < 0 && Math.Abs(angleBtwSrfs + Math.PI / 2) < epsilon)
                        {
                            isWall = true;
                        }
                        else
                            return false;
                    }
                    else
                        return false;
                }
            }

            // Two half apertures never form a profile.
            if (s1.Construction is HalfAperture && s2.Construction is HalfAperture)
            {
                return false;
            }

            if (s1.Construction is Wall && s2.Construction is HalfAperture ||
                s1.Construction is HalfAperture && s2.Construction is Wall)
            {
                // Forbid creating wall - hole profile
                var globalAngle = s2.GetGlobalAngle(s1);
                // For wall against hole, a negative angle fails only when InnerCorner is absent
                // and the angle is not -π/2; a positive angle needs OuterCorner.
                if (globalAngle < 0 && !checkInnerCorners && Math.Abs(globalAngle + Math.PI / 2) > epsilon)
                    return false;

                if (globalAngle > 0 && !checkOuterCorners)
                    return false;
            }

            // After SortCornersSurfaces the first three entries are the own surface and two shared
            // ones, or three shared ones. Their planes must meet in one point at each end, and a
            // NaN point rejects the profile.
            var commonPoint1 = LightPlane.Intersect(p1Surfaces[0].GlobalPlane, p1Surfaces[1].GlobalPlane, p1Surfaces[2].GlobalPlane);
            var commonPoint2 = LightPlane.Intersect(p2Surfaces[0].GlobalPlane, p2Surfaces[1].GlobalPlane, p2Surfaces[2].GlobalPlane);

            if (commonPoint1.IsNaN())
                return false;

            if (commonPoint2.IsNaN())
                return false;

            if (!checkInnerCorners && !checkOuterCorners)
                return false;

            return true;
        }
        /// <summary>
        ///   <para>
        /// This function detects two common surfaces of two lists of surfaces
        /// </para>
        /// </summary>
        /// <param name="p1Surfaces"></param>
        /// <param name="p2Surfaces"></param>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        public static void DetectCommonSurfaces(List<PlaneSurface> p1Surfaces, List<PlaneSurface> p2Surfaces, out PlaneSurface s1, out PlaneSurface s2)
        {
            // Takes the first two surfaces of p1Surfaces, in that list's order, that p2Surfaces
            // also holds. Both outputs stay null unless two exist and are perpendicular; further
            // shared surfaces are ignored.
            s1 = null;
            s2 = null;
            var common = new List<PlaneSurface>();

            foreach (var s in p1Surfaces)
            {
                if (p2Surfaces.Contains(s))
                    common.Add(s);
            }

            if (common.Count < 2)
                return;

            if (!AreSurfacesPerpendicular(common[0], common[1]))
                return;

            s1 = common[0];
            s2 = common[1];
        }
        /// <summary>
        ///   <para>
        /// This function sorts corners surfaces for unified usage purposes
        /// </para>
        /// </summary>
        /// <param name="p1Surfaces"></param>
        /// <param name="p2Surfaces"></param>
        public static void SortCornersSurfaces(List<PlaneSurface> p1Surfaces, List<PlaneSurface> p2Surfaces)
        {
            // Splits both lists into shared and own surfaces and trims the shared set toward two.
            // Own surfaces that don't meet the shared pair in a point are dropped, and only each
            // list's first own surface is kept. The shared surfaces are then appended to both
            // lists in the same order.
            var common = new List<PlaneSurface>();

            foreach (var s in p1Surfaces)
            {
                if (p2Surfaces.Contains(s))
                    common.Add(s);
            }

            foreach (var c in common)
            {
                p1Surfaces.Remove(c);
                p2Surfaces.Remove(c);
            }

            // With more than two shared, fully connected regions are removed, which can leave any
            // count, even fewer than two.
            if (common.Count > 2)
            {
                for (var i = common.Count - 1; i >= 0; i--)
                {
                    if (common[i].MainRegion.IsFullConnected())
                        common.RemoveAt(i);
                }
            }

            // Still three: if two normals are parallel or opposite (|n·n| within 1e-6 of 1), one
            // of that pair goes when it shares a construction with the third. Example: (1,0,0),
            // (-1,0,0), (0,1,0) with common[0] and common[2] on one wall removes common[0].
            if (common.Count == 3)
            {
                var normal1 = common[0].GlobalPlane.Normal;
                var normal2 = common[1].GlobalPlane.Normal;
                var normal3 = common[2].GlobalPlane.Normal;
                if (Math.Abs(Math.Abs(normal1 * normal2) - 1.0) < 0.000001)
                {
                    if (common[0].Construction == common[2].Construction)
                        common.RemoveAt(0);
                    else if (common[1].Construction == common[2].Construction)
                        common.RemoveAt(1);
                }
                else if (Math.Abs(Math.Abs(normal1 * normal3) - 1.0) < 0.000001)
                {
                    if (common[0].Construction == common[1].Construction)
                        common.RemoveAt(0);
                    else if (common[2].Construction == common[1].Construction)
                        common.RemoveAt(2);
                }
                else if (Math.Abs(Math.Abs(normal2 * normal3) - 1.0) < 0.000001)
                {
                    if (common[1].Construction == common[0].Construction)
                        common.RemoveAt(1);
                    else if (common[2].Construction == common[0].Construction)
                        common.RemoveAt(2);
                }
            }

            // Own surfaces are tested against the shared pair only when exactly two shared remain.
            if (common.Count == 2)
            {
                RemoveWrongSurfaces(p1Surfaces, common);
                RemoveWrongSurfaces(p2Surfaces, common);
            }

            // Removing from the end keeps only the first own surface in each list.
            while (p1Surfaces.Count > 1)
                p1Surfaces.RemoveAt(p1Surfaces.Count - 1);

            while (p2Surfaces.Count > 1)
                p2Surfaces.RemoveAt(p2Surfaces.Count - 1);

            foreach (var s in common)
            {
                p1Surfaces.Add(s);
                p2Surfaces.Add(s);
            }
        }

        /// <summary>
        /// Removes each surface whose plane has no single intersection point with the two shared
        /// planes; i-- after RemoveAt keeps the next item from being skipped.
        /// </summary>
        private static void RemoveWrongSurfaces(List<PlaneSurface> pSurfaces, List<PlaneSurface> commonSurfaces)
        {
            if (commonSurfaces.Count != 2)
                return;

            for (var i = 0; i < pSurfaces.Count; i++)
            {
                var intersection = LightPlane.Intersect(pSurfaces[i].GlobalPlane, commonSurfaces[0].GlobalPlane, commonSurfaces[1].GlobalPlane);
                if (intersection.IsNaN())
                {
                    pSurfaces.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// False when any two distinct surfaces have normals equal by ==; fewer than two surfaces
        /// always pass. Each pair is compared twice, which does not change the result.
        /// </summary>
        public static bool CheckNormalsEquality(List<PlaneSurface> surfaces)
        {
            if (surfaces.Count < 2)
                return true;

            foreach (var s1 in surfaces)
            {
                foreach (var s2 in surfaces)
                {
                    if (s1 != s2 && s1.GlobalPlane.Normal == s2.GlobalPlane.Normal)
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns all of the room's surfaces; the surface argument does not narrow them.
        /// </summary>
        public static List<Surface> GetSurfaces(Room curRoom, Surface surface)
        {
            return curRoom.AllSurfaces;
        }

        /// <summary>
        /// Uses the main region's own tiled fill first, then the first tiled region in
        /// RegionsInHiererhy that has joint settings and a tiling schema. The joint comes from that
        /// region's main tile, and the result is 0 when none qualifies.
        /// </summary>
        public static double GetSurfaceOuterJoint(PlaneSurface surface)
        {
            if (surface.MainRegion.FillRegion is TiledRegion mr && mr.JointSettings != null && mr.TilingSchema != null)
                return mr.JointSettings.CalculateOuterJoint(mr.TilingSchema.MainTile);

            foreach (var region in surface.MainRegion.RegionsInHiererhy)
            {
                if (region is TiledRegion tr && tr.JointSettings != null && tr.TilingSchema != null)
                {
                    return tr.JointSettings.CalculateOuterJoint(tr.TilingSchema.MainTile);
                }
            }

            return 0;
        }

        /// <summary>
        ///   <para>
        /// This method gets main region complete area with all slaves
        /// </para>
        /// </summary>
        /// <param name="mainRegion"></param>
        /// <returns></returns>
        public static Area GetMainRegionCompleteArea(MainRegion mainRegion)
        {
            // Starts from a clone of the full area, or an empty Area when there is none. Unless
            // the surface is a half aperture, each slave's full area is projected onto this
            // surface and added, and its extra areas are added as they are. Each connection's area
            // is then subtracted.
            var area = mainRegion.FullArea == null ? null : mainRegion.FullArea.Clone();

            if (area == null)
                return new Area();

            if (!(mainRegion.Surface.Construction is HalfAperture))
            {
                foreach (var region in mainRegion.Slaves)
                {
                    if (region.Surface != null && region.FullArea != null)
                    {
                        var slaveArea = mainRegion.Surface.Project(region.FullArea, region.Surface, true);
                        area.Add(slaveArea);

                        foreach (var exArea in region.ExtraAreas)
                        {
                            area.Add(exArea.Area);
                        }
                    }
                }
            }

            foreach (var conn in mainRegion.Connections)
            {
                if (conn.Area != null)
                {
                    // A connection whose opposite owner is a half aperture subtracts its full
                    // area; otherwise, or when FullArea is null, Area is used.
                    var connArea = (conn as ConnectionRegion)?.Opposite?.OwnerSurface?.Construction is HalfAperture
                        ? conn.FullArea
                        : conn.Area;

                    area.Subtract(connArea ?? conn.Area);
                }
            }

            return area;
        }

        /// <summary>
        /// Leaves corner edges and missing objects unchanged and shifts only on half aperture
        /// surfaces with a tiled fill. The line moves sideways by tile thickness along Normal() and
        /// is pulled in by the same amount at each end. With a unit vector and thickness 8,
        /// (0,0)-(100,0) becomes (8,h)-(92,h), h being ±8.
        /// </summary>
        public static Line2D GetShiftForPlaneEdge(Line2D line, Surface surface, EdgeObject edgeObj)
        {
            if (edgeObj == null || edgeObj.IsCornerEdge)
                return line;

            if (surface.Construction is HalfAperture)
            {
                var tr = surface.MainRegion.FillRegion as TiledRegion;
                if (tr != null && tr.TilingSchema != null)
                {

                    var lineVec = line.GetVector(true);
                    var l1 = lineVec.Normal();

                    var h = tr.TilingSchema.MainTile.Thickness * l1;
                    lineVec *= tr.TilingSchema.MainTile.Thickness;

                    line = new Line2D(line.GetP1() + h + lineVec, line.GetP2() + h - lineVec);
                }
            }

            return line;
        }

        /// <summary>
        /// Applies only when the opposite owner surface is a Mural. It looks for another tiled
        /// plane surface of that mural, perpendicular to the opposite surface (|n·n| ≤ 1e-5), whose
        /// span runs from one end of the line to the other. The first match shifts and lengthens
        /// the line; otherwise the line comes back unchanged.
        /// </summary>
        public static Line2D GetShiftForPlaneEdge(Line2D line, ConnectionRegion connectionRegion, EdgeObject edgeObj)
        {
            if (edgeObj == null || edgeObj.IsCornerEdge)
                return line;

            if (connectionRegion == null)
                return line;

            var oppositeSurface = connectionRegion.Opposite?.OwnerSurface;
            if (oppositeSurface == null)
                return line;

            var normal = oppositeSurface.GetNormalAt(Point2D.Zero);
            var construction = oppositeSurface?.Construction;

            if (construction is Mural)
            {
                var p1 = line.GetP1();
                var p2 = line.GetP2();

                var muralSurface = (PlaneSurface)oppositeSurface;

                foreach (var surface in construction.AllSurfaces)
                {
                    if (surface == muralSurface)
                        continue;

                    if (!(surface is PlaneSurface plane))
                        continue;

                    if (plane.MainRegion?.FullArea == null)
                        continue;

                    var tr = plane.MainRegion.FillRegion as TiledRegion;
                    if (tr == null || tr.TilingSchema == null)
                        continue;

                    var plan = plane.GlobalPlane;
                    var norm = plan.Normal;

                    if (Math.Abs(normal * norm) > 0.00001)
                        continue;

                    var absBounds = plane.MainRegion.FullArea.GetBounds();
                    var pl = connectionRegion.OwnerSurface.Project(plan.BasePoint);
                    var originPoint = Point2D.NaN;
                    // The base point must land on a line end within 0.001; the degenerate check
                    // below uses a looser 0.01.
                    if (pl.Equals(p1, 0.001))
                    {
                        originPoint = p1;
                    }
                    else if (pl.Equals(p2, 0.001))
                    {
                        originPoint = p2;
                    }

                    if (originPoint.IsNaN())
                        continue;

                    var pt2 = connectionRegion.OwnerSurface.Project(plan.BasePoint + plan.OrtX * absBounds.Width);
                    // If stepping along OrtX by the bounds width lands back on the base point, as
                    // with zero width, the OrtY step by the bounds height is used instead.
                    if (pl.Equals(pt2, 0.01))
                        pt2 = connectionRegion.OwnerSurface.Project(plan.BasePoint + plan.OrtY * absBounds.Height);

                    var isMultiply = false;
                    // The far point must land on the opposite end from the one matched by the base
                    // point.
                    if (originPoint == p1)
                    {
                        isMultiply = pt2.Equals(p2, 0.001);
                    }
                    else
                    {
                        if (pt2.Equals(p1, 0.001))
                            isMultiply = true;
                    }

                    if (isMultiply)
                    {
                        var secondVector = line.GetVector(true);
                        var thirdVector = secondVector.Normal();

                        var h = tr.TilingSchema.MainTile.Thickness * thirdVector;
                        secondVector *= tr.TilingSchema.MainTile.Thickness;

                        // Signs are opposite to the half aperture version: the line moves by -h
                        // and both ends are pushed outward. With a unit vector and thickness 8,
                        // (0,0)-(100,0) becomes (-8,·)-(108,·).
                        line = new Line2D(p1 - h - secondVector, p2 - h + secondVector);
                        return line;
                    }
                }
            }

            return line;
        }
    }
}
