/*
 * Captures an aperture placed on a wall as template data. The first constructor copies height,
 * depth, opening type and, for doors, the opening direction and hinges from the Aperture, but
 * takes the width from the wall segment passed in. For custom apertures it also records the
 * outline of one wall half as straight Line2D faces. The second constructor rebuilds an instance
 * from already-read base properties plus a face list. It leaves Aperture null, and the type fields
 * keep their defaults unless they are set afterwards.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Framework.XmlSerializers.SanitaryLayout
{
    public class ApertureObjectTemplateProperties : BaseObjectTemplateProperties
    {
        public OpeningType OpeningType { get; set; } = OpeningType.Hole;
        /// <summary>
        /// Stays empty unless the aperture is a ConstructiveAperture.
        /// </summary>
        public string ConstructivePath { get; set; } = string.Empty;
        public ApertureObjectTemplateProperties(Aperture aperture, int id, Point3D p, Segment2D segment, Segment2D line)
            : base(id, p, segment, line)
        {
            Aperture = aperture;
            ApertureType = aperture.Type;
            OpeningType = aperture.OpeningType;
            // Direction and hinges are copied only when the object really is a DoorAperture; a
            // door-typed aperture of another class leaves them at their enum defaults.
            if (OpeningType == OpeningType.Door)
            {
                var standard = aperture as DoorAperture;
                if (standard != null)
                {
                    OpeningDirection = standard.OpeningDirection;
                    Hinges = standard.HingesDirection;
                }
            }
            
            Height = aperture.Height;
            Depth = aperture.Depth;
            Width = segment.Length;

            //Constructive path for internal use
            if (aperture is ConstructiveAperture)
                ConstructivePath = ((ConstructiveAperture)aperture).OriginalFileName;

            if (ApertureType == ApertureTypes.Custom)
            {
                Faces = new List<ShapePart>();
                // The back half is preferred, and the front half is used only when BackHalf is
                // null.
                var wallface = (aperture.BackHalf ?? aperture.FrontHalf);
                foreach (var face in wallface.Faces)
                {
                    // Only each face's start and end points are kept, as a straight line.
                    Faces.Add(new Line2D(face.StartPoint, face.EndPoint));
                }
            }
        }

        public ApertureObjectTemplateProperties(BaseObjectTemplateProperties obj, List<ShapePart> faces)
            : base(obj)
        {
            Faces = faces;
        }

        public Aperture Aperture { get; private set; }

        public ApertureTypes ApertureType { get; set; }

        public OpeningDirections OpeningDirection { get; set; }
        
        public HingesDirections Hinges { get; set; }

        /// <summary>
        /// Null unless the aperture is Custom or the second constructor supplied a list.
        /// </summary>
        public List<ShapePart> Faces { get; private set; }
    }
}
