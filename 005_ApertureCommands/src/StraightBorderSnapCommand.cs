using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Framework.BorderSnapping;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D.Shapes.BorderTools;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Tiling;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom2D;
using Priteza.Datamodel.Tiling.Decoration;

namespace ApertureCommands
{
    /// <summary>
    /// Команда перекрёстного обрезания двух граней орто-линией
    /// </summary>
    internal class StraightBorderSnapCommand : RegionCommandBase3
    {
        /// <summary>
        /// Линия отреза
        /// </summary>
        private readonly StraightBorderPlace borderPlace;

        /// <summary>
        /// Стартовая грань
        /// </summary>
        private EdgeObject startEdgeObject;


        /// <summary>
        /// Тип угла линии отреза
        /// </summary>
        private readonly CreatingTypes cornerType;

        /// <summary>
        /// Смещение линии отреза
        /// </summary>
        private double offset;


        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="desc">название команды</param>
        /// <param name="borderPlace">грань</param>
        /// <param name="cornerType">угол линии</param>
        /// <param name="offset">смещение линии</param>
        /// <param name="startEdge">стартовая грань</param>
        public StraightBorderSnapCommand(string desc, StraightBorderPlace borderPlace, CreatingTypes cornerType, double offset, EdgeObject startEdge) : base(desc)
        {
            // A null start edge is rejected here because its edge width is read when the displayed
            // edge is built.
            if (startEdge == null)
                throw new ArgumentNullException(nameof(startEdge));
            this.borderPlace = borderPlace;
            startEdgeObject = startEdge;
            this.cornerType = cornerType;
            this.offset = offset;
        }

        /// <summary>
        /// Изменённые регионы
        /// </summary>
        private List<ChangedRegionByBorder> ChangedRegions { get; set; }

        /// <summary>
        /// Созданные регионы
        /// </summary>
        private List<Region> CreatedRegions { get; set; }

        /// <summary>
        /// Lays the edge border of the start edge along the cut line, splitting the regions it
        /// crosses, as the straight border command lays a tiled border; the new border becomes the
        /// current region. The undo takes the border off and gives the regions back their shapes.
        /// </summary>
        protected override Command DoCommand()
        {
            ChangedRegions = new List<ChangedRegionByBorder>();
            CreatedRegions = new List<Region>();
            Region currentRegion = RegionCommands.CurrentRegion;
            StraightEdgeBorder border = CreateDisplayedEdge(cornerType, new PlaneEdgeProfile(startEdgeObject));
            borderPlace.Region.CosmeticRegions.Insert(0, border);
            ChangeManager.Invalidate(border.Surface, ChangeAspect.Geometry);
            new SelectRegionCommand(border).BlankInvoke();
            return new BorderChangeUndoCommand(this, border, ChangedRegions, CreatedRegions, currentRegion,
                new List<Tuple<Region, Vector2D>>(), new List<Tuple<TiledRegion, Point2D>>());
        }

