/*
 * Keeps two XML documents, Var and Geo, in step with the in-memory object model. Var holds scene
 * and variant objects, and Geo holds geo objects, geometries and geo variations. Each public
 * method first loads its document if needed. It then finds or creates the matching element, writes
 * the values, updates the related in-memory maps (ARMap, ASMap, PGMap, PLMap, GeoObjects,
 * MapGeometry, GeoVariations), and saves the whole document. The Update methods change existing
 * child elements where they can and create an element only when the setter helper reports false.
 * The GetNext…ID methods take the highest ID in a map and add one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.drametro.Geo;
using Priteza.Datamodel.Drametro.Var;
using GalmeRel;

namespace Priteza.Datamodel.Drametro
{
    public partial class DrametroDBXml : IDrametroDB
    {
        /// <summary>
        /// Finds the Var element by the old ID, so an object whose ID changed can still be found.
        /// It rewrites the ID and type attributes, rebuilds Objekt_REFS and Bezeichnung from
        /// scratch, refreshes the dimensions of scene objects, and saves. Returns false, without
        /// touching the document, when no element matches.
        /// </summary>
        public bool UpdateVarObject(VarObject varObject, string oldVarObjektID)
        {
            // The document must be loaded before GetVarObjectXmlNode searches Var.XmlDocument.
            if (!Var.IsLoaded)
            {
                Var.LoadDocument();
            }

            var nodeObjekt = GetVarObjectXmlNode(varObject, oldVarObjektID);

            if (nodeObjekt == null)
            {
                return false;
            }

            // The stored ID comes from GetOriginalObjectID rather than ObjektID, and the type
            // attribute comes from OriginTyp rather than ObjektTyp.
            SetStringToAttributeOfNode(nodeObjekt, "Objekt_ID", varObject.GetOriginalObjectID());
            SetStringToAttributeOfNode(nodeObjekt, "ObjektTyp", varObject.OriginTyp.ToString());

            // update Zuordnungen
            var nodeRefs = nodeObjekt["Objekt_REFS"];

            // The whole old Objekt_REFS is dropped, so no earlier Zuordnung_REF or Merkmal_REF
            // entry survives; it is rebuilt below from the current object state.
            if (nodeRefs != null)
            {
                nodeRefs.ParentNode.RemoveChild(nodeRefs);
            }

            //update description
            var nodeBezeichnungText = nodeObjekt["Bezeichnung"];
            // The description is removed here and appended again further down, so it always
            // reflects the current Description.
            if (nodeBezeichnungText != null)
            {
                nodeBezeichnungText.ParentNode.RemoveChild(nodeBezeichnungText);
            }


            // update obj ref
            nodeRefs = Var.XmlDocument.CreateElement("Objekt_REFS");
            // The new Objekt_REFS is appended as the last child of the object element; every
            // reference written below goes into it.
            nodeObjekt.AppendChild(nodeRefs);

            // PL objects write no references to scene objects, only references to their children
            // and variations.
            if (varObject.ObjektTyp != VarObjectType.PL)
            {
                foreach (SceneObject obj in varObject.SceneObjects)
                {
                    var xmlRefNode = Var.XmlDocument.CreateElement("Zuordnung_REF");
                    nodeRefs.AppendChild(xmlRefNode);

                    var xmlObjId = Var.XmlDocument.CreateAttribute("Objekt_ID_Ziel");
                    xmlObjId.InnerText = obj.GetOriginalObjectID();
                    xmlRefNode.Attributes.Append(xmlObjId);

                    // Each reference gets Zuordnungsart and Inhalt, which default to CON and PA.
                    // PG gives PA, or PS when the target ID contains '+'. WG gives WA or WS the
                    // same way. BG gives AB and takes Zuordnungsart from the object itself.
                    // Example: a WG object pointing at target ID "12+3" writes Inhalt WS.
                    var zuordnungsart = "CON";
                    var inhalt = "PA";
                    if (varObject.ObjektTyp == VarObjectType.PG)
                    {
                        inhalt = "PA";
                        if (obj.ObjektID.Contains("+"))
                        {
                            inhalt = "PS";
                        }
                    }
                    else if (varObject.ObjektTyp == VarObjectType.WG)
                    {
                        inhalt = "WA";
                        if (obj.ObjektID.Contains("+"))
                        {
                            inhalt = "WS";
                        }
                    }
                    else if (varObject.ObjektTyp == VarObjectType.PL)
                    {
                        inhalt = "LP";
                    }
                    else if (varObject.ObjektTyp == VarObjectType.BG)
                    {
                        inhalt = "AB";
                        zuordnungsart = varObject.Zuordnungsart;
                    }

                    CreateVarNode("Zuordnungsart", zuordnungsart, xmlRefNode);
                    CreateVarNode("Inhalt", inhalt, xmlRefNode);
                }
            }

            // Child references use the same mapping, but Inhalt defaults to LP. An object type
            // outside PG, WG, PL and BG therefore writes LP for its children and PA for its scene
            // objects.
            foreach (VarObject obj in varObject.Children)
            {
                var xmlRefNode = Var.XmlDocument.CreateElement("Zuordnung_REF");
                nodeRefs.AppendChild(xmlRefNode);

                var xmlObjId = Var.XmlDocument.CreateAttribute("Objekt_ID_Ziel");
                xmlObjId.InnerText = obj.GetOriginalObjectID();
                xmlRefNode.Attributes.Append(xmlObjId);

                var zuordnungsart = "CON";
                var inhalt = "LP";
                if (varObject.ObjektTyp == VarObjectType.PG)
                {
                    inhalt = "PA";
                    if (obj.ObjektID.Contains("+"))
                    {
                        inhalt = "PS";
                    }
                }
                else if (varObject.ObjektTyp == VarObjectType.WG)
                {
                    inhalt = "WA";
                    if (obj.ObjektID.Contains("+"))
                    {
                        inhalt = "WS";
                    }
                }
                else if (varObject.ObjektTyp == VarObjectType.PL)
                {
                    inhalt = "LP";
                }
                else if (varObject.ObjektTyp == VarObjectType.BG)
                {
                    inhalt = "AB";
                    zuordnungsart = varObject.Zuordnungsart;
                }

                CreateVarNode("Zuordnungsart", zuordnungsart, xmlRefNode);
                CreateVarNode("Inhalt", inhalt, xmlRefNode);
            }

            // update variation
            foreach (HatVariation variation in varObject.Variations)
            {
                // Each HatVariation becomes a Merkmal_REF with Merkmal_ID and Version attributes
                // and Schema_ID, Position and AnzZeichen elements. The schema is stored by its
                // original schema ID.
                var xmlRefNode = Var.XmlDocument.CreateElement("Merkmal_REF");
                nodeRefs.AppendChild(xmlRefNode);

                CreateVarStringAttribute(xmlRefNode, "Merkmal_ID", variation.Variation.MerkmalsID);
                CreateVarStringAttribute(xmlRefNode, "Version", variation.Variation.Version);

                CreateVarNode("Schema_ID", variation.NummernSchema.OriginalSchemaID, xmlRefNode);
                CreateVarNode("Position", variation.Position.ToString(), xmlRefNode);

                CreateVarNode("AnzZeichen", variation.AnzZeichen.ToString(), xmlRefNode);
            }

            // Edit description
            var descriptionNode = CreateVAR_Bezeichnung_Text(varObject.Description, "de");
            nodeObjekt.AppendChild(descriptionNode);


            // update individual number schema
            if (varObject is SceneObject sceneObject)
            {
                // The emptiness test uses SchemaID, but the stored attribute is OriginalSchemaID.
                if (!string.IsNullOrEmpty(sceneObject.NummernSchema.SchemaID))
                {
                    var xmlIndNumSchema = Var.XmlDocument.CreateElement("IndividuellesNummernSchema_REF");
                    nodeRefs.AppendChild(xmlIndNumSchema);
                    CreateVarStringAttribute(xmlIndNumSchema, "Schema_ID", sceneObject.NummernSchema.OriginalSchemaID);
                }


                // When SetDoubleToNode returns false, the element is created instead, so an object
                // element that had no dimension elements gains them here.
                if (!SetDoubleToNode(nodeObjekt["MassX"], sceneObject.MassX))
                {
                    CreateVarNode("MassX", DoubleToString(sceneObject.MassX), nodeObjekt);
                }

                if (!SetDoubleToNode(nodeObjekt["MassY"], sceneObject.MassY))
                {
                    CreateVarNode("MassY", DoubleToString(sceneObject.MassY), nodeObjekt);
                }

                if (!SetDoubleToNode(nodeObjekt["MassZ"], sceneObject.MassZ))
                {
                    CreateVarNode("MassZ", DoubleToString(sceneObject.MassZ), nodeObjekt);
                }
            }

            // The whole Var document is saved on each successful update.
            Var.Save();

            return true;
        }

        /// <summary>
        /// Removes the object's element from Var. Only PG and PL objects are also dropped from
        /// their maps, keyed by ID. Returns false when no element is found or it has no parent.
        /// </summary>
        public bool DeleteVarObject(VarObject varObject)
        {
            if (!Var.IsLoaded)
            {
                Var.LoadDocument();
            }

            var nodeObjekt = GetVarObjectXmlNode(varObject);

            if (nodeObjekt == null)
            {
                return false;
            }

            // An element with no parent cannot be removed, so the method returns false without
            // saving.
            if (nodeObjekt.ParentNode != null)
            {
                nodeObjekt.ParentNode.RemoveChild(nodeObjekt);

                if (varObject.ObjektTyp == VarObjectType.PG)
                {
                    PGMap.Remove(varObject.ID);
                }
                else if (varObject.ObjektTyp == VarObjectType.PL)
                {
                    PLMap.Remove(varObject.ID);
                }
                Var.Save();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Appends a new Objekt element under Objekte with type, ID, description, an empty
        /// Objekt_REFS and the three dimensions. It then registers the object in ASMap or ARMap and
        /// in the Root tree, and saves.
        /// </summary>
        public void AddSceneObject(SceneObject sceneObject)
        {
            if (!Var.IsLoaded)
            {
                Var.LoadDocument();
            }

            var objectsNode = GetVARXmlNode("Objekte");

            var nodeObj = Var.XmlDocument.CreateElement("Objekt");
            objectsNode.AppendChild(nodeObj);

            var xmlObjectType = Var.XmlDocument.CreateAttribute("ObjektTyp");
            xmlObjectType.InnerText = sceneObject.ObjektTyp.ToString();
            nodeObj.Attributes.Append(xmlObjectType);

            var xmlObjektID = Var.XmlDocument.CreateAttribute("Objekt_ID");
            xmlObjektID.InnerText = sceneObject.GetOriginalObjectID();
            nodeObj.Attributes.Append(xmlObjektID);

            nodeObj.AppendChild(CreateVAR_Bezeichnung_Text(sceneObject.Description, "de"));

            // Objekt_REFS starts empty; references are written later by UpdateVarObject.
            var xmlObjekt_REF = Var.XmlDocument.CreateElement("Objekt_REFS");
            nodeObj.AppendChild(xmlObjekt_REF);


            // The dimensions are written with the DoubleToString helper used elsewhere.
            var xmlMx = Var.XmlDocument.CreateElement("MassX");
            xmlMx.InnerText = DoubleToString(sceneObject.MassX);
            nodeObj.AppendChild(xmlMx);

            var xmlMy = Var.XmlDocument.CreateElement("MassY");
            xmlMy.InnerText = DoubleToString(sceneObject.MassY);
            nodeObj.AppendChild(xmlMy);

            var xmlMz = Var.XmlDocument.CreateElement("MassZ");
            xmlMz.InnerText = DoubleToString(sceneObject.MassZ);
            nodeObj.AppendChild(xmlMz);

            // AS objects go to ASMap and every other type goes to ARMap. A duplicate ID skips map
            // and tree registration, but the XML element is still appended and saved.
            if (sceneObject.ObjektTyp == VarObjectType.AS)
            {
                if (!ASMap.Contains(sceneObject.ID))
                {
                    ASMap.Add(sceneObject.ID, sceneObject);
                    // The array is rebuilt from the map after each add, so its length always
                    // equals ASMap.Count.
                    m_ASs = new SceneObject[ASMap.Count];
                    ASMap.Values.CopyTo(m_ASs, 0);
                }
            }
            else if (!ARMap.Contains(sceneObject.ID))
            {
                ARMap.Add(sceneObject.ID, sceneObject);
                m_ARs = new SceneObject[ARMap.Count];
                ARMap.Values.CopyTo(m_ARs, 0);

                var artikelsExists = false;
                // second add to artikels category
                foreach (VarObject child in Root.Children)
                {
                    if (child.Description == "Artikels")
                    {
                        child.Children.Add(sceneObject);
                        sceneObject.CalculateSceneObjects();
                        artikelsExists = true;
                        break;
                    }
                }

                // With no "Artikels" node present, a new one is created holding every entry of
                // m_ARs, which already includes the new object. ARs is then added to
                // Root.SceneObjects.
                if (!artikelsExists)
                {
                    // create new Artikels menu item
                    var articlesRootItem = new VarObject("Artikels");
                    articlesRootItem.Children.AddRange(m_ARs);
                    Root.Children.Add(articlesRootItem);


                    Root.SceneObjects.AddRange(ARs);
                }
                else
                {
                    // When the category already exists, only the new object is added to
                    // Root.SceneObjects.
                    Root.SceneObjects.Add(sceneObject);
                }
            }

            // Var is saved whether or not the map registration took place.
            Var.Save();
        }

        /// <summary>
        /// Moves a scene object to a new key after its ID changes. ARMap is checked first, then
        /// ASMap. An old ID found in neither map leaves both unchanged. Neither the XML nor the
        /// m_ARs and m_ASs arrays are touched.
        /// </summary>
        public void ReloadSceneObjectInMaps(string oldObjectID, string newObjectID)
        {
            if (ARMap.Contains(oldObjectID))
            {
                var scene = ARMap[oldObjectID];

                ARMap.Remove(oldObjectID);

                ARMap.Add(newObjectID, scene);
            }
            else if (ASMap.Contains(oldObjectID))
            {
                var scene = ASMap[oldObjectID];

                ASMap.Remove(oldObjectID);

                ASMap.Add(newObjectID, scene);
            }
        }

        /// <summary>
        /// Returns one above whatever GeoObjects.GetMaxID reports.
        /// </summary>
        public uint GetNextGeoObjectID()
        {
            return GeoObjects.GetMaxID() + 1;
        }

        /// <summary>
        /// Appends an Objekt element under Geo's Objekte with the ID attribute, Objekt_REFS,
        /// INFOTEXT, Artikelnummer, the two heights, the wall distance, and rotation and scale. It
        /// then registers the object in GeoObjects, links it to the scene object with the same
        /// article number, and saves.
        /// </summary>
        public void AddGeoObject(GeoObject geoObject)
        {
            if (!Geo.IsLoaded)
            {
                Geo.LoadDocument();
            }

            var objectsNode = GetGeoXmlNode("Objekte");

            var nodeObj = Geo.XmlDocument.CreateElement("Objekt");
            objectsNode.AppendChild(nodeObj);

            var xmlObjectID = Geo.XmlDocument.CreateAttribute("Objekt_ID");
            xmlObjectID.InnerText = geoObject.ID.ToString();
            nodeObj.Attributes.Append(xmlObjectID);

            var nodeObjRefs = Geo.XmlDocument.CreateElement("Objekt_REFS");
            nodeObj.AppendChild(nodeObjRefs);

            AddGeoObjectREFF_XmlNodes(nodeObjRefs, geoObject);


            var nodeInfoText = Geo.XmlDocument.CreateElement("INFOTEXT");
            nodeInfoText.InnerText = geoObject.InfoText;
            nodeObj.AppendChild(nodeInfoText);

            var nodeArtikelnummer = Geo.XmlDocument.CreateElement("Artikelnummer");
            nodeArtikelnummer.InnerText = geoObject.Artikelnummer;
            nodeObj.AppendChild(nodeArtikelnummer);

            var nodeEinbauHoehe = Geo.XmlDocument.CreateElement("Einbauhoehe");
            nodeEinbauHoehe.InnerText = DoubleToString(geoObject.Einbauhoehe);
            nodeObj.AppendChild(nodeEinbauHoehe);

            var nodeBezugsHoehe = Geo.XmlDocument.CreateElement("Bezugshoehe");
            nodeBezugsHoehe.InnerText = DoubleToString(geoObject.Bezugshoehe);
            nodeObj.AppendChild(nodeBezugsHoehe);

            var nodeWandAbastand = Geo.XmlDocument.CreateElement("Wandabstand");
            nodeWandAbastand.InnerText = DoubleToString(geoObject.Wandabstand);
            nodeObj.AppendChild(nodeWandAbastand);

            // The object's own transform is written with a null translation, so only rotation and
            // scale are stored at this level.
            CreateTranslationRotationSkalierungNodes(nodeObj, null, geoObject.Rotation, geoObject.Skalierung);

            // The ID is used as the GeoObjects key, so it should come from GetNextGeoObjectID to
            // be new.
            GeoObjects.Add(geoObject.ID, geoObject);

            // The article number is turned into a map key by GetStrID. ARMap is searched first,
            // then ASMap, and a missing key is handled as null.
            var strId = GetStrID(geoObject.Artikelnummer);
            // search SceneObject with this name
            var sceneObject = ARMap[strId];
            if (sceneObject == null)
            {
                sceneObject = ASMap[strId];
            }

            if (sceneObject != null)
            {
                // Only the first geo object is attached to a scene object; any later one with the
                // same article number is logged and left unlinked.
                if (sceneObject.GeoObject != null)
                {
                    Log("Multiple refferences to VarObject " + geoObject.Artikelnummer);
                }
                else
                {
                    sceneObject.GeoObject = geoObject;
                }
            }

            Geo.Save();
        }

        /// <summary>
        /// Fills the given Objekt_REFS with one ObjektTyp_REF for the type. Each Baugruppe gets a
        /// Baugruppe_REF with translation, rotation and scale. Each child gets an Objekt_REF with
        /// its SetMember_ID and translation and rotation but no scale. Add and Update both call it,
        /// so both write the same layout.
        /// </summary>
        private void AddGeoObjectREFF_XmlNodes(XmlNode nodeObjekt_REFS, GeoObject geoObject)
        {
            var nodeObjektTyp = Geo.XmlDocument.CreateElement("ObjektTyp_REF");
            var xmlObjektTypID = Geo.XmlDocument.CreateAttribute("ObjektTyp_ID");
            xmlObjektTypID.InnerText = geoObject.Type.ToString();
            nodeObjektTyp.Attributes.Append(xmlObjektTypID);
            nodeObjekt_REFS.AppendChild(nodeObjektTyp);


            foreach (HatBaugruppe baugruppe in geoObject.Baugruppes)
            {
                var nodeBaugruppe = Geo.XmlDocument.CreateElement("Baugruppe_REF");
                nodeObjekt_REFS.AppendChild(nodeBaugruppe);

                var xmlBaugruppeID = Geo.XmlDocument.CreateAttribute("Baugruppe_ID");
                xmlBaugruppeID.InnerText = baugruppe.Baugruppe.BaugruppeID.ToString();
                nodeBaugruppe.Attributes.Append(xmlBaugruppeID);

                CreateTranslationRotationSkalierungNodes(nodeBaugruppe, baugruppe.Translation, baugruppe.Rotation,
                    baugruppe.Skalierung);
            }

            // An empty Children list writes no Objekt_REF elements.
            if (geoObject.Children.Count > 0)
            {
                foreach (HatGeoObject hat in geoObject.Children)
                {
                    var nodeObjekt_REF = Geo.XmlDocument.CreateElement("Objekt_REF");
                    nodeObjekt_REFS.AppendChild(nodeObjekt_REF);

                    var xmlChildId = Geo.XmlDocument.CreateAttribute("Objekt_ID");
                    xmlChildId.InnerText = hat.GeoObject.ID.ToString();
                    nodeObjekt_REF.Attributes.Append(xmlChildId);

                    // SetMember_ID
                    var setMember_IDNode = Geo.XmlDocument.CreateElement("SetMember_ID");
                    setMember_IDNode.InnerText = hat.SetMember_ID.ToString();
                    nodeObjekt_REF.AppendChild(setMember_IDNode);

                    CreateTranslationRotationSkalierungNodes(nodeObjekt_REF, hat.Translation, hat.Rotation, null);
                }
            }
        }

        /// <summary>
        /// Updates the geo object's element in place and rebuilds its references. Returns without
        /// saving when no element matches.
        /// </summary>
        public void UpdateGeoObject(GeoObject geoObject)
        {
            if (!Geo.IsLoaded)
            {
                Geo.LoadDocument();
            }

            var nodeObj = GetGeoObjectXmlNode(geoObject);

            if (nodeObj == null)
            {
                return;
            }


            // The results are not checked here, so a missing Artikelnummer or INFOTEXT element is
            // not created by this method.
            SetStringToNode(nodeObj["Artikelnummer"], geoObject.Artikelnummer);
            SetStringToNode(nodeObj["INFOTEXT"], geoObject.InfoText);

            SetStringToNode(nodeObj["Artikelnummer"], geoObject.Artikelnummer);

            // Missing numeric elements are created through CreateGeoXmlNode when SetDoubleToNode
            // returns false.
            if (!SetDoubleToNode(nodeObj["Einbauhoehe"], geoObject.Einbauhoehe))
            {
                CreateGeoXmlNode(nodeObj, "Einbauhoehe", geoObject.Einbauhoehe);
            }

            if (!SetDoubleToNode(nodeObj["Bezugshoehe"], geoObject.Bezugshoehe))
            {
                CreateGeoXmlNode(nodeObj, "Bezugshoehe", geoObject.Bezugshoehe);
            }

            if (!SetDoubleToNode(nodeObj["Wandabstand"], geoObject.Wandabstand))
            {
                CreateGeoXmlNode(nodeObj, "Wandabstand", geoObject.Wandabstand);
            }

            // Old transform nodes are deleted before new ones are written, so repeated updates do
            // not pile up duplicate rotation or scale elements.
            DeleteRotationSkalierungNodes(nodeObj);
            CreateTranslationRotationSkalierungNodes(nodeObj, null, geoObject.Rotation, geoObject.Skalierung);

            // update obj ref
            var nodeRefs = nodeObj["Objekt_REFS"];

            // As in UpdateVarObject, Objekt_REFS is replaced entirely and the new one ends up as
            // the last child.
            if (nodeRefs != null)
            {
                nodeObj.RemoveChild(nodeRefs);
            }

            nodeRefs = Geo.XmlDocument.CreateElement("Objekt_REFS");
            nodeObj.AppendChild(nodeRefs);

            AddGeoObjectREFF_XmlNodes(nodeRefs, geoObject);

            Geo.Save();
        }

        /// <summary>
        /// Removes the geo object's element and the ARMap or ASMap entry whose key GetStrID derives
        /// from its article number; ARMap is checked first. Returns false when no element is found
        /// or it has no parent.
        /// </summary>
        public bool DeleteGeoObject(GeoObject geoObject)
        {
            if (!Geo.IsLoaded)
            {
                Geo.LoadDocument();
            }

            var nodeObj = GetGeoObjectXmlNode(geoObject);

            if (nodeObj == null)
            {
                return false;
            }

            if (nodeObj.ParentNode != null)
            {
                nodeObj.ParentNode.RemoveChild(nodeObj);

                var strId = GetStrID(geoObject.Artikelnummer);
                if (ARMap.Contains(strId))
                {
                    ARMap.Remove(strId);
                }
                else if (ASMap.Contains(strId))
                {
                    ASMap.Remove(strId);
                }

                Geo.Save();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Takes the highest GeometryID in MapGeometry and adds one; an empty map gives 1. Example:
        /// IDs 3 and 7 give 8.
        /// </summary>
        public uint GetNextGeometrieID()
        {
            uint value = 0;
            foreach (var geo in MapGeometry.Values)
            {
                if (value < geo.GeometryID)
                {
                    value = geo.GeometryID;
                }
            }

            return ++value;
        }

        /// <summary>
        /// Works the same way as GetNextGeometrieID, over Variation_ID in GeoVariations.
        /// </summary>
        public uint GetNextGeoVariationID()
        {
            uint value = 0;
            foreach (var keyValuePair in GeoVariations)
            {
                var item = keyValuePair.Value;
                if (value < item.Variation_ID)
                {
                    value = item.Variation_ID;
                }
            }

            return ++value;
        }

        /// <summary>
        /// Builds a version ID from "v", the lowercased first and last characters of merkmalsID,
        /// and a counter. Example: "Farbe" gives the prefix "vfe", so a feature with no Merkmal
        /// element gets "vfe1".
        /// </summary>
        public string GetNextVariationGroupVersionID(string merkmalsID)
        {
            if (!Var.IsLoaded)
            {
                Var.LoadDocument();
            }

            // For a one-character ID, the first and last characters are the same, so "K" gives
            // "kk".
            var d = merkmalsID.FirstOrDefault().ToString() + merkmalsID.LastOrDefault().ToString();
            d = d.ToLower();

            var merkmalNode = GetMerkmalXmlNodeByID(merkmalsID);

            if (merkmalNode == null)
            {
                return "v" + d + "1";
            }

            var allExistingNumbers = new List<string>();

            foreach (XmlNode n in merkmalNode.ChildNodes)
            {
                if (n.Name == "Merkmalsversion")
                {
                    var id = GetStringAttribute(n, "Version");
                    allExistingNumbers.Add(id);
                }
            }

            // The counter starts at the number of Merkmalsversion children plus one and increases
            // while that version already exists. Example: existing versions "vfe1" and "vfe3" give
            // a count of 2, so "vfe3" is tried, found, and the result is "vfe4".
            var i = allExistingNumbers.Count + 1;
            var result = "v" + d + i;
            while (GetMerkmalsVersionXmlNode(merkmalsID, result) != null)
            {
                i++;
                result = "v" + d + i;
            }

            return result;
        }

        /// <summary>
        /// Returns the highest Punktgruppe_ID plus one, or 1 when the map is empty.
        /// </summary>
        public uint GetNextPunktgruppeID()
        {
            uint value = 0;
            foreach (var keyValuePair in MapPunktgruppesInternal)
            {
                var item = keyValuePair.Value;
                if (value < item.Punktgruppe_ID)
                {
                    value = item.Punktgruppe_ID;
                }
            }

            return ++value;
        }

        /// <summary>
        /// Returns the highest TypId plus one, or 1 when the map is empty.
        /// </summary>
        public uint GetNextPunktTypeID()
        {
            uint value = 0;
            foreach (PunktTyp item in MapPunktTyps.Values)
            {
                if (value < item.TypId)
                {
                    value = item.TypId;
                }
            }

            return ++value;
        }

        /// <summary>
        /// Appends a Geometrie element under Geometrien with its ID attribute, GeometrieTyp,
        /// INFOTEXT, and WrlDatei taken from WrmFileName. It then adds the geometry to MapGeometry
        /// and saves.
        /// </summary>
        public void AddGeometrie(Geometrie geometrie)
        {
            if (!Geo.IsLoaded)
            {
                Geo.LoadDocument();
            }

            var geometrienNode = GetGeoXmlNode("Geometrien");

            var nodeGeom = Geo.XmlDocument.CreateElement("Geometrie");
            geometrienNode.AppendChild(nodeGeom);


            var attrGeometrieId = Geo.XmlDocument.CreateAttribute("Geometrie_ID");
            attrGeometrieId.InnerText = geometrie.GeometryID.ToString();
            nodeGeom.Attributes.Append(attrGeometrieId);

            var nodeGeometrieTyp = Geo.XmlDocument.CreateElement("GeometrieTyp");
            nodeGeometrieTyp.InnerText = geometrie.GeometryType.ToString();
            nodeGeom.AppendChild(nodeGeometrieTyp);

            var nodeInfoTyp = Geo.XmlDocument.CreateElement("INFOTEXT");
            nodeInfoTyp.InnerText = geometrie.Description;
            nodeGeom.AppendChild(nodeInfoTyp);

            var nodeWrlDatei = Geo.XmlDocument.CreateElement("WrlDatei");
            nodeWrlDatei.InnerText = geometrie.WrmFileName;
            nodeGeom.AppendChild(nodeWrlDatei);

            // GeometryID is the map key, so it should come from GetNextGeometrieID to be new.
            MapGeometry.Add(geometrie.GeometryID, geometrie);
            Geo.Save();
        }

        /// <summary>
        /// Scans the Geometrien children and compares each Geometrie_ID attribute as a string with
        /// GeometryID.ToString(), so an attribute of "07" does not match ID 7. Returns null when
        /// the container or a match is missing.
        /// </summary>
        public XmlNode GetGeometrieXmlNode(Geometrie geometrie)
        {
            if (!Geo.IsLoaded)
            {
                Geo.LoadDocument();
            }

            var geometrienNode = GetGeoXmlNode("Geometrien");

            if (geometrienNode == null)
            {
                return null;
            }

            foreach (XmlNode child in geometrienNode.ChildNodes)
            {
                if (child.Name == "Geometrie")
                {
                    if (GetStringAttribute(child, "Geometrie_ID") == geometrie.GeometryID.ToString())
                    {
                        return child;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Only INFOTEXT is updated; it is created when missing. Type and file name stay as they
        /// were. Returns without saving when no element matches.
        /// </summary>
        public void UpdateGeometrie(Geometrie geometrie)
        {
            if (!Geo.IsLoaded)
            {
                Geo.LoadDocument();
            }

            var nodeObj = GetGeometrieXmlNode(geometrie);

            if (nodeObj == null)
            {
                return;
            }

            if (!SetStringToNode(nodeObj["INFOTEXT"], geometrie.Description))
            {
                CreateGeoNode("INFOTEXT", geometrie.Description, nodeObj);
            }

            Geo.Save();
        }

        /// <summary>
        /// Appends a Variation element under Variationen with its ID, a "de" description and a
        /// fixed sequence of child elements. The order of the CreateGeoNode calls sets the element
        /// order in the file. It then adds the variation to GeoVariations and saves.
        /// </summary>
        public void AddGeoVariation(GeoVariation geoVariation)
        {
            if (!Geo.IsLoaded)
            {
                Geo.LoadDocument();
            }

            var variationenNode = GetGeoXmlNode("Variationen");

            var nodeGeom = Geo.XmlDocument.CreateElement("Variation");
            variationenNode.AppendChild(nodeGeom);


            var attrGeometrieId = Geo.XmlDocument.CreateAttribute("Variation_ID");
            attrGeometrieId.InnerText = geoVariation.Variation_ID.ToString();
            nodeGeom.Attributes.Append(attrGeometrieId);

            var descriptionNode = CreateGEO_Bezeichnung_Text(geoVariation.Description, "de");
            nodeGeom.AppendChild(descriptionNode);

            CreateGeoNode("VariationsTyp", geoVariation.Type, nodeGeom);
            CreateGeoNode("Vorschrift", geoVariation.m_transformation_Vorschrift, nodeGeom);
            CreateGeoNode("RotvektorX", geoVariation.RotVector.X, nodeGeom);
            CreateGeoNode("RotvektorY", geoVariation.RotVector.Y, nodeGeom);
            CreateGeoNode("RotvektorZ", geoVariation.RotVector.Z, nodeGeom);
            CreateGeoNode("WertX", geoVariation.PosX, nodeGeom);
            CreateGeoNode("WertY", geoVariation.PosY, nodeGeom);
            CreateGeoNode("WertZ", geoVariation.PosZ, nodeGeom);
            CreateGeoNode("RotWinkel", geoVariation.Angle, nodeGeom);
            CreateGeoNode("Korrekturfaktor", geoVariation.CorFactor, nodeGeom);
            CreateGeoNode("VarVersion", geoVariation.VarVersion, nodeGeom);
            CreateGeoNode("VarAuswahl", geoVariation.VarAuswahl, nodeGeom);
            CreateGeoNode("Zeit", geoVariation.Zeit, nodeGeom);
            CreateGeoNode("VarSumme", geoVariation.VarSumme, nodeGeom);
            CreateGeoNode("KonstSumme", geoVariation.KonstSumme, nodeGeom);

            GeoVariations.Add(geoVariation.Variation_ID, geoVariation);
            Geo.Save();
        }

        /// <summary>
        /// Finds a Variation element the same way GetGeometrieXmlNode does, by string comparison of
        /// the Variation_ID attribute.
        /// </summary>
        public XmlNode GetGeoVariationXmlNode(GeoVariation geoVariation)
        {
            if (!Geo.IsLoaded)
            {
                Geo.LoadDocument();
            }

            var variationenNode = GetGeoXmlNode("Variationen");

            if (variationenNode == null)
            {
                return null;
            }

            foreach (XmlNode child in variationenNode.ChildNodes)
            {
                if (child.Name == "Variation")
                {
                    if (GetStringAttribute(child, "Variation_ID") == geoVariation.Variation_ID.ToString())
                    {
                        return child;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Updates each field of the variation's element in place. Returns without saving when no
        /// element matches.
        /// </summary>
        public void UpdateGeoVariation(GeoVariation geoVariation)
        {
            if (!Geo.IsLoaded)
            {
                Geo.LoadDocument();
            }

            var nodeObj = GetGeoVariationXmlNode(geoVariation);

            if (nodeObj == null)
            {
                return;
            }

            // When Set_Bezeichnung_Text returns false, a new "de" description is appended.
            if (!Set_Bezeichnung_Text(nodeObj, geoVariation.Description))
            {
                var descriptionNode = CreateGEO_Bezeichnung_Text(geoVariation.Description, "de");
                nodeObj.AppendChild(descriptionNode);
            }

            // Each missing element is appended at the end, so a repaired element can end up in a
            // different order than AddGeoVariation writes.
            if (!SetStringToNode(nodeObj["VariationsTyp"], geoVariation.Type))
            {
                CreateGeoNode("VariationsTyp", geoVariation.Type, nodeObj);
            }

            if (!SetStringToNode(nodeObj["Vorschrift"], geoVariation.m_transformation_Vorschrift))
            {
                CreateGeoNode("Vorschrift", geoVariation.m_transformation_Vorschrift, nodeObj);
            }

            if (!SetDoubleToNode(nodeObj["RotvektorX"], geoVariation.RotVector.X))
            {
                CreateGeoNode("RotvektorX", geoVariation.RotVector.X, nodeObj);
            }

            if (!SetDoubleToNode(nodeObj["RotvektorY"], geoVariation.RotVector.Y))
            {
                CreateGeoNode("RotvektorY", geoVariation.RotVector.Y, nodeObj);
            }

            if (!SetDoubleToNode(nodeObj["RotvektorZ"], geoVariation.RotVector.Z))
            {
                CreateGeoNode("RotvektorZ", geoVariation.RotVector.Z, nodeObj);
            }

            if (!SetDoubleToNode(nodeObj["WertX"], geoVariation.PosX))
            {
                CreateGeoNode("WertX", geoVariation.PosX, nodeObj);
            }

            if (!SetDoubleToNode(nodeObj["WertY"], geoVariation.PosY))
            {
                CreateGeoNode("WertY", geoVariation.PosY, nodeObj);
            }

            if (!SetDoubleToNode(nodeObj["WertZ"], geoVariation.PosZ))
            {
                CreateGeoNode("WertZ", geoVariation.PosZ, nodeObj);
            }

            if (!SetDoubleToNode(nodeObj["RotWinkel"], geoVariation.Angle))
            {
                CreateGeoNode("RotWinkel", geoVariation.Angle, nodeObj);
            }

            if (!SetDoubleToNode(nodeObj["Korrekturfaktor"], geoVariation.CorFactor))
            {
                CreateGeoNode("Korrekturfaktor", geoVariation.CorFactor, nodeObj);
            }

            // VarVersion and VarAuswahl go through the string setter, while Zeit, VarSumme and
            // KonstSumme go through the double setter.
            if (!SetStringToNode(nodeObj["VarVersion"], geoVariation.VarVersion))
            {
                CreateGeoNode("VarVersion", geoVariation.VarVersion, nodeObj);
            }

            if (!SetStringToNode(nodeObj["VarAuswahl"], geoVariation.VarAuswahl))
            {
                CreateGeoNode("VarAuswahl", geoVariation.VarAuswahl, nodeObj);
            }

            if (!SetDoubleToNode(nodeObj["Zeit"], geoVariation.Zeit))
            {
                CreateGeoNode("Zeit", geoVariation.Zeit, nodeObj);
            }

            if (!SetDoubleToNode(nodeObj["VarSumme"], geoVariation.VarSumme))
            {
                CreateGeoNode("VarSumme", geoVariation.VarSumme, nodeObj);
            }

            if (!SetDoubleToNode(nodeObj["KonstSumme"], geoVariation.KonstSumme))
            {
                CreateGeoNode("KonstSumme", geoVariation.KonstSumme, nodeObj);
            }

            // Saved once after all fields have been applied.
            Geo.Save();
        }
    }
}
