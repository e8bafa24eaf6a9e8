/*
 * Prunes an XML document down to what a compiled XSD allows and can then drop empty elements. The
 * constructor compiles the schema and walks its declarations once into three maps keyed by
 * unqualified names: allowed child element names, allowed attribute names, and whether each
 * element is required. CleanDocument optionally validates, which only prints a warning, then
 * removes unlisted attributes and child elements through the recursive CleanElement, and finally
 * runs RemoveEmptyElements, which spares elements marked required. Because keys ignore namespaces
 * and nesting, all declarations sharing a local name share one entry.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;

namespace SanitaryBrowser
{
public class SchemaXmlCleaner
{
    /// <summary>
    /// Compiled in the constructor before any map is built, and assigned to each document's Schemas
    /// when validating.
    /// </summary>
    private XmlSchemaSet schemaSet;
    /// <summary>
    /// Maps an element local name or a named complex type's name to the local names of the element
    /// children it may hold; with removeUnknownElements set, an element whose name has no entry
    /// loses all its element children.
    /// </summary>
    private Dictionary<string, HashSet<string>> allowedChildren;
    /// <summary>
    /// Allowed attribute local names per element or type name; an element whose name has no entry
    /// keeps all its attributes.
    /// </summary>
    private Dictionary<string, HashSet<string>> allowedAttributes;
    /// <summary>
    /// Element local name to whether its declaration has minOccurs above zero; a name may be
    /// written several times and the last write wins. Only RemoveEmptyElements reads it.
    /// </summary>
    private Dictionary<string, bool> requiredElements;
    private bool validateFirst;
    private bool removeUnknownElements;
    private bool removeUnknownAttributes;
    private bool removeEmptyElements;
    public SchemaXmlCleaner(string schemaPath, bool validateFirst = true, 
        bool removeUnknownElements = true, bool removeUnknownAttributes = true, bool removeEmptyElements = true)
    {
        // Passing null as the namespace takes the target namespace from the schema itself; Compile
        // must precede BuildSchemaMaps because the post-compilation properties it reads, such as
        // ElementSchemaType, AttributeUses and BaseXmlSchemaType, are filled only by compiling,
        // and a schema that fails to load or compile throws here.
        schemaSet = new XmlSchemaSet();
        schemaSet.Add(null, schemaPath);
        schemaSet.Compile();
        allowedChildren = new Dictionary<string, HashSet<string>>();
        allowedAttributes = new Dictionary<string, HashSet<string>>();
        requiredElements = new Dictionary<string, bool>();
        this.validateFirst = validateFirst;
        this.removeUnknownElements = removeUnknownElements;
        this.removeUnknownAttributes = removeUnknownAttributes;
        this.removeEmptyElements = removeEmptyElements;
        this.BuildSchemaMaps();
    }
    /// <summary>
    /// Edits the document in place. Pruning runs before empty-element removal so that elements
    /// emptied by pruning go too, e.g. &lt;item&gt;&lt;junk/&gt;&lt;/item&gt; loses junk and then
    /// item, unless item is the root, is required, or has attributes or text. A failed validation
    /// only prints a warning, so the result is true whenever no exception is thrown.
    /// </summary>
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
        if (validateFirst && !ValidateDocument(xmlDoc))
        {
            Console.WriteLine("Warning: Document does not validate " + 
                "against schema. Cleaning will proceed but may not be perfect.");
        }
        CleanElement(xmlDoc.DocumentElement);
        if (removeEmptyElements)
        {
            // The root's own result is ignored, so the root element stays in place.
            RemoveEmptyElements(xmlDoc.DocumentElement);
        }
        return true;
    }
    /// <summary>
    /// The input is fully loaded before anything is written, and Load, cleaning and Save each throw
    /// on failure, in which case no output file is saved.
    /// </summary>
    public bool CleanFile(string inputPath, string outputPath)
    {
        XmlDocument document = new XmlDocument();
        document.Load(inputPath);
        bool result = CleanDocument(document);
        document.Save(outputPath);
        return result;
    }
    private bool ValidateDocument(XmlDocument xmlDoc)
    {
        ValidationResult result = new ValidationResult();
        result.IsValid = true;
        // Replaces any schemas already on the document with this cleaner's set; with a handler
        // passed, Validate reports problems to it instead of throwing, and any event, warning or
        // error alike, marks the result invalid.
        xmlDoc.Schemas = schemaSet;
        ValidationEventHandler handler = new ValidationEventHandler
            (result.OnValidationEvent);
        try
        {
            xmlDoc.Validate(handler);
        }
        catch (Exception ex)
        {
            // Exceptions that still escape Validate are printed and counted as invalid rather than
            // passed on.
            Console.WriteLine("Validation Exception: " + ex.Message);
            result.IsValid = false;
        }
        return result.IsValid;
    }
    private void CleanElement(XmlElement element)
    {
        // Both maps are looked up by local name only, so namespaces are ignored and elements
        // sharing a local name share one set of rules.
        string elementName = element.LocalName;
        HashSet<string> children = null;
        HashSet<string> attributes = null;
        allowedChildren.TryGetValue(elementName, out children);
        allowedAttributes.TryGetValue(elementName, out attributes);
        // With no attribute entry for this name, the attributes are left as they are.
        if (removeUnknownAttributes && attributes != null)
        {
            List<XmlAttribute> attributesToRemove = new 
                List<XmlAttribute>();
            foreach (XmlAttribute attribute
                in element.Attributes)
            {
                // Namespace declarations and attributes written with the literal xsi prefix are
                // kept regardless of the map; the test is on the text of the qualified name.
                if (!attribute.Name.StartsWith("xmlns") && 
                    !attribute.Name.StartsWith("xsi:") && 
                    !attributes.Contains(attribute.LocalName))
                {
                    attributesToRemove.Add(attribute);
                }
            }
            // Removal is deferred because element.Attributes is being enumerated above;
            // RemoveAttribute by qualified name drops the matching attribute.
            foreach (XmlAttribute attribute in attributesToRemove)
            {
                element.RemoveAttribute(attribute.Name);
            }
        }
        // When removeUnknownElements is off and this name has no child entry, the block is skipped
        // and nothing below this element is visited.
        if (children != null || removeUnknownElements)
        {
            List<XmlNode> nodesToRemove = new List<XmlNode>();
            List<XmlNode> nodesToKeep = new List<XmlNode>();
            // Only element children are sorted; text, comments and other nodes are left untouched.
            // Example: with allowedChildren["order"] = {"item"}, <order><item/><note/></order>
            // keeps and recurses into item and removes note.
            foreach (XmlNode child in element.ChildNodes)
            {
                if (child.NodeType == XmlNodeType.Element)
                {
                    if (removeUnknownElements)
                    {
                        if (children == null || !children.Contains(child.LocalName))
                        {
                            nodesToRemove.Add(child);
                            continue;
                        }
                    }
                    nodesToKeep.Add(child);
                }
            }
            // Kept children are cleaned before the removals, and removals wait until after the
            // loop because ChildNodes is a live list.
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
    /// <summary>
    /// Returns whether this element counts as empty after its own empty descendants have been
    /// removed, deciding bottom-up by content, attributes and the required flag.
    /// </summary>
    private bool RemoveEmptyElements(XmlElement element)
    {
        bool isEmpty = true;
        List<XmlNode> emptyChildren = new List<XmlNode>();
        bool required;
        foreach (XmlNode child in element.ChildNodes)
        {
            // Text and CDATA keep the element only if they hold non-whitespace characters.
            if (child.NodeType == XmlNodeType.Text || 
                child.NodeType == XmlNodeType.CDATA)
            {
                if (!string.IsNullOrWhiteSpace(child.Value))
                {
                    isEmpty = false;
                }
            }
            else if (child.NodeType == XmlNodeType.Element)
            {
                if (RemoveEmptyElements((XmlElement)child))
                {
                    emptyChildren.Add(child);
                }
                else
                {
                    isEmpty = false;
                }
            }
            else if (!string.IsNullOrWhiteSpace(child.Value))
            {
                isEmpty = false;
            }
        }
        foreach (XmlNode child in emptyChildren)
        {
            element.RemoveChild(child);
        }
        // Any attribute, namespace declarations included, keeps the element.
        if (element.Attributes.Count > 0)
        {
            isEmpty = false;
        }
        // A required name keeps the element even when empty, e.g. <name/> survives when
        // requiredElements["name"] is true; a name with no entry is treated as optional.
        if (isEmpty && requiredElements.TryGetValue(element.LocalName, out required) && required)
        {
            isEmpty = false;
        }
        return isEmpty;
    }
    private void BuildSchemaMaps()
    {
        // Fills the three maps once from every schema in the compiled set; later declarations
        // merge into entries that earlier ones created.
        foreach (XmlSchema schema 
            in schemaSet.Schemas())
        {
            ProcessSchema(schema);
        }
    }
    private void ProcessSchema(XmlSchema schema)
    {
        // Only top-level elements and named complex types are read here; other top-level items
        // contribute only through the elements and types that use them.
        foreach (XmlSchemaObject item 
            in schema.Items)
        {
            XmlSchemaElement element;
            if ((element = item as XmlSchemaElement) != null)
            {
                ProcessElement(element);
                // Written after ProcessElement, so it overrides any flag set for the same name
                // while nested declarations were processed; a global declaration has the default
                // MinOccurs of 1, so it is marked required until a later local declaration or
                // reference with that name writes false.
                requiredElements[element.Name] = element.MinOccurs > 0;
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
        // An anonymous complex type is recorded directly under the element's own name.
        if ((complexType = element.SchemaType as 
            XmlSchemaComplexType) != null)
        {
            ProcessComplexType(complexType, element.Name);
        }
        else
        {
            // For an element with a named complex type, that type is processed under the
            // element's name. Any other named type only creates an empty child set and no
            // attribute entry, so its attributes are kept.
            if (!string.IsNullOrEmpty(element.SchemaTypeName.Name) && 
                !allowedChildren.ContainsKey(element.Name))
            {
                if ((complexType = element.ElementSchemaType as XmlSchemaComplexType) != null)
                {
                    ProcessComplexType(complexType, element.Name);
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
        // Entries are created only when missing, so a type and an element with the same name, or a
        // type reached twice, merge into one set. Callers that test allowedChildren.ContainsKey
        // before calling then find this entry, which stops a named type that contains an element
        // of the same name from being processed again.
        if (!allowedChildren.ContainsKey(typeName))
        {
            allowedChildren[typeName] = new HashSet<string>();
        }
        if (!allowedAttributes.ContainsKey(typeName))
        {
            allowedAttributes[typeName] = new HashSet<string>();
        }
        XmlSchemaComplexContent complexContent;
        // AttributeUses is the compiled attribute list, which also holds attributes from attribute
        // groups and those inherited from a base type; QualifiedName.Name gives the local name.
        foreach (XmlSchemaObject item 
            in complexType.AttributeUses.Values)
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
                XmlSchemaComplexContentExtension) != null)
            {
                // A base type not yet processed is processed first, so its children are
                // inherited whatever the declaration order.
                string baseTypeName = extension.BaseTypeName.Name;
                XmlSchemaComplexType baseType = complexType.BaseXmlSchemaType as XmlSchemaComplexType;
                if (baseType != null && !string.IsNullOrEmpty(baseType.Name) &&
                    !allowedChildren.ContainsKey(baseTypeName))
                {
                    ProcessComplexType(baseType, baseTypeName);
                }
                // The base's attributes are merged in after the base itself has been processed
                // above.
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
                    if ((attribute = item as XmlSchemaAttribute) != null)
                    {
                        allowedAttributes[typeName].Add(attribute.Name);
                    }
                }
                // Children are the extension's own particle plus the base's, e.g. base Person
                // {name} extended with {id} gives {id, name}.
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
                    XmlSchemaComplexContentRestriction) != null)
                {
                    // A restriction restates its content, so only the restriction's own particle
                    // is used and the base's children are not copied.
                    ProcessParticle(restriction.Particle, typeName);
                    foreach (XmlSchemaObject item 
                        in restriction.Attributes)
                    {
                        XmlSchemaAttribute attribute;
                        if ((attribute = item as XmlSchemaAttribute) != null)
                        {
                            allowedAttributes[typeName].Add(attribute.Name);
                        }
                    }
                }
            }
        }
        else
        {
            XmlSchemaSimpleContent simpleContent;
            // Simple content carries text but no element children, so the child set stays empty
            // and only attributes are added.
            if ((simpleContent = complexType.ContentModel as XmlSchemaSimpleContent) != 
                null)
            {
                XmlSchemaSimpleContentExtension simpleExtension;
                if ((simpleExtension = simpleContent.Content as 
                    XmlSchemaSimpleContentExtension) != null)
                {
                    foreach (XmlSchemaObject item 
                        in simpleExtension.Attributes)
                    {
                        XmlSchemaAttribute attribute;
                        if ((attribute = item as XmlSchemaAttribute) !=
                            null)
                        {
                            allowedAttributes[typeName].Add(attribute.Name);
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
                            if ((attribute = item as XmlSchemaAttribute) != null)
                            {
                                allowedAttributes[typeName].Add(attribute.Name);
                            }
                        }
                    }
                }
            }
            else
            {
                // With no content model, the type's own particle lists its children directly.
                ProcessParticle(complexType.Particle, typeName);
            }
        }
    }
    private void ProcessParticle(XmlSchemaParticle particle, 
        string typeName)
    {
        // Sequence, choice and all are flattened alike into one set, so order, choice and
        // occurrence limits are not enforced; a group reference goes through its Particle, which
        // compilation resolves.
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
    /// <summary>
    /// Records one particle entry under typeName and recurses into nested groups. Group references
    /// are resolved by ProcessParticle, and wildcards are not handled here.
    /// </summary>
    private void ProcessParticleItem(XmlSchemaObject item,
        string typeName)
    {
        XmlSchemaElement element;
        if ((element = item as XmlSchemaElement) != null)
        {
            if (element.RefName != null && !element.RefName.IsEmpty)
            {
                // A reference adds the referenced global name and its required flag; that
                // element's own children and attributes come from its global declaration.
                string referencedName = element.RefName.Name;
                allowedChildren[typeName].Add(referencedName);
                requiredElements[referencedName] = element.MinOccurs > 0;
                return;
            }
            // A local declaration's own MinOccurs, default 1, decides the flag and overwrites any
            // earlier value for the same name.
            allowedChildren[typeName].Add(element.Name);
            requiredElements[element.Name] = element.MinOccurs > 0;
            XmlSchemaComplexType complexType;
            if ((complexType = element.SchemaType as XmlSchemaComplexType) != null)
            {
                // The anonymous type is processed under a derived key, e.g. item becomes
                // item_Type, then its children are merged into the element-name entry; attributes
                // are copied only if that name had no attribute entry yet, so the first
                // declaration of the name fixes them.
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
                    allowedAttributes[element.Name] = new HashSet<string>(allowedAttributes[innerTypeName]);
                }
            }
            else if (!element.SchemaTypeName.IsEmpty && !allowedChildren.ContainsKey(element.Name) &&
                (complexType = element.ElementSchemaType as XmlSchemaComplexType) != null)
            {
                // A named complex type is processed under the element's name only the first time
                // that name is seen.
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
    /// Gathers validation events: the caller sets IsValid to true first, and any event, whatever
    /// its severity, prints its message and turns IsValid false.
    /// </summary>
    private sealed class ValidationResult
    {
        public bool IsValid;
        public ValidationResult()
        {
        }
        internal void OnValidationEvent(object
            sender, ValidationEventArgs e)
        {
            IsValid = false;
            if (e.Severity == XmlSeverityType.Error)
            {
                Console.WriteLine("Validation Error: " + 
                    e.Message);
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
