/*
 * Static helpers that pick a tiled region from a surface or room and move tiled regions' starting
 * points onto a tile grid. The finders walk every region under a surface's main region and keep
 * the largest-area tiled region that passes their filter: exclusion list, axis-aligned tiles, tile
 * size, vertical position, or outline points near a floor face. AlignRegionsAndNeighbours calls
 * AlignStartingPoint, which uses IsTileWiderThan for its crop check. It then shifts the parent's
 * fill region and sibling cosmetic regions by the same amount and invalidates the surface's
 * slicing.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using System.Windows.Forms;
using Priteza.Framework.ModuleCommunications;
using tiledReg = Priteza.Datamodel.Regions.TiledRegion;
using Priteza.Geom2D.Shapes;
using Priteza.Framework.Document;
using Priteza.Geom2D;
using Priteza.Datamodel.Architect.Connectors;

using Priteza.Datamodel.Regions;
using Priteza.Framework.Command;
using System.Linq;
using Priteza.Datamodel.Architect.Murals;

namespace ApertureCommands
{
    public class TiledRegionTools
    {
        private const double Epsilon = 0.0001;

        /// <summary>
        /// Private constructor: the class is used only through its static members.
        /// </summary>
        private TiledRegionTools()
        {
        }

        public static TiledRegion TiledRegionOfFace(ConstructionFace cef, System.Collections.Generic.List<Region> rem = null, double around = double.NaN)
        {
            return TiledRegionOfSurface(cef.Surface, rem, around);
        }

        private static TiledRegion TiledRegionOfSurface(Surface surface, System.Collections.Generic.List<Region> rem, double around = double.NaN)
        {
            if (surface == null)
            {
                return null;
            }

            TiledRegion result = null;
            // Because maxArea starts at zero, a region needs positive area to be chosen, and null
            // is returned when none qualifies.
            double maxArea = 0.0;

            // Corner-mural walls skip the size and area tests and take the first tiled region that
            // is not excluded.
            bool isCorner = surface.Type == SurfaceType.Wall && surface.Construction is CornerMural;

            foreach (Region container in surface.MainRegion.RegionsInHiererhy)
            {
                // A region is skipped when it or its direct parent is in rem.
                if (rem != null && (rem.Contains(container) || rem.Contains(container.ParentRegion)))
                {
                    continue;
                }

                if (container is TiledRegion tr)
                {
                    if (isCorner)
                    {
                        // For corner murals there is no need to test.
                        return tr;
                    }

                    double parOffset;
                    double normalOffset;
                    double containerArea = container.Area.CalculateArea();
                    // Regions whose tile grid is not axis-aligned fail TryGetTileSize and are
                    // never chosen.
                    if (TryGetTileSize(tr, out parOffset, out normalOffset))
                    {
                        // When around is given, the tile's parallel size must be within 1.0 of it;
                        // for example, around 30 accepts 30.8 but not 31.5.
                        if (!double.IsNaN(around) && Math.Abs(around - parOffset) > 1.0)
                        {
                            continue;
                        }

                        if (containerArea > maxArea)
                        {
                            maxArea = containerArea;
                            result = tr;
                        }
                    }
                }
            }

            return result;
        }

        public static TiledRegion FindRoomTiledRegion(Room room, bool strict = false)
        {
            if (room == null)
            {
                return null;
            }
            // With strict set, only regions whose total tile angle is within 0.1 degree of a
            // multiple of 90 count.
            return FindSurfaceTiledRegion(room.Floor.Surface, strict);
        }

        // ignore z
        public static void AlignStartingPoint(TiledRegion tiledRegion, double parallelOffset, double normalOffset, bool isXAxis, bool doCrop = true)
        {
            // With doCrop, a region whose parent is not a WallTileBoardRegion is left unchanged
            // unless its bounds along the axis exceed parallelOffset.
            if (doCrop)
            {
                if (tiledRegion.ParentRegion == null || !(tiledRegion.ParentRegion is WallTileBoardRegion))
                {
                    if (!IsTileWiderThan(tiledRegion, parallelOffset, isXAxis))
                    {
                        return;
                    }
                }
            }

            var boundps = tiledRegion.Area.GetBounds();
            // Only the coordinate along the chosen axis changes; the other keeps the current
            // starting point's value.
            var roundedStartingPoint = new Point2D(tiledRegion.StartingPoint);

            if (isXAxis)
            {
                roundedStartingPoint.X = normalOffset;
                // A point outside the bounds (the test uses both coordinates) is wrapped by whole
                // parallelOffset steps to sit just past the lower edge. Example: bounds X 100,
                // parallelOffset 30, target 45: (45 - 100) % 30 is -25, plus 30 gives 5, so X
                // becomes 105.
                if (!boundps.Contains(roundedStartingPoint))
                {
                    var diff = (roundedStartingPoint.X - boundps.X) % parallelOffset;
                    // The C# remainder keeps the sign of the dividend, so a negative result is
                    // shifted into the range 0 to parallelOffset.
                    diff = diff < 0 ? parallelOffset + diff : diff;
                    roundedStartingPoint.X = boundps.X + diff;
                }

                tiledRegion.StartingPoint = roundedStartingPoint;
            }
            else
            {
                roundedStartingPoint.Y = normalOffset;
                if (!boundps.Contains(roundedStartingPoint))
                {
                    var diff = (roundedStartingPoint.Y - boundps.Y) % parallelOffset;
                    diff = diff < 0 ? parallelOffset + diff : diff;
                    roundedStartingPoint.Y = boundps.Y + diff;
                }

                tiledRegion.StartingPoint = roundedStartingPoint;
            }
        }

        public static void AlignRegionsAndNeighbours(TiledRegion tiledRegion, double parallelOffset, double normalOffset, bool isXAxis, bool doCrop = true, System.Collections.Generic.List<Region> rem = null)
        {
            var startPoint = tiledRegion.StartingPoint;
            AlignStartingPoint(tiledRegion, parallelOffset, normalOffset, isXAxis, doCrop);
            var movedStartPoint = tiledRegion.StartingPoint;

            // This is the shift actually applied along the axis; under 0.001 the neighbours are
            // not moved and the surface is not invalidated.
            var pardiff = isXAxis ? movedStartPoint.X - startPoint.X : movedStartPoint.Y - startPoint.Y;
            if (Math.Abs(pardiff) < 0.001)
            {
                return;
            }

            var parent = tiledRegion.ParentRegion;
            if (parent != null)
            {
                // If the parent's fill region is a different tiled region not in rem, it moves by
                // the same shift and is re-aligned on its own rotated tile width, with cropping
                // on.
                if (parent is FilledRegion filledParent && filledParent.FillRegion is TiledRegion ftr && ftr != tiledRegion)
                {
                    if (rem == null || (rem != null && !rem.Contains(ftr)))
                    {
                        var pointToMove = isXAxis ? ftr.StartingPoint.X : ftr.StartingPoint.Y;
                        pointToMove += pardiff;
                        AlignStartingPoint(ftr, ftr.SizeOfRotatedTileWithJoints.Width, pointToMove, isXAxis);
                    }
                }

                // Every other tiled cosmetic region of the parent gets the same shift and
                // re-alignment unless it is in rem.
                foreach (var cosmeticReg in parent.CosmeticRegions)
                {
                    if (cosmeticReg is TiledRegion ctr && ctr != tiledRegion)
                    {
                        if (rem == null || !rem.Contains(cosmeticReg))
                        {
                            var pointToMove = isXAxis ? ctr.StartingPoint.X : ctr.StartingPoint.Y;
                            pointToMove += pardiff;
                            AlignStartingPoint(ctr, ctr.SizeOfRotatedTileWithJoints.Width, pointToMove, isXAxis);
                        }
                    }
                }
            }

            // Slicing is recomputed only after the region and its neighbours have moved.
            ChangeManager.Invalidate(tiledRegion.Surface, ChangeAspect.Slicing);
        }

        public static bool TryGetTileSize(TiledRegion tiledRegion, out double parallelOffset, out double normalOffset)
        {
            parallelOffset = 0.0;
            normalOffset = 0.0;
            if (tiledRegion == null)
            {
                return false;
            }

            // The size comes from the tiling schema given the region's joint settings.
            var tslabelSize = tiledRegion.TilingSchema.TileSize(tiledRegion.JointSettings);

            parallelOffset = tslabelSize.Width;
            normalOffset = tslabelSize.Height;

            var angle = tiledRegion.TilingSchema.TileAngle + tiledRegion.TileGridAngle;

            // At 90 or 270 degrees the sine is ±1, so width and height swap; at 0 or 180 they
            // stay. Any other angle returns false and leaves the unswapped size in the out values.
            if (Math.Abs(Math.Abs(Math.Sin(angle)) - 1.0) < 0.0001)
            {
                var tmp = normalOffset;
                normalOffset = parallelOffset;
                parallelOffset = tmp;
            }
            else if (Math.Abs(Math.Sin(angle)) > 0.0001)
            {
                return false;
            }

            return true;
        }

        public static bool IsTileWiderThan(TiledRegion tiledRegion, double around, bool isXAxis)
        {
            // Compares the region's bounding width (X axis) or height with around and returns true
            // only when it is strictly larger.
            var bounds = tiledRegion.Area.GetBounds();
            if (isXAxis)
            {
                if (Math.Abs(bounds.Width) > around)
                {
                    return true;
                }
            }
            else
            {
                if (Math.Abs(bounds.Height) > around)
                {
                    return true;
                }
            }

            return false;
        }

        private static TiledRegion FindSurfaceTiledRegion(Surface surface, bool strict = false)
        {
            if (surface == null)
            {
                return null;
            }

            TiledRegion result = null;
            double maxArea = 0.0;

            foreach (Region container in surface.MainRegion.RegionsInHiererhy)
            {
                if (container is TiledRegion tr)
                {
                    if (strict)
                    {
                        // The total angle is converted to degrees and reduced modulo 90, and Abs
                        // drops the sign that % keeps. Example: 89.95 degrees gives min(89.95,
                        // 0.05) = 0.05, so the region is kept; 45 degrees is skipped.
                        var deg = Math.Abs((tr.TileGridAngle + tr.TilingSchema.TileAngle) * (180.0 / Math.PI) % 90.0);
                        if (Math.Min(deg, 90.0 - deg) > 0.1)
                        {
                            continue;
                        }
                    }

                    double containerArea = container.Area.CalculateArea();
                    if (containerArea > maxArea)
                    {
                        maxArea = containerArea;
                        result = tr;
                    }
                }
            }

            return result;
        }

        public static TiledRegion FindTopmostTiledRegion(Surface surface)
        {
            if (surface == null)
            {
                return null;
            }

            TiledRegion result = null;
            var maxArea = 0.0;
            // upper holds the smallest bounds Y accepted so far; regions come in hierarchy order,
            // so the result depends on that order.
            var upper = double.MaxValue;

            foreach (Region container in surface.MainRegion.RegionsInHiererhy)
            {
                if (container is TiledRegion tr)
                {
                    var bounds = tr.Area.GetBounds();

                    // A region is skipped unless its Y is more than 10 below upper. Example with Y
                    // values 50, 45, 30 in that order: 50 is accepted (upper 50), 45 is skipped
                    // because 55 > 50, and 30 is accepted (upper 30); the larger-area of the two
                    // accepted regions wins.
                    if (bounds.Y + 10 > upper)
                    {
                        continue;
                    }

                    if (bounds.Y < upper)
                    {
                        upper = bounds.Y;
                    }

                    var containerArea = container.Area.CalculateArea();
                    if (containerArea > maxArea)
                    {
                        maxArea = containerArea;
                        result = tr;
                    }
                }
            }

            return result;
        }

        public static TiledRegion FindTiledRegionAlongFace(Room root, ConstructionFace cf)
        {
            if (cf == null)
            {
                return null;
            }

            // only for floor
            if ((cf.Type & ConstructionFaceType.Bottom) == 0)
            {
                return null;
            }

            // The face end points are transformed into XY coordinates by the parent's transform
            // before the line is formed; the parent must be an IConnectable, or the cast throws.
            var traAc = new XYTransformable((IConnectable)cf.Parent, null);
            var startPoint = traAc.Matrix.Transform(cf.StartPoint);
            var endPoint = traAc.Matrix.Transform(cf.EndPoint);
            var line = new StreightLine2D(startPoint, endPoint);

            var surf = root.Floor.Surface;
            TiledRegion result = null;
            var maxArea = 0.0;

            foreach (Region var in surf.MainRegion.RegionsInHiererhy)
            {
                // only object related points
                if (var is TiledRegion && (var.ParentRegion is FloorTileBoardRegion || var.ParentRegion is FreeBorderRegion))
                {
                    var jsize = (var as TiledRegion).TilingSchema.MainTile.JointSize;
                    var pnts = new Point2DCollection();
                    // get border points
                    var pi = var.Area.GetPathIterator(null);

                    // Six slots hold a cubic segment's three points; each segment's end point is
                    // read from its last pair.
                    double[] coords = new double[6];
                    var point = Point2D.NaN;

                    while (!pi.IsDone())
                    {
                        var visitPoint = true;
                        switch (pi.CurrentSegment(coords))
                        {
                            case PathIteratorSeg.MoveTo:
                            case PathIteratorSeg.LineTo:
                                point.X = coords[0];
                                point.Y = coords[1];
                                break;
                            case PathIteratorSeg.QuadTo:
                                point.X = coords[2];
                                point.Y = coords[3];
                                break;
                            case PathIteratorSeg.CubicTo:
                                point.X = coords[4];
                                point.Y = coords[5];
                                break;
                            default:
                                visitPoint = false;
                                break;
                        }

                        if (visitPoint)
                        {
                            // filter closed points
                            if (line.Distance(point) < (jsize) + 0.5)
                            {
                                var pp = line.Project(point);

                                // Keeps points whose projection lies on or near the face segment:
                                // the sum of distances to both ends may exceed the length by less
                                // than 2 × joint + 0.5. Example: length 100, joint 3, projection 5
                                // past the end gives 105 + 5 - 100 = 10, which is above 6.5, so
                                // the point is dropped.
                                if (Math.Abs((line.P1.Distance(pp) + line.P2.Distance(pp)) - (line.P1.Distance(line.P2))) < (2.0 * jsize) + 0.5)
                                {
                                    AddDistinctPoint(pnts, point);
                                }
                            }
                        }

                        pi.Next();
                    }

                    var currentArea = var.Area.CalculateArea();
                    // A region needs at least two distinct outline points near the face, and among
                    // those the largest area wins.
                    if (pnts.Count >= 2 && currentArea > maxArea)
                    {
                        result = var as TiledRegion;
                        maxArea = currentArea;
                    }
                }
            }

            return result;
        }

        private static void AddDistinctPoint(Point2DCollection pnts, Point2D add)
        {
            foreach (var p in pnts)
            {
                // A point closer than 10 units to one already kept counts as a duplicate, so a
                // corner visited twice is counted once.
                if (p.Distance(add) < 10.0)
                {
                    return;
                }
            }

            pnts.Add(add);
        }
    }
}
