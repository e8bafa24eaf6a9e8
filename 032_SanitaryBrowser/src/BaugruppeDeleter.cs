/*
 * Removes tree-selected items from a Drametro object's Baugruppe hierarchy, records each removal
 * in a DrametroObjectChangeTracker, and opens a properties dialog for a single Baugruppe.
 * RemoveBaugruppes hands each tree node to DeleteBaugruppe. DeleteBaugruppe uses the node's parent
 * to decide which collection loses the item and which Baugruppe is marked modified. It returns
 * that parent Baugruppe, or null when the scene object itself was changed or nothing matched.
 */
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
        /// Only the last node's result is returned: for three nodes where the third was top-level,
        /// the result is null even if the first two marked parent Baugruppes modified.
        /// </summary>
        public static Baugruppe RemoveBaugruppes(List<DrametroTreeNode> list, DrametroObject drametroObject, DrametroObjectChangeTracker changeTracker)
        {
            Baugruppe result = null;
            foreach (DrametroTreeNode item in list)
            {
                result = DeleteBaugruppe(item, drametroObject, changeTracker);
            }
            return result;
        }

        private static Baugruppe DeleteBaugruppe(DrametroTreeNode node, DrametroObject drametroObject, DrametroObjectChangeTracker changeTracker)
        {
            Baugruppe baugruppe = null;
            // A node holding a HatBaugruppe link is removed by that link object, while the tracker
            // records the inner Baugruppe it points to.
            if (node?.HatBaugruppe != null)
            {
                Baugruppe modifiedBaugruppe = null;
                // A node without a parent sits at the top level, so its link is removed from the
                // scene object's own GeoObject list.
                if (node.Parent == null)
                {
                    drametroObject.SceneObject.GeoObject.Baugruppes.Remove(node.HatBaugruppe);
                }
                else if (node.Parent.HatBaugruppe != null)
                {
                    node.Parent.HatBaugruppe.Baugruppe.Baugruppes.Remove(node.HatBaugruppe);
                    modifiedBaugruppe = node.Parent.HatBaugruppe.Baugruppe;
                }
                else if (node.Parent.Baugruppe != null)
                {
                    node.Parent.Baugruppe.Baugruppes.Remove(node.HatBaugruppe);
                    modifiedBaugruppe = node.Parent.Baugruppe;
                }
                changeTracker.DeletedBaugruppes.Add(node.HatBaugruppe.Baugruppe);
                // With no parent Baugruppe to mark, the whole scene object is flagged instead.
                // This also covers a parent that carries neither kind, where no collection was
                // changed.
                if (modifiedBaugruppe != null)
                {
                    changeTracker.MarkBaugruppeModified(modifiedBaugruppe);
                }
                else
                {
                    changeTracker.SceneObjectMofified = true;
                }
                baugruppe = modifiedBaugruppe;
            }
            else if (node?.Baugruppe == null)
            {
                if (node.HatGeometrie != null)
                {
                    Baugruppe modifiedBaugruppe = null;
                    // These branches read node.Parent without a null check, so such nodes are
                    // expected to sit under a parent.
                    if (node.Parent.HatBaugruppe != null)
                    {
                        node.Parent.HatBaugruppe.Baugruppe.Geometries.Remove(node.HatGeometrie);
                        modifiedBaugruppe = node.Parent.HatBaugruppe.Baugruppe;
                    }
                    else if (node.Parent.Baugruppe != null)
                    {
                        node.Parent.Baugruppe.Geometries.Remove(node.HatGeometrie);
                        modifiedBaugruppe = node.Parent.Baugruppe;
                    }
                    changeTracker.DeletedGeometries.Add(node.HatGeometrie.Geometrie);
                    // Unlike the Baugruppe case, no scene-object flag is set when the parent
                    // carries neither kind.
                    if (modifiedBaugruppe != null)
                    {
                        changeTracker.MarkBaugruppeModified(modifiedBaugruppe);
                    }
                    baugruppe = modifiedBaugruppe;
                }
                else if (node.GeoVariation != null)
                {
                    Baugruppe modifiedBaugruppe = null;
                    if (node.Parent.HatBaugruppe != null)
                    {
                        node.Parent.HatBaugruppe.Baugruppe.Variations.Remove(node.GeoVariation);
                        modifiedBaugruppe = node.Parent.HatBaugruppe.Baugruppe;
                    }
                    else if (node.Parent.Baugruppe != null)
                    {
                        node.Parent.Baugruppe.Variations.Remove(node.GeoVariation);
                        modifiedBaugruppe = node.Parent.Baugruppe;
                    }
                    changeTracker.DeletedGeoVariation.Add(node.GeoVariation);
                    if (modifiedBaugruppe != null)
                    {
                        changeTracker.MarkBaugruppeModified(modifiedBaugruppe);
                    }
                    baugruppe = modifiedBaugruppe;
                }
                else if (node.Punktgruppe != null)
                {
                    Baugruppe modifiedBaugruppe = null;
                    if (node.Parent.HatBaugruppe != null)
                    {
                        node.Parent.HatBaugruppe.Baugruppe.Punktgruppes.Remove(node.Punktgruppe);
                        modifiedBaugruppe = node.Parent.HatBaugruppe.Baugruppe;
                    }
                    else if (node.Parent.Baugruppe != null)
                    {
                        node.Parent.Baugruppe.Punktgruppes.Remove(node.Punktgruppe);
                        modifiedBaugruppe = node.Parent.Baugruppe;
                    }
                    changeTracker.DeletedPunktgruppe.Add(node.Punktgruppe);
                    if (modifiedBaugruppe != null)
                    {
                        changeTracker.MarkBaugruppeModified(modifiedBaugruppe);
                    }
                    baugruppe = modifiedBaugruppe;
                }
            }
            return baugruppe;
        }

        internal static void ShowEditDialog(IDrametroDB spaceConfigurationXml, Baugruppe baugruppe)
        {
            DrametroObjectPropertiesEditForm changeBaugruppeForm = new DrametroObjectPropertiesEditForm();
            changeBaugruppeForm.ShowBaugruppe(baugruppe, spaceConfigurationXml);
            // The modified properties are read only when the user confirms with OK and
            // SanitaryHelpers reports that editing is not blocked for this database.
            if (changeBaugruppeForm.ShowDialog() == DialogResult.OK && !SanitaryHelpers.IsDrametroEditBlocked(spaceConfigurationXml))
            {
                _ = changeBaugruppeForm.objectTreeViewer.DrametroObjectModifiedProperties;
            }
        }
    }
}
