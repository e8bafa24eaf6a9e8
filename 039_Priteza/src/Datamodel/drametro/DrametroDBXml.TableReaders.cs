/*
 * Builds the in-memory catalogue from two XML documents: Var.XmlDocument supplies object links,
 * variation values and variation assignments, while Geo.XmlDocument supplies geometry objects,
 * material definitions, materials and sub-assembly placements. Each reader finds its elements by
 * tag name, resolves IDs against shared lookup collections (the *Map fields, GeoObjects,
 * Materialdefinitions, Materials, Baugruppes, SchemaMap, Variations) and links what it finds,
 * logging and skipping any reference it cannot resolve. Several readers depend on others:
 * materials look up definitions, material variation values look up materials, and placements look
 * up GeoObjects, so the reader that fills a collection has to run first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.Priteza.Datamodel.drametro.Var;
using GalmeRel;

namespace Priteza.Datamodel.Drametro
{
    public partial class DrametroDBXml : IDrametroDB
    {
        /// <summary>
        /// Walks every Objekt element of the Var document and, for each Zuordnung_REF inside its
        /// Objekt_REFS, links the Objekt (source) to the object named by Objekt_ID_Ziel (target)
        /// according to the two-letter Inhalt code. After linking it snapshots the lookup maps into
        /// the m_ arrays, hangs one grouping node per non-empty category under Root, and gives Root
        /// every article and article set in sorted order. The maps must already hold the objects,
        /// since unresolved IDs are only logged and never created here.
        /// </summary>
        private void ReadZuordnungTable()
        {
            // GetElementsByTagName returns matching elements at any depth of the document, not
            // only direct children of the root.
            XmlNodeList zuordnungElements = Var.XmlDocument.GetElementsByTagName("Objekt");
            int count = zuordnungElements.Count;
            // With no Objekt elements the linking is skipped, but the snapshot and Root grouping
            // below still run over whatever the maps hold.
            if (count > 0)
            {
                foreach (XmlNode objektNode in zuordnungElements)
                {
                    // GetStrID turns the raw ID into the key form used to index the maps; the
                    // source side is looked up only by this key and, unlike the target side, is
                    // not compared against its original spelling.
                    string nodeIdentifier = GetStrID(GetStringAttribute(objektNode, "Objekt_ID"));
                    string originalNodeIdentifier = GetStrID(GetStringAttribute(objektNode, "Objekt_ID"));
                    if (objektNode.HasChildNodes)
                    {
                        // The XmlElement indexer returns the first child element with that name,
                        // or null, so an Objekt without Objekt_REFS contributes no links.
                        var refererence = ((XmlElement)objektNode)["Objekt_REFS"];
                        if (refererence != null)
                        {
                            // Each child of Objekt_REFS is cast to XmlElement by the loop, so the
                            // block is expected to hold elements only; children other than
                            // Zuordnung_REF are ignored here and read by other methods.
                            foreach (XmlElement referenceObj in refererence)
                            {
                                if (referenceObj.Name == "Zuordnung_REF")
                                {
                                    var childElement = referenceObj;
                                    // The raw target ID is kept next to its key form so that a
                                    // mismatch with the stored object's original ID can be
                                    // detected below.
                                    string originalArticleNumber = GetStringAttribute(childElement, "Objekt_ID_Ziel");
                                    string articleNumber = GetStrID(originalArticleNumber);
                                    // Inhalt names the link as source letter then target letter,
                                    // e.g. WA links a Warengruppe to an article and LP a
                                    // Produktlinie to a Produktgruppe; the ?. operator passes null
                                    // to GetStrID when the element is missing.
                                    string zuordnungTyp = GetStrID(childElement["Inhalt"]?.InnerText);
                                    // Zuordnungsart is read for every link but only stored by the
                                    // AB case.
                                    string zuordnungsArt = GetStrID(childElement["Zuordnungsart"]?.InnerText);
                                    bool isSElected = zuordnungsArt == "SEL";
                                    // Every case follows the same pattern: look up the source in
                                    // the map for the first letter and the target in the map for
                                    // the second, log and move on to the next reference when
                                    // either is missing, and log but still link when only the
                                    // spelling differs. WA, WS, PA and PS add the target to
                                    // SceneObjects; AB, WP, PW and LP add it to Children. A code
                                    // not listed produces neither a link nor a log.
                                    switch (zuordnungTyp)
                                    {
                                        case "WA":
                                            {
                                                // A missing object is reported through a null
                                                // result; continue leaves the switch and moves on to
                                                // the next Zuordnung_REF of the same Objekt.
                                                var sourceObject = WGMap[nodeIdentifier];
                                                if (sourceObject == null)
                                                {
                                                    Log("Zuordnung has refference to " + nodeIdentifier + " [" + zuordnungTyp + ">WG]  object in ObjektID column, but VarObjekt table has no such object. Artikel zu Warengruppe.");
                                                    continue;
                                                }

                                                var targetObject = ARMap[articleNumber];
                                                if (targetObject == null)
                                                {
                                                    Log("Zuordnung (" + nodeIdentifier + ")" + " has refference to " + articleNumber + " [" + zuordnungTyp + ">AR]  object in ObjektIDZeil column, but VarObjekt table has no such object. Artikel zu Warengruppe.");
                                                    continue;
                                                }

                                                // The key lookup has already succeeded, so a
                                                // differing original ID means both spellings share
                                                // one key; the mismatch is logged and the link is
                                                // still made.
                                                if (targetObject.GetOriginalObjectID() != originalArticleNumber)
                                                {
                                                    Log("Zuordnung (" + nodeIdentifier + ")" + " has refference to " + articleNumber + " [" + zuordnungTyp + ">AR]  object in ObjektIDZeil, but UPPER/LOWER CASE IS DIDFFERENT. Artikel zu Warengruppe.");
                                                }

                                                // No duplicate check is done, so a target named by
                                                // several references is added once per reference.
                                                sourceObject.SceneObjects.Add(targetObject);
                                                break;
                                            }

                                        case "WS":
                                            {
                                                // WS mirrors WA but takes its target from the
                                                // article set map.
                                                var sourceObject = WGMap[nodeIdentifier];
                                                if (sourceObject == null)
                                                {
                                                    Log("Zuordnung has refference to " + nodeIdentifier + " [" + zuordnungTyp + ">WG]  object in ObjektID column, but Objekt table has no such object. Artikelset zu Warengruppe.");
                                                    continue;
                                                }

                                                var targetObject = ASMap[articleNumber];
                                                if (targetObject == null)
                                                {
                                                    Log("Zuordnung (" + nodeIdentifier + ") has refference to " + articleNumber + " [" + zuordnungTyp + ">AS]  object in ObjektIDZeil column, but Objekt table has no such object. Artikelset zu Warengruppe.");
                                                    continue;
                                                }

                                                if (targetObject.GetOriginalObjectID() != originalArticleNumber)
                                                {
                                                    Log("Zuordnung (" + nodeIdentifier + ") has refference to " + articleNumber + " [" + zuordnungTyp + ">AS]  object in ObjektIDZeil, but UPPER/LOWER CASE IS DIDFFERENT. Artikelset zu Warengruppe.");
                                                }

                                                sourceObject.SceneObjects.Add(targetObject);
                                                break;
                                            }

                                        case "PA":
                                            {
                                                // PA and PS mirror WA and WS with the Produktgruppe
                                                // map as source.
                                                var sourceObject = PGMap[nodeIdentifier];
                                                if (sourceObject == null)
                                                {
                                                    Log("Zuordnung table has refference to " + nodeIdentifier + " [" + zuordnungTyp + ">PG]  object in ObjektID column, but Objekt table has no such object. Artikel zu Produktgruppe.");
                                                    continue;
                                                }

                                                var targetObject = ARMap[articleNumber];
                                                if (targetObject == null)
                                                {
                                                    Log("Zuordnung (" + nodeIdentifier + ") " + " has refference to " + articleNumber + " [" + zuordnungTyp + ">AR]  object in ObjektIDZeil column, but Objekt table has no such object. Artikel zu Produktgruppe.");
                                                    continue;
                                                }

                                                if (targetObject.GetOriginalObjectID() != originalArticleNumber)
                                                {
                                                    Log("Zuordnung (" + nodeIdentifier + ") has refference to " + articleNumber + " [" + zuordnungTyp + ">AR]  object in ObjektIDZeil, but UPPER/LOWER CASE IS DIDFFERENT. Artikel zu Produktgruppe.");
                                                }

                                                sourceObject.SceneObjects.Add(targetObject);
                                                break;
                                            }

                                        case "PS":
                                            {
                                                var sourceObject = PGMap[nodeIdentifier];
                                                if (sourceObject == null)
                                                {
                                                    Log("Zuordnung has refference to " + nodeIdentifier + " [" + zuordnungTyp + ">PG]  object in ObjektID column, but Objekt table has no such object. Artikelset zu Produktgruppe.");
                                                    continue;
                                                }

                                                var targetObject = ASMap[articleNumber];
                                                if (targetObject == null)
                                                {
                                                    Log("Zuordnung (" + nodeIdentifier + ") has refference to " + articleNumber + " [" + zuordnungTyp + ">AS]  object in ObjektIDZeil column, but Objekt table has no such object. Artikelset zu Produktgruppe.");
                                                    continue;
                                                }

                                                if (targetObject.GetOriginalObjectID() != originalArticleNumber)
                                                {
                                                    Log("Zuordnung (" + nodeIdentifier + ") has refference to " + articleNumber + " [" + zuordnungTyp + ">AS]  object in ObjektIDZeil, but UPPER/LOWER CASE IS DIDFFERENT.  Artikelset zu Produktgruppe.");
                                                }

                                                sourceObject.SceneObjects.Add(targetObject);
                                                break;
                                            }

                                        case "AB":
                                            {
                                                // AB is the only case whose source comes from ARMap
                                                // and whose target comes from BaugruppeToArticleMap;
                                                // the target goes into the article's Children rather
                                                // than SceneObjects.
                                                var sourceObject = ARMap[nodeIdentifier];
                                                if (sourceObject == null)
                                                {
                                                    Log("Zuordnung has refference to " + nodeIdentifier + " [" + zuordnungTyp + ">AR]  object in ObjektID column, but Objekt table has no such object.  Baugruppe zu Artikel.");
                                                    continue;
                                                }

                                                var targetObject = BaugruppeToArticleMap[articleNumber];
                                                if (targetObject == null)
                                                {
                                                    Log("Zuordnung (" + nodeIdentifier + ") has refference to " + articleNumber + " [" + zuordnungTyp + ">BA]  object in ObjektIDZeil column, but Objekt table has no such object.  Baugruppe zu Artikel.");
                                                    continue;
                                                }

                                                if (targetObject.GetOriginalObjectID() != originalArticleNumber)
                                                {
                                                    Log("Zuordnung (" + nodeIdentifier + ") has refference to " + articleNumber + " [" + zuordnungTyp + ">BA]  object in ObjektIDZeil, but UPPER/LOWER CASE IS DIDFFERENT. Baugruppe zu Artikel");
                                                }

                                                sourceObject.Children.Add(targetObject);
                                                // Zuordnungsart is stored on the article itself, so
                                                // with several AB references for one article the
                                                // last one read decides the value.
                                                sourceObject.Zuordnungsart = zuordnungsArt;

                                                break;
                                            }


                                        // WP, PW and LP build the group hierarchy: the target
                                        // group becomes a child of the source group, with the same
                                        // lookup and logging rules as above.
                                        case "WP":
                                            {
                                                var sourceObject = WGMap[nodeIdentifier];
                                                if (sourceObject == null)
                                                {
                                                    Log("Zuordnung has refference to " + nodeIdentifier + " [" + zuordnungTyp + ">WG]  object in ObjektID column, but Objekt table has no such object. Produktgruppe zu Warengruppen .");
                                                    continue;
                                                }

                                                var targetObject = PGMap[articleNumber];
                                                if (targetObject == null)
                                                {
                                                    Log("Zuordnung (" + nodeIdentifier + ") has refference to " + articleNumber + " [" + zuordnungTyp + ">PG]  object in ObjektIDZeil column, but Objekt table has no such object. Produktgruppe zu Warengruppen .");
                                                    continue;
                                                }

                                                if (targetObject.GetOriginalObjectID() != originalArticleNumber)
                                                {
                                                    Log("Zuordnung (" + nodeIdentifier + ") has refference to " + articleNumber + " [" + zuordnungTyp + ">PG]  object in ObjektIDZeil, but UPPER/LOWER CASE IS DIDFFERENT. Produktgruppe zu Warengruppen.");
                                                }

                                                sourceObject.Children.Add(targetObject);
                                                break;
                                            }

                                        case "PW":
                                            {
                                                var sourceObject = PGMap[nodeIdentifier];
                                                if (sourceObject == null)
                                                {
                                                    Log("Zuordnung has refference to " + nodeIdentifier + " [" + zuordnungTyp + ">PG]  object in ObjektID column, but Objekt table has no such object. Warengruppe zu Produktgruppe.");
                                                    continue;
                                                }

                                                var targetObject = WGMap[articleNumber];
                                                if (targetObject == null)
                                                {
                                                    Log("Zuordnung (" + nodeIdentifier + ") has refference to " + articleNumber + " [" + zuordnungTyp + ">WG]  object in ObjektIDZeil column, but Objekt table has no such object. Warengruppe zu Produktgruppe.");
                                                    continue;
                                                }

                                                if (targetObject.GetOriginalObjectID() != originalArticleNumber)
                                                {
                                                    Log("Zuordnung (" + nodeIdentifier + ") has refference to " + articleNumber + " [" + zuordnungTyp + ">WG]  object in ObjektIDZeil, but UPPER/LOWER CASE IS DIDFFERENT. Warengruppe zu Produktgruppe.");
                                                }

                                                sourceObject.Children.Add(targetObject);
                                                break;
                                            }

                                        case "LP":
                                            {
                                                var sourceObject = PLMap[nodeIdentifier];
                                                if (sourceObject == null)
                                                {
                                                    Log("Zuordnung has refference to " + nodeIdentifier + " [" + zuordnungTyp + ">PL]  object in ObjektID column, but VarObjekt table has no such object.  Produktgruppe zu Produktlinie.");
                                                    continue;
                                                }

                                                var targetObject = PGMap[articleNumber];
                                                if (targetObject == null)
                                                {
                                                    Log("Zuordnung (" + nodeIdentifier + ") has refference to " + articleNumber + " [" + zuordnungTyp + ">PG]  object in ObjektIDZeil column, but VarObjekt table has no such object.  Produktgruppe zu Produktlinie.");
                                                    continue;
                                                }

                                                if (targetObject.GetOriginalObjectID() != originalArticleNumber)
                                                {
                                                    Log("Zuordnung (" + nodeIdentifier + ") has refference to " + articleNumber + " [" + zuordnungTyp + ">PG]  object in ObjektIDZeil, but UPPER/LOWER CASE IS DIDFFERENT. Produktgruppe zu Produktlinie.");
                                                }

                                                sourceObject.Children.Add(targetObject);
                                                break;
                                            }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Snapshots each map's values into the backing arrays after all links exist; the
            // arrays follow the maps' enumeration order and are rebuilt on every call.
            m_PLs = new VarObject[PLMap.Count];
            PLMap.Values.CopyTo(m_PLs, 0);
            m_PGs = new VarObject[PGMap.Count];
            PGMap.Values.CopyTo(m_PGs, 0);
            m_WGs = new VarObject[WGMap.Count];
            WGMap.Values.CopyTo(m_WGs, 0);

            m_ARs = new SceneObject[ARMap.Count];
            ARMap.Values.CopyTo(m_ARs, 0);
            m_ASs = new SceneObject[ASMap.Count];
            ASMap.Values.CopyTo(m_ASs, 0);

            // A category gets a grouping node under Root only when it has entries; group
            // categories are held as Children of their node, while articles and sets further down
            // are held as SceneObjects.
            if (PLs.Length != 0)
            {
                var plsObject = new VarObject("PLs");
                plsObject.Children.AddRange(PLs);
                // CalculateSceneObjects runs after the children are attached, so it works on the
                // complete group.
                plsObject.CalculateSceneObjects();
                Root.Children.Add(plsObject);
            }

            if (PGs.Length != 0)
            {
                var pgsObject = new VarObject("PGs");
                pgsObject.Children.AddRange(PGs);
                pgsObject.CalculateSceneObjects();
                // Back-links each Produktgruppe into the PGs list of every scene object it holds,
                // after CalculateSceneObjects, so it sees the SceneObjects each group holds at
                // that point; an article in two Produktgruppen gets both.
                foreach (var pg in PGs)
                {
                    foreach (SceneObject article in pg.SceneObjects)
                    {
                        article.PGs.Add(pg);
                    }
                }

                Root.Children.Add(pgsObject);
            }
            if (WGs.Length != 0)
            {
                var wgsObject = new VarObject("WGs");
                wgsObject.Children.AddRange(WGs);
                wgsObject.CalculateSceneObjects();
                // WG holds a single group, so an article held by several Warengruppen keeps the
                // one that comes last in WGs; e.g. with WGs [W1, W2] both containing article A,
                // A.WG ends as W2.
                foreach (var pg in WGs)
                {
                    foreach (SceneObject article in pg.SceneObjects)
                    {
                        article.WG = pg;
                    }
                }

                Root.Children.Add(wgsObject);
            }


            if (ARs.Length != 0)
            {
                // Articles and sets are added as SceneObjects of their node, not as Children.
                var arsObject = new VarObject("Artikels");
                arsObject.SceneObjects.AddRange(ARs);
                arsObject.CalculateSceneObjects();
                Root.Children.Add(arsObject);
            }

            if (ASs.Length != 0)
            {
                var asObject = new VarObject("ArtikelSets");
                asObject.SceneObjects.AddRange(ASs);
                asObject.CalculateSceneObjects();
                Root.Children.Add(asObject);
            }

            // Root receives all sets and then all articles directly, even when the arrays are
            // empty, and SortSceneObjects then sorts the combined list, so the insertion order is
            // only the input to that sort.
            Root.SceneObjects.AddRange(ASs);
            Root.SceneObjects.AddRange(ARs);
            Root.SortSceneObjects();
        }

        /// <summary>
        /// Creates one GeoObject per Objekt element of the Geo document, registers it in GeoObjects
        /// under its numeric ID and attaches it to the article or article set whose key matches its
        /// Artikelnummer. A scene object takes only the first GeoObject that names it; later ones
        /// are logged but stay registered.
        /// </summary>
        private void ReadGeoObjektTable()
        {
            XmlNodeList geoObjects = Geo.XmlDocument.GetElementsByTagName("Objekt");
            int count = geoObjects.Count;
            if (count > 0)
            {
                foreach (var item in geoObjects)
                {
                    var objektNode = item as XmlNode;
                    // uint.TryParse leaves 0 when the attribute is missing or not a non-negative
                    // integer, so such objects are registered under ID 0.
                    uint.TryParse(objektNode.Attributes?["Objekt_ID"]?.InnerText, out var objektID);
                    uint objektIDParam = objektID;
                    // The type reference comes from Objekt_REFS/ObjektTyp_REF; any missing step in
                    // that path or an unparseable value gives 0.
                    uint.TryParse(objektNode["Objekt_REFS"]?["ObjektTyp_REF"]?.Attributes["ObjektTyp_ID"]?.InnerText, out var objektTypREF);
                    uint objektTypREFParam = objektTypREF;
                    // The last argument is 0 for rotations and heights and 1 for scale factors,
                    // the values that leave a transform unchanged.
                    double rotationXParam = GetDoubleNode(objektNode, "RotationX", 0);
                    double rotationYParam = GetDoubleNode(objektNode, "RotationY", 0);
                    double rotationZParam = GetDoubleNode(objektNode, "RotationZ", 0);
                    double skalierungXParam = GetDoubleNode(objektNode, "SkalierungX", 1);
                    double skalierungYParam = GetDoubleNode(objektNode, "SkalierungY", 1);
                    double skalierungZParam = GetDoubleNode(objektNode, "SkalierungZ", 1);
                    double einbauhoeheParam = GetDoubleNode(objektNode, "Einbauhoehe", 0);
                    double bezugshoeheParam = GetDoubleNode(objektNode, "Bezugshoehe", 0);
                    double wandAbstandParam = GetDoubleNode(objektNode, "Wandabstand", 0);
                    GeoObject geoObject = new GeoObject(objektIDParam, objektTypREFParam, GetXYZ(rotationXParam, rotationYParam, rotationZParam), GetXYZ(skalierungXParam, skalierungYParam, skalierungZParam), einbauhoeheParam, bezugshoeheParam, wandAbstandParam, null);
                    // The object is registered before its article link is checked, so GeoObjects
                    // also holds objects whose Artikelnummer matches nothing.
                    GeoObjects.Add(objektIDParam, geoObject);

                    // INFOTEXT and Artikelnummer are set after construction; GetStrID turns the
                    // Artikelnummer into the key form used by ARMap and ASMap.
                    geoObject.InfoText = GetStringNode(objektNode, "INFOTEXT");
                    string articleNumberParam = GetStringNode(objektNode, "Artikelnummer");
                    geoObject.Artikelnummer = articleNumberParam;
                    string stringID = GetStrID(articleNumberParam);
                    // Articles are tried before article sets, so if both maps hold the same key
                    // the article receives the geometry.
                    var sceneObject = ARMap[stringID] ?? ASMap[stringID];
                    if (sceneObject != null)
                    {
                        // First match wins: an already assigned GeoObject is kept and the newer
                        // one is only logged.
                        if (sceneObject.GeoObject != null)
                        {
                            Log("Multiple refferences to VarObject " + stringID);
                        }
                        else
                        {
                            sceneObject.GeoObject = geoObject;
                        }
                    }
                    else
                    {
                        Log("GeoObject doesn't have a reference to VarObject. Articlenumber: " + stringID);
                    }
                }
            }
        }

        /// <summary>
        /// Reads every Materialdefinition element of the Geo document that has child nodes into
        /// Materialdefinitions, keyed by its MaterialDef_ID attribute. Diffuse channels are read
        /// through GetColorNode with 1 as the last argument, the other channels and factors through
        /// GetDoubleNode with 0. ReadMaterialTable resolves each material's definition from this
        /// collection, so this method has to run before it.
        /// </summary>
        private void ReadMaterialdefinitionTable()
        {
            XmlNodeList materialdefinitions = Geo.XmlDocument.GetElementsByTagName("Materialdefinition");
            int count = materialdefinitions.Count;
            if (count > 0)
            {
                foreach (var item in materialdefinitions)
                {
                    var materialdefinition = item as XmlNode;
                    if (materialdefinition != null && materialdefinition.HasChildNodes)
                    {
                        uint id = GetUintNodeAtribute(materialdefinition, "MaterialDef_ID");
                        double diffuseR = GetColorNode(materialdefinition, "DiffuseR", 1);
                        double diffuseG = GetColorNode(materialdefinition, "DiffuseG", 1);
                        double diffuseB = GetColorNode(materialdefinition, "DiffuseB", 1);
                        double specularR = GetDoubleNode(materialdefinition, "SpecularR", 0);
                        double specularG = GetDoubleNode(materialdefinition, "SpecularG", 0);
                        double specularB = GetDoubleNode(materialdefinition, "SpecularB", 0);
                        double emissiveR = GetDoubleNode(materialdefinition, "EmissiveR", 0);
                        double emissiveG = GetDoubleNode(materialdefinition, "EmissiveG", 0);
                        double emissiveB = GetDoubleNode(materialdefinition, "EmissiveB", 0);
                        double transparency = GetDoubleNode(materialdefinition, "Transparency", 0);
                        double ambientIntensity = GetDoubleNode(materialdefinition, "AmbientIntensity", 0);
                        double shininess = GetDoubleNode(materialdefinition, "Shininess", 0);
                        double idealeReflexion = GetDoubleNode(materialdefinition, "IdealeReflexion", 0);
                        string infotext = GetStringNode(materialdefinition, "INFOTEXT");
                        string templateName = null;
                        // A missing INFOTEXT becomes an empty string so the marker search below
                        // never runs on null.
                        if (infotext == null)
                        {
                            infotext = string.Empty;
                        }

                        // The last case-insensitive __template__ marker splits INFOTEXT: text
                        // after it becomes the template name, text before it stays as info text.
                        // Example: "Oak__Template__wood" gives index 3, the template name starts
                        // at 3 + 12 = 15 and is "wood", infotext becomes "Oak". With two markers
                        // only the last one splits; a marker at the very end gives an empty
                        // template name, and no marker leaves templateName null.
                        var templateStartIndex = infotext.LastIndexOf("__template__", StringComparison.InvariantCultureIgnoreCase);
                        if (templateStartIndex != -1)
                        {
                            templateName = infotext.Substring(templateStartIndex + "__template__".Length);
                            infotext = infotext.Substring(0, templateStartIndex);
                        }

                        var materialdefinitionItem = new Materialdefinition(id, infotext, templateName, diffuseR, diffuseG, diffuseB, specularR, specularG, specularB, emissiveR, emissiveG, emissiveB, transparency, ambientIntensity, shininess, idealeReflexion);
                        Materialdefinitions.Add(id, materialdefinitionItem);
                    }
                }
            }
        }
        /// <summary>
        /// Reads every Material element of the Geo document that has child nodes, resolves its
        /// Materialdefinition_REF against Materialdefinitions and stores a Material under its
        /// Material_ID. A material whose definition is not found is logged and left out, so later
        /// lookups of its ID find nothing.
        /// </summary>
        private void ReadMaterialTable()
        {
            XmlNodeList materials = Geo.XmlDocument.GetElementsByTagName("Material");
            if (materials.Count > 0)
            {
                foreach (var item in materials)
                {
                    var material = item as XmlNode;
                    if (material != null && material.HasChildNodes)
                    {
                        // Missing or unparseable IDs become 0 through TryParse; the definition ID
                        // and the type ID are both attributes of the same Materialdefinition_REF
                        // element.
                        uint.TryParse(material.Attributes?["Material_ID"]?.InnerText, out var materialID);
                        uint materialIDParam = materialID;
                        uint.TryParse(material["Materialdefinition_REF"]?.Attributes["MaterialDef_ID"]?.InnerText, out var materialdefinition_MaterialDef_ID);
                        uint materialdefinition_MaterialDef_IDParam = materialdefinition_MaterialDef_ID;
                        uint.TryParse(material["Materialdefinition_REF"]?.Attributes["MaterialTyp_ID"]?.InnerText, out var materialdefinition_MaterialTyp_ID);
                        uint materialdefinition_MaterialTyp_IDParam = materialdefinition_MaterialTyp_ID;
                        string bezeichnung = GetBezeichnung(material);
                        string textureFileName = material["TexturDatei"]?.InnerText;
                        // A texture name becomes a path under a mat folder named after ShortName,
                        // e.g. ShortName "abc" and "wood.jpg" give abc\mat\wood.jpg on Windows and
                        // abc/mat/wood.jpg where the separator is '/'; a missing or empty name
                        // gives an empty string, so the value passed on is never null.
                        if (!string.IsNullOrEmpty(textureFileName))
                        {
                            textureFileName = ShortName + Path.DirectorySeparatorChar + "mat" + Path.DirectorySeparatorChar + textureFileName;
                        }
                        else
                        {
                            textureFileName = string.Empty;
                        }

                        // A null result marks an unknown definition ID, including the 0 produced
                        // by a missing or unparseable reference.
                        var materialdefinition = Materialdefinitions[materialdefinition_MaterialDef_IDParam];
                        if (materialdefinition == null)
                        {
                            Log("Refference to unegzisting Materialdefinition in Material table " + materialdefinition_MaterialDef_IDParam);
                        }
                        else
                        {
                            var materialItem = new Material(materialIDParam, materialdefinition_MaterialTyp_IDParam, materialdefinition, textureFileName, bezeichnung, true, true);
                            Materials.Add(materialIDParam, materialItem);
                            // BrandID takes the same ShortName that prefixes the texture path.
                            materialItem.BrandID = ShortName;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the values of each variation from the Var document: for each Merkmal under
        /// Merkmale_Auspraegungen and each version inside it, it finds the VariationProperty by
        /// Merkmal ID and version, then fills the item for the code of each Auspraegung child.
        /// Descriptions and the default value are set only for non-secondary variations; the
        /// Merkmal ID then decides which selection fields are read. ADJ, GL and FP items look up a
        /// material in Materials, so ReadMaterialTable has to run first.
        /// </summary>
        private void ReadAuspraegungTable()
        {
            XmlNodeList merkmale_Auspraegungen = Var.XmlDocument.GetElementsByTagName("Merkmale_Auspraegungen");
            if (merkmale_Auspraegungen.Count > 0)
            {
                foreach (XmlNode merkmaleAuspraegung in merkmale_Auspraegungen)
                {
                    // Each child of a Merkmale_Auspraegungen element is taken as one Merkmal
                    // carrying Merkmal_ID, and each of its children as one version carrying a
                    // Version attribute.
                    foreach (XmlNode merkmals in merkmaleAuspraegung)
                    {
                        if (merkmals != null && merkmals.HasChildNodes)
                        {
                            // Merkmal_ID goes through GetStrID, and the switch below compares the
                            // result with literal codes such as ADJ or BR.
                            string merkmalID = GetStrID(GetStringAttribute(merkmals, "Merkmal_ID"));
                            foreach (var item in merkmals)
                            {
                                XmlNode version = item as XmlNode;
                                if (version != null)
                                {
                                    // Version is trimmed on both sides, Geometriegruppe only at
                                    // the end; TrimEnd with an empty character array strips
                                    // trailing white space.
                                    string versionID = GetStringAttribute(version, "Version")?.Trim();
                                    string geometriegruppe = GetStringNode(version, "Geometriegruppe")?.TrimEnd(new char[] { });
                                    string bezeichnung = GetBezeichnung(version);
                                    // A version without a matching VariationProperty is skipped
                                    // without a log.
                                    VariationProperty variation = GetVariation(merkmalID, versionID);
                                    if (variation != null)
                                    {
                                        variation.Geometriegruppe = geometriegruppe;
                                        // InternalDescription is filled only while it is still
                                        // empty, so the first version with a non-empty Bezeichnung
                                        // sets it for the whole variation.
                                        if (string.IsNullOrEmpty(variation.InternalDescription))
                                        {
                                            variation.InternalDescription = bezeichnung;
                                        }

                                        foreach (XmlNode versionAuspraegung in version)
                                        {
                                            if (versionAuspraegung.Name == "Auspraegung")
                                            {
                                                var auspraegung = versionAuspraegung;
                                                // Codes are trimmed at the end and upper-cased, so
                                                // "ab " and "AB" address the same item.
                                                string code = GetStringAttribute(auspraegung, "Code")?.TrimEnd(new char[] { }).ToUpper();
                                                if (variation == null)
                                                {
                                                    Log("Not supported variation type (" + merkmalID + "  " + versionID + ")");
                                                    continue;
                                                }
                                                else
                                                {
                                                    // The item returned by GetItem is used below without
                                                    // a null check, so GetItem must yield an item for
                                                    // every code met here.
                                                    VariationPropertyItem variationItem = variation.GetItem(code);

                                                    // Secondary variations keep their descriptions and
                                                    // default untouched; only the selection fields in
                                                    // the switch below are filled for them.
                                                    if (!variation.IsSecondary)
                                                    {
                                                        // Only the first version's Bezeichnung becomes the
                                                        // variation's Description, since later versions find
                                                        // it already set.
                                                        if (variation.Description == null)
                                                        {
                                                            variation.Description = bezeichnung;
                                                        }

                                                        var wert = auspraegung["Wert"];
                                                        if (wert != null)
                                                        {
                                                            // The same localized text from Wert is stored as
                                                            // both the public and the internal description of
                                                            // the item.
                                                            variationItem.Description = GetSPRACHE(wert);
                                                            variationItem.InternalDescription = GetSPRACHE(wert);
                                                        }

                                                        // Standard equal to exactly "1" marks the default;
                                                        // if several values are marked, the last one read
                                                        // wins.
                                                        if (string.Equals(GetStringNode(auspraegung, "Standard"), "1"))
                                                        {
                                                            variation.Values.Default = variationItem;
                                                        }
                                                    }

                                                    // The Merkmal ID decides what Auswahl means.
                                                    // continue moves straight to the next Auspraegung,
                                                    // so only BR, DP and HO reach the
                                                    // InternalDescription assignment after the switch.
                                                    switch (merkmalID)
                                                    {
                                                        case "ADJ":
                                                        case "GL":
                                                        case "FP":
                                                            // For material variations Auswahl holds a material
                                                            // ID: it is kept as InternalAuswahl only, parsed (0
                                                            // on failure) and looked up in Materials; the item
                                                            // must be a MaterialVariationItem or the cast
                                                            // throws.
                                                            variationItem.InternalAuswahl = GetStringNode(auspraegung, "Auswahl")?.TrimEnd(new char[] { });
                                                            uint.TryParse(variationItem.InternalAuswahl, out var materialID);
                                                            ((MaterialVariationItem)variationItem).Material = Materials[materialID];

                                                            continue;

                                                        case "KG":
                                                        case "VB":
                                                        case "AT":
                                                        case "AV":
                                                            // Here Auswahl is both the shown and the internal
                                                            // selection, with a numeric Key read alongside.
                                                            variationItem.Auswahl = GetStringNode(auspraegung, "Auswahl")?.TrimEnd(new char[] { });
                                                            variationItem.InternalAuswahl = variationItem.Auswahl;
                                                            variationItem.Key = GetUintNode(auspraegung, "Key");
                                                            continue;

                                                        case "BR":
                                                        case "DP":
                                                        case "HO":
                                                            variationItem.Auswahl = GetStringNode(auspraegung, "Auswahl")?.TrimEnd(new char[] { });
                                                            variationItem.InternalAuswahl = variationItem.Auswahl;
                                                            variationItem.Key = GetUintNode(auspraegung, "Key");
                                                            // Geometry variations also carry Wert_OG, Wert_UG,
                                                            // Intervall and Standardwert, each read as an
                                                            // unsigned integer through GetUintNode into the
                                                            // item's geometry transformation part.
                                                            var geometryTransformationVariationItem = variationItem.GetGeometryTransformationVariationItem();
                                                            geometryTransformationVariationItem.Wert_OG = GetUintNode(auspraegung, "Wert_OG");
                                                            geometryTransformationVariationItem.Wert_UG = GetUintNode(auspraegung, "Wert_UG");
                                                            geometryTransformationVariationItem.Intervall = GetUintNode(auspraegung, "Intervall");
                                                            geometryTransformationVariationItem.Standardwert = GetUintNode(auspraegung, "Standardwert");
                                                            break;
                                                        // Other Merkmal IDs get only the description and
                                                        // default handling above.
                                                        default:
                                                            continue;
                                                    }

                                                    // For BR, DP and HO this replaces the item's
                                                    // internal description, including one taken from
                                                    // Wert above, with the variation's
                                                    // InternalDescription.
                                                    variationItem.InternalDescription = variation.InternalDescription;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Second pass over the same Merkmal, version and Auspraegung structure that only links
        /// secondary values: an Auspraegung carrying an Auspraegung_REF with a non-empty
        /// SekMerkmal_ID gets, as its Secondary, the item found by SekMerkmal_ID, SekVersion and
        /// SekCode. An unresolved primary or secondary variation is logged and that Auspraegung
        /// skipped.
        /// </summary>
        private void ReadAuspraegungTable_REFF()
        {
            XmlNodeList merkmale_Auspraegungen = Var.XmlDocument.GetElementsByTagName("Merkmale_Auspraegungen");
            if (merkmale_Auspraegungen.Count > 0)
            {
                foreach (XmlNode merkmaleAuspraegung in merkmale_Auspraegungen)
                {
                    foreach (XmlNode merkmals in merkmaleAuspraegung)
                    {
                        if (merkmals != null && merkmals.HasChildNodes)
                        {
                            string merkmalID = GetStrID(GetStringAttribute(merkmals, "Merkmal_ID"));
                            foreach (var item in merkmals)
                            {
                                XmlNode version = item as XmlNode;
                                if (version != null)
                                {
                                    string versionID = GetStringAttribute(version, "Version")?.Trim();
                                    string geometriegruppe = GetStringNode(version, "Geometriegruppe")?.TrimEnd(new char[] { });
                                    foreach (XmlNode versionAuspraegung in version)
                                    {
                                        if (versionAuspraegung.Name == "Auspraegung")
                                        {
                                            // The variation is looked up again for each
                                            // Auspraegung, so a missing variation is logged once
                                            // per value rather than once per version.
                                            VariationProperty variation = GetVariation(merkmalID, versionID);
                                            var auspraegung = versionAuspraegung;
                                            // The code is normalised the same way as in
                                            // ReadAuspraegungTable so GetItem addresses the same
                                            // item.
                                            string code = GetStringAttribute(auspraegung, "Code")?.TrimEnd(new char[] { }).ToUpper();
                                            if (variation == null)
                                            {
                                                Log("Not supported variation type (" + merkmalID + "  " + versionID + ")");
                                                continue;
                                            }
                                            else
                                            {
                                                VariationPropertyItem variationItem = variation.GetItem(code);
                                                XmlElement auspraegungRef = auspraegung["Auspraegung_REF"];
                                                if (auspraegungRef != null)
                                                {
                                                    // SekMerkmal_ID is checked for emptiness before
                                                    // GetStrID; an empty or absent one leaves Secondary
                                                    // unchanged.
                                                    string secondaryMerkmalID = GetStringAttribute(auspraegungRef, "SekMerkmal_ID");
                                                    if (!string.IsNullOrEmpty(secondaryMerkmalID))
                                                    {
                                                        secondaryMerkmalID = GetStrID(secondaryMerkmalID);
                                                        // SekVersion is only trimmed at the end, whereas
                                                        // primary versions are trimmed on both sides, so
                                                        // both spellings must agree for the lookup to match.
                                                        string secondaryVerisonID = GetStringAttribute(auspraegungRef, "SekVersion")?.TrimEnd(new char[] { });
                                                        VariationProperty secondaryVariation = GetVariation(secondaryMerkmalID, secondaryVerisonID);
                                                        if (secondaryVariation == null)
                                                        {
                                                            Log("Not supported variation type (" + secondaryMerkmalID + "  " + secondaryVerisonID + ")");
                                                            // continue skips to the next Auspraegung of the same
                                                            // version.
                                                            continue;
                                                        }
                                                        string secondaryCode = GetStringAttribute(auspraegungRef, "SekCode")?.TrimEnd(new char[] { }).ToUpper();
                                                        VariationPropertyItem auspraegungItem = secondaryVariation.GetItem(secondaryCode);
                                                        // Secondary is overwritten, so if the same code
                                                        // appears twice in a version the later reference
                                                        // wins.
                                                        variationItem.Secondary = auspraegungItem;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Attaches variations to catalogue objects: for each Objekt of the Var document, every
        /// Merkmal_REF under Objekt_REFS becomes a HatVariation on the object found by its
        /// ObjektTyp and ID. Each HatVariation carries the VariationProperty, a number schema from
        /// SchemaMap and the Position and AnzZeichen values.
        /// </summary>
        private void ReadObjektHatMerkmalTable()
        {
            XmlNodeList objectsWithVariations = Var.XmlDocument.GetElementsByTagName("Objekt");
            if (objectsWithVariations.Count > 0)
            {
                foreach (var item in objectsWithVariations)
                {
                    var objectWithVariation = item as XmlNode;
                    // Both attributes go through GetStrID; ObjektTyp is then matched against the
                    // literal type codes below.
                    string objektID = GetStrID(GetStringAttribute(objectWithVariation, "Objekt_ID"));
                    string objektTyp = GetStrID(GetStringAttribute(objectWithVariation, "ObjektTyp"));
                    // Cast to XmlElement to use the child-element indexer; an Objekt without
                    // Objekt_REFS is skipped.
                    var varRef = ((XmlElement)objectWithVariation)["Objekt_REFS"];
                    if (varRef != null)
                    {
                        var merkmalRefs = varRef.ChildNodes;
                        if (merkmalRefs.Count > 0)
                        {
                            foreach (var merkmalRefItem in merkmalRefs)
                            {
                                var merkmalRef = merkmalRefItem as XmlNode;
                                if (string.Equals(merkmalRef.Name, "Merkmal_REF"))
                                {
                                    VarObject varObject;
                                    // ObjektTyp picks the map: PG, WG and AS their own maps, BG
                                    // BaugruppeToArticleMap, and MF, EN, MFB and ENB ARMap. PL and
                                    // every other type give null and are logged, so product lines
                                    // receive no variations here.
                                    switch (objektTyp)
                                    {
                                        case "PG":
                                            varObject = PGMap[objektID];
                                            break;
                                        case "WG":
                                            varObject = WGMap[objektID];
                                            break;
                                        case "BG":
                                            varObject = BaugruppeToArticleMap[objektID];
                                            break;
                                        case "AS":
                                            varObject = ASMap[objektID];
                                            break;
                                        case "MF":
                                        case "EN":
                                        case "MFB":
                                        case "ENB":
                                            varObject = ARMap[objektID];
                                            break;
                                        case "PL":
                                        default:
                                            varObject = null;
                                            break;
                                    }

                                    if (varObject == null)
                                    {
                                        Log("Var object " + objektTyp + " " + objektID + " not found or variation not supported (DrametroDBXML.ReadObjektHatMerkmalTable())");
                                    }
                                    else
                                    {
                                        // Unlike the object ID, Merkmal_ID and Version are used as
                                        // read, without GetStrID, as the key into Variations.
                                        string merkmalID = merkmalRef.Attributes?["Merkmal_ID"]?.InnerText;
                                        string merkmalVersharkmalHatMerkma = merkmalRef.Attributes?["Version"]?.InnerText;
                                        VariationProperty variation = Variations[merkmalID, merkmalVersharkmalHatMerkma];
                                        if (variation == null)
                                        {
                                            Log("variation not found " + merkmalID + " " + merkmalVersharkmalHatMerkma);
                                            continue;
                                        }
                                        else
                                        {
                                            // Schema_ID is a child element, looked up in SchemaMap
                                            // by its GetStrID key; a missing or unknown schema is
                                            // logged and NummernSchema.Empty() is kept, so the
                                            // variation is still attached.
                                            string schemaID = merkmalRef["Schema_ID"]?.InnerText;
                                            string schemaIDKey = GetStrID(schemaID);
                                            string schema = string.Empty;

                                            NummernSchema numberSchema = NummernSchema.Empty();
                                            if (!string.IsNullOrEmpty(schemaIDKey))
                                            {
                                                if (SchemaMap.ContainsKey(schemaIDKey))
                                                {

                                                    numberSchema = SchemaMap[schemaIDKey];
                                                    schema = numberSchema.Schema;
                                                    // A differing stored original ID means both
                                                    // spellings share one key; only a log results and
                                                    // the found schema is used.
                                                    if (numberSchema.OriginalSchemaID != schemaID)
                                                    {
                                                        Log("SchemaID is not equal to ID in Schema Table. " + numberSchema.OriginalSchemaID + " != " + schemaID + ". IN ObjektHatMerkmal. for: " + merkmalID + "_" + merkmalVersharkmalHatMerkma);
                                                    }
                                                }
                                                else
                                                {
                                                    Log("IndividuellesNummernSchema does not exist :\"" + schemaID + "\" for Merkmal_REF: " + merkmalID + "_" + merkmalVersharkmalHatMerkma + "IN ObjektHatMerkmal ");
                                                }
                                            }
                                            else
                                            {
                                                Log("IndividuellesNummernSchema is Empty for Merkmal_REF :\"" + merkmalID + "_" + merkmalVersharkmalHatMerkma + "\" IN ObjektHatMerkmal");
                                            }

                                            // Missing or unparseable Position and AnzZeichen
                                            // become 0.
                                            uint.TryParse(merkmalRef["Position"]?.InnerText, out var position);
                                            uint.TryParse(merkmalRef["AnzZeichen"]?.InnerText, out var size);

                                            var hasVariationItem = new HatVariation(variation, numberSchema, position, size);
                                            // Every Merkmal_REF adds a new entry, so a repeated
                                            // reference gives the object duplicate entries.
                                            varObject.Variations.Add(hasVariationItem);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the placements inside each Objekt of the Geo document: Baugruppe_REF children
        /// place a Baugruppe on the GeoObject, and Objekt_REF children nest another GeoObject as a
        /// child. Both sides are looked up in GeoObjects and Baugruppes, so these must be filled
        /// first, GeoObjects by ReadGeoObjektTable; any unresolved ID is logged and skipped.
        /// </summary>
        private void ReadObjectHatBaugruppeObjektTypSet()
        {
            XmlNodeList objektTypElements = Geo.XmlDocument.GetElementsByTagName("Objekt");
            int count = objektTypElements.Count;
            if (count > 0)
            {
                foreach (var item in objektTypElements)
                {
                    var objekttyp = item as XmlNode;
                    if (objekttyp != null)
                    {
                        // Objekt_ID is read through GetUintNodeAtribute here, while
                        // ReadGeoObjektTable parses the same attribute with uint.TryParse; both
                        // must yield the same number for the GeoObjects lookups to match.
                        uint objekttypID = GetUintNodeAtribute(objekttyp, "Objekt_ID");
                        XmlElement spl = ((XmlElement)objekttyp)["Objekt_REFS"];
                        if (spl != null)
                        {
                            XmlElement splObjektTyp = spl["ObjektTyp_REF"];
                            // Each child is tested against both names in turn; a child matches at
                            // most one of the two branches.
                            foreach (XmlNode objekttypRef in spl.ChildNodes)
                            {
                                if (objekttypRef.Name == "Baugruppe_REF")
                                {
                                    uint baugruppeRef = GetUintNodeAtribute(objekttypRef, "Baugruppe_ID");

                                    // Translation and rotation pass 0 and scale passes 1 as the
                                    // last argument, as for GeoObjects.
                                    double translationX = GetDoubleNode(objekttypRef, "TranslationX", 0);
                                    double translationY = GetDoubleNode(objekttypRef, "TranslationY", 0);
                                    double translationZ = GetDoubleNode(objekttypRef, "TranslationZ", 0);

                                    double rotationX = GetDoubleNode(objekttypRef, "RotationX", 0);
                                    double rotationY = GetDoubleNode(objekttypRef, "RotationY", 0);
                                    double rotationZ = GetDoubleNode(objekttypRef, "RotationZ", 0);

                                    double skalierungX = GetDoubleNode(objekttypRef, "SkalierungX", 1);
                                    double skalierungY = GetDoubleNode(objekttypRef, "SkalierungY", 1);
                                    double skalierungZ = GetDoubleNode(objekttypRef, "SkalierungZ", 1);

                                    var currentObjekt = GeoObjects[objekttypID];
                                    var refBaugruppeItem = Baugruppes[baugruppeRef];
                                    // When both IDs are unresolved only the missing object is
                                    // logged. A Baugruppe that has pins, or has optional
                                    // Baugruppes with pins, is only added to PinBaugruppes and the
                                    // transform read above is not used; any other Baugruppe
                                    // contributes the pin Baugruppes returned by GetPinBaugruppes
                                    // and is placed through a HatBaugruppe.
                                    if (currentObjekt == null || refBaugruppeItem == null)
                                    {
                                        if (currentObjekt == null)
                                        {
                                            Log("ObjectHatBaugruppe contains refference to unegzisting object " + objekttypID);
                                        }
                                        else
                                        {
                                            Log("ObjectHatBaugruppe contains refference to unegzisting baugruppe " + baugruppeRef);
                                        }
                                    }
                                    else if (refBaugruppeItem.HasPins || refBaugruppeItem.HasPinsOptionalBaugruppes)
                                        currentObjekt.PinBaugruppes.Add(refBaugruppeItem);
                                    else
                                    {
                                        var pinBaugruppes = refBaugruppeItem.GetPinBaugruppes();
                                        if (pinBaugruppes.Count > 0)
                                        {
                                            currentObjekt.PinBaugruppes.AddRange(pinBaugruppes);
                                        }

                                        // The placement keeps translation, rotation and scale as
                                        // three XYZ values built by GetXYZ.
                                        HatBaugruppe hatBaugruppe = new HatBaugruppe(refBaugruppeItem, GetXYZ(translationX, translationY, translationZ), GetXYZ(rotationX, rotationY, rotationZ), GetXYZ(skalierungX, skalierungY, skalierungZ));
                                        currentObjekt.Baugruppes.Add(hatBaugruppe);
                                    }
                                }


                                if (objekttypRef.Name == "Objekt_REF")
                                {
                                    // The nested object's ID is an attribute, while SetMember_ID
                                    // below is read from a child element through GetUintNode.
                                    uint objekt_id_ref_set = GetUintNodeAtribute(objekttypRef, "Objekt_ID");

                                    GeoObject currentObjekt = GeoObjects[objekttypID];
                                    var refObjekt = GeoObjects[objekt_id_ref_set];

                                    double translationX = GetDoubleNode(objekttypRef, "TranslationX", 0);
                                    double translationY = GetDoubleNode(objekttypRef, "TranslationY", 0);
                                    double translationZ = GetDoubleNode(objekttypRef, "TranslationZ", 0);

                                    // Nested objects get translation and rotation but no scale.
                                    double rotationX = GetDoubleNode(objekttypRef, "RotationX", 0);
                                    double rotationY = GetDoubleNode(objekttypRef, "RotationY", 0);
                                    double rotationZ = GetDoubleNode(objekttypRef, "RotationZ", 0);

                                    uint setMemberID = GetUintNode(objekttypRef, "SetMember_ID");
                                    if (currentObjekt == null || refObjekt == null)
                                    {
                                        // The message names both IDs because this check does not
                                        // tell which one failed.
                                        Log($"Refference in SetHatObject to unexisting ObjektID {objekttypID} or {objekt_id_ref_set}");
                                    }
                                    else
                                    {
                                        var refObjekGeo = new HatGeoObject(refObjekt, GetXYZ(translationX, translationY, translationZ), GetXYZ(rotationX, rotationY, rotationZ));
                                        refObjekGeo.SetMember_ID = setMemberID;
                                        // Each Objekt_REF adds a new HatGeoObject, so repeating a
                                        // reference nests the object once per repetition.
                                        currentObjekt.Children.Add(refObjekGeo);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
