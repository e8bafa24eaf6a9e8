/*
 * Models one room of a level: its ceiling, floor, murals, room objects, group objects, wall faces,
 * every face and an edge manager. Alongside the typed collections it keeps one combined ordered
 * list of elements, updated by handlers on the collections' Added, Removed, Cleared, SetByIndex
 * and ExchangeElement events. Selection state is spread out: setting the current face, wall face,
 * mural or region writes into the face collections and, for wall faces, into the parent Level. The
 * room's outline comes from its wall faces, and area and perimeter are derived from it and the
 * floor. Binary serialization and deep cloning both rebuild the combined list and subscribe the
 * handlers again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;

namespace Priteza.Datamodel.Architect
{
    [Serializable()]
    public class Room : AbstractChild
    {
        // ------------------------ Collections of elements -------------------------------
        private readonly RoomElementCollection m_sortedElements;

        private readonly RoomCeil m_ceil;
        private readonly RoomFloor m_floor;
        private readonly RoomObjectCollection m_roomObjects;
        private readonly MuralCollection m_murals;
        private readonly GroupObjectCollection m_groupObjects;
        private readonly EdgeManager m_edgeManager;
        /// <summary>
        /// Holds only the wall faces; CurrentWallFace and Perimeter treat every entry as a
        /// WallFace. m_faces is the wider set that CurrentFace and the surface helpers use.
        /// </summary>
        private readonly FaceCollection m_wallFaces = new FaceCollection();
        private readonly FaceCollection m_faces = new FaceCollection();

        /// <summary>
        /// Cached lazily by the CurrentMuralFace getter and left out of serialization, so a
        /// deserialized or cloned room starts with no cached mural face.
        /// </summary>
        [NonSerialized()]
        private ConstructionFace m_currentMuralFace;

        /// <summary>
        /// Invoked by the CurrentRegion setter with the old region and the new one, before the new
        /// region is applied.
        /// </summary>
        public CurrentObjectChangeHandler CurrentObjectChangeEvent;

        public Room()
        {
            m_ceil = new RoomCeil( this );
            m_floor = new RoomFloor( this );
            m_murals = new MuralCollection( this );
            m_roomObjects = new RoomObjectCollection( this );
            m_groupObjects = new GroupObjectCollection( this );
            m_edgeManager = new EdgeManager( this );

            // Ties the floor's top face and the ceiling's bottom face back to this room. The
            // collections above were given the room through their constructors.
            m_floor.TopFace.SetRoom( this );
            m_ceil.BottomFace.SetRoom( this );
            m_sortedElements = new RoomElementCollection();

            // Subscribing happens last, after every collection exists, so the handlers never see a
            // partly built room.
            SubscribeToElementsCollectionsEvents();
        }

        private void SubscribeToElementsCollectionsEvents()
        {
            m_murals.Added += OnElementAdded;
            m_murals.Removed += OnElementRemoved;
            m_murals.Cleared += OnElementsCleared<Mural>;
            m_murals.SetByIndex += OnElementChangedByIndex;

            m_roomObjects.Added += OnElementAdded;
            m_roomObjects.Removed += OnElementRemoved;
            m_roomObjects.Cleared += OnElementsCleared<RoomObject>;
            m_roomObjects.SetByIndex += OnElementChangedByIndex;
            m_roomObjects.ExchangeElement += OnExchangeElement;

            m_groupObjects.Added += OnElementAdded;
            m_groupObjects.Removed += OnElementRemoved;
            m_groupObjects.Cleared += OnElementsCleared<GroupObject>;
            m_groupObjects.SetByIndex += OnElementChangedByIndex;
        }


        // ------------------------ End of collections of elements -------------------------------

        public ReadOnlyCollection<RoomElement> SortedElements
        {
            get { return m_sortedElements.AsReadOnly(); }
        }

        /// <summary>
        /// Moves an element already in the combined order to newIndex. The typed collections are
        /// left untouched.
        /// </summary>
        public void ChangeElementIndexInSortedCollection(RoomElement element, int newIndex)
        {
            m_sortedElements.ChangeElementIndexInSortedCollection(element, newIndex);
        }

        /// <summary>
        /// Decides where a newly added element goes in the combined order. Most elements are put at
        /// the front (index 0). A top-level group (no parent Group) goes at the lowest index held
        /// by any of its children, so it lands just before them. Example: children at positions 3
        /// and 1 give min 1, and the group is inserted at 1, pushing both children back.
        /// </summary>
        private void OnElementAdded(RoomElement element)
        {
            int index = 0;
            if (element is GroupObject && element.Group == null)
            {
                int? min = null;
                foreach (var child in (element as GroupObject).Children)
                {
                    if (child is RoomElement roomElement)
                    {
                        int i = m_sortedElements.IndexOf(roomElement);
                        // The first child sets min even when it isn't in the list: its -1 becomes
                        // 0. Later children lower min only when they are actually found.
                        if (min == null)
                        {
                            if (i == -1)
                            {
                                i = 0;
                            }

                            min = i;
                        }
                        else if (i < min.GetValueOrDefault() && min != null && i != -1)
                        {
                            min = i;
                        }
                    }
                }

                if (min != null)
                {
                    index = min.Value;
                }

                // With min null the lifted comparison is false, so a group with no RoomElement
                // children stays at index 0. Otherwise the index is clamped to the last slot.
                if (min >= m_sortedElements.Count && m_sortedElements.Count > 0)
                {
                    index = m_sortedElements.Count - 1;
                }
            }

            m_sortedElements.Insert(index, element);
        }

        private void OnElementRemoved(RoomElement element)
        {
            m_sortedElements.Remove(element);
        }

        /// <summary>
        /// Replacing an element in a typed collection keeps its slot in the combined order: the new
        /// value goes where the old one was.
        /// </summary>
        private void OnElementChangedByIndex(int index, RoomElement oldvalue, RoomElement newvalue)
        {
            int oldIndex = m_sortedElements.IndexOf(oldvalue);
            m_sortedElements.Remove(oldvalue);
            m_sortedElements.Insert(oldIndex, newvalue);
        }

        /// <summary>
        /// The index comes from the collection that raised ExchangeElement and is used as is in the
        /// combined list.
        /// </summary>
        private void OnExchangeElement(int index, RoomObject newValue)
        {
            m_sortedElements.Insert(index, newValue);
        }

        /// <summary>
        /// Clearing one typed collection removes only the entries of type T from the combined
        /// order. The entries are gathered first and removed in a second pass, so the list isn't
        /// changed while it is being enumerated.
        /// </summary>
        private void OnElementsCleared<T>()
        {
            RoomElementCollection removeList = new RoomElementCollection();
            foreach (var element in m_sortedElements)
            {
                if (element is T)
                {
                    removeList.Add(element);
                }
            }

            foreach (var element in removeList)
            {
                m_sortedElements.Remove(element);
            }
        }



        public RoomCeil Ceil
        {
            get { return m_ceil; }
        }

        public RoomFloor Floor
        {
            get { return m_floor; }
        }

        public Level Level
        {
            get { return (Level)Parent; }
        }

        public RoomObjectCollection RoomObjects
        {
            get { return m_roomObjects; }
        }

        public MuralCollection Murals
        {
            get { return m_murals; }
        }

        /// <summary>
        /// Highest Wall in Level
        /// </summary>
        public double Height
        {
            // This is the maximum over every wall of the parent level, not only this room's walls.
            // With no walls, Enumerable.Max throws instead of returning zero.
            get { return Level.Walls.Max(x => x.Height); }
        }

        public GroupObjectCollection GroupObjects
        {
            get { return m_groupObjects; }
        }

        /// <summary>
        /// Leaves out faces with no Construction. IterateSurfaces below yields the surface of every
        /// face with no filter.
        /// </summary>
        public List<Surface> AllSurfaces
        {
            get
            {
                List<Surface> builder = new List<Surface>();
                foreach (ConstructionFace face in Faces)
                {
                    if (face.Construction != null)
                    {
                        builder.Add(face.Surface);
                    }
                }

                return builder;
            }
        }

        public IEnumerable<Surface> IterateSurfaces()
        {
            return Faces.Select(face => face.Surface);
        }

        public FaceCollection WallFaces
        {
            get { return m_wallFaces; }
        }

        public FaceCollection Faces
        {
            get { return m_faces; }
        }

        public EdgeManager EdgeManager
        {
            get { return m_edgeManager; }
        }

        public double Square
        {
            // The floor's main-region area is scaled by 0.0001 and rounded to two decimals.
            // Example: an area of 123456 becomes 12.3456 and then 12.35.
            get { return Math.Round(RingTools.CalculateShapeArea(Floor.Surface.MainRegion.Area) * 0.0001, 2); }
        }

        public double Perimeter
        {
            // Cast throws InvalidCastException if any entry in WallFaces isn't a WallFace.
            get { return WallFaces.Cast<WallFace>().Sum(face => face.Length); }
        }

        public Area GetShape()
        {
            return new Area(GetGeneralPath());
        }

        /// <summary>
        /// Traces the room outline from the wall faces in collection order, connecting each piece
        /// to the one before.
        /// </summary>
        public GeneralPath GetGeneralPath()
        {
            GeneralPath path = new GeneralPath();
            // A single wall can't enclose an area. The path goes start to end, then shifts by half
            // the negated Normal() of the wall vector and comes back parallel, giving a closed
            // quadrilateral: start, end, end+v, start+v.
            if (WallFaces.Count == 1)
            {
                path.Append(WallFaces[0].Shape, true);
                Point2D p = WallFaces[0].StartPoint;
                Point2D p1 = WallFaces[0].EndPoint;
                Vector2D v = p1 - p;
                v = -v.Normal() / 2;
                Point2D newP = p1 + v;
                path.Append(new Line2D(p1, newP), true);
                Point2D newP1 = p + v;
                path.Append(new Line2D(newP, newP1), true);
                path.ClosePath();
            }
            else
            {
                // Coordinates are rounded to 9 decimal places so that endpoints computed
                // separately on neighbouring faces compare equal when the pieces are joined.
                int precision = 9;
                foreach (WallFace face in WallFaces)
                {
                    if (face.Shape is Arc2D arc)
                    {
                        GeneralPath badPath = new GeneralPath();
                        Arc2D arc2D = arc;
                        badPath.Append(arc2D, true);

                        // An arc is first flattened into a temporary path. The first coordinate
                        // pair in the returned array is rounded, and the path's last point is
                        // rounded through SetLastPointCoords. If there isn't a full x,y pair, the
                        // raw arc is appended instead.
                        double[] pointCoords = badPath.GetPointCoords();
                        int coordsCount = badPath.GetNumCoords();

                        if (coordsCount > 1)
                        {
                            pointCoords[0] = Math.Round(pointCoords[0], precision);
                            pointCoords[1] = Math.Round(pointCoords[1], precision);
                            badPath.SetLastPointCoords
                                (Math.Round(pointCoords[coordsCount - 2], precision),
                                Math.Round(pointCoords[coordsCount - 1], precision));

                            path.Append(badPath, true);
                        }
                        else
                        {
                            path.Append(face.Shape, true);
                        }
                    }
                    else
                    {
                        Line2D line = null;
                        Point2D startPoint = new Point2D
                            (Math.Round(face.StartPoint.X, precision),
                             Math.Round(face.StartPoint.Y, precision));
                        Point2D endPoint = new Point2D
                            (Math.Round(face.EndPoint.X, precision),
                             Math.Round(face.EndPoint.Y, precision));
                        // Back-side faces run from start to end and front-side faces are reversed,
                        // so lines taken from either side of a wall join head to tail.
                        if (face.Type == ConstructionFaceType.BackSide)
                        {
                            line = new Line2D(startPoint, endPoint);
                        }
                        else if (face.Type == ConstructionFaceType.FrontSide)
                        {
                            line = new Line2D(endPoint, startPoint);
                        }

                        path.Append(line, true);
                    }
                }
            }

            return path;
        }

        public WallFace CurrentWallFace
        {
            get { return (WallFace)WallFaces.Current; }
            // The value must not be null, since its Wall is read. It becomes current in both face
            // collections and makes its wall the level's current wall.
            set
            {
                WallFaces.Current = value;
                Faces.Current = value;
                Level.CurrentWall = value.Wall;
            }
        }

        public ConstructionFace CurrentMuralFace
        {
            // A cached face is reused while it still belongs to a construction. Otherwise it falls
            // back to the first face of the current mural that has a Room. Vertical and
            // roof-corner murals never give a mural face here. If no face has a room, the cached
            // value is returned unchanged.
            get
            {
                if (m_currentMuralFace != null && m_currentMuralFace.Construction != null)
                {
                    return m_currentMuralFace;
                }

                if (CurrentMural == null || CurrentMural.Faces.Count == 0)
                {
                    return null;
                }

                if (CurrentMural is VerticalMural || CurrentMural is RoofCornerMural)
                {
                    return null;
                }

                foreach (ConstructionFace face in CurrentMural.Faces)
                {
                    if (face.Room != null)
                    {
                        m_currentMuralFace = face;
                        break;
                    }
                }

                return m_currentMuralFace;
            }
            set
            {
                // A non-null face is accepted only when its Type holds every Side flag and its
                // construction isn't a vertical or roof-corner mural. Otherwise the call is
                // ignored silently. Null always clears the cache.
                if (value != null)
                {
                    if ((value.Type & ConstructionFaceType.Side) != ConstructionFaceType.Side)
                    {
                        return;
                    }

                    if (value.Construction is VerticalMural || value.Construction is RoofCornerMural)
                    {
                        return;
                    }
                }

                m_currentMuralFace = value;
            }
        }

        public Mural CurrentMural
        {
            get { return Murals.Current; }
            // Choosing a mural or a room object clears CurrentGroupObject, so at most one of these
            // reads as the focus after a setter runs.
            set
            {
                Murals.Current = value;
                CurrentGroupObject = null;
            }
        }

        public RoomObject CurrentRoomObject
        {
            get { return RoomObjects.Current; }
            set
            {
                RoomObjects.Current = value;
                CurrentGroupObject = null;
            }
        }

        public GroupObject CurrentGroupObject { get; set; }


        public ConstructionFace CurrentFace
        {
            get { return Faces.Current; }
            // Wall faces go through CurrentWallFace so the level's current wall follows. Other
            // faces are ignored unless they are in Faces. A face whose construction is a mural
            // also becomes the mural face, subject to that setter's filters.
            set
            {
                if (value is WallFace face)
                {
                    CurrentWallFace = face;
                    return;
                }

                if (!Faces.Contains(value))
                {
                    return;
                }

                Faces.Current = value;

                if (value.Construction is Mural)
                {
                    CurrentMuralFace = value;
                }
            }
        }

        /// <summary>
        /// Именно та поверхность в комнате, которую мы видим, если стены нет - синоним CurrentFace
        /// </summary>
        public ConstructionFace CurrentVisibleFace
        {
            get
            {
                ConstructionFace face = CurrentFace;
                if (face == null)
                {
                    return null;
                }

                // When the face's main region is slaved to a master region, the visible face is
                // the face of the master surface's construction whose surface is that master
                // surface. This can be null if no such face exists.
                MainRegion masterRegion = face.Surface.MainRegion.MasterRegion;

                if (masterRegion != null)
                {
                    return masterRegion.Surface.Construction.Faces.FirstOrDefault(face2 => face2.Surface == masterRegion.Surface);
                }

                return face;
            }
        }

        public HalfAperture CurrentHalfAperture
        {
            get
            {
                Aperture apertureLocal = Level.CurrentAperture;
                return apertureLocal == null ? null : apertureLocal.CurrentHalf;
            }
        }


        // Диалоги выбора сокетов режима "прилипания" начинают выбор
        // объекта с родителя изделия, которые и подсвечиваются
        public void SetParentFaceAsCurrent(RoomElement obj)
        {
            // Only side-face connectors point at a face. The TopFaceConnector test excludes that
            // type even though it passes the SideFaceConnector test. The face must also belong to
            // this room.
            if ((obj.Connector is SideFaceConnector) &&
                !(obj.Connector is TopFaceConnector))
            {
                ConstructionFace face = ((SideFaceConnector)obj.Connector).Face;
                if ((face != null) && Faces.Contains(face))
                {
                    CurrentFace = face;
                }
            }
            else if (obj.Connector is GroupConnector)
            {
                // For grouped objects the lookup climbs to the parent group and repeats, until a
                // side-face connector or some other connector type is reached.
                SetParentFaceAsCurrent(obj.Group);
            }
        }

        public global::Priteza.Datamodel.Regions.Region CurrentRegion
        {
            get
            {
                ConstructionFace currentFace = CurrentFace;
                if (currentFace != null)
                {
                    return currentFace.Surface.MainRegion.CurrentRegion;
                }

                return null;
            }
            set
            {
                // The handler receives the region current before the change, read through the
                // getter, and the requested one. It fires even when the value is null or has no
                // surface and nothing else changes.
                if (CurrentObjectChangeEvent != null)
                {
                    CurrentObjectChangeEvent(CurrentRegion, value);
                }

                if (value?.Surface != null)
                {
                    // The region's face is made current first. The region is then stored on the
                    // main region of whatever CurrentFace holds afterwards.
                    CurrentFace = value.Surface.Face;
                    if (CurrentFace != null)
                    {
                        CurrentFace.Surface.MainRegion.CurrentRegion = value;
                    }
                }
            }
        }

        /// <summary>
        /// Runs when the room is attached to its parent. The floor takes the level's connector, and
        /// the floor and ceiling each get an empty TexturedRegion fill if they have none, so later
        /// code can read FillRegion on both.
        /// </summary>
        protected override void OnAdd()
        {
            base.OnAdd();
            Floor.Connector = Level.Connector;
            if (Floor.Surface.MainRegion.FillRegion == null)
            {
                Floor.Surface.MainRegion.FillRegion = new TexturedRegion();
            }

            if (Ceil.Surface.MainRegion.FillRegion == null)
            {
                Ceil.Surface.MainRegion.FillRegion = new TexturedRegion();
            }
        }

        /// <summary>
        /// A half aperture shared by several faces is listed once, in order of first appearance.
        /// The Contains check makes this quadratic in the count.
        /// </summary>
        public List<HalfAperture> GetHalfsApertures()
        {
            List<HalfAperture> list = new List<HalfAperture>();
            foreach (ConstructionFace face in Faces)
            {
                foreach (HalfAperture item in face.HalfsApertures)
                {
                    if (!(list.Contains(item)))
                    {
                        list.Add(item);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Membership is checked in the matching typed collection. A half aperture counts if its
        /// aperture is anywhere in the level, not just on this room. Other element types give
        /// false.
        /// </summary>
        public bool Contains(RoomElement element)
        {
            if (element is Mural mural)
            {
                return Murals.Contains(mural);
            }

            if (element is RoomObject obj)
            {
                return RoomObjects.Contains(obj);
            }

            if (element is GroupObject groupObject)
            {
                return GroupObjects.Contains(groupObject);
            }

            if (element is HalfAperture aperture)
            {
                return Level.Apertures.Contains(aperture.Aperture);
            }

            return false;
        }

        public Room Clone()
        {
            // Selection updates are blocked during cloning and the level is detached from its
            // building while DeepClone runs. The level is added back afterwards with Levels.Add.
            // The static DisconnectObjectsBeforeCloning flag is set to false here and stays false
            // after the call.
            SelectionChangeUpdator.Blocked = true;

            Building building = Level.Building;

            Level.Building.Levels.Remove(Level);
            RoomElement.DisconnectObjectsBeforeCloning = false;
            Room newRoom = (Room)DeepClone();
            building.Levels.Add(Level);

            SelectionChangeUpdator.Blocked = false;

            return newRoom;
        }

        /// <summary>
        /// Создает копию объекта комнаты.
        /// </summary>
        /// <param name="map"> Словарь клонированных объектов.</param>
        /// <returns>Возвращает копию объекта комнаты. </returns>
        public Room Clone(IDictionary<DeepCloneable, DeepCloneable> map)
        {
            // Same sequence as Clone(), but wall-tile board regions are synchronized before
            // copying. The caller's map collects every original-to-clone pair made on the way.
            SelectionChangeUpdator.Blocked = true;

            Building building = Level.Building;

            Level.Building.Levels.Remove(Level);
            RoomElement.DisconnectObjectsBeforeCloning = false;
            //Находим все панели для которых необходимо синхронизировать количество секций 
            SynchronizeBoards();
            //Создаем копию объекта комнаты
            Room newRoom = (Room)DeepClone(map);
            building.Levels.Add(Level);

            SelectionChangeUpdator.Blocked = false;

            return newRoom;
        }

        public Document.Document Document
        {
            get { return Level?.Document; }
        }

        public List<RoomElement> GetRoomElements()
        {
            // Order: murals, then room objects, then group objects. Grouped children appear both
            // inside their group and in their own collection.
            var returnedElements = Murals.Cast<RoomElement>().ToList();
            returnedElements.AddRange(RoomObjects);
            returnedElements.AddRange(GroupObjects);
            return returnedElements;
        }

        /// <summary>
        /// Gets only selected elements which parent group isn't selected
        /// </summary>
        /// <returns></returns>
        public List<RoomElement> GetSelectedElements()
        {
            // Room objects and murals are collected first. Any that sit inside a selected group
            // are then dropped, and the selected groups are appended. A snapshot copy is iterated,
            // so removing entries doesn't disturb the loop.
            var returnedElements = new List<RoomElement>();
            returnedElements.AddRange(RoomObjects.Selected);
            returnedElements.AddRange(Murals.Selected);

            if (GroupObjects.Selected.Any())
            {
                foreach (var element in new List<RoomElement>(returnedElements))
                {
                    foreach (var groupObject in GroupObjects.Selected)
                    {
                        if (groupObject.Contains(element))
                        {
                            returnedElements.Remove(element);
                            break;
                        }
                    }
                }

                returnedElements.AddRange(GroupObjects.Selected);
            }

            return returnedElements;
        }

        public List<RoomElement> GetAllChildElements()
        {
            var returnedElements = new List<RoomElement>();

            // Every group is flattened, but murals and room objects are flattened only when
            // ungrouped, since grouped ones are reached through their group.
            foreach (var groupObject in GroupObjects)
            {
                returnedElements.AddRange(groupObject.GetElementsFlat());
            }

            foreach (var mural in Murals)
            {
                if (mural.Group == null)
                {
                    returnedElements.AddRange(mural.GetElementsFlat());
                }
            }

            foreach (var roomObject in RoomObjects)
            {
                if (roomObject.Group == null)
                {
                    returnedElements.AddRange(roomObject.GetElementsFlat());
                }
            }

            // Removes later duplicates that share both InternalID and ID, keeping the first
            // occurrence. j is decremented after RemoveAt so the entry that shifts into slot j is
            // checked too. Example: [A, B, A'] with A' matching A becomes [A, B].
            for (int i = 0; i < returnedElements.Count - 1; i++)
            {
                for (int j = i + 1; j < returnedElements.Count; j++)
                {
                    if (returnedElements[i].InternalID == returnedElements[j].InternalID &&
                        returnedElements[i].ID == returnedElements[j].ID)
                    {
                        returnedElements.RemoveAt(j);
                        j--;
                    }
                }
            }

            return returnedElements;
        }

        /// <summary>
        /// Синхронизируем панели
        /// </summary>
        private void SynchronizeBoards()
        {
            //Проходимся по всем поверхностям
            foreach (Surface surface in AllSurfaces)
            {
                //Проходимся по всем регионам с панелью
                foreach (WallTileBoardRegion region in surface.MainRegion.RegionsInHiererhy.OfType<WallTileBoardRegion>())
                {
                    //Синхронизируем их
                    region.EnsureBoardSynchronized();
                }
            }
        }

        // ---------------------------- Сериализация и копирование -----------------------
        #region Сериализация и копирование

        protected Room(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The keys read here must match the ones written in GetObjectData.
            m_ceil = (RoomCeil)info.GetValue("m_ceil", typeof(RoomCeil));
            m_faces = (FaceCollection)info.GetValue("m_faces", typeof(FaceCollection));
            m_floor = (RoomFloor)info.GetValue("m_floor", typeof(RoomFloor));
            m_groupObjects = (GroupObjectCollection)info.GetValue("m_groupObjects", typeof(GroupObjectCollection));
            m_murals = (MuralCollection)info.GetValue("m_murals", typeof(MuralCollection));
            m_roomObjects = (RoomObjectCollection)info.GetValue("m_roomObjects", typeof(RoomObjectCollection));
            m_wallFaces = (FaceCollection)info.GetValue("m_wallFaces", typeof(FaceCollection));

            try
            {
                // When the stream has no m_edgeManager entry, GetValue throws
                // SerializationException and a fresh, empty edge manager is made instead.
                m_edgeManager = (EdgeManager)info.GetValue("m_edgeManager", typeof(EdgeManager));
            }
            catch (SerializationException)
            {
                m_edgeManager = new EdgeManager(this);
            }

            // Handlers are attached again because delegates on the collections aren't restored
            // from the stream the way the constructor sets them.
            SubscribeToElementsCollectionsEvents();
            // Восстановление сортировки
            SerializationInfoEx infoEx = new SerializationInfoEx(info);
            m_sortedElements = infoEx.GetValue("m_sortedElements", (RoomElementCollection)null);
            // A null value means the stream has no stored order. A default order is then built:
            // groups, then room objects, then murals.
            if (m_sortedElements == null)
            {
                m_sortedElements = new RoomElementCollection();
                m_sortedElements.AddRange(m_groupObjects);
                m_sortedElements.AddRange(m_roomObjects);
                m_sortedElements.AddRange(m_murals);
            }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("m_ceil", m_ceil);
            info.AddValue("m_faces", m_faces);
            info.AddValue("m_floor", m_floor);
            info.AddValue("m_groupObjects", m_groupObjects);
            info.AddValue("m_murals", m_murals);
            info.AddValue("m_roomObjects", m_roomObjects);
            info.AddValue("m_wallFaces", m_wallFaces);
            info.AddValue("m_edgeManager", m_edgeManager);
            info.AddValue("m_sortedElements", m_sortedElements);
        }

        [System.Runtime.Serialization.OnDeserialized]
        internal void OnDeserializedMethod(StreamingContext context)
        {
            // Удаляем объекты, не заполнившие ссылку на недостающий Room, которая
            // может появиться, если объект в свое время был удален
            if (m_sortedElements != null)
                for (int i = m_sortedElements.Count - 1; i >= 0; i--)
                {
                    // Walks backwards so RemoveAt doesn't shift entries that haven't been checked
                    // yet.
                    if (m_sortedElements[i].Room == null)
                    {
                        m_sortedElements.RemoveAt(i);
                    }
                }
        }


        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            // Cloning goes through the private copy constructor, which receives the shared map.
            return new Room(this, mapDict);
        }

        /// <summary>
        /// Copies every collection through the same mapDict. The typed collections are filled with
        /// AddSilent, and the event handlers are attached only at the end. That way filling them
        /// doesn't touch m_sortedElements, which is rebuilt separately from the source's own order.
        /// </summary>
        private Room(Room s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            // Клонирование объектов комнаты
            m_ceil = (s.m_ceil != null) ? (RoomCeil)s.m_ceil.DeepClone(mapDict) : null;

            m_faces = new FaceCollection();
            foreach (ConstructionFace surface in s.m_faces)
            {
                m_faces.AddSilent((ConstructionFace)surface.DeepClone(mapDict));
            }

            m_floor = (s.m_floor != null) ? (RoomFloor)s.m_floor.DeepClone(mapDict) : null;

            m_groupObjects = new GroupObjectCollection(this);
            foreach (GroupObject groupObject in s.m_groupObjects)
            {
                m_groupObjects.AddSilent((GroupObject)groupObject.DeepClone(mapDict));
            }

            m_murals = new MuralCollection(this);
            foreach (Mural mural in s.m_murals)
            {
                m_murals.AddSilent((Mural)mural.DeepClone(mapDict));
            }

            m_roomObjects = new RoomObjectCollection(this);
            foreach (RoomObject roomObject in s.m_roomObjects)
            {
                m_roomObjects.AddSilent((RoomObject)roomObject.DeepClone(mapDict));
            }

            m_wallFaces = new FaceCollection();
            foreach (ConstructionFace face in s.m_wallFaces)
            {
                m_wallFaces.AddSilent((ConstructionFace)face.DeepClone(mapDict));
            }

            // The edge manager is copied only when m_copyEdges is set. Otherwise the clone gets a
            // new, empty one.
            m_edgeManager = m_copyEdges ? CopyIfNotNull(s.m_edgeManager, mapDict) : new EdgeManager(this);

            // Клонирование сортированного списка
            m_sortedElements = new RoomElementCollection();
            foreach (var element in s.m_sortedElements)
            {
                m_sortedElements.Add((RoomElement)element.DeepClone(mapDict));
            }

            SubscribeToElementsCollectionsEvents();
        }

        #endregion

        // ---------------------------- End of Сериализация и копирование ----------------
        public override string ToString()
        {
            // Writes a readable tree: groups first, then ungrouped murals and room objects, each
            // starting at depth 0 so grouped items print once, under their group.
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("--------------------------------");
            builder.AppendLine(base.ToString());

            foreach (GroupObject groupObject in GroupObjects)
            {
                builder.Append(groupObject.ToStringAdvanced(0));
            }

            foreach (Mural mural in Murals)
            {
                if (mural.Group == null)
                {
                    builder.Append(mural.ToStringAdvanced(0));
                }
            }

            foreach (RoomObject obj in RoomObjects)
            {
                if (obj.Group == null)
                {
                    builder.Append(obj.ToStringAdvanced(0));
                }
            }

            return builder.ToString();
        }

        public void SaveStructureToFile(string fileName)
        {
            // FileMode.Create overwrites any existing file. The writer is flushed before the
            // underlying stream is closed so the buffered text reaches the file.
            System.IO.FileStream stream = new System.IO.FileStream(fileName, System.IO.FileMode.Create);
            System.IO.StreamWriter writer = new System.IO.StreamWriter(stream);

            string text = ToString();

            writer.Write(text);
            writer.Flush();

            stream.Close();
        }
    }
}
