using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Geom3D;
using GeoVariation = Priteza.Datamodel.drametro.Geo.GeoVariation;
using TransformationTypes = Priteza.Datamodel.drametro.Geo.TransformationTypes;

namespace Priteza.Datamodel.Drametro
{
    /// <summary>
    /// XML node helpers and the readers of the geometry part (assemblies, variations, point types,
    /// point groups, geometries and the links between them) of the XML database. The element
    /// layout read here is the one written by the Add... methods of this class.
    /// </summary>
    public partial class DrametroDBXml
    {
        #region Node helpers

        /// <summary>
        /// The text of an attribute, or null when the node or the attribute is missing.
        /// </summary>
        public string GetStringAttribute(XmlNode node, string attributeName)
        {
            return node?.Attributes?[attributeName]?.Value;
        }

        /// <summary>
        /// The inner text of a child element; a missing node or element gives an empty string.
        /// </summary>
        private static string GetStringNode(XmlNode node, string nodeName)
        {
            return node?[nodeName]?.InnerText ?? string.Empty;
        }

        /// <summary>
        /// A child element read as a number (invariant culture, see <see cref="ParseDouble"/>);
        /// a missing or empty element gives <paramref name="defaultValue"/>.
        /// </summary>
        private static double GetDoubleNode(XmlNode node, string nodeName, double defaultValue = 0.0)
        {
            string text = node?[nodeName]?.InnerText;
            if (string.IsNullOrWhiteSpace(text))
            {
                return defaultValue;
            }
            return ParseDouble(text);
        }

        /// <summary>
        /// A colour channel stored as a fraction from 0 to 1 (see AddMaterialDefinition). A
        /// missing element gives <paramref name="defaultValue"/>; the value is clamped to [0, 1].
        /// </summary>
        private static double GetColorNode(XmlNode node, string nodeName, double defaultValue)
        {
            double value = GetDoubleNode(node, nodeName, defaultValue);
            return Math.Max(0.0, Math.Min(1.0, value));
        }

