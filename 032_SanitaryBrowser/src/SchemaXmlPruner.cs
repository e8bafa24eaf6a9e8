/*
 * Strips from an XML document the attributes and child elements that a compiled XSD does not
 * declare for each element, and leaves everything else as it is. Construction compiles the schema
 * and builds two lookup tables, allowed child element names and allowed attribute names, keyed by
 * element local name or complex type name. CleanDocument optionally validates, printing a warning
 * only, then walks the tree from the root through the recursive CleanElement. No element is
 * removed for being empty; elements and attributes stay or go only by name.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;

namespace SanitaryBrowser
{
    public class SchemaXmlPruner
    {
        /// <summary>
        /// Compiled before the tables are built and assigned to the document when validating.
        /// </summary>
        private XmlSchemaSet schemaSet;
        /// <summary>
        /// Element local name or complex type name to allowed child element local names; when
        /// removeUnknownElements is set, a missing entry means every element child is removed.
        /// </summary>
        private Dictionary<string, HashSet<string>> allowedChildren;
        /// <summary>
        /// Allowed attribute local names per element or type name; a missing entry means the
        /// element's attributes are all kept.
        /// </summary>
        private Dictionary<string, HashSet<string>> allowedAttributes;
        private bool validateFirst;
        private bool removeUnknownElements;
        private bool removeUnknownAttributes;
        public SchemaXmlPruner(string schemaPath, bool validateFirst = true, 
            bool removeUnknownElements = true, bool removeUnknownAttributes = true)
        {
            // The null namespace argument takes the target namespace from the schema file; Compile
            // must run before BuildSchemaMaps because ElementSchemaType and BaseXmlSchemaType are
            // set only by compiling, and a bad schema throws from here.
            schemaSet = new XmlSchemaSet();
            schemaSet.Add(null, schemaPath);
            schemaSet.Compile();
            allowedChildren = new Dictionary<string, HashSet<string>>();
            allowedAttributes = new Dictionary<string, HashSet<string>>();
            this.validateFirst = validateFirst;
            this.removeUnknownElements = removeUnknownElements;
            this.removeUnknownAttributes = removeUnknownAttributes;
            this.BuildSchemaMaps();
        }
        public bool CleanDocument(XmlDocument xmlDoc)
        {
            if (xmlDoc == null)
            {
                throw new ArgumentNullException("xmlDoc");
            }
            if (xmlDoc.DocumentElement == null)
            {
                throw new InvalidOperationException(
                    "XML document has no root element");
            }
            // Validation failures only produce a warning, so this returns true whenever no
            // exception is thrown.
            if (validateFirst && !ValidateDocument(xmlDoc))
            {
                Console.WriteLine(
                    "Warning: Document does not validate " + 
                    "against schema. Cleaning will proceed but " + 
                    "may not be perfect.");
            }
            // The document is changed in place; elements left empty by pruning remain, and the
            // root element itself is never removed.
            CleanElement(xmlDoc.DocumentElement);
            return true;
        }
        public bool CleanFile(string inputPath, string outputPath)
        {
            // The input is read in full before cleaning, and nothing is saved if loading or
            // cleaning throws.
            XmlDocument document = new XmlDocument();
            document.Load(inputPath);
            bool result = CleanDocument(document);
            document.Save(outputPath);
            return result;
        }
        private bool ValidateDocument(XmlDocument xmlDoc)
        {
            ValidationOutcome outcome = new ValidationOutcome();
            outcome.IsValid = true;
            // Overwrites any schemas already set on the document; with a handler supplied,
            // Validate reports problems to it rather than throwing, and a warning marks the
            // outcome invalid just as an error does.
            xmlDoc.Schemas = schemaSet;
            ValidationEventHandler handler =
                new ValidationEventHandler(outcome.OnValidationEvent);
            try
            {
                xmlDoc.Validate(handler);
            }
            catch (Exception ex)
            {
                // Exceptions that still escape Validate are printed and counted as invalid.
                Console.WriteLine("Validation Exception: " + 
                    ex.Message);
                outcome.IsValid = false;
            }
            return outcome.IsValid;
        }
        private void CleanElement(XmlElement element)
        {
            // Both tables are keyed by local name, so the namespace of the element plays no part
            // in the lookup.
            string elementName = element.LocalName;
            HashSet<string> children = null;
            HashSet<string> attributes = null;
            allowedChildren.TryGetValue(elementName, out children);
            allowedAttributes.TryGetValue(elementName, out attributes);
            // No attribute entry for this name means its attributes are kept untouched.
            if (removeUnknownAttributes && attributes != null)
            {
                List<XmlAttribute> attributesToRemove = new 
                    List<XmlAttribute>();
                foreach (XmlAttribute attribute 
                    in element.Attributes)
                {
                    // Example: with allowedAttributes["item"] = {"sku"}, <item sku="1" color="red"
                    // xmlns:p="..."> loses color, while sku and the namespace declaration stay;
                    // names starting with xmlns or the literal xsi: prefix are exempt.
                    if (!attribute.Name.StartsWith("xmlns") && 
                        !attribute.Name.StartsWith("xsi:") && 
                        !attributes.Contains(attribute.LocalName))
                    {
                        attributesToRemove.Add(attribute);
                    }
                }
                // Removal happens after the scan because the attribute collection is being
                // enumerated.
                foreach (XmlAttribute attribute in attributesToRemove)
                {
                    element.RemoveAttribute(attribute.Name);
                }
            }
            // With removeUnknownElements off and no child entry for this name, this subtree is not
            // visited at all.
            if (children != null || removeUnknownElements)
            {
                List<XmlNode> nodesToRemove = new List<XmlNode>();
                List<XmlNode> nodesToKeep = new List<XmlNode>();
                foreach (XmlNode child in element.ChildNodes)
                {
                    // Non-element children such as text and comments are never removed here; an
                    // element child not in the set, or under a name with no entry, is queued for
                    // removal.
                    if (child.NodeType == XmlNodeType.Element)
                    {
                        if (removeUnknownElements)
                        {
                            if (children == null || 
                                !children.Contains(child.LocalName))
                            {
                                nodesToRemove.Add(child);
                                continue;
                            }
                        }
                        nodesToKeep.Add(child);
                    }
                }
                // Recursion covers kept children only; removals wait until after the loop because
                // ChildNodes is live.
                foreach (XmlNode child in nodesToKeep)
                {
                    CleanElement((XmlElement)child);
                }
                foreach (XmlNode child in nodesToRemove)
                {
                    element.RemoveChild(child);
                }
            }
        }
        private void BuildSchemaMaps()
        {
            // Builds both tables once from every schema in the compiled set; later declarations
            // merge into existing entries.
            foreach (XmlSchema schema 
                in schemaSet.Schemas())
            {
                ProcessSchema(schema);
            }
        }
        private void ProcessSchema(XmlSchema
            schema)
        {
            // Only top-level elements and named complex types are read; no required flags are
            // kept, since nothing here removes empty elements.
            foreach (XmlSchemaObject item 
                in schema.Items)
            {
                XmlSchemaElement element;
                if ((element = item as XmlSchemaElement) != null)
                {
                    ProcessElement(element);
                }
                else
                {
                    XmlSchemaComplexType complexType;
                    if ((complexType = item as XmlSchemaComplexType) != null)
                    {
                        ProcessComplexType(complexType, complexType.Name);
                    }
                }
            }
        }
        private void ProcessElement(XmlSchemaElement
            element)
        {
            XmlSchemaComplexType complexType;
            // An anonymous complex type is recorded under the element's name.
            if ((complexType = element.SchemaType as 
                XmlSchemaComplexType) != null)
            {
                ProcessComplexType(complexType, element.Name);
            }
            else
            {
                // An element with a named simple type gets an empty child set, so all of its element
                // children will be removed.
                if (!string.IsNullOrEmpty(element.SchemaTypeName.Name) &&
                    !allowedChildren.ContainsKey(element.Name))
                {
                    XmlSchemaComplexType namedType = element.ElementSchemaType as XmlSchemaComplexType;
                    if (namedType != null)
                    {
                        ProcessComplexType(namedType, element.Name);
                    }
                    else
                    {
                        allowedChildren[element.Name] = new HashSet<string>();
                    }
                }
            }
        }
        private void ProcessComplexType(XmlSchemaComplexType
            complexType, string typeName)
        {
            // Entries are created only when absent, so an element and a type with the same name
            // merge; callers that check allowedChildren.ContainsKey first then skip a named type
            // already being processed, which ends recursion through a type that contains an
            // element of the same name.
            if (!allowedChildren.ContainsKey(typeName))
            {
                allowedChildren[typeName] = new HashSet<string>();
            }
            if (!allowedAttributes.ContainsKey(typeName))
            {
                allowedAttributes[typeName] = new HashSet<string>();
            }
            XmlSchemaComplexContent complexContent;
            // Attributes holds only what is declared directly on the type, and items that are not
            // XmlSchemaAttribute, such as attribute-group references, fail the cast and are passed
            // over; for complex or simple content the attributes sit in the extension or
            // restriction, which the branches below read.
            foreach (XmlSchemaObject item 
                in complexType.Attributes)
            {
                XmlSchemaAttribute attribute;
                if ((attribute = item as XmlSchemaAttribute) != null)
                {
                    allowedAttributes[typeName].Add(attribute.QualifiedName.Name);
                }
            }
            if ((complexContent = complexType.ContentModel as 
                XmlSchemaComplexContent) != null)
            {
                XmlSchemaComplexContentExtension extension;
                if ((extension = complexContent.Content as 
                    XmlSchemaComplexContentExtension) != 
                    null)
                {
                    // A base type not yet processed is processed first, so its children and
                    // attributes are inherited whatever the declaration order.
                    string baseTypeName = extension.BaseTypeName.Name;
                    XmlSchemaComplexType baseType = complexType.BaseXmlSchemaType as XmlSchemaComplexType;
                    if (baseType != null && !string.IsNullOrEmpty(baseType.Name) &&
                        !allowedChildren.ContainsKey(baseTypeName))
                    {
                        ProcessComplexType(baseType, baseTypeName);
                    }
                    // Base attributes are copied after the base has been processed above, so
                    // inheritance does not depend on declaration order.
                    if (allowedAttributes.ContainsKey(baseTypeName))
                    {
                        foreach (string name 
                            in allowedAttributes[baseTypeName])
                        {
                            allowedAttributes[typeName].Add(name);
                        }
                    }
                    foreach (XmlSchemaObject item 
                        in extension.Attributes)
                    {
                        XmlSchemaAttribute attribute;
                        if ((attribute = item as XmlSchemaAttribute) != 
                            null)
                        {
                            allowedAttributes[typeName].Add(attribute.QualifiedName.Name);
                        }
                    }
                    // The child set is the extension's particle plus the base's children, e.g.
                    // base Shape {label} extended with {radius} gives {radius, label}.
                    ProcessParticle(extension.Particle, typeName);
                    if (allowedChildren.ContainsKey(baseTypeName))
                    {
                        foreach (string name 
                            in allowedChildren[baseTypeName])
                        {
                            allowedChildren[typeName].Add(name);
                        }
                    }
                }
                else
                {
                    XmlSchemaComplexContentRestriction restriction;
                    if ((restriction = complexContent.Content as 
                        XmlSchemaComplexContentRestriction) 
                        != null)
                    {
                        // Only the restriction's own particle and attributes are used; the base's
                        // children are not copied.
                        ProcessParticle(restriction.Particle, typeName);
                        foreach (XmlSchemaObject item 
                            in restriction.Attributes)
                        {
                            XmlSchemaAttribute attribute;
                            if ((attribute = item as XmlSchemaAttribute) != 
                                null)
                            {
                                allowedAttributes[typeName].Add(attribute.QualifiedName.Name);
                            }
                        }
                    }
                }
            }
            else
            {
                XmlSchemaSimpleContent simpleContent;
                // Simple content allows no element children, so only attributes are recorded and
                // the child set stays empty.
                if ((simpleContent = complexType.ContentModel as 
                    XmlSchemaSimpleContent) != null)
                {
                    XmlSchemaSimpleContentExtension simpleExtension;
                    if ((simpleExtension = simpleContent.Content as 
                        XmlSchemaSimpleContentExtension) != 
                        null)
                    {
                        foreach (XmlSchemaObject item 
                            in simpleExtension.Attributes)
                        {
                            XmlSchemaAttribute attribute;
                            if ((attribute = item as XmlSchemaAttribute) !=
                                null)
                            {
                                allowedAttributes[typeName].Add(attribute.QualifiedName.Name);
                            }
                        }
                    }
                    else
                    {
                        XmlSchemaSimpleContentRestriction simpleRestriction;
                        if ((simpleRestriction = simpleContent.Content as 
                            XmlSchemaSimpleContentRestriction) 
                            != null)
                        {
                            foreach (XmlSchemaObject item 
                                in simpleRestriction.Attributes)
                            {
                                XmlSchemaAttribute attribute;
                                if ((attribute = item as XmlSchemaAttribute) 
                                    != null)
                                {
                                    allowedAttributes[typeName].Add(attribute.QualifiedName.Name);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // With no content model, the type's particle lists its children directly.
                    ProcessParticle(complexType.Particle, typeName);
                }
            }
        }
        private void ProcessParticle(XmlSchemaParticle particle, 
            string typeName)
        {
            // All three compositors are flattened into one name set, ignoring order and occurrence
            // counts; a group reference is followed through its compiled Particle.
            if (particle == null)
            {
                return;
            }
            XmlSchemaSequence sequence;
            if ((sequence = particle as XmlSchemaSequence) != null)
            {
                foreach (XmlSchemaObject item 
                    in sequence.Items)
                {
                    ProcessParticleItem(item, typeName);
                }
            }
            else
            {
                XmlSchemaChoice choice;
                if ((choice = particle as XmlSchemaChoice) != null)
                {
                    foreach (XmlSchemaObject item 
                        in choice.Items)
                    {
                        ProcessParticleItem(item, typeName);
                    }
                }
                else
                {
                    XmlSchemaAll all;
                    if ((all = particle as XmlSchemaAll) != null)
                    {
                        foreach (XmlSchemaObject item 
                            in all.Items)
                        {
                            ProcessParticleItem(item, typeName);
                        }
                    }
                    else
                    {
                        XmlSchemaGroupRef groupRef;
                        if ((groupRef = particle as XmlSchemaGroupRef) != null)
                        {
                            ProcessParticle(groupRef.Particle, typeName);
                        }
                    }
                }
            }
        }
        private void ProcessParticleItem(XmlSchemaObject item,
            string typeName)
        {
            XmlSchemaElement element;
            if ((element = item as XmlSchemaElement) != null)
            {
                if (element.RefName != null && !element.RefName.IsEmpty)
                {
                    // A reference records only the referenced name; that element's own rules come
                    // from its global declaration.
                    allowedChildren[typeName].Add(element.RefName.Name);
                    return;
                }
                allowedChildren[typeName].Add(element.Name);
                XmlSchemaComplexType complexType;
                if ((complexType = element.SchemaType as XmlSchemaComplexType) 
                    != null)
                {
                    // The anonymous type is processed under a derived key, e.g. entry becomes
                    // entry_Type, and its children are merged into the element-name entry;
                    // attributes are copied only when the element name has no attribute entry yet,
                    // so the first declaration wins.
                    string innerTypeName = element.Name + "_Type";
                    ProcessComplexType(complexType, innerTypeName);
                    if (!allowedChildren.ContainsKey(element.Name))
                    {
                        allowedChildren[element.Name] = new HashSet<string>();
                    }
                    foreach (string name 
                        in allowedChildren[innerTypeName])
                    {
                        allowedChildren[element.Name].Add(name);
                    }
                    if (allowedAttributes.ContainsKey(innerTypeName) && 
                        !allowedAttributes.ContainsKey(element.Name))
                    {
                        allowedAttributes[element.Name] = new 
                            HashSet<string>(allowedAttributes[innerTypeName]);
                    }
                }
                else if (!string.IsNullOrEmpty(element.SchemaTypeName.Name) &&
                    !allowedChildren.ContainsKey(element.Name) &&
                    (complexType = element.ElementSchemaType as XmlSchemaComplexType) != null)
                {
                    // A named complex type is processed under the element's name only the first
                    // time that name appears.
                    ProcessComplexType(complexType, element.Name);
                }
            }
            else
            {
                XmlSchemaParticle particle;
                if ((particle = item as XmlSchemaParticle) != 
                    null)
                {
                    ProcessParticle(particle, typeName);
                }
            }
        }
        /// <summary>
        /// Collects validation events: IsValid starts true when the caller sets it, and every
        /// event, warning or error, prints its message and sets it false.
        /// </summary>
        private sealed class ValidationOutcome
        {
            public bool IsValid;
            public ValidationOutcome()
            {
            }
            internal void OnValidationEvent(object
                sender, ValidationEventArgs e)
            {
                IsValid = false;
                if (e.Severity == XmlSeverityType.Error)
                {
                    Console.WriteLine("Validation Error: " + e.Message);
                }
                else
                {
                    Console.WriteLine("Validation Warning: " + 
                        e.Message);
                }
            }
        }
    }
}
