/*
 * Places a new tiled region, laid out as one tile or as a tilesNH by tilesNV block centred on a
 * base point. The target is either the region found under that point or a given region. DoCommand
 * finds the target and its view transform, lets ApplyTileLayout build the rotated rectangle, and
 * maps the result back to world coordinates. It stops early when the layout misses the parent's
 * free area. Otherwise the new region is inserted first among the cosmetic regions, becomes the
 * current region, and the returned command undoes the insertion.
 */
using System;
using System.Linq;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Details.Common;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D;
using Size = System.Drawing.Size;

namespace ApertureCommands
{
    public class CreateTiledRegionCommand : RegionCommandBase3
    {
        #region Fields

        /// <summary>
        /// Scale and view mode choose the views searched for the region under the base point. The
        /// view mode also flips the grid angle in bottom views.
        /// </summary>
        private readonly double _scale;
        private readonly bool _singleClick;
        private readonly int _tilesNH;
        private readonly int _tilesNV;
        private readonly Tile _tileToBeFilled;
        private readonly ViewModes _viewMode;
        private readonly Point2D _finalBasePoint;
        private readonly double _tileGridAngle;
        /// <summary>
        /// Width and height of one laid-out tile. When they differ from the tile's own size,
        /// DoCommand marks the schema as cut.
        /// </summary>
        private Size tilesNumber;
        /// <summary>
        /// When set, this region is the target and no point search is done.
        /// </summary>
        private readonly Region widthRegion;

        #endregion

        public CreateTiledRegionCommand(string name, Tile tileToBeFilled, bool singleClick, int tilesNH, int tilesNV, Point2D basePoint, double tileGridAngle, ViewModes viewMode, double scale, Size tilesNumber)
            : base(name)
        {
            this._tileToBeFilled = tileToBeFilled;
            this._singleClick = singleClick;
            this._tilesNH = tilesNH;
            this._tilesNV = tilesNV;
            this._tileGridAngle = tileGridAngle;
            this._finalBasePoint = basePoint;
            this._viewMode = viewMode;
            this._scale = scale;
            this.tilesNumber = tilesNumber;
        }
        
        /// <summary>
        /// Leaves view mode and scale unset; the target comes from widthRegion instead of a point
        /// search.
        /// </summary>
        public CreateTiledRegionCommand(string name, Tile tileToBeFilled, Point2D basePoint, Region widthRegion, double tileGridAngle, bool singleClick, int tilesNH, int tilesNV, Size tilesNumber): base(name)
        {
            this._tileToBeFilled = tileToBeFilled;
            this._singleClick = singleClick;
            this._tilesNH = tilesNH;
            this._tilesNV = tilesNV;
            this._tileGridAngle = tileGridAngle;
            this._finalBasePoint = basePoint;
            this.widthRegion = widthRegion;
            this.tilesNumber = tilesNumber;
        }

        
        private Size TilesNumber 
        {
            get { return this.tilesNumber; }
            set { this.tilesNumber = value; }
        }

        protected override Command DoCommand()
        {
            // The previous current region is passed to the returned command.
            Region fillRegion = RegionCommands.CurrentRegion;
            AffineTransform transform = null;
            // With a given widthRegion the transform stays null, so the layout is not mapped back
            // from view coordinates below.
            Region region = this.widthRegion ?? this.GetRegionInPointTransform(this._finalBasePoint, out transform);

            if (region == null)
            {
                return Command.DoNothing;
            }
            
            SimpleSchema schema = new SimpleSchema(this._tileToBeFilled);
            TiledRegion regionTiled = new TiledRegion(schema, Get.JointSelector.CreateJointSettings());

            CreateTiledRegionCommand.ApplyTileLayout(regionTiled, this.TilesNumber, this._finalBasePoint, this._singleClick, this._tilesNH, this._tilesNV, this._tileGridAngle, this._viewMode);
            if (transform != null) {
                // The inverse of the view matrix takes the area and starting point back to the
                // surface's coordinates. This is the same mapping used to test the click point.
                var matrix = transform.CreateInverse();
                regionTiled.FullArea = regionTiled.FullArea.CreateTransformedArea(matrix);
                regionTiled.StartingPoint = matrix.Transform(regionTiled.StartingPoint);
            }
            
            ContainerRegion parent = region.ParentRegion;
            if (parent == null) {
                throw new Exception("Container == null");
            }

            // The free area is the parent's area minus the areas of all connections of the
            // surface's main region.
            Area allowedArea = parent.Area.Clone();
            foreach (Region subRegion in parent.Surface.MainRegion.Connections) {
                allowedArea.Subtract(subRegion.Area);
            }

            Area fa = regionTiled.FullArea.Clone();
            fa.Intersect(allowedArea);
            // A layout with no overlap with the free area returns DoNothing before the new region
            // is inserted anywhere.
            if (fa.CalculateArea() == 0) {
                return Command.DoNothing;
            }

            // Example: a tile 300 wide laid out with a TilesNumber width of 200 marks the schema
            // as cut with width 200. This runs after the layout, which has already used
            // TilesNumber.
            if (this.TilesNumber.Width != this._tileToBeFilled.Width || this.TilesNumber.Height != this._tileToBeFilled.Height)
            {
                schema.CutTile = true;
                schema.CuttedWidth = this.TilesNumber.Width;
                schema.CuttedHeight = this.TilesNumber.Height;
            }

            // For tile-board parents, the new region goes into the grandparent's cosmetic list;
            // index 0 puts it first.
            if (parent is WallTileBoardRegion || parent is FloorTileBoardRegion) {
                parent.ParentRegion.CosmeticRegions.Insert(0, regionTiled);
            }
            else {
                parent.CosmeticRegions.Insert(0, regionTiled);
            }

            // The construction is built over the full area when present. With widthRegion set, its
            // placement comes from the new region's top-plane view.
            RegionConstruction lc = new RegionConstruction(regionTiled.FullArea ?? regionTiled.Area);
            if (this.widthRegion != null) {
                var rit =
                    RegionCommandBase3.FindRegionInView(regionTiled, ViewModes.PlaneTop);
                if (rit != null) {
                    transform = rit.Matrix;
                }
            }
            if (transform != null) {
                lc.SetOrigin(transform.Transform(Point2D.Zero));
                lc.SetOrtX(transform.Transform(Vector2D.OrtX));
            }

            regionTiled.ConstructionShape = lc.GetConstruction();
            RegionCommands.CurrentRegion = regionTiled;
            
            ChangeManager.Invalidate(parent.Surface, ChangeAspect.Mesh);

            return new RemoveRegionFromParentCommand(this, regionTiled, fillRegion);
        }

