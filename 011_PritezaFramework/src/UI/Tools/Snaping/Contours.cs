/*
 * Builds snapping contours (combined areas, guide lines and highlight points wrapped in Contour
 * objects) for levels, rooms and ceilings on the ground plane, for light sources, for regions, and
 * for the planes of construction faces. Most methods start from a base contour and merge parts
 * into it with Contour.Add, passing each part's contour, the area it covers and a flag. Many
 * results depend on global UI state read through Get.UIManager,
 * ToolManager.CurrentTransformedObject, PritezaView.OutputMode and the associated draft mode, so
 * the same input can give different contours under different tools and work modes. Face methods
 * reduce projected murals and room objects to bounding-box grids via GetBoundsContour, then
 * dispose and clear the projected-object lists they receive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Regions;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using System.Windows.Shapes;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Lights.LightContainers;
using Priteza.Framework.DraftElements;
using Priteza.Framework.DraftElements.AssociatedModeShells;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;

namespace Priteza.Framework.UI.Tools.Snaping
{
    /// <summary>
    /// Сервисный класс для предоставления контуров для различных видов объектов проекта:
    /// уровней, комнат, аппертур, элементов интерьера, потолка, регионов НЕ конструкций.
    /// </summary>
    public class Contours
    {
        /// <summary>
        /// Приватный конструктор по умолчанию.
        /// </summary>
        private Contours()
        {
        }

        /// <summary>
        /// Получить контур для уровня.
        /// </summary>
        /// <param name="level">Уровень.</param>
        public static Contour GetLevelContour(Level level)
        {
            // A null level yields null instead of an empty contour.
            if (level == null)
            {
                return null;
            }

            // Each wall adds two snapping lines, its inner and its outer side. The area is the
            // union of every wall's ground shape, so a level with no walls gives an empty area and
            // no lines.
            Line2DCollection lines = new Line2DCollection();
            Area area = new Area();
            foreach (Wall wall in level.Walls)
            {
                lines.Add(new Line2D(wall.InnerStartPoint, wall.InnerEndPoint));
                lines.Add(new Line2D(wall.OuterStartPoint, wall.OuterEndPoint));
                area.Add(wall.GetShapeOnGround());
            }

            Contour result = new Contour(area, lines);

            // Apertures, roof bevels and roof dormers are merged in that order. Each Add call
            // receives the part's contour together with the ground area it covers. Only roof
            // bevels are added with the flag set to true.
            foreach (Aperture aperture in level.Apertures)
            {
                result.Add(GetApertureContour(aperture), aperture.ShapeOnGround, false);
            }
            ////! прилипание к панели крыши
            foreach (Wall wall in level.Walls)
            {
                // Only walls whose roof bevel is available contribute. The bevel's large ground
                // shape serves as both the contour and its area.
                if (wall.RoofBevel.IsAvailable)
                {
                    result.Add(new Contour(wall.RoofBevel.ShapeOnGroundLarge), wall.RoofBevel.ShapeOnGroundLarge, true);
                }
            }

            foreach (RoofDormer roofDormer in level.RoofDormers)
            {
                result.Add(new Contour(roofDormer.GetShapeOnGround()), roofDormer.GetShapeOnGround(), false);
            }

            // Raw construction lines go straight into Lines with no area. Outside the OutputPlan
            // work mode the call returns an empty list, so nothing is added.
            result.Lines.AddRange(GetLinesForRawConstructions(level));

            return result;
        }

        /// <summary>
        /// Возвращает все линии конструкций без выравнивания.
        /// </summary>
        /// <param name="level">Уровень.</param>
        public static List<Line2D> GetLinesForRawConstructions(Level level)
        {
            List<Line2D> lines = new List<Line2D>();

            // The room overload repeats this work-mode check, so both entry points return an empty
            // list outside OutputPlan.
            if (Get.UIManager.WorkMode != WorkModes.OutputPlan)
            {
                return lines;
            }

            foreach (Room room in level.Rooms)
            {
                lines.AddRange(GetLinesForRawConstructions(room));
            }

            return lines;
        }

        /// <summary>
        /// Возвращает все линии конструкций без выравнивания в комнате.
        /// </summary>
        /// <param name="room">Комната.</param>
        public static List<Line2D> GetLinesForRawConstructions(Room room)
        {
            List<Line2D> lines = new List<Line2D>();

            if (Get.UIManager.WorkMode != WorkModes.OutputPlan)
            {
                return lines;
            }

            // Each straight wall bounding the room contributes the line of its covering layer on
            // the side or sides that face this room.
            foreach (WallFace wallFace in room.WallFaces)
            {
                Wall wall = wallFace.Wall;
                // Walls with a numeric Radius are skipped. A wall goes on only if its Radius is
                // NaN and DimensionsBuilder allows a covering-layer dimension for it.
                if (wall != null && Double.IsNaN(wallFace.Wall.Radius) && DimensionsBuilder.AllowedCoveringLayerDimension(wall))
                {
                    // Each side is checked on its own. A wall with both faces in this room adds
                    // two lines, and a side facing another room adds none. Covering-layer shapes
                    // that are not Line2D are dropped.
                    if (wall.BackFace?.Room == room)
                    {
                        Line2D backFaceLine = FloorShell.GetFaceCoveringLayerShape(wall, wall.BackFace) as Line2D;
                        if (backFaceLine != null)
                        {
                            lines.Add(backFaceLine);
                        }
                    }

                    if (wall.FrontFace?.Room == room)
                    {
                         Line2D frontFaceLine = FloorShell.GetFaceCoveringLayerShape(wall, wall.FrontFace) as Line2D;
                        if (frontFaceLine != null)
                        {
                            lines.Add(frontFaceLine);
                        }
                    }
                }
            }

            foreach (Mural mural in room.Murals)
            {
                if (DimensionsBuilder.AllowedCoveringLayerDimension(mural))
                {
                    // Each face is passed with its previous and next neighbour, walking the faces
                    // as a closed ring. With three or more faces the first face's previous
                    // neighbour is the last face. Example with faces A, B, C: A gets (C, B), B
                    // gets (A, C), C gets (B, A). With fewer than three faces the first face gets
                    // null as its previous neighbour.
                    ConstructionFace currentFace = mural.Faces.Count < 3 ? null : mural.Faces[mural.Faces.Count - 1];
                    // The covering-layer thickness is read once from the mural's building material
                    // and used for every face.
                    var coveringLayerThickness = mural.BuildingMaterial.CoveringLayerProperties.Thickness;
                    for (int i = 0; i < mural.Faces.Count; i++)
                    {
                        // The last face wraps around to face 0 as its next neighbour.
                        int nextIndex = i == mural.Faces.Count - 1 ? 0 : i + 1;
                        ConstructionFace nextFace = mural.Faces[nextIndex];

                        // Only straight faces produce a line. currentFace still advances at the
                        // end of every iteration, so a later face always receives its true
                        // predecessor, even when that predecessor is not a line.
                        if (mural.Faces[i].Shape is Line2D)
                        {
                            Line2D muralLine = FloorShell.GetFaceCoveringLayerShape(mural.Faces[i], currentFace, nextFace, coveringLayerThickness) as Line2D;
                            if (muralLine != null)
                            {
                                lines.Add(muralLine);
                            }
                        }

                        currentFace = mural.Faces[i];
                    }
                }
            }

            return lines;
        }

        /// <summary>
        /// Получить контур для источников света.
        /// </summary>
        /// <param name="level">Уровень.</param>
        /// <param name="onlyRoomObjectLights">true-искать источники света только для элементов интерьера, false-для всех.</param>
        public static LightsContour GetLightsContour(Level level, bool onlyRoomObjectLights)
        {
            // Returns null when there is no level or the level has no document, because the lights
            // are read from the document.
            if (level?.Document == null)
            {
                return null;
            }

            // Необходимо получить примерный размер объекта, чтобы не выйти за пределы отображаемой области.
            Rectangle2D bounds = level.BoundingRectangle ?? new Rectangle2D(3000, 3000);
            // The guide lines must span the whole drawing. For bounds of 12000 by 8000 the radius
            // is 12000, so each line through a light is 24000 long. A level without bounds falls
            // back to a 3000 by 3000 rectangle, which gives a radius of 3000.
            double maximumRadius = Math.Max(bounds.Width, bounds.Height);

            Line2DCollection lines = new Line2DCollection();
            Point2DCollection points = new Point2DCollection();

            // These lists hold rounded coordinates already used for the current light, so equal
            // rounded values from several earlier lights produce only one point.
            List<int> xPointNoises = new List<int>();
            List<int> yPointNoises = new List<int>();
            List<Point2D> validLightsPosition = new List<Point2D>();

            foreach (Light light in level.Document.Lights)
            {
                // Lights that belong to a container are handled by the container loop below.
                // Portal lights are never included.
                if (light.Container == null && !(light is PortalLight))
                {
                    if (!onlyRoomObjectLights || light is RoomObjectLight)
                    {
                        Point2D center = light.Location2D;
                        validLightsPosition.Add(center);
                        // A horizontal line and a vertical line through the light's centre are
                        // added.
                        lines.Add(new Line2D(center - maximumRadius * Vector2D.OrtX, center + maximumRadius * Vector2D.OrtX));
                        lines.Add(new Line2D(center - maximumRadius * Vector2D.OrtY, center + maximumRadius * Vector2D.OrtY));
                        // The loop runs over the lights added before this one: the count minus one
                        // excludes the light just appended. Example: the first light at (100.4,
                        // 200) adds no points. A second light at (300, 50.6) meets i = 0 and adds
                        // (300, 200) and (100, 50.6). These are the crossings of its own guide
                        // lines with the rounded coordinates of the earlier light.
                        for (int i = 0, lightsCount = validLightsPosition.Count - 1; i < lightsCount; i++)
                        {
                            int xRound = (int)Math.Round(validLightsPosition[i].X);
                            int yRound = (int)Math.Round(validLightsPosition[i].Y);

                            // The new point keeps the current light's exact X and takes the
                            // earlier light's rounded Y. The X branch below mirrors this.
                            if (!yPointNoises.Contains(yRound))
                            {
                                yPointNoises.Add(yRound);
                                points.Add(new Point2D(center.X, yRound));
                            }

                            if (!xPointNoises.Contains(xRound))
                            {
                                xPointNoises.Add(xRound);
                                points.Add(new Point2D(xRound, center.Y));
                            }
                        }

                        // The lists are cleared after every light, so duplicates are suppressed
                        // per light, not across the whole level.
                        xPointNoises.Clear();
                        yPointNoises.Clear();
                    }
                }
            }

            foreach (LightContainer container in level.Document.LightContainers)
            {
                // Containers with no lights are skipped. The guide line runs from the first light
                // to the last one in GetLights order.
                if (container.LightsCount != 0)
                {
                    List<Light> containerLights = container.GetLights();
                    StreightLine2D line = new StreightLine2D(containerLights[0].Location2D, containerLights[containerLights.Count - 1].Location2D);
                    // The StreightLine2D above is created for single-light containers too, but
                    // lines are added only when there are at least two lights.
                    if (containerLights.Count > 1)
                    {
                        // The room-object filter looks only at the container's first light.
                        if (!onlyRoomObjectLights || containerLights[0] is RoomObjectLight)
                        {
                            lines.Add(new Line2D(line.P1, line.P2));
                            // If the first and last lights coincide, the direction vector is zero
                            // and the normal falls back to Vector2D.Zero. Every perpendicular line
                            // then collapses to a single point at its light.
                            Vector2D normal = !line.Vector.IsZero() ? line.Normal : Vector2D.Zero;

                            foreach (Light containerLight in containerLights)
                            {
                                Point2D center = containerLight.Location2D;
                                // Through each light in the container a line runs along the
                                // normal, reaching maximumRadius on either side.
                                lines.Add(new Line2D(center - normal * maximumRadius, center + normal * maximumRadius));
                            }
                        }
                    }
                }
            }

            return new LightsContour(lines, points);
        }

        /// <summary>
        /// Получить контур ограничивающего прямоугольника для уровня.
        /// </summary>
        /// <param name="level">Уровень.</param>
        public static Contour GetBoundingLevelContour(Level level)
        {
            if (level == null)
            {
                return null;
            }

            // Only the outer side of each wall is used. Apertures, roof parts and raw construction
            // lines are left out, unlike in GetLevelContour.
            Line2DCollection lines = new Line2DCollection();
            Area area = new Area();
            foreach (Wall wall in level.Walls)
            {
                lines.Add(new Line2D(wall.OuterStartPoint, wall.OuterEndPoint));
                area.Add(wall.GetShapeOnGround());
            }

            return new Contour(area, lines);
        }

        /// <summary>
        /// Получить контур для потолка комнаты.
        /// </summary>
        /// <param name="room">Комната.</param>
        public static Contour GetRoomCeilingContour(Room room)
        {
            if (room == null)
            {
                return null;
            }

            // The ceiling contour starts from the whole level contour: walls, apertures, roof
            // parts and raw construction lines. Room-level items come on top of that.
            Contour result = GetLevelContour(room.Level);

            foreach (Mural mural in OutputShell.GetVisibleMuralsOnCeiling(room))
            {
                // Hidden elements are filtered here as well as inside GetRoomElementContour. There
                // a hidden element would still bring its ground area into the result through the
                // Add call, together with an empty contour.
                if (!IsHiddenObjects(mural))
                {
                    result.Add(GetRoomElementContour(mural), mural.GetShapeOnGround(), false);
                }
            }

            foreach (RoomObject item in OutputShell.GetVisibleRoomObjectsOnCeiling(room))
            {
                if (!IsHiddenObjects(item))
                {
                    result.Add(GetRoomElementContour(item), item.GetShapeOnGround(), false);
                }
            }

            return result;
        }

        /// <summary>
        /// Возвращает контур комнаты.
        /// </summary>
        /// <param name="room">Комната.</param>
        public static  Contour GetRoomContour(Room room)
        {
            if (room == null)
            {
                return null;
            }

            // The room contour starts from the wall-face outline of the room only. Murals, room
            // objects, raw construction lines and output-mode parts are added afterwards.
            Contour result = GetBoundingRoomContour(room);
            foreach (Mural mural in room.Murals)
            {
                if (!IsHiddenObjects(mural))
                {
                    result.Add(GetRoomElementContour(mural), mural.GetShapeOnGround(), false);
                }
            }

            // Room objects are filtered in two cases. While placing a room object with the
            // RoomObject tool, the filter is enabled only if the selected object is furniture or a
            // home appliance; any missing link in the null-conditional chain leaves it disabled.
            // In Kitchen work mode, while a worktop is being transformed, only other worktops are
            // kept.
            bool checkEnabled = Get.UIManager.CurrentToolType == ToolTypes.RoomObject;
            bool checkWorktop = false;

            if (checkEnabled)
            {
                IDMObject idmObjectData = Get.SaniSelector?.CurrentRoomObject?.SanitaryObject?.GetIDMObjectData()?.IDMObject;

                checkEnabled = idmObjectData != null && (
                    idmObjectData.BaseType == IDMTypeKeys.Furniture
                    || idmObjectData.BaseType == IDMTypeKeys.HomeAppliances);
            }
            else if (Get.UIManager.WorkMode == WorkModes.Kitchen && ToolManager.CurrentTransformedObject is RoomObject)
            {
                var currentIdmObject = ((RoomObject)ToolManager.CurrentTransformedObject).SanitaryObject?.GetIDMObjectData()?.IDMObject;
                if (currentIdmObject != null && currentIdmObject is IDMWorktopObject)
                {
                    checkEnabled = true;
                    checkWorktop = true;
                }
            }

            foreach (RoomObject roomObject in room.RoomObjects)
            {
                // SkipObjectInSnapping drops equipment proxies other than worktops before the
                // tool-based filters run.
                if (!IsHiddenObjects(roomObject) && !SkipObjectInSnapping(roomObject))
                {
                    if (checkEnabled)
                    {
                        IDMObjectData idmObjectData = roomObject.SanitaryObject?.GetIDMObjectData();
                        if (checkWorktop)
                        {
                            // In worktop mode any object whose IDM data is not a worktop is
                            // skipped, including objects without IDM data.
                            if (!(idmObjectData?.IDMObject is IDMWorktopObject))
                            {
                                continue;
                            }
                        }
                        else
                        {
                            // In furniture mode, objects with no IDM data are kept. Objects whose
                            // base type is neither Furniture nor HomeAppliances are skipped.
                            if (idmObjectData != null && idmObjectData.IDMObject.BaseType != IDMTypeKeys.Furniture &&
                                idmObjectData.IDMObject.BaseType != IDMTypeKeys.HomeAppliances)
                            {
                                continue;
                            }
                        }
                    }

                    result.Add(GetRoomElementContour(roomObject), roomObject.GetShapeOnGround(), false);
                }
            }

            // Raw construction lines are added only in the OutputPlan work mode; in any other mode
            // the list is empty.
            result.Lines.AddRange(GetLinesForRawConstructions(room));

            // In output mode, every aperture of the room's level is added, not just those
            // bordering this room.
            if (PritezaView.OutputMode)
            {
                foreach (Aperture aperture in room.Level.Apertures)
                {
                    result.Add(GetApertureContour(aperture), aperture.ShapeOnGround, false);
                }


                AssociatedMode mode = DraftElementManager.GetAssociatedMode();
                // Technical regions of the floor are added only when an associated mode exists and
                // its ViewMode equals 16384.
                if (mode != null && mode.ViewMode == 16384)
                {
                    RegionCollection technologyRegions = room.Floor?.Face?.Surface?.MainRegion?.TechnicalRegions;
                    if (technologyRegions != null)
                    {
                        foreach (Region technologyRegion in technologyRegions)
                        {
                            if (technologyRegion.Area != null)
                            {
                                Point2DCollection shapePoints = new Point2DCollection();
                                // Points are sampled from the region area in the surface's own
                                // coordinates. Each is mapped to 3D through the region's surface
                                // and reduced to XY, so the resulting area lies in plan
                                // coordinates.
                                Point2DCollection absolutePoints = ShapeTools.CreatePointsFromShape(technologyRegion.Area, null, 1);
                                foreach (Point2D point2D in absolutePoints)
                                {
                                    Point2D absolute3DPoint = technologyRegion.Surface.TransformTo3D(point2D).ToPointXY();
                                    shapePoints.Add(absolute3DPoint);
                                }

                                Area area = new Area(new GeneralPath(shapePoints));
                                result.Add(new Contour(area), area, false);
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Получить контур ограничивающего прямоугольника для комнаты.
        /// </summary>
        /// <param name="room">Комната.</param>
        public  static Contour GetBoundingRoomContour(Room room)
        {
            if (room == null)
            {
                return null;
            }

            Line2DCollection lines = new Line2DCollection();
            // One line per wall face, from its start point to its end point. The same lines also
            // build the area through a GeneralPath.
            lines.AddRange(room.WallFaces.Cast<WallFace>().Select(a => new Line2D(a.StartPoint, a.EndPoint)));

            return new Contour(new Area(new GeneralPath(lines, true)), lines);
        }

        /// <summary>
        /// Проверяет находится ли элемент интерьера в списке скрытых для текущего пользователя в данный момент времени объектов.
        /// </summary>
        /// <param name="element">Элемент интерьера.</param>
        public static bool IsHiddenObjects(RoomElement element)
        {
            // The hidden set is requested relative to the object currently being transformed, cast
            // to RoomElement. The cast gives null when nothing is transformed or the object is not
            // a RoomElement.
            return RoomShell.GetHiddenObjects(ToolManager.CurrentTransformedObject as RoomElement).Contains(element);
        }

        /// <summary>
        /// Returns true when a room object must not act as a snap target. A null object is always
        /// skipped. For sanitary-database objects, an IDM equipment proxy is skipped unless it is
        /// also a worktop. All other objects are kept.
        /// </summary>
        public static bool SkipObjectInSnapping(RoomObject roomObject)
        {
            if (roomObject == null)
            {
                return true;
            }

            if (roomObject.SanitaryObject != null && roomObject.SanitaryObject.DatabaseType == SanitaryDatabaseTypes.SanitaryDatabase)
            {
                IDMObject idmObject = roomObject.SanitaryObject.GetIDMObjectData().IDMObject;
                if (idmObject is Datamodel.Priteza.Datamodel.IDM.Equipment.IDMEquipmentProxy)
                {
                    if (idmObject is IDMWorktopObject)
                    {
                        return false;   
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private static Contour GetRoomElementContour(RoomElement element)
        {
            // Hidden elements give an empty contour, so they offer no lines or points to snap to.
            if (IsHiddenObjects(element))
            {
                return new Contour();
            }

            // Free, free-outlined and corner murals snap only to their ground shape. These checks
            // run before the generic rectangle below, so these types never get the rectangle lines
            // or the centre highlight.
            FreeMural freeMural = element as FreeMural;
            if (freeMural != null)
            {
                return GetFreeMuralContour(freeMural);
            }

            Datamodel.Architect.Murals.OutlinedConstruction.FreeOutlinedMural outlinedMural = element as Datamodel.Architect.Murals.OutlinedConstruction.FreeOutlinedMural;
            if (outlinedMural != null)
            {
                return GetFreeOutlinedMuralContour(outlinedMural);
            }

            CornerMural cornerMural = element as CornerMural;
            if (cornerMural != null)
            {
                return new Contour(cornerMural.GetShapeOnGround());
            }

            // The remaining elements are treated as a rectangle of Width by Thickness in their
            // local frame, placed by the element's 2D matrix.
            AffineTransform matrix = element.GetMatrix2D();

            double width = element.Width; // width
            double thickness = element.Thickness; // depth
            // In local coordinates lt is (0, 0), rt is (width, 0), rb is (width, thickness) and lb
            // is (0, thickness). ct is the centre. Example: width 600 and thickness 400 give ct =
            // (300, 200) before the transform.
            Point2D lt = matrix.Transform(Point2D.Zero), ct = matrix.Transform(new Point2D(width / 2, thickness / 2)), rt = matrix.Transform(new Point2D(width, 0)),
                    rb = matrix.Transform(new Point2D(width, thickness)), lb = matrix.Transform(new Point2D(0, thickness));

            // For worktops, the lt–rt edge and the rb–lb edge are lengthened at both ends by the
            // lt→rt vector scaled by 2000, so they work as long alignment guides. The side edges
            // keep their length. Any other element gets the plain four edges.
            var lines = element is RoomObject && (((RoomObject)element).SanitaryObject?.GetIDMObjectData()?.IDMObject) is IDMWorktopObject ? new Line2DCollection() {
                    new Line2D(lt - new Vector2D(lt, rt) * 2000, rt + new Vector2D(lt, rt) * 2000),
                    new Line2D(rt, rb),
                    new Line2D(rb - new Vector2D(lt, rt) * 2000, lb + new Vector2D(lt, rt) * 2000),
                    new Line2D(lb, lt)}
                : new Line2DCollection() { new Line2D(lt, rt), new Line2D(rt, rb), new Line2D(rb, lb), new Line2D(lb, lt) };

            // A line across the middle of the width joins the centre of the lt–rt edge to the
            // centre of the rb–lb edge. In the example above it runs from (300, 0) to (300, 400)
            // in local coordinates.
            Point2D tc = matrix.Transform(new Point2D(width / 2, 0));
            Point2D bc = matrix.Transform(new Point2D(width / 2, thickness));
            lines.Add(new Line2D(tc, bc));
            Point2DCollection highlights = new Point2DCollection() { ct };

            // For an Impact, the rectangle is replaced by the middle line alone, and the highlight
            // moves from the centre to the middle of the lt–rt edge.
            if (element is Datamodel.Architect.Impacts.Impact)
            {
                lines = new Line2DCollection() { new Line2D(tc, bc) };
                highlights = new Point2DCollection() { tc };
            }

            // Sanitary connection points are added as highlights on the lt–rt edge, using only
            // their local X. They are appended after the Impact replacement, so they are kept in
            // both branches.
            var sanitaryObject = (element as RoomObject)?.SanitaryObject;
            if (sanitaryObject?.SanitaryConnectionPoints != null)
            {
                foreach (var point in sanitaryObject.SanitaryConnectionPoints)
                {
                    highlights.Add(matrix.Transform(new Point2D(point.Location.X, 0)));
                }
            } 

            return new Contour(element.GetShapeOnGround(), lines, highlights);
        }

        /// <summary>
        /// Builds a snapping grid from an area's bounding box: four edges, two midlines and the
        /// centre as a highlight. With dinamicGrid set, it adds a vertical line at the box's centre
        /// X running from 0 to the given height. Example: bounds at x 100, y 0, width 200, height
        /// 50 give the centre (200, 25), a horizontal midline at y 25 and a vertical midline at x
        /// 200.
        /// </summary>
        private static Contour GetBoundsContour(Area area, bool dinamicGrid, double height, List<Point2D> highlights = null)
        {
            // GetBounds is cast to RectangularShape; the cast throws if it returns any other type.
            RectangularShape bounds = (RectangularShape)area.GetBounds();
            double x = bounds.X;
            double y = bounds.Y;
            double width = bounds.Width;
            double boundsHeight = bounds.Height;

            Point2D lt = new Point2D(x, y),
                ct = new Point2D(x + width / 2, y + boundsHeight / 2),
                rt = new Point2D(x + width, y),
                rb = new Point2D(x + width, y + boundsHeight),
                lb = new Point2D(x, y + boundsHeight);

            Line2DCollection lines = new Line2DCollection()
                {new Line2D(lt, rt), new Line2D(rt, rb), new Line2D(rb, lb), new Line2D(lb, lt)};

            Point2D lc = new Point2D(x, y + boundsHeight / 2);
            Point2D rc = new Point2D(x + width, y + boundsHeight / 2);
            Point2D tc = new Point2D(x + width / 2, y);
            Point2D bc = new Point2D(x + width / 2, y + boundsHeight);
            lines.Add(new Line2D(lc, rc));
            lines.Add(new Line2D(tc, bc));

            if (dinamicGrid)
            {
                double centerX = x + width / 2;
                lines.Add(new Line2D(new Point2D(centerX, 0), new Point2D(centerX, height)));
            }

            // The box centre always comes first. Caller-supplied highlights, such as projected
            // connection points, follow it.
            Point2DCollection highlightPoints = new Point2DCollection() { ct };

            if (highlights != null)
            {
                highlightPoints.AddRange(highlights);
            }

            return new Contour(area, lines, highlightPoints);
        }

        private static Contour GetFreeMuralContour(FreeMural mural)
        {
            return new Contour(mural.GetShapeOnGround());
        }

        private static Contour GetFreeOutlinedMuralContour(Datamodel.Architect.Murals.OutlinedConstruction.FreeOutlinedMural mural)
        {
            return new Contour(mural.GetShapeOnGround());
        }

        public static Contour GetApertureContour(Aperture aperture)
        {
            // Apertures whose base plane is vertical snap only to their ground shape. Other
            // apertures also get the four-sided outline built from their inner and outer start and
            // end points.
            if (aperture.GetBasePlaneOrientationType() == SurfaceOrientationType.Vertical)
            {
                return new Contour(aperture.ShapeOnGround);
            }

            // The outline runs inner start → outer start → outer end → inner end and back, so the
            // two wall-crossing sides and the two faces of the opening are all covered.
            Point2D p1 = aperture.InnerStartPoint;
            Point2D p2 = aperture.OuterStartPoint;
            Point2D p3 = aperture.OuterEndPoint;
            Point2D p4 = aperture.InnerEndPoint;

            Line2DCollection lines = new Line2DCollection();
            lines.Add(new Line2D(p1, p2));
            lines.Add(new Line2D(p2, p3));
            lines.Add(new Line2D(p3, p4));
            lines.Add(new Line2D(p4, p1));

            return new Contour(aperture.ShapeOnGround, lines);
        }

        /// <summary>
        /// Возвращает контур региона.
        /// </summary>
        /// <param name="region">Регион.</param>
        public static Contour GetRegionContour(Region region)
        {
            // The lines follow the region's own area with no transform.
            Line2DCollection lines = new Line2DCollection();
            Point2DCollection highlights = new Point2DCollection();
            lines.AddRange(ShapeTools.CreateLinesFromShape(region.Area, null, 1));
            highlights.AddRange(GetRegionConnectionPoints(region));

            return new Contour(region.Area, lines, highlights);
        }

        /// <summary>
        /// Возвращает контур регионов.
        /// </summary>
        /// <param name="regionsInView">Регионы.</param>
        public static Contour GetRegionsContour(ICollection regionsInView)
        {
            if (regionsInView == null)
            {
                return null;
            }

            Line2DCollection lines = new Line2DCollection();
            Point2DCollection highlights = new Point2DCollection();
            Area area = new Area();

            // All regions in each view's hierarchy are visited, but only visible regions that are
            // not hidden contribute. The lines pass through the view's matrix, while area.Add
            // receives region.Area without it.
            foreach (RegionInView regionInView in regionsInView)
            {
                foreach (Region region in regionInView.Region.RegionsInHiererhy)
                {
                    if (region is VisibleRegion && !region.IsHidden)
                    {
                        lines.AddRange(ShapeTools.CreateLinesFromShape(region.Area, regionInView.Matrix, 1));
                        highlights.AddRange(GetRegionConnectionPoints(region));
                        area.Add(region.Area);
                    }
                }
            }

            return new Contour(area, lines, highlights);
        }

        /// <summary>
        /// Возвращает ограничивающий контур регионов.
        /// </summary>
        /// <param name="regionsInView">Регионы.</param>
        public static Contour GetBoundingRegionContour(List<Priteza.Framework.UI.Auxiliary.RegionInView> regionsInView)
        {
            if (regionsInView == null)
            {
                return null;
            }

            Line2DCollection lines = new Line2DCollection();
            Area area = new Area();

            // Only each view's top region is used and the hierarchy is not walked. The lines again
            // use the view's matrix, and the area uses the region's untransformed area.
            foreach (RegionInView regionInView in regionsInView)
            {
                lines.AddRange(ShapeTools.CreateLinesFromShape(regionInView.Region.Area, regionInView.Matrix, 1));
                area.Add(regionInView.Region.Area);
            }

            return new Contour(area, lines);
        }

        private static IEnumerable<Point2D> GetRegionConnectionPoints(Region region)
        {
            return new Point2DCollection();
        }

        /// <summary>
        /// Возвращает контур грани.
        /// </summary>
        /// <param name="face">Грань.</param>
        /// <param name="dinamicGrid">Динамическая сетка, если true, иначе статическая.</param>
        public static Contour GetFaceContour(ConstructionFace face, bool dinamicGrid)
        {
            Line2DCollection lines = new Line2DCollection();
            Area area = new Area();

            // Non-hidden connected regions of the face's main region supply lines and area, all in
            // the face's own coordinates (identity transform).
            foreach (Region region in face.Surface.MainRegion.Connections)
            {
                if (!region.IsHidden)
                {
                    lines.AddRange(ShapeTools.CreateLinesFromShape(region.Area, new AffineTransform(), 1));
                    area.Add(region.Area);
                }
            }

            // Technical regions are included under the same condition as in GetRoomContour: output
            // mode, with an associated mode whose ViewMode equals 16384.
            if (PritezaView.OutputMode)
            {
                var outputMode = DraftElementManager.GetAssociatedMode();
                if (outputMode != null && outputMode.ViewMode == 16384)
                {
                    foreach (Region technologyRegion in face.Surface.MainRegion.TechnicalRegions)
                    {
                        if (!technologyRegion.IsHidden)
                        {
                            lines.AddRange(ShapeTools.CreateLinesFromShape(technologyRegion.Area, new AffineTransform(), 1));
                            area.Add(technologyRegion.Area);
                        }
                    }
                }
            }

            // Door outlines and, while working with hollows, extended hollow sides are added to
            // the region lines.
            lines.AddRange(GetApertureLines(face));

            // The base shape is the main region's Area when the region is master, otherwise its
            // FullArea. A null shape gives an empty base contour.
            Area shape = face.Surface.MainRegion.IsMaster ? face.Surface.MainRegion.Area : face.Surface.MainRegion.FullArea;

            Contour result = shape != null ? new Contour(shape) : new Contour();

            // Regions, technical regions and aperture lines are merged as one contour with the
            // flag set to true.
            result.Add(new Contour(area, lines), area, true);

            // For wall faces with an available roof bevel, the bevel's bottom-face contour is
            // built with this same method and placed above the wall.
            if (face is WallFace)
            {
                ////добавить в контур бордюрчик кровли
                RoofBevel bevel = ((WallFace)face).Wall.RoofBevel;
                if (bevel.IsAvailable)
                {
                    Contour contour = GetRoofBevelContour(bevel, dinamicGrid);
                    if (contour != null)
                    {
                        // The bevel contour is shifted up by the wall height so that it sits on
                        // top of the wall in face coordinates. It is merged with Area.Empty, so it
                        // adds lines and points but no area.
                        double bevelHeight = bevel.Wall.Height;
                        contour.Transform(AffineTransform.GetTranslateInstance(0, bevelHeight));
                        result.Add(contour, Area.Empty, true);
                    }
                }
            }

            Area objectsArea;
            // Room objects are merged before murals. Both helpers dispose the projected objects
            // they create.
            Contour objectsContour = GetObjectsFaceContour(face, dinamicGrid, out objectsArea);

            result.Add(objectsContour, objectsArea, false);

            Area muralsArea;
            Contour muralsContour = GetMuralsFaceContour(face, dinamicGrid, out muralsArea);

            result.Add(muralsContour, muralsArea, false);

            return result;
        }

        /// <summary>
        /// Возвращает линии проёмов грани: контуры дверных проёмов и продолжения сторон ниш.
        /// </summary>
        /// <param name="face">Грань.</param>
        private static Line2DCollection GetApertureLines(ConstructionFace face)
        {
            Line2DCollection lines = new Line2DCollection();
            // The half-aperture collection is read once and walked twice: first for door outlines,
            // then for hollow sides.
            ICollection halfApertures = face.GetAllHalfApertures();

            foreach (HalfAperture halfAperture in halfApertures)
            {
                if (halfAperture.Aperture is DoorAperture)
                {
                    Area outline = new DoorApertureOnFace(halfAperture, face.Surface, halfAperture.Shape).GetOutlineShape();
                    lines.AddRange(ShapeTools.CreateLinesFromShape(outline, new AffineTransform(), 1));
                }
            }

            // Hollow sides are extended only while a hollow is being placed, pasted or moved. The
            // aperture currently being transformed is excluded so that it does not snap to its own
            // sides.
            if (IsHollowSnaping())
            {
                Aperture currentAperture = (ToolManager.CurrentTransformedObject as ApertureOnFace)?.Aperture;
                foreach (HalfAperture halfAperture in halfApertures)
                {
                    if (halfAperture.Aperture.Type == ApertureTypes.Hollow && halfAperture.Aperture != currentAperture)
                    {
                        foreach (ConstructionFace side in halfAperture.Sides)
                        {
                            // Each side is lengthened at both ends by 5000 times its direction,
                            // giving a long guide line.
                            Vector2D extension = 5000.0 * side.Direction;
                            // Hollow guides are inserted at the front, so they come before the
                            // door outline lines in the collection.
                            lines.Insert(0, new Line2D(side.StartPoint - extension, side.EndPoint + extension));
                        }
                    }
                }
            }

            return lines;
        }

        /// <summary>
        /// Проверяет, выполняется ли сейчас работа с нишей.
        /// </summary>
        private static bool IsHollowSnaping()
        {
            // Returns true for the Hollow and PasteAperture tools, or when the object being
            // transformed is an ApertureOnFace whose aperture is a hollow. Any other case gives
            // false.
            if (Get.UIManager.CurrentToolType == ToolTypes.Hollow)
            {
                return true;
            }

            if (Get.UIManager.CurrentToolType == ToolTypes.PasteAperture)
            {
                return true;
            }

            if (ToolManager.CurrentTransformedObject == null)
            {
                return false;
            }

            ApertureOnFace apertureOnFace = ToolManager.CurrentTransformedObject as ApertureOnFace;
            if (apertureOnFace?.Aperture == null)
            {
                return false;
            }

            return apertureOnFace.Aperture.Type == ApertureTypes.Hollow;
        }

        private static Contour GetMuralsFaceContour(ConstructionFace face, bool dinamicGrid, out Area muralsArea)
        {
            muralsArea = new Area();
            Contour result = new Contour();
            // Murals on the face are projected here and owned by this method, so all of them are
            // disposed and the list is cleared once the contour is built.
            List<MuralOnFace> muralsOnFace = FaceShell.GetMuralsOnFace(face);
            foreach (MuralOnFace muralOnFace in muralsOnFace)
            {
                if (!IsHiddenObjects(muralOnFace.Mural))
                {
                    Area ha = muralOnFace.ShapeOnPlane;
                    // Each visible mural adds a bounding-box grid. The dynamic vertical line
                    // reaches the height of the mural's room level.
                    result.Add(GetBoundsContour(ha, dinamicGrid, muralOnFace.Mural.Room.Level.Height, null), ha, false);

                    muralsArea.Add(ha);
                }
            }

            // Disposal covers every entry, hidden murals included, and runs only after all shapes
            // have been read.
            foreach (MuralOnFace muralOnFace in muralsOnFace)
            {
                muralOnFace.Dispose();
            }

            muralsOnFace.Clear();

            return result;
        }

        /// <summary>
        /// Works like GetMuralsFaceContour but on a list supplied by the caller. That list is
        /// disposed and emptied here, so the caller must not use its items afterwards.
        /// </summary>
        public static Contour GetMuralsOnFaceContour(List<MuralOnFaceEx> muralsOnFaceEx, bool dinamicGrid, out Area muralsArea)
        {
            muralsArea = new Area();
            Contour result = new Contour();
            foreach (MuralOnFaceEx muralOnFaceEx in muralsOnFaceEx)
            {
                if (!IsHiddenObjects(muralOnFaceEx.Mural))
                {
                    Area ha = muralOnFaceEx.ShapeOnPlane;
                    result.Add(GetBoundsContour(ha, dinamicGrid, muralOnFaceEx.Mural.Room.Level.Height, null), ha, false);

                    muralsArea.Add(ha);
                }
            }

            foreach (MuralOnFaceEx muralOnFaceEx in muralsOnFaceEx)
            {
                muralOnFaceEx.Dispose();
            }

            muralsOnFaceEx.Clear();

            return result;
        }

        /// <summary>
        /// Uses each projection's ShapeOnFace instead of ShapeOnPlane. Like the other overload, it
        /// disposes and empties the caller's list.
        /// </summary>
        public static Contour GetMuralsOnFaceContour(List<MuralProjectionOnFace> muralsOnFace, bool dinamicGrid, out Area muralsArea)
        {
            muralsArea = new Area();
            Contour result = new Contour();
            foreach (MuralProjectionOnFace muralOnFaceEx in muralsOnFace)
            {
                if (!IsHiddenObjects(muralOnFaceEx.Mural))
                {
                    Area ha = muralOnFaceEx.ShapeOnFace;
                    result.Add(GetBoundsContour(ha, dinamicGrid, muralOnFaceEx.Mural.Room.Level.Height, null), ha, false);

                    muralsArea.Add(ha);
                }
            }

            foreach (MuralProjectionOnFace muralOnFace in muralsOnFace)
            {
                muralOnFace.Dispose();
            }

            muralsOnFace.Clear();

            return result;
        }

        /// <summary>
        /// No hidden-object check is made here. The height of the dynamic vertical line is given by
        /// the caller. The caller's list is disposed and emptied.
        /// </summary>
        public static Contour GetTransformed2DObjectOnFaceContour(List<Priteza.Geom2D.Transformed2DObject> objectsOnFace, bool dinamicGrid, double levelHeight, out Area area)
        {
            area = new Area();
            Contour result = new Contour();
            foreach (Priteza.Geom2D.Transformed2DObject objectOnFace in objectsOnFace)
            {
                Area ha = objectOnFace.ShapeOnPlane;
                result.Add(GetBoundsContour(ha, dinamicGrid, levelHeight, null), ha, false);

                area.Add(ha);
            }

            foreach (Priteza.Geom2D.Transformed2DObject objectOnFace in objectsOnFace)
            {
                objectOnFace.Dispose();
            }

            objectsOnFace.Clear();

            return result;
        }
        /// <summary>
        /// Возвращает ограничивающий контур грани.
        /// </summary>
        /// <param name="face">Грань.</param>
        public static Contour GetBoundingFaceContour(ConstructionFace face)
        {
            // Only the main region's Area is used, not FullArea, whatever the region's master
            // state.
            return new Contour(face.Surface.MainRegion.Area);
        }

        public static Contour GetObjectsFaceContour(ConstructionFace face, bool dinamicGrid, out Area objectsArea)
        {
            // The projected objects are handed to GetObjectsOnFaceContour, which disposes them.
            List<RoomObjectOnFace> roomObjectsOnFace = FaceShell.GetRoomObjectsOnFace(face, double.NaN);
            
            return GetObjectsOnFaceContour(roomObjectsOnFace, dinamicGrid, out objectsArea);
        }

        public static Contour GetObjectsOnFaceContour(List<RoomObjectOnFace> roomObjectsOnFace, bool dinamicGrid, out Area objectsArea)
        {
            Area roomObjectsArea = new Area();
            Contour result = new Contour();
            foreach (RoomObjectOnFace roomObjectOnFace in roomObjectsOnFace)
            {
                // Hidden objects and objects that SkipObjectInSnapping rejects contribute neither
                // a grid nor area.
                if (!IsHiddenObjects(roomObjectOnFace.RoomObject) && !SkipObjectInSnapping(roomObjectOnFace.RoomObject))
                {
                    List<Point2D> predefinedPoints = null;
                    Line2DCollection additionalLines = new Line2DCollection();

                    double height = roomObjectOnFace.RoomObject.Room.Level.Height;
                    // The dot product of the plane's X axis (reduced to XY) with the global X axis
                    // equals its X component, so this tests whether the face runs along global X
                    // within 1e-3. Example: an X component of 0.9995 passes, while a face running
                    // along global Y gives 0 and fails.
                    if (Math.Abs(new Vector2D(roomObjectOnFace.Plane.OrtX.X, roomObjectOnFace.Plane.OrtX.Y) * Vector2D.OrtX - 1) < 1e-3)
                    {
                        var objectConnectionPoints = roomObjectOnFace.RoomObject.SanitaryObject?.SanitaryConnectionPoints;
                        
                        if (objectConnectionPoints != null)
                        {
                            predefinedPoints = new List<Point2D>();
                            foreach (Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.SanitaryConnectionPoint point in objectConnectionPoints)
                            {
                                // Connection points are scaled by the object's width and height
                                // scale, placed at local depth 0, and projected onto the face
                                // plane.
                                Point2D p = roomObjectOnFace.Plane.Project(new Priteza.Geom3D.Point3D(point.Location.X * roomObjectOnFace.RoomObject.ScaleWidth, 0, point.Location.Z * roomObjectOnFace.RoomObject.ScaleHeight));
                                predefinedPoints.Add(p);
                                // Each projected connection point gets a horizontal guide reaching
                                // 300 to either side.
                                Vector2D v = 300.0 * Vector2D.OrtX;
                                additionalLines.Add(new Line2D(p - v, p + v));
                            }
                        }
                        
                        var sanitaryObject = roomObjectOnFace.RoomObject.SanitaryObject;
                        
                        // Window-type sanitary objects get full-height vertical guides, from 0 to
                        // the level height, at the left and right of their bounds on the face.
                        if(sanitaryObject != null && sanitaryObject.GetObjectType().SubCategory.Type == SanitarySubCategoryTypes.Window)
                        {
                            Rectangle2D b = roomObjectOnFace.ShapeOnFace.GetBounds();
                            additionalLines.Add(new Line2D(new Point2D(b.MinX, 0), new Point2D(b.MinX, height)));
                            additionalLines.Add(new Line2D(new Point2D(b.MaxX, 0), new Point2D(b.MaxX, height)));
                        }
                    }

                    // The bounding-box grid carries the projected connection points as extra
                    // highlights. The guide lines go to the merged result through AddHighlights,
                    // not into the grid.
                    result.Add(GetBoundsContour(roomObjectOnFace.ShapeOnFace, dinamicGrid, height, predefinedPoints), roomObjectOnFace.ShapeOnFace, false);
                    result.AddHighlights(additionalLines);

                    roomObjectsArea.Add(roomObjectOnFace.ShapeOnFace);
                }
            }

            // Every projected object is disposed, skipped ones included, and the caller's list is
            // emptied.
            foreach (RoomObjectOnFace roomObjectOnFace in roomObjectsOnFace)
            {
                roomObjectOnFace.Dispose();
            }

            roomObjectsOnFace.Clear();

            objectsArea = roomObjectsArea;

            return result;
        }
        
        private static Contour GetRoofBevelContour(RoofBevel bevel, bool dinamicGrid)
        {
            // The bevel contour is the face contour of the bevel's bottom face, built with the
            // same dinamicGrid setting. The caller then moves it up by the wall height.
            return GetFaceContour(bevel.BottomFace, dinamicGrid);
        }
    }
}
