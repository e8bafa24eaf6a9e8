/*
 * XML record holding an aperture's width, height, depth and how the depth is calculated, plus
 * mounting height, opening direction and outline shape.
 */
using System.Xml.Serialization;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.Apertures;

namespace Priteza.LevelEditor.ApertureConstructor.XMLDescriptor
{
    [XmlRoot( "ApertureSizeDescriptor" )]
    public class ApertureSizeDescriptor
    {
        [XmlAttribute( "FixedWidth" )]
        public double FixedWidth
        {
            get;
            set;
        }

        [XmlAttribute( "FixedHeight" )]
        public double FixedHeight
        {
            get;
            set;
        }

        [XmlAttribute( "Depth" )]
        public double Depth
        {
            get;
            set;
        }

        [XmlAttribute( "DepthCalculatedFrom" )]
        public DepthCalculation DepthCalculatedFrom
        {
            get;
            set;
        }

        [XmlAttribute( "MountingHeight" )]
        public double MountingHeight
        {
            get;
            set;
        }

        [XmlAttribute( "OpeningDirection" )]
        public OpeningDirections OpeningDirection
        {
            get;
            set;
        }

        [XmlElement( "ShapeDescriptor" )]
        public ApertureShapeDescriptor ApertureShapeDescriptor
        {
            get;
            set;
        }
        /// <summary>
        /// A file without a MountingHeight attribute keeps -1 instead of 0.
        /// </summary>
        public ApertureSizeDescriptor()
        {
            MountingHeight = -1;
        }
    }
}
