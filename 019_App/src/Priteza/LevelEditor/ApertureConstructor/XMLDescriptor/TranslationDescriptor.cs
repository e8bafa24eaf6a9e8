/*
 * One translated text for an aperture descriptor. The converter applies it only to the keys "name"
 * and "description".
 */
using System.Xml.Serialization;

namespace Priteza.LevelEditor.ApertureConstructor.XMLDescriptor
{
    [XmlRoot("TranslationDescriptor")]
    public class TranslationDescriptor
    {
        /// <summary>
        /// Compared with the user's current language exactly, including case.
        /// </summary>
        [XmlAttribute("Language")]
        public string Language { get; set; }
        /// <summary>
        /// Matched ignoring case. Keys other than name and description are ignored.
        /// </summary>
        [XmlAttribute("Key")]
        public string Key { get; set; }
        [XmlAttribute("Translation")]
        public string Translation { get; set; }
    }
}
