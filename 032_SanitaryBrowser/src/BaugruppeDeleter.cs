using System.Collections.Generic;
using System.Windows.Forms;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace SanitaryBrowser
{
    internal class BaugruppeDeleter
    {
        /// <summary>
        /// Nodes are removed in list order. Only the last node's result is returned, so an empty
        /// list gives null.
        /// </summary>
        public static Baugruppe RemoveBaugruppes(List<DrametroTreeNode> list, DrametroObject drametroWiring, DrametroObjectChangeTracker geometryConfiguration)
        {
            Baugruppe result = null;
            foreach (DrametroTreeNode item in list)
            {
                result = DeleteBaugruppe(item, drametroWiring, geometryConfiguration);
            }
            return result;
        }

        /// <summary>
        /// Branch order decides the kind: an assembly link wins over every other field. A node
        /// whose own Baugruppe is set is left untouched and returns null. Otherwise geometry,
        /// variation and point group are checked in that order.
        /// </summary>
        private static Baugruppe DeleteBaugruppe(DrametroTreeNode rcd, DrametroObject drametroWiring, DrametroObjectChangeTracker geometryConfiguration)
        {
            Baugruppe baugruppe = null;
            if (rcd?.HatBaugruppe != null)
            {
                Baugruppe baugruppe2 = null;
                if (rcd.Parent == null)
                {
                    // A top-level link hangs off the scene object, so the change is flagged on the
                    // scene object, not on an assembly.
                    drametroWiring.SceneObject.GeoObject.Baugruppes.Remove(rcd.HatBaugruppe);
                }
                else if (rcd.Parent.HatBaugruppe != null)
                {
                    // For a parent that is itself a link, the collection edited and the assembly
                    // marked modified is the linked assembly, not a node field.
                    rcd.Parent.HatBaugruppe.Baugruppe.Baugruppes.Remove(rcd.HatBaugruppe);
                    baugruppe2 = rcd.Parent.HatBaugruppe.Baugruppe;
                }
                else if (rcd.Parent.Baugruppe != null)
                {
                    rcd.Parent.Baugruppe.Baugruppes.Remove(rcd.HatBaugruppe);
                    baugruppe2 = rcd.Parent.Baugruppe;
                }
                // The deletion is recorded whichever branch ran above.
                geometryConfiguration.DeletedBaugruppes.Add(rcd.HatBaugruppe.Baugruppe);
                if (baugruppe2 != null)
                {
                    geometryConfiguration.MarkBaugruppeModified(baugruppe2);
                }
                else
                {
                    geometryConfiguration.SceneObjectMofified = true;
                }
                baugruppe = baugruppe2;
            }
            else if (rcd?.Baugruppe == null)
            {
                // Geometries, variations and point groups are always taken from a parent node,
                // never from the scene object.
                if (rcd.HatGeometrie != null)
                {
                    Baugruppe baugruppe3 = null;
                    if (rcd.Parent.HatBaugruppe != null)
                    {
                        rcd.Parent.HatBaugruppe.Baugruppe.Geometries.Remove(rcd.HatGeometrie);
                        baugruppe3 = rcd.Parent.HatBaugruppe.Baugruppe;
                    }
                    else if (rcd.Parent.Baugruppe != null)
                    {
                        rcd.Parent.Baugruppe.Geometries.Remove(rcd.HatGeometrie);
                        baugruppe3 = rcd.Parent.Baugruppe;
                    }
                    geometryConfiguration.DeletedGeometries.Add(rcd.HatGeometrie.Geometrie);
                    if (baugruppe3 != null)
                    {
                        geometryConfiguration.MarkBaugruppeModified(baugruppe3);
                    }
                    // If the parent is neither a link nor an assembly, nothing is marked modified
                    // and null is returned, but the deletion is still recorded.
                    baugruppe = baugruppe3;
                }
                else if (rcd.GeoVariation != null)
                {
                    Baugruppe baugruppe4 = null;
                    if (rcd.Parent.HatBaugruppe != null)
                    {
                        rcd.Parent.HatBaugruppe.Baugruppe.Variations.Remove(rcd.GeoVariation);
                        baugruppe4 = rcd.Parent.HatBaugruppe.Baugruppe;
                    }
                    else if (rcd.Parent.Baugruppe != null)
                    {
                        rcd.Parent.Baugruppe.Variations.Remove(rcd.GeoVariation);
                        baugruppe4 = rcd.Parent.Baugruppe;
                    }
                    geometryConfiguration.DeletedGeoVariation.Add(rcd.GeoVariation);
                    if (baugruppe4 != null)
                    {
                        geometryConfiguration.MarkBaugruppeModified(baugruppe4);
                    }
                    baugruppe = baugruppe4;
                }
                else if (rcd.Punktgruppe != null)
                {
                    Baugruppe baugruppe5 = null;
                    if (rcd.Parent.HatBaugruppe != null)
                    {
                        rcd.Parent.HatBaugruppe.Baugruppe.Punktgruppes.Remove(rcd.Punktgruppe);
                        baugruppe5 = rcd.Parent.HatBaugruppe.Baugruppe;
                    }
                    else if (rcd.Parent.Baugruppe != null)
                    {
                        rcd.Parent.Baugruppe.Punktgruppes.Remove(rcd.Punktgruppe);
                        baugruppe5 = rcd.Parent.Baugruppe;
                    }
                    geometryConfiguration.DeletedPunktgruppe.Add(rcd.Punktgruppe);
                    if (baugruppe5 != null)
                    {
                        geometryConfiguration.MarkBaugruppeModified(baugruppe5);
                    }
                    baugruppe = baugruppe5;
                }
            }
            return baugruppe;
        }

        internal static void ShowEditDialog(IDrametroDB spaceConfigurationXml, Baugruppe baugruppe)
        {
            DrametroObjectPropertiesEditForm changeBaugruppeForm = new DrametroObjectPropertiesEditForm();
            changeBaugruppeForm.ShowBaugruppe(baugruppe, spaceConfigurationXml);
            // Modified properties are read only after OK and only while the database does not
            // block editing.
            if (changeBaugruppeForm.ShowDialog() == DialogResult.OK && !SanitaryHelpers.IsDrametroEditBlocked(spaceConfigurationXml))
            {
                _ = changeBaugruppeForm.objectTreeViewer.DrametroObjectModifiedProperties;
            }
        }
    }
}
