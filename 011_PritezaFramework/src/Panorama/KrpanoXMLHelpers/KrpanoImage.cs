/*
 * Holds an image element with optional style and type attributes and optional sphere, cube and six
 * face children (left, front, right, back, up, down), each held as at most one object. Callers
 * fill it through the chained Set and Add methods; GetXmlElement then asks each present part for
 * its own standalone element and deep-imports it under a new image element. ParseKrpanoImageNode
 * goes the other way, handing each recognized child node to that part's parse method. Because each
 * part is a single property, the Add methods replace rather than accumulate, and passing null to
 * one drops that child from the output.
 */
namespace Priteza.Framework.Panorama.KrpanoXMLHelpers
{
    using KrpanoXMLHelpers.KrpanoCubeImages;
    using System;
    using System.Xml;

    public class KrpanoImage
    {
        private const string KrpanoImageStyleAttributeName = "style";
        private const string KrpanoImageTypeAttributeName = "type";

        private XmlDocument xmlDocument;

        /// <summary>
        /// Last element built by GetXmlElement; it is replaced on every call and is not read back
        /// when building.
        /// </summary>
        public XmlElement Image { get; set; }
        public KrpanoSphere KrpanoSphere { get; set; }
        public KrpanoCube KrpanoCube { get; set; }
        public KrpanoLeft KrpanoLeft { get; set; }
        public KrpanoFront KrpanoFront { get; set; }
        public KrpanoRight KrpanoRight { get; set; }
        public KrpanoBack KrpanoBack { get; set; }
        public KrpanoUp KrpanoUp { get; set; }
        public KrpanoDown KrpanoDown { get; set; }

        public string Style { get; set; }
        public string Type { get; set; }

        public KrpanoImage SetStyleName(string styleName)
        {
            this.Style = styleName;
            return this;
        }

        public KrpanoImage SetType(string type)
        {
            this.Type = type;
            return this;
        }

        public XmlElement GetXmlElement()
        {
            // A fresh document per call means repeated calls never share nodes, and Image always
            // points to the newest element.
            this.xmlDocument = new XmlDocument();

            this.Image = this.xmlDocument.CreateElement(KrpanoImage.KRPANO_IMAGE_NODE_NAME);

            // Null or empty Style and Type are left out entirely rather than written as empty
            // attributes.
            if (!string.IsNullOrEmpty(this.Style))
            {
                this.Image.SetAttribute(KrpanoImage.KrpanoImageStyleAttributeName, this.Style);
            }

            if (!string.IsNullOrEmpty(this.Type))
            {
                this.Image.SetAttribute(KrpanoImage.KrpanoImageTypeAttributeName, this.Type);
            }

            // Children are always written in this fixed order: sphere, cube, left, front, right,
            // back, up, down, whatever order they were added or parsed in.
            if (this.KrpanoSphere != null)
            {
                // Each part builds its element in its own document, so it must be imported (deep,
                // to copy any children) before AppendChild will accept it here; the copy also
                // means later changes to the part do not alter an element already built.
                var sphereNode = this.xmlDocument.ImportNode(this.KrpanoSphere.GetXmlElement(), true);

                this.Image.AppendChild(sphereNode);
            }

            if (this.KrpanoCube != null)
            {
                var cubeNode = this.xmlDocument.ImportNode(this.KrpanoCube.GetXmlElement(), true);

                this.Image.AppendChild(cubeNode);
            }

            if (this.KrpanoLeft != null)
            {
                var leftElementNode = this.xmlDocument.ImportNode(this.KrpanoLeft.GetXmlElement(), true);
                this.Image.AppendChild(leftElementNode);
            }

            if (this.KrpanoFront != null)
            {
                var frontElementNode = this.xmlDocument.ImportNode(this.KrpanoFront.GetXmlElement(), true);
                this.Image.AppendChild(frontElementNode);

            }

            if (this.KrpanoRight != null)
            {
                var rightElementNode = this.xmlDocument.ImportNode(this.KrpanoRight.GetXmlElement(), true);
                this.Image.AppendChild(rightElementNode);
            }

            if (this.KrpanoBack != null)
            {
                var backElementNode = this.xmlDocument.ImportNode(this.KrpanoBack.GetXmlElement(), true);
                this.Image.AppendChild(backElementNode);
            }

            if (this.KrpanoUp != null)
            {
                var upElementNode = this.xmlDocument.ImportNode(this.KrpanoUp.GetXmlElement(), true);
                this.Image.AppendChild(upElementNode);
            }

            if (this.KrpanoDown != null)
            {
                var downElementNode = this.xmlDocument.ImportNode(this.KrpanoDown.GetXmlElement(), true);
                this.Image.AppendChild(downElementNode);
            }


            return this.Image;
        }

