/*
 * Base for room placement commands: it finds room objects, murals and connectors under a given
 * point, computes where an element sits on its connector, and builds undoable commands that remove
 * murals or room objects. The room it works on is the one given to PerformInRoom, or the current
 * room when none was given. The public connector lookups clear ToolManager.BackObjects and refill
 * it with the faces, sockets and parents of the connector they found, so each lookup replaces the
 * previous highlight. ApplyPlacement and PlaceElementAt first place an element relative to its
 * connector, then adjust mounting height, wall distance and cladding thickness. Removal commands
 * change the room as they are built and return an UndoCumulativeCommand that gathers the related
 * sub-commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Impacts;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Lights.LightContainers;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.ObjectShells;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace ApertureCommands
{
    /// <summary>
    /// Базовая команда размещения объектов в помещении.
    /// </summary>
    public abstract class PlacementCommand : Command
    {
        #region Fields
        /// <summary>
        /// Room set by PerformInRoom. EffectiveRoom uses it when it is not null and otherwise uses
        /// the current room. Perform does not reset it, so a room set by an earlier PerformInRoom
        /// call stays in effect for later calls.
        /// </summary>
        private Room _room;
        #endregion

        #region Constructors
        /// <summary>
        /// Создает новый объект команды типа <see cref="PlacementCommand"/>. 
        /// </summary>
        /// <param name="name"> Имя команды. </param>
        protected PlacementCommand(string name)
            : base(name)
        {

        }

        #endregion

        #region Properties
        /// <summary>
        /// Возвращает обрабатываемое помещение.
        /// </summary>
        protected Room EffectiveRoom
        {
            // When no room has been given through PerformInRoom, this resolves to the current room
            // each time it is read.
            get { return _room ?? Get.CurRoom; }
        }
        #endregion
        /// <summary>
        /// Runs the command with whatever room _room holds at the time, which is the current room
        /// if PerformInRoom was never called.
        /// </summary>
        internal Command Perform()
        {
            return DoCommand();
        }
        /// <summary>
        /// The room must be stored before DoCommand runs, so that EffectiveRoom returns it during
        /// execution. Passing null makes the command fall back to the current room.
        /// </summary>
        public Command PerformInRoom(Room room)
        {
            _room = room;
            return DoCommand();
        }
        #region Methods
        /// <summary>
        /// Возвращает геометрический объект помещения, на который указывает клиент.
        /// </summary>
        /// <param name="room"> Помещение. </param>
        /// <param name="point"> Координаты точки в глобальной системе координат. </param>
        /// <param name="objHeight"> Высота расположения объектов. </param>
        protected RoomElement FindElementAt(Room room, Point2D point, double objHeight = double.NaN)
        {
            // Room objects take priority over murals. A mural is tested only when no visible room
            // object contains the point.
            var roomObject = FindRoomObjectAt(room, point, objHeight);
            if (roomObject != null)
                return roomObject;

            return FindMuralAt(room, point);
        }
        /// <summary>
        /// Returns the first visible room object whose ground footprint contains the point, or null
        /// when the room is null or nothing matches.
        /// </summary>
        protected RoomObject FindRoomObjectAt(Room room, Point2D point, double objHeight = double.NaN)
        {
            if (room == null)
                return null;

            // Objects are checked in the reverse-sorted order that RoomShell supplies, and the
            // first hit is returned, so objects earlier in that sequence win where footprints
            // overlap.
            foreach (RoomObject roomObject in RoomShell.GetReverseSortedRoomObjects(room))
            {
                // Hidden objects are skipped so they cannot be picked by a click.
                if (roomObject.Hidden == true)
                    continue;

                if (roomObject.GetShapeOnGround().Contains(point))
                    return roomObject;

                // The extended footprint at a given height is tried only for Impact objects, and
                // only when a height was passed. The default NaN turns this check off.
                if (!double.IsNaN(objHeight) && roomObject is Impact)
                {
                    if (((Impact)roomObject).GetShapeOnGroundEx(objHeight).Contains(point))
                        return roomObject;
                }
            }
            return null;
        }

        /// <summary>
        /// Возвращает геометрический объект помещения, на который указывает клиент.
        /// </summary>
        /// <param name="room"> Помещение. </param>
        /// <param name="point"> Координаты точки в глобальной системе координат. </param>
        protected Mural FindMuralAt(Room room, Point2D point)
        {
            // Same hit test as FindRoomObjectAt, applied to murals: skip hidden ones and return
            // the first whose ground shape contains the point.
            if (room == null)
                return null;

            // Murals come in RoomShell's reverse-sorted order, and the first match is returned.
            foreach (var mural in RoomShell.GetReverseSortedMurals(room))
            {
                if (mural.Hidden == true)
                    continue;

                if (mural.GetShapeOnGround().Contains(point))
                    return mural;
            }

            return null;
        }

        /// <summary>
        /// Возвращает коннектор, ближайший к положению указанной точки 
        /// (только в видах А лист и А лист перспектива).
        /// </summary>
        /// <param name="point"> Координаты точки в глобальной системе координат. </param>
        /// <param name="withoutTops"> Если значение false, то возвращается сводный коннектор, в том числе и верхний. </param>
        public static AbstractConnector FindConnectorAt(Point2D point, bool withoutTops, double mh = 0)
        {
            // Without a current room there is nothing to search, and in that case BackObjects is
            // left untouched.
            if (Get.CurRoom == null)
                return null;

            // When withoutTops is true, the nearest connector is taken from the connectors without
            // tops and mh is not used. Otherwise the search goes through the room overload with no
            // pin, so top connectors are included.
            AbstractConnector result = withoutTops
                                           ? ConnectorUtil.GetNearestConnectorWithoutTops(Get.CurRoom, point, false, true)
                                           : FindConnectorAt(Get.CurRoom, point, null, mh, true);
            // Replaces the highlighted back objects with those of the found connector, or leaves
            // the list empty when nothing was found.
            SetBackObjects(result);

            return result;
        }

        /// <summary>
        /// Возвращает коннектор, ближайший к положению указанной точки (только в видах А лист и А лист перспектива).
        /// </summary>
        /// <param name="point"> Координаты точки в глобальной системе координат. </param>
        public static AbstractConnector FindConnectorAt(Point2D point, double mh = 0)
        {
            // Forwards with a null pin. That overload checks the current room and refreshes
            // BackObjects.
            return FindConnectorAt(point, null, mh);
        }

        /// <summary>
        /// Возвращает коннектор, ближайший к положению указанной точки.
        /// </summary>
        /// <param name="room"> Помещение. </param>
        /// <param name="point"> Координаты точки. </param>
        /// <param name="pin"> Выбираемое средство крепления. </param>
        public static AbstractConnector FindConnectorAt(Room room, Point2D point, Pin pin, double mh,
                                                            bool checkForIllBents = true)
        {
            // If the object currently being transformed by the tool is a mural, it is passed to
            // the search. The extended-perspective flag follows the current view mode. This
            // overload does not touch BackObjects.
            Mural overElement = ToolManager.CurrentTransformedObject as Mural;
            return ConnectorUtil.GetNearestConnector(room, overElement, point, pin, Get.UIManager.ViewMode == ViewModes.ExtendedPerspective, mh, checkForIllBents);
        }

        /// <summary>
        /// Pin-aware lookup in the current room. Ill-placement filtering is always on, and
        /// BackObjects is refreshed with the result.
        /// </summary>
        public static AbstractConnector FindConnectorAt(Point2D point, Pin pin, double mh)
        {
            if (Get.CurRoom == null)
                return null;

            AbstractConnector result = FindConnectorAt(Get.CurRoom, point, pin, mh, true);
            SetBackObjects(result);

            return result;
        }

        /// <summary>
        /// Searches only the connectors that ConnectorUtil offers for the shower drain system, at
        /// the given mounting height, then updates BackObjects the same way as the other
        /// current-room lookups.
        /// </summary>
        public static AbstractConnector FindShowerDrainConnectorAt(Point2D point, double moumthingHeight)
        {
            if (Get.CurRoom == null)
                return null;
            AbstractConnector result = ConnectorUtil.GetNearestConnectorForShowerDrainSystem(Get.CurRoom, point, moumthingHeight, true);
            SetBackObjects(result);

            return result;
        }

        /// <summary>
        /// The list is cleared even when result is null, so a failed lookup also removes the
        /// previous highlight. A side-face connector adds its face, a socket connector adds its
        /// socket, a top-face connector adds every face of its construction, and any connector adds
        /// its parent last.
        /// </summary>
        private static void SetBackObjects(AbstractConnector result)
        {
            ToolManager.BackObjects.Clear();
            if (result != null)
            {
                if (result is SideFaceConnector)
                    ToolManager.BackObjects.Add(((SideFaceConnector)result).Face);
                else if (result is SocketConnector)
                    ToolManager.BackObjects.Add(((SocketConnector)result).Socket);
                else if (result is TopFaceConnector)
                    ToolManager.BackObjects.AddRange(((TopFaceConnector)result).Face.Construction.Faces);
                
                // A parent is added in addition to any face or socket added above.
                if (result.Parent != null)
                    ToolManager.BackObjects.Add(result.Parent);
            }
        }

        /// <summary>
        /// Возвращает коннектор, ближайший к положению указанной точки.
        /// </summary>
        /// <param name="room"> Помещение. </param>
        /// <param name="point"> Точка. </param>
        /// <param name="checkForIllBents"> Производить ли фильтрацию коннекторов относительно неудобного расположения объектов. </param>
        public static AbstractConnector FindConnectorAt(Room room, Point2D point, bool checkForIllBents = true)
        {
            // Room-based lookup with no pin and a NaN mounting height. Unlike the point-only
            // overloads it does not change BackObjects.
            if (room == null)
                return null;

            return FindConnectorAt(room, point, null, double.NaN, checkForIllBents);
        }
        /// <summary>
        /// Uses the current room directly. It does not check for null here.
        /// </summary>
        public static CornerConnector FindCornerConnectorAt(Point2D point)
        {
            return FindCornerConnector(Get.CurRoom, point);
        }

        /// <summary>
        /// Возвращает коннектор угла стены, ближайший к указанной точке.
        /// </summary>
        /// <param name="room"> Помещение. </param>
        /// <param name="point"> Координаты точки в глобальной системе координат. </param>
        /// <param name="compareExternalMaxDistance"> Flag compare external max distance. </param>
        public static CornerConnector FindCornerConnector(Room room, Point2D point, bool compareExternalMaxDistance = false)
        {
            // Finds the nearest corner connector. compareExternalMaxDistance is passed through to
            // ConnectorUtil.
            CornerConnector result = ConnectorUtil.GetNearestCornerConnector(room, point, compareExternalMaxDistance);
            ToolManager.BackObjects.Clear();
            if (result != null)
            {
                // A corner connector touches two faces: its own face, read through the
                // FaceConnector cast, and AdditionalFace. Both are highlighted.
                ToolManager.BackObjects.Add(((FaceConnector)result).Face);
                ToolManager.BackObjects.Add(result.AdditionalFace);
            }

            return result;
        }

        /// <summary>
        /// Возвращает коннектор объектов огустения, ближайший к положению указанной точки.
        /// </summary>
        /// <param name="point"> Точка. </param>
        /// <returns> Коннектор, ближайший к положению указанной точки. </returns>
        public static AbstractConnector FindConnectorOnMurals(Point2D point)
        {
            // Returns null when there is no current room. This lookup never changes BackObjects.
            if (Get.CurRoom == null)
                return null;

            var mainControlConnectors = new List<RoomElement>();
            foreach (Mural mural in Get.CurRoom.Murals)
            {
                // Only murals mounted above the floor, or shorter than the room, are collected.
                // With a 2700 room, for example, a 2700-high mural at height 0 is left out, while
                // a 1200-high mural is kept. Pipe-shaft murals are collected regardless of these
                // tests.
                if (mural.GlobalMountingHeight > 0 || mural.Height < (Get.CurRoom.Height))
                    mainControlConnectors.Add(mural);
                if (mural is PipeShaftMural)
                    mainControlConnectors.Add(mural);
            }

            // The flags true and false are passed to ConnectorUtil as they stand, together with
            // the collected murals.
            var connectors = ConnectorUtil.GetAllConnectors(Get.CurRoom, mainControlConnectors, true, false);


            // The result is the connector nearest to the point, taken from the set built from the
            // collected murals.
            var result = ConnectorUtil.GetNearestConnector(connectors, point);
            return result;
        }

        /// <summary>
        /// Shortest overload: mounting height 0 and no pin, and BackObjects is refreshed.
        /// </summary>
        public static AbstractConnector FindConnectorAt(Point2D point)
        {
            return FindConnectorAt(point, 0d);
        }

        /// <summary>
        /// Selects a mural.
        /// </summary>
        /// <param name="mural">Object mural.</param>
        public static void SetCurrentMural(Mural mural)
        {
            // Deselects both murals and room objects before assigning the current mural, so only
            // this mural remains marked. It uses the current room, not EffectiveRoom.
            Room room = Get.CurRoom;

            room.Murals.DeselectAll();
            room.RoomObjects.DeselectAll();

            room.CurrentMural = mural;
        }

        /// <summary>
        /// Selects a room object.
        /// </summary>
        /// <param name="roomObject">Room object.</param>
        public static void SetCurrentRoomObject(RoomObject roomObject)
        {
            // Mirror of SetCurrentMural: it clears both selections, then makes the room object
            // current.
            Room room = Get.CurRoom;

            room.RoomObjects.DeselectAll();
            room.Murals.DeselectAll();

            room.CurrentRoomObject = roomObject;
        }

        /// <summary>
        /// Selects a group object.
        /// </summary>
        /// <param name="groupObject">Group object.</param>
        public static void SetCurrentGroup(GroupObject groupObject)
        {
            // Clears the group selection and then selects every mural in the group before making
            // it current. Room-object selection is left as it is.
            Room room = Get.CurRoom;

            room.GroupObjects.DeselectAll();
            foreach (Mural mural in groupObject.Murals)
                room.Murals.Select(mural);

            room.GroupObjects.Current = groupObject;
        }
        #endregion
        #region Методы для работы с расположением объектов.

        /// <summary>
        /// Вычисляет расположение объекта относительно его коннектора.
        /// </summary>
        /// <param name="roomElement"> Перемещаемый объект. </param>
        /// <param name="scaleY">Флаг масштабировать по Y, для объекта огустения. </param>
        /// <param name="allowGoOut"> Разрешен ли выход объекта за края коннектора. </param>
        /// <returns> Tuple ( Позиция относительно родительского коннектора , Угол относительно родительского коннектора) </returns>
        protected static Tuple<Point3D, double> GetPlacementOffset(RoomElement roomElement, bool scaleY, bool allowGoOut)
        {
            // Returns the offset and rotation of the element in its connector's coordinates. The
            // rules depend on the connector type: corner, top face, socket or side face. Any other
            // connector gives a NaN point, which ApplyPlacement treats as keeping the raw
            // location. The angle is non-zero only on arc walls.
            double objWidth = roomElement.Width;
            double objThickness = roomElement.Thickness;
            // The same thickness value is used under both names: objThickness for the arc
            // calculation and minThickness for centring.
            double minThickness = roomElement.Thickness;

            // Corner connectors carry their own placement, so the offset is zero and the angle is
            // zero.
            if (roomElement.Connector is CornerConnector)
                return new Tuple<Point3D, double>(Point3D.Zero, 0);
            // Top face: the element is centred on its location. With width 600, thickness 400 and
            // location (1000, 500), the offset is (700, 300, 0).
            if (roomElement.Connector is TopFaceConnector)
            {
                Point3D location = roomElement.Location;
                location = new Point3D(location.X - objWidth / 2, location.Y - minThickness / 2, 0);
                return new Tuple<Point3D, double>(location, 0);
            }
            if (roomElement.Connector is SocketConnector)
            {
                // Socket: the offset is the negated pin location, so the pin lands on the socket
                // origin. A pin at (100, 50, 20) gives (-100, -50, -20). Without a pin the element
                // is centred by width and thickness.
                Pin pin = ((RoomObject)roomElement).Pin;
                if (pin != null)
                {
                    Point3D location = pin.Location;
                    return new Tuple<Point3D, double>(new Point3D(-location.X, -location.Y, -location.Z), 0);
                }
                else
                    return new Tuple<Point3D, double>(new Point3D(-objWidth / 2, -minThickness / 2, 0), 0);
            }
            // Side face: X is aligned along the connector and Y is taken as the distance from the
            // face. An arc wall is handled first and its result is used when present.
            if (roomElement.Connector is SideFaceConnector)
            {
                //выравниваем положение влево\вправо\в центр
                var sideFaceConnector = ((SideFaceConnector)roomElement.Connector);
                Point3D elementLocation = roomElement.Location;
                var wallLenght = sideFaceConnector.Length;
                // A non-null result means the arc rules apply. The straight-wall alignment below
                // is then skipped, including the wall-distance step.
                var arcTuple = GetArcPlacementOffset(objWidth, objThickness, sideFaceConnector, scaleY);
                if (arcTuple != null)
                    return arcTuple;
                // The element's default wall distance. A negative value is applied below only when
                // the element is at or behind the face.
                var distanceY = roomElement.GetDefaultWallDistance();
                // The element is wider than the connector. For example, a 1200-wide object on a
                // 1000-long face.
                if (objWidth > wallLenght) //это большой объект
                {
                    var construction = sideFaceConnector.Face;
                    var wallFace = construction as WallFace;
                    if (wallFace != null)
                    {   //но реально если это стена то мы хотим в любом случае огустнуть к краю стены соответствующей стороной объекта (для углов)
                        WallFace neghborWallFace1 = wallFace.PrevInRoom;
                        WallFace neghborWallFace2 = wallFace.NextInRoom;
                        var WallLine = new Line2D(construction.StartPoint, construction.EndPoint);
                        // RelativeCCW reports on which side of this wall's line each neighbour's
                        // far point lies, and a missing neighbour counts as 0. A value of -1 for
                        // the next wall pins X to 0. A value of -1 for the previous wall sets X to
                        // length minus width, which is 1000 - 1200 = -200 in the example.
                        var windNext = neghborWallFace2 == null ? 0 : WallLine.RelativeCCW(neghborWallFace2.GlobalStartPoint);
                        var windP = neghborWallFace1 == null ? 0 : WallLine.RelativeCCW(neghborWallFace1.GlobalEndPoint);
                        if (windNext == -1) //вплотную к правой стене
                            elementLocation.X = 0;
                        else if (windP == -1)//вплотную к левой стене
                            elementLocation.X = wallLenght - objWidth;
                    }
                    else
                    {
                        // Face that is not a wall and going out is not allowed: the element is
                        // centred on the clamped click position. With length 1000 and width 1200,
                        // X < 0 gives -600, X > 1000 gives 1000 - 600 = 400, and otherwise X -
                        // 600.
                        if (!allowGoOut)
                        {
                            if (elementLocation.X < 0)
                                elementLocation.X = -objWidth / 2;
                            else
                            {
                                if (elementLocation.X > wallLenght)
                                    elementLocation.X = wallLenght - objWidth / 2;
                                else
                                    elementLocation.X = elementLocation.X - objWidth / 2;
                            }
                        }
                        else
                        {
                            elementLocation.X = elementLocation.X - objWidth / 2;
                        }
                    }
                }
                else //нормальный объект
                {
                    // With scaleY the location is taken as the element's centre, so half the width
                    // is subtracted before clamping.
                    if (scaleY) //скорее всего это стена или стена-плинтус
                    {
                        //выравниваем по центру
                        elementLocation.X = elementLocation.X - objWidth / 2;
                    }
                    // Keeps the element inside the connector. On a 2000-long face with width 600,
                    // X = 1700 becomes 1400 and X = -50 becomes 0.
                    if (!allowGoOut)
                    {
                        //обрезаем по краям
                        if (elementLocation.X < 0)
                            elementLocation.X = 0;
                        if (elementLocation.X + objWidth > wallLenght)
                            elementLocation.X = wallLenght - objWidth;
                    }
                }
                // With scaleY the element is also centred across its thickness.
                if (scaleY) elementLocation.Y -= minThickness / 2;
                //сдвигаем по расстоянию от стены
                if ((elementLocation.Y <= 0) && (distanceY < 0))
                {
                    elementLocation.Y = distanceY;
                }
                else
                    if ((!allowGoOut) && (elementLocation.Y <= 0))
                        elementLocation.Y = 0;

                // Side-face placement is planar: Z is 0 and the angle is 0. Height is set
                // afterwards by the caller.
                return new Tuple<Point3D, double>(new Point3D(elementLocation.X, elementLocation.Y, 0), 0);
            }
            // NaN signals an unsupported connector type. Callers test IsNaN and keep the unshifted
            // location.
            return new Tuple<Point3D, double>(Point3D.NaN, 0);
        }

        #region  DrawArcCoverArch
        /// <summary>
        /// Размещение элементов на дуговой стене
        /// </summary>
        /// <param name="objWidth"> Ширина объекта</param>
        /// <param name="objThickness"> Глубина объекта</param>
        /// <param name="sideFaceConnector"> sideFaceConnector</param>
        /// <param name="scaleY"> Флаг масштабирования </param>
        public static Tuple<Point3D, double> GetArcPlacementOffset(double objWidth, double objThickness, SideFaceConnector sideFaceConnector, bool scaleY)
        {

            var wall = sideFaceConnector?.Face.Construction as Wall;
            // Returns null, so the straight-wall rules apply, when the face does not belong to a
            // Wall, when the wall is straight (NaN radius), or when the connector's local Y lies
            // on the side that does not match the sign of the radius.
            if (wall == null || double.IsNaN(wall.Radius))
                return null;
            //убеждаемся что коннектор закреплен по позиции на одной стороне согласованной с кривизной.
            if ((wall.Radius > 0 && sideFaceConnector.Location.Y >= 0) ||
                (wall.Radius < 0 && sideFaceConnector.Location.Y <= 0))
                return null;

            //вычисляем радиус до края объекта
            var arcCenter = wall.GetArcCenterPoint();
            // The connector location converted into global coordinates. Its Z is kept for the
            // final point.
            var point =
             sideFaceConnector.Matrix.Transform(sideFaceConnector.Location);
            // The 2D projection is used for all distance and vector calculations below.
            var mataix2D = point.ToPointXY();
            var p2 = mataix2D;
            // The connector's local X axis in global coordinates, which is the tangent direction
            // along the face.
            var transformedVectorX =
                    sideFaceConnector.Matrix.Transform(Vector3D.OrtX);
            var faceVector = new Vector2D(transformedVectorX.X, transformedVectorX.Y);
            // Without scaleY the connector point is the element's left edge, so p2 is moved half
            // the width along the tangent to reach its middle.
            if (!scaleY)
                p2 = p2 + (objWidth / 2) * faceVector;
            // Radial direction from the arc centre through p2. It is flipped for a negative radius
            // so that it points the same way relative to the element on either side.
            var vector = new Vector2D(arcCenter, p2);
            if (wall.Radius < 0)
                vector = vector * (-1);
            vector.Normalize();
            // v2 is perpendicular to the radial vector, so it runs tangent to the arc at p2.
            var v2 = vector.Normal();

            // With scaleY the element is measured from the middle of its depth, so the radial
            // point is moved half the thickness.
            var verticalObjDeepShift = scaleY ? (objThickness / 2) : 0;
            var objBackPoint = p2 + verticalObjDeepShift * vector + (objWidth / 2) * v2;
            // rExternal compares the radius with the distance to the back corner (scaleY) or to
            // the connector point. rInternal adds the radius to the distance to the depth-shifted
            // point.
            var rExternal = wall.Radius - (arcCenter.Distance(scaleY ? objBackPoint : mataix2D));
            var rInternal = wall.Radius + (arcCenter.Distance(p2 + verticalObjDeepShift * vector));
            //дистанция одной точки объекта до центра должна быть больше дистанции всех точек объекта
            var minDistanceDiff = 200d;
            // When both clearances are at least 200, the element is treated as fitting the curve
            // and the straight-wall rules are used instead.
            if (rExternal >= minDistanceDiff && rInternal >= minDistanceDiff)
                return null;
            //перевернуть при расположении по внутренней сторось
            if (wall.Radius < 0)
                rExternal = rInternal;

            // Used only in the negative-radius branch. The positive branch builds its shift
            // directly.
            double relocationRadius;//расстояние смещения
            Vector2D relocationShift;//вектор смещения
            // Positive radius: the element is set as a chord. With R = 2000 and width 1200, the
            // distance from the centre to the chord is sqrt(2000² - 600²) = about 1907.9. If the
            // width exceeds twice the radius, the square root gives NaN.
            if (wall.Radius > 0)
            {
                var catheter = Math.Sqrt((wall.Radius * wall.Radius) - (objWidth * objWidth) / 4);
                catheter -= verticalObjDeepShift;
                // The shift moves p2 to the point at catheter distance along the radial direction
                // from the arc centre, so the element's edges lie on the arc.
                relocationShift = new Vector2D(p2, arcCenter + catheter * vector);
            }
            else
            {
                // Negative radius: rExternal was replaced by rInternal above, so the element is
                // moved outward along the radial direction by that clearance.
                relocationRadius = rExternal;
                relocationShift = relocationRadius * vector;
            }

            // The same shift is applied to the back corner, which becomes the returned position.
            objBackPoint = objBackPoint + relocationShift;
            //получаем угол вращения
            var angle = ((-v2).GetAngle(Vector2D.OrtX));
            // Converted back into the connector's local frame, with the original Z, to match what
            // GetPlacementOffset returns for straight faces.
            return new Tuple<Point3D, double>(sideFaceConnector.Matrix.Inverse.Transform
                                                    (new Point3D(objBackPoint, point.Z)), angle);

        }
        #endregion
        /// <summary>
        /// Создает команду расположения выделенных объектов в указанную точку.
        /// </summary>
        public static Command CreatePlacementCommand()
        {
            // Only face- and room-selection work modes start a SelectFaceCommand for the current
            // view. In every other mode DoNothing is returned.
            if (Get.UIManager.WorkMode == WorkModes.RoomSelect || Get.UIManager.WorkMode == WorkModes.FaceSelect || Get.UIManager.WorkMode == WorkModes.FaceSelectNewMural || Get.UIManager.WorkMode == WorkModes.FaceSelectTop || Get.UIManager.WorkMode == WorkModes.RoomSelectSpace || Get.UIManager.WorkMode == WorkModes.NPS_GEOMETRY)
            {
                var gr = new SelectFaceCommand(Get.UIManager.ViewMode);
                return (gr.Perform());
            }

            return DoNothing;
        }

        /// <summary>
        /// Создает команду удаления объекта огустения из коллекции объектов огустения в помещении.
        /// </summary>
        /// <param name="mural">The mural.</param>
        /// <param name="killConnectedElements">if set to <c>true</c> - удаляются объекты, которые явно связаны с объектом огустения.</param>
        protected Command CreateRemoveMuralCommand(Mural mural, bool killConnectedElements)
        {
            // A null mural, or one already detached from a room, gives DoNothing and nothing is
            // changed.
            if (mural == null)
                return DoNothing;
            if (mural.Room == null)
                return DoNothing;
            // Whether the mural's face is the current face must be read before removal, because
            // that link is lost once the mural is gone.
            bool makeCurrent = EffectiveRoom.CurrentMuralFace == EffectiveRoom.CurrentFace;
            // Collects every sub-command so that the whole removal can be undone as one step.
            UndoCumulativeCommand endCommand = new UndoCumulativeCommand(this);
            // In single-element mode, dependent edges and the detach step are skipped, and later
            // the connector is kept.
            if (!Get.UIManager.SingleElementMode)
            {
                endCommand.Insert(CreateRemoveEdgesCommand(mural));
                endCommand.Insert(new DetachElementCommand(mural).BuildCommand(null));
            }

            // The AttachMuralCommand for this mural and the kill flag is added to the command,
            // ahead of the direct changes made below.
            endCommand.Insert(new AttachMuralCommand(this, mural, killConnectedElements));
            var group = mural.Group;
            // The mural is removed from the room right here, while the returned command is being
            // built, and not when that command executes.
            mural.Room.Murals.Remove(mural);
            // A group left without children after this removal is deleted as well.
            if (group != null && !group.Children.Any())
                EffectiveRoom.GroupObjects.Remove(group);
            if (!Get.UIManager.SingleElementMode)
                mural.Connector = null;
            // If the removed mural's face was current, the current face is moved back to the
            // current wall face.
            if (makeCurrent)
                EffectiveRoom.CurrentFace = Get.CurWallFace;
            // Clears the global current mural face if it still points at the removed mural.
            if (EffectiveRoom.CurrentMuralFace != null && EffectiveRoom.CurrentMuralFace.Construction == mural)
                Get.CurrentMuralFace = null;
            // Marks everything that depends on the mural as changed, so derived data is rebuilt.
            ChangeManager.Invalidate(mural, ChangeAspect.Dependents);
            return endCommand;
        }

        /// <summary>
        /// Создает команду удаления объекта их помещения.
        /// </summary>
        /// <param name="roomObject"> Удаляемый объект. </param>
        /// <param name="killConnectedElements"> Если значение истина, то вырезаются и все подключенные объекты. </param>
        /// <param name="useIds"> Индексы подключенных объектов. </param>
        /// <param name="updateEdges"> Удалять ли опустевшую группу объекта. </param>
        protected Command CreateRemoveRoomObjectCommand(RoomObject roomObject, bool killConnectedElements, int LightToDel = -1, Dictionary<RoomObject, int> useIds = null, bool updateEdges = true, bool updateRegions = true)
        {
            // Null gives DoNothing. Otherwise, connected elements, apertures, lights and generated
            // parts are handled, all collected into one cumulative command.
            if (roomObject == null)
                return DoNothing;
            UndoCumulativeCommand endCommand = new UndoCumulativeCommand(this);
            if (!Get.UIManager.SingleElementMode)
                //Удаляем все подключенные объекты
            {
                List<RoomElement> connectedElements = ConnectorUtil.GetConnectedElements(roomObject, roomObject.Room);
                // Iterates backwards over the connected elements. Socket-mounted children are
                // removed, and children on a free-object connector are kept but detached.
                for (int c = connectedElements.Count - 1; c >= 0; c--)
                {
                    if (connectedElements[c].Connector is SocketConnector)
                    {
                        RoomObject connectedRoomObj = connectedElements[c] as RoomObject;
                        // The index comes from useIds when a map is supplied, and is -1 otherwise.
                        int connectedObjIndex = connectedRoomObj != null && useIds != null ? useIds[connectedRoomObj] : -1;
                        if (connectedRoomObj != null)
                            endCommand.Insert(new RemoveRoomObjectCommand(connectedRoomObj, connectedObjIndex, null).DoCommand());
                    }
                    else if (connectedElements[c].Connector is FreeObjectConnector)
                    {
                        // The connector is copied and its ParentObject is cleared, then the
                        // element is moved to its current global location on that copy. The effect
                        // is that it stays in place without the removed parent.
                        FreeObjectConnector connector = (FreeObjectConnector)connectedElements[c].Connector.Copy();
                        connector.ParentObject = null;
                        endCommand.Insert(
                                        new ConnectorLocationCommand(connectedElements[c], connectedElements[c].GlobalConnector.Location, connector, RoomElement.UserLocationTypes.None).Perform());
                    }
                }

                // Detaching and restoring the cladding cut-out run only outside single-element
                // mode.
                endCommand.Insert(new DetachElementCommand(roomObject).BuildCommand(null));
                endCommand.Insert(new CutOutFillingCommand("!", roomObject, false).ApplyCutOut(roomObject));
            }
            // Remove apertures, hole in object 
            for (int i = EffectiveRoom.Level.Apertures.Count - 1; i >= 0; i--)
            {
                // Walks the level's apertures backwards. Each hole aperture cut by this object is
                // removed with undo.
                Aperture aperture = EffectiveRoom.Level.Apertures[i];
                if (aperture.Type == ApertureTypes.Hole && ((RoomObjectHole)aperture).RoomObject == roomObject)
                    endCommand.Insert(new RemoveApertureCommand(aperture).InvokeWithUndo(true));
            }

            // The backsplash faces are read before the object leaves the room. They are used later
            // only for pipe-shaft objects.
            var floorRegions = BacksplashCommand.GetBacksplashFaces(roomObject);

            // Added before the early return below, so it is part of the command even though only
            // DoNothing is returned in that case.
            endCommand.Insert(new AttachRoomObjectCommand(this, roomObject, killConnectedElements, updateRegions, LightToDel, useIds));
            ChangeManager.Invalidate(roomObject, ChangeAspect.Dependents);
            // If the object no longer has a room, the variation-change flag is cleared and
            // DoNothing is returned instead of the collected command.
            if ((roomObject.Room == null))
            {
                ChangeObjectVariationCommand.ChangingObjectVariation = false;
                return DoNothing;
            }

            var group = roomObject.Group;
            // Direct removal from the room's collection, made while the command is being built.
            roomObject.Room.RoomObjects.Remove(roomObject);
            // When the object cut through the cladding, the face surface is invalidated, and so is
            // the master region's surface when the main region is not the master.
            if (roomObject.CutOutFillingInMurals)
            {
                if (roomObject.Connector is FaceConnector)
                {
                    FaceConnector faceConnector = (FaceConnector)roomObject.Connector;
                    ChangeManager.Invalidate(faceConnector.Face.Surface, ChangeAspect.Geometry);
                    if (!faceConnector.Face.Surface.MainRegion.IsMaster)
                        ChangeManager.Invalidate(faceConnector.Face.Surface.MainRegion.MasterRegion.Surface, ChangeAspect.Geometry);
                }
            }

            // The empty-group cleanup runs only when updateEdges is true.
            if ((group != null && !group.Children.Any()) && updateEdges)
                EffectiveRoom.GroupObjects.Remove(group);
            // Lights attached to the object are removed with undo.
            if (roomObject.HasObjectLight())
            {
                var roomObjectLight = RoomObjectLight.GetRoomObjectLight(EffectiveRoom.Document.Lights, roomObject);

                if (roomObjectLight != null)
                {
                    LightContainer container = roomObjectLight.Container;
                    // A container holding exactly this light and one other loses the other one
                    // first. For lights [A, B] with A removed, B is unassigned from the container,
                    // then A is removed.
                    if (container != null && container.LightsCount == 2)
                    {
                        var roomObjectLights = container.GetLights();
                        var chane = roomObjectLights[0] == roomObjectLight ? roomObjectLights[1] : roomObjectLights[0];
                        endCommand.Add(new AssignLightContainerCommand(chane, null).InvokeWithUndo(true));
                    }

                    endCommand.Add(new RemoveLightCommand(roomObjectLight).InvokeWithUndo(true));
                }
            }

            // Only pipe-shaft objects trigger a rebuild of generated parts and a rebuild of the
            // backsplash regions.
            if ((roomObject.SanitaryObject != null
                 && roomObject.SanitaryObject.DatabaseType ==
                 SanitaryDatabaseTypes.PipeShaft))
            {
                SanitarySubCategoryTypes subCategoryTypes = roomObject.SanitaryObject.GetObjectSubcategory();
                // Only the five listed subcategories rebuild generated parts. Other pipe-shaft
                // subcategories skip this step.
                switch (subCategoryTypes)
                {
                    //Если стояк
                    case SanitarySubCategoryTypes.RiserPipeline:
                    //Если подставка
                    case SanitarySubCategoryTypes.Trivet:
                    //Если водоотводящая система
                    case SanitarySubCategoryTypes.ShowerDrainSystem:
                    case SanitarySubCategoryTypes.DrySink:
                    case SanitarySubCategoryTypes.PipeShaftBox:
                        endCommand.Insert(new RebuildGeneratedPartsCommand(new List<RoomObject>{roomObject}).InvokeWithUndo(true));
                        break;

                    default:
                        break;
                }
                // Recreates the backsplash regions captured before removal, when there are any.
                if (floorRegions != null && floorRegions.Count > 0)
                    endCommand.Insert(new BacksplashCommand(CommandsStrings.CREATE_REGION, floorRegions, null).InvokeWithUndo(true));
            }

            // In single-element mode the connector is kept on the removed object.
            if (!Get.UIManager.SingleElementMode)
            {
                roomObject.Connector = null;
            }
            return endCommand;
        }

        /// <summary>
        /// Переносит объекты, подключенные к объекту огустения, на ближайшие коннекторы.
        /// </summary>
        /// <param name="face"> Грань. </param>
        /// <param name="mural"> Удаляемый объект огустения. </param>
        protected Command CreateMoveConnectedElementsCommand(ConstructionFace face, RoomElement mural)
        {
            // Moves each element connected to the given mural onto a new nearest connector and
            // collects the moves in one undoable command. The face argument is not read.
            UndoCumulativeCommand endCommand = new UndoCumulativeCommand(this);
            List<RoomElement> connectedElements = ConnectorUtil.GetConnectedElements(mural);
            for (int c = connectedElements.Count - 1; c >= 0; c--)
            {
                var roomElement = connectedElements[c];
                List<RoomElement> roomElements = new List<RoomElement>() { roomElement };

                // The element and all its children are given to the connector search together.
                roomElements.AddRange(RoomShell.GetAllChildren(roomElement));

                // The nearest connector is measured from the element's current global connector
                // location, projected to XY.
                AbstractConnector connector = ConnectorUtil.GetNearestConnector(ConnectorUtil.GetAllConnectors(roomElement.Room, roomElements, true), roomElement.GlobalConnector.Location.ToPointXY());

                // Each move records the old location, so it can be undone as part of the
                // cumulative command.
                endCommand.Insert(new ConnectorLocationCommand(roomElement, roomElement.GlobalConnector.Location, connector, RoomElement.UserLocationTypes.None).Perform());
            }

            return endCommand;
        }

        /// <summary>
        /// Производит расположение неподключенных объектов в связности с миром.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="point"></param>
        /// <param name="makeLocationCorection"></param>
        public static void PlaceElement(RoomElement element, Point2D point, bool makeLocationCorection)
        {
            // Placement on straight walls only: countNegativeHeight becomes false when the point
            // is not in a portal aperture and the previous wall's angle is 180 or less. In all
            // other cases it stays true.
            bool countNegativeHeight = true;
            //Specific conditions are set for spec.mat.
            SideFaceConnector sideFaceConnector = element.Connector as SideFaceConnector;
            if (sideFaceConnector != null && sideFaceConnector.Face is WallFace)
            {
                WallFace wallFace = (WallFace)sideFaceConnector.Face;
                if (double.IsNaN(wallFace.Wall.Radius))
                {
                    if (!GetAperture(element, point, wallFace.Construction))
                    {
                        WallFace prevFace = wallFace.PrevInRoom;
                        if (prevFace != null)
                        {
                            if (prevFace.Wall.Angle <= 180)
                                countNegativeHeight = false;
                        }
                    }
                }
            }
            // Always uses scaleY = true. countNegativeHeight is passed on as ApplyPlacement's
            // allowGoOut argument.
            ApplyPlacement(element, point, makeLocationCorection, true, countNegativeHeight);
        }

        /// <summary>
        /// Производит расположение неподключенных объектов в связности с миром.
        /// </summary>
        /// <param name="element"> </param>
        /// <param name="point"> </param>
        /// <param name="makeLocationCorection">  </param>
        /// <param name="scaleY">  </param>
        /// <param name="countNegativeHeight"> </param>
        public static void ApplyPlacement(RoomElement element, Point2D point, bool makeLocationCorection, bool scaleY, bool countNegativeHeight)
        {
            //Определяем коннектор для расположения объекта.
            AbstractConnector connector = element.Connector;

            //Помещаем объект на плоскость.
            element.GlobalConnector.RotationZ = 0;

            // The rotation is reset and the element is placed at the raw point before
            // GetPlacementOffset runs, because that method reads the element's location relative
            // to its connector.
            element.GlobalConnector.Location = new Point3D(point, 0);

            //Произодим расположение объекта на плоскости.
            var br = GetPlacementOffset(element, scaleY, countNegativeHeight);

            // NaN here means the connector type got no offset, and the element stays at the raw
            // point.
            Point3D location = br.Item1;

            // The connector's X axis in global coordinates, used to align the element when no arc
            // angle was given.
            Vector3D vec = element.LocalConnectorMatrix.Transform(Vector3D.OrtX);

            // An arc angle larger than 1e-9 in magnitude wins. Otherwise the element's X axis is
            // aligned with the connector's X axis.
            Double angle = Math.Abs(br.Item2) > 10E-10 ? br.Item2 : element.GlobalConnector.OrtX.GetAngle(vec);
            
            if (!location.IsNaN())
                element.GlobalConnector.Location = element.LocalConnectorMatrix.Transform(location);
            
            // Converts radians to degrees. An angle of π/2 becomes RotationZ = 90.
            element.GlobalConnector.RotationZ = angle * 180 / Math.PI;
            
            //Производим дополнительное расположение объекта.
            bool correct = false;
            // Socket placement is complete after the offset, so no height or snapping correction
            // is applied.
            if (!(connector is SocketConnector))
            {
                if (connector is TopFaceConnector)
                {
                    // On a top face, the default mounting height is applied only when it exceeds
                    // 1. A value of 0 keeps the current height.
                    var mh = element.GetDefaultMountingHeight();

                    if (mh > 1)
                    {
                        element.GlobalMountingHeight = mh;
                    }

                    correct = makeLocationCorection;
                }
                else if (connector is SideFaceConnector)
                {
                    SideFaceConnector sideFaceConnector = (SideFaceConnector)connector;

                    Aperture aperture;
                    // Finds a door, indent or window portal on this construction that contains the
                    // point. See GetAperture for which elements qualify.
                    var openingEx = GetAperture(element, point, sideFaceConnector.Face.Construction, out aperture);

                    if (makeLocationCorection)
                    {
                        var mh = element.GetDefaultMountingHeight();
                        if (openingEx)
                        {
                            // At a portal, a high default height (above half the level height)
                            // aligns the element's top with the top of the portal. With base Z 0,
                            // portal height above floor 800, portal height 1400 and element height
                            // 600, the result is 1600. A default below 1 aligns the element with
                            // the bottom of the portal.
                            if (mh > Get.CurLevel.Height / 2) //Расположение на проёмах
                            {
                                mh = aperture.BasePlane.BasePoint.Z + aperture.MountingHeight + aperture.Height - element.Height;
                            }
                            else if (mh < 1) //Расположение под проёмом
                            {
                                mh = aperture.BasePlane.BasePoint.Z + aperture.MountingHeight;
                            }
                        }
                        element.GlobalMountingHeight = mh;
                    }

                    // Wall distance is enforced only away from openings and curved faces; it is
                    // reset to the default value.
                    if (!openingEx && !(((SideFaceConnector)connector).Face.Shape is Arc2D))
                    {
                        element.DistanceY = element.GetDefaultWallDistance();
                    }

                    if (!(connector is CeilingConnector))
                    {
                        // When the element's centre passes 51% of the connector length, the origin
                        // is switched to the right. With length 2000 the threshold is 1020, so X =
                        // 800 with width 600 (centre 1100) switches.
                        if ((element.Location.X + (element.Width / 2)) > connector.Length * 0.51)
                        {
                            connector.UserOriginType = UserConnectorOriginTypes.Right;
                            if (element.UserLocationType == RoomElement.UserLocationTypes.None)
                                element.SetUserLocationType(RoomElement.UserLocationTypes.DistanceXY);
                        }
                        else
                        {
                            // Moving back to the left half undoes the switch only if it had set
                            // the DistanceXY location type.
                            if (element.UserLocationType == RoomElement.UserLocationTypes.DistanceXY)
                            {
                                connector.UserOriginType = UserConnectorOriginTypes.Left;
                                element.SetUserLocationType(RoomElement.UserLocationTypes.None);
                            }
                        }
                    }

                    RoomObject roomObject = element as RoomObject;
                    // Cladding snapping and the later height correction apply only to room objects
                    // that are not at a portal.
                    if (roomObject != null && !openingEx)
                    {
                        //Производим определение положения точки относительно примыкающей поверхности.
                        SnapToSurface(roomObject, ((SideFaceConnector)(element.Connector)).Face.Surface);
                        correct = makeLocationCorection;
                    }
                }
            }

            if (correct)
            {
                // Applied only when location correction was requested and a top-face or snapped
                // side-face path set correct.
                element.GlobalMountingHeight += GetSanitaryMountingOffset(element, element.GlobalMountingHeight);
            }
        }

        /// <summary>
        /// Производит коррекцию расположения высоты объекта.
        /// </summary>
        /// <param name="element"> Объект.</param>
        /// <param name="currentHeight"> текущая высота получателя.</param>
        /// <returns>Сdорректированная высота.</returns>
        public static double GetSanitaryMountingOffset(RoomElement element, double currentHeight)
        {
            // Returns an amount to add to the mounting height. A wash basin gets the configured
            // correction value. Floor-mounted furniture is moved down by half its height unless
            // that would go below 0.
            RoomObject roomObject = element as RoomObject;
            if (roomObject != null)
            {
                if (SanitaryCategoryResolver.GetSubCategory(roomObject) == SanitarySubCategoryTypes.WashBasin)
                {
                    return Get.PritezaSettings.WashbasinMountingHeightCorrectionValue;
                }
                SanitaryObjectType sanitaryObject = roomObject.SanitaryObject?.GetObjectType();
                if (sanitaryObject != null && sanitaryObject.MountingType == MountingTypes.Floor && sanitaryObject.SubCategory.Category.Type == SanitaryCategoryTypes.Furniture)
                {
                    //Смещение на половину высоты объекта
                    var itemHeight = -roomObject.Height / 2;
                    // With height 800, the shift is -400. A current height of 500 gives -400,
                    // while 300 gives 0 because 300 - 400 is negative.
                    return currentHeight + itemHeight < 0 ? 0 : itemHeight;
                }
            }
            return 0;
        }
        /// <summary>
        /// Positions an element at a point on its face without GetPlacementOffset: a clamped free
        /// location, default height and wall distance, and then cladding snapping.
        /// </summary>
        public static void PlaceElementAt(RoomElement roomElement, Point2D position, bool makeLocationCorection, Pin pin = null)
        {
            // NaN is returned for connectors other than socket and side face. In that case
            // location and angle are left unchanged.
            var globalLocation = FindFreeElementLocation(roomElement, position, pin);
            if (!globalLocation.IsNaN())
            {
                roomElement.Location = globalLocation;
                roomElement.Angle = 0;
            }

            if ((roomElement.Connector is SideFaceConnector))
            {
                if (makeLocationCorection)
                {
                    // The default mounting height is written as a local value here, whereas
                    // ApplyPlacement sets the global one.
                    roomElement.MountingHeight = roomElement.GetDefaultMountingHeight();
                }

                // The wall distance is always reset on a side face, even at a portal, unlike
                // ApplyPlacement.
                roomElement.DistanceY = roomElement.GetDefaultWallDistance();


                if (roomElement is RoomObject)
                {
                    //Производим определение положения точки относительно примыкающей поверхности.
                    SnapToSurface((RoomObject)roomElement, ((SideFaceConnector)(roomElement.Connector)).Face.Surface);
                    // The sanitary offset is based on the height that SnapToSurface may have
                    // raised.
                    if (makeLocationCorection)
                        roomElement.GlobalMountingHeight += GetSanitaryMountingOffset(roomElement, roomElement.GlobalMountingHeight);
                }
            }
        }

        /// <summary>
        /// Учитывает толщину облицовки примыкающей поверхности и пола при расположении объекта.
        /// </summary>
        /// <param name="roomObject"> Объект. </param>
        /// <param name="surface"> Примыкающая поверхность. </param>
        public static void SnapToSurface(RoomObject roomObject, Surface surface)
        {
            // The middle of the object's front edge, (width/2, 0) in its own 2D frame, at its
            // mounting height, is the point used to sample cladding thickness.
            Point2D frontPoint = roomObject.GetMatrix2D().Transform(new Point2D(roomObject.Width / 2, 0));
            Point3D objectPoint = new Point3D(frontPoint.X, frontPoint.Y, roomObject.GlobalMountingHeight);

            //Толщина облицовки стены
            Point2D surfacePoint = surface.Project(objectPoint);
            // Wall cladding is added to DistanceY only where the projected point lies in the
            // surface's main region and a thickness is defined.
            if (surface.MainRegion.Area.Contains(surfacePoint))
            {
                double wallThickness = surface.GetThickness(surfacePoint, false);
                if (!double.IsNaN(wallThickness))
                    roomObject.DistanceY += wallThickness;
            }

            //Толщина облицовки пола
            Surface floorSurface = surface.Room.Floor.Surface;
            // Projects the sample point onto the floor surface and back into 3D, to test whether
            // the object sits on the floor.
            Point2D floorPoint = floorSurface.ProjectLocal(objectPoint);
            Point3D floorPoint3D = floorSurface.TransformTo3D(floorPoint);
            // Floor cladding counts when the object is within 1 unit of the floor, or below height
            // 0. Floor thickness then raises the mounting height.
            if (floorPoint3D.Distance(objectPoint) < 1 || roomObject.GlobalMountingHeight < 0)
            {
                double floorThickness = floorSurface.GetThickness(floorPoint, false);
                if (!double.IsNaN(floorThickness))
                {
                    SanitaryObjectType objectType = roomObject.SanitaryObject?.GetObjectType();
                    // Objects of type ID 505007u skip the floor thickness unless they are below
                    // height 0. Objects without a sanitary type always get it.
                    if (objectType == null || objectType.ObjectTypeID != 505007u || roomObject.GlobalMountingHeight < 0)
                        roomObject.MountingHeight += floorThickness;
                }
            }
        }

        /// <summary>
        /// Overload for callers that need only the yes/no answer and not the aperture itself.
        /// </summary>
        private static bool GetAperture(RoomElement element, Point2D point, Construction face)
        {
            Aperture aperture;
            return GetAperture(element, point, face, out aperture);
        }

        /// <summary>
        /// True only for room objects whose default height is not strictly between 1 and 1000,
        /// whose category is furniture, installation system, radiator or unknown, and whose point
        /// falls in a door, indent or window portal of the construction.
        /// </summary>
        private static bool GetAperture(RoomElement element, Point2D point, Construction face, out Aperture aperture)
        {
            aperture = null;

            RoomObject obj = element as RoomObject;
            if (obj == null)
                return false;
            var mountingH = element.GetDefaultMountingHeight();
            // A default height of 500 returns false. A default of 0 or 1200 continues to the
            // category and portal checks.
            if (mountingH > 1 && mountingH < 1000)
                return false;

            // A missing link anywhere in the chain leaves objType null, which passes the category
            // filter.
            var objType = obj.SanitaryObject?.GetObjectType()?.SubCategory?.Category?.Type;
            if (objType.HasValue && objType != SanitaryCategoryTypes.Furniture
                   && objType != SanitaryCategoryTypes.InstallationSystem
                   && objType != SanitaryCategoryTypes.Radiator)
                return false;

            foreach (Aperture ap in face.Apertures)
            {
                if (ap.Type == ApertureTypes.DoorPortal || ap.Type == ApertureTypes.IndentPortal || ap.Type == ApertureTypes.WindowPortal)
                {
                    // The first portal whose ground shape contains the point is returned through
                    // the out parameter.
                    if (ap.ShapeOnGround.Contains(point))
                    {
                        aperture = ap;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns a location in face coordinates. For a socket it is the negated pin location, or
        /// half width and half height when there is no pin. For a side face it is the element
        /// centred on the point and kept inside the face bounds. Otherwise it returns NaN.
        /// </summary>
        private static Point3D FindFreeElementLocation(RoomElement roomElement, Point2D position, Pin pin = null)
        {
            if (roomElement.Connector is SocketConnector)
            {
                RoomObject roomObject = roomElement as RoomObject;
                // An explicit pin takes precedence over the object's own pin.
                Pin objectPin = pin ?? roomObject.Pin;
                if (objectPin != null)
                {
                    Point3D location = objectPin.Location;
                    return new Point3D(-location.X, -location.Y, -location.Z);
                }
                return new Point3D(-roomElement.Width / 2, -roomElement.Height / 2, 0);
            }
            var sideFaceConnector = roomElement.Connector as SideFaceConnector;
            if (sideFaceConnector == null)
                return Point3D.NaN;

            // The bounds cover the fill region plus the full area when that exists, so placement
            // may use the whole face.
            MainRegion mainRegion = sideFaceConnector.Face.Surface.MainRegion;
            Area wall = mainRegion.FillRegion.Area.Clone();
            if (mainRegion.FullArea != null)
                wall.Add(mainRegion.FullArea);
            Rectangle2D wallBound = wall.GetBounds();

            double width = roomElement.Width;
            double height = roomElement.Height;
            // Centres the element on the point, then clamps it. With bounds X 0..3000, width 600
            // and point X 2900, the start is 2600, and 2600 + 600 > 3000 gives 2400.
            var location2D = new Point2D(position.X - width / 2, position.Y - height / 2);

            //X
            if (location2D.X < wallBound.MinX)
                location2D.X = wallBound.MinX;
            if (location2D.X + width > wallBound.MaxX)
                location2D.X = wallBound.MaxX - width;

            //Y
            if (location2D.Y < wallBound.MinY)
                location2D.Y = wallBound.MinY;
            if (location2D.Y + height > wallBound.MaxY)
                location2D.Y = wallBound.MaxY - height;

            // The face's 2D vertical axis maps to Z, and Y is 0, meaning flush with the face.
            return new Point3D(location2D.X, 0, location2D.Y);
        }

        /// <summary>
        /// Находит ближайший коннектор к точке указанного элемента примыкания.
        /// </summary>
        /// <param name="constructionFace"> Грань. </param>
        /// <param name="point"> Точка. </param>
        /// <param name="pin"> Отвес для точки </param>
        public static AbstractConnector FindConnectorOnFace(ConstructionFace constructionFace, Point2D point, Pin pin)
        {
            // Returns null for a null face without clearing BackObjects.
            if (constructionFace == null) return null;

            // The search is limited to connectors on the given face.
            AbstractConnector result = Priteza.Framework.UI.Auxiliary.FaceShell.GetNearestConnector(constructionFace, point, pin);
            ToolManager.BackObjects.Clear();

            // Side-face and socket connectors add their face or socket. Top-face connectors
            // contribute only their parent here, unlike SetBackObjects.
            if (result != null)
            {
                if (result is SideFaceConnector)
                    ToolManager.BackObjects.Add(((SideFaceConnector)result).Face);
                else if (result is SocketConnector)
                    ToolManager.BackObjects.Add(((SocketConnector)result).Socket);

                if (result.Parent != null)
                    ToolManager.BackObjects.Add((result.Parent));
            }

            return result;
        }

        /// <summary>
        /// Возвращает список зависимых рёбер заданного объекта.
        /// </summary>
        public static EdgeCollection GetDependEdges2(object obj, ChangeAspect changeAspect)
        {
            // Takes the dependent edges for the given change aspect from the object's shell.
            return ObjectShellFactory.GetShell(obj).GetDependEdges(changeAspect);
        }

        /// <summary>
        /// Создает команду удаления рёбер, зависимых от заданного объекта.
        /// </summary>
        /// <param name="obj"></param>
        public static Command CreateRemoveEdgesCommand(object obj)
        {
            // No dependent edges means no command at all.
            EdgeCollection edges = GetDependEdges2(obj, ChangeAspect.Dependents);
            if (edges.Count == 0)
                return DoNothing;

            CumulativeCommand endCommand = new CumulativeCommand("! Remove edges");

            foreach (Edge e in edges)
            {
                // An edge without a room cannot be removed by command, so it is taken directly out
                // of the construction's room edge manager when present there. This change is
                // outside the returned command.
                if (e.Room == null)
                {
                    Construction cons = obj as Construction;
                    if (cons != null && cons.Room != null && cons.Room.EdgeManager.Edges.Contains(e))
                        cons.Room.EdgeManager.Edges.Remove(e);
                }
                else
                    endCommand.Insert(new RemoveEdgeCommand(e).BuildCommand(e.Room));
            }

            return endCommand;
        }

        /// <summary>
        /// Finds a mural that covers the object's centre from above. The variable objBottomZ holds
        /// mounting height plus height, and the first matching mural in room order is returned.
        /// </summary>
        public static Mural FindMuralAboveObject(RoomObject roomObject)
        {
            double objBottomZ = roomObject.GlobalMountingHeight + roomObject.Height;
            Point2D objPoint = roomObject.GetShapeOnGround().GetBounds().Center;

            //Определяем, какая из плоскостей огужнения находится над точкой расположения объекта
            foreach (Mural mural in roomObject.Room.Murals)
            {
                // Murals taller than 1500 are ignored.
                if (mural.Height > 1500)
                    continue;

                // Murals whose top is below objBottomZ are skipped.
                if (mural.GlobalMountingHeight + mural.Height < objBottomZ)
                    continue;

                // Matches when the mural starts below objBottomZ or within 50 of it. With
                // objBottomZ 850, a mural at 870 (difference 20) matches, and one at 950 does not.
                if (mural.GlobalMountingHeight < objBottomZ | Math.Abs(mural.GlobalMountingHeight - objBottomZ) < 50)
                {
                    if (mural.GetShapeOnGround().Contains(objPoint))
                    {
                        return mural;
                    }
                }
            }

            return null;
        }

        #endregion
        #region Вспомогательные методы.

        /// <summary>
        /// Повторно выделяет текущий объект помещения в зависимости от режима работы.
        /// </summary>
        protected void EditCurrentWorkObject()
        {
            // In top face mode the current mural is selected again. When there is none, the
            // room-mode check below still runs.
            if (Get.UIManager.WorkMode == WorkModes.FaceModeTop)
            {
                Mural currentMural = EffectiveRoom.CurrentMural;

                if (currentMural != null)
                {
                    SetCurrentMural(currentMural);
                    return;
                }
            }
            // In room modes the current room object is selected again, which also clears the mural
            // selection.
            if (Get.UIManager.WorkMode == WorkModes.RoomMode || Get.UIManager.WorkMode == WorkModes.RoomModeSpace)
            {
                RoomObject roomObject = EffectiveRoom.CurrentRoomObject;

                if (roomObject != null)
                {
                    SetCurrentRoomObject(roomObject);
                }
            }
        }

        protected void SetupGroupLocation(GroupObject group)
        {
            // Sets up the group's own location first and then recurses into parent groups, so
            // nested groups are updated from the inside out.
            group.SetupLocation(false);

            if (group.Group != null)
                SetupGroupLocation(group.Group);
        }
        #endregion
    }
}
