/*
 * Creates a grout-info dimension between two points, gives it the user's dimension font name, size
 * and color, and presets its grout from the tiled surface under its start point. AssignGrout picks
 * the source by view mode: regions of the current wall, regions of the view, or, in output
 * elevations, a 3D pick along the floor span. When no source finds a tiled region, the grout stays
 * null.
 */
using System;

using DralaVan;
using Priteza.Datamodel;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.DraftElements;

namespace ApertureCommands
{
    public class CreateTileSizeDimensionCommand : AddDraftElementCommand
    {
        #region Constructors

        public CreateTileSizeDimensionCommand(AssociatedMode associatedMode, Priteza.Geom2D.Point2D start, Priteza.Geom2D.Point2D end)
        {
            this.Description = CommandsStrings.CREATE_TILE_SIZE_DIMENSION;

            if (associatedMode == null)
            {
                throw new ArgumentNullException("associatedMode");
            }

            // Adding Dimension
            GroutInfoDimension dimension = new GroutInfoDimension(associatedMode, start, end);
            InitializeDimension(dimension);

            this.DraftElement = dimension;

            // Adding Grout
            AssignGrout(dimension);
        }
        #endregion

        private void InitializeDimension(GroutInfoDimension dimension)
        {
            dimension.FontData.Name = Get.PritezaSettings.CurrentUserSettings.DimensionFontName;
            dimension.FontData.Size = Get.PritezaSettings.CurrentUserSettings.DimensionFontSize;
            dimension.FontData.Color = Get.PritezaSettings.CurrentUserSettings.DimensionFontColor;
        }

        #region Grout functions

        /// <summary>
        /// Public and static, so it can fill the grout of any grout-info dimension from its
        /// AssociatedMode and StartPoint; it overwrites dimension.Grout even when the result is
        /// null.
        /// </summary>
        public static void AssignGrout(GroutInfoDimension dimension)
        {
            var viewMode = (Priteza.Framework.UI.ViewModes)dimension.AssociatedMode.ViewMode;

            System.Collections.Generic.List<Priteza.Framework.UI.Auxiliary.RegionInView> regions = null;
            Grout grout = null;

            // Output elevations leave regions null, so only the pick in GetJointForOutputElevation
            // can supply their grout.
            if (viewMode == Priteza.Framework.UI.ViewModes.ElevationView ||
                (viewMode == Priteza.Framework.UI.ViewModes.ViewMode3D && !(dimension.AssociatedMode.Object is Priteza.Datamodel.Architect.Room))) // this mode is for view 3d but on a selected wall
            {
                regions = Priteza.Framework.UI.Auxiliary.RegionInViewShell.GetRegionsInCurrentWall();
            }
            else if (viewMode == Priteza.Framework.UI.ViewModes.OutputElevationView)
            {
                grout = GetJointForOutputElevation(dimension);
            }
            else
            {
                // All remaining view modes read the regions of that view mode.
                regions = Priteza.Framework.UI.Auxiliary.RegionInViewShell.GetRegionsInView(viewMode, null);
            }

            // The null-conditional chain gives null when no tiled region lies under the start
            // point or when that region has no joint settings.
            if (grout == null && regions != null)
            {
                // Suggest the grout of the tiled region under the start point.
                grout = RegionHelpers.FindTiledRegion(regions, dimension.StartPoint)?.JointSettings?.Grout;
            }

            dimension.Grout = grout;
        }

        /// <summary>
        /// Maps the dimension start point onto the floor outline of an output elevation and casts a
        /// pick ray there to find the tiled surface. The X of the start point is read as a distance
        /// along the floor segments laid end to end. Example: with segment lengths 100 and 200 and
        /// X = 150, pos is 100 after the first segment (less than 150) and 300 after the second (at
        /// least 150). So width = 150 - 300 + 200 = 50, and the ray starts 50 units along the
        /// second segment. An X beyond the summed length returns null.
        /// </summary>
        private static Grout GetJointForOutputElevation(GroutInfoDimension groutInfoDimension)
        {
            Priteza.Datamodel.Output.OutputElevationData outputElevationData = groutInfoDimension.AssociatedMode.Object as Priteza.Datamodel.Output.OutputElevationData;
            if (outputElevationData != null)
            {
                // determine the span width to give this method to return a normal grout based on the dimension start point
                var floorSegments = Priteza.Framework.UI.Auxiliary.SideElevationShell.CalculateElevationViewFloorData(outputElevationData.Segments);

                if (floorSegments != null && floorSegments.Count > 0)
                {
                    Priteza.Geom2D.Point2D startpoint = groutInfoDimension.StartPoint;
                    double pos = 0.0;

                    foreach (var floorSegment in floorSegments)
                    {
                        double width = floorSegment.ViewSegment.Length;
                        pos += width;

                        // The first segment whose running end reaches X contains the point; width
                        // becomes the offset from that segment's start.
                        if (pos >= startpoint.X)
                        {
                            width = startpoint.X - pos + width;

                            Priteza.Geom2D.Vector2D v = floorSegment.ViewSegment.Vector;
                            // Normalized so that v * width measures width in drawing units.
                            v.Normalize();
                            Priteza.Geom2D.Point2D p = floorSegment.ViewSegment.P1 + v * width;

                            //// getting the grout line
                            Priteza.Geom3D.Point3D origin = new Priteza.Geom3D.Point3D(p, startpoint.Y);
                            // The ray starts at the floor point lifted to the start point's Y and
                            // points along the in-plane normal of the segment, with a zero third
                            // component.
                            Priteza.Geom3D.Vector3D direction = new Priteza.Geom3D.Vector3D(v.Normal(), 0.0);

                            // execute operation to get the grout
                            var obj = Get.OperationManager.Execute("View3D::object GetPickedObject(Point3D, Vector3D)", origin, direction);
                            // A hit on a tiled region gives its grout. A hit on a single tile
                            // gives its parent tiled region's grout. Any other hit gives no grout.
                            TiledRegion tiledRegion = obj as TiledRegion;
                            if (tiledRegion != null)
                            {
                                return tiledRegion.JointSettings?.Grout;
                            }

                            TileRegion tileRegion = obj as TileRegion;
                            if (tileRegion != null)
                            {
                                return tileRegion.TiledRegion?.JointSettings?.Grout;
                            }

                            // The first segment that reaches X decides the result; later segments
                            // are never tried.
                            return null;
                        }
                        // otherwise continue
                    }
                }
            }

            return null;
        }
        #endregion

        
    } // end of class
} // end of namespace
