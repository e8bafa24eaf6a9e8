/*
 * Rebuilds a filled region's cosmetic and fill sub-regions from a tiling board whenever the region
 * gets a parent. The ParentChanged handler clears CosmeticRegions and FillRegion and then calls
 * the abstract CreateRegions, which subclasses implement. GetRegionArea gives them their starting
 * area: either a tiny seed at the center, or the region's own area clipped to the main region
 * without its external joints.
 */
using System;
using MIConvexHull;
using Priteza.Datamodel.Tiles.Tiling.ConceptBoards;
using Priteza.Datamodel.Tiling;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Area = Priteza.Geom2D.Shapes.Area;
using Point2D = Priteza.Geom2D.Point2D;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Architect;

namespace Priteza.Datamodel.Regions
{
    public abstract class BoardRegion<T>: FilledRegion
        where T: global::Priteza.Datamodel.Tiling.Boards.TilingBoard
    {
        readonly T m_board;

        protected abstract void CreateRegions();

        protected BoardRegion(T board, JointSettings jointSettings)
        {
            m_board = board;
            JointSettings = jointSettings;
            // Subscribing here makes every later parent assignment trigger a rebuild. Clearing the
            // parent leaves the existing sub-regions untouched, because the handler only acts on a
            // non-null parent.
            ParentChanged += OnParentChanged;
        }

        protected JointSettings JointSettings { get; private set; }

        public T Board
        {
            get
            {
                return m_board;
            }
        }

        private void OnParentChanged(object sender, EventArgs e)
        {
            if (ParentRegion != null)
            {
                CosmeticRegions.Clear();
                FillRegion = null;
                CreateRegions();
            }
        }

        protected global::Priteza.Geom2D.Shapes.Area GetRegionArea(ConceptBoardOrientation orientation)
        {
            var innerArea = FullArea ?? Area;
            if (innerArea == null)
                return global::Priteza.Geom2D.Shapes.Area.Empty;
            var curveBounds = innerArea.GetBounds();
            if (orientation == ConceptBoardOrientation.FromCenter)
            {
                // For bounds centered at (100, 50) the arguments are (99.99, 49.99, 0.02, 0.02), a
                // seed just around the center.
                return new global::Priteza.Geom2D.Shapes.Area(curveBounds.CenterX-0.01, curveBounds.CenterY-0.01, 0.02, 0.02);
            }
            else
            {
                if (ParentRegion == null)
                    return innerArea.Clone();

                Area parentAreaWoJoints = MainRegion.GetAreaWithoutExternalJoints(JointSettings);

                // Cloning keeps the in-place Intersect from changing FullArea or Area itself.
                Area region = innerArea.Clone();
                region.Intersect(parentAreaWoJoints);

                return region;
            }
        }

        public override Region Clone()
        {
            throw new NotImplementedException();
        }
    }
}
