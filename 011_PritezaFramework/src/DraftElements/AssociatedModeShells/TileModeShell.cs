/*
 * Base for shells that show tile regions in a 2D view. Each subclass supplies CreateRegionsInView,
 * and RegionsInView calls it on every read, so contours and dimensions work on a freshly built
 * list. BuildDimensionsInRegionInView collects points per line in a LineDimensionDataDictionary. A
 * vertical line along the left edge of the region bounds gets points from nested tile board and
 * simple border regions. A bottom line is added when boundingHeight is true, and DimensionsBuilder
 * turns the dictionary into dimensions. Only Surface objects are of interest, and view names
 * follow the view mode.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.Regions;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools.Snaping;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;

namespace Priteza.Framework.DraftElements.AssociatedModeShells
{
    public abstract class TileModeShell : AssociatedModeShell
    {
        /// <summary>
        /// Default offset of dimension lines from a region; callers negate it to put the lines on
        /// the other side.
        /// </summary>
        public const double DEFAULT_TILE_REGION_SHIFT = 40;

        /// <summary>
        /// Holds the list built by the most recent read of RegionsInView; the getter reassigns it
        /// every time.
        /// </summary>
        private List<RegionInView> regionsInView;

        protected abstract List<RegionInView> CreateRegionsInView();

        protected TileModeShell(AssociatedMode a) : base(a)
        {
        }

        /// <summary>
        /// Each read calls CreateRegionsInView again, so code that needs one list across several
        /// steps should read it once into a local.
        /// </summary>
        public List<RegionInView> RegionsInView
        {
            get
            {
                regionsInView = CreateRegionsInView();
                return regionsInView;
            }
        }


        public override Contour GetContour(bool dinamicGrid)
        {
            return Contours.GetRegionsContour(RegionsInView);
        }


        public override Contour GetBoundingContour()
        {
            return Contours.GetBoundingRegionContour(RegionsInView);
        }

        protected DimensionCollection BuildDimensionsInRegionInView(RegionInView reg,
                                                                    double shift)
        {
            // Shorthand for boundingHeight true, which keeps the boundary line even without points
            // and also adds the bottom line.
            return BuildDimensionsInRegionInView(reg, shift, true);
        }

        protected DimensionCollection BuildDimensionsInRegionInView(RegionInView reg,
                                                                   double shift,
                                                                   bool boundingHeight)
        {
            var dict = new LineDimensionDataDictionary();

            var matrix = reg.Matrix;

            /*сначала форомирование размерной линии по границе Area (обвязка)*/
            var boundsRect = reg.Region.Area.GetBounds();
            // Corners of the region bounds mapped through the region matrix: p1 is (X, Y), p2 is
            // (X, Y + Height) and p3 is (X + Width, Y). The boundary line runs from p1 to p2. For
            // example, bounds at 0, 0 with height 250 give a line from the image of (0, 0) to the
            // image of (0, 250).
            var p2 = matrix.Transform(new Point2D(boundsRect.X, boundsRect.Y + boundsRect.Height));
            var p1 = matrix.Transform(new Point2D(boundsRect.X, boundsRect.Y));
            var p3 = matrix.Transform(new Point2D(boundsRect.X + boundsRect.Width, boundsRect.Y));
            StreightLine2D boundLine = new StreightLine2D(p1, p2);
            dict[boundLine] = new DimensionsData { Shift = shift };

            var deltaStand = reg.Region.Area.GetBounds();

            if (reg.Region.Room != null
                && reg.Region.Room.Level != null)
            {
                deltaStand.Height = reg.Region.Room.Level.Height;
            }

            // Only WallTileBoardRegion and SimpleBorderRegion entries add points to the boundary
            // line; other region types are passed over.
            foreach (var r in reg.Region.RegionsInHiererhy)
            {
                if (r is WallTileBoardRegion)
                {
                    AfterConstructRegions((WallTileBoardRegion)r, matrix, boundingHeight, dict, boundLine);
                }
                else if (r is SimpleBorderRegion)
                {
                    AfterSimpleBoard((SimpleBorderRegion)r, dict, boundLine, matrix);
                }
            }

            // Without bounding height, a boundary line that collected no points is removed, so no
            // empty chain is built. With it, the line stays and a bottom line from p3 to p1 is
            // added with the same shift.
            if (!boundingHeight)
            {
                if (dict[boundLine].Points.Count == 0)
                {
                    dict.Remove(boundLine);
                }
            }
            else
            {
                var bottomLine = new StreightLine2D(p3, p1);
                dict[bottomLine] = new DimensionsData { Shift = shift };
            }

            // This call passes 6 as the last argument, where the floor and ceiling shells pass 0.
            return DimensionsBuilder.BuildDimensions(dict, AssociatedMode, 6);
        }

        /// <summary>
        /// Adds both corners of the bounds of the first FreeBorderRegion whose border path has
        /// exactly four coordinates, each mapped through the matrix. If no such region exists, the
        /// line is left unchanged.
        /// </summary>
        private static void AfterSimpleBoard(SimpleBorderRegion config,
                                       LineDimensionDataDictionary dict,
                                       StreightLine2D line,
                                       AffineTransform matrix)
        {
            Rectangle2D rect = null;
            foreach (var ro in config.CosmeticRegions)
            {
                if (!(ro is FreeBorderRegion freeRegion))
                {
                    continue;
                }

                if (freeRegion.BorderPath.GetNumCoords() == 4)
                {
                    rect = freeRegion.Area.GetBounds();
                    break;
                }
            }

            if (rect == null)
            {
                return;
            }

            dict[line].Points.Add(matrix.Transform(rect.Min));
            dict[line].Points.Add(matrix.Transform(rect.Max));
        }

        private static void AfterConstructRegions(WallTileBoardRegion region,
                                                  AffineTransform matrix,
                                                  bool boundingHeight,
                                                  LineDimensionDataDictionary dict,
                                                  StreightLine2D line)
        {
            foreach (var r in region.RegionsInHiererhy)
            {
                if (r == region ||
                    r is FreeBorderRegion ||
                    r is SimpleBorderRegion ||
                    r.ParentRegion != null &&
                    (r.ParentRegion is FreeBorderRegion || r.ParentRegion is SimpleBorderRegion))
                {
                    continue; //cut out all boards, which punches are belonged to
                }

                var area = r.Area;
                if (area == null)
                {
                    continue;
                }
                var bounds = area.GetBounds();
                // Regions less than 5 high add no points, which keeps very thin strips off the
                // chain.
                if (bounds.Height < 5)
                {
                    continue;
                }
                // Only the vertical extent is used: x is fixed at 0, and the bottom and top y of
                // the region bounds are transformed, giving two points per region.
                var p1 = matrix.Transform(new Point2D(0, bounds.Y));
                var p2 = matrix.Transform(new Point2D(0, bounds.Y + bounds.Height));

                // Without bounding height, a region whose transformed span is within 5 of the
                // board's full height is skipped. For example, a board height of 250 and a span of
                // 247 differ by 3, so that region adds nothing.
                if (!boundingHeight &&
                    Math.Abs(p1.Distance(p2) - region.Area.GetBounds().Height) < 5)
                {
                    continue;
                }
                dict[line].Points.Add(p1);
                dict[line].Points.Add(p2);
            }
        }

        /// <summary>
        /// At this level the result is empty, because CreateRegionsDimensions yields no dimensions.
        /// </summary>
        public override DimensionCollection BuildAutoDimensions()
        {
            var collection = new DimensionCollection();
            collection.AddRange(CreateRegionsDimensions());
            return collection;
        }

        private IEnumerable<Dimension> CreateRegionsDimensions()
        {
            return new DimensionCollection();
        }

        public override bool IsInterestinObject(object obj)
        {
            // Only Surface instances are of interest, unlike the room floor view, which accepts
            // murals and room objects.
            return obj is Surface;
        }

        public override string GetViewName()
        {
            return GetViewName((ViewModes)AssociatedMode.ViewMode);
        }

        /// <summary>
        /// Maps each view mode to a REGION_ name; Floor and any mode not listed both yield
        /// REGION_FLOOR.
        /// </summary>
        public static string GetViewName(ViewModes viewMode)
        {
            switch (viewMode)
            {
                case ViewModes.Floor:
                    return "REGION_FLOOR";
                case ViewModes.Wall:
                    return "REGION_WALL";
                case ViewModes.Mural:
                    return "REGION_MURAL";
                case ViewModes.MuralCaps:
                    return "REGION_MURALCAP";
                case ViewModes.ApertureSide:
                    return "REGION_APERTURESIDE";
                case ViewModes.Ceiling:
                    return "REGION_CEILING";
                default:
                    return "REGION_FLOOR";
            }
        }

        public override int GetAssociatedObjectID()
        {
            return 0;
        }
    }
}
