/*
 * Snaps a mural's sides onto the joint lines of the tiled floor beside them. DoCommand finds the
 * sides of the current mural that are not fully connected, and FindAdjacentTiledRegions pairs each
 * of them with a grid-aligned floor region just outside it and the lowest tiled region on that
 * side's face. CalculateFitAdjustments uses GetDistancesToGridLines to turn these pairs into
 * shifts along the mural's X and Y axes and a new width and thickness, where NaN means no change.
 * The resulting move and resize commands run as one undoable cumulative command that ends with a
 * tiling optimisation.
 */
using System;
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.UI;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace ApertureCommands
{
    public class FitMuralToTileGridCommand : MuralCommandBase2
    {
        /// <summary>
        /// This mural is placed if it is not already current and is re-tiled at the end, while the
        /// measurements in DoCommand are taken from Get.CurMural.
        /// </summary>
        private StandardMural targetMural;

        public FitMuralToTileGridCommand(StandardMural mural)
            : base(CommandsStrings.FIT_TO_TILE_GRID_ON_FLOOR)
        {
            if (mural == null)
            {
                throw new ArgumentNullException("mural");
            }
            targetMural = mural;
        }

        /// <summary>
        /// User setting, read on each access: a side snaps only when its nearer joint line is
        /// closer than this distance.
        /// </summary>
        private double MaxDistanceToFit => Get.PritezaSettings.CurrentUserSettings.MaxDistanceToFitTileGrid;

        protected override Command DoCommand()
        {
            StandardMural standardMural = (StandardMural)Get.CurMural;
            // A side whose main region is fully connected is left out of the floor-region search
            // below.
            bool backConnected = standardMural.BackSide.Surface.MainRegion.IsFullConnected();
            bool frontConnected = standardMural.FrontSide.Surface.MainRegion.IsFullConnected();
            bool leftConnected = standardMural.LeftSide.Surface.MainRegion.IsFullConnected();
            bool rightConnected = standardMural.RightSide.Surface.MainRegion.IsFullConnected();
            CumulativeCommand cumulativeCommand = new CumulativeCommand(base.Description);
            List<Tuple<TiledRegion, TiledRegion>> adjacentRegions = FindAdjacentTiledRegions(standardMural, !leftConnected, !rightConnected, !backConnected, !frontConnected);
            // Null means every side is fully connected, so there is nothing to fit and the command
            // does nothing.
            if (adjacentRegions == null || adjacentRegions.Count != 4)
            {
                return Command.DoNothing;
            }
            Vector2D shift = Vector2D.Zero;
            // The items are shiftX, shiftY, new width and new thickness, and each is NaN when its
            // side gives no fit.
            Tuple<double, double, double, double> adjustments = CalculateFitAdjustments(standardMural, adjacentRegions);
            if (adjacentRegions[0].Item1 != null && !double.IsNaN(adjustments.Item1))
            {
                // shiftX is a distance along the mural's own X axis, turned here into a world
                // vector through its 2D matrix; the Y shift below is added the same way.
                shift = standardMural.GetMatrix2D().Transform(Vector2D.OrtX) * adjustments.Item1;
            }
            if (adjacentRegions[2].Item1 != null && !double.IsNaN(adjustments.Item2))
            {
                shift += standardMural.GetMatrix2D().Transform(Vector2D.OrtY) * adjustments.Item2;
            }
            if (!shift.IsZero())
            {
                Vector3D translate = new Vector3D(shift, 0.0);
                cumulativeCommand.Add(new TranslateElementsCommand("TranslateMural", new List<RoomElement> { standardMural }, translate, WorkModes.Move));
            }
            if (!double.IsNaN(adjustments.Item3))
            {
                cumulativeCommand.Add(new SetWidthCommand("SetWidth", standardMural, adjustments.Item3));
            }
            if (!double.IsNaN(adjustments.Item4))
            {
                cumulativeCommand.Add(new SetThicknessCommand("SetThickness", standardMural, adjustments.Item4));
            }
            // The place and optimise steps are added only when some geometry changed, and the
            // place command is inserted ahead of the move and resize commands.
            if (cumulativeCommand.Commands.Count > 0)
            {
                if (targetMural != Get.CurMural)
                {
                    cumulativeCommand.Insert(new PlaceMuralCommand(targetMural));
                }
                cumulativeCommand.Add(new OptimizeTilingCommand(targetMural));
            }
            // An empty cumulative command is still invoked, so the result is the undo returned by
            // InvokeWithUndo in every case.
            return cumulativeCommand.InvokeWithUndo(withAnnulation: true);
        }

        /// <summary>
        /// Returns null when no side is to be checked; otherwise it returns four (floor region,
        /// wall region) pairs in the fixed order left, right, back, front, with nulls for sides not
        /// checked or not found. CalculateFitAdjustments reads the pairs by that index.
        /// </summary>
        private List<Tuple<TiledRegion, TiledRegion>> FindAdjacentTiledRegions(StandardMural mural, bool checkLeft, bool checkRight, bool checkBack, bool checkFront)
        {
            TiledRegion leftFloorRegion = null;
            TiledRegion rightFloorRegion = null;
            TiledRegion backFloorRegion = null;
            TiledRegion frontFloorRegion = null;
            if (!checkLeft && !checkRight && !checkBack && !checkFront)
            {
                return null;
            }
            Vector2D xAxis = mural.GetMatrix2D().Transform(Vector2D.OrtX);
            Vector2D yAxis = -xAxis.Normal();
            Point2D origin = mural.GlobalConnector.Location.ToPointXY();
            // Probe points start from the middle of each side. With width 100 and thickness 20,
            // the back middle is origin + 50·X, the left middle is origin + 10·Y, the front middle
            // lies 20·Y beyond the back middle and the right middle lies 100·X beyond the left
            // middle.
            Point2D backMiddle = origin + mural.Width / 2.0 * xAxis;
            Point2D leftMiddle = origin + mural.Thickness / 2.0 * yAxis;
            Point2D frontMiddle = backMiddle + mural.Thickness * yAxis;
            Point2D rightMiddle = leftMiddle + mural.Width * xAxis;
            double rotationZ = mural.GlobalConnector.RotationZ;
            // Each probe lies 5 units outside its side's middle, so it falls in the floor next to
            // that side rather than under the mural.
            double probeOffset = 5.0;
            Point2D leftProbe = (checkLeft ? (leftMiddle - probeOffset * xAxis) : Point2D.NaN);
            Point2D rightProbe = (checkRight ? (rightMiddle + probeOffset * xAxis) : Point2D.NaN);
            Point2D backProbe = (checkBack ? (backMiddle - probeOffset * yAxis) : Point2D.NaN);
            Point2D frontProbe = (checkFront ? (frontMiddle + probeOffset * yAxis) : Point2D.NaN);
            TiledRegion leftWallRegion;
            TiledRegion rightWallRegion;
            TiledRegion backWallRegion;
            TiledRegion frontWallRegion;
            // Only floor regions that are tiled and hold tiles are candidates, and the first one
            // that contains a probe is kept for that side.
            foreach (Region region in ((ContainerRegion)Get.CurRoom.Floor.TopFace.Surface.MainRegion).RegionsInHiererhy)
            {
                TiledRegion floorRegion = region as TiledRegion;
                if (floorRegion?.Area == null || floorRegion.TileRegions.Count == 0)
                {
                    continue;
                }
                double tileAngle = floorRegion.TileGridAngle + floorRegion.TilingSchema.TileAngle;
                double axisCosine = Math.Abs(Vector2D.OrtX.Rotate(tileAngle) * xAxis);
                // A region is used only if its tile grid runs parallel or perpendicular to the
                // mural's X axis, with |cos| near 0 or 1; a grid at 45° gives about 0.707 and is
                // skipped.
                if (axisCosine < 1E-06 || Math.Abs(axisCosine - 1.0) < 1E-06)
                {
                    if (checkLeft && leftFloorRegion == null && floorRegion.Area.Contains(leftProbe))
                    {
                        leftFloorRegion = floorRegion;
                    }
                    if (checkRight && rightFloorRegion == null && floorRegion.Area.Contains(rightProbe))
                    {
                        rightFloorRegion = floorRegion;
                    }
                    if (checkBack && backFloorRegion == null && floorRegion.Area.Contains(backProbe))
                    {
                        backFloorRegion = floorRegion;
                    }
                    if (checkFront && frontFloorRegion == null && floorRegion.Area.Contains(frontProbe))
                    {
                        frontFloorRegion = floorRegion;
                    }
                    // Scanning stops once every requested side has a region.
                    if ((!checkLeft || leftFloorRegion != null) && (!checkRight || rightFloorRegion != null) && (!checkBack || backFloorRegion != null) && (!checkFront || frontFloorRegion != null))
                    {
                        break;
                    }
                }
            }
            // Wall regions are looked up for every checked side, even when no floor region was
            // found for it.
            leftWallRegion = ((!checkLeft) ? null : FindLowestTiledRegion(mural.LeftSide));
            rightWallRegion = ((!checkRight) ? null : FindLowestTiledRegion(mural.RightSide));
            backWallRegion = ((!checkBack) ? null : FindLowestTiledRegion(mural.BackSide));
            frontWallRegion = ((!checkFront) ? null : FindLowestTiledRegion(mural.FrontSide));
            return new List<Tuple<TiledRegion, TiledRegion>>
            {
                new Tuple<TiledRegion, TiledRegion>(leftFloorRegion, leftWallRegion),
                new Tuple<TiledRegion, TiledRegion>(rightFloorRegion, rightWallRegion),
                new Tuple<TiledRegion, TiledRegion>(backFloorRegion, backWallRegion),
                new Tuple<TiledRegion, TiledRegion>(frontFloorRegion, frontWallRegion)
            };
        }

        /// <summary>
        /// Picks the tiled region on the face with the smallest bottom edge (bounds MinY), then
        /// rejects it unless that MinY is at most main tile thickness + 10. With tiles 8 thick the
        /// limit is 18, so a MinY of 12 is kept and a MinY of 25 gives null.
        /// </summary>
        internal static TiledRegion FindLowestTiledRegion(ConstructionFace face)
        {
            TiledRegion lowestRegion = null;
            double lowestMinY = double.MaxValue;
            foreach (Region region in ((ContainerRegion)face.Surface.MainRegion).RegionsInHiererhy)
            {
                TiledRegion candidate = region as TiledRegion;
                if (candidate?.Area == null || candidate.TileRegions.Count == 0)
                {
                    continue;
                }
                Rectangle2D bounds = candidate.Area.GetBounds();
                if (bounds.MinY < lowestMinY)
                {
                    lowestRegion = candidate;
                    lowestMinY = bounds.MinY;
                }
            }
            if (lowestRegion == null)
            {
                return null;
            }
            if (lowestMinY > (float)lowestRegion.TilingSchema.MainTile.Thickness + 10f)
            {
                return null;
            }
            return lowestRegion;
        }

        /// <summary>
        /// Returns null for null input, else (shiftX, shiftY, width, thickness). The left and back
        /// sides move the origin and change width or thickness by the opposite amount, so the far
        /// side stays put. The right and front sides then change only width or thickness, starting
        /// from any value the left or back side already set.
        /// </summary>
        private Tuple<double, double, double, double> CalculateFitAdjustments(Mural mural, List<Tuple<TiledRegion, TiledRegion>> regions)
        {
            if (regions == null)
            {
                return null;
            }
            Vector2D xAxis = mural.GetMatrix2D().Transform(Vector2D.OrtX);
            Vector2D yAxis = -xAxis.Normal();
            Point2D origin = mural.GlobalConnector.Location.ToPointXY();
            Point2D rightCorner = origin + mural.Width * xAxis;
            Point2D frontCorner = origin + mural.Thickness * yAxis;
            _ = mural.GlobalConnector.RotationZ;
            Tuple<TiledRegion, TiledRegion> left = regions[0];
            Tuple<TiledRegion, TiledRegion> right = regions[1];
            Tuple<TiledRegion, TiledRegion> back = regions[2];
            Tuple<TiledRegion, TiledRegion> front = regions[3];
            double shiftX = double.NaN;
            double shiftY = double.NaN;
            double width = double.NaN;
            double thickness = double.NaN;
            if (left.Item1 != null)
            {
                TiledRegion floorRegion = left.Item1;
                double outerJoint = floorRegion.JointSettings.CalculateOuterJoint(floorRegion.TilingSchema.MainTile);
                double innerJoint = floorRegion.JointSettings.CalculateInnerJoint(floorRegion.TilingSchema.MainTile);
                double wallTileThickness = ((left.Item2 == null) ? 0.0 : GetMainTileThickness(left.Item2));
                // The joint offset is the larger of two values, wall tile thickness plus inner
                // joint or the outer joint: with inner 2, outer 1 and no wall tiles it is 2.
                double jointOffset = ((!(wallTileThickness + innerJoint >= outerJoint)) ? outerJoint : (wallTileThickness + innerJoint));
                Tuple<double, double> distances = GetDistancesToGridLines(floorRegion, xAxis, origin);
                double distanceBehind = distances.Item1;
                double distanceAhead = distances.Item2;
                // The mural snaps toward the nearer joint line if that line is within
                // MaxDistanceToFit. Example with inner 2, offset 2, 3 behind, 27 ahead and a limit
                // above 3: shiftX = −3 − 1 + 2 = −2, so the mural moves 2 back along X and its
                // width grows by 2.
                if (distanceBehind <= distanceAhead && distanceBehind < MaxDistanceToFit)
                {
                    shiftX = 0.0 - distanceBehind - innerJoint / 2.0 + jointOffset;
                }
                else if (distanceAhead < MaxDistanceToFit)
                {
                    shiftX = distanceAhead - innerJoint / 2.0 + jointOffset;
                }
                if (!double.IsNaN(shiftX))
                {
                    width = mural.Width - shiftX;
                }
            }
            if (right.Item1 != null)
            {
                TiledRegion floorRegion = right.Item1;
                // The right side is measured from the corner given by the unchanged width, not
                // from the width the left side may have set.
                Tuple<double, double> distances = GetDistancesToGridLines(floorRegion, xAxis, rightCorner);
                double innerJoint = floorRegion.JointSettings.CalculateInnerJoint(floorRegion.TilingSchema.MainTile);
                double outerJoint = floorRegion.JointSettings.CalculateOuterJoint(floorRegion.TilingSchema.MainTile);
                double wallTileThickness = ((right.Item2 == null) ? 0.0 : GetMainTileThickness(right.Item2));
                double jointOffset = ((!(wallTileThickness + innerJoint >= outerJoint)) ? outerJoint : (wallTileThickness + innerJoint));
                double distanceBehind = distances.Item1;
                double distanceAhead = distances.Item2;
                double currentWidth = (double.IsNaN(width) ? mural.Width : width);
                if (distanceBehind <= distanceAhead && distanceBehind < MaxDistanceToFit)
                {
                    double widthChange = 0.0 - distanceBehind + innerJoint / 2.0 - jointOffset;
                    // A shrink is dropped if it would leave a width of 10 or less; growing toward
                    // the joint ahead has no such limit.
                    if (currentWidth + widthChange > 10.0)
                    {
                        width = currentWidth + widthChange;
                    }
                }
                else if (distanceAhead < MaxDistanceToFit)
                {
                    width = currentWidth + distanceAhead + innerJoint / 2.0 - jointOffset;
                }
            }
            if (back.Item1 != null)
            {
                TiledRegion floorRegion = back.Item1;
                // The back and front sides repeat the left and right logic along the Y axis,
                // producing shiftY and thickness.
                Tuple<double, double> distances = GetDistancesToGridLines(floorRegion, yAxis, origin);
                double innerJoint = floorRegion.JointSettings.CalculateInnerJoint(floorRegion.TilingSchema.MainTile);
                double outerJoint = floorRegion.JointSettings.CalculateOuterJoint(floorRegion.TilingSchema.MainTile);
                double wallTileThickness = ((back.Item2 == null) ? 0.0 : GetMainTileThickness(back.Item2));
                double jointOffset = ((!(wallTileThickness + innerJoint >= outerJoint)) ? outerJoint : (wallTileThickness + innerJoint));
                double distanceBehind = distances.Item1;
                double distanceAhead = distances.Item2;
                if (distanceBehind <= distanceAhead && distanceBehind < MaxDistanceToFit)
                {
                    shiftY = 0.0 - distanceBehind - innerJoint / 2.0 + jointOffset;
                }
                else if (distanceAhead < MaxDistanceToFit)
                {
                    shiftY = distanceAhead - innerJoint / 2.0 + jointOffset;
                }
                if (!double.IsNaN(shiftY))
                {
                    thickness = mural.Thickness - shiftY;
                }
            }
            if (front.Item1 != null)
            {
                TiledRegion floorRegion = front.Item1;
                Tuple<double, double> distances = GetDistancesToGridLines(floorRegion, yAxis, frontCorner);
                double innerJoint = floorRegion.JointSettings.CalculateInnerJoint(floorRegion.TilingSchema.MainTile);
                double outerJoint = floorRegion.JointSettings.CalculateOuterJoint(floorRegion.TilingSchema.MainTile);
                double wallTileThickness = ((front.Item2 == null) ? 0.0 : GetMainTileThickness(front.Item2));
                double jointOffset = ((!(wallTileThickness + innerJoint >= outerJoint)) ? outerJoint : (wallTileThickness + innerJoint));
                double distanceBehind = distances.Item1;
                double distanceAhead = distances.Item2;
                double currentThickness = (double.IsNaN(thickness) ? mural.Thickness : thickness);
                if (distanceBehind <= distanceAhead && distanceBehind < MaxDistanceToFit)
                {
                    double thicknessChange = 0.0 - distanceBehind + innerJoint / 2.0 - jointOffset;
                    // The same lower bound of 10 applies here as it does for width.
                    if (currentThickness + thicknessChange > 10.0)
                    {
                        thickness = currentThickness + thicknessChange;
                    }
                }
                else if (distanceAhead < MaxDistanceToFit)
                {
                    thickness = currentThickness + distanceAhead + innerJoint / 2.0 - jointOffset;
                }
            }
            return new Tuple<double, double, double, double>(shiftX, shiftY, width, thickness);
        }

        /// <summary>
        /// Treats the region's StartingPoint as a tile centre with joints half a tile to either
        /// side. It projects the point onto the line through StartingPoint along direction and
        /// returns the distances from that projection to the joint behind and the joint ahead of
        /// it. Returns null for a null region.
        /// </summary>
        private Tuple<double, double> GetDistancesToGridLines(TiledRegion region, Vector2D direction, Point2D point)
        {
            if (region == null)
            {
                return null;
            }
            // Tile width is used when the tile's X axis runs along direction; otherwise tile
            // height is used.
            float tileSize = (IsTileWidthAlong(region, direction) ? region.TileSize.Width : region.TileSize.Height);
            Line2D line2D = new Line2D(region.StartingPoint, direction);
            Point2D projection = line2D.GetProjection(point);
            // The position is an unsigned tile count rounded to the nearest tile centre, and an
            // exact half rounds up only when the projection lies ahead of StartingPoint along
            // direction.
            double tilePosition = region.StartingPoint.Distance(projection) / (double)tileSize;
            int tileIndex = (int)tilePosition;
            double fraction = tilePosition - (double)tileIndex;
            if (fraction > 0.5)
            {
                tileIndex++;
            }
            Vector2D toProjection = new Vector2D(region.StartingPoint, projection);
            if (fraction == 0.5 && direction * toProjection > 0.0)
            {
                tileIndex++;
            }
            if (!toProjection.IsZero())
            {
                toProjection.Normalize();
            }
            // toProjection points from StartingPoint to the projection, so the centre is placed on
            // the correct side. Example with tile 30 and the projection 40 ahead: position 1.33,
            // index 1, centre at 30, joint behind at 15, giving 25 behind and 5 ahead. With the
            // projection 40 behind the start, the centre is at −30 and the joints are at −45 and
            // −15, giving 5 and 25.
            Point2D tileCentre = region.StartingPoint + (double)(tileIndex * tileSize) * toProjection;
            Point2D jointBehind = tileCentre - (double)(tileSize / 2f) * direction;
            Point2D jointAhead = tileCentre + (double)(tileSize / 2f) * direction;
            double distanceBehind = jointBehind.Distance(projection);
            // The two distances always add up to one tile size.
            double distanceAhead = (double)tileSize - distanceBehind;
            return new Tuple<double, double>(distanceBehind, distanceAhead);
        }

        /// <summary>
        /// True when the tile's rotated X axis is parallel or antiparallel to direction, that is
        /// when the absolute dot product is within 1E-06 of 1.
        /// </summary>
        private bool IsTileWidthAlong(TiledRegion region, Vector2D direction)
        {
            double tileAngle = region.TileGridAngle + region.TilingSchema.TileAngle;
            Vector2D ortX = Vector2D.OrtX;
            if (Math.Abs(Math.Abs(ortX.Rotate(tileAngle) * direction) - 1.0) < 1E-06)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Zero when the region, its tiling schema or its main tile is null.
        /// </summary>
        internal static double GetMainTileThickness(TiledRegion region)
        {
            Tile tile = region?.TilingSchema?.MainTile;
            if (tile == null)
            {
                return 0.0f;
            }
            return tile.Thickness;
        }
    }
}
