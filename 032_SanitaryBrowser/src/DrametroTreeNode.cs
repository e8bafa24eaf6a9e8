/*
 * Wraps data model elements for display in a tree. Each node holds several nullable element
 * references, and its read-only text properties check them in a fixed order, so the first non-null
 * reference decides the result. Nodes link through a Children list and a settable Parent, but
 * nothing here keeps the two consistent. Column texts are fixed when the node is built.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.drametro.Geo;

namespace SanitaryBrowser
{
    internal class DrametroTreeNode
    {
        public DrametroObject DrametroObject { get; set; }
        public Baugruppe Baugruppe { get; set; }
        public HatBaugruppe HatBaugruppe { get; set; }
        public HatGeometrie HatGeometrie { get; set; }
        public GeoVariation GeoVariation { get; set; }
        public Punktgruppe Punktgruppe { get; set; }
        public GeoObject GeoObject { get; set; }
        public HatGeoObject HatGeoObject { get; set; }

        public List<DrametroTreeNode> Children { get; private set; }
        public DrametroTreeNode Parent { get; set; }

        public string Id { get; set; }
        /// <summary>
        /// Checks Baugruppe first, then the Baugruppe inside HatBaugruppe, then HatGeometrie and
        /// GeoVariation. Nodes holding only Punktgruppe, GeoObject or HatGeoObject also fall
        /// through to InternalName.
        /// </summary>
        public string DisplayText
        {
            get
            {
                if (Baugruppe != null) return Baugruppe.InfoText;
                if (HatBaugruppe != null) return HatBaugruppe.Baugruppe.InfoText;
                // When Geometrie is null the description is null and concatenates as empty, so
                // group "A" gives "A" followed by four spaces.
                if (HatGeometrie != null) return HatGeometrie.Geometriegruppe + "    " + HatGeometrie.Geometrie?.Description;
                if (GeoVariation != null) return GeoVariation.Description;

                // Used when no wrapped element supplies a text, so a node with only an DrametroObject
                // shows its name.
                return InternalName;
            }
        }
        public string InternalName { get; set; }
        /// <summary>
        /// The order here differs from DisplayText: HatBaugruppe is tested before Baugruppe. A node
        /// holding both is labelled "HatBaugruppe" but shows the Baugruppe's own InfoText.
        /// </summary>
        public string KindLabel
        {
            get
            {
                // An DrametroObject node gets an empty kind label even if another property is also
                // set, because it is checked first.
                if (DrametroObject != null) return "";
                if (HatBaugruppe != null) return "HatBaugruppe";
                if (Baugruppe != null) return "Baugruppe";
                if (HatGeometrie != null) return "HatGeometrie";
                if (GeoVariation != null) return "GeoVariation";
                if (GeoObject != null) return "GeoObject";
                if (HatGeoObject != null) return "HatGeoObject";
                if (Punktgruppe != null) return "Punktgruppe";
                return string.Empty;
            }
        }
        /// <summary>
        /// This and the next four properties share one pattern: the direct Baugruppe wins, then the
        /// Baugruppe reached through HatBaugruppe, otherwise an empty string.
        /// </summary>
        public string VariantSelection
        {
            get
            {
                if (Baugruppe != null) return Baugruppe.VarAuswahl;
                if (HatBaugruppe != null) return HatBaugruppe.Baugruppe.VarAuswahl;
                return string.Empty;
            }
        }
        public string ExpressionKeyText
        {
            get
            {
                string result = "";
                if (Baugruppe != null) result = Baugruppe.Auspraegung_Key.ToString();
                else if (HatBaugruppe != null) result = HatBaugruppe.Baugruppe.Auspraegung_Key.ToString();
                // A key whose text is "0" is shown blank, so key 0 gives "" while key 12 gives
                // "12". A node with neither Baugruppe nor HatBaugruppe also gives "".
                if (result == "0") result = "";
                return result;
            }
        }
        public string VariantVersion
        {
            get
            {
                if (Baugruppe != null) return Baugruppe.VarVersion;
                if (HatBaugruppe != null) return HatBaugruppe.Baugruppe.VarVersion;
                return string.Empty;
            }
        }
        public string GeometryGroupVariant
        {
            get
            {
                if (Baugruppe != null) return Baugruppe.VarGeometryGroup;
                if (HatBaugruppe != null) return HatBaugruppe.Baugruppe.VarGeometryGroup;
                return string.Empty;
            }
        }
        public string SelectionTarget
        {
            get
            {
                if (Baugruppe != null) return Baugruppe.SelZiel;
                if (HatBaugruppe != null) return HatBaugruppe.Baugruppe.SelZiel;
                return string.Empty;
            }
        }
        public string SelectionProductGroup
        {
            get
            {
                if (Baugruppe != null) return Baugruppe.SelProduktgruppe;
                if (HatBaugruppe != null) return HatBaugruppe.Baugruppe.SelProduktgruppe;
                return string.Empty;
            }
        }
        /// <summary>
        /// These have private setters and are assigned only in the constructor, so they keep their
        /// construction values.
        /// </summary>
        public string Column1 { get; private set; }
        public string Column2 { get; private set; }
        public string Column3 { get; private set; }

        /// <summary>
        /// Sets identity and column texts only. The element references and Parent stay null until a
        /// caller assigns them.
        /// </summary>
        public DrametroTreeNode(string id, string name, string c1, string c2, string c3)
        {
            this.Id = id;
            this.InternalName = name;
            this.Column1 = c1;
            this.Column2 = c2;
            this.Column3 = c3;

            // Children has a private setter, so this list is the node's only child collection, and
            // callers add to it directly.
            this.Children = new List<DrametroTreeNode>();
        }
    }
}
