/*
 * Maps point groups, point types, assemblies (Baugruppen) and material definitions from the
 * in-memory model into the loaded Geo XML document, and looks their elements up again by ID. Each
 * public method first loads the Geo document if needed, then works on one section element fetched
 * through GetGeoXmlNode ("Punktgruppen", "Baugruppen" or "Materialien"). The Add methods build a
 * new element, register the object in the matching in-memory map and save the document. The Update
 * methods find the existing element with the Get...XmlNode lookups, rewrite simple values in
 * place, rebuild child lists from scratch and save. The private CreateGeoNode overloads turn
 * numbers into element text with a point as decimal separator, so the written values do not depend
 * on the current culture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Xml;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Var;
using System.Linq.Expressions;



namespace Priteza.Datamodel.Drametro
{
    public partial class DrametroDBXml : IDrametroDB
    {
        #region Punktgruppe
        /// <summary>
        /// Writes a new Punktgruppe element with its ID attribute, INFOTEXT and a Punkte list, then
        /// saves. Only the first point of the group is written here; UpdatePunktgruppe writes every
        /// point through AddPunktNode.
        /// </summary>
        public void AddPunktgruppe(global::Priteza.Datamodel.Drametro.Geo.Punktgruppe punktgruppe)
        {
            if (!this.Geo.IsLoaded)
            {
                this.Geo.LoadDocument();
            }

            // No null check is made on this section, unlike in the lookup methods, so the
            // "Punktgruppen" element must already exist in the Geo document.
            XmlNode parentNode = this.GetGeoXmlNode("Punktgruppen");

            XmlElement geoNode = this.Geo.XmlDocument.CreateElement("Punktgruppe");
            parentNode.AppendChild(geoNode);

            XmlAttribute id = this.Geo.XmlDocument.CreateAttribute("Punktgruppe_ID");
            id.InnerText = punktgruppe.Punktgruppe_ID.ToString();
            geoNode.Attributes.Append(id);


            this.CreateGeoNode("INFOTEXT", punktgruppe.INFOTEXT, geoNode);

            XmlElement node_punkte = this.Geo.XmlDocument.CreateElement("Punkte");
            geoNode.AppendChild(node_punkte);


            // The Punkt element and its empty PunktTyp_REF are appended before the group is
            // checked for points, so a group without points is still saved with one Punkt element.
            XmlElement node_punkt = this.Geo.XmlDocument.CreateElement("Punkt");
            node_punkte.AppendChild(node_punkt);

            
            XmlElement node_Punkt_REF = this.Geo.XmlDocument.CreateElement("Punkt_REFS");
            node_punkt.AppendChild(node_Punkt_REF);

            XmlElement node_PunktTyp_REF = this.Geo.XmlDocument.CreateElement("PunktTyp_REF");
            node_Punkt_REF.AppendChild(node_PunktTyp_REF);

            global::Priteza.Datamodel.Drametro.Geo.Punkt punkt = punktgruppe.Punkts.FirstOrDefault();

            // For a group with no points, the document is saved at this point and the method
            // returns before MapPunktgruppesInternal.Add is reached, so the group is in the file
            // but not in that map.
            if (punkt == null)
            {
                this.Geo.Save();
                return;
            }

            XmlAttribute attribute_Punkt_ID = this.Geo.XmlDocument.CreateAttribute("PunktTyp");
            attribute_Punkt_ID.InnerText = punkt.PunktTypID.ToString();
            node_PunktTyp_REF.Attributes.Append(attribute_Punkt_ID);

            CreateGeoNode("INFOTEXT", punkt.INFOTEXT, node_punkt);
            // Location goes to the KoordinateX/Y/Z elements. The double overload of CreateGeoNode
            // writes 2,5 as "2.5" even when the culture uses a decimal comma.
            CreateGeoNode("KoordinateX", punkt.Location.X, node_punkt);
            CreateGeoNode("KoordinateY", punkt.Location.Y, node_punkt);
            CreateGeoNode("KoordinateZ", punkt.Location.Z, node_punkt);


            // OrtX is stored as Vektor1 and OrtZ as Vektor2; readers of the file must use the same
            // pairing.
            CreateGeoNode("Vektor1X", punkt.OrtX.X, node_punkt);
            CreateGeoNode("Vektor1Y", punkt.OrtX.Y, node_punkt);
            CreateGeoNode("Vektor1Z", punkt.OrtX.Z, node_punkt);

            CreateGeoNode("Vektor2X", punkt.OrtZ.X, node_punkt);
            CreateGeoNode("Vektor2Y", punkt.OrtZ.Y, node_punkt);
            CreateGeoNode("Vektor2Z", punkt.OrtZ.Z, node_punkt);

            // The map entry is added only after the XML element is complete, and Save comes last,
            // so the file is written after both the document and the map hold the group.
            MapPunktgruppesInternal.Add(punktgruppe.Punktgruppe_ID, punktgruppe);

            this.Geo.Save();
         }


        /// <summary>
        /// Scans only the direct children of the Punktgruppen section and returns the first
        /// Punktgruppe element whose Punktgruppe_ID attribute equals the ID as text, or null if the
        /// section or a match is missing.
        /// </summary>
        public XmlNode GetPunktgruppeXmlNode(Punktgruppe punktgruppe)
        {
            if (!this.Geo.IsLoaded)
            {
                this.Geo.LoadDocument();
            }

            XmlNode parentNode = this.GetGeoXmlNode("Punktgruppen");

            if (parentNode == null)
            {
                return null;
            }

            foreach (XmlNode node in parentNode.ChildNodes)
            {
                if (node.Name == "Punktgruppe")
                {
                    // The ID is compared as a string, so it matches only if the attribute holds
                    // exactly the text ToString gives for that ID.
                    if (this.GetStringAttribute(node, "Punktgruppe_ID") == punktgruppe.Punktgruppe_ID.ToString())
                    {
                        return node;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Rewrites an existing Punktgruppe element. INFOTEXT is changed in place, while the whole
        /// Punkte list is thrown away and built again from every point in the group. Nothing
        /// happens when no element with this ID exists.
        /// </summary>
        public void UpdatePunktgruppe(global::Priteza.Datamodel.Drametro.Geo.Punktgruppe punktgruppe)
        {
            if (!this.Geo.IsLoaded)
            {
                this.Geo.LoadDocument();
            }

            XmlNode node_Punktgruppe = this.GetPunktgruppeXmlNode(punktgruppe);

            if (node_Punktgruppe == null)
            {
                return;
            }

            // When SetStringToNode returns false, a new INFOTEXT element is appended instead.
            if (!this.SetStringToNode(node_Punktgruppe["INFOTEXT"], punktgruppe.INFOTEXT))
            {
                this.CreateGeoNode("INFOTEXT", punktgruppe.INFOTEXT, node_Punktgruppe);
            }

            // Removing the old Punkte element before building a new one keeps points that were
            // removed from the group out of the file. The new list is appended as the last child
            // of the group element.
            XmlElement node_Punkte = node_Punktgruppe["Punkte"];

            if (node_Punkte != null)
            {
                node_Punktgruppe.RemoveChild(node_Punkte);
            }

            node_Punkte = this.Geo.XmlDocument.CreateElement("Punkte");
            node_Punktgruppe.AppendChild(node_Punkte);


            foreach (Punkt punkt in punktgruppe.Punkts)
            {
                // AddPunktNode returns a detached element, so it has to be appended here to become
                // part of the document.
                XmlElement node_Punkt = AddPunktNode(punkt);
                node_Punkte.AppendChild(node_Punkt);
            }

           this.Geo.Save();
        }


        /// <summary>
        /// Builds one Punkt element with the same layout as in AddPunktgruppe but does not attach
        /// it; the caller appends it. It is created through the Geo document so it can be appended
        /// into that document.
        /// </summary>
        protected XmlElement AddPunktNode(Punkt punkt)
        {
            if (!this.Geo.IsLoaded)
            {
                this.Geo.LoadDocument();
            }

            XmlElement node_punkt = this.Geo.XmlDocument.CreateElement("Punkt");
            
            XmlElement node_Punkt_REF = this.Geo.XmlDocument.CreateElement("Punkt_REFS");
            node_punkt.AppendChild(node_Punkt_REF);

            XmlElement node_PunktTyp_REF = this.Geo.XmlDocument.CreateElement("PunktTyp_REF");
            node_Punkt_REF.AppendChild(node_PunktTyp_REF);

            XmlAttribute attribute_Punkt_ID = this.Geo.XmlDocument.CreateAttribute("PunktTyp");
            attribute_Punkt_ID.InnerText = punkt.PunktTypID.ToString();
            node_PunktTyp_REF.Attributes.Append(attribute_Punkt_ID);

            CreateGeoNode("INFOTEXT", punkt.INFOTEXT, node_punkt);
            CreateGeoNode("KoordinateX", punkt.Location.X, node_punkt);
            CreateGeoNode("KoordinateY", punkt.Location.Y, node_punkt);
            CreateGeoNode("KoordinateZ", punkt.Location.Z, node_punkt);

            CreateGeoNode("Vektor1X", punkt.OrtX.X, node_punkt);
            CreateGeoNode("Vektor1Y", punkt.OrtX.Y, node_punkt);
            CreateGeoNode("Vektor1Z", punkt.OrtX.Z, node_punkt);

            CreateGeoNode("Vektor2X", punkt.OrtZ.X, node_punkt);
            CreateGeoNode("Vektor2Y", punkt.OrtZ.Y, node_punkt);
            CreateGeoNode("Vektor2Z", punkt.OrtZ.Z, node_punkt);

            return node_punkt;

        }

        #endregion

        #region Punkttyp

        /// <summary>
        /// Writes a PunktTyp element with its TypId in the PunktTyp attribute and registers it in
        /// MapPunktTyps. The element goes into the same "Punktgruppen" section as the point groups,
        /// where the lookups tell the two apart by element name.
        /// </summary>
        public void AddPunktTyp(global::Priteza.Datamodel.Drametro.Geo.PunktTyp punktTyp)
        {
            if (!this.Geo.IsLoaded)
            {
                this.Geo.LoadDocument();
            }

            XmlNode parentNode = this.GetGeoXmlNode("Punktgruppen");

            XmlElement geoNode = this.Geo.XmlDocument.CreateElement("PunktTyp");
            parentNode.AppendChild(geoNode);

            XmlAttribute id = this.Geo.XmlDocument.CreateAttribute("PunktTyp");
            id.InnerText = punktTyp.TypId.ToString();
            geoNode.Attributes.Append(id);

            CreateGeoNode("INFOTEXT", punktTyp.INFOTEXT, geoNode);

            // Linked types are stored only by their TypId. The Verknuepfung and Wechselgruppe
            // elements are left out when the reference is null.
            if (punktTyp.Verknuepfung != null)
            {
                CreateGeoNode("Verknuepfung", punktTyp.Verknuepfung.TypId, geoNode);
            }

            if (punktTyp.Wechselgruppe != null)
            {
                CreateGeoNode("Wechselgruppe", punktTyp.Wechselgruppe.TypId, geoNode);
            }

            CreateGeoNode("VarAuswahl", punktTyp.VarAuswahl, geoNode);


            this.MapPunktTyps.Add(punktTyp.TypId, punktTyp);

            this.Geo.Save();
        }


        /// <summary>
        /// Same linear search as GetPunktgruppeXmlNode, but over PunktTyp elements and their
        /// PunktTyp attribute.
        /// </summary>
        public XmlNode GetPunktTypXmlNode(global::Priteza.Datamodel.Drametro.Geo.PunktTyp punktTyp)
        {
            if (!this.Geo.IsLoaded)
            {
                this.Geo.LoadDocument();
            }

            XmlNode parentNode = this.GetGeoXmlNode("Punktgruppen");

            if (parentNode == null)
            {
                return null;
            }

            foreach (XmlNode node in parentNode.ChildNodes)
            {
                if (node.Name == "PunktTyp")
                {
                    if (this.GetStringAttribute(node, "PunktTyp") == punktTyp.TypId.ToString())
                    {
                        return node;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Updates INFOTEXT, Verknuepfung, Wechselgruppe and VarAuswahl of an existing PunktTyp
        /// element, creating an element when SetStringToNode returns false. Nothing happens when no
        /// element with this TypId exists.
        /// </summary>
        public void UpdatePunktTyp(global::Priteza.Datamodel.Drametro.Geo.PunktTyp punktTyp)
        {
            if (!this.Geo.IsLoaded)
            {
                this.Geo.LoadDocument();
            }

            XmlNode parentNode = this.GetGeoXmlNode("Punktgruppen");
            XmlNode node_punktTyp = this.GetPunktTypXmlNode(punktTyp);

            if (node_punktTyp == null)
            {
                return;
            }

            if (!this.SetStringToNode(node_punktTyp["INFOTEXT"], punktTyp.INFOTEXT))
            {
                this.CreateGeoNode("INFOTEXT", punktTyp.INFOTEXT, node_punktTyp);
            }

            // When a reference is now null, its Verknuepfung or Wechselgruppe element is neither
            // changed nor removed, so the file keeps the old TypId.
            if (punktTyp.Verknuepfung != null)
            {
                if (!this.SetStringToNode(node_punktTyp["Verknuepfung"], punktTyp.Verknuepfung.TypId.ToString()))
                {
                    this.CreateGeoNode("Verknuepfung", punktTyp.Verknuepfung.TypId, node_punktTyp);
                }
            }

            if (punktTyp.Wechselgruppe != null)
            {
                if (!this.SetStringToNode(node_punktTyp["Wechselgruppe"], punktTyp.Wechselgruppe.TypId.ToString()))
                {
                    this.CreateGeoNode("Wechselgruppe", punktTyp.Wechselgruppe.TypId, node_punktTyp);
                }
            }

            if (!this.SetStringToNode(node_punktTyp["VarAuswahl"], punktTyp.VarAuswahl))
            {
                this.CreateGeoNode("VarAuswahl", punktTyp.VarAuswahl, node_punktTyp);
            }

           this.Geo.Save();
        }



        #endregion

        #region Baugruppe
        /// <summary>
        /// Returns one more than the largest BaugruppeID in Baugruppes, or 1 when there are none.
        /// For IDs 3, 7 and 5 the loop ends with 7 and the result is 8. Gaps left by deleted
        /// assemblies are not reused.
        /// </summary>
        public uint GetNextBaugruppeID()
        {
            uint id = 0;
            foreach (global::Priteza.Datamodel.Drametro.Geo.Baugruppe baugruppe in this.Baugruppes.Values)
            {
                if (id < baugruppe.BaugruppeID)
                {
                    id = baugruppe.BaugruppeID;
                }
            }
            id += 1;

            return id;
        }

        /// <summary>
        /// Writes a Baugruppe element with ID, INFOTEXT, an optional Auspraegung_Key, an optional
        /// VarianteBaugruppe block and a Baugruppe_REFS list. It then registers the assembly in
        /// Baugruppes and saves.
        /// </summary>
        public void AddBaugruppe(global::Priteza.Datamodel.Drametro.Geo.Baugruppe baugruppe)
        {
            if (!this.Geo.IsLoaded)
            {
                this.Geo.LoadDocument();
            }

            XmlNode parentNode = this.GetGeoXmlNode("Baugruppen");

            XmlElement geoNode = this.Geo.XmlDocument.CreateElement("Baugruppe");
            parentNode.AppendChild(geoNode);

            XmlAttribute id = this.Geo.XmlDocument.CreateAttribute("Baugruppe_ID");
            id.InnerText = baugruppe.BaugruppeID.ToString();
            geoNode.Attributes.Append(id);


            // Die Werte 

            this.CreateGeoNode("INFOTEXT", baugruppe.InfoText, geoNode);

            // An Auspraegung_Key of 0 is not written at all, so a missing element stands for 0.
            if (baugruppe.Auspraegung_Key != 0)
            {
                this.CreateGeoNode("Auspraegung_Key", baugruppe.Auspraegung_Key, geoNode);
            }

            // Falls es variantenbuasteine gibt

            if ((!string.IsNullOrEmpty(baugruppe.VarAuswahl))||(!string.IsNullOrEmpty(baugruppe.VarVersion)) || (!string.IsNullOrEmpty(baugruppe.VarGeometryGroup)))
            {
                // The block is written when at least one of the three variant strings is
                // non-empty. All three elements are then created, including the empty ones.
                XmlElement node_Variante = this.Geo.XmlDocument.CreateElement("VarianteBaugruppe");
                geoNode.AppendChild(node_Variante);

                this.CreateGeoNode("VarAuswahl", baugruppe.VarAuswahl, node_Variante);
                this.CreateGeoNode("VarVersion", baugruppe.VarVersion, node_Variante);
                this.CreateGeoNode("VarGeometryGroup", baugruppe.VarGeometryGroup, node_Variante);
            }



            // jetzt die Baugruppenreffs


            XmlElement node_Baugruppe_REFSS = this.Geo.XmlDocument.CreateElement("Baugruppe_REFS");
            geoNode.AppendChild(node_Baugruppe_REFSS);


            // The reference list is filled by the same helper that UpdateBaugruppe uses, so adding
            // and updating give the same layout.
            this.AddBaugruppeReffItems(baugruppe, node_Baugruppe_REFSS);

            this.Baugruppes.Add(baugruppe.BaugruppeID, baugruppe);

            this.Geo.Save();
        }

        
        /// <summary>
        /// Appends the children of Baugruppe_REFS in a fixed order: every Geometrie_REF, then every
        /// Baugruppe_REF, then every Variation_REF, then every Punktgruppe_REF. Geometry and
        /// sub-assembly references also get their translation, rotation and scaling elements.
        /// </summary>
        private void AddBaugruppeReffItems(global::Priteza.Datamodel.Drametro.Geo.Baugruppe baugruppe, XmlNode node_Baugruppe_REFSS)
        {
            foreach (HatGeometrie hatGeo in baugruppe.Geometries)
            {

                XmlElement node_Geo_REF = this.Geo.XmlDocument.CreateElement("Geometrie_REF");
                node_Baugruppe_REFSS.AppendChild(node_Geo_REF);

                XmlAttribute att_Geo_Ref_Geo_ID = this.Geo.XmlDocument.CreateAttribute("Geometrie_ID");
                att_Geo_Ref_Geo_ID.InnerText = hatGeo.GeometrieID.ToString();
                node_Geo_REF.Attributes.Append(att_Geo_Ref_Geo_ID);

                XmlAttribute att_Geo_Ref_Material_ID = this.Geo.XmlDocument.CreateAttribute("Material_ID");
                // hatGeo.Material is read without a null check, so each geometry reference needs a
                // material.
                att_Geo_Ref_Material_ID.InnerText = hatGeo.Material.MaterialID.ToString();
                node_Geo_REF.Attributes.Append(att_Geo_Ref_Material_ID);

                // A Material_Layer element is written only when the geometry group is not the text
                // "NONVARIANT". It comes before the transform elements.
                if (hatGeo.Geometriegruppe != "NONVARIANT")
                {

                    XmlElement node_MaterialLayer = this.Geo.XmlDocument.CreateElement("Material_Layer");
                    node_MaterialLayer.InnerText = hatGeo.Geometriegruppe;
                    node_Geo_REF.AppendChild(node_MaterialLayer);
                }


                this.CreateTranslationRotationSkalierungNodes(node_Geo_REF, hatGeo.Translation, hatGeo.Rotation, hatGeo.Skalierung);
            }

            foreach (HatBaugruppe baugruppe_refed in baugruppe.Baugruppes)
            {
                XmlElement node_Baugruppe_REF = this.Geo.XmlDocument.CreateElement("Baugruppe_REF");
                node_Baugruppe_REFSS.AppendChild(node_Baugruppe_REF);

                XmlAttribute att_Baugruppe = this.Geo.XmlDocument.CreateAttribute("Baugruppe_ID");
                // Sub-assemblies are stored only by their BaugruppeID; the referenced assembly
                // needs its own Baugruppe element to be resolved.
                att_Baugruppe.InnerText = baugruppe_refed.Baugruppe.BaugruppeID.ToString();
                node_Baugruppe_REF.Attributes.Append(att_Baugruppe);
                this.CreateTranslationRotationSkalierungNodes(node_Baugruppe_REF, baugruppe_refed.Translation, baugruppe_refed.Rotation, baugruppe_refed.Skalierung);
            }

            foreach (global::Priteza.Datamodel.drametro.Geo.GeoVariation var in baugruppe.Variations)
            {
                XmlElement node_Variation_REF = this.Geo.XmlDocument.CreateElement("Variation_REF");
                node_Baugruppe_REFSS.AppendChild(node_Variation_REF);

                XmlAttribute att_Variation_ID = this.Geo.XmlDocument.CreateAttribute("Variation_ID");
                att_Variation_ID.InnerText = var.Variation_ID.ToString();
                node_Variation_REF.Attributes.Append(att_Variation_ID);
            }

            foreach (global::Priteza.Datamodel.Drametro.Geo.Punktgruppe pg in baugruppe.Punktgruppes)
            {
                XmlElement node_pg_REF = this.Geo.XmlDocument.CreateElement("Punktgruppe_REF");
                node_Baugruppe_REFSS.AppendChild(node_pg_REF);

                XmlAttribute att_Variation_ID = this.Geo.XmlDocument.CreateAttribute("Punktgruppe_ID");
                att_Variation_ID.InnerText = pg.Punktgruppe_ID.ToString();
                node_pg_REF.Attributes.Append(att_Variation_ID);
            }

        }

        /// <summary>
        /// Gibt den XML-Knoten für einen Baugruppeanhand der Baugruppe-ID zurück.
        /// </summary>
        /// <param name="baugruppe">Baugruppe, die zu suchen ist.</param>
        /// <returns>null-Wert oder XML-Knoten.</returns>
        public XmlNode GetBaugruppeXmlNode(global::Priteza.Datamodel.Drametro.Geo.Baugruppe baugruppe)
        {
            if (!this.Geo.IsLoaded)
            {
                this.Geo.LoadDocument();
            }

            XmlNode parentNode = this.GetGeoXmlNode("Baugruppen");

            if (parentNode == null)
            {
                return null;
            }

            // Only direct children of the Baugruppen section are searched, and the first element
            // with a matching Baugruppe_ID wins.
            foreach (XmlNode node in parentNode.ChildNodes)
            {
                if (node.Name == "Baugruppe")
                {
                    if (GetStringAttribute(node, "Baugruppe_ID") == baugruppe.BaugruppeID.ToString())
                    {
                        return node;
                    }
                }
            }

            return null;
        }


        /// <summary>
        /// Changes INFOTEXT and Auspraegung_Key in place and rebuilds Baugruppe_REFS from the
        /// assembly's current lists. The VarianteBaugruppe element from AddBaugruppe is left as it
        /// is. Nothing happens when no element with this ID exists.
        /// </summary>
        public void UpdateBaugruppe(global::Priteza.Datamodel.Drametro.Geo.Baugruppe baugruppe)
        {
            if (!this.Geo.IsLoaded)
            {
                this.Geo.LoadDocument();
            }

            XmlNode node_Baugruppe = this.GetBaugruppeXmlNode(baugruppe);


            if (node_Baugruppe == null)
            {
                return;
            }

            // Unlike UpdatePunktgruppe, the result of SetStringToNode is not used here to create a
            // missing INFOTEXT element.
            this.SetStringToNode(node_Baugruppe["INFOTEXT"], baugruppe.InfoText);


            // A new Auspraegung_Key element is created only for a non-zero key when none exists
            // yet. In every other case the existing element, which may be null, is handed to
            // SetStringToNode, so a key of 0 is written as "0" only when an element is already
            // there.
            if ((baugruppe.Auspraegung_Key != 0) && (node_Baugruppe["Auspraegung_Key"] == null))
            {
                // wurde nachträglich hinzugefügt
                this.CreateGeoXmlNode(node_Baugruppe, "Auspraegung_Key", baugruppe.Auspraegung_Key.ToString());
            }
            else
            {
                this.SetStringToNode(node_Baugruppe["Auspraegung_Key"], baugruppe.Auspraegung_Key.ToString());
            }

            // The old reference list is removed and a new one appended, so references that were
            // dropped from the assembly do not stay in the file.
            XmlElement node_Baugruppe_REFS = node_Baugruppe["Baugruppe_REFS"];

            if (node_Baugruppe_REFS != null)
            {
                node_Baugruppe.RemoveChild(node_Baugruppe_REFS);
            }

            node_Baugruppe_REFS = this.Geo.XmlDocument.CreateElement("Baugruppe_REFS");
            node_Baugruppe.AppendChild(node_Baugruppe_REFS);



            this.AddBaugruppeReffItems(baugruppe, node_Baugruppe_REFS);
            this.Geo.Save();
        }

        /// <summary>
        /// Removes the Baugruppe element and its Baugruppes entry. With saveToFile set to false a
        /// caller can delete several assemblies and save once at the end. When no element is found,
        /// the in-memory entry is also left untouched.
        /// </summary>
        public void DeleteBaugruppe(global::Priteza.Datamodel.Drametro.Geo.Baugruppe baugruppe, bool saveToFile = true)
        {
            if (!this.Geo.IsLoaded)
            {
                this.Geo.LoadDocument();
            }

            XmlNode node_Baugruppe = this.GetBaugruppeXmlNode(baugruppe);


            if (node_Baugruppe == null)
            {
                return;
            }

            // The map entry is removed and the document saved only when the element has a parent,
            // that is, only when it was really removed from the document.
            if (node_Baugruppe.ParentNode != null)
            {
                node_Baugruppe.ParentNode.RemoveChild(node_Baugruppe);
                if (this.Baugruppes.Contains(baugruppe.BaugruppeID))
                {
                    this.Baugruppes.Remove(baugruppe.BaugruppeID);
                }

                if (saveToFile)
                {
                    this.Geo.Save();
                }
            }
        }




        /// <summary>
        /// Writes only components that differ from the default: 0 for translation and rotation, 1
        /// for scaling. A translation of (0, 2.5, 0) gives a single TranslationY element with
        /// "2.5". A missing element therefore means the default value, and a null vector writes
        /// nothing.
        /// </summary>
        private void CreateTranslationRotationSkalierungNodes(XmlNode parentNode, XYZ translation, XYZ rotation, XYZ skalierung)
        {
            if ((translation != null) && (!translation.IsZero()))
            {
                if (translation.X != 0)
                {
                    this.CreateGeoNode("TranslationX", translation.X, parentNode);
                }

                if (translation.Y != 0)
                {
                    this.CreateGeoNode("TranslationY", translation.Y, parentNode);
                }

                if (translation.Z != 0)
                {
                    this.CreateGeoNode("TranslationZ", translation.Z, parentNode);
                }
            }

            if ((rotation != null) && (!rotation.IsZero()))
            {
                if (rotation.X != 0)
                {
                    this.CreateGeoNode("RotationX", rotation.X, parentNode);
                }

                if (rotation.Y != 0)
                {
                    this.CreateGeoNode("RotationY", rotation.Y, parentNode);
                }

                if (rotation.Z != 0)
                {
                    this.CreateGeoNode("RotationZ", rotation.Z, parentNode);
                }
            }

            // Is111 skips the whole scaling block when all three factors are 1. Otherwise each
            // factor equal to 1 is still left out.
            if ((skalierung != null) && (!skalierung.Is111()))
            {
                if (skalierung.X != 1)
                {
                    this.CreateGeoNode("SkalierungX", skalierung.X, parentNode);
                }

                if (skalierung.Y != 1)
                {
                    this.CreateGeoNode("SkalierungY", skalierung.Y, parentNode);
                }

                if (skalierung.Z != 1)
                {
                    this.CreateGeoNode("SkalierungZ", skalierung.Z, parentNode);
                }
            }
        }

        /// <summary>
        /// Removes the first RotationX/Y/Z and SkalierungX/Y/Z child elements of the node, where
        /// present. Translation elements are not touched.
        /// </summary>
        private void DeleteRotationSkalierungNodes(XmlNode parentNode)
        {
            XmlElement node_rotX = parentNode["RotationX"];

            if (node_rotX != null)
            {
                parentNode.RemoveChild(node_rotX);
            }

            XmlElement node_rotY = parentNode["RotationY"];

            if (node_rotY != null)
            {
                parentNode.RemoveChild(node_rotY);
            }

            XmlElement node_rotZ = parentNode["RotationZ"];

            if (node_rotZ != null)
            {
                parentNode.RemoveChild(node_rotZ);
            }

            XmlElement node_SkaX = parentNode["SkalierungX"];

            if (node_SkaX != null)
            {
                parentNode.RemoveChild(node_SkaX);
            }

            XmlElement node_SkaY = parentNode["SkalierungY"];

            if (node_SkaY != null)
            {
                parentNode.RemoveChild(node_SkaY);
            }

            XmlElement node_SkaZ = parentNode["SkalierungZ"];

            if (node_SkaZ != null)
            {
                parentNode.RemoveChild(node_SkaZ);
            }

        }

        #endregion

        #region helper

        /// <summary>
        /// The culture-dependent ToString result has its decimal comma replaced with a point, so
        /// 2,5 under a German culture is written as "2.5".
        /// </summary>
        private XmlNode CreateGeoNode(string nodeName, double nodeValue, XmlNode parentNode)
        {
            return this.CreateGeoNode(nodeName, nodeValue.ToString().Replace(",", "."), parentNode);
        }

        /// <summary>
        /// uint.ToString gives plain digits without separators, so the Replace call changes nothing
        /// for this overload.
        /// </summary>
        private XmlNode CreateGeoNode(string nodeName, uint nodeValue, XmlNode parentNode)
        {
            return this.CreateGeoNode(nodeName, nodeValue.ToString().Replace(",", "."), parentNode);
        }

        /// <summary>
        /// The element is created through the Geo document because XmlDocument does not accept
        /// nodes created by another document.
        /// </summary>
        private XmlNode CreateGeoNode(string nodeName, string nodeValue, XmlNode parentNode)
        {
            XmlElement geo = this.Geo.XmlDocument.CreateElement(nodeName);
            geo.InnerText = nodeValue;
            parentNode.AppendChild(geo);

            return geo;
        }

        /// <summary>
        /// Same as the Geo helper, but the element is created through the Var document, so
        /// parentNode must belong to that document.
        /// </summary>
        private XmlNode CreateVarNode(string nodeName, string nodeValue, XmlNode parentNode)
        {
            XmlElement geo = this.Var.XmlDocument.CreateElement(nodeName);
            geo.InnerText = nodeValue;
            parentNode.AppendChild(geo);

            return geo;
        }

        private XmlNode CreateVarNode(string nodeName, uint nodeValue, XmlNode parentNode)
        {
            XmlElement geo = this.Var.XmlDocument.CreateElement(nodeName);
            geo.InnerText = nodeValue.ToString();
            parentNode.AppendChild(geo);

            return geo;

        }


        #endregion    

        #region Materialdefinitions

        /// <summary>
        /// Same scheme as GetNextBaugruppeID: largest MaterialDefID plus one, or 1 when there are
        /// no material definitions.
        /// </summary>
        public uint GetNextMaterialDefinitionID()
        {
            uint id = 0;
            foreach (global::Priteza.Datamodel.Drametro.Geo.Materialdefinition materialDefinition in this.Materialdefinitions.Values)
            {
                if (id < materialDefinition.MaterialDefID)
                {
                    id = materialDefinition.MaterialDefID;
                }
            }
            id += 1;

            return id;
        }

        /// <summary>
        /// Writes a Materialdefinition element into the "Materialien" section and registers it in
        /// Materialdefinitions before saving. Name is stored as INFOTEXT. Colour channels are
        /// stored as fractions of 255, and scalar values are left out when they are 0.
        /// </summary>
        public void AddMaterialDefinition(Materialdefinition materialDefinition)
        {
            if (!this.Geo.IsLoaded)
            {
                this.Geo.LoadDocument();
            }

            XmlNode parentNode = this.GetGeoXmlNode("Materialien");

            XmlElement geoNode = this.Geo.XmlDocument.CreateElement("Materialdefinition");
            parentNode.AppendChild(geoNode);

            XmlAttribute id = this.Geo.XmlDocument.CreateAttribute("MaterialDef_ID");
            id.InnerText = materialDefinition.MaterialDefID.ToString();
            geoNode.Attributes.Append(id);

            XmlElement info = this.Geo.XmlDocument.CreateElement("INFOTEXT");
            info.InnerText = materialDefinition.Name;
            geoNode.AppendChild(info);

            if (!materialDefinition.Diffuse.IsEmpty)
            {
                XmlElement diffuse_r = this.Geo.XmlDocument.CreateElement("DiffuseR");
                // Each 0–255 channel is divided by 255 as a Single, so a red channel of 51 is
                // written as "0.2". Diffuse is written whenever the colour is not empty, even when
                // all channels are 0.
                diffuse_r.InnerText = ((Single)materialDefinition.Diffuse.R / 255).ToString().Replace(",", ".");
                geoNode.AppendChild(diffuse_r);

                XmlElement diffuse_g = this.Geo.XmlDocument.CreateElement("DiffuseG");
                diffuse_g.InnerText = ((Single)materialDefinition.Diffuse.G / 255).ToString().Replace(",", ".");
                geoNode.AppendChild(diffuse_g);

                XmlElement diffuse_b = this.Geo.XmlDocument.CreateElement("DiffuseB");
                diffuse_b.InnerText = ((Single)materialDefinition.Diffuse.B / 255).ToString().Replace(",", ".");
                geoNode.AppendChild(diffuse_b);

            }

            if (!materialDefinition.Specular.IsEmpty)
            {
                // Specular and emissive colours are also skipped when R+G+B is 0, so black is
                // stored only by leaving the elements out.
                if (materialDefinition.Specular.R + materialDefinition.Specular.B + materialDefinition.Specular.G != 0)
                {
                    XmlElement specular_r = this.Geo.XmlDocument.CreateElement("SpecularR");
                    specular_r.InnerText = ((Single)materialDefinition.Specular.R / 255).ToString().Replace(",", ".");
                    geoNode.AppendChild(specular_r);

                    XmlElement specular_g = this.Geo.XmlDocument.CreateElement("SpecularG");
                    specular_g.InnerText = ((Single)materialDefinition.Specular.G / 255).ToString().Replace(",", ".");
                    geoNode.AppendChild(specular_g);

                    XmlElement specular_b = this.Geo.XmlDocument.CreateElement("SpecularB");
                    specular_b.InnerText = ((Single)materialDefinition.Specular.B / 255).ToString().Replace(",", ".");
                    geoNode.AppendChild(specular_b);
                }
            }

            if (!materialDefinition.Emissive.IsEmpty)
            {
                if (materialDefinition.Emissive.R + materialDefinition.Emissive.B + materialDefinition.Emissive.G != 0)
                {
                    XmlElement emissive_r = this.Geo.XmlDocument.CreateElement("EmissiveR");
                    emissive_r.InnerText = ((Single)materialDefinition.Emissive.R / 255).ToString().Replace(",", ".");
                    geoNode.AppendChild(emissive_r);

                    XmlElement emissive_g = this.Geo.XmlDocument.CreateElement("EmissiveG");
                    emissive_g.InnerText = ((Single)materialDefinition.Emissive.G / 255).ToString().Replace(",", ".");
                    geoNode.AppendChild(emissive_g);

                    XmlElement emissive_b = this.Geo.XmlDocument.CreateElement("EmissiveB");
                    emissive_b.InnerText = ((Single)materialDefinition.Emissive.B / 255).ToString().Replace(",", ".");
                    geoNode.AppendChild(emissive_b);
                }
            }


            // Transparency, AmbientIntensity, Shininess and IdealeReflexion are written only when
            // non-zero; a missing element stands for 0.
            if (materialDefinition.Transparency != 0)
            {
                XmlElement trans = this.Geo.XmlDocument.CreateElement("Transparency");
                trans.InnerText =   materialDefinition.Transparency.ToString().Replace(",", ".");
                geoNode.AppendChild(trans);
            }


            if (materialDefinition.AmbientIntensity != 0)
            {
                XmlElement trans = this.Geo.XmlDocument.CreateElement("AmbientIntensity");
                trans.InnerText = materialDefinition.AmbientIntensity.ToString().Replace(",", ".");
                geoNode.AppendChild(trans);
            }




            if (materialDefinition.Shininess !=0)
            {
                XmlElement trans = this.Geo.XmlDocument.CreateElement("Shininess");
                trans.InnerText = materialDefinition.Shininess.ToString().Replace(",", ".");
                geoNode.AppendChild(trans);
            }



            if (materialDefinition.IdealeReflexion != 0)
            {
                XmlElement trans = this.Geo.XmlDocument.CreateElement("IdealeReflexion");
                trans.InnerText = materialDefinition.IdealeReflexion.ToString().Replace(",", ".");
                geoNode.AppendChild(trans);
            }



            this.Materialdefinitions.Add(materialDefinition.MaterialDefID, materialDefinition);

            this.Geo.Save();
        }

        /// <summary>
        /// Linear search for the Materialdefinition element whose MaterialDef_ID attribute equals
        /// the ID as text. Returns null if the section or a match is missing.
        /// </summary>
        public XmlNode GetMaterialDefinisionXmlNode(Materialdefinition materialDefinition)
        {
            if (!this.Geo.IsLoaded)
            {
                this.Geo.LoadDocument();
            }

            XmlNode parentNode = this.GetGeoXmlNode("Materialien");

            if (parentNode == null)
            {
                return null;
            }

            foreach (XmlNode node in parentNode.ChildNodes)
            {
                if (node.Name == "Materialdefinition")
                {
                    if (GetStringAttribute(node, "MaterialDef_ID") == materialDefinition.MaterialDefID.ToString())
                    {
                        return node;
                    }
                }
            }

            return null;
        }


        /// <summary>
        /// Searches the same "Materialien" section, but for Material elements keyed by their
        /// Material_ID attribute; those elements sit alongside the Materialdefinition elements.
        /// </summary>
        public XmlNode GetMaterialXmlNode(Material material)
        {
            if (!this.Geo.IsLoaded)
            {
                this.Geo.LoadDocument();
            }

            XmlNode parentNode = this.GetGeoXmlNode("Materialien");

            if (parentNode == null)
            {
                return null;
            }

            foreach (XmlNode node in parentNode.ChildNodes)
            {
                if (node.Name == "Material")
                {
                    if (GetStringAttribute(node, "Material_ID") == material.MaterialID.ToString())
                    {
                        return node;
                    }
                }
            }

            return null;
        }

        #endregion



    }
}
