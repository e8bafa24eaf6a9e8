/*
 * XML description of a handle. It holds only a numeric HandleID, which the converter passes to the
 * HandleElement constructor.
 */
using Priteza.Datamodel.Architect.Apertures.Constructive;
using System.Xml.Serialization;

namespace Priteza.LevelEditor.ApertureConstructor.XMLDescriptor
{
    [XmlRoot("HandleElementDescriptor")]
    public sealed class HandleElementDescriptor : ElementDescriptor
    {
        public HandleElementDescriptor()
        {
            ElementType = ConstructiveElementType.Handle;
        }

        /// <summary>
        /// Unsigned, so a negative value in the XML fails to deserialize.
        /// </summary>
        [XmlAttribute("HandleID")]
        public uint HandleID { get; set; }
    }
}
