using Priteza.Datamodel.Regions;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;

namespace Priteza.Datamodel.Priteza.Datamodel.Tiles.Tiling.Snapping
{
    /// <summary>
    /// Base of snap grid calculators: Calculate stores the options and then runs the concrete
    /// PerformCalculation.
    /// </summary>
    internal abstract class TilingGridShell
    {
        /// <summary>
        ///     Create new instance of TileGrid
        /// </summary>
        /// <param name="tiledRegion">TiledRegion for which grid will be calculated</param>
        protected TilingGridShell(TiledRegion tiledRegion)
        {
            TiledRegion = tiledRegion;
        }

        /// <summary>
        /// Set only by the constructor and never replaced.
        /// </summary>
        protected TiledRegion TiledRegion { get; private set; }

        protected bool IncludeCenterPoints { get; private set; }

        protected bool IncludeBoundLines { get; private set; }

        protected bool IncludeCenterLines { get; private set; }

        protected bool ExcludePointsCloseToContour { get; private set; }

        protected bool ConsiderOuterJoint { get; private set; }

        protected AffineTransform RegionInViewMatrix { get; private set; }

        /// <summary>
        /// The options stay stored on the instance after the call, so one instance must not run
        /// concurrent calculations with different options.
        /// </summary>
        public TiledRegionSnapObjects Calculate(AffineTransform matrix, bool includeCenterPoints, bool includeBoundLines,
                                                bool includeCenterLines = false, bool considerOuterJoint = true,
                                                bool excludePointsCloseToContour = true)
        {
            RegionInViewMatrix = matrix;
            IncludeCenterPoints = includeCenterPoints;
            IncludeBoundLines = includeBoundLines;
            IncludeCenterLines = includeCenterLines;

            ConsiderOuterJoint = considerOuterJoint;

            ExcludePointsCloseToContour = excludePointsCloseToContour;

            return PerformCalculation();
        }

        /// <summary>
        ///     Calculate grid based on current parameters.
        ///     Grid is a set of point and lines that will be used as snapping object
        ///     to help user to draw/modify joint layout.
        /// </summary>
        /// <returns>Set of TiledRegion snap objects</returns>
        protected abstract TiledRegionSnapObjects PerformCalculation();
    }
}
