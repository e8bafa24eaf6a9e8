/*
 * Extends one of the three surfaces meeting at a corner edge with a corner-shaped extra area, and
 * when all three edges use Angle45 overlaps it also extends the two neighboring surfaces. Update
 * first removes the areas added by the previous run. It then picks the surface that the overlaps
 * of its bordering edges point toward, orders the other two surfaces around it, and adds a
 * CornerEdgeExtraArea to the main region of each affected surface. The fields record which
 * surfaces received which areas, so Release can undo them and serialization and deep cloning carry
 * that state.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Edges
{
    /// <summary>
    /// Implements the overlap of the corner-edge kind. This overlap enlarges one side of the surface.
    /// </summary>
    [Serializable]
    public class CornerEdgeOverlap : BaseCornerEdgeOverlap
    {
        /// <summary>
        /// The area added to the enlarged surface's main region; RemoveExtraArea looks for it
        /// there.
        /// </summary>
        private ExtraArea m_extraArea;
        private PlaneSurface m_surfaceToEnlarge;
        /// <summary>
        /// Neighbor surfaces and their areas, set only when SetNeighborSurfaces succeeds; m_area1
        /// belongs to m_surface1 and m_area2 to m_surface2.
        /// </summary>
        private PlaneSurface m_surface1;
        private ExtraArea m_area1;
        private PlaneSurface m_surface2;
        private ExtraArea m_area2;

        /// <summary>
        /// Create a new instance of the <see cref="CornerEdgeOverlap"/> class.
        /// </summary>
        public CornerEdgeOverlap()
        {
        }

        /// <summary>
        /// Calculates the overlap.
        /// </summary>
        public override void Update()
        {
            base.Update();
            // Removal must come before SurfaceToEnlarge is recalculated, because it finds the old
            // areas through the old SurfaceToEnlarge and neighbor fields; with the order reversed,
            // stale areas would stay in the regions.
            RemoveExtraArea();
            SurfaceToEnlarge = CalculateSurfaceToEnlarge();
            BuildExtraArea();
        }

        /// <summary>
        /// Removes the overlap.
        /// </summary>
        public override void Release()
        {
            base.Release();
            // Takes the areas added by BuildExtraArea back out of the surfaces' regions.
            RemoveExtraArea();
        }

        /// <summary>
        /// Indicates if it is valid, or not.
        /// </summary>
        /// <returns>Returns true if the profile is valid; otherwise false is returned.</returns>
        public override bool IsValid()
        {
            // Always reports valid; a corner that does not qualify simply gets no extra area
            // during Update.
            return true;
        }

        private void RemoveExtraArea()
        {
            // Cleanup happens only when both a main area and its surface are recorded; otherwise
            // every field, the neighbor pairs included, is left as it is.
            if (m_extraArea == null) return;
            if (SurfaceToEnlarge == null) return;
            // The Contains checks turn removal into a no-op when an area is no longer in the
            // region.
            if (SurfaceToEnlarge.MainRegion.ExtraAreas.Contains(m_extraArea))
                SurfaceToEnlarge.MainRegion.ExtraAreas.Remove(m_extraArea);

            if (m_surface1 != null && m_area1 != null && m_surface1.MainRegion.ExtraAreas.Contains(m_area1)) m_surface1.MainRegion.ExtraAreas.Remove(m_area1);
            if (m_surface2 != null && m_area2 != null && m_surface2.MainRegion.ExtraAreas.Contains(m_area2)) m_surface2.MainRegion.ExtraAreas.Remove(m_area2);

            // Resetting every reference means BuildExtraArea starts from a blank state, and a
            // second call here returns at the first check.
            m_extraArea = null;
            SurfaceToEnlarge = null;
            m_surface1 = null;
            m_surface2 = null;
            m_area1 = null;
            m_area2 = null;
        }

        private void BuildExtraArea()
        {
            // Nothing is built when CalculateSurfaceToEnlarge found no qualifying surface.
            if (SurfaceToEnlarge == null) return;

            PlaneSurface s1;
            PlaneSurface s2;
            PlaneSurface mainSurface;
            SortSurfaces(out mainSurface, out s1, out s2);

            if (mainSurface == null) return;

            // The main surface gets its area whatever this check returns; the neighbors are
            // recorded, and later enlarged, only when the corner passes it.
            if (SetNeighborSurfaces())
            {
                m_surface1 = s1;
                m_surface2 = s2;
            }

            m_extraArea = GetCornerExtraArea(mainSurface, s1, s2);
            if (m_extraArea != null) mainSurface.MainRegion.ExtraAreas.Add(m_extraArea);

            if (m_surface1 != null && m_surface2 != null)
            {
                // Roles rotate for the neighbors: each one becomes the main surface with the
                // enlarged surface as its first partner, so its area thickness comes from the
                // enlarged surface.
                m_area1 = GetCornerExtraArea(s1, mainSurface, s2);
                if (m_area1 != null) s1.MainRegion.ExtraAreas.Add(m_area1);

                m_area2 = GetCornerExtraArea(s2, mainSurface, s1);
                if (m_area2 != null) s2.MainRegion.ExtraAreas.Add(m_area2);
            }
        }

        /// <summary>
        /// Succeeds only when the corner has exactly three edges, every edge carries an EdgeOverlap
        /// of type Angle45, and the corner at the far end of each edge reports a valid location.
        /// </summary>
        private bool SetNeighborSurfaces()
        {
            if (CornerEdge.Edges.Count != 3) return false;
            foreach (Edge edge in CornerEdge.Edges)
            {
                EdgeOverlap overlap = edge.Overlap as EdgeOverlap;
                if (overlap == null || overlap.Type != EdgeOverlapType.Angle45) return false;
            }

            foreach (Edge edge in CornerEdge.Edges)
            {
                // Whichever end of the edge is not this corner is the one checked.
                CornerEdge other = (edge.Start == CornerEdge ? edge.End : edge.Start);
                if (!other.IsLocationValid()) return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the area in mainSurface's 2D coordinates from the corner point, the unit
        /// directions of the lines where mainSurface meets s1 and s2, the ledge thickness of s1,
        /// and the normals of s1 and s2 projected into mainSurface's plane.
        /// </summary>
        private CornerEdgeExtraArea GetCornerExtraArea(PlaneSurface mainSurface, PlaneSurface s1, PlaneSurface s2)
        {
            StreightLine2D line1 = mainSurface.GlobalPlane.Project(new StreightLine3D(s1.GlobalPlane.Normal));
            StreightLine2D line2 = mainSurface.GlobalPlane.Project(new StreightLine3D(s2.GlobalPlane.Normal));
            StreightLine3D l1 = LightPlane.Intersect(mainSurface.GlobalPlane, s1.GlobalPlane);
            StreightLine3D l2 = LightPlane.Intersect(mainSurface.GlobalPlane, s2.GlobalPlane);
            // No area is made when either partner plane gives no intersection line with the main
            // plane.
            if (l1 == null || l2 == null) return null;

            StreightLine2D surfaceLine1 = mainSurface.Project(l1);
            StreightLine2D surfaceLine2 = mainSurface.Project(l2);
            Point2D cornerPoint = mainSurface.Project(CornerEdge.Location);
            Vector2D lineVector1 = surfaceLine1.Vector;
            lineVector1.Normalize();
            Vector2D lineVector2 = surfaceLine2.Vector;
            lineVector2.Normalize();

            // Thickness comes from s1 alone, so the order set by SortSurfaces decides which
            // partner's value is used.
            double intersectionDist = GetOverlapLedgeValue(s1);
            return new CornerEdgeExtraArea(cornerPoint, lineVector1, lineVector2, intersectionDist, line1.Vector, line2.Vector);
        }

        /// <summary>
        /// Gets the overlap thickness for the passed surface.
        /// </summary>
        /// <param name="surface">The surface to calculate the thickness for.</param>
        /// <returns>Returns the thickness.</returns>
        protected virtual double GetOverlapLedgeValue(PlaneSurface surface)
        {
            // The default thickness is the surface's fill-region tile thickness; subclasses can
            // return another value.
            return surface.FillRegionTilesThickness;
        }

        /// <summary>
        /// Private, and read by RemoveExtraArea to find the surface that received m_extraArea.
        /// </summary>
        private PlaneSurface SurfaceToEnlarge
        {
            get { return m_surfaceToEnlarge; }
            set { m_surfaceToEnlarge = value; }
        }
        /// <summary>
        /// Puts the surface to enlarge in mainSurface and the other two in s1 and s2. It may then
        /// swap s1 and s2 so that their order follows the geometry rather than the Surface1 to
        /// Surface3 numbering. All three outputs stay null when SurfaceToEnlarge is null.
        /// </summary>
        public void SortSurfaces(out PlaneSurface mainSurface, out PlaneSurface s1, out PlaneSurface s2)
        {
            s1 = null;
            s2 = null;
            mainSurface = null;

            if (SurfaceToEnlarge == null) return;

            // For example, enlarging Surface2 gives s1 = Surface3 and s2 = Surface1 before any
            // swap.
            if (SurfaceToEnlarge == CornerEdge.Surface1)
            {
                s1 = CornerEdge.Surface3;
                mainSurface = CornerEdge.Surface1;
                s2 = CornerEdge.Surface2;
            }
            else if (SurfaceToEnlarge == CornerEdge.Surface2)
            {
                s1 = CornerEdge.Surface3;
                mainSurface = CornerEdge.Surface2;
                s2 = CornerEdge.Surface1;
            }
            else if (SurfaceToEnlarge == CornerEdge.Surface3)
            {
                s1 = CornerEdge.Surface1;
                mainSurface = CornerEdge.Surface3;
                s2 = CornerEdge.Surface2;
            }

            // The order is tested only when GetGlobalAngle between s1 and s2 is positive;
            // otherwise the default order stands.
            if (s1.GetGlobalAngle(s2) > 0)
            {
                // Points 10 units along each normal from s1's base point, projected with that base
                // point onto mainSurface, give 2D vectors along the projected normals; only their
                // directions feed GetAngle.
                Point3D p1 = s1.GlobalPlane.BasePoint;
                Point3D p1Prime = p1 + s1.GlobalPlane.Normal * 10;
                Point3D p2Prime = p1 + s2.GlobalPlane.Normal * 10;

                Point2D p1v = mainSurface.Project(p1Prime);
                Point2D p2v = mainSurface.Project(p2Prime);
                Point2D base2d = mainSurface.Project(p1);

                Vector2D v1 = p1v - base2d;
                Vector2D v2 = p2v - base2d;
                // A negative angle from s1's projected normal to s2's swaps the pair.
                if (v1.GetAngle(v2) < 0)
                {
                    PlaneSurface temp = s1;
                    s1 = s2;
                    s2 = temp;
                }
            }
        }
        /// <summary>
        /// Returns the first of Surface1, Surface2 and Surface3 that has at least two bordering
        /// corner edges with an EdgeOverlap whose first two both enlarge toward it. Returns null
        /// when no surface qualifies, or when the corner has fewer than two or more than three
        /// edges.
        /// </summary>
        private PlaneSurface CalculateSurfaceToEnlarge()
        {
            int edgesCount = CornerEdge.Edges.Count;
            if (edgesCount < 2 || edgesCount > 3) return null;
            List<Surface> list = new List<Surface>();
            list.Add(CornerEdge.Surface1);
            list.Add(CornerEdge.Surface2);
            list.Add(CornerEdge.Surface3);
            foreach (PlaneSurface surface in list)
            {
                EdgeCollection edgesToCheck = new EdgeCollection();
                foreach (Edge edge in CornerEdge.Edges)
                {
                    // An edge counts for a surface when the surface is its left or right side and
                    // its overlap is an EdgeOverlap; other overlap kinds are ignored.
                    if (edge.Overlap is EdgeOverlap && (edge.Left == surface || edge.Right == surface)) edgesToCheck.Add(edge);
                }
                // Only the first two collected edges are tested, in the order CornerEdge.Edges
                // lists them.
                if (edgesToCheck.Count >= 2 && HasEdgeOverlapDirectionToEnlarge(surface, edgesToCheck[0]) && HasEdgeOverlapDirectionToEnlarge(surface, edgesToCheck[1])) return surface;
            }
            return null;
        }

        /// <summary>
        /// Angle45 overlaps count only when the edge has no profile. For other types, a profiled
        /// edge with both working depths negative never counts. Otherwise the result is true for a
        /// Left overlap when surface is the edge's right side, and for any other type when surface
        /// is the edge's left side.
        /// </summary>
        private bool HasEdgeOverlapDirectionToEnlarge(PlaneSurface surface, Edge edge)
        {
            EdgeOverlap overlap = (EdgeOverlap)edge.Overlap;
            if (overlap.Type == EdgeOverlapType.Angle45)
            {
                if (edge.Profile != null) return false;
                return true;
            }
            double left = overlap.LeftDepthWorking;
            double right = overlap.RightDepthWorking;
            if (edge.Profile != null && left < 0 && right < 0) return false;
            bool leftRight = edge.Left == surface;
            // Example: Type Left with surface on the left gives true XOR true = false; the same
            // surface with Type Right gives false XOR true = true.
            return overlap.Type == EdgeOverlapType.Left ^ leftRight;
        }

        internal Point2D GetCornerPoint()
        {
            // NaN signals that no corner area exists or that the stored area is not a
            // CornerEdgeExtraArea.
            if (m_extraArea == null) return Point2D.NaN;
            CornerEdgeExtraArea extarea = m_extraArea as CornerEdgeExtraArea;
            if (extarea == null) return Point2D.NaN;
            return extarea.GetCornerPoint();
        }
        #region Serialization
        /// <summary>
        /// Constructor used during deserialization process.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected CornerEdgeOverlap(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            m_extraArea = (ExtraArea)info.GetValue("m_extraArea", typeof(ExtraArea));
            m_surfaceToEnlarge = (PlaneSurface)info.GetValue("m_surfaceToEnlarge", typeof(PlaneSurface));

            // The neighbor fields are read through SerializationInfoEx with null defaults, while
            // the first two fields are read directly from info.
            SerializationInfoEx info2 = new SerializationInfoEx(info);
            m_area1 = info2.GetValue<ExtraArea>("m_area1", default(ExtraArea));
            m_surface1 = info2.GetValue<PlaneSurface>("m_surface1", default(PlaneSurface));
            m_area2 = info2.GetValue<ExtraArea>("m_area2", default(ExtraArea));
            m_surface2 = info2.GetValue<PlaneSurface>("m_surface2", default(PlaneSurface));
        }

        /// <summary>
        /// Fills the object information for serialization.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            // These keys must match those read by the deserialization constructor, or saved data
            // stops loading.
            info.AddValue("m_extraArea", m_extraArea);
            info.AddValue("m_surfaceToEnlarge", m_surfaceToEnlarge);

            info.AddValue("m_area1", m_area1);
            info.AddValue("m_surface1", m_surface1);
            info.AddValue("m_area2", m_area2);
            info.AddValue("m_surface2", m_surface2);
        }
        #endregion
        #region DeepCloneable implementation
        /// <summary>
        /// Performs the clone.
        /// </summary>
        /// <param name="mapDict"></param>
        /// <returns></returns>
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new CornerEdgeOverlap(this, mapDict);
        }
        /// <summary>
        /// The copy constructor.
        /// </summary>
        /// <param name="s"></param>
        /// <param name="mapDict"></param>
        protected CornerEdgeOverlap(CornerEdgeOverlap s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            // Every reference is mapped through the same mapDict that is passed to the base copy
            // constructor.
            m_extraArea = CopyIfNotNull(s.m_extraArea, mapDict);
            m_surfaceToEnlarge = CopyIfNotNull(s.m_surfaceToEnlarge, mapDict);
            m_area1 = CopyIfNotNull(s.m_area1, mapDict);
            m_surface1 = CopyIfNotNull(s.m_surface1, mapDict);
            m_area2 = CopyIfNotNull(s.m_area2, mapDict);
            m_surface2 = CopyIfNotNull(s.m_surface2, mapDict);
        }
        #endregion
    }
}
