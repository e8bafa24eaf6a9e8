/*
 * Turns the program's plan data into CAD drawings and writes them as DWG, DXF or PDF, depending on
 * the target file's extension. The public entry points take loosely typed parameter arrays or
 * typed arguments, check and unpack them, and build a fresh DxfModel. Lines, closed polylines,
 * arcs or polyface meshes go into the model, and the model is then handed to Export, which picks
 * the writer and disposes the model. Most 2D paths negate Y before writing so the plan's downward
 * Y axis reads upward in the drawing. Layers are looked up or created by the ToString() name of
 * the source object, so objects with equal names share a layer.
 */
namespace DxfConvert.Export
{
    using global::DxfConvert.Utils;

    using global::Priteza.Framework;

    using Priteza.Datamodel.Architect;
    using Priteza.Datamodel.Architect.Apertures;
    using Priteza.Datamodel.Architect.Murals;
    using Priteza.Datamodel.Document;
    using Priteza.Datamodel.Regions;
    using Priteza.Framework.UI;
    using Priteza.Geom2D;
    using Priteza.Geom2D.Shapes;
    using Priteza.Geom2D.Shapes.Tools;
    using Priteza.Geom3D;

    using WW;
    using WW.Cad.Base;
    using WW.Cad.Drawing;
    using WW.Cad.IO;
    using WW.Cad.Model;
    using WW.Cad.Model.Entities;
    using WW.Cad.Model.Tables;
    using WW.Math;

    using Document = Priteza.Datamodel.Document.Document;
    using Line2D = Priteza.Geom2D.Shapes.Line2D;
    using RoomElement = Priteza.Datamodel.Architect.RoomElement;

    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System;
    using System.Drawing.Printing;

    using Point2D = Priteza.Geom2D.Point2D;
    using Point2DCollection = Priteza.Geom2D.Point2DCollection;
    using Polyline2D = WW.Cad.Model.Entities.DxfPolyline2D;
    using DxfLayer = WW.Cad.Model.Tables.DxfLayer;

    /// <summary>
    /// 2D Export functions
    /// </summary>
    public static class DxfExport
    {
        /// <summary>
        /// Returns the model's layer with this name, creating and registering it on first use.
        /// Repeated calls with the same name therefore yield one shared layer rather than
        /// duplicates.
        /// </summary>
        private static DxfLayer GetLayer(string layerName, DxfModel model)
        {
            // Checking first keeps Layers.Add from being called twice for one name.
            if (model.Layers.Contains(layerName))
                return model.Layers[layerName];

            // The layer is read back from the collection after adding, so both branches return the
            // instance the model holds.
            model.Layers.Add(new DxfLayer(layerName));
            return model.Layers[layerName];
        }

        /// <summary>
        /// The export 3 d.
        /// </summary>
        /// <param name="parametrs">
        /// The parametrs.
        /// </param>
        /// <returns>
        /// </returns>
        public static object Export3D(params object[] parametrs)
        {
            // Expects [path, List<Dxf3DObjects>]. Any mismatch returns null without writing a
            // file, while success returns true.
            if (parametrs.Length == 0)
                return null;
            if (!(parametrs[0] is string))
                return null;
            // This reads index 1 without checking Length, so a single-element array does not reach
            // the null return.
            if (!(parametrs[1] is List<Dxf3DObjects>))
                return null;

            // Путь
            var path = parametrs[0] as string;

            //Объекты
            var obj = parametrs[1] as List<Dxf3DObjects>;

            // Создаем модель
            var dxfModel = new DxfModel();

