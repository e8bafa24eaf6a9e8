/*
 * Describes a panorama variation and moves that description to and from XML through the project's
 * serialization info objects. ToXml writes each property as a named element, and FromXml reads the
 * same names back, falling back to defaults for missing elements before rebuilding the object
 * through the constructor. The list of image lengths is flattened into one semicolon-terminated
 * string and split again on reading.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Globalization;
using Priteza.Datamodel.XmlSerialization;

namespace Priteza.Framework.Panorama
{
    public sealed class PanoramaVariationDescriptor : Priteza.Datamodel.XmlSerialization.IXmlSerializable
    {
        public AdditionalInfo AdditionalInformation { get; private set; }

        /// <summary>
        /// Stored descriptors are read back by these element names, so ToXml and FromXml must keep
        /// using the same names.
        /// </summary>
        private const string m_sPanoramaTypeProperty = "PanoramaType";
        private const string m_sPanoramaNameProperty = "VariationName";
        private const string m_sHasNightProperty = "HasNight";
        private const string m_sHasObjectsMapProperty = "HasObjectsMap";
        private const string m_sLengths = "FileLengths";
        private const string m_sHotspot = "Hotspot";
        private const string m_sVrProperty = "VrStereo";

        /// <summary>
        /// Set only through the constructor, so it comes either from the caller or from parsed XML.
        /// </summary>
        public PanoramaType PanoramaType { get; private set; }
        public bool HasNight { get; set; }
        public string Name { get; set; }
        public bool HasObjectsMap { get; private set; }
        /// <summary>
        /// Holds lengths in the order PanoramaVariation.UpdateDescriptor builds them.
        /// </summary>
        public List<int> ImagesLengths { get; set; }
        public bool VrStereo { get; set; }
        public List<Hotspot> Hotspots { get; set; }

        public PanoramaVariationDescriptor(PanoramaType panoramaType, string panoramaName, bool hasNight, bool hasObjectsMap, List<int> imagesLengths, List<Hotspot> hotspots, bool vrStereo)
        {
            this.PanoramaType = panoramaType;
            this.Name = panoramaName;
            this.HasNight = hasNight;
            this.HasObjectsMap = hasObjectsMap;
            this.ImagesLengths = imagesLengths;
            this.Hotspots = hotspots;
            this.VrStereo = vrStereo;
        }

        public void ToXml(XmlSerializationInfo info)
        {
            info.AddStringElement(m_sPanoramaTypeProperty, this.PanoramaType.ToString());
            info.AddStringElement(m_sPanoramaNameProperty, this.Name);
            info.AddBooleanElement(m_sHasNightProperty, this.HasNight);
            info.AddBooleanElement(m_sHasObjectsMapProperty, this.HasObjectsMap);
            info.AddBooleanElement(m_sVrProperty, this.VrStereo);
            string imagesLengths = string.Empty;
            // Each length is written with the invariant culture and followed by ';', so [1200,
            // 3400] becomes "1200;3400;" and an empty list becomes an empty string.
            for (int i = 0; i < ImagesLengths.Count; i++)
            {
                imagesLengths += ImagesLengths[i].ToString(CultureInfo.InvariantCulture) + ";";
            }
            info.AddStringElement(m_sLengths, imagesLengths);
            info.AddCustomElements(m_sHotspot, Hotspots);
        }

        public static PanoramaVariationDescriptor FromXml(XmlDeserializationInfo info)
        {
            string typeAsString = info.GetStringElement(m_sPanoramaTypeProperty, "");
            // Parsing ignores case; a missing type element yields an empty string, which
            // Enum.Parse rejects with an exception.
            PanoramaType t = (PanoramaType)Enum.Parse(typeof(PanoramaType), typeAsString, true);

            string name = info.GetStringElement(m_sPanoramaNameProperty, "");
            bool hasNight = info.GetBooleanElement(m_sHasNightProperty, false);
            bool hasObjectsMap = info.GetBooleanElement(m_sHasObjectsMapProperty, false);
            bool vr = info.GetBooleanElement(m_sVrProperty, false);
            string imagesLengths = info.GetStringElement(m_sLengths, "");

            // RemoveEmptyEntries drops the empty piece after the final ';', so "1200;3400;" gives
            // two entries and an empty string gives an empty list.
            string[] lengths = imagesLengths.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            List<int> imagesLengthsList = new List<int>();
            foreach (string s in lengths)
            {
                // A piece that is not a valid integer in the invariant culture makes int.Parse
                // throw, which aborts the whole read.
                imagesLengthsList.Add(int.Parse(s, CultureInfo.InvariantCulture));
            }

            // The hotspots read from XML are copied into a new list that the descriptor holds.
            List<Hotspot> hotspots = new List<Hotspot>(info.GetCustomElements<Hotspot>(m_sHotspot));
            return new PanoramaVariationDescriptor(t, name, hasNight, hasObjectsMap, imagesLengthsList, hotspots, vr);
        }
    }
}
