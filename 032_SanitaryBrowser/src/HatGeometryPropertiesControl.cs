/*
 * Shows one HatGeometrie in a property grid without toolbar and reacts to each edit of its values.
 * LoadHatGeometry must come first with the link, its parent assembly and the change tracker;
 * ClearControls drops the link and the assembly but keeps the tracker. On each change the parent
 * assembly is marked modified and the link's Geometrie is raised through TransformationChanged.
 */
using System;
using System.Windows.Forms;
using Priteza.Datamodel.Drametro.Geo;

namespace SanitaryBrowser
{
    /// <summary>
    /// Edits a geometry's placement in its assembly (the HatGeometrie: translation, rotation,
    /// scale) in a property grid; each change marks the parent assembly modified and is reported
    /// through TransformationChanged.
    /// </summary>
    public class HatGeometryPropertiesControl : UserControl
    {
        private readonly PropertyGrid m_propertyGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };

        private HatGeometrie HatGeometrie { get; set; }
        private Baugruppe ParentBaugruppe { get; set; }
        private DrametroObjectChangeTracker DrametroObjectModifiedProperties { get; set; }

        public event EventHandler<Geometrie> TransformationChanged;

        public HatGeometryPropertiesControl()
        {
            Controls.Add(m_propertyGrid);
            m_propertyGrid.PropertyValueChanged += OnPropertyValueChanged;
        }

        internal void LoadHatGeometry(HatGeometrie hatGeometrie, Baugruppe parentBaugruppe, DrametroObjectChangeTracker tracker)
        {
            HatGeometrie = hatGeometrie;
            ParentBaugruppe = parentBaugruppe;
            DrametroObjectModifiedProperties = tracker;
            m_propertyGrid.SelectedObject = hatGeometrie;
        }

        public void ClearControls()
        {
            HatGeometrie = null;
            ParentBaugruppe = null;
            m_propertyGrid.SelectedObject = null;
        }

        private void OnPropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
        {
            // After ClearControls, edits are ignored.
            if (HatGeometrie == null)
                return;
            // With no parent assembly nothing is marked, but listeners are still told.
            if (ParentBaugruppe != null)
                DrametroObjectModifiedProperties?.MarkBaugruppeModified(ParentBaugruppe);
            TransformationChanged?.Invoke(this, HatGeometrie.Geometrie);
        }
    }
}