            // Для каждого объекта создаем сетку
            foreach (var item in obj)
            {
                var mesh = new DxfPolyfaceMesh();
                // The X, Z, Y order swaps the source's second and third axes, so the source's Z
                // becomes the drawing's Y. For example, a vector (1, 2, 3) becomes vertex (1, 3,
                // 2).
                var vertices = item.Vectors.Select(s => new DxfVertex3D(s.X, s.Z, s.Y)).ToList();
                mesh.Vertices.AddRange(vertices);
                // Indexes is read as a flat triangle list of three vertex positions per face. Its
                // length must be a multiple of three, and every entry must be a valid position in
                // Vectors.
                for (int i = 0; i < item.Indexes.Length; i = i + 3)
                {
                    // The face reuses the vertex objects already added to the mesh, rather than
                    // copies, so faces and vertex list refer to the same entries.
                    var v1 = vertices[item.Indexes[i]];
                    var v2 = vertices[item.Indexes[i + 1]];
                    var v3 = vertices[item.Indexes[i + 2]];

                    mesh.Faces.Add(new DxfMeshFace(v1, v2, v3));
                }

                // Meshes sharing a layer name reuse one layer, which is created the first time the
                // name appears.
                if (!dxfModel.Layers.Contains(item.Layer))
                    dxfModel.Layers.Add(new DxfLayer(item.Layer));
                mesh.Layer = dxfModel.Layers[item.Layer];
                dxfModel.Entities.Add(mesh);
            }

            // Записываем
            Export(path, dxfModel);

            // Очищаем ресурсы
            dxfModel.Dispose();

            // Возвращаем
            return true;
        }


        /// <summary>
        /// Экспорт 3D группы: the caller's group, its murals (a MuralCollection) or, with none, the current
        /// level, built as the 3D view builds them and written as meshes by Export3D.
        /// </summary>
        /// <param name="parametrs">The file name and the group, the murals or null.</param>
        public static object ExportToDXF3D(params object[] parametrs)
        {
            // The collector is the wrapper's Acceptor, so every face the wrapper produces is
            // gathered there. After processing, collector.Objects is what gets written.
            var collector = new DxfFaceCollector();
            var wrapper = new Priteza.Wrapper3D.LevelWrapper { Acceptor = collector };
            // With one parameter, or an explicit null second parameter, the whole current level is
            // exported. A second parameter of any other type matches no case, so nothing is
            // processed and the collector stays empty.
            switch (parametrs.Length > 1 ? parametrs[1] : null)
            {
                // A group is processed as a whole.
                case Priteza.Datamodel.Architect.GroupObjects.GroupObject group:
                    wrapper.ProcessGroupObject(group);
                    break;
                // Each mural is processed separately into the same collector, so all of them end
                // up in one file.
                case MuralCollection murals:
                    foreach (Mural mural in murals)
                        wrapper.ProcessMural(mural);
                    break;
                case null:
                    wrapper.ProcessLevel(Get.CurLevel);
                    break;
            }

            // This goes through the same type checks as any other caller. A file is written only
            // when parametrs[0] is a string and collector.Objects is a List<Dxf3DObjects>.
            return Export3D(parametrs[0], collector.Objects);
        }

        /// <summary>
        /// Экспорт 2D с областями
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="region"></param>
        public static void Export2DRegion(string fileName, Region region)
        {
            // A null region produces no file at all.
            if (region == null)
                return;

            // Обрабатываем облвсти
            var dxfModel = new DxfModel();

            // Разбиваем область
            foreach (var area1 in AreaTools.SeparateArea(region.Area))
            {
                // Each piece from the first split is split again, and every resulting piece
                // becomes its own polyline.
                foreach (var area in AreaTools.SeparateArea(area1))
                {
                    // Получаем точки области
                    var points = ShapeTools.CreatePointsFromShape(area, null);

                    // Only floor surfaces get their Y flipped. Other constructions are written
                    // with their points unchanged.
                    if (region.Surface.Construction is Priteza.Datamodel.Architect.RoomFloor)
                        // Приводим к нормальному виду
                        points = Normalize(points);

                    // Конвертируем точки
                    var dxfP = points.Select(s => new WW.Math.Point2D(s.X, s.Y)).ToList();

                    // Замыкаем контур
                    dxfP.Add(new WW.Math.Point2D(points[0].X, points[0].Y));

                    // Создаем полилинию
                    var polyline = new Polyline2D(dxfP);

                    // Добавляем  ее
                    dxfModel.Entities.Add(polyline);
                }
            }

            // Записываем
            Export(fileName, dxfModel);

            // Выгружаем 
            dxfModel.Dispose();
        }

