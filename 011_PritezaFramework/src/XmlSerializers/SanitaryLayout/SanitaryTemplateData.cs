/*
 * Data holders for a sanitary room layout template. SanitaryTemplateXMLData gathers the room
 * bounds, walls, object lists, per-face data and three tiles, while SanitaryTemplateFaceData
 * groups the objects placed against one face segment. The object classes each describe one placed
 * item and build on BaseObjectTemplateProperties for id, location, segment and line. Lists on face
 * data are created empty and cannot be replaced, whereas lists on SanitaryTemplateXMLData start
 * null until assigned.
 */
using System;
using System.Collections.Generic;
using Priteza.Geom3D;
using Priteza.Geom2D;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Architect.GroupObjects;

namespace Priteza.Framework.XmlSerializers.SanitaryLayout
{
    public class SanitaryTemplateFaceData
    {
        /// <summary>
        /// The segment comes from the face's global start and end points; by default constructionID
        /// is 0 and faceId is -1.
        /// </summary>
        public SanitaryTemplateFaceData(ConstructionFace face, int constructionID = 0, int faceId = -1)
        {
            Face = face;
            this.Segment = new Segment2D(face.GlobalStartPoint, face.GlobalEndPoint);
            ConstructionID = constructionID;
            FaceId = faceId;
        }

        /// <summary>
        /// With this constructor Face stays null, so code that reads Face must handle a
        /// segment-only entry.
        /// </summary>
        public SanitaryTemplateFaceData(Segment2D segment, int constructionID = 0, int faceId = -1)
        {
            Segment = segment;
            ConstructionID = constructionID;
            this.FaceId = faceId;
        }

        public ConstructionFace Face { get; private set; }
        public Segment2D Segment { get; private set; }
        public int ConstructionID { get; private set; }
        /// <summary>
        /// Both constructors overwrite this -1 initializer with their faceId argument.
        /// </summary>
        public int FaceId { get; private set; } = -1;

        /// <summary>
        /// These getter-only lists are created per instance, so callers add items to them rather
        /// than assign new lists.
        /// </summary>
        public List<SanitaryObjectTemplateProperties> RoomObjects { get; } = new List<SanitaryObjectTemplateProperties>();
        public List<SanitaryObjectTemplateProperties> Decorations { get; } = new List<SanitaryObjectTemplateProperties>();
        public List<MuralObjectTemplateProperties> Murals { get; } = new List<MuralObjectTemplateProperties>();
        public List<ApertureObjectTemplateProperties> Apertures { get;  } = new List<ApertureObjectTemplateProperties>();

        public List<ShowerObjectTemplateProperties> Showers { get; } = new List<ShowerObjectTemplateProperties>();

    }

    public class SanitaryObjectTemplateProperties : BaseObjectTemplateProperties
    {
        private RoomObject m_roomObjectToPlace;

        /// <summary>
        /// rObject must have a SanitaryObject, or an ArgumentException is thrown. Height, Width and
        /// catalogue identifiers are copied from it, with Depth taken from the object's Thickness.
        /// </summary>
        public SanitaryObjectTemplateProperties(RoomObject rObject, int id, Point3D location, Segment2D segment, Segment2D line)
            : base(id, location, segment, line)
        {
            RoomObject = rObject;

            if (rObject.SanitaryObject == null)
            {
                throw new ArgumentException("rObject.SanitaryObject");
            }
            Height = rObject.Height;
            Depth = rObject.Thickness;
            Width = rObject.Width;
            DatabaseType = rObject.SanitaryObject.DatabaseType;
            Brand = rObject.SanitaryObject.BrandID;
            ObjectID = rObject.SanitaryObject.ObjectID;
            ObjectType = rObject.SanitaryObject.GetObjectTypeID();
        }
        /// <summary>
        /// Geometry comes from obj, and only ObjectType is read from the room object, so Brand,
        /// ObjectID and DatabaseType stay at their defaults.
        /// </summary>
        public SanitaryObjectTemplateProperties(RoomObject rObject, BaseObjectTemplateProperties obj)
            :base(obj)
        {
            RoomObject = rObject;

            if (rObject.SanitaryObject == null)
            {
                throw new ArgumentException("rObject.SanitaryObject");
            }
            ObjectType = rObject.SanitaryObject.GetObjectTypeID();
        }
        /// <summary>
        /// RoomObject remains null here, which is what allows RoomObjectToPlace to be assigned
        /// later.
        /// </summary>
        public SanitaryObjectTemplateProperties(uint objectType, BaseObjectTemplateProperties obj)
           :base(obj)
        {
            ObjectType = objectType;
        }
        public RoomObject RoomObject { get; private set; }
        public string Brand { get; private set; }
        public string ObjectID { get; private set; }
        public Priteza.Datamodel.Architect.SanitaryObjects.SanitaryDatabaseTypes DatabaseType { get; private set; }
        /// <summary>
        /// Captures the objects class
        /// </summary>
        public uint ObjectType { get; private set; }

