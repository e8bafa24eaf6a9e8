/*
 * Represents one storey. It owns collections of walls, rooms, wall knots, apertures and roof
 * dormers, plus a floor and a ceiling surface whose heights define the storey height, and a
 * connector that each added wall receives. The floor area is the union of the walls' ground shapes
 * and the rooms' floor areas. The ceiling area is that union minus the available roof-bevel
 * shapes, projected onto the ceiling plane, and UpdateBoundsShapes recomputes both. Current-item
 * properties delegate to the collections, ReplaceAperture swaps an aperture in whichever owner
 * holds it, and the serialization and clone constructors rebuild every field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Util;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect
{
    /// <summary>
    /// Уровень, состоит из комнат и стен
    /// </summary>
    [Serializable]
    public class Level : AbstractChild
    {
        private RoomCollection m_rooms;
        private WallCollection m_walls;
        private WallKnotCollection m_knots;
        private LevelCeil m_ceil;
        private LevelFloor m_floor;
        /// <summary>
        /// Shared with every wall added through AddWall.
        /// </summary>
        private AbstractConnector m_connector;

        #region Contructors

        /// <summary>
        /// Конструктор
        /// </summary>
        public Level()
            : this(0, 0)
        {
        }

        /// <summary>
        /// Created with no owner argument, unlike the wall, room and knot collections, which are
        /// bound to this level.
        /// </summary>
        private ApertureCollection m_apertures = new ApertureCollection();
        /// <summary>
        /// Readonly, yet still reassigned by the serialization and clone constructors, which C#
        /// allows in constructors.
        /// </summary>
        private readonly RoofDormerCollection m_roofDormers = new RoofDormerCollection();

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="floorHeight"></param>
        /// <param name="ceilHeight"></param>
        public Level(double floorHeight, double ceilHeight)
        {
            // The collections and both surfaces must exist before UpdateBoundsShapes runs, because
            // it reads Walls, Rooms, Floor and Ceil.
            m_walls = new WallCollection(this);
            m_rooms = new RoomCollection(this);
            m_knots = new WallKnotCollection(this);
            m_floor = new LevelFloor(this);
            m_ceil = new LevelCeil(this);
            // The floor plane sits at z = floorHeight and the ceiling plane at z = ceilHeight,
            // both spanned by the X and Y axes; the ceiling plane is given an extra true flag.
            Floor.PlaneSurface.Plane = new Plane(new Point3D(0, 0, floorHeight), Vector3D.OrtX, Vector3D.OrtY);
            Ceil.PlaneSurface.Plane = new Plane(new Point3D(0, 0, ceilHeight), Vector3D.OrtX, Vector3D.OrtY, true);
            // Created before any wall is added, so AddWall always has a connector to hand out.
            Connector = new LevelConnector(this);
            // With no walls or rooms yet, the floor and ceiling areas start out empty.
            UpdateBoundsShapes();
        }

        public Building Building
        {
            get { return Parent as Building; }
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="ceilHeight"></param>
        public Level(double ceilHeight)
            : this(0, ceilHeight)
        {
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Высота этажа
        /// </summary>
        public double Height
        {
            // Derived rather than stored: a floor at 0 and a ceiling at 2.8 give 2.8.
            get { return Ceil.MountingHeight - Floor.MountingHeight; }
            set
            {
                var pt = Ceil.PlaneSurface.Plane.BasePoint;
                // Only the ceiling moves: with the floor at 3.0 and a value of 2.7, the ceiling
                // base point goes to z = 5.7.
                pt.Z = Floor.MountingHeight + value;
                // The changed point is assigned back to the plane instead of relying on the point
                // read above being shared with it.
                Ceil.PlaneSurface.Plane.BasePoint = pt;
            }
        }

        /// <summary>
        /// Комнаты
        /// </summary>
        public RoomCollection Rooms
        {
            get { return m_rooms; }
        }

        /// <summary>
        /// Текущая комната
        /// </summary>
        public Room CurrentRoom
        {
            get { return Rooms.Current; }
            set { Rooms.Current = value; }
        }

        /// <summary>
        /// Все стены уровня
        /// </summary>
        public WallCollection Walls
        {
            get { return m_walls; }
        }

        /// <summary>
        /// Все узлы уровня
        /// </summary>
        public WallKnotCollection Knots
        {
            get { return m_knots; }
        }

        /// <summary>
        /// Потолок уровня
        /// </summary>
        public LevelCeil Ceil
        {
            get { return m_ceil; }
        }

        /// <summary>
        /// Пол уровня
        /// </summary>
        public LevelFloor Floor
        {
            get { return m_floor; }
        }

        /// <summary>
        /// Ограничевающий прямоугольник
        /// </summary>
        public Rectangle2D BoundingRectangle
        {
            get
            {
                // Null when the level has no walls or no rooms; callers such as LandArea skip such
                // levels.
                if (Walls.Count < 1) return null;
                if (Rooms.Count == 0)
                    return null;

                var areaWalls = new Area();
                foreach (var wall in Walls)
                {
                    // Walls without a ground shape are left out of the bounds.
                    var shapeOnGround = wall.GetShapeOnGround();
                    if (shapeOnGround == null)
                        continue;
                    areaWalls.Add(new Area(shapeOnGround.GetBounds()));
                }
                // With exactly one wall, the first room's floor area is added too, so the bounds
                // cover that room and not just the wall.
                if (Walls.Count == 1)
                    areaWalls.Add(Rooms[0].Floor.Area);
                return areaWalls.GetBounds();
            }
        }

        /// <summary>
        /// Spans only the wall start and end points, ignoring wall thickness; walls (0,0)-(5,0) and
        /// (5,0)-(5,4) give a rectangle from (0,0) to (5,4).
        /// </summary>
        public Rectangle2D GetInnerBounds()
        {
            if (Walls.Count == 0)
                return null;
            var rect = new Rectangle2D(Walls[0].StartPoint, Walls[0].EndPoint);
            for (var i = 1; i < Walls.Count; i++)
            {
                rect.Add(Walls[i].StartPoint);
                rect.Add(Walls[i].EndPoint);
            }

            return rect;
        }

        /// <summary>
        /// Текущая стена
        /// </summary>
        public Wall CurrentWall
        {
            get { return Walls.Current; }
            set { Walls.Current = value; }
        }

        /// <summary>
        /// Текущий узел
        /// </summary>
        public WallKnot CurrentKnot
        {
            get { return Knots.Current; }
            set { Knots.Current = value; }
        }

        /// <summary>
        /// Текущий проём
        /// </summary>
        public Aperture CurrentAperture
        {
            get { return Apertures.Current; }
            set
            {
                // Apertures.Current is assigned only when the value actually changes;
                // CurrentRoofDormer does the same for dormers.
                if (CurrentAperture == value) return;
                Apertures.Current = value;
            }
        }

        /// <summary>
        /// Текущее слуховое окно
        /// </summary>
        public RoofDormer CurrentRoofDormer
        {
            get { return RoofDormers.Current; }
            set
            {
                if (CurrentRoofDormer == value) return;
                RoofDormers.Current = value;
            }
        }

        public ApertureCollection Apertures
        {
            get { return m_apertures; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Обновляет физ размеры потолка
        /// </summary>
        public void UpdateBoundsShapes()
        {
            // The area starts empty and first collects everything standing on the floor.
            var area = new Area();

            foreach (var wall in Walls)
            {
                area.Add(wall.GetShapeOnGround());
            }

            foreach (var room in Rooms)
            {
                area.Add(room.Floor.Surface.MainRegion.FullArea);
            }

            // The floor receives a clone because the bevel subtraction below keeps modifying the
            // same area.
            Floor.PlaneSurface.MainRegion.FullArea = area.Clone();
            foreach (var wall in Walls)
            {
                var roofBevel = wall.RoofBevel;
                if (!roofBevel.IsAvailable)
                    continue;
                // Available roof bevels cut their large ground shape out of the ceiling, so the
                // ceiling does not extend under bevelled parts.
                area.Subtract(roofBevel.ShapeOnGroundLarge);
            }

            // The area is rebuilt from its cleaned shape before it is projected.
            area = new Area(area.CleanShape());

            // The cleaned area is projected from the floor plane onto the ceiling plane.
            Ceil.PlaneSurface.MainRegion.FullArea = Ceil.PlaneSurface.Project(area, Floor.PlaneSurface, true);
        }

        /// <summary>
        /// Текущая роспись
        /// </summary>
        public Mural CurrentMural
        {
            get
            {
                Room room = CurrentRoom;
                if (room == null) return null;
                return room.Murals.Current;
            }
            set
            {
                // The first room containing the mural becomes the current room before the mural is
                // made current in it; if no room contains the value, nothing changes.
                foreach (Room room in Rooms)
                {
                    if (!room.Murals.Contains(value)) continue;
                    CurrentRoom = room;
                    room.Murals.Current = value;
                    break;
                }
            }
        }

        /// <summary>
        /// Добавляет стену на уровень
        /// </summary>
        /// <param name="wall"></param>
        public void AddWall(Wall wall)
        {
            // The level's connector is set on the wall before the wall joins the collection.
            wall.Connector = Connector;
            Walls.Add(wall);
            // Knots shared by walls are added once: two walls meeting at one point contribute
            // three knots in total.
            if (!Knots.Contains(wall.StartKnot))
                Knots.Add(wall.StartKnot);
            if (!Knots.Contains(wall.EndKnot))
                Knots.Add(wall.EndKnot);
        }

        public AbstractConnector Connector
        {
            get { return m_connector; }
            set { m_connector = value; }
        }

        /// <summary>
        /// Searches the owners on each wall in turn: wall apertures, then apertures on the wall's
        /// roof bevel, then apertures on the bevel's dormers; murals in all rooms are searched
        /// after every wall. The first match is replaced, and if none is found an Exception is
        /// thrown.
        /// </summary>
        public void ReplaceAperture(Aperture oldAperture, Aperture newAperture)
        {
            foreach (var wall in Walls)
            {
                if (wall.Apertures.Contains(oldAperture))
                {
                    ReplaceAperture_(oldAperture, newAperture, wall);
                    return;
                }

                if (wall.RoofBevel.Apertures.Contains(oldAperture))
                {
                    ReplaceAperture_(oldAperture, newAperture, wall.RoofBevel);
                    return;
                }

                foreach (var roofDormer in wall.RoofBevel.RoofDormers)
                {
                    if (roofDormer.Apertures.Contains(oldAperture))
                    {
                        ReplaceAperture_(oldAperture, newAperture, roofDormer);
                        return;
                    }
                }
            }

            foreach (var room in Rooms)
                foreach (var mural in room.Murals)
                    if (mural.Apertures.Contains(oldAperture))
                    {
                        ReplaceAperture_(oldAperture, newAperture, mural as IAperturable);
                        return;
                    }

            throw new Exception("OldAperture don't found on the level");
        }

        private void ReplaceAperture_(Aperture oldAperture, Aperture newAperture, IAperturable aperturable)
        {
            // Read before the old aperture is detached; the new aperture is attached to the same
            // faces through these indexes.
            var oldIsCurrent = CurrentAperture == oldAperture;
            var oldFrontFaceIndex = oldAperture.FrontAperturableFaceIndex;
            var oldBackFaceIndex = oldAperture.BackAperturableFaceIndex;
            oldAperture.SetOwner(null);
            newAperture.SetOwner(aperturable, oldFrontFaceIndex, oldBackFaceIndex);
            // The shape is cloned before forced parameters are cleared and then set back on the
            // aperture.
            var newShape = newAperture.Shape.Clone();
            newAperture.SetForcedParams(null, null);
            newAperture.SetShape(newShape);
            var bounds = newAperture.Shape.GetBounds();
            // Moves the shape's bounding box corner to the origin and then to (Distance,
            // MountingHeight); a corner at (0.3, 0.1) with Distance 2.0 and MountingHeight 0.9
            // gives a net shift of (1.7, 0.8).
            var moveMatrix = AffineTransform.GetTranslateInstance(-bounds.MinX, -bounds.MinY);
            moveMatrix.Translate(newAperture.Distance, newAperture.MountingHeight);
            newAperture.Transform(moveMatrix, true);
            if (oldIsCurrent)
                CurrentAperture = newAperture;

            // The new aperture takes over the old number, so a later RegisterNewInstance keeps it
            // if that number is above zero.
            newAperture.SetID(oldAperture.ID);
        }

        /// <summary>
        /// For a wall owner, the wall becomes current and each face's room gets that face as
        /// current, back face first. For a mural owner, the mural and the back face become current
        /// in the mural's room. Any other owner changes nothing.
        /// </summary>
        public void SetParentObjectAsCurrent(Aperture aperture)
        {
            var oldFrontFace = aperture.FrontAperturableFace;
            var oldBackFace = aperture.BackAperturableFace;
            if (aperture.Owner is Wall)
            {
                CurrentWall = aperture.Owner as Wall;
                Room backRoom = null;
                if (oldBackFace != null)
                    backRoom = (oldBackFace as WallFace).Room;
                if (backRoom != null)
                    backRoom.CurrentFace = oldBackFace;
                Room frontRoom = null;
                if (oldFrontFace != null)
                    frontRoom = (oldFrontFace as WallFace).Room;
                if (frontRoom != null)
                    frontRoom.CurrentFace = oldFrontFace;
            }
            else if (aperture.Owner is Mural)
            {
                var mural = aperture.Owner as Mural;
                Room room = mural.Room;
                room.CurrentMural = mural;
                room.CurrentFace = oldBackFace;
            }
        }

        public RoofDormerCollection RoofDormers
        {
            get { return m_roofDormers; }
        }

        public Document.Document Document
        {
            // Walks from the building to its land area to the document, returning null as soon as
            // a link is missing.
            get
            {
                if (Building == null)
                    return null;
                if (Building.LandArea == null)
                    return null;
                return Building.LandArea.Document;
            }
        }

        #endregion

        #region Serialization

        //Контик сериализации
        protected Level(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            m_apertures = (ApertureCollection)info.GetValue("m_apertures", typeof(ApertureCollection));
            m_ceil = (LevelCeil)info.GetValue("m_ceil", typeof(LevelCeil));
            m_connector = (AbstractConnector)info.GetValue("m_connector", typeof(AbstractConnector));
            m_floor = (LevelFloor)info.GetValue("m_floor", typeof(LevelFloor));
            m_knots = (WallKnotCollection)info.GetValue("m_knots", typeof(WallKnotCollection));
            m_rooms = (RoomCollection)info.GetValue("m_rooms", typeof(RoomCollection));
            m_walls = (WallCollection)info.GetValue("m_walls", typeof(WallCollection));
            var wrapper = new SerializationInfoEx(info);
            // Read through SerializationInfoEx with an empty collection as default, so data
            // without this key loads with no dormers.
            m_roofDormers = wrapper.GetValue("m_roofDormers", new RoofDormerCollection());
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_apertures", m_apertures);
            info.AddValue("m_ceil", m_ceil);
            info.AddValue("m_connector", m_connector);
            info.AddValue("m_floor", m_floor);
            info.AddValue("m_knots", m_knots);
            info.AddValue("m_rooms", m_rooms);
            info.AddValue("m_walls", m_walls);
            info.AddValue("m_roofDormers", m_roofDormers);
        }

        #endregion

        #region Deep clone

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new Level(this, mapDict);
        }

        private Level(Level s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            m_apertures = new ApertureCollection();
            if (s.m_apertures != null)
            {
                // Iterates over a List copy of the source apertures; a null source collection
                // leaves the clone with an empty one.
                foreach (var aperture in new List<Aperture>(s.m_apertures))
                {
                    m_apertures.AddSilent((Aperture)aperture.DeepClone(mapDict));
                }
            }

            // Ceiling and connector go through CopyIfNotNull, while the floor is cloned directly.
            m_ceil = CopyIfNotNull(s.m_ceil, mapDict);
            m_connector = CopyIfNotNull(s.m_connector, mapDict);
            m_floor = (LevelFloor)(s.m_floor.DeepClone(mapDict));
            // New collections are bound to the clone, and items are added with AddSilent through
            // the shared map so references between them resolve to the copies.
            m_knots = new WallKnotCollection(this);
            foreach (var knot in s.m_knots)
            {
                m_knots.AddSilent((WallKnot)knot.DeepClone(mapDict));
            }

            m_rooms = new RoomCollection(this);
            foreach (var room in s.m_rooms)
            {
                m_rooms.AddSilent((Room)room.DeepClone(mapDict));
            }

            m_walls = new WallCollection(this);
            foreach (var wall in s.m_walls)
            {
                m_walls.AddSilent((Wall)wall.DeepClone(mapDict));
            }

            m_roofDormers = new RoofDormerCollection();
            foreach (var dormers in s.m_roofDormers)
            {
                m_roofDormers.AddSilent((RoofDormer)dormers.DeepClone(mapDict));
            }
        }

        #endregion
    }
}