        /// <summary>
        /// Экспорт 2D
        /// </summary>
        /// <param name="parametrs"></param>
        /// <returns></returns>
        public static object Export2D(params object[] parametrs)
        {
            // Expects [path, Line2DCollection or Region] or [path, Line2DCollection,
            // List<DoorAperture>]. The method always returns null, whichever branch runs.
            if (parametrs.Length == 0)
                return null;
            if (!(parametrs[0] is string))
                return null;
            // Index 1 is read without a length check, so at least two entries are required.
            if (parametrs[1] == null)
                return null;

            // Путь
            var path = parametrs[0] as string;

            // Если прямые
            if (parametrs[1] is Line2DCollection)
            {
                // A third entry that is not a List<DoorAperture> becomes null through "as", and
                // the line export then skips doors.
                if (parametrs.Length == 3)
                    Export2D(path, parametrs[1] as Line2DCollection, parametrs[2] as List<DoorAperture>);
                else
                    Export2D(path, parametrs[1] as Line2DCollection);
            }
            else
                Export2DRegion(path, parametrs[1] as Region);
            // Anything that is not a Line2DCollection goes to the region export. A non-Region
            // becomes null there and is ignored.
            return null;
        }

        /// <summary>
        /// Экспортирует в 2D
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="lines"></param>
        /// <param name="doors"></param>
        public static void Export2D(string fileName, Line2DCollection lines, List<DoorAperture> doors = null)
        {
            // Конвертируем
            var model = new DxfModel();

            // Нормализуем
            Normalize(lines);

            // Для каждой прямой
            foreach (var line in lines)
                model.Entities.Add(line.LineToDxf());

            // Для каждой двери
            if (doors != null)
                foreach (var aperture in doors)
                    DoorApertureToDxf(aperture, model);

            // Экспортируем модель
            Export(fileName, model);

            // Выгружаем
            model.Dispose();
        }

        /// <summary>
        /// Export 2 D.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <param name="doc">The document.</param>
        public static void Export2D(string fileName, Document doc)
        {
            // The method needs a current room. Without one it returns before creating a model, and
            // no file is written.
            if (doc.CurrentRoom == null)
                return;

            // Конвертируем
            var model = new DxfModel();

            // Проемы
            ApertureCollectionToDxf(doc.CurrentLevel.Apertures, model);

            // Стены с отделкой и элементы
            FaceCollectionToDxf(doc.CurrentRoom.Faces, model);

            // Объекты комнаты
            RoomObjectCollectionToDxf(doc.CurrentRoom.RoomObjects, model);

            // Экспортируем модель
            Export(fileName, model);

            // Выгружаем
            model.Dispose();
        }

        /// <summary>
        /// Конвертирует объекты в dxf
        /// </summary>
        /// <param name="collection"></param>
        /// <param name="model"></param>
        private static void RoomObjectCollectionToDxf(RoomObjectCollection collection, DxfModel model)
        {
            // Для каждого объкта
            foreach (var item in collection)
            {
                // Получаем конутр
                var lines =
                    item.Object3D.BuildProjection(
                            new Plane(Priteza.Geom3D.Point3D.Zero, Priteza.Geom3D.Vector3D.OrtX, Priteza.Geom3D.Vector3D.OrtY))
                        .CreateTransformedPath(item.GetMatrix2D())
                        .CreateLinesFromShape();

                // Нормализуем
                Normalize(lines);

                // Для каждой линии
                foreach (var line2D in lines)
                {
                    // Each projected edge becomes a separate DXF line rather than a polyline.
                    var dxfLine = line2D.LineToDxf();

                    // Инициализируем свойства
                    dxfLine.Layer = GetLayer(item.ToString(), model);
                    // Room objects are always drawn blue. Their layer is named after the object's
                    // ToString(), so same-named objects share one layer.
                    dxfLine.Color = EntityColors.Blue;

                    // Добавляем
                    model.Entities.Add(dxfLine);
                }
            }
        }

