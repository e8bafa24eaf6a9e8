/*
 * Root XML record for a constructive aperture, written and read by ApertureSerializer. Scalar data
 * are stored as attributes, size as a child element, and elements, materials and translations as
 * wrapped lists. ApertureToDescriptorConverter fills it from a ConstructiveAperture.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Priteza.Datamodel.Architect.Apertures;

namespace Priteza.LevelEditor.ApertureConstructor.XMLDescriptor
{
    [XmlRoot( "ApertureDescriptor" )]
    [XmlInclude( typeof( ApertureDescriptor ) )]
    public sealed class ApertureDescriptor
    {
        [XmlAttribute( "OpeningType" )]
        public OpeningType OpeningType
        {
            get;
            set;
        }

        [XmlAttribute( "Name" )]
        public string Name
        {
            get;
            set;
        }

        [XmlAttribute( "Description" )]
        public string Description
        {
            get;
            set;
        }

        [XmlAttribute( "ThumbnailPath" )]
        public string ThumbnailPath
        {
            get;
            set;
        }

        [XmlAttribute( "CanChangeHinges" )]
        public bool CanChangeHinges
        {
            get;
            set;
        }

        [XmlAttribute( "Destination" )]
        public ApertureDestination Destination
        {
            get;
            set;
        }


        [XmlElement( "SizeDescriptor" )]
        public ApertureSizeDescriptor SizeDescriptor
        {
            get;
            set;
        }

        /// <summary>
        /// The list is wrapped in an Elements node, with one ElementDescriptor node per item.
        /// </summary>
        [XmlArray( "Elements" )]
        [XmlArrayItem( "ElementDescriptor" )]
        public List<ElementDescriptor> Elements
        {
            get;
            set;
        }

        [XmlArray( "Materials" )]
        [XmlArrayItem( "MaterialDescription" )]
        public List<MaterialDescription> Materials
        {
            get;
            set;
        }

        [XmlArray( "Translations" )]
        [XmlArrayItem( "TranslationDescriptor" )]
        public List<TranslationDescriptor> Translations
        {
            get;
            set;
        }


        /// <summary>
        /// XmlSerializer keeps constructor values for attributes missing from a file, so older
        /// files load with CanChangeHinges false and Destination None.
        /// </summary>
        public ApertureDescriptor()
        {
            CanChangeHinges = false;
            Destination = ApertureDestination.None;
        }
    }
}
