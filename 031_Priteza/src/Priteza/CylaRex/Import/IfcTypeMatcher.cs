/*
 * Creates and edits an XML file that maps each sanitary object type id to a list of IFC type
 * names. The static method writes a fresh file with one element per type and no IFC entries. An
 * instance must call Load first, since AddIfcType, RemoveIfcType, SaveDoc and ReadData all use the
 * loaded document and its root.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.CylaRex.Import
{
    public class IfcTypeMatcher
    {
        /// <summary>
        /// Both stay null until Load runs.
        /// </summary>
        private XDocument xdoc;
        private XElement root;

        public static void CreateTypesMatchXml(string pathToSanitaryTypesXml, List<SanitaryObjectType> objectTypes)
        {
            XDocument matchingTypesDoc = new XDocument(new XDeclaration("1.0",
            Encoding.UTF8.HeaderName,
            String.Empty),
            new XComment("Xml Document"));

            XElement typesEl = new XElement("types");
            // One "priteza_type" element per object type with no IFC types yet; ids must be
            // unique for ReadData to succeed.
            foreach (SanitaryObjectType sit in objectTypes)
                typesEl.Add(new XElement("priteza_type",
                new XAttribute("id", sit.ObjectTypeID),
                new XAttribute("description", sit.SubCategory.Description+" "+sit.Description)));
            matchingTypesDoc.Add(typesEl);

            // The folder is created first so that Save does not fail when it is missing.
            string typesDir = Path.GetDirectoryName(pathToSanitaryTypesXml);
            if (!Directory.Exists(typesDir))
                Directory.CreateDirectory(typesDir);

            matchingTypesDoc.Save(pathToSanitaryTypesXml);
        }

        public void Load(string path)
        {
            xdoc = XDocument.Load(path);
            root = xdoc.Root;
        }

        public void AddIfcType(string sanitaryId, string ifcType)
        {
            // The first attribute is the id, because it is added before the description; if no
            // element has that id, FirstOrDefault gives null and Add throws.
            root.Elements().FirstOrDefault(x => x.FirstAttribute.Value == sanitaryId).Add(new XElement("ifc_type", ifcType));
        }

        public void RemoveIfcType(string ifcType)
        {
            // The break stops after the first match, so only one occurrence is removed even if
            // several types list the same IFC name.
            foreach (XElement el in root.Elements())
            {
                XElement item = el.Elements().FirstOrDefault(x => x.Value == ifcType);
                if (item != null)
                {
                    item.Remove();
                    break;
                }
            }
        }

        public void SaveDoc(string path)
        {
            xdoc.Save(path);
        }

        public Dictionary<string, List<string>> ReadData()
        {
            Dictionary<string, List<string>> matches = new Dictionary<string, List<string>>();

            foreach (XElement typeElement in root.Elements())
            {
                XAttribute idAttribute = typeElement.FirstAttribute;
                // Each child's text becomes one entry, so a type with no IFC children maps to an
                // empty list.
                List<string> ifcTypes = typeElement.Elements().Select(x => x.Value).ToList();
                matches.Add(idAttribute.Value, ifcTypes);
            }

            return matches;
        }
    }
}