        /// <summary>
        /// Конвертирует проемы
        /// </summary>
        /// <param name="collection"></param>
        /// <param name="model"></param>
        private static void ApertureCollectionToDxf(ApertureCollection collection, DxfModel model)
        {
            // Для каждого проема
            foreach (var aperture in collection)
            {
                // Если дверь
                if (aperture is DoorAperture)
                    DoorApertureToDxf(aperture as DoorAperture, model);

                // Получаем контур
                var lines = aperture.ShapeOnGround.CreateLinesFromShape();

                // Нормализуем
                Normalize(lines);

                // Для каждой линии
                foreach (var line2D in lines)
                {
                    // Ковнертируем
                    var dxfLine = line2D.LineToDxf();

                    // Устанавливаем свойства
                    dxfLine.Layer = GetLayer(aperture.ToString(), model);

                    // Добавляем
                    model.Entities.Add(dxfLine);
                }
            }
        }

        /// <summary>
        /// Конвертирует двери
        /// </summary>
        /// <param name="door"></param>
        private static void DoorApertureToDxf(DoorAperture door, DxfModel model)
        {
            // Only Door, DoorWithTransom and DoubleDoor draw a swing symbol. Other aperture types
            // fall out of the switch, so in ApertureCollectionToDxf they get their ground outline
            // only.
            switch (door.Type)
            {
                case ApertureTypes.Door:
                case ApertureTypes.DoorWithTransom:
                    // стоечные элементы
                    var basePoints1 = door.GetOpeningContourPoints();

                    // Получаем кортеж 
                    var tuple1 = basePoints1[0];
                    // Получаем точки
                    var p11 = tuple1.Item1;
                    // From each contour tuple only Item1, Item2, Item3 and Item5 are read. Item5
                    // scales both the post offset and the arc angles.
                    var p21 = tuple1.Item2;
                    // Item3 is read here but overwritten on the next line before it is used.
                    var p31 = tuple1.Item3;
                    // Item5 is used as a multiplier on angles and on the offset vector, so its
                    // sign controls which side the swing is drawn on.
                    var angle1 = tuple1.Item5;
                    // The post's end point is recomputed from p11 along the Normal() of the
                    // p11→p21 direction, scaled by Item5. It is not taken from the tuple.
                    p31 = p11 + (p21 - p11).Normal() * angle1;
                    // Левая стойка
                    model.Entities.Add(
                        new WW.Cad.Model.Entities.DxfLine(
                            EntityColors.DarkGray,
                            new WW.Math.Point2D(p11.X, -p11.Y),
                            new WW.Math.Point2D(p31.X, -p31.Y)) { Layer = new DxfLayer(door.ToString()) });

                    // дуга
                    var arc = new WW.Cad.Model.Entities.DxfArc
                    {
                        Color = EntityColors.DarkGray,
                        Layer = new WW.Cad.Model.Tables.DxfLayer(door.ToString()),
                        Radius = door.Width,
                        Center = new WW.Math.Point3D(p11.X, -p11.Y, 0),
                    };
                    // Задаем начальный и конечный угол
                    double start,
                           end;

                    // Кидаем в глубь, потому как возможны 4 варианта расположения дуги
                    if (door.OpeningDirection == OpeningDirections.Left)
                    {
                        // Если петли справа
                        if (door.HingesDirection == HingesDirections.Left)
                        {
                            // Every branch sets EndAngle to StartAngle plus π/2, so the swing arc
                            // always spans a quarter turn around p11 with the door's full width as
                            // radius. Atan2 takes the X difference first, so the angle is measured
                            // from the Y axis. The negated Y difference matches the Y flip applied
                            // to the arc center.
                            start = Math.Atan2((p21.X - p11.X), -p21.Y + p11.Y) * angle1;
                            end = start + Math.PI / 2;
                            arc.StartAngle = start;
                            arc.EndAngle = end;
                        }
                        else
                        {
                            // This branch uses the unflipped Y difference and subtracts π/2, which
                            // turns the quarter arc to the other side of the hinge line.
                            start = Math.Atan2((p21.X - p11.X), (p21.Y - p11.Y)) * angle1 - Math.PI / 2;
                            end = start + Math.PI / 2;
                            arc.StartAngle = start;
                            arc.EndAngle = end;
                        }
                    }
                    else
                    {
                        // Если петли справа
                        if (door.HingesDirection == HingesDirections.Left)
                        {
                            // This is the same formula as the left-opening, right-hinge branch.
                            // Opposite opening and hinge sides give the same arc placement.
                            start = Math.Atan2((p21.X - p11.X), (p21.Y - p11.Y)) * angle1 - Math.PI / 2;
                            end = start + Math.PI / 2;
                            arc.StartAngle = start;
                            arc.EndAngle = end;
                        }
                        else
                        {
                            // This is the same formula as the left-opening, left-hinge branch, so
                            // only two distinct arc placements come out of the four combinations.
                            start = Math.Atan2((p21.X - p11.X), -p21.Y + p11.Y) * angle1;
                            end = start + Math.PI / 2;
                            arc.StartAngle = start;
                            arc.EndAngle = end;
                        }
                    }

                    // Добавляем
                    model.Entities.Add(arc);

                    // The single door case ends after adding one post line and one arc.
                    break;

                // A double door is drawn as two leaves. Each leaf has a post line and a quarter
                // arc of half the door width, and their data comes from the first and second
                // contour tuples.
                case ApertureTypes.DoubleDoor:
                    // стоечные элементы
                    var basePoints = door.GetOpeningContourPoints();

                    // левая дверь
                    var tuple = basePoints[0];
                    // For the left leaf, p3 is taken directly from the tuple, unlike the single
                    // door case where it is recomputed.
                    var p1 = tuple.Item1;
                    var p2 = tuple.Item2;
                    var p3 = tuple.Item3;
                    // This leaf's Item5 multiplies its arc angles.
                    var angle = tuple.Item5;

                    // Левая стойка
                    var arc1 = new WW.Cad.Model.Entities.DxfArc
                    {
                        Color = EntityColors.DarkGray,
                        Layer = new WW.Cad.Model.Tables.DxfLayer(door.ToString()),
                        Radius = door.Width / 2,
                        Center = new WW.Math.Point3D(p1.X, -p1.Y, 0),
                    };

                    // Unlike the single door, the posts here are built from 3D points with Z 0.
                    model.Entities.Add(
                        new WW.Cad.Model.Entities.DxfLine(
                            EntityColors.DarkGray,
                            new WW.Math.Point3D(p1.X, -p1.Y, 0),
                            new WW.Math.Point3D(p3.X, -p3.Y, 0)));

                    // Задаем начальный и конечный угол
                    // Кидаем в глубь, потому как возможны 4 варианта расположения дуги
                    if (door.OpeningDirection == OpeningDirections.Left)
                    {
                        // The left leaf uses the same two formulas as the single door, chosen only
                        // by the opening direction. Hinge direction is not consulted.
                        start = Math.Atan2((p2.X - p1.X), -p2.Y + p1.Y) * angle;
                        end = start + Math.PI / 2;
                        arc1.StartAngle = start;
                        arc1.EndAngle = end;
                    }
                    else
                    {
                        // In the right-opening case the quarter arc is turned back by π/2.
                        start = Math.Atan2((p2.X - p1.X), (p2.Y - p1.Y)) * angle - Math.PI / 2;
                        end = start + Math.PI / 2;
                        arc1.StartAngle = start;
                        arc1.EndAngle = end;
                    }

                    // Добавляем
                    model.Entities.Add(arc1);

                    // Правая дверь
                    var tuple2 = basePoints[1];
                    // The right leaf is built from the second tuple, so GetOpeningContourPoints
                    // must return at least two entries for double doors.
                    var p4 = tuple2.Item1;
                    var p5 = tuple2.Item2;
                    var p6 = tuple2.Item3;
                    // This leaf's Item5 is negated in the left-opening formula below, mirroring
                    // the left leaf's swing.
                    var angle2 = tuple2.Item5;

                    // Правая стойка
                    var arc2 = new WW.Cad.Model.Entities.DxfArc
                    {
                        Color = EntityColors.DarkGray,
                        Layer = new WW.Cad.Model.Tables.DxfLayer(door.ToString()),
                        Radius = door.Width / 2,
                        Center = new WW.Math.Point3D(p4.X, -p4.Y, 0),
                    };

                    // Правая стойка
                    model.Entities.Add(
                        new WW.Cad.Model.Entities.DxfLine(
                            EntityColors.DarkGray,
                            new WW.Math.Point3D(p4.X, -p4.Y, 0),
                            new WW.Math.Point3D(p6.X, -p6.Y, 0)));

                    // Задаем начальный и конечный угол
                    // Кидаем в глубь, потому как возможны 4 варианта расположения дуги
                    // Поэтому меняем местами значения
                    if (door.OpeningDirection == OpeningDirections.Left)
                    {
                        // The angle is negated and then shifted by π/2, so the right leaf's arc
                        // mirrors the left leaf's across the opening.
                        start = Math.Atan2((p5.X - p4.X), -p5.Y + p4.Y) * -angle2 + Math.PI / 2;
                        end = start + Math.PI / 2;
                        arc2.StartAngle = start;
                        arc2.EndAngle = end;
                    }
                    else
                    {
                        // Right-opening right leaf: the same formula as the left leaf's
                        // left-opening case.
                        start = Math.Atan2((p5.X - p4.X), -p5.Y + p4.Y) * angle2;
                        end = start + Math.PI / 2;
                        arc2.StartAngle = start;
                        arc2.EndAngle = end;
                    }

                    // Добавляем
                    model.Entities.Add(arc2);

                    // Both leaves' posts and arcs have been added at this point.
                    break;
            }
        }