        /// <summary>
        /// Example: a 300 by 600 tile with joint 3 gives a 303 by 603 cell. With singleClick, that
        /// cell is centred on the point. Otherwise, with tilesNH 2 and tilesNV 3, the rectangle is
        /// 606 by 1809 centred on the point. The starting point is then the centre of the cell at
        /// the rectangle's X,Y corner, 151.5 and 301.5 in from it.
        /// </summary>
        public static void ApplyTileLayout(TiledRegion regionTiled, Size tilesNumber, Point2D currentPoint, bool singleClick, int tilesNH, int tilesNV, double angle, ViewModes viewMode) {
            Tile mainTile = regionTiled.TilingSchema.MainTile;
            double width = tilesNumber.Width + mainTile.JointSize;
            double height = tilesNumber.Height + mainTile.JointSize;

            Rectangle2D rectangle;
            if (singleClick) {
                rectangle = new Rectangle2D(currentPoint.X - width / 2, currentPoint.Y - height / 2, width, height);
                regionTiled.StartingPoint = currentPoint;
            } else {
                double shapeWidth = tilesNH * width;
                double shapeHeight = tilesNV * height;
                rectangle = new Rectangle2D(currentPoint.X - shapeWidth / 2, currentPoint.Y - shapeHeight / 2, shapeWidth, shapeHeight);
                regionTiled.StartingPoint = new Point2D(rectangle.X + width / 2, rectangle.Y + height / 2);
            }

            regionTiled.FullArea = new Area(rectangle);
            // Bottom views add half a turn to the angle.
            if (viewMode == ViewModes.PlaneBottom || viewMode == ViewModes.ObjectBottom) {
                angle += Math.PI;
            }
            
            // Rotation is about the base point, so the centred rectangle keeps its centre, and the
            // starting point is rotated with it.
            var transform = AffineTransform.GetRotateInstance(angle, currentPoint.X, currentPoint.Y);
            regionTiled.FullArea = regionTiled.FullArea.CreateTransformedArea(transform);
            regionTiled.TileGridAngle = angle;
            regionTiled.StartingPoint = transform.Transform(regionTiled.StartingPoint);
        }

        /// <summary>
        /// Tests the point against each view in turn, mapping it by the inverse view matrix and
        /// returning the first visible region in the hierarchy that contains it, with that view's
        /// matrix. With no hit, null is returned while transform keeps the last view's matrix.
        /// </summary>
        private VisibleRegion GetRegionInPointTransform(Point2D point, out AffineTransform transform) {
            transform = null;
            foreach (RegionInView rit in RegionHelpers.GetRegionsInView(this._viewMode, this._scale)) {
                transform = rit.Matrix;
                var wcs = rit.Matrix.CreateInverse().Transform(point);
                foreach (Region r in ((ContainerRegion)rit.Region).RegionsInHiererhy) {
                    if (r is VisibleRegion && r.Area.Contains(wcs)) {
                        return (VisibleRegion)r;
                    }
                }
            }

            return null;
        }
    }
}
