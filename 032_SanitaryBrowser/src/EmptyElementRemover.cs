/*
 * Removes, bottom-up, every descendant element left with no attributes, no non-whitespace text or
 * CDATA, and no other node kind such as a comment. CleanFile loads, cleans and saves;
 * CleanDocument starts at the root; and the recursive CleanElement reports emptiness upward so
 * that each parent removes its empty children.
 */
using System.Collections.Generic;
using System.Xml;

namespace SanitaryBrowser
{
    public class EmptyElementRemover
    {
        public static void CleanFile(string inputPath, string outputPath)
        {
            XmlDocument document = new XmlDocument();
            document.Load(inputPath);
            CleanDocument(document);
            document.Save(outputPath);
        }
        public static void CleanDocument(XmlDocument document)
        {
            if (document?.DocumentElement == null)
                return;

            // The root's own result is discarded, so the root element stays even when it ends up
            // empty.
            CleanElement(document.DocumentElement);
        }
        private static bool CleanElement(XmlElement element)
        {
            List<XmlNode> emptyChildren = new List<XmlNode>();
            bool isEmpty = true;
            foreach (XmlNode child in element.ChildNodes)
            {
                XmlElement childElement;
                if ((childElement = child as XmlElement) != null)
                {
                    // Children are cleaned first, so emptiness cascades: in <a><b><c/></b></a>, c
                    // is removed, which leaves b empty, so b is removed too.
                    if (CleanElement(childElement))
                    {
                        emptyChildren.Add(child);
                    }
                    else
                    {
                        isEmpty = false;
                    }
                }
                else if (child is XmlText || child is XmlCDataSection)
                {
                    if (!string.IsNullOrWhiteSpace(child.Value))
                    {
                        isEmpty = false;
                    }
                }
                else
                {
                    isEmpty = false;
                }
            }
            // Removal waits until the loop ends because ChildNodes is a live list that the loop is
            // enumerating.
            foreach (XmlNode child in emptyChildren)
            {
                element.RemoveChild(child);
            }
            // Any attribute, namespace declarations included, keeps the element; e.g. in <a><b>
            // </b><c x="1"/></a>, b holds only whitespace and is removed, c stays for its
            // attribute, so a is not empty.
            if (element.Attributes.Count > 0)
            {
                isEmpty = false;
            }
            return isEmpty;
        }
    }
}