        /// <summary>
        /// Конвертирует стены
        /// </summary>
        /// <param name="collection"></param>
        /// <param name="model"></param>
        private static void FaceCollectionToDxf(FaceCollection collection, DxfModel model)
        {
            // Для каждой стены
            foreach (var face in collection)
            {
                // Получаем отделку
                SurfaceToDxf(face.Surface, model);

                // Если строительство не еотверстие и не перегородка с проемом
                if (face.Construction is HalfAperture)
                    continue;

                // Floors and other constructions reach this variable by different routes. Either
                // way the result is one closed polyline per face.
                Line2DCollection lines;

                // Если пол, то берем контур его области
                if (face.Construction is RoomFloor fl)
                    lines = fl.Area.CreateLinesFromShape();

                // Иначе обрабатываем как Shape
                else
                {
                    // Every construction that is not a half aperture or floor is cast to
                    // RoomElement. A face whose construction is any other type throws here.
                    var shape = ((RoomElement)face.Construction).Shape;

                    // Создаем матрицу
                    var matrix = ((RoomElement)face.Construction).GetMatrix2D();

                    // Получаем область
                    var transformArea = shape.CreateTransformedArea(matrix);

                    // Получаем как линии
                    lines = transformArea.CreateLinesFromShape();
                }

                // Нормализуем
                Normalize(lines);

                // Создаем полилинию
                var polyline = new Polyline2D(lines.LinesToDxf()) {
                    Closed = true,
                    Layer = GetLayer(face.Construction.ToString(), model)
                };

                // Добавляем
                model.Entities.Add(polyline);
            }
        }

