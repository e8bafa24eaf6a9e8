using Priteza.Framework.WorktopTileReuseCalculator;
using System.Collections.Generic;
using Priteza.Geom2D;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace BacksplashLayout
{
    /// <summary>
    /// Worktop Region with detected Backsplash
    /// </summary>
    internal partial class BacksplashRegion : BaseWorktopRegion
    {
        /// <summary>
        /// Passes all geometry to the base region; only the backsplash list is created here.
        /// </summary>
        public BacksplashRegion(Priteza.Datamodel.Regions.Region region, Priteza.Geom2D.Shapes.Area area, List<StreightLine3D> lines3D, Line2DCollection areaLines) : base(region, area, lines3D, areaLines)
        {
            // Starts empty so callers can add pairs without a null check. AreaTypes, LeftSide and
            // RightSide stay null until set.
            Backsplashes = new List<(WorktopRegion, Segment2D)>();
        }


        /// <summary>
        /// Assigned Backsplashes for this region
        /// </summary>
        public List<(WorktopRegion, Segment2D)> Backsplashes
        {
            get; set;
        }


        /// <summary>
        /// If there is a backsplash for the left side, the field contains the attached backsplash
        /// </summary>
        public (WorktopRegion, Segment2D) LeftBacksplash
        {
            // Until set, this holds a default tuple whose Backsplash item is null, so test the
            // item rather than the tuple.
            get; set;
        }

        /// <summary>
        /// If there is a backsplash for the right side, the field contains the attached backsplash
        /// </summary>
        public (WorktopRegion, Segment2D) RightBacksplash
        {
            get; set;
        }

        /// <summary>
        /// Left Worktop
        /// </summary>
        public BaseWorktopRegion LeftSide
        {
            get; set;
        }

        /// <summary>
        /// Right Worktop
        /// </summary>
        public BaseWorktopRegion RightSide
        {
            get; set;
        }

        /// <summary>
        /// Area kinds of the Region
        /// </summary>
        public List<Priteza.Framework.WorktopTileReuseCalculator.TransformHelper.StretchType> AreaTypes
        {
            get; set;
        }

        /// <summary>
        /// {TiledRegion.TilingSchema.MainTile} if exists
        /// </summary>
        public Tile GetTile()
        {
            // Returns null when the region has no tiling attached.
            if (TiledRegion != null)
            {
                return TiledRegion.TilingSchema.MainTile;
            }
            return null;
        }
    }
}
