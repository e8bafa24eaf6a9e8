/*
 * Creates a tile-size dimension and fills its two values from the tile under it. The constructor
 * builds the TileSizeDimension, gives it the user's default dimension font, stores it as the
 * element to add and calls UpdateSizeValues. UpdateSizeValues chooses how to locate a tile region
 * from the mode's view mode. It then writes the width and height of that region's rotated tile
 * area into Value1 and Value2, or NaN for both when no region is found. In side elevations the
 * region comes from a 3D pick in PickTileRegionInElevation instead of a region lookup.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.Output;
using Priteza.Framework.DraftElements;
using static Priteza.Framework.Get;
using Priteza.Framework.Settings;
using Priteza.Framework.UI;
using System.Collections.Generic;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
    public class CreateTileSizeDimensionCommand2 : AddDraftElementCommand
    {
        public CreateTileSizeDimensionCommand2(AssociatedMode associatedMode, Point2D startPoint, Point2D endPoint)
        {
            base.Description = DralaVan.CommandsStrings.CREATE_TILE_SIZE_DIMENSION;
            if (associatedMode == null)
            {
                throw new System.ArgumentNullException("associatedMode");
            }
            TileSizeDimension tileSizeDimension = new TileSizeDimension(associatedMode, startPoint, endPoint);
            this.ApplyDefaultFont(tileSizeDimension);
            DraftElement = tileSizeDimension;
            UpdateSizeValues(tileSizeDimension);
        }

        /// <summary>
        /// Copies the name, size and color from the current user's dimension font settings onto the
        /// new dimension.
        /// </summary>
        private void ApplyDefaultFont(TileSizeDimension dimension)
        {
            dimension.FontData.Name = Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.DimensionFontName;
            dimension.FontData.Size = Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.DimensionFontSize;
            dimension.FontData.Color = Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.DimensionFontColor;
        }

        /// <summary>
        /// Public and static, so the values can be recomputed for an existing dimension; it reads
        /// only the view state and overwrites Value1 and Value2.
        /// </summary>
        public static void UpdateSizeValues(TileSizeDimension dimension)
        {
            ViewModes viewMode = (ViewModes)dimension.AssociatedMode.ViewMode;
            List<RegionInView> list = null;
            TileRegion tileRegion = null;
            // Floor plans, and preview views whose object is not a Room, search the regions of the
            // current wall; side elevations use the 3D pick; every other view mode searches the
            // regions of that view.
            if (viewMode == ViewModes.FloorPlanView || (viewMode == ViewModes.PreviewView && !(dimension.AssociatedMode.Object is Room)))
            {
                list = RegionInViewShell.GetRegionsInCurrentWall();
            }
            else if (viewMode == ViewModes.SideElevationView)
            {
                tileRegion = PickTileRegionInElevation(dimension);
            }
            else
            {
                list = RegionInViewShell.GetRegionsInView(viewMode, null);
            }
            // The point lookup runs only for the list branches; in a side elevation list stays
            // null, so a failed pick is not retried here.
            if (tileRegion == null && list != null)
            {
                tileRegion = RegionHelpers.FindTileRegionInViews(list, dimension.StartPoint);
            }
            // NaN marks "no tile found" for both values.
            double value = double.NaN;
            double value2 = double.NaN;
            if (tileRegion != null)
            {
                // Value1 is the width and Value2 the height of the bounding rectangle of the
                // rotated tile area.
                RectangularShape rectangularShape = (RectangularShape)RegionHelpers.GetTileRotatedArea(tileRegion).GetBounds();
                value = rectangularShape.Width;
                value2 = rectangularShape.Height;
            }
            dimension.Value1 = value;
            dimension.Value2 = value2;
        }

        /// <summary>
        /// Maps the dimension's start point from unrolled elevation coordinates back onto a wall
        /// segment and picks the object there. X runs along the segments laid end to end, and Y is
        /// passed with the segment point to build the 3D point. Returns null when the mode object
        /// is not OutputElevationData, when there is no segment data, when X lies past the last
        /// segment, or when the picked object is not a TileRegion.
        /// </summary>
        private static Priteza.Datamodel.Regions.TileRegion PickTileRegionInElevation(TileSizeDimension dimension)
        {
            OutputElevationData outputElevationData = dimension.AssociatedMode.Object as OutputElevationData;
            if (outputElevationData != null)
            {
                List<ElevationViewFloorDataItem> list = SideElevationShell.CalculateElevationViewFloorData(outputElevationData.Segments);
                if (list != null && list.Count > 0)
                {
                    Point2D startPoint = dimension.StartPoint;
                    double num = 0.0;
                    foreach (ElevationViewFloorDataItem current in list)
                    {
                        double length = current.ViewSegment.Length;
                        num += length;
                        // The first segment whose cumulative end reaches X contains the point.
                        if (num >= startPoint.X)
                        {
                            // The offset within this segment is X minus the length of all earlier
                            // segments. For segments of 300 and 200 and X = 400, num is 500 here
                            // and length = 400 - 500 + 200 = 100, so the point lies 100 along the
                            // second segment from P1.
                            length = startPoint.X - num + length;
                            Priteza.Geom2D.Vector2D dirVector = ((StreightLine2D)current.ViewSegment).Vector;
                            dirVector.Normalize();
                            Point2D point2D = ((StreightLine2D)current.ViewSegment).P1 + dirVector * length;
                            Priteza.Geom3D.Point3D point = new Priteza.Geom3D.Point3D(point2D, startPoint.Y);
                            // The pick direction is perpendicular to the segment, taken from the
                            // normal of its direction, with no third-axis component.
                            Priteza.Geom3D.Vector3D dir = new Priteza.Geom3D.Vector3D(dirVector.Normal(), 0.0);
                            return Priteza.Framework.Get.OperationManager.Execute("View3D::object GetPickedObject(Point3D, Vector3D)", new object[]
                            {
                                point,
                                dir
                            }) as TileRegion;
                        }
                    }
                }
            }
            return null;
        }
    }
}