        /// <summary>
        /// Конвертирует отделку
        /// </summary>
        /// <param name="surface"></param>
        /// <param name="model"></param>
        private static void SurfaceToDxf(Surface surface, DxfModel model)
        {
            // Если стены или ролы, то пропускаем
            if (surface.Construction is Wall || surface.Construction is Mural || surface.Construction is HalfAperture ||
                surface.Construction is RoofBevel)
                return;

            // Обходим дерево регионов
            foreach (
                var region in
                    surface.MainRegion.RegionsInHiererhy)
            {
                // Если не видимая, то все воспринимаем как отверстия
                if (!(region is VisibleRegion))
                    continue;

                // For tiled regions, each tile's outline is written as individual lines. The
                // continue keeps the region from also being treated as textured below.
                if (region is TiledRegion tiledRegion)
                {
                    // Для плиток кидаем отдельно
                    foreach (var tRegion in tiledRegion.TileRegions)
                    {
                        // Получаем линии
                        var lines = tRegion.Area.CreateLinesFromShape();

                        // Нормализуем
                        Normalize(lines);

                        // Для каждой области
                        foreach (var line in lines)
                        {
                            // Ковнертируем
                            var dxfLine = line.LineToDxf();

                            // Устанавливаем свойства
                            dxfLine.Layer = GetLayer(surface.Construction.ToString(), model);

                            // Добавляем
                            model.Entities.Add(dxfLine);
                        }
                    }

                    // The tiled region itself has been handled by now, so nothing else in this
                    // loop iteration runs for it.
                    continue;
                }

                // The type tests that follow are independent ifs, so a region matching both would
                // have its outline written twice.
                if (region is TexturedRegion texturedRegion)
                    TextureRegionToDxf(texturedRegion, model);

                // Connection regions are written exactly like textured ones, as outline lines on
                // the construction's layer.
                if (region is ConnectionRegion connectorRegion)
                    TextureRegionToDxf(connectorRegion, model);
            }
        }

