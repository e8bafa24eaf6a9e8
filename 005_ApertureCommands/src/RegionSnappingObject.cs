using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Framework;
using Priteza.Framework.TileSnapping;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Snaping;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace ApertureCommands
{
    /// <summary>
    /// Class that implements snapping to all existing regions.
    /// </summary>
    public sealed class RegionSnappingObject : SnappingObject
    {
        private readonly Dictionary<Region, Contour> contours;

        /// <summary>
        /// Constructor.
        /// </summary>
        public RegionSnappingObject()
        {
            // Contours are captured once, when the object is built, so regions added or changed
            // later are not snapped to until a new instance is made.
            this.contours = new Dictionary<Region, Contour>();
            this.FillContours();
        }

        private void FillContours()
        {
            List<Region> regions = new List<Region>();
            // With no current room, the contour map stays empty and every snap returns NaN.
            if (Get.CurRoom == null)
            {
                return;
            }

            foreach (var surface in Get.CurRoom.AllSurfaces)
            {
                foreach (var region in surface.MainRegion.RegionsInHiererhy)
                {
                    // Main and connection regions are skipped, so only user-placed regions are
                    // offered as snap targets.
                    if (!(region is MainRegion) && !(region is ConnectionRegion))
                    {
                        regions.Add(region);
                    }
                }
            }

            foreach (var region in regions)
            {
                // Dictionary.Add throws if a region appears twice in the hierarchy walk.
                this.contours.Add(region, Contours.GetRegionContour(region));
            }
        }

        /// <summary>
        /// Calculates snapping for the specified region.
        /// </summary>
        /// <param name="region">
        /// Region to snap to.
        /// </param>
        /// <param name="startPoint">
        /// Start point to calculate snapping for.
        /// </param>
        /// <returns>
        /// Snapped point.
        /// </returns>
        public Point2D SnapToRegion(Region region, Point2D startPoint)
        {
            // The snap tolerance is scaled from the point's 3D position on the surface, so it
            // follows the current view scale.
            double snapDist = TileSnappingHelper.Instance.GetScaledDistanceToOptiPoint(
                region.Surface.TransformTo3D(startPoint));
            var translatedP = startPoint;
            Contour contour;
            if (this.contours.ContainsKey(region))
            {
                contour = this.contours[region];
            }
            else
            {
                // NaN tells callers that the region has no cached contour, so no snap happened.
                return Point2D.NaN;
            }

            SnapEntity se;
            return contour.Transform(translatedP, snapDist, out se);
        }

        /// <summary>
        /// Returns point of the region's contour that is nearest to the specified point.
        /// </summary>
        /// <param name="point">
        /// Point to transform.
        /// </param>
        /// <param name="snapDistance">
        /// Snap distance.
        /// </param>
        /// <param name="snapEntity">
        /// Snap entity resut. Can be null.
        /// </param>
        /// <returns>
        /// Nearest point.
        /// </returns>
        public override Point2D Transform(Point2D point, double snapDistance, out SnapEntity snapEntity)
        {
            // General snapping is switched off here (SupportedSnapModes is None); only
            // SnapToRegion gives a result.
            snapEntity = null;
            return Point2D.NaN;
        }

        /// <summary>
        /// Performs lines snapping. 
        /// </summary>
        /// <param name="lines">
        /// Lines collection.
        /// </param>
        /// <param name="snapDistance">
        /// Snap distance.
        /// </param>
        /// <param name="wasSnapAlreadyPerformed">
        /// Specifies whether 2d snap was already performed or not.
        /// </param>
        /// <param name="snapEntity">
        /// Snap entity result. Can be null.
        /// </param>
        /// <returns>
        /// Nearest point.
        /// </returns>
        public override Vector3D SnapLines(Line2DCollection lines, double snapDistance, bool wasSnapAlreadyPerformed, out SnapEntity snapEntity)
        {
            snapEntity = null;
            return Vector3D.NaN;
        }

        /// <summary>
        /// Gets supported snap modes.
        /// </summary>
        public override ToolSnapModes SupportedSnapModes
        {
            get
            {
                return ToolSnapModes.none;
            }
        }

        /// <summary>
        /// Gets intersection points of contours that snap operator contains.
        /// </summary>
        /// <param name="snapPoint">
        /// Snapping point.
        /// </param>
        /// <param name="line">
        /// Some line.
        /// </param>
        /// <param name="snapDistance">
        /// Snapping distance.
        /// </param>
        /// <returns>
        /// Collection of the intersection points.
        /// </returns>
        public override Point2DCollection GetIntersectionPoints(Point2D snapPoint, Line2D line, double snapDistance)
        {
            return null;
        }
    }
}
