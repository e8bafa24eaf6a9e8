/*
 * Holds the placement shared by aperture and mural templates: room ID, 3D location, the wall
 * segment and a line, plus size, angle and mural references. The main constructor derives
 * Direction from the segment. The copy constructor runs that same derivation and then copies the
 * size, angle and mural fields.
 */
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace Priteza.Framework.XmlSerializers.SanitaryLayout
{
    public class BaseObjectTemplateProperties
    {
        // Campo da referencia face da parede:
        public int MuralFaceID { get; set; } = -1;

        public BaseObjectTemplateProperties(BaseObjectTemplateProperties obj)
            : this(obj.RoomID, obj.Location, obj.Segment, obj.Line)
        {
            Width = obj.Width;
            Height = obj.Height;
            Depth = obj.Depth;
            Angle = obj.Angle;
            MuralID = obj.MuralID;
            MuralFaceID = obj.MuralFaceID;
        }

        public BaseObjectTemplateProperties(int id, Point3D location, Segment2D segment, Segment2D line)
        {
            RoomID = id;
            Segment = segment;
            Line = line;

            // A null or empty segment gives Vector2D.Zero. Otherwise the segment vector is scaled
            // to unit length, so a vector of (3,4) becomes (0.6,0.8).
            if (segment == null || segment.IsEmpty())
            {
                Direction = Vector2D.Zero;
            }
            else
            {
                var dir = segment.Vector;
                dir.Normalize();

                Direction = dir;
            }

            Location = location;
        }
        
        /// <summary>
        /// Set only through the constructors, like Line, Segment and Direction.
        /// </summary>
        public int RoomID { get; private set; }

        public double Height { get; set; }

        public double Depth { get; set; }

        public double Width { get; set; }

        public Point3D Location { get; set; }

        public double Angle { get; set; }

        public Segment2D Line { get; private set; }
       
        public Segment2D Segment { get; private set; }

        public Vector2D Direction { get; private set; }
    
        public int MuralID { get; set; }
    }
}