        /// <summary>
        /// A child element read as an unsigned integer; missing or unparsable text gives 0.
        /// </summary>
        private static uint GetUintNode(XmlNode node, string nodeName)
        {
            uint value;
            return uint.TryParse(node?[nodeName]?.InnerText?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        /// <summary>
        /// An attribute read as an unsigned integer; missing or unparsable text gives 0.
        /// </summary>
        private static uint GetUintNodeAtribute(XmlNode node, string attributeName)
        {
            uint value;
            return uint.TryParse(node?.Attributes?[attributeName]?.Value?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        /// <summary>
        /// "1" and "true" (any case) are true; anything else, or a missing element, is false.
        /// </summary>
        private static bool GetBoolNode(XmlNode node, string nodeName)
        {
            string text = node?[nodeName]?.InnerText?.Trim();
            return text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A date element written as yyyy-MM-dd; other invariant date formats are accepted too.
        /// A missing, empty or unreadable element gives null.
        /// </summary>
        private static DateTime? GetDateNode(XmlNode node, string nodeName)
        {
            string text = node?[nodeName]?.InnerText?.Trim();
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            DateTime date;
            if (DateTime.TryParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                || DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                return date;
            }
            return null;
        }

        /// <summary>
        /// The text of a language element (Bezeichnung or Wert) that holds one Text child per
        /// language (attribute Sprache). The text in the current UI language is taken, else the
        /// German one, else the first; a node without Text children gives its own inner text.
        /// </summary>
        private static string GetSPRACHE(XmlNode languageNode)
        {
            if (languageNode == null)
            {
                return string.Empty;
            }
            string uiLanguage = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            XmlNode first = null, german = null;
            foreach (XmlNode child in languageNode.ChildNodes)
            {
                if (child.NodeType != XmlNodeType.Element || child.Name != "Text")
                {
                    continue;
                }
                string language = child.Attributes?["Sprache"]?.Value;
                if (string.Equals(language, uiLanguage, StringComparison.OrdinalIgnoreCase))
                {
                    return child.InnerText;
                }
                if (german == null && string.Equals(language, "de", StringComparison.OrdinalIgnoreCase))
                {
                    german = child;
                }
                if (first == null)
                {
                    first = child;
                }
            }
            return (german ?? first)?.InnerText ?? languageNode.InnerText;
        }

        /// <summary>
        /// The description (Bezeichnung element) of a node; empty when there is none.
        /// </summary>
        private static string GetBezeichnung(XmlNode node)
        {
            return GetSPRACHE(node?["Bezeichnung"]);
        }

        /// <summary>
        /// Sets the inner text of an element. False when the element is missing, so the caller can
        /// create it.
        /// </summary>
        public bool SetStringToNode(XmlNode node, string text)
        {
            if (node == null)
            {
                return false;
            }
            node.InnerText = text ?? string.Empty;
            return true;
        }

        /// <summary>
        /// Appends an element with the given text to a node of the Geo document.
        /// </summary>
        public XmlNode CreateGeoXmlNode(XmlNode parentNode, string nodeName, string nodeValue)
        {
            return CreateGeoNode(nodeName, nodeValue ?? string.Empty, parentNode);
        }

        /// <summary>
        /// Appends a number element (dot as decimal separator) to a node of the Geo document.
        /// </summary>
        public XmlNode CreateGeoXmlNode(XmlNode parentNode, string nodeName, double nodeValue)
        {
            return CreateGeoNode(nodeName, nodeValue, parentNode);
        }

        /// <summary>
        /// Appends an element with the given text to a node of the Var document.
        /// </summary>
        public XmlNode CreateVarXmlNode(XmlNode parentNode, string nodeName, string nodeValue)
        {
            return CreateVarNode(nodeName, nodeValue ?? string.Empty, parentNode);
        }

        /// <summary>
        /// Sets an attribute on a node of the Var document, creating it when missing.
        /// </summary>
        public XmlAttribute CreateVarStringAttribute(XmlNode node, string attributeName, string value)
        {
            return CreateStringAttribute(Var.XmlDocument, node, attributeName, value);
        }

        /// <summary>
        /// Sets an attribute on a node of the Geo document, creating it when missing.
        /// </summary>
        public XmlAttribute CreateGeoStringAttribute(XmlNode node, string attributeName, string value)
        {
            return CreateStringAttribute(Geo.XmlDocument, node, attributeName, value);
        }

        private static XmlAttribute CreateStringAttribute(XmlDocument document, XmlNode node, string attributeName, string value)
        {
            XmlAttribute attribute = node.Attributes[attributeName];
            if (attribute == null)
            {
                attribute = document.CreateAttribute(attributeName);
                node.Attributes.Append(attribute);
            }
            attribute.Value = value ?? string.Empty;
            return attribute;
        }

        /// <summary>
        /// The element children with the given name of a top level section of the Geo document
        /// (for example the Baugruppe elements of Baugruppen).
        /// </summary>
        private IEnumerable<XmlNode> GetGeoSectionItems(string sectionName, string itemName)
        {
            XmlNodeList sections = Geo.XmlDocument.GetElementsByTagName(sectionName);
            foreach (XmlNode section in sections)
            {
                foreach (XmlNode child in section.ChildNodes)
                {
                    if (child.NodeType == XmlNodeType.Element && child.Name == itemName)
                    {
                        yield return child;
                    }
                }
            }
        }

        private static XYZ ReadTranslation(XmlNode node)
        {
            return GetXYZ(GetDoubleNode(node, "TranslationX", 0), GetDoubleNode(node, "TranslationY", 0), GetDoubleNode(node, "TranslationZ", 0));
        }

        private static XYZ ReadRotation(XmlNode node)
        {
            return GetXYZ(GetDoubleNode(node, "RotationX", 0), GetDoubleNode(node, "RotationY", 0), GetDoubleNode(node, "RotationZ", 0));
        }

        private static XYZ ReadSkalierung(XmlNode node)
        {
            return GetXYZ(GetDoubleNode(node, "SkalierungX", 1), GetDoubleNode(node, "SkalierungY", 1), GetDoubleNode(node, "SkalierungZ", 1));
        }

        #endregion

        #region Var helpers

        /// <summary>
        /// The variation with this id and version, created on first use (shared with the Access
        /// database, see <see cref="DrametroDB.GetOrCreateVariation"/>).
        /// </summary>
        private VariationProperty GetVariation(string merkmalsID, string version)
        {
            return DrametroDB.GetOrCreateVariation(Variations, OptionalBaugruppeVariations, merkmalsID, version, Log);
        }

        #endregion

        #region Geometry readers

        /// <summary>
        /// Reads the Baugruppe elements (section Baugruppen): id, info text, Auspraegung_Key and
        /// the optional VarianteBaugruppe part. Assemblies of the same geometry group share one
        /// OptionalBaugruppes collection; a VarVersion links the assembly to the items of that
        /// optional variation whose Auswahl matches.
        /// </summary>
        private void ReadBaugruppeTable()
        {
            var optionalBaugruppeCollections = new BaugruppeCollectionMap();
            foreach (XmlNode node in GetGeoSectionItems("Baugruppen", "Baugruppe"))
            {
                uint baugruppeID = GetUintNodeAtribute(node, "Baugruppe_ID");
                if (Baugruppes.Contains(baugruppeID))
                {
                    Log("Baugruppe with id = " + baugruppeID + " defined twice");
                    continue;
                }

                var baugruppe = new Baugruppe(baugruppeID);
                baugruppe.InfoText = GetStringNode(node, "INFOTEXT");
                baugruppe.Auspraegung_Key = GetUintNode(node, "Auspraegung_Key");
                baugruppe.BrandID = ShortName;
                Baugruppes.Add(baugruppeID, baugruppe);

                XmlNode variante = node["VarianteBaugruppe"];
                if (variante == null)
                {
                    continue;
                }

                string geometryGroup = GetStrID(GetStringNode(variante, "VarGeometryGroup"));
                string varVersion = GetStrID(GetStringNode(variante, "VarVersion"));
                string varAuswahl = GetStrID(GetStringNode(variante, "VarAuswahl"));
                baugruppe.VarGeometryGroup = geometryGroup;

                if (geometryGroup != string.Empty)
                {
                    // Same key scheme as the Access database ("1" + geometry group).
                    string key = "1" + geometryGroup;
                    BaugruppeCollection collection = optionalBaugruppeCollections[key];
                    if (collection == null)
                    {
                        collection = new BaugruppeCollection();
                        optionalBaugruppeCollections.Add(key, collection);
                    }
                    collection.Add(baugruppe);
                    baugruppe.OptionalBaugruppes = collection;
                }

                if (varVersion == string.Empty)
                {
                    continue;
                }

                baugruppe.VarVersion = varVersion;
                baugruppe.VarAuswahl = varAuswahl;
                OptionalBaugruppeVariation variation = OptionalBaugruppeVariations[varVersion];
                if (variation == null)
                {
                    Log("Refference to non-existing Version in Baugruppe table (" + varVersion + ")");
                    continue;
                }

                List<OptionalBaugruppeVariationItem> items = variation.GetItemByAuswahl(varAuswahl);
                if (items.Count == 0)
                {
                    baugruppe.BadAuswahl = varAuswahl;
                    Log("Refference to nonexisting Auswahl in Baugruppe table (" + varVersion + ", " + varAuswahl + ")");
                }
                else
                {
                    if (baugruppe.VariationPropertyItems == null)
                    {
                        baugruppe.VariationPropertyItems = new List<OptionalBaugruppeVariationItem>();
                    }
                    baugruppe.VariationPropertyItems.AddRange(items);
                    foreach (OptionalBaugruppeVariationItem item in items)
                    {
                        // An optional variation may name the same assembly for several items; the
                        // first assembly read stays attached to the item.
                        if (item.Baugruppe == null)
                        {
                            item.Baugruppe = baugruppe;
                        }
                    }
                }

                VarObject articleBG = BGByDescriptionMap[DrametroDB.MakeIDFromBezichnung(varAuswahl)];
                if (articleBG != null)
                {
                    baugruppe.BG = articleBG;
                }
            }
        }

        /// <summary>
        /// Reads the Variation elements (section Variationen) into GeoVariations; the first
        /// element of an id wins.
        /// </summary>
        private void ReadGeoVariationTable()
        {
            foreach (XmlNode node in GetGeoSectionItems("Variationen", "Variation"))
            {
                uint variationID = GetUintNodeAtribute(node, "Variation_ID");
                if (GeoVariations.ContainsKey(variationID))
                {
                    continue;
                }

                var geoVariation = new GeoVariation(variationID,
                    GetBezeichnung(node),
                    GetStringNode(node, "VariationsTyp"),
                    GetStringNode(node, "VarAuswahl"),
                    GetStringNode(node, "Vorschrift"),
                    GetDoubleNode(node, "WertX"), GetDoubleNode(node, "WertY"), GetDoubleNode(node, "WertZ"),
                    GetDoubleNode(node, "RotvektorX"), GetDoubleNode(node, "RotvektorY"), GetDoubleNode(node, "RotvektorZ"),
                    GetDoubleNode(node, "RotWinkel"),
                    GetDoubleNode(node, "Korrekturfaktor"));
                geoVariation.VarVersion = GetStringNode(node, "VarVersion");
                geoVariation.Zeit = GetDoubleNode(node, "Zeit");
                geoVariation.VarSumme = GetDoubleNode(node, "VarSumme");
                geoVariation.KonstSumme = GetDoubleNode(node, "KonstSumme");
                GeoVariations.Add(variationID, geoVariation);
            }
        }

        /// <summary>
        /// Reads the PunktTyp elements (section Punktgruppen). A type that links to another type
        /// (Verknuepfung) is a socket type connecting to that pin type; every other type is a pin
        /// type. Sockets are read first so that a type named as Wechselgruppe or Verknuepfung is
        /// registered with the right kind.
        /// </summary>
        private void ReadPunktTypTable()
        {
            var pinNodes = new List<XmlNode>();
            foreach (XmlNode node in GetGeoSectionItems("Punktgruppen", "PunktTyp"))
            {
                uint typID = GetUintNodeAtribute(node, "PunktTyp");
                uint verknuepfung = GetUintNode(node, "Verknuepfung");
                if (verknuepfung == 0 || verknuepfung == typID)
                {
                    pinNodes.Add(node);
                    continue;
                }

                SocketTyp socketTyp = GetSocketTyp(typID);
                socketTyp.Verknuepfung = GetPinTyp(verknuepfung);
                socketTyp.Wechselgruppe = GetSocketTyp(GetUintNode(node, "Wechselgruppe"));
                socketTyp.VarAuswahl = GetStringNode(node, "VarAuswahl");
                socketTyp.INFOTEXT = GetStringNode(node, "INFOTEXT");
                MapPunktTypInternal[typID] = socketTyp;
            }

            foreach (XmlNode node in pinNodes)
            {
                uint typID = GetUintNodeAtribute(node, "PunktTyp");
                PunktTyp punktTyp = MapPunktTyps[typID] ?? GetPinTyp(typID);
                punktTyp.INFOTEXT = GetStringNode(node, "INFOTEXT");
                if (string.IsNullOrEmpty(punktTyp.VarAuswahl))
                {
                    punktTyp.VarAuswahl = GetStringNode(node, "VarAuswahl");
                }
                MapPunktTypInternal[typID] = punktTyp;
            }
        }

        /// <summary>
        /// Reads the Punktgruppe elements with their Punkt children. A point is a pin or a socket
        /// after the kind of its point type; points of unknown type are skipped.
        /// </summary>
        private void ReadPunktgruppen()
        {
            foreach (XmlNode node in GetGeoSectionItems("Punktgruppen", "Punktgruppe"))
            {
                uint groupID = GetUintNodeAtribute(node, "Punktgruppe_ID");
                var punktgruppe = new Punktgruppe(groupID, GetStringNode(node, "INFOTEXT"));

                List<Punkt> points;
                if (!MapPunktgruppeIDToPunkts.TryGetValue(groupID, out points))
                {
                    points = new List<Punkt>();
                    MapPunktgruppeIDToPunkts.Add(groupID, points);
                }

                XmlNode punkte = node["Punkte"];
                if (punkte != null)
                {
                    foreach (XmlNode punktNode in punkte.ChildNodes)
                    {
                        if (punktNode.NodeType != XmlNodeType.Element || punktNode.Name != "Punkt")
                        {
                            continue;
                        }
                        Punkt punkt = ReadPunkt(punktNode);
                        if (punkt == null)
                        {
                            continue;
                        }
                        points.Add(punkt);
                        punktgruppe.Punkts.Add(punkt);
                    }
                }

                MapPunktgruppesInternal[groupID] = punktgruppe;
            }
        }

        private Punkt ReadPunkt(XmlNode punktNode)
        {
            uint typID = GetUintNodeAtribute(punktNode["Punkt_REFS"]?["PunktTyp_REF"], "PunktTyp");
            PunktTyp punktTyp = MapPunktTyps[typID];
            if (punktTyp == null)
            {
                Log("Punk typ with id = " + typID + " not found in Punktgruppen");
                return null;
            }

            double x = GetDoubleNode(punktNode, "KoordinateX"), y = GetDoubleNode(punktNode, "KoordinateY"), z = GetDoubleNode(punktNode, "KoordinateZ");
            double v1X = GetDoubleNode(punktNode, "Vektor1X"), v1Y = GetDoubleNode(punktNode, "Vektor1Y"), v1Z = GetDoubleNode(punktNode, "Vektor1Z");
            double v2X = GetDoubleNode(punktNode, "Vektor2X"), v2Y = GetDoubleNode(punktNode, "Vektor2Y"), v2Z = GetDoubleNode(punktNode, "Vektor2Z");

            Punkt punkt;
            var pinTyp = punktTyp as PinTyp;
            if (pinTyp != null)
            {
                punkt = new Pin(pinTyp, new Point3D(x, y, z), new Vector3D(v1X, v1Y, v1Z), new Vector3D(v2X, v2Y, v2Z));
            }
            else
            {
                punkt = new Socket((SocketTyp)punktTyp, x, y, z, v1X, v1Y, v1Z, v2X, v2Y, v2Z);
            }
            punkt.INFOTEXT = GetStringNode(punktNode, "INFOTEXT");
            return punkt;
        }

        /// <summary>
        /// Reads the Geometrie elements (section Geometrien). The model file (WrlDatei) is read
        /// later by ReadVRML; the first element of an id wins.
        /// </summary>
        private void ReadGeometry()
        {
            foreach (XmlNode node in GetGeoSectionItems("Geometrien", "Geometrie"))
            {
                uint geometryID = GetUintNodeAtribute(node, "Geometrie_ID");
                if (MapGeometry.ContainsKey(geometryID))
                {
                    continue;
                }

                uint geometryType = GetUintNode(node, "GeometrieTyp");
                if (geometryType == 0)
                {
                    geometryType = (uint)Geometrie.GeometrieTypes.Model3D;
                }
                MapGeometry.Add(geometryID, new Geometrie(geometryID, GetStringNode(node, "WrlDatei"), geometryType, GetStringNode(node, "INFOTEXT")));
            }
        }

        /// <summary>
        /// Reads the references of each assembly (Baugruppe_REFS): geometries with material and
        /// transform, child assemblies, translation and rotation variations and point groups. Pins
        /// are added one by one and the sockets of one group as one socket collection.
        /// </summary>
        private void ReadBaugruppe_Hat_Baugruppe_Geometrie_Variation_Punktgruppe()
        {
            foreach (XmlNode node in GetGeoSectionItems("Baugruppen", "Baugruppe"))
            {
                uint baugruppeID = GetUintNodeAtribute(node, "Baugruppe_ID");
                Baugruppe baugruppe = Baugruppes[baugruppeID];
                XmlNode refs = node["Baugruppe_REFS"];
                if (baugruppe == null || refs == null)
                {
                    continue;
                }

                foreach (XmlNode reference in refs.ChildNodes)
                {
                    if (reference.NodeType != XmlNodeType.Element)
                    {
                        continue;
                    }
                    switch (reference.Name)
                    {
                        case "Geometrie_REF":
                            ReadHatGeometrie(baugruppe, reference);
                            break;
                        case "Baugruppe_REF":
                            {
                                uint childID = GetUintNodeAtribute(reference, "Baugruppe_ID");
                                Baugruppe child = Baugruppes[childID];
                                if (child == null)
                                {
                                    Log("BaugruppeHatBaugruppe contains refference to unegzisting baugruppe " + childID);
                                    break;
                                }
                                baugruppe.Baugruppes.Add(new HatBaugruppe(child, ReadTranslation(reference), ReadRotation(reference), ReadSkalierung(reference)));
                                break;
                            }
                        case "Variation_REF":
                            {
                                uint variationID = GetUintNodeAtribute(reference, "Variation_ID");
                                GeoVariation geoVariation;
                                if (!GeoVariations.TryGetValue(variationID, out geoVariation))
                                {
                                    Log("geovariaton with id = " + variationID + " not found. Baugruppe " + baugruppeID);
                                    break;
                                }
                                // As in the Access database only translations and rotations are
                                // applied to assemblies.
                                if (geoVariation.TransformationType == TransformationTypes.Translation
                                    || geoVariation.TransformationType == TransformationTypes.Rotation)
                                {
                                    baugruppe.Variations.Add(geoVariation);
                                }
                                break;
                            }
                        case "Punktgruppe_REF":
                            {
                                uint groupID = GetUintNodeAtribute(reference, "Punktgruppe_ID");
                                List<Punkt> points;
                                if (!MapPunktgruppeIDToPunkts.TryGetValue(groupID, out points))
                                {
                                    Log("Punktgruppe with id = " + groupID + " not found. Baugruppe " + baugruppeID);
                                    break;
                                }
                                Punktgruppe punktgruppe;
                                if (MapPunktgruppesInternal.TryGetValue(groupID, out punktgruppe))
                                {
                                    baugruppe.Punktgruppes.Add(punktgruppe);
                                }
                                var sockets = new SocketCollection();
                                foreach (Punkt punkt in points)
                                {
                                    if (punkt is Pin)
                                    {
                                        baugruppe.Pins.Add((Pin)punkt);
                                    }
                                    else if (punkt is Socket)
                                    {
                                        sockets.Add((Socket)punkt);
                                    }
                                }
                                baugruppe.Sockets.Add(sockets);
                                break;
                            }
                    }
                }
            }
        }

        private void ReadHatGeometrie(Baugruppe baugruppe, XmlNode reference)
        {
            uint geometryID = GetUintNodeAtribute(reference, "Geometrie_ID");
            uint materialID = GetUintNodeAtribute(reference, "Material_ID");
            Material material = Materials[materialID];
            if (material == null)
            {
                Log("BaugruppeHatGeometrie contains refference to unegzisting material " + materialID);
                return;
            }

            // A missing Material_Layer stands for the group NONVARIANT (see AddBaugruppeReffItems).
            string layer = reference["Material_Layer"] != null ? GetStrID(GetStringNode(reference, "Material_Layer")) : "NONVARIANT";
            var hatGeometrie = new HatGeometrie(geometryID, material, layer, ReadTranslation(reference), ReadRotation(reference), ReadSkalierung(reference));
            baugruppe.Geometries.Add(hatGeometrie);

            Geometrie geometrie;
            if (MapGeometry.TryGetValue(geometryID, out geometrie))
            {
                hatGeometrie.Geometrie = geometrie;
            }
            else
            {
                Log("Geometry with id = " + geometryID + " not found. Baugruppe " + baugruppe.BaugruppeID);
            }
        }

        /// <summary>
        /// Diagnostic check after reading the geometry: logs articles and article sets without
        /// geometry object and geometry objects without any assembly or set member.
        /// </summary>
        private void CheckGeoObjectToVarObject()
        {
            foreach (SceneObject sceneObject in ARMap.Values)
            {
                if (sceneObject.GeoObject == null)
                {
                    Log("Article without geometry object: " + sceneObject.ID);
                }
            }
            foreach (SceneObject sceneObject in ASMap.Values)
            {
                if (sceneObject.GeoObject == null)
                {
                    Log("Article set without geometry object: " + sceneObject.ID);
                }
            }
            foreach (GeoObject geoObject in GeoObjects.Values)
            {
                if (geoObject.Baugruppes.Count == 0 && geoObject.Children.Count == 0 && geoObject.PinBaugruppes.Count == 0)
                {
                    Log("Geometry object without assemblies: " + geoObject.ID + " (" + geoObject.Artikelnummer + ")");
                }
            }
        }

        #endregion
    }
}
