/*
 * Builds the dimensions drawn for straight runs, arc faces and placed elements. Face and line
 * inputs are projected onto their line, ordered from a base point and thinned by a
 * category-dependent minimum gap. They then go to the point-based BuildDimensions, which returns
 * either separate SimpleDimension pieces or one ChainDimension. Arc faces get RadiusDimension
 * objects. Neighbour distances come from casting 5000-long rays from an element's corners against
 * obstacle segments, taken from the current room or from on-face collections. The Update methods
 * write their results into the element's Dimensions list, replacing the previous list.
 */
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
namespace Priteza.Framework.DraftElements.AssociatedModeShells
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Priteza.Datamodel.Architect;
    using Priteza.Datamodel.Architect.Apertures;
    using Priteza.Datamodel.Architect.GroupObjects;
    using Priteza.Datamodel.Architect.Murals;
    using Priteza.Datamodel.Architect.RoofDormers;
    using Priteza.Datamodel.Common;
    using Priteza.Datamodel.Document;
    using Priteza.Datamodel.DraftElements;
    using Priteza.Datamodel.Architect.Connectors;
    using Priteza.Datamodel.DraftElements.Dimensions;
    using Priteza.Framework.Skin;
    using Priteza.Framework.UI.Auxiliary;
    using Priteza.Framework.UI.Tools;
    using Priteza.Geom2D;
    using Priteza.Geom2D.Shapes;
    using Priteza.Geom3D;
    using Priteza.Framework.Sanitary;
    using Priteza.Datamodel.Architect.SanitaryObjects;

    /// <summary>
    /// Построитель размерных линий.
    /// </summary>
    public class DimensionsBuilder
    {
        #region Fields

        /// <summary>
        /// Требуемое расстояние между измерениями.
        /// </summary>
        internal const double RequiredDistanceBetweenDimensions = 5;

        /// <summary>
        /// Сдвиг размерных линий элемента.
        /// </summary>
        public const double ROOM_ELEMENT_DIMENSIONS_SHIFT = 80;

        #endregion Fields

        /// <summary>
        /// Private constructor: every shown member is static or const, so the type is used only
        /// through its static methods.
        /// </summary>
        private DimensionsBuilder()
        {
        }

        #region Methods

        /// <summary>
        /// Минимальное расстояние между размерениями.
        /// </summary>
        /// <param name="category">Категория.</param>
        /// <returns>Расстояние.</returns>
        internal static double GetMinDistanceBetween(DimensionCategories category)
        {
            // Minimum spacing below which neighbouring points are merged or skipped. Group and
            // category dimensions follow the user setting OutputMuralMinSize, construction ones
            // use a fixed 30, and all other categories use RequiredDistanceBetweenDimensions (5).
            // The builders call this on every comparison, so a settings change takes effect on the
            // next build.
            if (category == DimensionCategories.Group || category == DimensionCategories.Category)
            {
                return Get.PritezaSettings.CurrentUserSettings.OutputMuralMinSize;
            }
            else if (category == DimensionCategories.Construction || category == DimensionCategories.ConstructionWindow)
            {
                return 30;
            }
            return RequiredDistanceBetweenDimensions;
        }

        /// <summary>
        /// Строит размерные цепочки верхней.
        /// </summary>
        /// <param name="dimensionsData">Данные для построения (для простановки с привязкой к гранью).</param>
        /// <param name="mode">Режим построения размера.</param>
        /// <param name="order">Порядок рисовки.</param>
        /// <returns>Словарь соответствует грани - размерной цепочке.</returns>
        public static Dictionary<ConstructionFace, DimensionCollection> BuildDimensions(
            FaceDimensionsDataDictionary dimensionsData, 
            AssociatedMode mode, 
            int order = 0)
        {
            // Maps each face that keeps at least two points to its dimension collection; a face
            // whose point list shrinks below two gets no entry.
            Dictionary<ConstructionFace, DimensionCollection> collectionsByFace = new Dictionary<ConstructionFace, DimensionCollection>();
            foreach (ConstructionFace face in dimensionsData.Keys)
            {
                // Every input point is projected onto the infinite line through the face ends, so
                // off-face points still land on the measured run; the face start and end are added
                // as the outer points.
                StreightLine2D lWall = new StreightLine2D(face.GlobalStartPoint, face.GlobalEndPoint);
                Point2DCollection points = new Point2DCollection() { { face.GlobalStartPoint } };
                foreach (Point2D p in dimensionsData[face].Points)
                {
                    points.Add(lWall.Project(p));
                }
                // Each segment contributes its two projected ends as ordinary points and also a
                // tuple (end1, end2, text), so the point-based builder can attach the text as
                // SecondLineText to the dimension spanning exactly those ends.
                List<Tuple<Point2D, Point2D, string>> secondLineTexts = new List<Tuple<Point2D, Point2D, string>>();
                foreach (var line in dimensionsData[face].Segments)
                {
                    Point2D point1 = lWall.Project(line.Item1.P1);
                    Point2D point2 = lWall.Project(line.Item1.P2);
                    points.Add(point1);
                    points.Add(point2);
                    secondLineTexts.Add(new Tuple<Point2D, Point2D, string>(point1, point2, line.Item2));
                }
                points.Add(face.GlobalEndPoint);

                // SetBasePoint may return the farthest point lying behind the face start (against
                // the face vector) as the origin for DistanceComparer, or drop a point closer than
                // 10 behind it; the trimming below works on the order this sort produces.
                points.Sort(new DistanceComparer(SetBasePoint(points, lWall.Vector, face.GlobalStartPoint)));
                // SetBasePoint can remove a point, so two points are no longer guaranteed here
                // even though start and end were added.
                if (points.Count >= 2)
                {
                    // Drops trailing points closer than the minimum gap to the face end, unless
                    // the tail already equals the face end within 0.001, and keeps at least two
                    // points, so no tiny last piece is drawn next to the end.
                    double dist = face.GlobalEndPoint.Distance(points[points.Count - 1]);
                    while (points.Count > 2 && !face.GlobalEndPoint.Equals(points[points.Count - 1], 0.001) && dist < GetMinDistanceBetween(dimensionsData[face].DimensionCategory))
                    {
                        points.RemoveAt(points.Count - 1);
                        dist = face.GlobalEndPoint.Distance(points[points.Count - 1]);
                    }

                    // Backward pass that removes one point of each too-close neighbouring pair:
                    // the lower index normally, but the second point at index 0, so the first
                    // point stays. It stops once two points remain. Example with minimum 5 and
                    // positions 0, 3, 100, 102, 200: 100 goes (2 from 102), then 3 goes (3 from
                    // 0), leaving 0, 102, 200.
                    for (int i = points.Count - 2; i >= 0 && points.Count > 2; i--)
                    {
                        if (points[i].Distance(points[i + 1]) < GetMinDistanceBetween(dimensionsData[face].DimensionCategory))
                        {
                            points.RemoveAt(i == 0 ? 1 : i);
                        }
                    }

                    // Offset vector for ControlPoint. It stays NaN, meaning no control point,
                    // unless the face has a positive shift and the mode is a room or level work
                    // mode shown in floor or technical view.
                    Vector2D control = Vector2D.NaN;

                    if (dimensionsData[face].Shift > 0)
                    {
                        if ((mode.WorkModeCategory == (int)UI.WorkModeCategory.Room || mode.WorkModeCategory == (int)UI.WorkModeCategory.Level) && (mode.ViewMode == (int)UI.ViewModes.Floor || mode.ViewMode == (int)UI.ViewModes.Technical))
                        {
                            if (!dimensionsData[face].ControlPoint.IsNaN())
                            {
                                // An explicit control point becomes an offset from the face start;
                                // the point-based builder adds this offset to each piece's first
                                // point.
                                control = new Vector2D(face.GlobalStartPoint, dimensionsData[face].ControlPoint);
                            }
                            else
                            {
                                Wall wall = face.Construction as Wall;
                                if (wall != null)
                                {
                                    // Without an explicit point, wall faces use the face normal
                                    // scaled by the wall thickness; non-wall constructions keep
                                    // NaN.
                                    control = face.Normal * wall.Thickness;
                                }
                            }
                        }
                    }

                    // The text list is passed by reference, and the chain step removes matched
                    // tuples from it; it is created per face, so the removals stay local.
                    DimensionCollection collection = BuildDimensions(points, mode, dimensionsData[face].Shift, control, order, dimensionsData[face].DimensionCategory, secondLineTexts);
                    collectionsByFace.Add(face, collection);
                }
            }
            return collectionsByFace;
        }

        /// <summary>
        /// Построить размерные цепочки верхней.
        /// </summary>
        /// <param name="dimensionsData">Данные для построения.</param>
        /// <param name="mode">Режим построения размера.</param>
        /// <param name="order">Порядок рисовки.</param>
        /// <returns>Цепочка измерений.</returns>
        public static DimensionCollection BuildDimensions(
            LineDimensionDataDictionary dimensionsData,
            AssociatedMode mode,
            int order = 0)
        {
            // Dimensions from all lines are flattened into one collection, so the result does not
            // record which line each came from.
            DimensionCollection result = new DimensionCollection();
            foreach (StreightLine2D item in dimensionsData.Keys)
            {
                // Unlike the face overload, projections that come back NaN are skipped and no gap
                // trimming happens here; all thinning is left to the point-based builder.
                Point2DCollection points = new Point2DCollection() { { item.P1 } };
                foreach (Point2D p in dimensionsData[item].Points)
                {
                    var projection = item.Project(p);
                    if (!projection.IsNaN())
                    {
                        points.Add(projection);
                    }
                }
                points.Add(item.P2);

                points.Sort((new DistanceComparer(SetBasePoint(points, item.Vector, item.P1))));
                
                DimensionCollection collection = BuildDimensions(points, mode, dimensionsData[item].Shift, Vector2D.NaN, order, dimensionsData[item].DimensionCategory);

                // Custom text replaces the measured text only when the line produced exactly one
                // item and that item is a SimpleDimension; longer results ignore the text.
                if (!string.IsNullOrEmpty(dimensionsData[item].Text) && collection.Count == 1)
                {
                    var simDimension = collection[0] as SimpleDimension;
                    if (simDimension != null)
                    {
                        simDimension.Text = dimensionsData[item].Text;
                    }
                }
                result.AddRange(collection);
            }
            return result;
        }

        /// <summary>
        /// Строит размерную цепочку, содержащую точки points.
        /// </summary>
        /// <param name="points">Точки, которые должны попасть в измерение.</param>
        /// <param name="mode">Режим построения размера.</param>
        /// <param name="shift">Сдвиг.</param>
        /// <param name="controlPoint">Контрольная точка.</param>
        /// <param name="order">Порядок рисовки.</param>
        /// <param name="category">Категория измерения.</param>
        /// <returns>Цепочка измерений.</returns>
        public static DimensionCollection BuildDimensions(
            Point2DCollection points, 
            AssociatedMode mode, 
            double shift, 
            Vector2D controlPoint, 
            int order = 0, 
            DimensionCategories category = DimensionCategories.Line, 
            List<Tuple<Point2D, Point2D, string>> secondLineTexts = null)
        {
            // The result is either several SimpleDimension pieces or, when AddChainDimension
            // allows it, one ChainDimension built from them; fewer than two points give an empty
            // collection.
            DimensionCollection collection = new DimensionCollection();
            if (points.Count < 2)
            {
                return collection;
            }
            // correctPoints keeps the first and last points (unless NaN) and only those interior
            // points that lie at least the minimum gap from both.
            Point2DCollection correctPoints = new Point2DCollection();
            Point2D start = points[0];
            Point2D end = points[points.Count - 1];
            int first = 1;
            int last = points.Count - 2;

            // Advances first past interior points too close to the start; the break stops at the
            // last index, so points[first] stays in range. Example with minimum 5 and positions 0,
            // 2, 50, 98, 100: first moves from 1 to 2 and last moves from 3 to 2, so correctPoints
            // becomes 0, 50, 100.
            while (start.Distance(points[first]) < GetMinDistanceBetween(category))
            {
                if (first >= points.Count - 1)
                {
                    break;
                }
                first += 1;
            }

            // Walks last backward past interior points too close to the end, and last > 0 keeps
            // the index valid. When first ends up past last, no interior point is kept; with two
            // input points only start and end remain.
            while (end.Distance(points[last]) < GetMinDistanceBetween(category) && last > 0)
            {
                last -= 1;
            }
            if (!start.IsNaN())
            {
                correctPoints.Add(start);
            }

            for (int i = first; i <= last; i++)
            {
                if (!points[i].IsNaN())
                {
                    correctPoints.Add(points[i]);
                }
            }

            if (!end.IsNaN())
            {
                correctPoints.Add(end);
            }
                
            // Pairs kept points in order. A point too close to the current first is skipped by
            // advancing last only, so one piece can span several skipped points.
            first = 0;
            last = 1;

            while (last <= correctPoints.Count - 1)
            {
                if (correctPoints[first].Distance(correctPoints[last]) < GetMinDistanceBetween(category))
                {
                    last += 1;
                }
                else
                {
                    SimpleDimension sd;
                    sd = new SimpleDimension(mode, correctPoints[first], correctPoints[last]) {Category = category};

                    // The control offset is added to the piece's own first point, not to the run's
                    // start.
                    if (!controlPoint.IsNaN())
                    {
                        sd.ControlPoint = correctPoints[first] + controlPoint;
                    }

                    sd.Shift = shift;

                    // Looks for text tuples whose ends match this piece's ends within 0.1 in
                    // either order; the loop does not break, so when several match, the last one
                    // wins.
                    if (secondLineTexts != null)
                    {
                        foreach (var item in secondLineTexts)
                        {
                            if (item.Item1.Equals(correctPoints[first], 0.1) && item.Item2.Equals(correctPoints[last], 0.1) ||
                                item.Item1.Equals(correctPoints[last], 0.1) && item.Item2.Equals(correctPoints[first], 0.1))
                            {                              
                                sd.SecondLineText = item.Item3;
                            }
                        }
                    }
                           
                    collection.Add(sd);
                    // first = last++ moves first to the point just dimensioned to and then
                    // advances last, so consecutive pieces share their end points.
                    first = last++;
                }
            }

            // Pieces are merged into a chain only when AddChainDimension finds no auto-created
            // plain SimpleDimension for this mode in the document; otherwise the separate pieces
            // are returned.
            if (collection.Count > 0
                && AddChainDimension(mode))
            {
                // Two user settings decide whether an end piece is dropped before merging: oneSide
                // enables the drop, and fromLeft selects the last piece.
                bool oneSide = Get.PritezaSettings.CurrentUserSettings.ChainDimensionsTypeFromOneSide;
                bool fromLeft = Get.PritezaSettings.CurrentUserSettings.ChainDimensionsTypeFromLeft;

                // With oneSide and fromLeft the last piece is removed. Otherwise, in MuralCaps or
                // Wall view, the last piece is removed when the run points along +Y (dot product
                // with OrtY within 0.01 of 1) and the first piece when it does not; other views
                // remove the first piece. Example: pieces 0-50, 50-80, 80-100 with fromLeft give a
                // chain from 0 to 80 with a knot at 50.
                if (collection.Count > 1 & oneSide)
                {
                    if (fromLeft)
                    {
                        collection.RemoveAt(collection.Count - 1);
                    }
                    else if (mode.ViewMode == (int)UI.ViewModes.MuralCaps || mode.ViewMode == (int)UI.ViewModes.Wall)
                    {
                        Vector2D direction = new Vector2D(collection[0].StartPoint, collection[collection.Count - 1].EndPoint);
                        direction.Normalize();

                        if (Math.Abs(direction * Vector2D.OrtY - 1) < 0.01)
                        {
                            collection.RemoveAt(collection.Count - 1);
                        }
                        else
                        {
                            collection.RemoveAt(0);
                        }
                    }
                    else
                    {
                        collection.RemoveAt(0);
                    }                    
                }

                // создание цепочки измерений
                ChainDimension cd = new ChainDimension(
                    collection[0].AssociatedMode, collection[0].StartPoint, collection[collection.Count - 1].EndPoint, collection[0].Shift, order) { Category = category };

                // The chain takes its mode and shift from the first remaining piece and spans from
                // that piece's start to the last piece's end; its control point is the chain start
                // plus the same offset.
                if (!controlPoint.IsNaN())
                {
                    cd.ControlPoint = cd.StartPoint + controlPoint;
                }

                // start2Point tracks the start of the current chain element while the pieces are
                // walked, so each text tuple can be matched to the element it spans.
                Point2D start2Point = cd.StartPoint;

                // Every piece end except the last becomes a knot, so the chain has one element per
                // piece. A matched tuple is removed from secondLineTexts so it cannot be assigned
                // twice; here the first match wins.
                for (int i = 0; i < collection.Count - 1; i++)
                {
                    cd.AddKnot(collection[i].EndPoint);

                    if (secondLineTexts != null)
                    {
                        Point2D end2Point = collection[i].EndPoint;
                        for (int j = 0; j < secondLineTexts.Count; j++)
                        {
                            if (secondLineTexts[j].Item1.Equals(start2Point, 0.1) && secondLineTexts[j].Item2.Equals(end2Point, 0.1) ||
                                secondLineTexts[j].Item1.Equals(end2Point, 0.1) && secondLineTexts[j].Item2.Equals(start2Point, 0.1))
                            {
                                cd.GetChainElement(i).SecondLineText = secondLineTexts[j].Item3;
                                secondLineTexts.RemoveAt(j);
                                break;
                            }
                        }
                        start2Point = end2Point;
                    }
                }

                // The last element has no knot at its end, so its text is matched separately
                // against start2Point and the chain end, and that tuple is left in the list.
                if (secondLineTexts != null)
                {
                    for (int j = 0; j < secondLineTexts.Count; j++)
                    {
                        if (secondLineTexts[j].Item1.Equals(start2Point, 0.1) && secondLineTexts[j].Item2.Equals(cd.EndPoint, 0.1) ||
                            secondLineTexts[j].Item1.Equals(cd.EndPoint, 0.1) && secondLineTexts[j].Item2.Equals(start2Point, 0.1))
                        {
                            cd.GetChainElement(cd.SegmentsCount - 1).SecondLineText = secondLineTexts[j].Item3;
                            break;
                        }
                    }
                }

                // The pieces are replaced by the single chain, so in this case the caller gets one
                // item.
                collection.Clear();
                collection.Add(cd);
            }

            return collection;
        }

        /// <summary>
        /// Проверка, добавлять ли цепное измерение.
        /// </summary>
        /// <param name="mode">Текущий режим работы.</param>
        /// <returns>Добавлять ли цепное измерение.</returns>
        internal static bool AddChainDimension(AssociatedMode mode)
        {
            // Without a current document no chain is built.
            Document doc = Get.Document;
            if (doc == null) return false;
            
            foreach (var item in doc.DraftElements)
            {
                // The type check is exact, so subclasses of SimpleDimension do not count, while a
                // single auto-created plain SimpleDimension with an equal mode switches that mode
                // to separate pieces.
                if (item.AutoCreated && item.AssociatedMode.Equals(mode) && item.GetType() == typeof(SimpleDimension))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Установить базовую точку измерения.
        /// </summary>
        /// <param name="points">Точки.</param>
        /// <param name="measureVector">Вектор измерения.</param>
        /// <param name="basePoint">Базовая точка.</param>
        /// <returns>Базовая точка.</returns>
        private static Point2D SetBasePoint(Point2DCollection points, Vector2D measureVector, Point2D basePoint)
        {
            // Looks for the farthest point lying exactly behind basePoint along measureVector
            // (normalized dot product within 0.001 of -1) and returns it as the sort origin.
            // Example: base (0,0), vector (1,0), points (-30,0), (-4,0), (50,0): both negative
            // points qualify, and (-30,0) wins with squared length 900.
            Point2D result = basePoint;
            double distance = -1;
            // A NaN or zero vector gives no direction to compare against, so the base point is
            // returned unchanged.
            if (measureVector.IsNaN() || measureVector.IsZero())
            {
                return result;
            }
            // The dot-product test below assumes a unit measuring vector, hence the Normalize call
            // on the parameter.
            measureVector.Normalize();
            foreach (Point2D p in points)
            {
                Vector2D tVector = new Vector2D( basePoint, p );
                if (!tVector.IsZero())
                {
                    // The squared length is compared against distance, which starts at -1, so the
                    // first qualifying point is always taken.
                    double length = tVector.LengthSqr();
                    tVector.Normalize();
                    if (distance < length && (tVector * measureVector) + 1 < 0.001) // векторы противоположно направлены
                    {
                        distance = length;
                        result = p;
                    }
                }
            }
            // When nothing behind the base was found, or the found point lies within 1 of it,
            // result is returned as it stands.
            if (result.Equals(basePoint, 1)) // если ранее не найдено противонаправленных векторов произвольное направление измерения
            {
                return result;
            }

            // A point behind the base but nearer than 10 is removed from the caller's collection
            // and the base point is used instead. With only (-4,0) behind the base, (-4,0) is
            // dropped and (0,0) is returned.
            if (basePoint.Distance(result) < 10) // удаление очень коротких измерений ( < 10 мм )
            {
                points.Remove(result);
                return basePoint;
            }

            return result;
        }

        #region Построение размерных линий для Дуг

        /// <summary>
        /// Построение размерных линий для Дуг.
        /// </summary>
        /// <param name="faces">Контекст.</param>
        /// <param name="mode">Режим привязки.</param>
        /// <param name="category">Категория.</param>
        /// <returns>Цепочка измерений.</returns>
        public static DimensionCollection BuildArcDimensions(FaceCollection faces, AssociatedMode mode, DimensionCategories category)
        {
            // Produces one RadiusDimension per arc-shaped face, plus a second one at the
            // covering-layer radius for wall faces whose construction allows it; non-arc faces are
            // ignored.
            DimensionCollection collection = new DimensionCollection();
            if (faces == null || faces.Count == 0)
            {
                return collection;
            }

            foreach (var item in faces)
            {
                Arc2D arc = item.Shape as Arc2D;
                if (arc != null)
                {
                    // The arc centre is transformed by the construction's 2D matrix so it is in
                    // the same frame as GlobalStartPoint and GlobalEndPoint.
                    Point2D center2D = item.Construction.GetMatrix2D().Transform(arc.Center);

                    Point2D point1 = item.GlobalStartPoint;
                    Point2D point2 = item.GlobalEndPoint;
                    // For a negative Extent the end points are swapped, so the pair passed to
                    // RadiusDimension is in the order opposite to the face's start and end.
                    if (arc.Extent < 0)
                    {
                        point1 = item.GlobalEndPoint;
                        point2 = item.GlobalStartPoint;
                    }

                    RadiusDimension sd = new RadiusDimension(mode, center2D, point1, point2) { Category = category };
                    collection.Add(sd);

                    if (AllowedCoveringLayerDimension(item?.Construction))
                    {
                        WallFace wF = item as WallFace;
                        if (wF != null)
                        {
                            // The second dimension reuses the unit directions from the centre to
                            // both ends, at radius |wall radius + covering thickness|. Its Shift
                            // is the angle between the directions divided by four and scaled by
                            // 180/π, so an angle of π/2 gives 22.5. Unlike the first dimension, it
                            // gets no category.
                            Vector2D v1 = new Vector2D(center2D, point1); v1.Normalize();
                            Vector2D v2 = new Vector2D(center2D, point2); v2.Normalize();
                            double r = Math.Abs(wF.Wall.Radius + item.Construction.BuildingMaterial.CoveringLayerProperties.Thickness );
                            sd = new RadiusDimension(mode, center2D, center2D + r * v1, center2D + r * v2);
                            sd.Shift = (v1.GetAngle(v2) / 4) * (180 / System.Math.PI);
                            collection.Add(sd);
                        }
                    }
                }
            }
            return collection;
        }

        /// <summary>
        /// Проверка на продление конструкции под облицовкой.
        /// </summary>
        /// <param name="construction">Конструкция? на которой создается размер.</param>
        /// <returns>Признак возможности добавить размер.</returns>
        public static bool AllowedCoveringLayerDimension(Construction construction)
        {
            // Covering-layer dimensions are refused for a null construction, a disabled covering
            // layer or a ShowerDrainGroup. A null BuildingMaterial makes the lifted comparison
            // false, so only a covering thickness of at least 1 allows them.
            if (construction == null || construction.EnabledCoveringlayer == false || construction.Group is ShowerDrainGroup)
            {
                return false;
            }

            return construction?.BuildingMaterial?.CoveringLayerProperties.Thickness >= 1;
        }

        #endregion Построение размерных линий для Дуг

        /// <summary>
        /// Размерные линии первого уровня, ближайшие к элементу.
        /// </summary>
        /// <param name="roomElement">Элемент.</param>
        /// <param name="addWidthDimension">Создать размер ширины окна.</param>
        /// <returns>Список размерных линий.</returns>
        public static List<SimpleDimension> GetDimensionsToNearestObjects(RoomElement roomElement, bool addWidthDimension = false)
        {
            // An element without a connector, or one rotated around Z by more than 1e-9, gets no
            // neighbour dimensions.
            List<SimpleDimension> result = new List<SimpleDimension>();
            if (roomElement?.Connector == null || Math.Abs(roomElement.Connector.RotationZ) > 1e-9)
            {
                return result;
            }

            // Four 5000-long rays, one from each corner of the element's Width × Thickness
            // rectangle: they point backward along the element's X axis from the x = 0 corners and
            // forward from the x = Width corners. The nearest obstacle each ray crosses gives a
            // neighbour distance.
            List<Segment2D> objectSegments = new List<Segment2D>();
            AffineTransform transform = roomElement.GetMatrix2D();
            Vector2D direction = transform.Transform(Vector2D.OrtX);

            objectSegments.Add(new Segment2D(transform.Transform(Point2D.Zero), -5000 * direction));
            objectSegments.Add(new Segment2D(transform.Transform(new Point2D(roomElement.Width, 0)), 5000 * direction));
            objectSegments.Add(new Segment2D(transform.Transform(new Point2D(roomElement.Width, roomElement.Thickness)), 5000 * direction));
            objectSegments.Add(new Segment2D(transform.Transform(new Point2D(0, roomElement.Thickness)), -5000 * direction));

            // The element is skipped so its own outline does not stop its rays.
            List<AbstractChild> objectsToSkip = new List<AbstractChild>() { roomElement };
            SideFaceConnector sideFace = roomElement.Connector as SideFaceConnector;
            // Elements on a side face are measured against that face, which drives projection,
            // apertures and wall offset; others use the element's X axis and no face. TopCenter
            // placement decides whether wall faces act as obstacles.
            if (sideFace != null)
            {
                result = CreateDimensionsToNearestObjects(objectSegments, sideFace.Face, roomElement.Height, roomElement.GlobalConnector.Location.Z, 
                    roomElement.UserLocationType == RoomElement.UserLocationTypes.TopCenter, objectsToSkip, false, addWidthDimension);
            }
            else
            {
                result = CreateDimensionsToNearestObjects(objectSegments, direction, roomElement.Height, roomElement.GlobalConnector.Location.Z, 
                    roomElement.UserLocationType == RoomElement.UserLocationTypes.TopCenter, objectsToSkip, false, addWidthDimension, roomElement.CanModifyWidth);
            }

            return result;
        }

        /// <summary>
        /// Создание размерных линий к ближайшим объектам.
        /// </summary>
        /// <param name="objectSegments">Сегменты объекта.</param>
        /// <param name="face">Конструкция.</param>
        /// <param name="height">Высота объекта.</param>
        /// <param name="minZ">Минимальная высота объекта относительно уровня.</param>
        /// <param name="includeWalls">Признак включения конструкций-обектов.</param>
        /// <param name="objectsToSkip">Объекты для пропуска из рассмотрения.</param>
        /// <param name="reverse">Признак реверса.</param>
        /// <param name="addWidth">Добавлять ли размер ширины.</param>
        /// <returns>Список размерных линий.</returns>
        public static List<SimpleDimension> CreateDimensionsToNearestObjects(List<Segment2D> objectSegments, ConstructionFace face, double height, double minZ,
            bool includeWalls, List<AbstractChild> objectsToSkip = null, bool reverse = false, bool addWidth = false, bool enabledChangeWidth = true)
        {
            // Passes the face's global direction as the X axis; the face also supplies the
            // apertures, the projection line and any wall thickness.
            return CreateDimensionsToNearestObjects(objectSegments, face.GlobalDirection, face, height, minZ, includeWalls, objectsToSkip, reverse, addWidth, true);
        }

        /// <summary>
        /// Создание размерных линий к ближайшим объектам.
        /// </summary>
        /// <param name="objectSegments">Сегменты объекта.</param>
        /// <param name="ortX">Ось X объекта.</param>
        /// <param name="height">Высота объекта.</param>
        /// <param name="minZ">Минимальная высота объекта относительно уровня.</param>
        /// <param name="includeWalls">Признак включения конструкций-обектов.</param>
        /// <param name="objectsToSkip">Объекты для пропуска из рассмотрения.</param>
        /// <param name="reverse">Признак реверса.</param>
        /// <param name="addWidth">Добавлять ли размер ширины.</param>
        /// <returns>Список размерных линий.</returns>
        public static List<SimpleDimension> CreateDimensionsToNearestObjects(List<Segment2D> objectSegments, Vector2D ortX, double height, double minZ,
            bool includeWalls, List<AbstractChild> objectsToSkip = null, bool reverse = false, bool addWidth = false, bool enabledChangeWidth = true)
        {
            // Variant without a face: no apertures are added, nothing is projected, and with the
            // default shiftY the offset is -80 along the normal of ortX.
            return CreateDimensionsToNearestObjects(objectSegments, ortX, null, height, minZ, includeWalls, objectsToSkip, reverse, addWidth, enabledChangeWidth);
        }

        /// <summary>
        /// Создание размерных линий к ближайшим объектам.
        /// </summary>
        /// <param name="objectSegments">Сегменты объекта.</param>
        /// <param name="ortX">Ось X объекта.</param>
        /// <param name="face">Конструкция.</param>
        /// <param name="height">Высота объекта.</param>
        /// <param name="minZ">Минимальная высота объекта относительно уровня.</param>
        /// <param name="includeWalls">Признак включения конструкций-обектов.</param>
        /// <param name="objectsToSkip">Объекты для пропуска из рассмотрения.</param>
        /// <param name="reverse">Признак реверса.</param>
        /// <param name="addWidth">Добавлять ли размер ширины.</param>
        /// <param name="shiftY">Сдвиг по Y.</param>
        /// <returns>Список размерных линий.</returns>
        public static List<SimpleDimension> CreateDimensionsToNearestObjects(List<Segment2D> objectSegments, Vector2D ortX, ConstructionFace face, double height, double minZ,
            bool includeWalls, List<AbstractChild> objectsToSkip, bool reverse = false, bool addWidth = false, bool enabledChangeWidth = true, double shiftY = double.NaN)
        {
            // Obstacles come from the current room (Get.CurRoom), limited to the height band from
            // minZ to maxZ; every element ray is then tested against every obstacle segment.
            Room room = Get.CurRoom;
            double maxZ = minZ + height;

            List<Segment2D> roomObjectSegments = GetSegments(room.RoomObjects, minZ, maxZ, objectsToSkip);

            // On a mural face the mural itself must not block the rays, so it is added to
            // objectsToSkip (creating the list when it is null), which changes the caller's list.
            // This affects only the mural and aperture checks below, because room objects were
            // collected already.
            if (face != null && face.Construction is Mural)
            {
                if (objectsToSkip == null)
                {
                    objectsToSkip = new List<AbstractChild>() { face.Construction };
                }
                else if (!objectsToSkip.Contains(face.Construction))
                {
                    objectsToSkip.Add(face.Construction);
                }
            }

            // Window-sill murals are left out of the obstacles.
            List<Mural> murals = new List<Mural>();
            foreach (Mural item in room.Murals)
            {
                if (!(item is WindowSillMural))
                {
                    murals.Add(item);
                }
            }
            roomObjectSegments.AddRange(GetSegments(murals, minZ, maxZ, objectsToSkip));

            // With includeWalls, every wall face of the room becomes an obstacle from its global
            // start to its global end.
            if (includeWalls)
            {
                foreach (var item in room.WallFaces)
                {
                    roomObjectSegments.Add(new Segment2D(item.GlobalStartPoint, item.GlobalEndPoint));
                }
            }

            #region Отверстия на конструкции

            if (face != null)
            {
                // Apertures of the host construction become two 500-long segments at their start
                // and end edges along right (the negated normal of ortX), so the along-face rays
                // stop at the opening's sides.
                Vector2D right = -(ortX.Normal());
                foreach (Aperture aperture in face.Construction.Apertures)
                {
                    if (aperture == ToolManager.CurrentTransformedObject)
                    {
                        continue;
                    }

                    if (objectsToSkip != null && objectsToSkip.Contains(aperture))
                    {
                        continue;
                    }

                    // Keeps only apertures whose vertical span overlaps the band. Example: minZ
                    // 800 and height 1000 give maxZ 1800, so an aperture mounted at 2000 is
                    // skipped.
                    if (minZ > aperture.MountingHeight + aperture.Height || maxZ < aperture.MountingHeight)
                    {
                        continue;
                    }

                    Vector2D faceOrt = face.GlobalDirection;
                    Vector2D apertureOrt = aperture.BasePlane == null ? faceOrt : new Vector2D(aperture.BasePlane.OrtX.X, aperture.BasePlane.OrtX.Y);
                    Point2D start = Point2D.NaN, end = Point2D.NaN;

                    // An aperture whose X axis matches ortX measures Distance from the face start.
                    // One with a reversed axis measures from the face end, so with face length
                    // 3000, Distance 500 and Width 900 it spans 1600 to 2500 along the face. Any
                    // other orientation, or a NaN face length, leaves start NaN and the aperture
                    // is ignored.
                    if (apertureOrt.Equals(ortX, 0.001))
                    {
                        start = face.GlobalStartPoint + aperture.Distance * faceOrt;
                    }
                    else if (apertureOrt.Equals(-ortX, 0.001))
                    {
                        double faceLength = face.Length;
                        if (!double.IsNaN(faceLength))
                        {
                            start = face.GlobalStartPoint + (faceLength - aperture.Distance - aperture.Width) * faceOrt;
                        }
                    }

                    if (!start.IsNaN())
                    {
                        end = start + (aperture.Width * faceOrt);
                        roomObjectSegments.Add(new Segment2D(start, 500 * right));
                        roomObjectSegments.Add(new Segment2D(end, 500 * right));
                    }
                }
            }
            #endregion

            // right1 and left1 become ray origins on the element and right2 and left2 the nearest
            // hit points; the distances start at MaxValue so the first hit on each side replaces
            // them.
            Point2D right1 = Point2D.NaN;
            Point2D right2 = Point2D.NaN;

            Point2D left1 = Point2D.NaN;
            Point2D left2 = Point2D.NaN;

            double dLeft = double.MaxValue;
            double dRight = double.MaxValue;

            foreach (Segment2D objectSegment in roomObjectSegments)
                foreach (Segment2D room2DSegment in objectSegments)
                {
                    SetPointsDistances(objectSegment, room2DSegment, ortX, ref right1, ref right2, ref left1, ref left2, ref dRight, ref dLeft);
                }

            List<SimpleDimension> result = new List<SimpleDimension>();

            if (!right1.IsNaN() && !right2.IsNaN())
            {
                result.Add(new SimpleDimension(new AssociatedMode(), right1, right2));
            }

            if (!left1.IsNaN() && !left2.IsNaN())
            {
                result.Add(new SimpleDimension(new AssociatedMode(), left1, left2));
            }

            Wall wall = face?.Construction as Wall;
            StreightLine2D line = face == null ? null : new StreightLine2D(face.GlobalStartPoint, face.GlobalEndPoint);

            // The width piece between the two ray origins needs a face, both neighbour dimensions
            // each longer than 1, and either a wall host or a first ray starting within 30 of the
            // face line; it is AutoCreated when the width cannot be changed.
            if (addWidth && face != null && result.Count == 2 && !right1.Equals(right2, 1) && !left1.Equals(left2, 1))
            {
                if (wall != null || (objectSegments.Count > 0 && line.Distance(objectSegments[0].P1) < 30))
                {
                    SimpleDimension dimension = new SimpleDimension(new AssociatedMode(), right1, left1)
                    {
                        MeasurementType = SimpleDimension.MeasurementTypes.Horizontal
                    };

                    if (!enabledChangeWidth)
                    {
                        dimension.AutoCreated = true;
                    }

                    result.Add(dimension);
                }
            }

            Vector2D shiftDirection = ortX.Normal();

            // Default offset is the wall thickness plus ROOM_ELEMENT_DIMENSIONS_SHIFT along the
            // normal of ortX, so a 200-thick wall gives 280; without a wall, or when reversed, it
            // is -80. An explicit shiftY is used as given, and reverse then flips only the
            // direction.
            if (double.IsNaN(shiftY))
            {
                shiftY = (wall == null || reverse) ? 0 : wall.Thickness;
                shiftY += ROOM_ELEMENT_DIMENSIONS_SHIFT;

                if (wall == null || reverse)
                {
                    shiftY *= -1;
                }
            }
            else if (reverse)
            {
                shiftDirection = shiftDirection * (-1);
            }

            // Each dimension is projected onto the face line when there is one and moved sideways
            // by shiftY. Shift is reset to 0 because the offset is already in the points, and
            // Aligned becomes Vertical.
            foreach (var item in result)
            {
                Point2D sP = line == null ? item.StartPoint : line.Project(item.StartPoint);
                Point2D ep = line == null ? item.EndPoint : line.Project(item.EndPoint);
                item.Shift = 0;
                item.StartPoint = sP + shiftDirection * shiftY;
                item.EndPoint = ep + shiftDirection * shiftY;
                item.FontData.Size = 10;
                item.FontData.Color = ColorSchema.TransformObjectDimensionColor;

                if (item.MeasurementType == SimpleDimension.MeasurementTypes.Aligned)
                {
                    item.MeasurementType = SimpleDimension.MeasurementTypes.Vertical;
                }
            }

            return result;
        }

        /// <summary>
        /// Создание размерных линий к ближайшим объектам на грани.
        /// </summary>
        /// <param name="objectSegments">Сегменты объекта.</param>
        /// <param name="faceSegments">Bounds грани.</param>
        /// <param name="ortX">Ось X объекта.</param>
        /// <param name="roomObjects">Помещенные объекты.</param>
        /// <param name="murals">Мурали.</param>
        /// <param name="apertures">Проемы.</param>
        /// <param name="objectsToSkip">Объекты для пропуска из рассмотрения.</param>
        /// <returns>Список размерных линий.</returns>
        public static List<SimpleDimension> CreateDimensionsToNearestObjectsOnFace(List<Segment2D> objectSegments, List<Segment2D> faceSegments,
            Vector2D ortX, ICollection<RoomObjectOnFace> roomObjects, ICollection<MuralOnFace> murals, ICollection<ApertureOnFace> apertures, List<Transformed2DObject> objectsToSkip)
        {
            // Uses the same ray test in face-plane coordinates, with obstacles taken only from the
            // given on-face collections plus faceSegments; no height filter, projection or styling
            // is applied here.
            List<Segment2D> roomObjectSegments = GetSegments(roomObjects, objectsToSkip);
            roomObjectSegments.AddRange(GetSegments(murals, objectsToSkip));
            roomObjectSegments.AddRange(GetSegments(apertures, objectsToSkip));
            if (faceSegments != null)
            {
                roomObjectSegments.AddRange(faceSegments);
            }

            Point2D right1 = Point2D.NaN;
            Point2D right2 = Point2D.NaN;

            Point2D left1 = Point2D.NaN;
            Point2D left2 = Point2D.NaN;

            double dLeft = double.MaxValue;
            double dRight = double.MaxValue;

            foreach (Segment2D objectSegment in roomObjectSegments)
                foreach (Segment2D room2DSegment in objectSegments)
                {
                    SetPointsDistances(objectSegment, room2DSegment, ortX, ref right1, ref right2, ref left1, ref left2, ref dRight, ref dLeft);
                }

            List<SimpleDimension> result = new List<SimpleDimension>();

            if (!right1.IsNaN() && !right2.IsNaN())
            {
                result.Add(new SimpleDimension(new AssociatedMode(), right1, right2));
            }

            if (!left1.IsNaN() && !left2.IsNaN())
            {
                result.Add(new SimpleDimension(new AssociatedMode(), left1, left2));
            }

            return result;
        }

        /// <summary>
        /// Находит минимальные расстояния.
        /// </summary>
        /// <param name="objectSegment">Сегмент объекта.</param>
        /// <param name="xSegment">Сегмент грани.</param>
        /// <param name="x">Ось X объекта.</param>
        /// <param name="right1">Точка на объекте для размера справа.</param>
        /// <param name="right2">Точка на грани для размера справа.</param>
        /// <param name="left1">Точка на объекте для размера слева.</param>
        /// <param name="left2">Точка на грани для размера слева.</param>
        /// <param name="dRight">Расстояние для правого размера.</param>
        /// <param name="dLeft">Расстояние для левого размера.</param>
        private static void SetPointsDistances(Segment2D objectSegment, Segment2D xSegment, Vector2D x, ref Point2D right1, ref Point2D right2,
            ref Point2D left1, ref Point2D left2, ref double dRight, ref double dLeft)
        {
            // Only a ray that crosses the obstacle counts, and its distance runs from the ray
            // origin P1 to the hit. Rays pointing against x fill the right side and all others the
            // left; through the ref arguments, each side keeps the nearest hit across all calls.
            Point2D intersection = new Point2D();
            if (xSegment.CrossedWith(objectSegment, out intersection, true))
            {
                double distance = xSegment.P1.Distance(intersection);
                Vector2D crossVector = new Vector2D(xSegment.P1, xSegment.P2);
                if (x * crossVector < 0)
                {
                    if (dRight > distance)
                    {
                        dRight = distance;
                        right1 = xSegment.P1;
                        right2 = intersection;
                    }
                }
                else
                {
                    if (dLeft > distance)
                    {
                        dLeft = distance;
                        left1 = xSegment.P1;
                        left2 = intersection;
                    }
                }
            }
        }

        /// <summary>
        /// Отрезки для объектов списка.
        /// </summary>
        /// <param name="list">Список объектов.</param>
        /// <param name="minZ">Минимальная высота.</param>
        /// <param name="maxZ">Максимальная высота.</param>
        /// <param name="objectsToSkip">Объекты для пропуска из рассмотрения.</param>
        /// <returns>Список отрезков.</returns>
        private static List<Segment2D> GetSegments(IEnumerable<RoomObject> list, double minZ, double maxZ, List<AbstractChild> objectsToSkip)
        {
            // Room objects whose sanitary type is in the ceiling category are not obstacles; the
            // rest go through the RoomElement overload for the height and skip checks.
            List<Segment2D> result = new List<Segment2D>();
            foreach (RoomObject ro in list)
            {
                if (ro.SanitaryObject == null || ro.SanitaryObject.GetObjectType().SubCategory.Category.Type != SanitaryCategoryTypes.Ceiling)
                {
                    result.AddRange(GetSegments(ro, minZ, maxZ, objectsToSkip));
                }
            }
            return result;
        }

        /// <summary>
        /// Разворачивает помещенные объекты в отрезки в контексте грани.
        /// </summary>
        /// <param name="roomObjects">Помещенные объекты.</param>
        /// <param name="objectsToSkip">Объекты для пропуска из рассмотрения.</param>
        /// <returns>Список отрезков.</returns>
        private static List<Segment2D> GetSegments(ICollection<RoomObjectOnFace> roomObjects, List<Transformed2DObject> objectsToSkip)
        {
            // A null collection gives no segments. Skipping compares the on-face wrapper, not the
            // underlying room object.
            List<Segment2D> result = new List<Segment2D>();
            if (roomObjects == null)
            {
                return result;
            }

            foreach (RoomObjectOnFace ro in roomObjects)
            {
                if (ro.RoomObject.SanitaryObject == null || ro.RoomObject.SanitaryObject.GetObjectType().SubCategory.Category.Type != SanitaryCategoryTypes.Ceiling)
                {
                    if (objectsToSkip == null || !objectsToSkip.Contains(ro))
                    {
                        result.AddRange(GetSegments(ro));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Разворачивает аромированные объекты в отрезки.
        /// </summary>
        /// <param name="items">Аромированные объекты.</param>
        /// <param name="objectsToSkip">Объекты для пропуска из рассмотрения.</param>
        /// <returns>Список отрезков.</returns>
        private static IEnumerable<Segment2D> GetSegments(IEnumerable<Transformed2DObject> items, List<Transformed2DObject> objectsToSkip)
        {
            // Collects on-face murals and apertures; the skip list is matched against the on-face
            // objects themselves.
            List<Segment2D> result = new List<Segment2D>();
            foreach (Transformed2DObject item in items)
            {
                if (objectsToSkip == null || !objectsToSkip.Contains(item))
                {
                    result.AddRange(GetSegments(item));
                }
            }
            return result;
        }

        /// <summary>
        /// Разворачивает помещенные объекты в отрезки.
        /// </summary>
        /// <param name="list">Помещенные объекты.</param>
        /// <param name="minZ">Минимальная высота.</param>
        /// <param name="maxZ">Максимальная высота.</param>
        /// <param name="objectsToSkip">Объекты для пропуска из рассмотрения.</param>
        /// <returns>Список отрезков.</returns>
        private static IEnumerable<Segment2D> GetSegments(IEnumerable<Mural> list, double minZ, double maxZ, List<AbstractChild> objectsToSkip)
        {
            // Murals are passed to the RoomElement overload, so they get the same height-band and
            // skip filtering as room objects.
            List<Segment2D> result = new List<Segment2D>();
            foreach (Mural mural in list)
            {
                result.AddRange(GetSegments(mural, minZ, maxZ, objectsToSkip));
            }
            return result;
        }

        /// <summary>
        /// Разворачивает ароматированный объект в отрезки.
        /// </summary>
        /// <param name="t2d">Ароматированный объект.</param>
        /// <returns>Список отрезков.</returns>
        private static IEnumerable<Segment2D> GetSegments(Transformed2DObject t2d)
        {
            // Outline of the object's Width × Thickness rectangle in its own frame, mapped through
            // Matrix into four edges forming a closed loop.
            List<Segment2D> result = new List<Segment2D>();
            AffineTransform transform = t2d.Matrix;
            Point2D start = transform.Transform(Point2D.Zero);
            Point2D p1 = transform.Transform(new Point2D(0, t2d.Thickness));
            Point2D p2 = transform.Transform(new Point2D(t2d.Width, t2d.Thickness));
            Point2D end = transform.Transform(new Point2D(t2d.Width, 0));
            result.Add(new Segment2D(start, p1));
            result.Add(new Segment2D(p1, p2));
            result.Add(new Segment2D(p2, end));
            result.Add(new Segment2D(end, start));
            return result;
        }

        /// <summary>
        /// Получает отрезки объекта.
        /// </summary>
        /// <param name="element">Помещенный элемент.</param>
        /// <param name="minZ">Минимальная высота.</param>
        /// <param name="maxZ">Максимальная высота.</param>
        /// <param name="objectsToSkip">Объекты для пропуска из рассмотрения.</param>
        /// <returns>Список отрезков.</returns>
        public static IEnumerable<Segment2D> GetSegments(RoomElement element, double minZ, double maxZ, List<AbstractChild> objectsToSkip)
        {
            List<Segment2D> result = new List<Segment2D>();
            // The element being transformed (ToolManager.CurrentTransformedObject) is never an
            // obstacle, and neither are skipped ones.
            if (element == ToolManager.CurrentTransformedObject)
            {
                return result;
            }

            if (objectsToSkip != null && objectsToSkip.Contains(element))
            {
                return result;
            }

            // Elements entirely above maxZ or entirely below minZ do not overlap the band and are
            // left out; an element touching a band edge still counts.
            if (element.GlobalConnector.Location.Z > maxZ)
            {
                return result;
            }

            if (element.GlobalConnector.Location.Z + element.Height < minZ)
            {
                return result;
            }

            AffineTransform transform = element.GetMatrix2D();
            // The first corner is the connector location itself; the other three come from the
            // element's 2D matrix.
            Point2D start = element.GlobalConnector.Location.ToPointXY();
            Point2D p1 = transform.Transform(new Point2D(0, element.Thickness));
            Point2D p2 = transform.Transform(new Point2D(element.Width, element.Thickness));
            Point2D end = transform.Transform(new Point2D(element.Width, 0));
            result.Add(new Segment2D(start, p1));
            result.Add(new Segment2D(p1, p2));
            result.Add(new Segment2D(p2, end));
            result.Add(new Segment2D(end, start));
            return result;
        }

        /// <summary>
        /// Получает специальный набор размерных линий.
        /// </summary>
        /// <param name="element">Элемент.</param>
        /// <param name="userLocation">Точка привязки.</param>
        /// <returns>Список размерных линий.</returns>
        public static List<SimpleDimension> GetDistanceDimensions(RoomElement element, Point2D userLocation)
        {
            // Measures the element's user point against its host connector. It produces one
            // dimension along the connector from its measuring end, one perpendicular offset and,
            // for pipe shafts, side dimensions. Unrotated elements inside the connector also get a
            // dimension to the other end plus a partial-width piece.
            List<SimpleDimension> result = new List<SimpleDimension>();
            if (element?.Connector == null)
            {
                return result;
            }

            RoomElement.UserLocationTypes locationType = element.UserLocationType;
            AffineTransform transform = element.GetMatrix2D();

            // A given user location is used only when its X lies strictly inside (0, Width), and
            // it is then treated as TopCenter; otherwise the element's own point for its location
            // type is used.
            if (Point2D.IsNaN(userLocation) || !(userLocation.X > 0 && userLocation.X < element.Width))
            {
                userLocation = element.GetUserLocationPoint(locationType);
            }
            else
            {
                locationType = RoomElement.UserLocationTypes.TopCenter;
            }

            if (userLocation.IsNaN())
            {
                return result;
            }

            Point3D global = element.GlobalConnector.Location;
            Point2D global2D = global.ToPointXY();
            Point2D globalUser = transform.Transform(userLocation);
            // The X axis comes from the connector-local matrix, flattened to XY and normalized.
            Vector3D elementOrtX = element.LocalConnectorMatrix.Transform(Vector3D.OrtX);
            Vector2D elementOrtX2D = new Vector2D(elementOrtX.X, elementOrtX.Y);
            elementOrtX2D.Normalize();
            // Connector origin in global XY; a connector without a parent uses a default Matrix4D.
            Point2D origin = (element.Connector.Parent == null ? new Matrix4D() : element.Connector.Parent.GlobalMatrix).Transform(element.Connector.Origin).ToPointXY();
            Point2D measuredStart = origin;
            Vector2D measuredOrtX = elementOrtX2D;
            // TopRight placement or a parametric connector origin measures from the connector's
            // far end with the axis reversed; with a NaN connector length the near end is kept.
            if (locationType == RoomElement.UserLocationTypes.TopRight || element.Connector.UserOriginType == UserConnectorOriginTypes.Parametric)
            {
                if (!double.IsNaN(element.Connector.Length))
                {
                    measuredStart = measuredStart + elementOrtX2D * element.Connector.Length;
                    measuredOrtX = -elementOrtX2D;
                }
            }
            Vector2D normal2D = -elementOrtX2D.Normal();
            Segment2D connectorLine = double.IsNaN(element.Connector.Length) ? null : new Segment2D(origin, elementOrtX2D);
            // Sideways offset for the along-connector dimensions: none for rotated elements or
            // Center placement, otherwise GetShiftValue along normal2D.
            Vector2D ort2D = ((Math.Abs(element.Connector.RotationZ) > 1e-9) || (locationType == RoomElement.UserLocationTypes.Center)) ? Vector2D.Zero : 
                (normal2D * GetShiftValue(element.Thickness, globalUser, connectorLine));
            // x and y are the user point's coordinates relative to measuredStart along
            // measuredOrtX and normal2D. Example: with the user point 300 along and 50 across, the
            // first dimension measures 300 along the connector (moved by ort2D) and the second
            // measures the 50 from the connector line.
            Vector2D basicVector = new Vector2D(measuredStart, globalUser);
            double x = measuredOrtX * basicVector;
            double y = normal2D * basicVector;
            Point2D localUser = new Point2D(x, y);
            Point2D verticalDimensionStart = measuredStart + measuredOrtX * localUser.X;
            Point2D verticalDimensionEnd = measuredStart + normal2D * localUser.Y;
            result.Add(CreateObjectDistanceDimension(globalUser + ort2D, verticalDimensionEnd + ort2D));
            result.Add(CreateObjectDistanceDimension(globalUser, verticalDimensionStart));

            double angle = element.Angle;

            #region Добавляем контрольные размерные линии для шахты

            // Pipe shafts also get Flexible dimensions of SideThickness at each end that is not
            // flush with the connector, drawn 80 back along the element's -Y. The start side needs
            // Location.X above 0.001, and the end side needs Location.X + Width below the
            // connector length.
            if (element is PipeShaftMural)
            {
                PipeShaftMural psMural = (PipeShaftMural)element;
                var ortX = transform.Transform(Vector2D.OrtX);
                var ortY = transform.Transform(Vector2D.OrtY);
                if (element.Location.X > 0.001)
                {
                    var shiftVector = ortY * ROOM_ELEMENT_DIMENSIONS_SHIFT;
                    var sd = CreateObjectDistanceDimension(global2D - shiftVector, global2D + ortX * psMural.SideThickness - shiftVector);
                    sd.MeasurementType = SimpleDimension.MeasurementTypes.Flexible;
                    result.Add(sd);
                }

                if (element.Location.X + element.Width < element.Connector.Length)
                {
                    var shiftVector = ortY * ROOM_ELEMENT_DIMENSIONS_SHIFT;
                    var endPoint = global2D + element.Width * ortX;

                    var sd = CreateObjectDistanceDimension(endPoint - shiftVector, endPoint - ortX * psMural.SideThickness - shiftVector);
                    sd.MeasurementType = SimpleDimension.MeasurementTypes.Flexible;                    
                    result.Add(sd);
                }
            }

            #endregion

            // No far-end dimension is made for Center placement, for a user point outside [0,
            // connector length) or for an element with a non-zero Angle.
            if (locationType == RoomElement.UserLocationTypes.Center)
            {
                return result;
            }

            if (x < 0 || element.Connector.Length <= x)
            {
                return result;
            }

            if (!double.IsNaN(angle) && Math.Abs(angle) > 1e-9)
            {
                return result;
            }

            if (!double.IsNaN(element.Connector.Length))
            {
                // localOrigin is the connector end opposite measuredStart. globalUser2 is the
                // element point facing that end: the user point for TopCenter, the (Width, 0)
                // corner when measuring from the origin, otherwise the element location.
                Point2D localOrigin = measuredStart == origin ? origin + elementOrtX2D * element.Connector.Length : origin;
                Point2D globalUser2;
                if (locationType == RoomElement.UserLocationTypes.TopCenter)
                {
                    globalUser2 = globalUser;
                }
                else if (localOrigin != origin)
                {
                    globalUser2 = transform.Transform(new Point2D(element.Width, 0));
                }
                else
                {
                    globalUser2 = global2D;
                }

                Line2D outLine2 = new Line2D(localOrigin, normal2D);
                Line2D inLine2 = new Line2D(globalUser2, elementOrtX2D);

                // The far-end dimension runs from globalUser2 to where the perpendicular through
                // localOrigin meets the line along the connector through globalUser2. Example:
                // connector length 3000, user point at the element's local origin 500 along, Width
                // 600, measured from the origin: it covers 1900 from 1100 to 3000, and the
                // horizontal piece covers the 600 from 500 to 1100.
                Point2D measureEndPoint = outLine2.CalculateCrossPoint(inLine2);
                result.Add(CreateObjectDistanceDimension(globalUser2 + ort2D, measureEndPoint + ort2D));

                if (globalUser2 != globalUser)
                {
                    basicVector = new Vector2D(localOrigin, globalUser2);
                    // x is how far globalUser2 lies before localOrigin, going back along the
                    // measuring direction; a negative value means it is past the connector end,
                    // and no width piece is added.
                    x = -measuredOrtX * basicVector;
                    if (x < 0)
                    {
                        return result;
                    }
                    var sd = CreateObjectDistanceDimension(globalUser + ort2D, globalUser2 + ort2D);
                    sd.MeasurementType = SimpleDimension.MeasurementTypes.Horizontal;
                    // The partial-width piece is AutoCreated for grouped elements and for elements
                    // whose width cannot be changed.
                    if (element.Group != null || !element.CanModifyWidth)
                    {
                        sd.AutoCreated = true;
                    }
                    result.Add(sd);
                }
            }

            return result;
        }

        /// <summary>
        /// Создает размер с нужными параметрами.
        /// </summary>
        /// <param name="p1">Начальная точка.</param>
        /// <param name="p2">Конечная точка.</param>
        /// <returns>Измерение.</returns>
        public static SimpleDimension CreateObjectDistanceDimension(Point2D p1, Point2D p2)
        {
            // Shared style for element distance dimensions: no shift, font size 10,
            // TransformObjectDimensionColor and Vertical measurement; callers switch width pieces
            // to Horizontal.
            var length = new SimpleDimension(new AssociatedMode(), p1, p2);
            length.Shift = 0;
            length.FontData.Size = 10;
            length.FontData.Color = ColorSchema.TransformObjectDimensionColor;
            length.MeasurementType = SimpleDimension.MeasurementTypes.Vertical;
            return length;
        }

        /// <summary>
        /// Получает смещение в зависимости от размеров объекта.
        /// </summary>
        /// <param name="thickness">Толщина объекта.</param>
        /// <param name="p">Контрольная точка.</param>
        /// <param name="l">Линия смещения.</param>
        /// <returns>Значение смещения.</returns>
        private static double GetShiftValue(double thickness, Point2D p, Segment2D l)
        {
            // Without a connector line there is no offset. Elements thinner than 10 are offset by
            // 80 only when the point lies within 1 of the line; thicker ones by thickness + 80, so
            // 200 gives 280.
            if (l == null)
            {
                return 0;
            }

            if (thickness < 10)
            {
                return l.Distance(p) < 1 ? ROOM_ELEMENT_DIMENSIONS_SHIFT : 0;
            }

            return thickness + ROOM_ELEMENT_DIMENSIONS_SHIFT;
        }

        /// <summary>
        /// Проверяет, находится ли привязка вне пределов.
        /// </summary>
        /// <param name="length">Длина.</param>
        /// <param name="global">Точка привязки.</param>
        /// <param name="vector">Вектор проверки.</param>
        /// <returns>Находится ли вне пределов.</returns>
        private static bool IsOutOfBounds(double length, Vector2D global, Vector2D vector)
        {
            // Out of bounds when the length is NaN, when the point vector points against vector,
            // or when its X exceeds the length in absolute value.
            if (double.IsNaN(length))
            {
                return true;
            }

            if (global * vector < 0)
            {
                return true;
            }

            return Math.Abs(global.X) > length;
        }

        /// <summary>
        /// Обновляет размерные линии первого уровня, ближайшие к элементу.
        /// </summary>
        /// <param name="element">Элемент.</param>
        public static void UpdateDistanceDimensionsOnFloor(RoomElement element)
        {
            // Replaces the list with neighbour dimensions without a width piece, then appends
            // connector distances from the element's own location-type point.
            if (element == null)
            {
                return;
            }

            element.Dimensions = GetDimensionsToNearestObjects(element);
            element.Dimensions.AddRange(GetDistanceDimensions(element, Point2D.NaN));
        }

        /// <summary>
        /// Обновляет размерные линии первого уровня, ближайшие к элементу.
        /// </summary>
        /// <param name="roomObject">Элемент.</param>
        public static void UpdateDistanceDimensionsOnFloor(RoomObject roomObject)
        {
            if (roomObject == null)
            {
                return;
            }

            // By default a width piece is added for TopCenter or Center placement; with a known
            // sanitary type, it is decided instead by a snapping point, face-snapping pins or a
            // non-default dimensioning type.
            bool addWidthDimension = roomObject.UserLocationType == RoomElement.UserLocationTypes.TopCenter || roomObject.UserLocationType == RoomElement.UserLocationTypes.Center;

            SanitaryObjectType type = roomObject.SanitaryObject?.GetObjectType();
            bool hasPins = false;
            var snappingPoint = SanitaryObjectTypeManager.Instance.GetSnappingPoint(roomObject);

            if (type != null)
            {
                hasPins = SanitaryObjectTypeManager.Instance.HasPinForFaceSnapping(roomObject, type);
                addWidthDimension = !snappingPoint.IsNaN() || hasPins || type.DimensioningType != type.DefaultDimensioningType;
            }

            roomObject.Dimensions = GetDimensionsToNearestObjects(roomObject, addWidthDimension);

            // Objects without a sanitary type get only the neighbour dimensions.
            if (type == null)
            {
                return;
            }

            // The connector distance is measured from the snapping point's X, else the pin's X, at
            // y 0; with neither, NaN lets GetDistanceDimensions use the location-type point.
            Point2D userLocation = Point2D.NaN;

            if (!snappingPoint.IsNaN())
            {
                userLocation = new Point2D(snappingPoint.X, 0);
            }
            else if (hasPins)
            {
                userLocation = new Point2D(roomObject.Pin.Location.X, 0);
            }

            roomObject.Dimensions.AddRange(GetDistanceDimensions(roomObject, userLocation));

            // Objects whose light has a container get all their dimensions marked AutoCreated.
            if (roomObject.GetRoomObjectLight()?.Container != null)
            {
                foreach (SimpleDimension item in roomObject.Dimensions)
                {
                    item.AutoCreated = true;
                }
            }
        }

        /// <summary>
        /// Обновляет размерные линии первого уровня, ближайшие к элементу.
        /// </summary>
        /// <param name="roomObject">Элемент.</param>
        /// <param name="userLocation">Точка привязки.</param>
        /// <param name="addWidthDimension">Добавлять ли размер ширины.</param>
        public static void UpdateDistanceDimensionsOnFloor(RoomObject roomObject, Point2D userLocation, bool addWidthDimension)
        {
            // Same steps as the overload above, but the caller chooses the user location and the
            // width flag.
            if (roomObject == null)
            {
                return;
            }

            roomObject.Dimensions = GetDimensionsToNearestObjects(roomObject, addWidthDimension);
            roomObject.Dimensions.AddRange(GetDistanceDimensions(roomObject, userLocation));

            if (roomObject.GetRoomObjectLight()?.Container != null)
            {
                foreach (SimpleDimension item in roomObject.Dimensions)
                {
                    item.AutoCreated = true;
                }
            }
        }

        /// <summary>
        /// Строит набор размерных линий
        /// </summary>
        /// <param name="obj">Объект, отверстие, трубопровод.</param>
        /// <param name="shift">Смещение, если есть.</param>
        /// <param name="reverse">Реверс.</param>
        /// <param name="enabledChangeWidth">Разрешено ли менять ширину.</param>
        /// <returns>Список измерений.</returns>
        public static List<SimpleDimension> GetDistanceDimensionsOnFloor(AbstractTransformable obj, double shift, bool reverse, bool enabledChangeWidth)
        {
            // Builds connector-distance dimensions for a transformable object such as an aperture
            // on the floor: one along its axis, one across and, with a known OrtXLength, one to
            // the far end plus a partial-width piece.
            List<SimpleDimension> dimensions = new List<SimpleDimension>();
            if (obj == null)
            {
                return dimensions;
            }

            RoomElement.UserLocationTypes locationType = obj.UserLocationType;
            Point2D userPoint = Point2D.Zero;
            // Local placement point: TopCenter (W/2, 0), Center (W/2, T/2), TopRight (W, 0),
            // otherwise (0, 0).
            if (locationType == RoomElement.UserLocationTypes.TopCenter)
            {
                userPoint = new Point2D(obj.Width / 2, 0);
            }
            else if (locationType == RoomElement.UserLocationTypes.Center)
            {
                userPoint = new Point2D(obj.Width / 2, obj.Thickness / 2);
            }
            else if (locationType == RoomElement.UserLocationTypes.TopRight)
            {
                userPoint = new Point2D(obj.Width, 0);
            }

            Point2D global = obj.Matrix.Transform(userPoint);
            Vector2D ortX = obj.Matrix.Transform(Vector2D.OrtX);
            Vector2D userOrtX2D = obj.ParentMatrix.Transform(obj.UserOrtX);

            // A known Angle, in degrees, rotates the measuring axis by -Angle converted to
            // radians.
            if (!double.IsNaN(obj.Angle))
            {
                ortX = ortX.Rotate(-obj.Angle * Math.PI / 180);
            }

            Point2D origin = obj.ParentMatrix.Transform(obj.Origin);
            Point2D userOrigin = origin + obj.ParentMatrix.Transform(obj.UserOrigin);
            Vector2D ortY = -ortX.Normal();

            if (obj.UserLocation.IsNaN())
            {
                return dimensions;
            }

            // userPoint now holds scalar positions: X is Location.X plus the width part projected
            // by cos(Angle) for TopRight or TopCenter, and Y is UserLocation.Y. Example:
            // Location.X 400, Width 600, Angle 60° and TopRight give 400 + 600·cos 60° = 700.
            userPoint = new Point2D(obj.Location.X, obj.UserLocation.Y);
            double angle = double.IsNaN(obj.Angle) ? 0 : obj.Angle * Math.PI / 180;

            if (locationType == RoomElement.UserLocationTypes.TopRight)
            {
                userPoint = new Point2D(obj.Location.X + obj.Width * Math.Cos(angle), userPoint.Y);
            }
            else if (locationType == RoomElement.UserLocationTypes.TopCenter)
            {
                userPoint = new Point2D(obj.Location.X + (obj.Width / 2) * Math.Cos(angle), userPoint.Y);
            }

            // Offset for the along-axis dimensions: none when OrtXLength is NaN; -ortY·(80 +
            // shift) when reversed; otherwise ortY·(Thickness + 80).
            Vector2D ort2D = double.IsNaN(obj.OrtXLength) ? Vector2D.Zero : (reverse ? -ortY * (ROOM_ELEMENT_DIMENSIONS_SHIFT + shift) : ortY * (obj.Thickness + ROOM_ELEMENT_DIMENSIONS_SHIFT));
            IsOutOfBounds(obj.OrtXLength, new Vector2D(userOrigin, global), userOrtX2D);

            Point2D p;
            Point2D p2;

            // With a known axis length or a zero UserOrigin the feet are measured from origin;
            // otherwise they are measured from userOrigin along the user axis.
            if (!double.IsNaN(obj.OrtXLength) || obj.UserOrigin.IsZero())
            {
                p = origin + ortX * userPoint.X;
                p2 = origin + ortY * userPoint.Y;
            }
            else
            {
                var userOrigin2 = userOrigin + userOrtX2D * userPoint.X + ortY * userPoint.Y;
                p = userOrigin + userOrtX2D * userOrigin2.X;
                p2 = userOrigin + ortY * userOrigin2.Y;
            }

            // The first dimension measures along the axis, moved sideways by ort2D, and the second
            // measures across, to the foot p.
            dimensions.Add(CreateObjectDistanceDimension(global + ort2D, p2 + ort2D));
            dimensions.Add(CreateObjectDistanceDimension(global, p));

            // No far-end dimension is added when the axis length does not exceed |UserLocation.X|;
            // a NaN length fails this comparison and is caught by the next check.
            if (obj.OrtXLength <= Math.Abs(obj.UserLocation.X))
            {
                return dimensions;
            }

            if (!double.IsNaN(obj.OrtXLength))
            {
                Point2D userPoint2 = new Point2D(obj.Width, 0);
                if (locationType == RoomElement.UserLocationTypes.TopCenter)
                {
                    userPoint2 = new Point2D(obj.Width / 2, 0);
                }
                else if (locationType == RoomElement.UserLocationTypes.TopRight)
                {
                    userPoint2 = new Point2D(obj.Width, 0);
                }

                Point2D global2 = obj.Matrix.Transform(userPoint2);
                double width1 = obj.Width;
                if (locationType == RoomElement.UserLocationTypes.TopCenter)
                {
                    width1 = obj.Width / 2;
                }

                double width2 = width1;
                if (!double.IsNaN(obj.Angle))
                {
                    double angle2 = obj.Angle * Math.PI / 180;
                    width2 = width2 * Math.Cos(angle2);
                }

                // measureEnd lies OrtXLength - width2 - Location.X beyond global2, where width2 is
                // the placement width projected by cos(Angle). Example: OrtXLength 3000,
                // Location.X 400, Width 600, no angle and left placement give 2000, from the right
                // edge at 1000 to 3000.
                Point2D measureEnd = global2 + ortX * (obj.OrtXLength - width2 - obj.Location.X);

                dimensions.Add(CreateObjectDistanceDimension(global2 + ort2D, measureEnd + ort2D));

                // The horizontal piece between the two placement points appears only when they
                // differ, and it is AutoCreated when width changes are not allowed.
                if (global2 != global)
                {
                    SimpleDimension dimension = CreateObjectDistanceDimension(global2 + ort2D, global + ort2D);
                    dimension.MeasurementType = SimpleDimension.MeasurementTypes.Horizontal;
                    if (!enabledChangeWidth)
                    {
                        dimension.AutoCreated = true;
                    }
                    dimensions.Add(dimension);
                }
            }

            return dimensions;
        }

        /// <summary>
        /// Обновляет размерные линии первого уровня, ближайшие к отверстию.
        /// </summary>
        /// <param name="apertureOnFloor">Элемент.</param>
        /// <param name="face">Конструкция.</param>
        public static void UpdateDistanceDimensions(ApertureOnFloor apertureOnFloor, ConstructionFace face)
        {
            // Without an aperture or a face, nothing is changed.
            if (apertureOnFloor?.Aperture == null || face == null)
            {
                return;
            }

            Aperture aperture = apertureOnFloor.Aperture;
            List<SimpleDimension> dimensions = new List<SimpleDimension>();
            // x runs along the face and y is its negated normal; the opening starts Distance along
            // the face from the face start.
            var x = face.GlobalDirection;
            var y = -x.Normal();
            Point2D start = face.GlobalStartPoint + aperture.Distance * x;

            List<Segment2D> segments = new List<Segment2D>() 
            { 
                new Segment2D(start, -5000 * x) 
            };

            // Rays leave the four corners of the opening's footprint, 5000 long outward along the
            // face; the depth across is Depth when FrontHalf is null and Thickness otherwise.
            double thickness = aperture.FrontHalf == null ? aperture.Depth : aperture.Thickness;

            segments.Add(new Segment2D(start - thickness * y, -5000 * x));
            segments.Add(new Segment2D(start + aperture.Width * x, 5000 * x));
            segments.Add(new Segment2D(start + aperture.Width * x - thickness * y, 5000 * x));

            List<AbstractChild> objectsToSkip = new List<AbstractChild>() { aperture };

            // Apertures on non-horizontal base planes offset their along-axis dimensions. On walls
            // the offset is the wall thickness minus the aperture's own thickness, with reverse
            // set. One-sided apertures on other constructions get an explicit -thickness offset
            // for the neighbour dimensions and no reverse.
            bool applyShift = apertureOnFloor.Aperture.GetBasePlaneOrientationType() != SurfaceOrientationType.Horizontal;
            double wallShift = 0;
            double shift = double.NaN;

            if (applyShift)
            {
                if (face.Construction is Wall)
                {
                    wallShift = face.Construction.Thickness - apertureOnFloor.Thickness;
                }
                else if (apertureOnFloor.Aperture.IsOnesided)
                {
                    applyShift = false;
                    shift = -apertureOnFloor.Thickness;
                }
            }

            // Neighbour dimensions use the aperture's height band, with reverse true and walls
            // excluded; the connector distances are then appended.
            dimensions = DimensionsBuilder.CreateDimensionsToNearestObjects(segments, face.GlobalDirection, face, aperture.Height, aperture.MountingHeight, false, objectsToSkip, true, false, true, shift);
            aperture.Dimensions = dimensions;
            aperture.Dimensions.AddRange(GetDistanceDimensionsOnFloor(apertureOnFloor, wallShift, applyShift, true));
        }

        /// <summary>
        /// Обновляет размерные линии первого уровня, ближайшие к отверстию.
        /// </summary>
        /// <param name="aperture">Элемент.</param>
        public static void UpdateDistanceDimensionsOnFloor(Aperture aperture)
        {
            // Apertures with neither a back nor a front aperturable face are left as they are; the
            // back face is preferred when both exist.
            if (aperture == null || aperture.BackAperturableFace == null && aperture.FrontAperturableFace == null)
            {
                return;
            }

            // Dormer apertures and car apertures in a room floor get an empty list.
            if (aperture.Owner is RoofDormer || aperture.Type == ApertureTypes.Car && aperture.Owner is RoomFloor)
            {
                aperture.Dimensions = new List<SimpleDimension>();
                return;
            }
            
            UpdateDistanceDimensions(new ApertureOnFloor(aperture), aperture.BackAperturableFace ?? aperture.FrontAperturableFace);
        }

        /// <summary>
        /// Обновляет размерные линии первого уровня, ближайшие к объекту на грани.
        /// </summary>
        /// <param name="roomObject">Элемент.</param>
        /// <param name="bounds">Bounds объекта.</param>
        /// <param name="face">Конструкция.</param>
        /// <param name="rObjects">Помещенные объекты.</param>
        /// <param name="murals">Мурали.</param>
        /// <param name="apertures">Проемы.</param>
        /// <param name="objToSkip">Объекты для пропуска из рассмотрения.</param>
        public static void UpdateDistanceDimensionsOnFace(RoomObject roomObject, Rectangle2D bounds,
            ConstructionFace face, ICollection<RoomObjectOnFace> rObjects, ICollection<MuralOnFace> murals, ICollection<ApertureOnFace> apertures,
            List<Transformed2DObject> objToSkip = null)
        {
            // Objects without a face, without a connector or with a DefaultConnector are left
            // unchanged.
            if (face == null)
            {
                return;
            }

            if (roomObject?.Connector == null)
            {
                return;
            }

            if (roomObject.Connector is DefaultConnector)
            {
                return;
            }

            bool addWidthDimension = roomObject.UserLocationType == RoomElement.UserLocationTypes.TopCenter || roomObject.UserLocationType == RoomElement.UserLocationTypes.Center;

            // Face-plane neighbour dimensions; TopCenter or Center placement adds the face ends as
            // obstacles.
            roomObject.Dimensions = DimensionsBuilder.GetDimensionsToNearestObjects(bounds, face, addWidthDimension, rObjects, murals, apertures, objToSkip);
            SanitaryObjectType type = roomObject?.SanitaryObject?.GetObjectType();
            bool hasPIns = false;

            if (type != null)
            {
                hasPIns = SanitaryObjectTypeManager.Instance.HasPinForFaceSnapping(roomObject, type);
            }

            // A mounting pivot strictly between 0 and 1 adds a height dimension 100 left of the
            // bounds, from y 0 to MinY + Height·pivot; example: MinY 200, Height 600 and pivot 0.5
            // give 500.
            var ourMountingPivot = roomObject.GetMountingPivot();
            if(ourMountingPivot>0 && ourMountingPivot<1)
            {
                var sp = new Point2D(bounds.MinX-100, 0);
                var ep = new Point2D(sp.X, bounds.MinY + roomObject.Height * ourMountingPivot);
                roomObject.Dimensions.Add(CreateObjectDistanceDimension(ep, sp));
            }

            // A zero vector asks GetDistanceDimensionsOnFace for the top-centre point; (Width, 0)
            // keeps the top-left corner and adds a width piece. A snapping point or pin X
            // overrides both.
            Vector2D userLocation = addWidthDimension ? Vector2D.Zero : new Vector2D(bounds.Width, 0);
            var snappingPoint = SanitaryObjectTypeManager.Instance.GetSnappingPoint(roomObject);

            if (!snappingPoint.IsNaN())
            {
                userLocation = new Vector2D(snappingPoint.X, 0);
            }
            else if (hasPIns)
            {
                userLocation = new Vector2D(roomObject.Pin.Location.X, 0);
            }

            // The flag is reused as the center argument: Center placement or a drain-category type
            // measures height from the bounds centre.
            addWidthDimension = roomObject.UserLocationType == RoomElement.UserLocationTypes.Center || type != null && type.SubCategory.Category.Type == SanitaryCategoryTypes.Drain; // должен быть центральный

            roomObject.Dimensions.AddRange(DimensionsBuilder.GetDistanceDimensionsOnFace(bounds, face.Length, userLocation, roomObject.Group == null && roomObject.CanModifyWidth, addWidthDimension));

            if (roomObject.GetRoomObjectLight()?.Container != null)
            {
                foreach (var item in roomObject.Dimensions)
                {
                    item.AutoCreated = true;
                }
            }
        }

        /// <summary>
        /// Обновляет размерные линии первого уровня, ближайшие к элементу на грани без привязки к полу.
        /// </summary>
        /// <param name="element">Элемент.</param>
        /// <param name="bounds">Bounds элемента.</param>
        /// <param name="face">Конструкция.</param>
        /// <param name="rObjects">Помещенные объекты.</param>
        /// <param name="murals">Мурали.</param>
        /// <param name="apertures">Проемы.</param>
        public static void UpdateDistanceDimensionsOnFace(RoomElement element, Rectangle2D bounds, ConstructionFace face,
            ICollection<RoomObjectOnFace> rObjects, ICollection<MuralOnFace> murals, ICollection<ApertureOnFace> apertures)
        {
            if (face == null)
            {
                return;
            }

            if (element == null || element.Connector == null)
            {
                return;
            }

            if (element.Connector is DefaultConnector)
            {
                return;
            }

            // Elements never use the face ends as obstacles or the centre height; they are
            // measured from the top-left corner with a full-width piece.
            element.Dimensions = DimensionsBuilder.GetDimensionsToNearestObjects(bounds, face, false, rObjects, murals, apertures);
            Vector2D userLocation = new Vector2D(bounds.Width, 0);
            bool canModifyWidth = element.Group == null && element.CanModifyWidth;
            element.Dimensions.AddRange(DimensionsBuilder.GetDistanceDimensionsOnFace(bounds, face.Length, userLocation, canModifyWidth));
        }

        /// <summary>
        /// Обновляет размерные линии первого уровня, ближайшие к мурала на грани без привязки к полу.
        /// </summary>
        /// <param name="element">Элемент.</param>
        /// <param name="face">Конструкция.</param>
        /// <param name="rObjects">Помещенные объекты.</param>
        /// <param name="murals">Мурали.</param>
        /// <param name="apertures">Проемы.</param>
        public static void UpdateDistanceDimensionsOnFace(MuralOnFace element, ConstructionFace face, ICollection<RoomObjectOnFace> rObjects, ICollection<MuralOnFace> murals, ICollection<ApertureOnFace> apertures)
        {
            if (face == null)
            {
                return;
            }

            if (element?.Mural?.Connector == null)
            {
                return;
            }

            if (element?.Mural.Connector is DefaultConnector)
            {
                return;
            }

            // The mural's own on-face wrapper is skipped so it does not block its rays.
            Rectangle2D bounds = element.ShapeOnPlane.GetBounds();
            element.Mural.Dimensions = DimensionsBuilder.GetDimensionsToNearestObjects(bounds, face, false, rObjects, murals, apertures, new List<Transformed2DObject>() { element });
            Vector2D userLocation = new Vector2D(bounds.Width, 0);
            bool canModifyWidth = element.Mural.Group == null && element.Mural.CanModifyWidth;
            element.Mural.Dimensions.AddRange(DimensionsBuilder.GetDistanceDimensionsOnFace(bounds, face.Length, userLocation, canModifyWidth));
        }

        /// <summary>
        /// Получает размерные цепочки до ближайших объектов.
        /// </summary>
        /// <param name="roomObject">Элемент.</param>
        /// <param name="bounds">Bounds элемента.</param>
        /// <param name="face">Конструкция.</param>
        /// <param name="roomObjects">Помещенные объекты.</param>
        /// <param name="murals">Мурали.</param>
        /// <param name="apertures">Проемы.</param>
        /// <returns>Размерные линии.</returns>
        public static List<SimpleDimension> GetDimensionsToNearestObjects(RoomObject roomObject, Rectangle2D bounds, 
            ConstructionFace face, ICollection<RoomObjectOnFace> roomObjects, ICollection<MuralOnFace> murals, ICollection<ApertureOnFace> apertures)
        {
            // Null input gives an empty list; TopCenter or Center placement adds the face ends as
            // obstacles.
            if (roomObject == null || face == null)
            {
                return new List<SimpleDimension>();
            }

            bool addWidthDimension = roomObject.UserLocationType == RoomElement.UserLocationTypes.TopCenter || roomObject.UserLocationType == RoomElement.UserLocationTypes.Center;

            return DimensionsBuilder.GetDimensionsToNearestObjects(bounds, face, addWidthDimension, roomObjects, murals, apertures);
        }

        /// <summary>
        /// Обновляет размерные линии первого уровня, ближайшие к отверстию на грани.
        /// </summary>
        /// <param name="apertureOnFace">Элемент.</param>
        /// <param name="face">Конструкция.</param>
        /// <param name="rObjects">Помещенные объекты.</param>
        /// <param name="murals">Мурали.</param>
        /// <param name="apertures">Проемы.</param>
        public static void UpdateDistanceDimensionsOnFace(ApertureOnFace apertureOnFace, ConstructionFace face,
            ICollection<RoomObjectOnFace> rObjects, ICollection<MuralOnFace> murals, ICollection<ApertureOnFace> apertures)
        {
            if (apertureOnFace == null || face == null)
            {
                return;
            }

            // Apertures on a face always allow their width piece to be edited (enabledChangeWidth
            // true).
            Rectangle2D bounds = apertureOnFace.ShapeOnPlane.GetBounds();
            apertureOnFace.Aperture.Dimensions = DimensionsBuilder.GetDimensionsToNearestObjects(bounds, face,false, rObjects, murals, apertures);
            Vector2D userLocation = new Vector2D(bounds.Width, 0);
            apertureOnFace.Aperture.Dimensions.AddRange(DimensionsBuilder.GetDistanceDimensionsOnFace(bounds, face.Length, userLocation, true));
        }

        /// <summary>
        /// Получает размерные цепочки до ближайших объектов.
        /// </summary>
        /// <param name="bounds">Bounds элемента.</param>
        /// <param name="face">Конструкция.</param>
        /// <param name="center">Признак вывода центрального измерения.</param>
        /// <param name="roomObjects">Помещенные объекты.</param>
        /// <param name="murals">Мурали.</param>
        /// <param name="apertures">Проемы.</param>
        /// <param name="objToSkip">Объекты для пропуска из рассмотрения.</param>
        /// <returns>Размерные линии.</returns>
        public static List<SimpleDimension> GetDimensionsToNearestObjects(Rectangle2D bounds, ConstructionFace face, bool center, ICollection<RoomObjectOnFace> roomObjects, ICollection<MuralOnFace> murals, ICollection<ApertureOnFace> apertures,
            List<Transformed2DObject> objToSkip = null)
        {
            List<SimpleDimension> result = new List<SimpleDimension>();
            if (face == null)
            {
                return result;
            }

            // Works in face-plane coordinates with X along the face; rays from the four bounds
            // corners go 5000 outward to the left and right.
            Vector2D ortX = Vector2D.OrtX;
            List<Segment2D> objectSegments = new List<Segment2D>();
            objectSegments.Add(new Segment2D(new Point2D(bounds.MinX, bounds.MinY), -5000 * ortX));
            objectSegments.Add(new Segment2D(new Point2D(bounds.MaxX, bounds.MinY), 5000 * ortX));
            objectSegments.Add(new Segment2D(new Point2D(bounds.MaxX, bounds.MaxY), 5000 * ortX));
            objectSegments.Add(new Segment2D(new Point2D(bounds.MinX, bounds.MaxY), -5000 * ortX));

            if (face != null)
            {
                List<Segment2D> faceSegments = new List<Segment2D>();
                // With center, vertical segments at x 0 and at x face length, as tall as the
                // construction, stand for the face ends.
                if (center && face.Construction != null)
                {
                    faceSegments.Add(new Segment2D(Point2D.Zero, new Point2D(0, face.Construction.Height)));
                    faceSegments.Add(new Segment2D(new Point2D(face.Length, 0), new Point2D(face.Length, face.Construction.Height)));
                }

                result = DimensionsBuilder.CreateDimensionsToNearestObjectsOnFace(objectSegments, faceSegments, ortX, roomObjects, murals, apertures, objToSkip);
                // Applies the same style as CreateObjectDistanceDimension to the results.
                foreach (var item in result)
                {
                    item.Shift = 0;
                    item.FontData.Size = 10;
                    item.FontData.Color = ColorSchema.TransformObjectDimensionColor;
                    item.MeasurementType = SimpleDimension.MeasurementTypes.Vertical;
                }
                return result;
            }

            return result;
        }

        /// <summary>
        /// Получает размерные линии дальностей на грани.
        /// </summary>
        /// <param name="bounds">Bounds элемента.</param>
        /// <param name="length">Длина элемента.</param>
        /// <param name="shiftX">Сдвиг по оси X.</param>
        /// <param name="center">Признак вывода центрального измерения.</param>
        /// <returns>Размерные линии.</returns>
        public static List<SimpleDimension> GetDistanceDimensionsOnFace(Rectangle2D bounds, double length, Vector2D shiftX, bool enabledChangeWidth, bool center = false)
        {
            List<SimpleDimension> list = new List<SimpleDimension>();
            // The default user point is the top-left corner (MinX, MaxY). A zero shiftX moves it
            // to the top centre. An X strictly inside (0, Width - 1) moves it by that amount and
            // clears shiftX; any other shiftX stays and becomes a width piece.
            double shiftY = ROOM_ELEMENT_DIMENSIONS_SHIFT;
            Point2D userPoint = new Point2D(bounds.MinX, bounds.MaxY);
            if (shiftX == Vector2D.Zero)
            {
                userPoint = userPoint + new Vector2D(bounds.Width / 2, 0);
            }
            else if (shiftX.X > 0 && shiftX.X < (bounds.Width - 1))
            {
                userPoint = userPoint + shiftX;
                shiftX = Vector2D.Zero;
            }

            Vector2D shift = new Vector2D(0, shiftY);
            // Bounds whose top lies within 1 of the current level height put the dimensions 80 on
            // the opposite side.
            if (Math.Abs(bounds.MaxY - Get.CurLevel.Height) < 1)
            {
                shift = shift * -1;
            }

            // The left dimension runs from the user point to x 0, and the right one from the user
            // point plus any width piece to x length. Example: MinX 1000, Width 600, MaxY 900 and
            // zero shiftX give a left dimension of 1300, a right one of length - 1300, and a
            // height dimension from (1000, 900) down to (1000, 0).
            if (length >= userPoint.X)
            {
                list.Add(CreateObjectDistanceDimension(userPoint + shift, new Point2D(0, userPoint.Y) + shift));
            }

            if (shiftX != Vector2D.Zero)
            {
                var sd = CreateObjectDistanceDimension(userPoint + shift, userPoint + shiftX + shift);
                sd.MeasurementType = SimpleDimension.MeasurementTypes.Horizontal;
                if (!enabledChangeWidth)
                {
                    sd.AutoCreated = true;
                }
                list.Add(sd);
            }

            if (userPoint.X >= 0)
            {
                list.Add(CreateObjectDistanceDimension(userPoint + shiftX + shift, new Point2D(length, userPoint.Y) + shift));
            }

            // A height dimension is made only for a point above 0. With center it runs from the
            // bounds centre down to y 0; otherwise it runs from the user point, moved left by half
            // the width when shiftX is zero.
            if (userPoint.Y > 0)
            {
                if (center)
                {
                    list.Add(CreateObjectDistanceDimension(new Point2D(bounds.CenterX, bounds.CenterY), new Point2D(bounds.CenterX, 0)));
                }
                else
                {
                    if (shiftX == Vector2D.Zero)
                    {
                        shiftY = bounds.Width / 2;
                    }
                    else
                    {
                        shiftY = 0;
                    }

                    shiftX = new Vector2D(shiftY, 0);
                    list.Add(CreateObjectDistanceDimension(userPoint - shiftX, new Point2D(userPoint.X, 0) - shiftX));
                }
            }

            return list;
        }
        #endregion Methods
    }
}
