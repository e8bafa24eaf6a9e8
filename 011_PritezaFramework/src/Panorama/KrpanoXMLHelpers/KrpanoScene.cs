/*
 * Holds a scene element: name, autoload and custom attributes, one optional image and preview, and
 * ordered lists of data and hotspot children. GetXmlElement asks each child for its standalone
 * element and deep-imports it under a new scene element, while ParseKrpanoSceneNode rebuilds the
 * object tree by delegating each recognized child to that type's parse method. Image and preview
 * are replaced by their Add methods, whereas data and hotspots accumulate.
 */
namespace Priteza.Framework.Panorama.KrpanoXMLHelpers
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    public class KrpanoScene
    {
        private const string KrpanoSceneNameAttributeName = "name";
        private const string KrpanoSceneAutoloadAttributeName = "autoload";
        private XmlDocument xmlDocument;

        private XmlElement Scene { get; set; }
        public KrpanoPreview KrpanoPreview { get; set; }
        public KrpanoImage KrpanoImage { get; set; }
        public List<KrpanoData> KrpanoDatas { get; set; }
        public List<KrpanoHotspot> KrpanoHotspots { get; set; }

        public string Name { get; set; }
        public string Autoload { get; set; }

        /// <summary>
        /// Extra scene attributes; SetCustomAttribute keeps name and autoload out of it, but
        /// ParseKrpanoSceneNode fills it directly with every other attribute.
        /// </summary>
        public Dictionary<string, string> CustomAttributes { get; set; }

        /// <summary>
        /// The lists and dictionary are created here so AddData, AddHotspot, SetCustomAttribute and
        /// parsing can use them without null checks.
        /// </summary>
        public KrpanoScene()
        {
            this.KrpanoHotspots = new List<KrpanoHotspot>();
            this.KrpanoDatas = new List<KrpanoData>();
            this.CustomAttributes = new Dictionary<string, string>();
        }

        public KrpanoScene(string name):this()
        {
            this.Name = name;
        }

        public XmlElement GetXmlElement()
        {
            // Each call builds a new document and replaces Scene, so results of different calls
            // share no nodes.
            this.xmlDocument = new XmlDocument();

            this.Scene = this.xmlDocument.CreateElement(KrpanoScene.KRPANO_SCENE_NODE_NAME);

            if (!string.IsNullOrEmpty(this.Name))
            {
                this.Scene.SetAttribute(KrpanoSceneNameAttributeName, this.Name);
            }

            if (!string.IsNullOrEmpty(this.Autoload))
            {
                this.Scene.SetAttribute(KrpanoSceneAutoloadAttributeName, this.Autoload);
            }

            // Custom attributes are set after name and autoload, so a dictionary key equal to
            // either one, inserted directly, overwrites that value on the element.
            if (this.CustomAttributes != null && this.CustomAttributes.Count > 0)
            {
                foreach (var item in this.CustomAttributes)
                {
                    this.Scene.SetAttribute(item.Key, item.Value);
                }
            }

            // Children are written as image, preview, then all data in list order, then all
            // hotspots in list order.
            if (this.KrpanoImage != null)
            {
                // Each child element comes from its own document and must be deep-imported before
                // AppendChild will take it here.
                var imageNode = this.xmlDocument.ImportNode(this.KrpanoImage.GetXmlElement(), true);

                this.Scene.AppendChild(imageNode);
            }

            if (this.KrpanoPreview != null)
            {
                var previewNode = this.xmlDocument.ImportNode(this.KrpanoPreview.GetXmlElement(), true);

                this.Scene.AppendChild(previewNode);
            }

            if (this.KrpanoDatas != null)
            {
                foreach (var krpanoData in this.KrpanoDatas)
                {
                    var dataElement = this.xmlDocument.ImportNode(krpanoData.GetXmlElement(), true);
                    this.Scene.AppendChild(dataElement);
                }
            }

            if (this.KrpanoHotspots != null)
            {
                foreach (var krpanoHotspot in this.KrpanoHotspots)
                {
                    var hotspot = this.xmlDocument.ImportNode(krpanoHotspot.GetXmlElement(), true);
                    this.Scene.AppendChild(hotspot);
                }
            }

            return this.Scene;
        }

        public KrpanoScene SetAutoload(string autoload)
        {
            this.Autoload = autoload;
            return this;
        }

        public KrpanoScene SetName(string name)
        {
            this.Name = name;
            return this;
        }

        public KrpanoScene SetCustomAttribute(string attrName, string attrValue)
        {
            // Lowercasing makes the check case-insensitive, so Name or AUTOLOAD is refused too.
            if (attrName.ToLower() == KrpanoSceneNameAttributeName || attrName.ToLower() ==KrpanoSceneAutoloadAttributeName)
            {
                throw new ArgumentException("'attrName' is not valid name to be a cutsom attribute");
            }

            // An empty name or value is ignored without clearing an existing entry of that name.
            if (string.IsNullOrEmpty(attrName) || string.IsNullOrEmpty(attrValue))
            {
                return this;
            }

            // Removing first lets a second call with the same name replace the value rather than
            // make Add throw on a duplicate key.
            if (this.CustomAttributes.ContainsKey(attrName))
            {
                this.CustomAttributes.Remove(attrName);
            }

            this.CustomAttributes.Add(attrName, attrValue);
            return this;
        }

        /// <summary>
        /// Sets, not adds: a second call replaces the previous image, and null removes it from the
        /// output.
        /// </summary>
        public KrpanoScene AddImage(KrpanoImage krpanoImage)
        {
            this.KrpanoImage = krpanoImage;
            return this;
        }


        public KrpanoScene AddPreview(KrpanoPreview krpanoPreview)
        {
            this.KrpanoPreview = krpanoPreview;
            return this;
        }

        /// <summary>
        /// Appends, so the same data object added twice appears twice in the output.
        /// </summary>
        public KrpanoScene AddData(KrpanoData krpanoData)
        {
            this.KrpanoDatas.Add(krpanoData);
            return this;
        }

        public KrpanoScene AddHotspot(KrpanoHotspot krpanoHotspot)
        {
            this.KrpanoHotspots.Add(krpanoHotspot);
            return this;
        }

        public static KrpanoScene ParseKrpanoSceneNode(XmlNode xmlNode)
        {
            KrpanoScene krpanoScene = new KrpanoScene();

            // Every attribute other than name and autoload goes into CustomAttributes; XML allows
            // each attribute name once per element, so Add never meets a duplicate here.
            foreach (XmlAttribute imageAttribute in xmlNode.Attributes)
            {
                if (imageAttribute.Name == KrpanoSceneNameAttributeName)
                {
                    krpanoScene.Name = imageAttribute.Value;
                }
                else if (imageAttribute.Name == KrpanoSceneAutoloadAttributeName)
                {
                    krpanoScene.Autoload = imageAttribute.Value;
                }
                else
                {
                    krpanoScene.CustomAttributes.Add(imageAttribute.Name, imageAttribute.Value);
                }
            }

            // A repeated image or preview child overwrites the earlier one, while data and hotspot
            // children are appended in document order; any other child is dropped. Output then
            // groups them, so a scene with hotspot, data, hotspot comes back from GetXmlElement as
            // data, hotspot, hotspot.
            foreach (XmlNode childNode in xmlNode.ChildNodes)
            {
                if (childNode.Name == KrpanoImage.KRPANO_IMAGE_NODE_NAME)
                {
                    krpanoScene.KrpanoImage = KrpanoImage.ParseKrpanoImageNode(childNode);
                }
                else if (childNode.Name == KrpanoPreview.KRPANO_PREVIEW_NODE_NAME)
                {
                    krpanoScene.KrpanoPreview = KrpanoPreview.ParseKrpanoPreviewNode(childNode);
                }
                else if (childNode.Name == KrpanoData.KRPANO_DATA_NODE_NAME)
                {
                    krpanoScene.KrpanoDatas.Add(KrpanoData.ParseKrpanoNode(childNode));
                }
                else if (childNode.Name == KrpanoHotspot.KRPANO_HOTSPOT_NODE_NAME)
                {
                    krpanoScene.KrpanoHotspots.Add(KrpanoHotspot.ParseKrpanoHotspotkNode(childNode));
                }
            }
            return krpanoScene;
        }

        public static readonly string KRPANO_SCENE_NODE_NAME = "scene";
    }
}
