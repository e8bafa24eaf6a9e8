/*
 * Shows the tile regions of one wall face and dimensions them. The constructor requires
 * associatedMode.Object to be a WallFace. In output mode regions come from the wall itself;
 * otherwise they come from the wall view, spaced by the distance for the current view mode. Auto
 * dimensions combine per-region dimensions from TileModeShell with two chain dimensions: one
 * across the face's width and one up the wall's height. The associated id is the wall's ID.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Framework.UI;

namespace Priteza.Framework.DraftElements.AssociatedModeShells
{
    public class TileFaceShell : TileModeShell
    {
        private readonly WallFace wallFace;

        public TileFaceShell(AssociatedMode associatedMode) : base(associatedMode)
        {
            wallFace = AssociatedMode.Object as WallFace;
            if (WallFace == null)
            {
                throw new ArgumentException("associatedMode.Object must be WallFace");
            }
        }

        public WallFace WallFace => wallFace;


        protected override List<RegionInView> CreateRegionsInView()
        {
            // Output mode is checked first and uses the face's own regions without view spacing.
            if (PritezaView.OutputMode)
            {
                return RegionInViewShell.GetRegionsInWall(WallFace);
            }

            // When AssociatedMode is present, its ViewMode, cast to ViewModes, selects the spacing
            // between regions in the wall view.
            if (AssociatedMode != null)
            {
                return RegionInViewShell.GetRegionsInWallView(
                    RegionInViewShell.GetDistanceBetweenRegions((ViewModes)AssociatedMode.ViewMode));
            }
            return RegionInViewShell.GetRegionsInWall(WallFace);
        }

        public override int GetAssociatedObjectID()
        {
            return WallFace.Wall.ID;
        }

        public override DimensionCollection BuildAutoDimensions()
        {
            var collection = new DimensionCollection();
            collection.AddRange(BuildDimensionsInWall());
            collection.AddRange(BuildDimensionsBetweenWallFaces());
            return collection;
        }

        private DimensionCollection BuildDimensionsInWall()
        {
            var collection = new DimensionCollection();
            foreach (var reg in RegionsInView)
            {
                // Passing false for boundingHeight adds no bottom line and drops a boundary line
                // that received no points; see BuildDimensionsInRegionInView.
                collection.AddRange(
                    BuildDimensionsInRegionInView(reg, DEFAULT_TILE_REGION_SHIFT, false));
            }
            return collection;
        }

        private DimensionCollection BuildDimensionsBetweenWallFaces()
        {
            var collection = new DimensionCollection();
            // The left x and the width come from the bounds of the face's main surface region, and
            // the height comes from the wall.
            var face = AssociatedMode.Object as WallFace;
            var height = face.Wall.Height;
            var bounds = face.Surface.MainRegion.Area.GetBounds();
            var width = bounds.Width;
            var x = bounds.X;
            // The horizontal chain runs along y = 0 from x to x + width, is built with 50 (40 +
            // 10) as its fourth argument, and then gets Shift -40. For example, x 100 and width
            // 300 give a chain from (100, 0) to (400, 0).
            Dimension dimension = new ChainDimension(
                    AssociatedMode,
                    new Point2D(x, 0),
                    new Point2D(x + width, 0),
                    DEFAULT_TILE_REGION_SHIFT + 10,
                    1);
            dimension.Shift = -DEFAULT_TILE_REGION_SHIFT;
            collection.Add(dimension);
            // The vertical chain goes from (x, 0) to (x, height) with 80 as its fourth argument,
            // and keeps whatever shift its constructor sets.
            dimension = new ChainDimension(
                    AssociatedMode,
                    new Point2D(x, 0),
                    new Point2D(x, height),
                    DEFAULT_TILE_REGION_SHIFT + 40,
                    1);
            collection.Add(dimension);
            return collection;
        }
    }
}
