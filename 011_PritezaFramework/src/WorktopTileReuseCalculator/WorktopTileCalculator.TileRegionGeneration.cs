/*
 * Cuts worktop regions into tile-sized pieces and records them, with their offcuts, in per-tile
 * lists keyed by TileID that the calculator holds as shared state. GenerateTileRegions walks along
 * a structure segment and creates one reuse record per tile length. GenerateMainVerticalArea walks
 * a line the same way, but attaches each piece as an offcut to a record that already exists. For
 * single-bullnose counter tops, both also add front strips through RegenerateTileBullnoseData.
 * AddReuseMatrix moves each item and offcut into its own bounding-box space and stores it twice,
 * once as is and once possibly turned a quarter turn, while GetTileRegionArea and GetTileAngle
 * turn one tile region into a scaled area aligned to the origin.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals.OutlinedConstruction;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Regions; using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Tiles.Tiling.TileOffcuts;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.WorktopTileReuseCalculator
{
    /// <summary>
    /// Classe che implementa un calcolatore dei riusi dei tesserati di una region.
    /// </summary>
    public partial class WorktopTileCalculator
    {
        /// <summary>
        /// Analisi area
        /// </summary>
        /// <param name="tile">the tile used</param>
        /// <param name="reusableItems">list of the reusable items</param>
        private void AddReuseMatrix(Tile tile, List<TileReuseDataHorizontal> reusableItems)
        {
            // Only TileReuseDataVertical is checked, but a new TileID is added to both
            // dictionaries at once, so both hold the same keys and every later item and offcut is
            // appended to these two lists.
            if (!TileReuseDataVertical.ContainsKey(tile.TileID))
            {
                TileReuseDataVertical.Add(tile.TileID, new List<TileReuseDataHorizontal>());
                TileReuseDataVertical90.Add(tile.TileID, new List<TileReuseDataHorizontal>());
            }

            //FILL ITEM
            foreach (var reusableItem in reusableItems)
            {
                //reusable region defined as main
                var mainRegion = new TileRegion(tile, new AffineTransform());
                //reusable region bounds
                Rectangle2D reusableItemBounds = reusableItem.ShapeBounds;
                //convert the reusable region to the bounds space
                AffineTransform at = AffineTransform.GetTranslateInstance(-reusableItemBounds.X, -reusableItemBounds.Y);
                // Translating by minus the bounds origin moves the shape so its bounding box
                // starts at (0,0); e.g. bounds at (1200, 300) shift every point by (-1200, -300).
                var mainArea = new Area(at.CreateTransformedShape(reusableItem.TileShape));
                mainRegion.SetArea(mainArea);
                mainRegion.TiledRegion = reusableItem.TileRegion.TiledRegion;
                // The size rectangle carries only the width and height of the bounds, since the
                // shape now lives in its own local space starting at the origin.
                var reuseData = new TileReuseDataHorizontal(mainRegion, new Rectangle2D(reusableItemBounds.Width, reusableItemBounds.Height), reusableItem.IsMainItem, true);
                reuseData.Transform = new AffineTransform(reusableItem.OriginTransform);
                reuseData.TexturedRegion = reusableItem.TexturedRegion;
                // PreConcatenate combines the translation into the transform built from
                // OriginTransform, so the stored transform leads into the same local space as
                // mainArea.
                reuseData.Transform.PreConcatenate(at);
                reuseData.GetUnitBounds();
                TileReuseDataVertical[tile.TileID].Add(reuseData);
                // densityQuotient keeps the smallest bounds side seen over all items and offcuts;
                // this code only ever lowers it.
                double minHorizontal = Math.Min(reusableItemBounds.Width, reusableItemBounds.Height);
                if (minHorizontal < densityQuotient)
                {
                    densityQuotient = minHorizontal;
                }

                var mainRegionVertical = new TileRegion(tile, new AffineTransform());
                // A value from -0.1 to 201 selects the quarter-turn copy, e.g. TileHeight 600 and
                // width 500 give 100 and the copy is turned, while width 900 gives -300 and the
                // copy keeps its orientation.
                var angleFlagging = reuseData.TileHeight - reusableItemBounds.Width;
                var transformVertical = new AffineTransform(reuseData.Transform);
                var mainAreaVertical = new Area(mainArea);
                var isDifferentAngle = false;
                if (angleFlagging >= -0.1 && angleFlagging <= 201)
                {
                    isDifferentAngle = true;
                    // A -90° rotation maps (x, y) to (y, -x), and the translation by (0, width)
                    // then gives (y, width - x), so a width×height box lands back in the positive
                    // quadrant as height×width, e.g. 600×300 becomes 300×600.
                    at = AffineTransform.GetRotateInstance(-(Math.PI) / 2.0);
                    at.PreConcatenate(AffineTransform.GetTranslateInstance(0, reusableItemBounds.Width));
                    mainAreaVertical = new Area(at.CreateTransformedShape(mainAreaVertical));
                    // The bounds are swapped to match the turned area, so the size rectangle below
                    // carries the turned dimensions.
                    reusableItemBounds = new Rectangle2D(reusableItemBounds.Height, reusableItemBounds.Width);
                    // The same rotation is combined into the transform, so the stored transform
                    // still leads onto the turned area.
                    transformVertical.PreConcatenate(at);
                };

                mainRegionVertical.SetArea(mainAreaVertical);
                mainRegionVertical.TiledRegion = reusableItem.TileRegion.TiledRegion;

                var reuseDataHorizontal = new TileReuseDataHorizontal(mainRegionVertical, new Rectangle2D(reusableItemBounds.Width, reusableItemBounds.Height), reusableItem.IsMainItem, true);
                reuseDataHorizontal.Transform = new AffineTransform(transformVertical);
                reuseDataHorizontal.TexturedRegion = reusableItem.TexturedRegion;
                if (isDifferentAngle)
                {
                    // A turned copy gets TileAngle 0; an unturned copy keeps the angle set by the
                    // constructor.
                    reuseDataHorizontal.TileAngle = 0;
                }
                
                reuseDataHorizontal.GetUnitBounds();
                // For entries added here, each item and each offcut adds one record to
                // TileReuseDataVertical and one to TileReuseDataVertical90 in the same order, so
                // the two lists grow in step.
                TileReuseDataVertical90[tile.TileID].Add(reuseDataHorizontal);

                //FILL OFFCUT
                foreach (FreeTileOffcut offcut in reusableItem.Offcuts)
                {
                    // The flag is reset for each offcut, so an item that was turned does not mark
                    // its offcuts as turned.
                    isDifferentAngle = false;

                    //offcut region defined as main
                    var offcutRegion = new TileRegion(tile, new AffineTransform());
                    // Offcuts follow the same two-copy scheme as items, but take their size from
                    // the bounds of their own shape and their starting transform from
                    // offcut.Transform.
                    Rectangle2D offcutBounds = offcut.Shape.GetBounds();
                    AffineTransform atv = AffineTransform.GetTranslateInstance(-offcutBounds.X, -offcutBounds.Y);
                    var offcutArea = new Area(atv.CreateTransformedShape(offcut.Shape));
                    
                    offcutRegion.SetArea(offcutArea);
                    // The offcut takes the tiled region of the region that accepts it, not of the
                    // item it was cut from.
                    offcutRegion.TiledRegion = offcut.AcceptorRegion.TiledRegion;
                    var offcutData = new TileReuseDataHorizontal(offcutRegion, new Rectangle2D(offcutBounds.Width, offcutBounds.Height), offcut.IsMain, true);
                    offcutData.Transform = new AffineTransform(offcut.Transform);
                    offcutData.Transform.PreConcatenate(atv);
                    offcutData.TexturedRegion = offcut.TexturedRegion;
                    offcutData.GetUnitBounds();
                    TileReuseDataVertical[tile.TileID].Add(offcutData);
                    double min = Math.Min(offcutBounds.Width, offcutBounds.Height);
                    if (min < densityQuotient)
                    {
                        densityQuotient = min;
                    }
                    var offcutRegionVertical = new TileRegion(tile, new AffineTransform());
                    var offcutAngleFlagging = offcutData.TileHeight - offcutBounds.Width;
                    var offcutTransformVertical = new AffineTransform(offcutData.Transform);
                    var offcutAreaVertical = new Area(offcutArea);
                    // The same -0.1 to 201 test, made on the offcut's own height and width,
                    // decides its quarter turn independently of the item's.
                    if (offcutAngleFlagging >= -0.1 && offcutAngleFlagging <= 201)
                    {
                        isDifferentAngle = true;
                        atv = AffineTransform.GetRotateInstance(-(Math.PI) / 2.0);
                        atv.PreConcatenate(AffineTransform.GetTranslateInstance(0, offcutBounds.Width));
                        offcutAreaVertical = new Area(atv.CreateTransformedShape(offcutAreaVertical));
                        offcutBounds = new Rectangle2D(offcutBounds.Height, offcutBounds.Width);
                        offcutTransformVertical.PreConcatenate(atv);
                    };


                    offcutRegionVertical.SetArea(offcutAreaVertical);
                    offcutRegionVertical.TiledRegion = offcut.AcceptorRegion.TiledRegion;
                    var reuseDataOffcutHorizontal = new TileReuseDataHorizontal(offcutRegionVertical, new Rectangle2D(offcutBounds.Width, offcutBounds.Height), offcut.IsMain, true);
                    reuseDataOffcutHorizontal.Transform = offcutTransformVertical;
                    reuseDataOffcutHorizontal.TexturedRegion = offcut.TexturedRegion;
                    if (isDifferentAngle)
                    {
                        reuseDataOffcutHorizontal.TileAngle = 0;
                    }

                    reuseDataOffcutHorizontal.GetUnitBounds();
                    TileReuseDataVertical90[tile.TileID].Add(reuseDataOffcutHorizontal);


                }
            }
        }

        /// <summary>
        /// Primo step singola tile trasformata
        /// </summary>
        public static Area GetTileRegionArea(TileRegion tileRegion, double scale)
        {

            // The region is turned back by the laying angle; when isInRotationRequired is false, a
            // half turn is added, so an angle of 0 then gives a rotation of π.
            double rotIn = -GetTileAngle(tileRegion);
            if (!isInRotationRequired(tileRegion.Surface))
                rotIn += Math.PI;

            // Rotations within 1e-6 of zero are skipped entirely, leaving both areas as they are.
            bool needTransform = Math.Abs(rotIn) > 1e-6;
            var region = tileRegion.GetFullArea();
            Area rotArea = tileRegion.Area;
            if (needTransform)
            {
                // Both the full tile area and the cut area rotate about the same tile centre, so
                // the cut keeps its position inside the tile.
                var rot2 = AffineTransform.GetRotateInstance(rotIn,
                                                            tileRegion.TileCenter.X,
                                                            tileRegion.TileCenter.Y);

                region = rot2.CreateTransformedArea(region);
                rotArea = rot2.CreateTransformedArea(tileRegion.Area);
            }
            // The move to the origin uses the bounds of the full tile, not of the cut, so the cut
            // keeps its place in the tile, e.g. a cut in the right half of a 600-wide tile stays
            // at x 300–600 before scaling.
            var rot2b = region.GetBounds();

            var finalTileArea = rotArea.CreateTransformedArea(AffineTransform.GetTranslateInstance(-rot2b.X, -rot2b.Y));
            // Scaling comes after the move to the origin, so the tile corner stays at (0,0).
            finalTileArea = finalTileArea.CreateTransformedArea(AffineTransform.GetScaleInstance(scale, scale));

            // Reversed surfaces are mirrored only when the surface also needs rotation. If the
            // full area is Tile.Height tall, with height 600 and scale 0.5, y from 0..300 becomes
            // -300..0 after the flip and is shifted back to 0..300.
            if (tileRegion.Surface != null && tileRegion.Surface.Reversed && isInRotationRequired(tileRegion.Surface))
            {
                finalTileArea = finalTileArea.CreateTransformedArea(AffineTransform.GetScaleInstance(1, -1));
                finalTileArea = finalTileArea.CreateTransformedArea(AffineTransform.GetTranslateInstance(0, tileRegion.Tile.Height * scale));
            }
            return finalTileArea;
        }

        /// <summary>
        /// Calcolo angolo di posa zona container-tile
        /// </summary>
        public static double GetTileAngle(TileRegion tileRegion)
        {
            // The laying angle is the container's UV angle minus the tile region's own UV angle;
            // if TiledRegion is not a VisibleRegion, the cast throws InvalidCastException.
            double containerAngle = ((VisibleRegion)tileRegion.TiledRegion).UVTransform.Angle - tileRegion.UVTransform.Angle;
            double tileAngle = tileRegion.Angle;

            // Angles within OFFSET of a full turn, positive or negative, count as 0.
            if (Math.Abs(tileAngle - Math.PI * 2.0) < OFFSET || Math.Abs(tileAngle + Math.PI * 2.0) < OFFSET)
            {
                tileAngle = 0;
            }

            if (Math.Abs(containerAngle - Math.PI * 2.0) < OFFSET || Math.Abs(containerAngle + Math.PI * 2.0) < OFFSET)
            {
                containerAngle = 0;
            }

            // Angles beyond ±2π lose one turn only, e.g. 7.0 becomes about 0.717, while 13.0
            // becomes about 6.717 and stays above 2π.
            if (containerAngle > 2.0 * (Math.PI))
            {
                containerAngle = containerAngle - (2 * Math.PI);
            }
            else if (containerAngle < -2.0 * (Math.PI))
            {
                containerAngle = containerAngle + (2 * Math.PI);
            }

            if (tileAngle > 2.0 * (Math.PI))
            {
                tileAngle = tileAngle - (2 * Math.PI);
            }
            else if (tileAngle < -2.0 * (Math.PI))
            {
                tileAngle = tileAngle + (2 * Math.PI);
            }

            // The laying angle returned is the normalized container angle.
            double tileGridAngle = containerAngle;

            tileAngle = tileGridAngle;

            return tileAngle;
        }
        /// <summary>
        /// GetTileRegionArea adds a half turn when this returns false, and mirrors reversed
        /// surfaces only when it returns true. A null surface, corner and floor fins, roof dormers
        /// and Mural surfaces of Mural constructions give false; any other surface gives true.
        /// </summary>
        private static bool isInRotationRequired(Surface constructionSurface)
        {
            if (constructionSurface == null)
                return false;

            if (constructionSurface.Type == SurfaceType.CornerFin ||
                    constructionSurface.Type == SurfaceType.FloorFin)
                return false;

            if (constructionSurface.Construction is RoofDormer)
                return false;

            if (constructionSurface.Type == SurfaceType.Mural &&
                    constructionSurface.Construction is Mural)
                return false;

            return true;
        }
        /// <summary>
        /// Slices the worktop region into strips along structureSegment, one per tile length, and
        /// each strip becomes a new reuse record. maxTile is the longer tile side, and the offset
        /// into the current tile is the projected distance from areaSegment.P1, taken modulo
        /// maxTile.
        /// </summary>
        private List<TileReuseDataHorizontal> GenerateTileRegions(Tile tile, Segment2D areaSegment, BaseWorktopRegion worktopRegion, Segment2D structureSegment, double vDisplacement = 0, double normalDisplacement = 0)
        {
            var reuseDataGenerationOperations = new List<TileReuseDataHorizontal>();
            double maxTile = Math.Max(tile.Height, tile.Width);
            Point2D projection1 = areaSegment.Project(structureSegment.P1);
            var vdistance = areaSegment.P1.Distance(projection1);
            // A projection within 1 unit of the start is replaced by normalDisplacement when that
            // is positive.
            if (vdistance < 1 && normalDisplacement > 0)
                vdistance = normalDisplacement;
            // Example: maxTile 600 and vdistance 1450 give j = 2 and finalHorizontalDistance 250,
            // so the first strip fills the remaining 350 of the tile, or less if the segment is
            // shorter.
            int j = (int)(vdistance / maxTile);

            var finalHorizontalDistance = vdistance - (j * maxTile);
            var horizontalDistance = structureSegment.Length;

            var reusableRegion = new TileRegion(tile, new AffineTransform());
            Rectangle2D bounds = worktopRegion.Bounds;

            var hDistance = Math.Min(maxTile - finalHorizontalDistance, horizontalDistance);
            // The first strip is cut from the worktop shape from x = 0, spanning the full bounds
            // height, and is then moved to x = finalHorizontalDistance within the tile and by
            // vDisplacement vertically.
            var initialTilebounds = new Rectangle2D(0, 0, hDistance, bounds.Height);
            var area = new Area(initialTilebounds);
            area.Intersect(worktopRegion.Shape);

            var at = AffineTransform.GetTranslateInstance(finalHorizontalDistance, vDisplacement);
            var t = at.CreateTransformedArea(area);
            // The worktop's own Transform gets this translation combined in, and that Transform is
            // what every record from this call is given.
            worktopRegion.Transform.PreConcatenate(at);
            // Only the first strip is flagged as main; later strips pass false.
            var result = new TileReuseDataHorizontal(reusableRegion, t.GetBounds(), true, true);
            reusableRegion.SetArea(t);
            reusableRegion.TiledRegion = worktopRegion.TiledRegion;
            result.Transform = worktopRegion.Transform;
            result.OriginTransform = worktopRegion.OriginTransform;
            result.Offcuts.Clear();
            result.PossibleOffcuts.Clear();
            reuseDataGenerationOperations.Add(result);
            // Every record is also appended to TileReuseDataTileImage under the tile's ID, and the
            // list is created on first use.
            if (TileReuseDataTileImage.ContainsKey(tile.TileID))
            {
                TileReuseDataTileImage[tile.TileID].Add(result);
            }
            else
            {
                TileReuseDataTileImage.Add(tile.TileID, new List<TileReuseDataHorizontal>() { result });
            }

            horizontalDistance = horizontalDistance - hDistance;

            // Bullnose front strips are regenerated once per call, before the remaining strips;
            // each call appends a new set to KitchenRegions and BullnoseItems.
            if (isKitchenWorktop(worktopRegion))
            {
                RegenerateTileBullnoseData(tile, worktopRegion);
            }

            // The rest of the segment is used up in full tile lengths, and a leftover of 1 unit or
            // less makes no strip; a 1000 segment with the example above gives strips of 350, 600
            // and 50.
            while (horizontalDistance > 1)
            {
                j++;
                reusableRegion = new TileRegion(tile, new AffineTransform());
                double minDist = Math.Min(maxTile, horizontalDistance);
                // Each strip starts where the previous one ended along the worktop, but is moved
                // back by its own x so it starts at 0 in a fresh tile.
                var localSegment = new Rectangle2D(initialTilebounds.MaxX, 0, minDist, bounds.Height);
                area = new Area(localSegment);
                area.Intersect(worktopRegion.Shape);
                var tp = AffineTransform.GetTranslateInstance(-localSegment.X, vDisplacement);
                var v = tp.CreateTransformedArea(area);
                result = new TileReuseDataHorizontal(reusableRegion, v.GetBounds(), false, true);
                reusableRegion.SetArea(v);
                reusableRegion.TiledRegion = worktopRegion.TiledRegion;
                result.Transform = worktopRegion.Transform;
                result.OriginTransform = worktopRegion.OriginTransform;

                result.Offcuts.Clear();
                result.PossibleOffcuts.Clear();
                reuseDataGenerationOperations.Add(result);
                initialTilebounds = localSegment;
                horizontalDistance -= minDist;
                if (TileReuseDataTileImage.ContainsKey(tile.TileID))
                {
                    TileReuseDataTileImage[tile.TileID].Add(result);
                }
                else
                {
                    TileReuseDataTileImage.Add(tile.TileID, new List<TileReuseDataHorizontal>() { result });
                }
            }

            return reuseDataGenerationOperations;
        }

        /// <summary>
        /// True only for a WorktopRegion whose surface belongs to an AdvancedCounterTopMural with
        /// front shape SingleBullnose; other region types, other constructions and an unset front
        /// shape give false.
        /// </summary>
        private bool isKitchenWorktop(BaseWorktopRegion region)
        {
            if (!(region is WorktopRegion))
                return false;

            var mural = (region.Surface.Construction as AdvancedCounterTopMural);

            if (mural == null)
                return false;

            if (!mural.FrontShapeType.HasValue)
                return false;

            return mural.FrontShapeType.Value == Datamodel.Priteza.Datamodel.Architect.Murals.FrontShapeTypes.SingleBullnose;
        }
        /// <summary>
        /// Height of a bullnose strip: the bottom profile depth, or the front profile bevel width
        /// when the depth is under 0.1, and 0 when there is no mural.
        /// </summary>
        private double BottomProfileHeigth(AdvancedCounterTopMural mural)
        {
            if (mural == null)
                return 0;

            if (mural.BottomProfileDepth < 0.1)
                return mural.GetFrontProfileFaceBevel().Width;

            return mural.BottomProfileDepth;
        }
        /// <summary>
        /// Adds a strip of width areaWith and bullnose height, placed at (startPointX,
        /// startPointY), as an offcut of tileReuseData, and records its bounds in UnitBounds.
        /// Returns null and changes nothing when the worktop is not a single-bullnose kitchen
        /// worktop.
        /// </summary>
        private FreeTileOffcut AddBullnoseOffcut(TileReuseDataHorizontal tileReuseData, BaseWorktopRegion worktopRegion, Tile tile, double areaWith, double startPointX, double startPointY)
        {
            if (!isKitchenWorktop(worktopRegion))
                return null;

            // This cast holds because isKitchenWorktop has just confirmed the construction type.
            var mural = (AdvancedCounterTopMural)worktopRegion.Surface.Construction;
            var bullnoseHeigth = BottomProfileHeigth(mural);

            var bullnoseArea = new Area(new Rectangle2D(0,0,areaWith, bullnoseHeigth));
            var newShape = AffineTransform.GetTranslateInstance(startPointX, startPointY).CreateTransformedArea(bullnoseArea);
            var reusableRegion = new TileRegion(tile, new AffineTransform());
            var offcutMain = new FreeTileOffcut(newShape);

            reusableRegion.TiledRegion = worktopRegion.TiledRegion;
            reusableRegion.SetArea(newShape);
            // The area of the receiving piece and its computed size are passed along with the
            // strip shape.
            offcutMain.SetAcceptorRegion(reusableRegion, newShape, tileReuseData.TileRegion.Area,
                tileReuseData.TileRegion.Area.CalculateArea());
            tileReuseData.Offcuts.Add(offcutMain);

            tileReuseData.UnitBounds.Add(newShape.GetBounds());
            return offcutMain;
        }
        /// <summary>
        /// Cuts the worktop along currentLine into tile-length pieces as GenerateTileRegions does,
        /// but attaches each piece as an offcut to the existing record at the matching tile index
        /// in tiledRegions. Returns the first and last offcut with their indices, and both pairs
        /// are the same when only one piece is cut.
        /// </summary>
        private ValueTuple<FreeTileOffcut,int, FreeTileOffcut, int> GenerateMainVerticalArea(Tile tile, double verticalDisplacement, Segment2D originalArea, List<TileReuseDataHorizontal> tiledRegions, BaseWorktopRegion initialWorktopRegion, Segment2D currentLine)
        {

            double maxTile = Math.Max(tile.Height, tile.Width);
            Point2D projection1 = originalArea.Project(currentLine.P1);
            Point2D projection2 = originalArea.Project(currentLine.P2);

            var vector = new Vector2D(projection1, projection2);

            // A negative dot product means the line runs against originalArea, so the endpoints
            // are swapped; projection1 is then the one reached first from originalArea.P1, and the
            // walk moves forward.
            if (vector * originalArea.Vector < 0)
            {
                var pp = projection1;
                projection1 = projection2;
                projection2 = pp;

            }

            var vdistance = originalArea.P1.Distance(projection1);
            // j picks the tile index where the line starts, and it must be below
            // tiledRegions.Count, or the indexer throws ArgumentOutOfRangeException.
            int j = (int)(vdistance / maxTile);

            var finalHorizontalDistance = vdistance - (j * maxTile);
            var horizontalDistance = currentLine.Length;

            var reusableRegion = new TileRegion(tile, new AffineTransform());
            Rectangle2D bounds = initialWorktopRegion.Bounds;

            var hDistance = Math.Min(maxTile - finalHorizontalDistance, horizontalDistance);
            var initialTilebounds = new Rectangle2D(0, 0, hDistance, bounds.Height);
            var area = new Area(initialTilebounds);
            area.Intersect(initialWorktopRegion.Shape);

            var at = AffineTransform.GetTranslateInstance(finalHorizontalDistance, verticalDisplacement);
            var t = at.CreateTransformedArea(area);
            // Only the first piece is created with the true flag; pieces made in the loop use the
            // one-argument constructor.
            var offcutMain = new FreeTileOffcut(t, true);
            var reuseData = tiledRegions[j];
            reusableRegion.TiledRegion = initialWorktopRegion.TiledRegion;
            reusableRegion.SetArea(t);
            offcutMain.SetAcceptorRegion(reusableRegion, t, reuseData.TileRegion.Area, reuseData.TileRegion.Area.CalculateArea());
            // As in GenerateTileRegions, the worktop's Transform gets this translation combined in
            // before the first offcut takes it.
            initialWorktopRegion.Transform.PreConcatenate(at);
            offcutMain.Transform = initialWorktopRegion.Transform;
            offcutMain.OriginTransform = initialWorktopRegion.OriginTransform;
            if (initialWorktopRegion.TexturedRegion != null)
                offcutMain.TexturedRegion = initialWorktopRegion.TexturedRegion;
            reuseData.Offcuts.Add(offcutMain);

            // The piece's bounds are recorded on the receiving record, so its UnitBounds collect
            // every piece placed into it.
            reuseData.UnitBounds.Add(t.GetBounds());
            var startMain = offcutMain;
            var endMain = offcutMain;
            var startPos = j;
            var endPos = j;
            if (isKitchenWorktop(initialWorktopRegion))
            {
                RegenerateTileBullnoseData(tile, initialWorktopRegion);
            }
            

            horizontalDistance -= hDistance;
            // Further pieces go to the next records in turn; the walk stops early when
            // tiledRegions runs out, and a leftover of 1 unit or less is dropped.
            while (horizontalDistance > 1)
            {
                j++;
                if (tiledRegions.Count <= j)
                    break;
                reusableRegion = new TileRegion(tile, new AffineTransform());
                double minDist =  Math.Min(maxTile, horizontalDistance);
                var localSegment = new Rectangle2D(initialTilebounds.MaxX, 0, minDist, bounds.Height);
                var minArea = new Area(localSegment);
                minArea.Intersect(initialWorktopRegion.Shape);
                var tp = AffineTransform.GetTranslateInstance(-localSegment.X, verticalDisplacement);
                var v = tp.CreateTransformedArea(minArea);

                offcutMain = new FreeTileOffcut(v);
                if (initialWorktopRegion.TexturedRegion != null)
                    offcutMain.TexturedRegion = initialWorktopRegion.TexturedRegion;

                reusableRegion.TiledRegion = initialWorktopRegion.TiledRegion;
                offcutMain.SetAcceptorRegion(reusableRegion, v, tiledRegions[j].TileRegion.Area, tiledRegions[j].TileRegion.Area.CalculateArea());
                tiledRegions[j].Offcuts.Add(offcutMain);

                // The bounds are added to the UnitBounds of the piece that receives the offcut.
                tiledRegions[j].UnitBounds.Add(v.GetBounds());
                initialTilebounds = localSegment;
                horizontalDistance -= minDist;
                // endMain and endPos follow the last piece actually placed, so they stay equal to
                // the start pair when the loop places none.
                endMain = offcutMain;
                endPos = j;
            }
            return new ValueTuple<FreeTileOffcut, int, FreeTileOffcut, int>(startMain, startPos, endMain, endPos);

        }

        /// <summary>
        /// Adds one front strip for each plane face built on the front profile, sized face length
        /// by bottom profile height, and files the same record under the tile's ID in both
        /// KitchenRegions and BullnoseItems. The construction must be an AdvancedCounterTopMural,
        /// which callers check first with isKitchenWorktop.
        /// </summary>
        private void RegenerateTileBullnoseData(Tile tile, BaseWorktopRegion worktopRegion)
        {
            var mural = (AdvancedCounterTopMural)worktopRegion.Surface.Construction;

            foreach (var face in mural.Faces)
            {
                if (face.Surface is PlaneSurface && face.BuiltOnFrontProfile != null)
                {
                    var frontArea = new Rectangle2D(0, 0, face.Length, BottomProfileHeigth(mural));
                    var reusableRegion = new TileRegion(tile, new AffineTransform());
                    reusableRegion.SetArea(new Area(frontArea));
                    // Strips are not main and are placed at the origin, with no worktop transform
                    // or tiled region set.
                    var result = new TileReuseDataHorizontal(reusableRegion, frontArea, false, true);
                    if (KitchenRegions.ContainsKey(tile.TileID))
                    {
                        KitchenRegions[tile.TileID].Add(result); 
                    }
                    else
                    {
                        KitchenRegions.Add(tile.TileID, new List<TileReuseDataHorizontal>() { result });
                    }
                    if (BullnoseItems.ContainsKey(tile.TileID))
                    {
                        BullnoseItems[tile.TileID].Add(result);
                    }
                    else
                    {
                        BullnoseItems.Add(tile.TileID, new List<TileReuseDataHorizontal>() { result });
                    }
                }
            }

        }
    }
}