        public KrpanoImage AddSphere(KrpanoSphere krpanoSphere)
        {
            this.KrpanoSphere = krpanoSphere;
            return this;
        }

        public KrpanoImage AddCube(KrpanoCube krpanoCube)
        {
            this.KrpanoCube = krpanoCube;
            return this;
        }

        public static KrpanoImage ParseKrpanoImageNode(XmlNode xmlNode)
        {
            KrpanoImage krpanoImage = new KrpanoImage();

            // Style and type are matched by exact ordinal name; any other attribute on the node is
            // dropped.
            foreach (XmlAttribute imageAttribute in xmlNode.Attributes)
            {
                if (imageAttribute.Name == KrpanoImage.KrpanoImageStyleAttributeName)
                {
                    krpanoImage.Style = imageAttribute.Value;
                }
                else if (imageAttribute.Name == KrpanoImage.KrpanoImageTypeAttributeName)
                {
                    krpanoImage.Type = imageAttribute.Value;
                }
            }

            // Unrecognized children, including text and comments, are skipped, and a repeated
            // child name overwrites the earlier one, so the last occurrence wins. For example,
            // parsing an image with a front child followed by a left child and then calling
            // GetXmlElement yields left before front, because output order is fixed.
            foreach (XmlNode childNode in xmlNode.ChildNodes)
            {
                if (childNode.Name == KrpanoSphere.KRPANO_SPHERE_NODE_NAME)
                {
                    // KrpanoSphere and KrpanoCube here name both the property and its type; with a
                    // static member access the type's parse method and node name are used.
                    krpanoImage.KrpanoSphere = KrpanoSphere.ParseKrpanoSphereNode(childNode);
                }
                else if (childNode.Name == KrpanoCube.KRPANO_CUBE_NODE_NAME)
                {
                    krpanoImage.KrpanoCube = KrpanoCube.ParseKrpanoCubeNode(childNode);
                }
                else if (childNode.Name == KrpanoLeft.KRPANO_LEFT_NODE_NAME)
                {
                    krpanoImage.KrpanoLeft = KrpanoLeft.ParseKrpanoLeftNode(childNode);
                }
                else if (childNode.Name == KrpanoFront.KRPANO_FRONT_NODE_NAME)
                {
                    krpanoImage.KrpanoFront = KrpanoFront.ParseKrpanoFrontNode(childNode);
                }
                else if (childNode.Name == KrpanoRight.KRPANO_RIGHT_NODE_NAME)
                {
                    krpanoImage.KrpanoRight = KrpanoRight.ParseKrpanoRightNode(childNode);
                }
                else if (childNode.Name == KrpanoBack.KRPANO_BACK_NODE_NAME)
                {
                    krpanoImage.KrpanoBack = KrpanoBack.ParseKrpanoBackNode(childNode);
                }
                else if (childNode.Name == KrpanoUp.KRPANO_UP_NODE_NAME)
                {
                    krpanoImage.KrpanoUp = KrpanoUp.ParseKrpanoUpNode(childNode);
                }
                else if (childNode.Name == KrpanoDown.KRPANO_DOWN_NODE_NAME)
                {
                    krpanoImage.KrpanoDown = KrpanoDown.ParseKrpanoDownNode(childNode);
                }
            }

            return krpanoImage;
        }

        public KrpanoImage AddLeft(KrpanoLeft krpanoLeft)
        {
            this.KrpanoLeft = krpanoLeft;
            return this;
        }

        public KrpanoImage AddFront(KrpanoFront krpanoFront)
        {
            this.KrpanoFront = krpanoFront;
            return this;
        }

        public KrpanoImage AddRight(KrpanoRight krpanoRight)
        {
            this.KrpanoRight = krpanoRight;
            return this;
        }

        public KrpanoImage AddBack(KrpanoBack krpanoBack)
        {
            this.KrpanoBack = krpanoBack;
            return this;
        }

        public KrpanoImage AddUp(KrpanoUp krpanoUp)
        {
            this.KrpanoUp = krpanoUp;
            return this;
        }

        public KrpanoImage AddDown(KrpanoDown krpanoDown)
        {
            this.KrpanoDown = krpanoDown;
            return this;
        }

        public static readonly string KRPANO_IMAGE_NODE_NAME = "image";
    }
}
