/*
 * Snaps the edges of an aperture to the tile grid of the tiled regions around it on its owning
 * construction face, and runs the result as one cumulative command with undo. DoCommand places a
 * probe point just outside each side of the aperture's bounding rectangle. FindTiledRegions finds
 * the tiled region that holds each probe, and for every side that has one, GetTileRange or
 * GetTileRangeVertical gives the tile cell around that edge. The sides are handled in the order
 * left, right, bottom, top on one rectangle that is changed in place, so the right and top results
 * are measured from left and bottom edges that may already have moved. Each accepted change
 * becomes a width, distance, height or mounting height command, and tiling optimization of the
 * aperture halves follows.
 */
using System;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
    /// <summary>
    /// Fit the width and height of aperture, if possible to the construction edges
    /// </summary>
    internal class ApertureFitCommand : ApertureCommand
    {
        /// <summary>
        /// Optional half that supplies the aperture, face and shape. When it is null, DoCommand
        /// works on Get.CurAperture and that aperture's back or front face and full shape.
        /// </summary>
        HalfAperture halfAperture = null;
        #region ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="ApertureFitCommand"/> class.
        /// </summary>
        public ApertureFitCommand(string description, bool fitAllFaces, HalfAperture halfAperture)
            : this(description, fitAllFaces, halfAperture, double.NaN)
        {
        }
        /// <summary>
        /// NaN means no explicit limit, and MaxDistance then falls back to the user setting. The
        /// three-argument constructor always passes NaN.
        /// </summary>
        private double maxDistanceToFit = double.NaN;

        /// <summary>
        /// Initializes a new instance of the <see cref="ApertureFitCommand"/> class.
        /// </summary>
        /// <param name="maxDistanceToFit">Max distance to fit size of aperture to tileGrid</param>
        public ApertureFitCommand(string description, bool fitAllFaces, HalfAperture halfAperture, double maxDistanceToFit)
            : base(description)
        {
            this.FitAllFaces = fitAllFaces;
            this.halfAperture = halfAperture;
            this.maxDistanceToFit = maxDistanceToFit;
        }
        #endregion

        /// <summary>
        /// Max distance to fit
        /// </summary>
        protected double MaxDistance
        {
            get
            {
                // The setting is read on every access, so a command built without an explicit
                // limit follows the user setting current at execution time rather than at
                // construction.
                if (double.IsNaN(this.maxDistanceToFit))
                {
                    return Get.PritezaSettings.CurrentUserSettings.MaxDistanceToFitTileGrid;
                }
                return this.maxDistanceToFit;
            }
        }


        /// <summary>
        /// We should try fit all aperture faces to the tiles
        /// </summary>
        private bool FitAllFaces { get; set; }

        /// <summary>
        /// Perform command.
        /// </summary>
        protected override Command DoCommand()
        {
            Aperture apertureFront = this.halfAperture?.Aperture ?? Get.CurAperture;
            // With a half that has no face, or with no half at all, the back aperturable face is
            // preferred over the front one.
            ConstructionFace owner = this.halfAperture?.Face;
            if (owner == null)
            {
                owner = apertureFront.BackAperturableFace ?? apertureFront.FrontAperturableFace;
            }

            // Without a face there is no main region to search for tiles, so nothing is done.
            if (owner == null)
            {
                return Command.DoNothing;
            }
            else
            {
                // This is the working rectangle that every side branch below moves and resizes in
                // place.
                Priteza.Geom2D.Shapes.Rectangle2D rectangleApertureWall2D = this.halfAperture?.Shape?.GetBounds() ?? apertureFront.Shape.GetBounds();
                Priteza.Geom2D.Shapes.Rectangle2D rectangleApertureWall;
                // This separate copy keeps the pre-fit coordinates, so each edge extra area lookup
                // is done at the aperture's original edge and not at a partly fitted one.
                rectangleApertureWall = new Priteza.Geom2D.Shapes.Rectangle2D(rectangleApertureWall2D.X, rectangleApertureWall2D.Y, rectangleApertureWall2D.Width, rectangleApertureWall2D.Height);
                // These are the face extents that moved edges are clamped to in each branch.
                Priteza.Geom2D.Shapes.Rectangle2D rectangleFaceBounds = owner.Surface.MainRegion.FullArea.GetBounds();
                double offset = 1d;

                // Each probe lies 1 unit outside the middle of one side, so it falls in the region
                // bordering that side and not inside the aperture.
                var leftPoint = new Point2D(rectangleApertureWall2D.MinX - offset, rectangleApertureWall2D.CenterY);
                var rightPoint = new Point2D(rectangleApertureWall2D.MaxX + offset, rectangleApertureWall2D.CenterY);
                var topPoint = new Point2D(rectangleApertureWall2D.CenterX, rectangleApertureWall2D.MaxY + offset);
                var bottomPoint = new Point2D(rectangleApertureWall2D.CenterX, rectangleApertureWall2D.MinY - offset);

                TiledRegion left = null;
                TiledRegion right = null;
                TiledRegion top = null;
                TiledRegion bottom = null;
                // A side whose probe lies in no qualifying tiled region stays null, its branch
                // below is skipped, and that edge is left unchanged.
                FindTiledRegions(owner.Surface.MainRegion, leftPoint, rightPoint, topPoint, bottomPoint, out left, out right, out top, out bottom);

                Priteza.Framework.Command.CumulativeCommand commandCumulative = new Priteza.Framework.Command.CumulativeCommand(this.Description);

                if (left != null)
                {
                    // The tile pitch including the joint, together with the inner joint width,
                    // defines the grid cells that GetTileRange lays out around the region's start
                    // point.
                    float tileSizeLeft = left.SizeOfRotatedTileWithJoints.Width;
                    double jointLeft = left.JointSettings.CalculateInnerJoint(left.TilingSchema.MainTile);

                    // Item1 is the lower X end and Item2 the upper X end of the tile cell that
                    // contains the left edge, each pulled in by half a joint.
                    Tuple<double, double> positionLeft = GetTileRange(left, rectangleApertureWall2D.MinX, jointLeft, tileSizeLeft);
                    var leftXPositionValue = positionLeft.Item1;
                    var leftXPositionValueCanBeUsed = positionLeft.Item2;

                    // When the edge lies in an edge extra area, that area's Depth plus one joint
                    // is subtracted from the target below, so the edge lands that much further
                    // left.
                    var edgeExtraAreaLeft = FindEdgeExtraArea(owner, rectangleApertureWall.MinX, rectangleApertureWall.CenterY);
                    // This is the tile size without its joint. Half of it is the threshold between
                    // cutting back to the next tile and extending to the start of the current one.
                    var removedTilesSize = tileSizeLeft - jointLeft;
                    var leftDistance = rectangleApertureWall2D.MinX - leftXPositionValue;
                    var newDistance = rectangleApertureWall2D.MinX;

                    var offsetLeft = edgeExtraAreaLeft == null ? 0d : edgeExtraAreaLeft.Depth + jointLeft;
                    // Take a grid start X of 0, tile 300 and joint 4. A left edge at 1000 lies in
                    // cell (752, 1048), and leftDistance 248 exceeds 148, so the edge moves right
                    // to 1048 + 4 = 1052. A left edge at 800 has leftDistance 48 and extends to
                    // 752. The width test works out to MaxX being beyond Item2.
                    if (leftDistance > removedTilesSize / 2d && rectangleApertureWall2D.Width > removedTilesSize - leftDistance)
                    {
                        newDistance = leftXPositionValueCanBeUsed + jointLeft - offsetLeft;
                    }
                    else
                    {
                        newDistance = leftXPositionValue - offsetLeft;
                    }

                    // Unless FitAllFaces is set, a side moves only when the shift stays within
                    // MaxDistance. Otherwise it keeps its position and adds no command.
                    if (this.FitAllFaces || Math.Abs(rectangleApertureWall2D.MinX - newDistance) <= this.MaxDistance)
                    {
                        // The edge is clamped to the face's left bound. The width then grows by
                        // however far the edge moved left, a negative amount when it moved right,
                        // so MaxX stays where it was.
                        newDistance = Math.Max(rectangleFaceBounds.MinX, newDistance);
                        var newWidth = rectangleApertureWall2D.MinX - newDistance;
                        rectangleApertureWall2D.X = newDistance;
                        rectangleApertureWall2D.Width += newWidth;

                        // When a right side exists, its branch emits the width instead, already
                        // including this change, so only one width command is added.
                        if (right == null)
                        {
                            commandCumulative.Add(new ApertureWidthCommand("SetWidth", rectangleApertureWall2D.Width, null));
                        }

                        // The distance command receives the new left edge X.
                        commandCumulative.Add(new ApertureDistanceCommand("SetDistance", newDistance, null));
                    }
                }
                // Here MinX is the already fitted left edge, so the width computed below reflects
                // both sides.
                if (right != null)
                {
                    float tileSizeLeft = right.SizeOfRotatedTileWithJoints.Width;
                    double jointLeft = right.JointSettings.CalculateInnerJoint(right.TilingSchema.MainTile);

                    Tuple<double, double> positionLeft = GetTileRange(right, rectangleApertureWall2D.MaxX, jointLeft, tileSizeLeft);
                    var leftXPositionValue = positionLeft.Item1;
                    var leftXPositionValueCanBeUsed = positionLeft.Item2;

                    var edgeExtraAreaRight = FindEdgeExtraArea(owner, rectangleApertureWall.MaxX, rectangleApertureWall.CenterY);
                    var removedTilesSize = tileSizeLeft - jointLeft;
                    // This is how far the right edge lies past the lower end of its tile cell.
                    var leftDistance = rectangleApertureWall2D.MaxX - leftXPositionValue;
                    var newWidth = rectangleApertureWall2D.Width;

                    // The offset is added, so an edge extra area pushes the right edge further
                    // right by its depth plus one joint.
                    var offsetLeft = edgeExtraAreaRight == null ? 0d : edgeExtraAreaRight.Depth + jointLeft;
                    // Using the same grid, a right edge at 800 has distance 48, which is under
                    // 148, so it pulls back to 752 − 4 = 748, the upper end of the previous cell.
                    // A right edge at 1000 has distance 248 and extends to 1048. The second test
                    // requires the cell's lower end to lie right of MinX.
                    if (leftDistance < removedTilesSize / 2d && leftDistance < rectangleApertureWall2D.Width)
                    {
                        newWidth = leftXPositionValue - jointLeft + offsetLeft;
                    }
                    else
                    {
                        newWidth = leftXPositionValueCanBeUsed + offsetLeft;
                    }

                    // This turns the target X of the right edge into a width measured from MinX.
                    newWidth -= rectangleApertureWall2D.MinX;
                    if (this.FitAllFaces || Math.Abs(rectangleApertureWall2D.Width - newWidth) <= this.MaxDistance)
                    {
                        rectangleApertureWall2D.Width = newWidth;
                        // This keeps MaxX from passing the face's right bound.
                        if (rectangleApertureWall2D.MaxX > rectangleFaceBounds.MaxX)
                        {
                            rectangleApertureWall2D.Width = rectangleFaceBounds.MaxX - rectangleApertureWall2D.MinX;
                        }

                        commandCumulative.Add(new ApertureWidthCommand("SetWidth", rectangleApertureWall2D.Width, null));
                    }
                }
                // This is the vertical counterpart of the left branch: Y takes the place of X,
                // height takes the place of width, and the bottom edge becomes the mounting
                // height.
                if (bottom != null)
                {
                    float tileSizeBottom = bottom.SizeOfRotatedTileWithJoints.Height;
                    double jointBottom = bottom.JointSettings.CalculateInnerJoint(bottom.TilingSchema.MainTile);

                    // Item1 is the lower Y end and Item2 the upper one, even though
                    // GetTileRangeVertical calls them top and bottom.
                    Tuple<double, double> pointBottom = GetTileRangeVertical(bottom, rectangleApertureWall2D.MinY, jointBottom, tileSizeBottom);
                    var bottomYPositionValue = pointBottom.Item1;
                    var bottomYPositionValueCanBeUsed = pointBottom.Item2;

                    var edgeExtraAreaBottom = FindEdgeExtraArea(owner, rectangleApertureWall.CenterX, rectangleApertureWall.MinY);
                    var removedTilesSize = tileSizeBottom - jointBottom;
                    var bottomDistance = rectangleApertureWall2D.MinY - bottomYPositionValue;
                    var newDistance = rectangleApertureWall2D.MinY;

                    var offsetBottom = edgeExtraAreaBottom == null ? 0d : edgeExtraAreaBottom.Depth + jointBottom;
                    // As on the left side, past half a tile and with MaxY beyond Item2 the bottom
                    // edge moves up to the next cell. Otherwise it drops to the lower end of the
                    // current cell, less any edge extra area offset.
                    if (bottomDistance > removedTilesSize / 2d && rectangleApertureWall2D.Height > removedTilesSize - bottomDistance)
                    {
                        newDistance = bottomYPositionValueCanBeUsed + jointBottom - offsetBottom;
                    }
                    else
                    {
                        newDistance = bottomYPositionValue - offsetBottom;
                    }

                    if (this.FitAllFaces || Math.Abs(rectangleApertureWall2D.MinY - newDistance) <= this.MaxDistance)
                    {
                        // After clamping to the face's MinY, the height grows by the downward
                        // move, so MaxY is kept.
                        newDistance = Math.Max(rectangleFaceBounds.MinY, newDistance);
                        var newHeight = rectangleApertureWall2D.MinY - newDistance;
                        rectangleApertureWall2D.Y = newDistance;
                        rectangleApertureWall2D.Height += newHeight;

                        // When a top side exists, its branch emits the height including this
                        // change.
                        if (top == null)
                        {
                            commandCumulative.Add(new ApertureHeightCommand("SetHeight", rectangleApertureWall2D.Height));
                        }

                        // The mounting height command receives the new bottom Y.
                        commandCumulative.Add(new ApertureMountingHeightCommand("SetMH", newDistance));
                    }
                }
                // This is the top counterpart of the right branch, and it measures height from the
                // bottom edge that may have been fitted above.
                if (top != null)
                {
                    float tileSizeBottom = top.SizeOfRotatedTileWithJoints.Height;
                    double jointBottom = top.JointSettings.CalculateInnerJoint(top.TilingSchema.MainTile);

                    Tuple<double, double> pointBottom = GetTileRangeVertical(top, rectangleApertureWall2D.MaxY, jointBottom, tileSizeBottom);
                    var bottomYPositionValue = pointBottom.Item1;
                    var bottomYPositionValueCanBeUsed = pointBottom.Item2;

                    var edgeExtraAreaBottom = FindEdgeExtraArea(owner, rectangleApertureWall.CenterX, rectangleApertureWall.MaxY);
                    var removedTilesSize = tileSizeBottom - jointBottom;
                    var bottomDistance = rectangleApertureWall2D.MaxY - bottomYPositionValue;
                    var newHeight = rectangleApertureWall2D.Height;

                    var offsetBottom = edgeExtraAreaBottom == null ? 0d : edgeExtraAreaBottom.Depth + jointBottom;
                    if (bottomDistance < removedTilesSize / 2d && bottomDistance < rectangleApertureWall2D.Height)
                    {
                        newHeight = bottomYPositionValue - jointBottom + offsetBottom;
                    }
                    else
                    {
                        newHeight = bottomYPositionValueCanBeUsed + offsetBottom;
                    }

                    // This turns the target top Y into a height measured from the current MinY.
                    newHeight -= rectangleApertureWall2D.MinY;
                    if (this.FitAllFaces || Math.Abs(rectangleApertureWall2D.Height - newHeight) <= this.MaxDistance)
                    {
                        rectangleApertureWall2D.Height = newHeight;
                        if (rectangleApertureWall2D.MaxY > rectangleFaceBounds.MaxY)
                        {
                            rectangleApertureWall2D.Height = rectangleFaceBounds.MaxY - rectangleApertureWall2D.MinY;
                        }

                        // This passes the clamped height set just above it.
                        commandCumulative.Add(new ApertureHeightCommand("SetHeight", rectangleApertureWall2D.Height));
                    }
                }

                // Selection and tiling optimization are added only when at least one side produced
                // a change.
                if (commandCumulative.Commands.Count > 0)
                {
                    if (apertureFront != Get.CurAperture)
                    {
                        commandCumulative.Insert(new ApertureSelectCommand2(apertureFront));
                    }

                    // Tiling is re-optimized only for halves whose aperturable face belongs to the
                    // current room.
                    if (apertureFront.BackHalf != null)
                    {
                        if (apertureFront.BackAperturableFace?.Room == Get.CurRoom)
                        {
                            commandCumulative.Add(new OptimizeTilingCommand(apertureFront.BackHalf));
                        }
                    }

                    if (apertureFront.FrontHalf != null)
                    {
                        if (apertureFront.FrontAperturableFace?.Room == Get.CurRoom)
                        {
                            commandCumulative.Add(new OptimizeTilingCommand(apertureFront.FrontHalf));
                        }
                    }
                }

                // This is invoked even when no sub-command was added.
                return commandCumulative.InvokeWithUndo(true);
            }
        }

        #region Tile grid helper methods

        /// <summary>
        /// For each probe, this picks the first region in RegionsInHiererhy order whose area
        /// contains it. All four outputs stay null when mainRegion is null, and any output with no
        /// matching region also stays null.
        /// </summary>
        internal static void FindTiledRegions(MainRegion mainRegion, Point2D leftPoint, Point2D rightPoint, Point2D topPoint, Point2D bottomPoint, out TiledRegion left, out TiledRegion right, out TiledRegion top, out TiledRegion bottom)
        {
            left = null;
            right = null;
            top = null;
            bottom = null;
            if (mainRegion == null)
            {
                return;
            }

            foreach (Region region in mainRegion.RegionsInHiererhy)
            {
                var tiledRegion = region as TiledRegion;
                // A region without an area or without tiles provides no grid.
                if (tiledRegion?.Area == null || tiledRegion.TileRegions.Count == 0)
                {
                    continue;
                }

                var size = tiledRegion.TileSize;
                var rotatedSize = tiledRegion.SizeOfRotatedTileWithJoints;
                // A region is kept only if its tile width matches the rotated size's width or
                // height within 1 unit. Other regions are skipped.
                if (Math.Abs(size.Width - rotatedSize.Width) >= 1.0f &&
                    Math.Abs(size.Width - rotatedSize.Height) >= 1.0f)
                {
                    continue;
                }

                // The null checks keep the first match for each side, so a region later in the
                // hierarchy never replaces it.
                if (left == null && tiledRegion.Area.Contains(leftPoint))
                {
                    left = tiledRegion;
                }

                if (right == null && tiledRegion.Area.Contains(rightPoint))
                {
                    right = tiledRegion;
                }

                if (top == null && tiledRegion.Area.Contains(topPoint))
                {
                    top = tiledRegion;
                }

                if (bottom == null && tiledRegion.Area.Contains(bottomPoint))
                {
                    bottom = tiledRegion;
                }

                // Scanning stops once all four sides have a region.
                if (left != null && right != null && top != null && bottom != null)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Returns the first extra area containing (x, y). The result is null when that area is not
        /// an EdgeExtraArea, when no area contains the point, or when the face, surface, main
        /// region or list is null.
        /// </summary>
        internal static EdgeExtraArea FindEdgeExtraArea(ConstructionFace face, double x, double y)
        {
            return face?.Surface?.MainRegion?.ExtraAreas?.Find(extraArea => extraArea.Area.Contains(new Point2D(x, y))) as EdgeExtraArea;
        }

        /// <summary>
        /// Calculate the best position for start new aperture on tileGrid
        /// </summary>
        /// <param name="tiledRegion">TiledRegion</param>
        /// <param name="positionOnX">PositionOnX</param>
        /// <param name="jointSizeMm">JointSize in mm</param>
        internal static Tuple<double, double> GetTileRange(TiledRegion tiledRegion, double positionOnX, double jointSizeMm, double tileSize)
        {
            // A null region gives a null result, and ComputeTileRange also returns null for a NaN
            // starting point.
            if (tiledRegion == null)
            {
                return null;
            }

            return ComputeTileRange(tiledRegion.StartingPoint, positionOnX, jointSizeMm, tileSize);
        }

        /// <summary>
        /// Calculate the best position for start new aperture on tileGrid
        /// </summary>
        /// <param name="point">Start position of tiling grid</param>
        /// <param name="positionOnX">PositionOnX</param>
        /// <param name="jointSizeMm">JointSize in mm</param>
        internal static Tuple<double, double> ComputeTileRange(Point2D point, double positionOnX, double jointSizeMm, double tileSize)
        {
            var tiledRegionStartPosition = point;
            if (Point2D.IsNaN(tiledRegionStartPosition))
            {
                return null;
            }

            // Cells are tileSize wide and centred on the grid start point, so the start cell runs
            // from X − size/2 to X + size/2.
            var left = tiledRegionStartPosition.X - tileSize / 2d;
            var right = tiledRegionStartPosition.X + tileSize / 2d;

            // Outside the start cell, whole cells are stepped off using a truncated count. With
            // start 0, tile 300 and position 1000, the count is (int)(850/300) = 2 and the cell is
            // 750 to 1050. A position of −1000 gives −1050 to −750.
            if (positionOnX < left)
            {
                var tilesCount = (int)((left - positionOnX) / tileSize);
                right = left - tileSize * tilesCount;
                left = right - tileSize;
            }
            else if (positionOnX > right)
            {
                var tilesCount = (int)((positionOnX - right) / tileSize);
                left = right + tileSize * tilesCount;
                right = left + tileSize;
            }

            // Both ends are pulled in by half a joint, so with joint 4 the cell 750 to 1050 is
            // returned as (752, 1048).
            right -= jointSizeMm / 2d;
            left += jointSizeMm / 2d;

            return new Tuple<double, double>(left, right);
        }

        /// <summary>
        /// Calculate the best position for start new aperture on tileGrid
        /// </summary>
        /// <param name="tiledRegion">TiledRegion</param>
        /// <param name="positionOnY">PositionOnY</param>
        /// <param name="jointSizeMm">JointSize in mm</param>
        internal static Tuple<double, double> GetTileRangeVertical(TiledRegion tiledRegion, double positionOnY, double jointSizeMm, double tileSize)
        {
            if (tiledRegion == null)
            {
                return null;
            }

            // This uses the same stepping as ComputeTileRange, applied along Y. The value named
            // top holds the lower Y bound and bottom holds the upper one.
            var tiledRegionStartPosition = tiledRegion.StartingPoint;
            var top = tiledRegionStartPosition.Y - tileSize / 2d;
            var bottom = tiledRegionStartPosition.Y + tileSize / 2d;

            if (positionOnY < top)
            {
                var tilesCount = (int)((top - positionOnY) / tileSize);
                bottom = top - tileSize * tilesCount;
                top = bottom - tileSize;
            }
            else if (positionOnY > bottom)
            {
                var tilesCount = (int)((positionOnY - bottom) / tileSize);
                top = bottom + tileSize * tilesCount;
                bottom = top + tileSize;
            }

            bottom -= jointSizeMm / 2d;
            top += jointSizeMm / 2d;

            return new Tuple<double, double>(top, bottom);
        }

        #endregion
    }
}