        /// <summary>
        /// Once RoomObject is set it always wins: the getter returns it, and the setter is ignored.
        /// Without it, the getter returns whatever was last assigned through the setter.
        /// </summary>
        public RoomObject RoomObjectToPlace
        {
            get { return RoomObject ?? m_roomObjectToPlace; }
            set { if (RoomObject == null) m_roomObjectToPlace = value; }
        }
    }

    /// <summary>
    /// Every list property starts null and must be assigned before items are added.
    /// </summary>
    public class SanitaryTemplateXMLData
    {
        public SanitaryTemplateXMLData()
        {
        }

        public Priteza.Geom2D.Shapes.Rectangle2D RoomBounds { get; set; }
        public List<WallObjectTemplateProperties> Walls { get; set; }
        public List<SanitaryObjectTemplateProperties> Sanitary { get; set; }
        public List<SanitaryObjectTemplateProperties> Decorations { get; set; }
        public List<MuralObjectTemplateProperties> Murals { get; set; }
        public List<SanitaryTemplateFaceData> FaceData { get; set; }
        public List<ShowerObjectTemplateProperties> ShowerGroups { get; set; }
        public Tile MainTile { get; set; }
        public Tile AccentTile { get; set; }
        public Tile FloorTile { get; set; }
    }
    public class ShowerObjectTemplateProperties : BaseObjectTemplateProperties
    {
        public ShowerObjectTemplateProperties(ShowerDrainGroupProperties props, BaseObjectTemplateProperties obj)
            : base(obj)
        {
            this.Properties = props;
        }
        public ShowerObjectTemplateProperties(ShowerDrainGroupProperties props, int id, Point3D location, Segment2D segment, Segment2D line)
            : base(id, location, segment, line)
        {
            this.Properties = props;
        }

        /// <summary>
        /// The Shower properties (if any) of the initial group
        /// </summary>
        public ShowerDrainGroupProperties Properties { get; private set; }
    }

    public class WallObjectTemplateProperties
    {
        /// <summary>
        /// Direction is the unit vector of the line; for example, (0,0)-(3,4) gives (0.6, 0.8). A
        /// null or empty line gives the zero vector.
        /// </summary>
        public WallObjectTemplateProperties(int id, Segment2D line, double depth)
        {
            this.RoomID = id;
            this.Line = line;
            if (line == null || line.IsEmpty())
            {
                this.Direction = Vector2D.Zero;
            }
            else
            {
                Vector2D vector = line.Vector;
                vector.Normalize();
                this.Direction = vector;
            }
            this.Depth = depth;
        }
        /// <summary>
        /// The ID of the wall as read in the Template
        /// </summary>
        public int RoomID { get; private set; }
        /// <summary>
        /// The depth of the wall as read in the Template
        /// </summary>
        public double Depth { get; set; }
        /// <summary>
        /// The line of the wall as read in the Template
        /// </summary>
        public Segment2D Line { get; set; }
        /// <summary>
        /// The direction of the wall as read in the Template
        /// </summary>
        public Vector2D Direction { get; private set; }
    }
}
