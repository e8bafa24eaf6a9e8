/*
 * Rearranges the child elements of an XML document into the order an XSD declares them. Each
 * constructor compiles the schema set, then walks its global elements and complex types once,
 * filling typeSequences with each type's ordered child names and elementTypes with each element's
 * type name. SortElement then descends the tree, looks up an element's sequence through
 * GetTypeName, and re-appends its element children group by group in that order, with undeclared
 * names last. Names are matched by local name only, so namespaces play no part in the lookup.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Linq;
using System.Xml.Schema;

namespace SanitaryBrowser
{
    /// <summary>
    /// XML şemasına göre XML ağacını düzenleyen sınıf
    /// </summary>
    public class XmlChildOrderer
    {
        /// <summary>
        /// Maps a type key to its child element names in declaration order, each name once. Keys
        /// are named complex types, global elements with an anonymous type, or a local element's
        /// name plus "_Type".
        /// </summary>
        private Dictionary<string, List<string>> typeSequences;
        /// <summary>
        /// A later declaration of the same element name, in any type, replaces an earlier entry.
        /// </summary>
        private Dictionary<string, string> elementTypes; // Element -> Type Adı eşleştirmesi
        private XmlSchemaSet schemaSet;
        
        public XmlChildOrderer(string schemaPath)
        {
            // XSD'den şema kümesi oluştur
            schemaSet = new XmlSchemaSet();
            // A null target namespace takes the namespace from the schema file itself. Compile
            // must run before the analysis so that GlobalTypes can resolve base types.
            schemaSet.Add(null, schemaPath);
            schemaSet.Compile();
            
            typeSequences = new Dictionary<string, List<string>>();
            elementTypes = new Dictionary<string, string>();
            AnalyzeSchemas();
        }
        
        public XmlChildOrderer(XmlSchema schema)
        {
            // Doğrudan XmlSchema nesnesinden şema kümesi oluştur
            schemaSet = new XmlSchemaSet();
            schemaSet.Add(schema);
            schemaSet.Compile();
            
            typeSequences = new Dictionary<string, List<string>>();
            elementTypes = new Dictionary<string, string>();
            AnalyzeSchemas();
        }
        
        /// <summary>
        /// XML belgesindeki tüm element sıralarını XSD'ye göre düzenler (recursive)
        /// </summary>
        public void SortDocument(XmlDocument xmlDoc)
        {
            if (xmlDoc == null)
            {
                throw new ArgumentNullException(nameof(xmlDoc));
            }
            
            if (xmlDoc.DocumentElement == null)
            {
                throw new InvalidOperationException("XML document has no root element");
            }
            
            SortElement(xmlDoc.DocumentElement);
        }
        
        /// <summary>
        /// XML dosyasındaki element sıralarını düzenleyip kaydeder
        /// </summary>
        public void SortFile(string inputPath, string outputPath)
        {
            // XmlDocument.Load reads the whole file before Save writes, so inputPath and
            // outputPath may name the same file.
            XmlDocument document = new XmlDocument();
            document.Load(inputPath);
            
            SortDocument(document);
            
            document.Save(outputPath);
        }
        
        private void SortElement(XmlElement element)
        {
            string typeName = GetTypeName(element);
            
            // Elements with no known or an empty sequence keep their own child order, but their
            // descendants are still sorted.
            if (string.IsNullOrEmpty(typeName) || !typeSequences.ContainsKey(typeName) || typeSequences[typeName].Count == 0)
            {
                foreach (XmlNode child in element.ChildNodes)
                {
                    if (child is XmlElement childElement)
                    {
                        SortElement(childElement);
                    }
                }
                return;
            }
            
            List<string> order = typeSequences[typeName];
            
            // Only element nodes are collected, so text, whitespace and comments stay put and
            // every reordered element ends up after them.
            List<XmlNode> childElements = new List<XmlNode>();
            foreach (XmlNode node in element.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element)
                {
                    childElements.Add(node);
                }
            }
            
            Dictionary<string, List<XmlNode>> groups = new Dictionary<string, List<XmlNode>>();
            foreach (XmlNode node in childElements)
            {
                if (!groups.ContainsKey(node.LocalName))
                {
                    groups[node.LocalName] = new List<XmlNode>();
                }
                groups[node.LocalName].Add(node);
                
                // Children are sorted before they are moved, and moving them keeps their already
                // sorted subtrees intact.
                if (node is XmlElement nodeElement)
                {
                    SortElement(nodeElement);
                }
            }
            
            foreach (XmlNode node in childElements.ToList())
            {
                element.RemoveChild(node);
            }
            
            // Example: with order [a, b, c] and children c, x, a, c, the result is a, c, c, x.
            // Same-name elements keep their document order, and x, which the sequence lacks, goes
            // after all known names.
            foreach (string name in order)
            {
                if (groups.ContainsKey(name))
                {
                    foreach (XmlNode node in groups[name])
                    {
                        element.AppendChild(node);
                    }
                }
            }
            
            foreach (KeyValuePair<string, List<XmlNode>> group in groups)
            {
                if (!order.Contains(group.Key))
                {
                    foreach (XmlNode node in group.Value)
                    {
                        element.AppendChild(node);
                    }
                }
            }
        }
        
        /// <summary>
        /// XSD'den tüm complexType'ları ve dizileri analiz eder
        /// </summary>
        private void AnalyzeSchemas()
        {
            foreach (XmlSchema schema in schemaSet.Schemas())
            {
                ProcessSchema(schema);
            }
        }
        
        /// <summary>
        /// XmlSchema içindeki tüm elementleri tarayıp complexType içindeki dizileri toplar
        /// </summary>
        private void ProcessSchema(XmlSchema schema)
        {
            // Only top-level items are visited, and local declarations are reached through the
            // particles of these types.
            foreach (XmlSchemaObject item in schema.Items)
            {
                if (item is XmlSchemaElement schemaElement)
                {
                    ProcessElement(schemaElement);
                }
                else if (item is XmlSchemaComplexType complexType)
                {
                    ProcessComplexType(complexType, complexType.Name);
                }
            }
        }
        
        /// <summary>
        /// XML elementini ve tipini ilişkilendirir
        /// </summary>
        private void ProcessElement(XmlSchemaElement schemaElement)
        {
            // A named type is recorded for the element. An anonymous complex type is registered
            // under the element's own name, which GetTypeName finds through its second lookup when
            // elementTypes holds no entry for that name.
            if (!string.IsNullOrEmpty(schemaElement.SchemaTypeName.Name))
            {
                elementTypes[schemaElement.Name] = schemaElement.SchemaTypeName.Name;
            }
            
            if (schemaElement.SchemaType is XmlSchemaComplexType complexType)
            {
                ProcessComplexType(complexType, schemaElement.Name);
            }
        }
        
        /// <summary>
        /// Bir complexType içindeki elementlerin sırasını toplar
        /// </summary>
        private void ProcessComplexType(XmlSchemaComplexType complexType, string typeName)
        {
            List<string> names = new List<string>();
            
            if (complexType.ContentModel is XmlSchemaComplexContent complexContent)
            {
                if (complexContent.Content is XmlSchemaComplexContentExtension extension)
                {
                    string baseTypeName = extension.BaseTypeName.Name;
                    // Extension prepends the base type's children. A base not yet analysed is
                    // analysed first.
                    if (!typeSequences.ContainsKey(baseTypeName) && schemaSet.GlobalTypes[extension.BaseTypeName] is XmlSchemaComplexType baseType)
                    {
                        // Needed because schema items can declare a derived type before its base.
                        // A built-in or simple base is not a complex type and adds no children.
                        ProcessComplexType(baseType, baseTypeName);
                    }
                    if (typeSequences.ContainsKey(baseTypeName))
                    {
                        // Example: a base with children id and name, extended by price, yields id,
                        // name, price.
                        names.AddRange(typeSequences[baseTypeName]);
                    }
                    
                    ProcessParticle(extension.Particle, names);
                }
                else if (complexContent.Content is XmlSchemaComplexContentRestriction restriction)
                {
                    // A restriction restates its full content, so only its own particle is used.
                    ProcessParticle(restriction.Particle, names);
                }
            }
            else if (!(complexType.ContentModel is XmlSchemaSimpleContent))
            {
                // Reached for plain complex content. Simple content skips this and keeps an empty
                // list, so SortElement leaves those elements' children in their order.
                ProcessParticle(complexType.Particle, names);
            }
            
            // Overwrites any earlier entry, so a base analysed early for an extension is analysed
            // again, with the same result, when the schema loop reaches it.
            typeSequences[typeName] = names;
        }
        
        /// <summary>
        /// Bir particle (sequence, choice veya all) içindeki elementleri sırayla tarar
        /// </summary>
        private void ProcessParticle(XmlSchemaParticle particle, List<string> names)
        {
            // A null particle, and any kind not handled below such as a wildcard, adds no names.
            if (particle == null)
            {
                return;
            }
            
            // Sequence, choice and all are treated alike, with items appended in declaration
            // order, so choice alternatives are ordered as listed.
            if (particle is XmlSchemaSequence sequence)
            {
                foreach (XmlSchemaObject item in sequence.Items)
                {
                    ProcessSchemaObject(item, names);
                }
            }
            else if (particle is XmlSchemaChoice choice)
            {
                foreach (XmlSchemaObject item in choice.Items)
                {
                    ProcessSchemaObject(item, names);
                }
            }
            else if (particle is XmlSchemaAll all)
            {
                foreach (XmlSchemaObject item in all.Items)
                {
                    ProcessSchemaObject(item, names);
                }
            }
            else if (particle is XmlSchemaGroupRef groupRef)
            {
                // Searches each schema's groups for the referenced name and uses the first match.
                foreach (XmlSchema schema in schemaSet.Schemas())
                {
                    if (schema.Groups[groupRef.RefName] is XmlSchemaGroup group)
                    {
                        ProcessParticle(group.Particle, names);
                        break;
                    }
                }
            }
        }
        
        /// <summary>
        /// XmlSchemaObject içindeki elementleri names listesine ekler
        /// </summary>
        private void ProcessSchemaObject(XmlSchemaObject schemaObject, List<string> names)
        {
            if (schemaObject is XmlSchemaElement schemaElement)
            {
                // A reference adds only the referenced name, and its type mapping comes from the
                // global declaration handled by ProcessElement.
                if (schemaElement.RefName != null && !schemaElement.RefName.IsEmpty)
                {
                    string refName = schemaElement.RefName.Name;
                    if (!names.Contains(refName))
                    {
                        names.Add(refName);
                    }
                    return;
                }
                // Duplicates are skipped, so a name keeps the position of its first occurrence.
                if (!names.Contains(schemaElement.Name))
                {
                    names.Add(schemaElement.Name);
                }
                if (!string.IsNullOrEmpty(schemaElement.SchemaTypeName.Name))
                {
                    elementTypes[schemaElement.Name] = schemaElement.SchemaTypeName.Name;
                }
                if (schemaElement.SchemaType is XmlSchemaComplexType complexType)
                {
                    // The anonymous nested type is keyed by the element name plus "_Type", and
                    // elementTypes is pointed at that key.
                    string typeName = schemaElement.Name + "_Type"; 
                    ProcessComplexType(complexType, typeName);
                    elementTypes[schemaElement.Name] = typeName;
                }
            }
            else if (schemaObject is XmlSchemaParticle particle)
            {
                // Nested groups, such as a sequence inside a choice, are flattened into the same
                // name list.
                ProcessParticle(particle, names);
            }
        }
        
        private string GetTypeName(XmlElement element)
        {
            // The element's recorded type is tried first, then the element name itself as a type
            // key. Null means no sequence is known, so the children keep their order.
            if (elementTypes.ContainsKey(element.LocalName))
            {
                return elementTypes[element.LocalName];
            }
            
            if (typeSequences.ContainsKey(element.LocalName))
            {
                return element.LocalName;
            }
            
            return null;
        }
    }
}