        /// <summary>
        /// Экспорт с изображениями
        /// </summary>
        /// <param name="region"></param>
        /// <param name="model"></param>
        private static void TextureRegionToDxf(VisibleRegion region, DxfModel model)
        {

            // Раскладываем как обычный объект
            var lines = region.Area.CreateLinesFromShape();

            // Нормализуем
            Normalize(lines);

            // Для каждой линии
            foreach (var line in lines)
            {
                // Добавляем
                var dxfLine = line.LineToDxf();

                // Устанавливаем свойства
                dxfLine.Layer = GetLayer(region.Surface.Construction.ToString(), model);

                // Добавляем
                model.Entities.Add(dxfLine);
            }
        }

        /// <summary>
        /// Нормализует линии
        /// </summary>
        /// <param name="lines"></param>
        private static void Normalize(IEnumerable<Line2D> lines)
        {
            // Lines are changed in place, so the caller's collection ends up flipped. In
            // Perspective_Plane_PlaneAperture view mode nothing is changed, and coordinates are
            // written as they are.
            if (Get.UIManager.ViewMode != ViewModes.Perspective_Plane_PlaneAperture)
            {
                // Flipping twice restores the original values, so calling this twice on one
                // collection cancels out.
                foreach (var line in lines)
                {
                    // Only the Y values are negated. For example, a line from (2, 3) to (5, -1)
                    // becomes (2, -3) to (5, 1).
                    line.Y1 = -line.Y1;
                    line.Y2 = -line.Y2;
                }
            }
        }

        /// <summary>
        /// Нормализует точки
        /// </summary>
        /// <param name="points"></param>
        /// <returns></returns>
        private static Point2DCollection Normalize(IEnumerable<Point2D> points)
        {
            // Unlike the line overload, this one ignores the view mode. It always flips, and it
            // returns a new collection without touching the input.
            var coll = new Point2DCollection();
            foreach (var item in points)
                coll.Add(item.X, -item.Y);

            // An empty input yields an empty collection.
            return coll;
        }

        /// <summary>
        /// Экспортирует документ
        /// </summary>
        /// <param name="model"></param>
        /// <param name="fileName"></param>
        private static void ExportPDF(DxfModel model, string fileName)
        {
            // Название файла
            var fullPath = Path.GetFullPath(fileName);
            // The PDF is written next to the target, with the same base name and a .pdf extension.
            // For example, "plans/a.pdf" resolves to "plans/a" plus ".pdf".
            var name = Path.Combine(Path.GetDirectoryName(fullPath) ?? string.Empty, Path.GetFileNameWithoutExtension(fullPath));

            // Получаем габариты
            var bc = new BoundsCalculator();
            // The bounds cover every entity in the model. They are taken before the transform, so
            // the drawing is fitted by its actual extent.
            bc.GetBounds(model);
            var bounds = bc.Bounds;

            // Получаем размер бумаги
            var paperSizes = PaperSizes.GetPaperSize(PaperKind.Letter);

            // Ширина и высота
            var width = paperSizes.Width / 100f;
            // Width and height are divided by 100 and then multiplied by 72 below. For example,
            // with width 8.5 and height 11, the target box runs from (36, 36) to (576, 756), a
            // half-unit margin on each side.
            var height = paperSizes.Height / 100f;

            // Матрица для размещения на листе
            var modelMatrix = DxfUtil.GetScaleTransform(
                bounds.Corner1,
                bounds.Corner2,
                new WW.Math.Point3D(bounds.Center.X, bounds.Corner2.Y, 0),
                new WW.Math.Point3D(new WW.Math.Vector3D(.5, .5, 0) * 72),
                new WW.Math.Point3D(new WW.Math.Vector3D(width - .5f, height - .5f, 0) * 72),
                new WW.Math.Point3D(new WW.Math.Vector3D(width / 2d, height - .5f, 0) * 72));

            // Экспортируем
            using (var stream = System.IO.File.Create(name + ".pdf"))
            {
                // The top center of the bounds, at Corner2.Y, maps to the top center of the sheet
                // box, (306, 756) in that example. The drawing is therefore anchored to the top of
                // the page.
                var exporter = new PdfExporter(stream);
                // A single page is drawn, using the model, the fitting matrix and the paper size.
                exporter.DrawPage(model, GraphicsConfig.WhiteBackgroundCorrectForBackColor, modelMatrix, paperSizes);
                // EndDocument runs inside the using block, so the PDF is finished before the file
                // stream closes.
                exporter.EndDocument();
            }
            // The model is disposed here, and Export disposes it again after this method returns.
            model.Dispose();

        }

