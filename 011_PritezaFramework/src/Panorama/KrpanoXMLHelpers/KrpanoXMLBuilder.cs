/*
 * Builds, writes and reads whole krpano documents from three top-level lists: layers, scenes and
 * data. Save rebuilds a fresh krpano root from those lists, importing each item's standalone
 * element, and writes it to disk, while ReadXMLFile parses a file's top-level children into the
 * same lists. AppendToKrpanoFileAndGet instead adds the list contents to an existing file's root
 * and returns the result as a string without saving. The lists are only ever appended to, so
 * reading or adding repeatedly grows them and every later save or append repeats all of their
 * items.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Priteza.Framework.Panorama.KrpanoXMLHelpers
{
    public class KrpanoXMLBuilder
    {
        private XmlDocument xmlDocument;
        private XmlNode krpanoNode;
        /// <summary>
        /// Set only by GenerateXMLFile; the parameterless Save depends on it.
        /// </summary>
        private string path;

        public List<KrpanoScene> KrpanoScenes { get; set; }
        public List<KrpanoLayer> KrpanoLayers { get; set; }
        public List<KrpanoData> KrpanoData { get; set; }

        public KrpanoXMLBuilder()
        {
            this.xmlDocument = new XmlDocument();
            this.KrpanoScenes = new List<KrpanoScene>();
            this.KrpanoLayers = new List<KrpanoLayer>();
            this.KrpanoData = new List<KrpanoData>();
        }

        /// <summary>
        /// File.Create creates or truncates the file to zero length, and the using block closes the
        /// handle at once so the later save can open it.
        /// </summary>
        public KrpanoXMLBuilder GenerateXMLFile(string path)
        {
            this.path = path;
            using (File.Create(path)) { }
            this.xmlDocument.LoadXml("<krpano></krpano>");
            this.krpanoNode = this.xmlDocument.SelectSingleNode("krpano");

            return this;
        }

        public void Save()
        {
            // IsNullOrWhiteSpace alone covers both checks, so a null, empty or blank path all mean
            // GenerateXMLFile was not called.
            if (string.IsNullOrEmpty(this.path) || string.IsNullOrWhiteSpace(this.path))
            {
                throw new ArgumentException("path not set");
            }

            this.Save(this.path);
        }

        public void Save(string path)
        {
            // Reloading a bare root discards whatever the document held before, including content
            // loaded by ReadXMLFile that was not parsed into the lists, so only list contents are
            // written.
            this.xmlDocument.LoadXml("<krpano></krpano>");
            this.krpanoNode = this.xmlDocument.SelectSingleNode("krpano");

            // Top-level output order is all layers, then all scenes, then all data, each in list
            // order.
            foreach(var item in this.KrpanoLayers)
            {
                var kScene = this.xmlDocument.ImportNode(item.GetXmlElement(), true);
                this.krpanoNode.AppendChild(kScene);
            }

            foreach (var item in this.KrpanoScenes)
            {
                var kScene = this.xmlDocument.ImportNode(item.GetXmlElement(), true);
                this.krpanoNode.AppendChild(kScene);
            }

            foreach(var dataItem in this.KrpanoData)
            {
                var kScene = this.xmlDocument.ImportNode(dataItem.GetXmlElement(), true);
                this.krpanoNode.AppendChild(kScene);
            }
            if (!File.Exists(path))
            {
                using (File.Create(path)) { }
            }
            this.xmlDocument.Save(path);
        }

        public List<KrpanoScene> ReadXMLFile(string path)
        {
            // The file is loaded into the builder's shared document, replacing what it held; a
            // later Save rebuilds it anyway.
            this.xmlDocument.Load(path);

            // Only direct children of the root are examined; unrecognized elements and non-element
            // nodes are skipped, and results are added to the existing lists rather than replacing
            // them.
            foreach (XmlNode rootNode in this.xmlDocument.DocumentElement)
            {
                if (rootNode.Name == KrpanoScene.KRPANO_SCENE_NODE_NAME)
                {
                    this.KrpanoScenes.Add(KrpanoScene.ParseKrpanoSceneNode(rootNode));
                }
                else if (rootNode.Name == KrpanoLayer.KRPANO_LAYER_NODE_NAME)
                {
                    this.KrpanoLayers.Add(KrpanoLayer.ParseKrpanoLayerNode(rootNode));
                }
                else if (rootNode.Name == Priteza.Framework.Panorama.KrpanoXMLHelpers.KrpanoData.KRPANO_DATA_NODE_NAME)
                {
                    this.KrpanoData.Add(Priteza.Framework.Panorama.KrpanoXMLHelpers.KrpanoData.ParseKrpanoNode(rootNode));
                }
            }

            // Returns the builder's own list, so changes to it change what later saves write.
            return this.KrpanoScenes;
        }

        public string AppendToKrpanoFileAndGet(string path)
        {
            // A separate local document is used, so the builder's own document is left as it was.
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.Load(path);
            // The loaded file must have a root element named krpano; otherwise SelectSingleNode
            // returns null and the first append fails. The field now points into the local
            // document, but Save and GenerateXMLFile both reassign it before use.
            this.krpanoNode = xmlDocument.SelectSingleNode("krpano");

            // Unlike Save, items are appended after the file's existing content in the order
            // scenes, layers, data.
            foreach (var item in this.KrpanoScenes)
            {
                var kScene = xmlDocument.ImportNode(item.GetXmlElement(), true);
                this.krpanoNode.AppendChild(kScene);
            }

            foreach (var item in this.KrpanoLayers)
            {
                var kScene = xmlDocument.ImportNode(item.GetXmlElement(), true);
                this.krpanoNode.AppendChild(kScene);
            }

            foreach (var dataItem in this.KrpanoData)
            {
                var kScene = xmlDocument.ImportNode(dataItem.GetXmlElement(), true);
                this.krpanoNode.AppendChild(kScene);
            }

            using (StringWriter writer = new StringWriter())
            {
                xmlDocument.Save(writer);
                return writer.ToString();
            }
        }

        public KrpanoXMLBuilder AddScene(KrpanoScene krpanoScene)
        {
            this.KrpanoScenes.Add(krpanoScene);
            return this;
        }

        public KrpanoXMLBuilder AddLayer(KrpanoLayer krpanoLayer)
        {
            this.KrpanoLayers.Add(krpanoLayer);
            return this;
        }

        public KrpanoXMLBuilder AddData(KrpanoData krpanoData)
        {
            this.KrpanoData.Add(krpanoData);
            return this;
        }
    }

}
