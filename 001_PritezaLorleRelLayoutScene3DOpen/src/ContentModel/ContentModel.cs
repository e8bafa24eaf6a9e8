/*
 * Defines the object tree that XmlSerializer reads from and writes to the document's content
 * entry. A root carries a version, a metadata table, a default material and a list of scenes. Each
 * scene holds geometry groups, lights, an environment, materials with integer IDs, viewpoints that
 * list the IDs of hidden geometry, and reflection probes. Every property bag is a RecordTable of
 * Record items looked up by name. Every member starts as an empty object or list, except the scene
 * thumbnail, which starts as null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Priteza.LorleRel.Layout.Scene3DOpenDocument.ContentModel
{
    [XmlRoot("Document")]
    public class ContentRoot
    {
        /// <summary>
        /// A new root gets "1.1" here, and deserialization overwrites it only when the attribute is
        /// present in the XML.
        /// </summary>
        [XmlAttribute("version")]
        public string Version = "1.1";

        public RecordTable Meta = new RecordTable();

        [XmlArray("Scenes")]
        [XmlArrayItem("Scene")]
        public List<SceneGraph> Scenes = new List<SceneGraph>();

        public Element DefaultMaterial = new Element();
    }

    public class ElementGroup
    {
        public RecordTable Meta = new RecordTable(); 

        /// <summary>
        /// XmlElement on a list writes each item as a repeated Element child with no wrapping
        /// element.
        /// </summary>
        [XmlElement("Element")]
        public List<Element> Elements = new List<Element>();
    }

    public class ElementWithID : Element
    {
        [XmlAttribute]
        public int ID = 0;
    }

    public class Viewpoint
    {
        public RecordTable Properties = new RecordTable();

        /// <summary>
        /// The IDs are stored as plain integers under ID elements.
        /// </summary>
        [XmlArray("InvisibleGeometry")]
        [XmlArrayItem("ID")]
        public List<int> InvisibleGeometry = new List<int>();
    }

    public class Element
    {
        public RecordTable Properties = new RecordTable();
    }

    public class SceneGraph
    {
        [XmlAttribute("thumbnail")]
        public string Thumbnail = null;

        [XmlArray("Geometry")]
        [XmlArrayItem("Group", Type=typeof(ElementGroup))]
        public List<ElementGroup> Geometry = new List<ElementGroup>();

        [XmlArray("Lights")]
        [XmlArrayItem("Light", Type = typeof(Element))]
        public List<Element> Lights = new List<Element>();

        public Element Environment = new Element();

        [XmlArray("Materials")]
        [XmlArrayItem("Material", Type = typeof(ElementWithID))]
        public List<ElementWithID> Materials = new List<ElementWithID>();

        /// <summary>
        /// This list has no XmlArray attribute, so the serializer uses its default element names
        /// for the list and its items.
        /// </summary>
        public List<Viewpoint> Viewpoints = new List<Viewpoint>();        

        [XmlArray("ReflectionProbes")]
        [XmlArrayItem("Probe", Type = typeof(Element))]
        public List<Element> ReflectionProbes = new List<Element>();
    }

    public class RecordTable
    {
        [XmlElement("Item")]
        public List<Record> Items = new List<Record>();

        /// <summary>
        /// Returns the first item whose Name equals the given name exactly, with case counted. It
        /// returns null when nothing matches, and any later items with the same name are never
        /// reached.
        /// </summary>
        public Record this[string name] => Items.FirstOrDefault(i => name == i.Name);
    }
}