        /// <summary>
        /// Создает новую грань и регионы для нее на основе линии отреза
        /// </summary>
        /// <returns>новая грань</returns>
        private StraightEdgeBorder CreateDisplayedEdge(CreatingTypes cornerType, PlaneEdgeProfile node)
        {

            //Расчет смещения
            double d = this.startEdgeObject.EWidth;
            Area area = null;
            Line2D line1;
            Line2D line2 = this.borderPlace.Line;
            StraightBorderCommand.ComputeBorderArea(this.borderPlace, this.borderPlace.MousePosition, d, out area, out line1, null, null);

            //Создание грани
            var newEdge = CreateEdge(cornerType, node);
            //Видимые регионы, грани которых пересекаются линией
            var regions = 
            (
                from r in StraightBorderCommand.GetVisibleRegions(this.borderPlace.Region.GetMainRegion()) // для каждого видимого региона
                where IsSuitableRegion(r) //грани которого пересекаются линией
                select r
            ).ToList();

            

            // Only regions whose every crossing with the border line lies on the segment itself
            // (within a squared distance of 1) are split.
            for(var i = 0; i < regions.Count; i++)
            {
                var r = regions[i];

                //Регион, обрезанный линией
                Area dissectedArea = r.FullArea;
                //Начальная точка мозаики, если этот регион - мозаика
                Point2D startingPoint = (r is TiledRegion region) ? region.StartingPoint : Point2D.NaN;

                //Фиксируем углы плиток декора относительно региона
                if (r is TiledRegion tiledRegion)
                {
                    // The tile-to-region angle is pinned before the area changes, so decoration
                    // keeps its orientation in each piece after the split; a null tile region
                    // leaves the forced angle null.
                    foreach (var decoTile in tiledRegion.DecorationMap.OfType<DecoTileAtPoint>())
                        decoTile.ForcedTileRegionAngle = decoTile.TileRegion?.Angle - decoTile.Angle;
                }

                //Создаем для каждого сечения по новому региону
                
                //Составляем прямоугольники
                var recs = StraightBorderCommand.SplitAreaByLine(r, this.borderPlace.Line, borderPlace.MousePosition);
                //Сечения не создались - регион не обрезается
                if (recs.Count == 0)
                    continue;

                //Обрабатываем первый регион
                ChangedRegions.Add(new ChangedRegionByBorder(r, dissectedArea, startingPoint));
                //Если регион - не регион декора
                if (!r.IsFillRegion)
                    //Заменяем его область
                    r.FullArea = recs[0];

                //Перерисовываем изменённый регион
                ChangeManager.Invalidate(r.Surface, ChangeAspect.Region);

                //Остальные области заполнены новыми регионами
                for (var j = 1; j < recs.Count; j++)
                {
                    //Новый регион
                    Region newRegion = r.Clone();
                    // The first section stays with the original region and each further section
                    // becomes a clone; with three sections, one region is reshaped and two are
                    // created.
                    newRegion.FullArea = recs[j];

                    //Добавляем в каталог регионов
                    int indexOfRetch = r.ParentRegion.CosmeticRegions.IndexOf(r);
                    // The clone is inserted directly after its source, so the pieces of one region
                    // stay next to each other in the cosmetic region order.
                    r.ParentRegion.CosmeticRegions.Insert(indexOfRetch + 1, newRegion);
                    this.CreatedRegions.Add(newRegion);

                    //Копируем декор в новый регион
                    StraightBorderCommand.CopyDecorations(newRegion, r);

                    //Привязываем области мозаики
                    if (newRegion is TiledRegion newTileRegion)
                    {
                        // Clones take the original tiling start point, so the tiling pattern stays
                        // continuous across the cut.
                        newTileRegion.StartingPoint = startingPoint;
                    }
                    ChangeManager.Invalidate(newRegion.Surface, ChangeAspect.Region);
                }
                ChangeManager.Invalidate(r.Surface, ChangeAspect.Region);
            }

            // Neighbours are assigned only after every region has been split, so the edge sees all
            // changed and created regions.
            newEdge.AssignNeighboringRegions(this.ChangedRegions, this.CreatedRegions);

            return newEdge;
        }

        private StraightEdgeBorder CreateEdge(CreatingTypes cornerType, PlaneEdgeProfile node)
        {
            // An oversized copy of the line makes the edge reach across the whole layout when the
            // border is cut, instead of stopping at the segment ends.
            double bigNumber = 1000000;
            Line2D newLine = (Line2D)borderPlace.Line.Copy();
            newLine.Enlarge(bigNumber);
            GeneralPath path = new GeneralPath(CutBorder() ? newLine : borderPlace.Line);
            path.ClosePath();
            return new StraightEdgeBorder(new BorderCreationParams(path, CornerTypes.Empty, cornerType, false, false, borderPlace.Region.Surface.Reversed, null, null, null),
                node);
        }

        /// <summary>
        /// Определяет, надо ли обрезать грань, но для грани, расположенной по диагонали
        /// </summary>
        /// <returns>обрезать, да/нет</returns>
        private bool CutBorder()
        {
            // A diagonal line is always cut; an orthogonal one is cut only when both of its ends
            // lie on the region outline.
            if (!borderPlace.Line.IsOrthogonal)
                return true;

            Area area = borderPlace.Region.FullArea;
            //точки начала и конца линии находятся на характерпистических точках грани
            double p1Offset = ShapeTools.GetAreaPtDistSq(area, borderPlace.Line.GetP1(), 1);
            double p2Offset = ShapeTools.GetAreaPtDistSq(area, borderPlace.Line.GetP2(), 1);
            // Both end points must be within a squared distance of 1 (distance 1) of the region
            // area.
            return p1Offset < 1 && p2Offset < 1;
        }

        private bool IsSuitableRegion(Region r)
        {
            // A region with no crossing points is skipped, as is one with any crossing more than 1
            // unit away from the segment.
            var crossPoints = ShapeTools.GetIntersectionPoints(r.Area, this.borderPlace.Line);
            return crossPoints.Count > 0 && crossPoints.All(crossPoint =>
                !(this.borderPlace.Line.PtSegDistSq(crossPoint) > 1)
            );
        }
    }
}
