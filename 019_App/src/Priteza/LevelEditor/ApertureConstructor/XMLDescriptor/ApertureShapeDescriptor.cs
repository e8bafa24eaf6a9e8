/*
 * XML record for an aperture's outline: the shape type as an attribute and the shape data as a
 * string element.
 */
using System.Xml.Serialization;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Architect.Apertures.Constructive.Elements;
using Priteza.Datamodel.Tiles;

namespace Priteza.LevelEditor.ApertureConstructor.XMLDescriptor
{
    [XmlRoot( "ApertureShapeDescriptor" )]
    public sealed class ApertureShapeDescriptor
    {
        [XmlAttribute( "OpeningShapeType" )]
        public OpeningShapeType OpeningShapeType
        {
            get;
            set;
        }

        [XmlElement( "ShapeDescriptor" )]
        public string ShapeDescriptor
        {
            get;
            set;
        }

    }
}
