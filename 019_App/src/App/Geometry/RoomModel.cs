namespace App.Geometry
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using Newtonsoft.Json.Linq;
    using Priteza.Datamodel.Architect.Apertures;
    using Priteza.Geom2D.Shapes;
    using GalmeRel;

    /// <summary>
    /// Web planner room as read from a package: walls with their knots, floor, ceiling, blocks and
    /// murals, apertures, furniture, roof bevels, edges and the bindings between them.
    /// </summary>
    public class RoomModel
    {
        public Single DefaultHeight;
        public List<Connection> Connections = new List<Connection>();
        public Edge2 PrimaryEdge;
        public Corner PrimaryCorner;
        public List<PlacedObject> Objects = new List<PlacedObject>();
        public List<Aperture2> Apertures = new List<Aperture2>();
        public List<RoomObject2> Murals = new List<RoomObject2>();
        public List<Segment> Segments = new List<Segment>();
        public List<TilingPattern> Tilings = new List<TilingPattern>();
        public List<ParentBinding> Bindings = new List<ParentBinding>();
    }

    /// <summary>
    /// A face of the package: its id, background outline and region outlines.
    /// </summary>
    public class Node
    {
        public Guid Id;
        public Outline MainOutline;
        public List<Outline> Outlines = new List<Outline>();
    }

    public abstract class Outline
    {
        public Area Footprint;
        public AffineTransform Transform;
        public Float2 Origin;

        protected Outline(Area footprint, AffineTransform transform, Float2 origin)
        {
            this.Footprint = footprint;
            this.Transform = transform;
            this.Origin = origin;
        }
    }

    /// <summary>
    /// Empty region.
    /// </summary>
    public class StraightOutline : Outline
    {
        public StraightOutline(Area footprint, AffineTransform transform, Float2 origin)
            : base(footprint, transform, origin)
        {
        }
    }

    /// <summary>
    /// Tiled region.
    /// </summary>
    public class CurvedOutline : Outline
    {
        public ITiling Schema;
        public Material2 Fill;

        public CurvedOutline(Area footprint, AffineTransform transform, Float2 origin, ITiling schema)
            : base(footprint, transform, origin)
        {
            this.Schema = schema;
        }
    }

    /// <summary>
    /// Textured region: Center holds the texture size, Radius its angle.
    /// </summary>
    public class ArcOutline : Outline
    {
        public Finish Finish;
        public Float2 Center;
        public Single Radius;

        public ArcOutline(Area footprint, AffineTransform transform, Float2 origin, Finish finish)
            : base(footprint, transform, origin)
        {
            this.Finish = finish;
        }
    }

    public interface ITiling
    {
    }

    public class SimpleTiling : ITiling
    {
        public JObject Data;

        public static SimpleTiling ParseSimple(JObject json)
        {
            return new SimpleTiling { Data = json };
        }
    }

    public class RandomTiling : ITiling
    {
        public JObject Data;

        public static RandomTiling Parse(JObject json)
        {
            return new RandomTiling { Data = json };
        }
    }

    /// <summary>
    /// Tile material of a tiled region with its grout colour.
    /// </summary>
    public class Material2
    {
        public class MaterialKeys
        {
            public readonly String Brand;
            public readonly String Id;

            public MaterialKeys(String brand, String id)
            {
                this.Brand = brand;
                this.Id = id;
            }
        }

        public readonly MaterialKeys Keys;
        public readonly Float4 GroutColor;

        public Material2(MaterialKeys keys, Float4 groutColor)
        {
            this.Keys = keys;
            this.GroutColor = groutColor;
        }
    }

    /// <summary>
    /// Texture material of a textured region. Name is the database (brand), Id the object id.
    /// </summary>
    public class Finish
    {
        public class FinishKeys
        {
            public readonly String Id;
            public readonly String Name;

            public FinishKeys(String id, String name)
            {
                this.Id = id;
                this.Name = name;
            }
        }

        public readonly FinishKeys Keys;

        public Finish(FinishKeys keys)
        {
            this.Keys = keys;
        }
    }

    public class Tile
    {
        public class TileKeys
        {
            public readonly String Id;
            public readonly String Name;

            public TileKeys(String id, String name)
            {
                this.Id = id;
                this.Name = name;
            }
        }

        public readonly Single Width;
        public readonly Single Height;
        public readonly TileKeys Keys;

        public Tile(Single width, Single height, TileKeys keys)
        {
            this.Width = width;
            this.Height = height;
            this.Keys = keys;
        }
    }

    /// <summary>
    /// Wall: Length holds its thickness, Target/Source its front and back faces and the knots at
    /// its start (TargetLocation) and end (SourceLocation).
    /// </summary>
    public class Connection
    {
        public Single Length;
        public Node Target;
        public Node Source;
        public Location TargetLocation;
        public Location SourceLocation;
    }

    /// <summary>
    /// Wall knot.
    /// </summary>
    public class Location
    {
        public Float2 Coordinates;
    }

    /// <summary>
    /// Knot at a free wall end.
    /// </summary>
    public class PointObject : Location
    {
        public Connection Connection;
    }

    /// <summary>
    /// Knot between two walls.
    /// </summary>
    public class LineObject : Location
    {
        public Connection StartConnection;
        public Connection EndConnection;
    }

    /// <summary>
    /// Floor.
    /// </summary>
    public class Edge2
    {
        public Node Start;
    }

    /// <summary>
    /// Ceiling.
    /// </summary>
    public class Corner
    {
        public Node Start;
    }

    /// <summary>
    /// Center position, rotation (radians) and size of a placed object.
    /// </summary>
    public class Placement
    {
        public Float3 Translation;
        public Single Rotation;
        public Float3 Scale;
    }

    /// <summary>
    /// Block or mural: top face (StartNode), bottom face (EndNode) and side faces.
    /// </summary>
    public class PlacedObject
    {
        public Placement Position;
        public Node StartNode;
        public Node EndNode;
        public List<Node> Nodes = new List<Node>();
    }

    /// <summary>
    /// Block (standing mural).
    /// </summary>
    public class OpeningObject : PlacedObject
    {
    }

    /// <summary>
    /// Free mural.
    /// </summary>
    public class AreaObject : PlacedObject
    {
    }

    /// <summary>
    /// Corner mural.
    /// </summary>
    public class CornerObject : PlacedObject
    {
    }

    public class SanitaryMural : PlacedObject
    {
        public Area Footprint;
        public Single Width;
        public Single Height;
        public Single Depth;
        public Boolean IsFixed;
    }

    /// <summary>
    /// Furniture: placement and the identity of the sanitary object.
    /// </summary>
    public class RoomObject2
    {
        public class ObjectIdentity
        {
            public String GlobalId;
        }

        public Placement Position;
        public ObjectIdentity Identity;

        public static ObjectIdentity ParseIdentity(JObject json)
        {
            return new ObjectIdentity { GlobalId = json["GlobalId"].ToObject<String>() };
        }
    }

    public enum OpeningType
    {
        None,
        Swinging,
        Door,
        Window
    }

    /// <summary>
    /// Faces of one half of an aperture.
    /// </summary>
    public class Sash
    {
        public Node FrontFace;
        public Node BackFace;
        public List<Node> SideFaces = new List<Node>();
    }

    /// <summary>
    /// Door or window: Width is the mounting depth, Height the mounting height, Scale the size.
    /// </summary>
    public class Aperture2
    {
        public CoordinateFrame CoordinateSpace;
        public String Name;
        public Single Width;
        public Single Height;
        public Float3 Scale;
        public OpeningType Opening;
        public OpeningDirections OpeningDirection;
        public HingesDirections HingeDirection;
        public Sash LeftSash = new Sash();
        public Sash RightSash = new Sash();
    }

    public class CoordinateFrame
    {
        public readonly Float3 Origin;
        public readonly Float3 XAxis;
        public readonly Float3 YAxis;
        public readonly Float3 ZAxis;

        public CoordinateFrame(Float3 origin, Float3 xAxis, Float3 yAxis)
        {
            this.Origin = origin;
            this.XAxis = xAxis;
            this.YAxis = yAxis;
            this.ZAxis = new Float3(xAxis.Y * yAxis.Z - xAxis.Z * yAxis.Y, xAxis.Z * yAxis.X - xAxis.X * yAxis.Z, xAxis.X * yAxis.Y - xAxis.Y * yAxis.X);
        }
    }

    /// <summary>
    /// Roof bevel: Width is the angle (radians), Height the distance from the wall top, First,
    /// Second and Third the front, left front and right front faces.
    /// </summary>
    public class Segment
    {
        public Single Width;
        public Single Height;
        public Node First;
        public Node Second;
        public Node Third;
    }

    /// <summary>
    /// Edge between two corners: Pitch and Spacing are the start and end distances, Columns the
    /// edge configuration id.
    /// </summary>
    public class TilingPattern
    {
        /// <summary>
        /// Corner given by three face ids and its primary face.
        /// </summary>
        public class GuidSet
        {
            public Guid FirstId;
            public Guid SecondId;
            public Guid ThirdId;
            public Guid FourthId;

            public Guid[] Ids
            {
                get { return new[] { this.FirstId, this.SecondId, this.ThirdId }; }
            }
        }

        public GuidSet StartGuids;
        public GuidSet EndGuids;
        public Single Pitch;
        public Single Spacing;
        public Int32 Columns;
    }

    public class DocumentInfo
    {
        public String AuthorName;
        public Guid DocumentGuid;
        public String DocumentName;
        public RoomModel Room;
        public List<IAttachment> Attachments;
    }

    public interface IAttachment
    {
    }

    public class ImageAttachment : IAttachment
    {
        public const String TypeName = "ImageAttachment";

        public readonly String ImageName;
        public readonly Stream ImageData;

        public ImageAttachment(JObject metadata, Stream data)
        {
            this.ImageName = metadata["name"].ToObject<String>();
            this.ImageData = new MemoryStream();
            data.CopyTo(this.ImageData);
            this.ImageData.Position = 0;
        }
    }

    public class TextAttachment : IAttachment
    {
        public const String TypeName = "TextAttachment";

        public readonly String CommentData;

        public TextAttachment(JObject metadata)
        {
            this.CommentData = metadata["text"].ToObject<String>();
        }
    }

    /// <summary>
    /// Decrypts an encrypted package. The package key is not part of this program, so every
    /// package is taken as plain: DecryptToBytes throws and the caller reads the stream as is.
    /// </summary>
    public class StreamDecryptor
    {
        public Byte[] DecryptToBytes(Stream stream)
        {
            throw new NotSupportedException("Encrypted packages are not supported");
        }
    }
}
