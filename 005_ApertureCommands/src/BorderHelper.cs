/*
 * Helpers for border regions on a surface. They pick a tiling schema and joint settings for a new
 * border, find the regions that a border's strip or half-plane overlaps, and shift regions along a
 * border normal. GetRegionsAlongBorder passes a straight border's normal and line to
 * GetRegionsInBorderArea, which builds a clip polygon with CreateBorderArea and keeps the regions
 * whose area overlaps it. CalculateBorderMoves and CalculateRegionTranslations move the model
 * objects directly and also report what they moved: the shift applied to each region, and the
 * tiling start point from before the shift. For edge borders, TransformEdgeBorderPoints moves the
 * corners of the profiled edges by the same transform and flags them for a layout refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Datamodel.Tiling;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.BorderTools;
using Priteza.Geom2D.Shapes.Tools;
using static Priteza.Framework.Get;

namespace ApertureCommands
{
    public static class BorderHelper
    {
        /// <summary>
        /// Возвращает активный тайлинг схему
        /// </summary>
        /// <returns></returns>
        public static TilingSchema CreateBorderTilingSchema()
        {
            // With no current border schema, a SimpleSchema built from the current border tile is
            // returned; otherwise the result of Clone() on the current schema is returned.
            if (TileSelector.CurrentBorderTilingSchema == null)
                return new SimpleSchema(TileSelector.CurrentBorderTile);

            return TileSelector.CurrentBorderTilingSchema.Clone();
        }

        /// <summary>
        /// Создает объект настроек швов.
        /// </summary>
        /// <param name="fillRegionType">Тип области заливки ("Пол" или "Стена").</param>
        /// <returns>Объект настроек швов.</returns>
        public static JointSettings CreateJointSettings(SurfaceType fillRegionType)
        {
            var settings = JointSelector.CreateJointSettings();

            // A Floor surface takes the floor grout colour, and any other SurfaceType takes the
            // wall grout colour.
            settings.Grout = fillRegionType == SurfaceType.Floor ?
                JointSelector.CurrentFloorJointColor :
                JointSelector.CurrentWallJointColor;

            return settings;
        }

        /// <summary>
        /// Вычисляет регионы, которые попадают в выделенную зону.
        /// </summary>
        /// <param name="surface">Поверхность.</param>
        /// <param name="border">Область.</param>
        /// <returns>Список регионов.</returns>
        internal static List<Region> GetRegionsAlongBorder(Surface surface, StraightBorder border)
        {
            return GetRegionsInBorderArea(surface, border, border.GetNormal(), border.GetLine());
        }

        /// <summary>
        /// Вычисляет регионы, которые попадают в выделенную зону.
        /// </summary>
        /// <param name="surface">Поверхность.</param>
        /// <param name="border">Область.</param>
        /// <param name="borderNormal">Нормаль к области.</param>
        /// <param name="borderClip">Отрезок по которому будет происходить инициализация области.</param>
        /// <returns>Список регионов.</returns>
        internal static List<Region> GetRegionsInBorderArea(
            Surface surface, FreeBorderRegion border, Vector2D borderNormal, Line2D borderClip)
        {
            var borderHeight = border.GetHeight();
            var bounds = surface.MainRegion.Area.GetBounds();
            // The diagonal of the main region's bounding box is used as the reach of the
            // half-plane clip, so the clip covers the surface on the normal side; bounds 0..3 by
            // 0..4 give a reach of 5.
            double insideOffset = bounds.Min.Distance(bounds.Max);
            var area = CreateBorderArea(border, borderClip, borderNormal, insideOffset);

            List<Region> result = new List<Region>();
            foreach (var region in surface.MainRegion.RegionsInHiererhy)
            {
                // Skips the border itself, regions with no surface, main and connection regions,
                // the border's direct children, and any region whose parent is a free border.
                if (region != border
                    && region.Surface != null
                    && !(region is MainRegion)
                    && !(region is ConnectionRegion)
                    && region.ParentRegion != border
                    && !(region.ParentRegion is FreeBorderRegion))
                {
                    var clone = region.Area.Clone();

                    // For fill regions, the part lying under the border's full area is cut away
                    // first, so a fill that overlaps the clip only beneath the border is not
                    // counted.
                    if (region.IsFillRegion)
                        clone.Subtract(border.FullArea);

                    // The intersection is done on the clone, so the region's own area is left
                    // unchanged.
                    clone.Intersect(area);

                    // Only a positive overlap counts; regions that merely touch the clip give zero
                    // area and are left out.
                    if (clone.CalculateArea() > 0)
                        result.Add(region);
                }
            }

            return result;
        }

        /// <summary>
        /// Вычисляет область заполнения.
        /// </summary>
        /// <param name="border">Область.</param>
        /// <param name="borderClip">Отрезок по которому будет происходить инициализация области.</param>
        /// <param name="borderNormal">Нормаль к области.</param>
        /// <param name="insideOffset">Вылет области.</param>
        /// <returns>Область заполнения.</returns>
        public static Area CreateBorderArea(FreeBorderRegion border, Line2D borderClip, Vector2D borderNormal, double insideOffset)
        {
            GeneralPath clipArea;
            // A Line border gets a strip centred on the clip line, reaching half the height plus
            // the inner joint to each side; height 100 with joint 2 gives 52 per side, 104 in all.
            if (border.CreatingType == CreatingTypes.Line)
            {
                double halfHeight = border.GetHeight() / 2;
                double offsetJoint = border.JointSettings.CalculateInnerJoint(border.TilingSchema.MainTile);

                clipArea = new GeneralPath();

                clipArea.MoveTo(borderClip.GetP1() - borderNormal * (halfHeight + offsetJoint));
                clipArea.LineTo(borderClip.GetP2() - borderNormal * (halfHeight + offsetJoint));
                clipArea.LineTo(borderClip.GetP2() + borderNormal * (halfHeight + offsetJoint));
                clipArea.LineTo(borderClip.GetP1() + borderNormal * (halfHeight + offsetJoint));
                clipArea.ClosePath();
            }
            else
            {
                // Any other creating type gets a rectangle from the clip line out to insideOffset
                // along the normal, on that side only.
                clipArea = new GeneralPath();
                clipArea.MoveTo(borderClip.GetP1());
                clipArea.LineTo(borderClip.GetP2());
                clipArea.LineTo(borderClip.GetP2() + borderNormal * insideOffset);
                clipArea.LineTo(borderClip.GetP1() + borderNormal * insideOffset);
                clipArea.ClosePath();
            }

            return new Area(clipArea);
        }

        /// <summary>
        /// Двигает регион в направлении нормали
        /// </summary>
        /// <param name="border">Граница направляющей линии</param>
        /// <param name="borderNormal">Нормаль к области движения</param>
        /// <param name="offset">Сдвиг области движения</param>
        /// <param name="region">Двигаемый регион</param>
        /// <param name="edgeMoves">Список перемещений граней</param>
        /// <param name="tileMoves">Список перемещений тайлов</param>
        internal static void CalculateBorderMoves(
            StraightBorder border, Region region, Vector2D borderNormal, double offset, 
            out List<Tuple<Region, Vector2D>> edgeMoves, out List<Tuple<TiledRegion, Point2D>> tileMoves)
        {
            var isLine = border.CreatingType == CreatingTypes.Line;
            // A straight border passes an extraOffset of 0, so its edge-border shift is just the
            // offset.
            CalculateRegionTranslations(border.GetLine(), isLine, region, borderNormal, offset, 0,
                out edgeMoves, out tileMoves);
        }

        /// <summary>
        /// Moves one region for a border shift and fills edgeMoves with each moved region and its
        /// shift vector, and tileMoves with each tiled region and its starting point from before
        /// the move.
        /// </summary>
        internal static void CalculateRegionTranslations(
            Line2D borderLine, bool isLine, Region region, Vector2D borderNormal, 
            double offset, double extraOffset,
            out List<Tuple<Region, Vector2D>> edgeMoves, 
            out List<Tuple<TiledRegion, Point2D>> tileMoves)
        {
            edgeMoves = new List<Tuple<Region, Vector2D>>();
            tileMoves = new List<Tuple<TiledRegion, Point2D>>();
            // For a line border the fill shift is half the offset against the normal; for any
            // other border it is the full offset along the normal. With offset 10, these give -5·n
            // and 10·n.
            var fillTranslation = borderNormal * (isLine ? -offset / 2 : offset);
            // Edge borders of a non-line border shift by the offset plus half the extra offset;
            // offset 10 with extra 4 gives 12·n.
            var translation = isLine ? fillTranslation : borderNormal * (offset + extraOffset / 2);
            // For a line border, the fill shift is reversed when the region's bounds centre gives
            // a RelativeCCW of 1, so the direction depends on which side of the line the region
            // lies.
            if (isLine && borderLine.RelativeCCW(region.FullArea.GetBounds().Center) == 1)
                fillTranslation *= -1;
            var freeBorder = region as FreeBorderRegion;
            if (freeBorder != null)
            {
                // Edge borders take the edge shift and other free borders take the fill shift; the
                // shift is recorded in edgeMoves before it is applied.
                bool isEdge = freeBorder is EdgeBorder;
                var target = isEdge ? translation : fillTranslation;
                edgeMoves.Add(Tuple.Create((Region)freeBorder, target));

                var move = AffineTransform.GetTranslateInstance(target);
                freeBorder.BorderPath.Transform(move);
                if (isEdge)
                    TransformEdgeBorderPoints((EdgeBorder)freeBorder, move);

                // The border's own full area is moved once, below, so the loop skips the border
                // and moves only its subregions.
                foreach (var subregion in freeBorder.RegionsInHiererhy)
                {
                    if (subregion != freeBorder)
                    {
                        subregion.Transform(move);
                        subregion.InvalidateArea();
                    }
                }

                freeBorder.FullArea.Transform(move);
                freeBorder.InvalidateArea();
            }
            else if (ShapeTools.IsStraigthAngle(borderNormal.GetAngle(Vector2D.OrtX) * 180 / Math.PI))
            {
                edgeMoves.Add(new Tuple<Region, Vector2D>(region, fillTranslation));
                region.FullArea.Translate(fillTranslation);
                var tiledRegion = region as TiledRegion;
                if (tiledRegion != null)
                {
                    // The starting point is recorded before it is shifted, so tileMoves holds the
                    // value from before the move.
                    tileMoves.Add(new Tuple<TiledRegion, Point2D>(tiledRegion, tiledRegion.StartingPoint));
                    // The tile start moves by the same shift as the area.
                    tiledRegion.StartingPoint += fillTranslation;
                }
            }
            // Reached on every path, including when nothing was moved.
            region.InvalidateArea();
        }

        /// <summary>
        /// Сдвигает границы являющиеся начальной и конечной для их ребер
        /// </summary>
        /// <param name="eb">Граница</param>
        /// <param name="move">Сдвиг</param>
        internal static void TransformEdgeBorderPoints(EdgeBorder eb, AffineTransform move)
        {
            foreach(PlaneEdgeProfile prof in eb.GetProfiles())
            {
                // A corner is moved only by the edge listed first in its Edges, so a corner shared
                // by edges of this border moves once and not twice.
                if (prof.Edge.Start.Edges[0] == prof.Edge)
                {
                    // The cast requires a PlaneCornerEdge; any other corner type throws
                    // InvalidCastException.
                    var start = (PlaneCornerEdge)prof.Edge.Start;
                    start.LocationOnSurface = move.Transform(start.LocationOnSurface);
                    ChangeManager.Invalidate(start, ChangeAspect.Layout);
                    ChangeManager.Invalidate(prof.Edge, ChangeAspect.Layout);
                }
                // The end is checked on its own, so an end corner moves even when its start is
                // owned by another edge.
                if (prof.Edge.End.Edges[0] == prof.Edge)
                {
                    var end = (PlaneCornerEdge)prof.Edge.End;
                    end.LocationOnSurface = move.Transform(end.LocationOnSurface);
                    ChangeManager.Invalidate(end, ChangeAspect.Layout);
                    ChangeManager.Invalidate(prof.Edge, ChangeAspect.Layout);
                }
            }
        }
    }
}
