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
    /// <summary>
    /// Command that moves a standard wall block and resizes its width and thickness so its faces
    /// land on the tile joints of the floor regions next to it.
    /// </summary>
    public class FitMuralToTileGridCommand : MuralCommandBase2
    {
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

        private double MaxDistanceToFit => Get.PritezaSettings.CurrentUserSettings.MaxDistanceToFitTileGrid;

        /// <summary>
        /// Works on the current mural, not on the one given to the constructor; that one is only
        /// placed first when it differs from the current mural.
        /// </summary>
        protected override Command DoCommand()
        {
            StandardMural standardMural = (StandardMural)Get.CurMural;
            // A side whose main region is fully connected is skipped, so only free sides are
            // searched for a neighbouring floor region.
            bool flag2 = standardMural.BackSide.Surface.MainRegion.IsFullConnected();
            bool flag3 = standardMural.FrontSide.Surface.MainRegion.IsFullConnected();
            bool flag4 = standardMural.LeftSide.Surface.MainRegion.IsFullConnected();
            bool flag5 = standardMural.RightSide.Surface.MainRegion.IsFullConnected();
            CumulativeCommand cumulativeCommand = new CumulativeCommand(base.Description);
            List<Tuple<TiledRegion, TiledRegion>> list = FindAdjacentTiledRegions(standardMural, !flag4, !flag5, !flag2, !flag3);
            // Returns null when no side is free; otherwise always returns four entries, in the
            // order left, right, back, front.
            if (list == null || list.Count != 4)
            {
                return Command.DoNothing;
            }
            Vector2D vector2D = Vector2D.Zero;
            Tuple<double, double, double, double> tuple = CalculateFitAdjustments(standardMural, list);
            // Item1 and Item2 are shifts along the block's X and Y axes, Item3 and Item4 are the
            // new width and thickness; NaN means that value is left as it is.
            if (list[0].Item1 != null && !double.IsNaN(tuple.Item1))
            {
                vector2D = standardMural.GetMatrix2D().Transform(Vector2D.OrtX) * tuple.Item1;
            }
            if (list[2].Item1 != null && !double.IsNaN(tuple.Item2))
            {
                vector2D += standardMural.GetMatrix2D().Transform(Vector2D.OrtY) * tuple.Item2;
            }
            if (!vector2D.IsZero())
            {
                Vector3D translate = new Vector3D(vector2D, 0.0);
                cumulativeCommand.Add(new TranslateElementsCommand("TranslateMural", new List<RoomElement> { standardMural }, translate, WorkModes.Move));
            }
            if (!double.IsNaN(tuple.Item3))
            {
                cumulativeCommand.Add(new SetWidthCommand("SetWidth", standardMural, tuple.Item3));
            }
            if (!double.IsNaN(tuple.Item4))
            {
                cumulativeCommand.Add(new SetThicknessCommand("SetThickness", standardMural, tuple.Item4));
            }
            // Placement is inserted ahead of the moves and retiling is added after them, and this
            // happens only when some change was queued; otherwise the result is an empty
            // cumulative command.
            if (cumulativeCommand.Commands.Count > 0)
            {
                if (targetMural != Get.CurMural)
                {
                    cumulativeCommand.Insert(new PlaceMuralCommand(targetMural));
                }
                cumulativeCommand.Add(new OptimizeTilingCommand(targetMural));
            }
            return cumulativeCommand.InvokeWithUndo(withAnnulation: true);
        }

        /// <summary>
        /// Each tuple pairs the floor region found beyond one side with the lowest tiled region on
        /// that side's own face; either entry may be null.
        /// </summary>
        private List<Tuple<TiledRegion, TiledRegion>> FindAdjacentTiledRegions(StandardMural mural, bool checkLeft, bool checkRight, bool checkBack, bool checkFront)
        {
            TiledRegion tiledRegion = null;
            TiledRegion tiledRegion2 = null;
            TiledRegion tiledRegion3 = null;
            TiledRegion tiledRegion4 = null;
            if (!checkLeft && !checkRight && !checkBack && !checkFront)
            {
                return null;
            }
            Vector2D vector2D = mural.GetMatrix2D().Transform(Vector2D.OrtX);
            Vector2D vector2D2 = -vector2D.Normal();
            Point2D point2D = mural.GlobalConnector.Location.ToPointXY();
            Point2D point2D2 = point2D + mural.Width / 2.0 * vector2D;
            Point2D point2D3 = point2D + mural.Thickness / 2.0 * vector2D2;
            Point2D point2D4 = point2D2 + mural.Thickness * vector2D2;
            Point2D point2D5 = point2D3 + mural.Width * vector2D;
            double rotationZ = mural.GlobalConnector.RotationZ;
            // Probe points sit 5 units outside each face, so the floor region that holds them is
            // the one touching that face.
            double num = 5.0;
            Point2D p = (checkLeft ? (point2D3 - num * vector2D) : Point2D.NaN);
            Point2D p2 = (checkRight ? (point2D5 + num * vector2D) : Point2D.NaN);
            Point2D p3 = (checkBack ? (point2D2 - num * vector2D2) : Point2D.NaN);
            Point2D p4 = (checkFront ? (point2D4 + num * vector2D2) : Point2D.NaN);
            TiledRegion tiledRegion5;
            TiledRegion tiledRegion6;
            TiledRegion tiledRegion7;
            TiledRegion tiledRegion8;
            foreach (Region regionsInHierarhy in ((ContainerRegion)Get.CurRoom.Floor.TopFace.Surface.MainRegion).RegionsInHiererhy)
            {
                TiledRegion tiledRegion9 = regionsInHierarhy as TiledRegion;
                if (tiledRegion9?.Area == null || tiledRegion9.TileRegions.Count == 0)
                {
                    continue;
                }
                double value = tiledRegion9.TileGridAngle + tiledRegion9.TilingSchema.TileAngle;
                double num2 = Math.Abs(Vector2D.OrtX.Rotate(value) * vector2D);
                // A floor region counts only when its tile grid is parallel or perpendicular to
                // the block, because an angled grid has no joint line to align with.
                if (num2 < 1E-06 || Math.Abs(num2 - 1.0) < 1E-06)
                {
                    if (checkLeft && tiledRegion == null && tiledRegion9.Area.Contains(p))
                    {
                        tiledRegion = tiledRegion9;
                    }
                    if (checkRight && tiledRegion2 == null && tiledRegion9.Area.Contains(p2))
                    {
                        tiledRegion2 = tiledRegion9;
                    }
                    if (checkBack && tiledRegion3 == null && tiledRegion9.Area.Contains(p3))
                    {
                        tiledRegion3 = tiledRegion9;
                    }
                    if (checkFront && tiledRegion4 == null && tiledRegion9.Area.Contains(p4))
                    {
                        tiledRegion4 = tiledRegion9;
                    }
                    // Stops scanning once every requested side has a region; the first region that
                    // matches a probe wins, so later overlapping regions are ignored.
                    if ((!checkLeft || tiledRegion != null) && (!checkRight || tiledRegion2 != null) && (!checkBack || tiledRegion3 != null) && (!checkFront || tiledRegion4 != null))
                    {
                        break;
                    }
                }
            }
            tiledRegion5 = ((!checkLeft) ? null : FindLowestTiledRegion(mural.LeftSide));
            tiledRegion6 = ((!checkRight) ? null : FindLowestTiledRegion(mural.RightSide));
            tiledRegion7 = ((!checkBack) ? null : FindLowestTiledRegion(mural.BackSide));
            tiledRegion8 = ((!checkFront) ? null : FindLowestTiledRegion(mural.FrontSide));
            return new List<Tuple<TiledRegion, TiledRegion>>
            {
                new Tuple<TiledRegion, TiledRegion>(tiledRegion, tiledRegion5),
                new Tuple<TiledRegion, TiledRegion>(tiledRegion2, tiledRegion6),
                new Tuple<TiledRegion, TiledRegion>(tiledRegion3, tiledRegion7),
                new Tuple<TiledRegion, TiledRegion>(tiledRegion4, tiledRegion8)
            };
        }

        /// <summary>
        /// Returns the tiled region with the smallest MinY on the face, but only when it starts
        /// within the tile thickness plus 10 of the face bottom; otherwise returns null.
        /// </summary>
        internal static TiledRegion FindLowestTiledRegion(ConstructionFace face)
        {
            TiledRegion tiledRegion = null;
            double num = double.MaxValue;
            foreach (Region regionsInHierarhy in ((ContainerRegion)face.Surface.MainRegion).RegionsInHiererhy)
            {
                TiledRegion tiledRegion2 = regionsInHierarhy as TiledRegion;
                if (tiledRegion2?.Area == null || tiledRegion2.TileRegions.Count == 0)
                {
                    continue;
                }
                Rectangle2D bounds = tiledRegion2.Area.GetBounds();
                if (bounds.MinY < num)
                {
                    tiledRegion = tiledRegion2;
                    num = bounds.MinY;
                }
            }
            if (tiledRegion == null)
            {
                return null;
            }
            // For example, with a main tile thickness of 8, a region starting at Y 20 is rejected
            // because 20 > 18.
            if (num > (float)tiledRegion.TilingSchema.MainTile.Thickness + 10f)
            {
                return null;
            }
            return tiledRegion;
        }

        /// <summary>
        /// Left and back set the shift and reduce the size by the same amount, so the far edge
        /// stays in place; right and front then change only the size, starting from the already
        /// reduced value.
        /// </summary>
        private Tuple<double, double, double, double> CalculateFitAdjustments(Mural mural, List<Tuple<TiledRegion, TiledRegion>> regions)
        {
            if (regions == null)
            {
                return null;
            }
            Vector2D vector2D = mural.GetMatrix2D().Transform(Vector2D.OrtX);
            Vector2D vector2D2 = -vector2D.Normal();
            Point2D point2D = mural.GlobalConnector.Location.ToPointXY();
            Point2D point2D2 = point2D + mural.Width * vector2D;
            Point2D point2D3 = point2D + mural.Thickness * vector2D2;
            _ = mural.GlobalConnector.RotationZ;
            Tuple<TiledRegion, TiledRegion> item = regions[0];
            Tuple<TiledRegion, TiledRegion> item2 = regions[1];
            Tuple<TiledRegion, TiledRegion> item3 = regions[2];
            Tuple<TiledRegion, TiledRegion> item4 = regions[3];
            double num = double.NaN;
            double num2 = double.NaN;
            double num3 = double.NaN;
            double num4 = double.NaN;
            if (item.Item1 != null)
            {
                TiledRegion item5 = item.Item1;
                double num5 = item5.JointSettings.CalculateOuterJoint(item5.TilingSchema.MainTile);
                double num6 = item5.JointSettings.CalculateInnerJoint(item5.TilingSchema.MainTile);
                double num7 = ((item.Item2 == null) ? 0.0 : GetMainTileThickness(item.Item2));
                // The offset is the wall-tile thickness plus the inner joint, but never less than
                // the outer joint. For example, thickness 8 with inner joint 2 against outer joint
                // 3 gives 10.
                double num8 = ((!(num7 + num6 >= num5)) ? num5 : (num7 + num6));
                Tuple<double, double> tuple = GetDistancesToGridLines(item5, vector2D, point2D);
                double item6 = tuple.Item1;
                double item7 = tuple.Item2;
                // The nearer grid line is used, but only when it is within the user's maximum fit
                // distance; on a tie the line behind the edge is chosen.
                if (item6 <= item7 && item6 < MaxDistanceToFit)
                {
                    num = 0.0 - item6 - num6 / 2.0 + num8;
                }
                else if (item7 < MaxDistanceToFit)
                {
                    num = item7 - num6 / 2.0 + num8;
                }
                if (!double.IsNaN(num))
                {
                    num3 = mural.Width - num;
                }
            }
            if (item2.Item1 != null)
            {
                TiledRegion item8 = item2.Item1;
                Tuple<double, double> tuple2 = GetDistancesToGridLines(item8, vector2D, point2D2);
                double num9 = item8.JointSettings.CalculateInnerJoint(item8.TilingSchema.MainTile);
                double num10 = item8.JointSettings.CalculateOuterJoint(item8.TilingSchema.MainTile);
                double num11 = ((item2.Item2 == null) ? 0.0 : GetMainTileThickness(item2.Item2));
                double num12 = ((!(num11 + num9 >= num10)) ? num10 : (num11 + num9));
                double item9 = tuple2.Item1;
                double item10 = tuple2.Item2;
                double num13 = (double.IsNaN(num3) ? mural.Width : num3);
                if (item9 <= item10 && item9 < MaxDistanceToFit)
                {
                    double num14 = 0.0 - item9 + num9 / 2.0 - num12;
                    // This shrinking path is dropped when it would leave a width of 10 or less;
                    // the growing path below has no such limit.
                    if (num13 + num14 > 10.0)
                    {
                        num3 = num13 + num14;
                    }
                }
                else if (item10 < MaxDistanceToFit)
                {
                    num3 = num13 + item10 + num9 / 2.0 - num12;
                }
            }
            if (item3.Item1 != null)
            {
                TiledRegion item11 = item3.Item1;
                Tuple<double, double> tuple3 = GetDistancesToGridLines(item11, vector2D2, point2D);
                double num15 = item11.JointSettings.CalculateInnerJoint(item11.TilingSchema.MainTile);
                double num16 = item11.JointSettings.CalculateOuterJoint(item11.TilingSchema.MainTile);
                double num17 = ((item3.Item2 == null) ? 0.0 : GetMainTileThickness(item3.Item2));
                double num18 = ((!(num17 + num15 >= num16)) ? num16 : (num17 + num15));
                double item12 = tuple3.Item1;
                double item13 = tuple3.Item2;
                if (item12 <= item13 && item12 < MaxDistanceToFit)
                {
                    num2 = 0.0 - item12 - num15 / 2.0 + num18;
                }
                else if (item13 < MaxDistanceToFit)
                {
                    num2 = item13 - num15 / 2.0 + num18;
                }
                if (!double.IsNaN(num2))
                {
                    num4 = mural.Thickness - num2;
                }
            }
            if (item4.Item1 != null)
            {
                TiledRegion item14 = item4.Item1;
                Tuple<double, double> tuple4 = GetDistancesToGridLines(item14, vector2D2, point2D3);
                double num19 = item14.JointSettings.CalculateInnerJoint(item14.TilingSchema.MainTile);
                double num20 = item14.JointSettings.CalculateOuterJoint(item14.TilingSchema.MainTile);
                double num21 = ((item4.Item2 == null) ? 0.0 : GetMainTileThickness(item4.Item2));
                double num22 = ((!(num21 + num19 >= num20)) ? num20 : (num21 + num19));
                double item15 = tuple4.Item1;
                double item16 = tuple4.Item2;
                double num23 = (double.IsNaN(num4) ? mural.Thickness : num4);
                if (item15 <= item16 && item15 < MaxDistanceToFit)
                {
                    double num24 = 0.0 - item15 + num19 / 2.0 - num22;
                    if (num23 + num24 > 10.0)
                    {
                        num4 = num23 + num24;
                    }
                }
                else if (item16 < MaxDistanceToFit)
                {
                    num4 = num23 + item16 + num19 / 2.0 - num22;
                }
            }
            return new Tuple<double, double, double, double>(num, num2, num3, num4);
        }

        /// <summary>
        /// Returns the distances from the point's projection to the joint lines on either side of
        /// it along the direction; the two always add up to one tile size.
        /// </summary>
        private Tuple<double, double> GetDistancesToGridLines(TiledRegion region, Vector2D direction, Point2D point)
        {
            if (region == null)
            {
                return null;
            }
            float num = (IsTileWidthAlong(region, direction) ? region.TileSize.Width : region.TileSize.Height);
            Line2D line2D = new Line2D(region.StartingPoint, direction);
            Point2D projection = line2D.GetProjection(point);
            // The index of the nearest tile centre is rounded half up, and an exact half is moved
            // one further only when the point lies ahead in the direction.
            double num2 = region.StartingPoint.Distance(projection) / (double)num;
            // The int cast truncates, and the distance is never negative, so it behaves as a
            // floor.
            int num3 = (int)num2;
            double num4 = num2 - (double)num3;
            if (num4 > 0.5)
            {
                num3++;
            }
            Vector2D vector2D = new Vector2D(region.StartingPoint, projection);
            if (num4 == 0.5 && direction * vector2D > 0.0)
            {
                num3++;
            }
            if (!vector2D.IsZero())
            {
                vector2D.Normalize();
            }
            Point2D point2D = region.StartingPoint + (double)(num3 * num) * vector2D;
            // The joint line lies half a tile back from the nearest tile centre.
            Point2D p = point2D - (double)(num / 2f) * direction;
            Point2D p2 = point2D + (double)(num / 2f) * direction;
            double item = p.Distance(projection);
            double item2 = (double)num - item;
            return new Tuple<double, double>(item, item2);
        }

        private bool IsTileWidthAlong(TiledRegion region, Vector2D direction)
        {
            double value = region.TileGridAngle + region.TilingSchema.TileAngle;
            Vector2D ortX = Vector2D.OrtX;
            if (Math.Abs(Math.Abs(ortX.Rotate(value) * direction) - 1.0) < 1E-06)
            {
                return true;
            }
            return false;
        }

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