        /// <summary>
        /// Expects [path, List&lt;Area&gt;, bool]. Each area is split into pieces, and each piece
        /// is written as its own polyline. The bool flips Y through the point Normalize. The method
        /// always returns null.
        /// </summary>
        public static object ExportMural2D(params object[] parametrs)
        {
            if (parametrs.Length == 0)
                return null;

            // Путь
            if (!(parametrs[0] is string path))
                return null;
            //Объекты
            if (!(parametrs[1] is List<Area> mural))
                return null;
            // A direct cast, so a missing third entry or a non-bool value throws instead of
            // returning null.
            bool inverted = (bool)parametrs[2];

            // Создаем модель
            var dxfModel = new DxfModel();

            // Each mural area may separate into several pieces, and all of them go into one model.
            foreach (var area in mural)
            {
                foreach (var area1 in AreaTools.SeparateArea(area))
                {
                    // The points come from the separated piece, not from the whole area.
                    var points = ShapeTools.CreatePointsFromShape(area1, null);
                    // When the flag is false, coordinates are written as they come, with no Y
                    // negation.
                    if (inverted)
                        points = Normalize(points);
                    // The points are converted from the plan's point type to the CAD library's
                    // point type.
                    var dxfP = points.Select(s => new WW.Math.Point2D(s.X, s.Y)).ToList();
                    // The first point is repeated at the end to close the outline. The Count guard
                    // lets an empty piece produce an empty polyline instead of failing.
                    if (points.Count > 0)
                        dxfP.Add(new WW.Math.Point2D(points[0].X, points[0].Y));
                    // The polyline is not marked Closed, so closure comes only from the repeated
                    // point.
                    var polyline = new Polyline2D(dxfP);
                    dxfModel.Entities.Add(polyline);
                }
            }

            // Записываем
            Export(path, dxfModel);

            // Очищаем ресурсы
            dxfModel.Dispose();
            

            // Callers get null whether or not a file was written.
            return null;
        }

        /// <summary>
        /// Chooses the writer from the file extension and then disposes the model, so callers must
        /// not use the model after this call.
        /// </summary>
        private static void Export(string path, DxfModel dxfModel)
        {
            // Exporting by file extension
            switch (Path.GetExtension(path)?.ToLowerInvariant())
            {
                // ToLowerInvariant makes the match case-insensitive, so ".DWG" and ".dwg" are
                // treated alike.
                case ".dwg":
                    // Writes the model in DWG format.
                    DwgWriter.Write(path, dxfModel);
                    break;
                // Writes the model in DXF format.
                case ".dxf":
                    // Writes the model as DXF, passing false as the writer's third argument.
                    DxfWriter.Write(path, dxfModel, false);
                    break;
                // Writes a PDF through ExportPDF, which fits the drawing onto a letter-sized page.
                case ".pdf":
                    // ExportPDF rebuilds the output name from the path, so the file it writes
                    // always ends in ".pdf".
                    ExportPDF(dxfModel, path);
                    // Any other extension, or none, matches no case. No file is written, but the
                    // model is still disposed below.
                    break;
            }

            // Выгружаем 
            dxfModel.Dispose();
        }
    }
}
