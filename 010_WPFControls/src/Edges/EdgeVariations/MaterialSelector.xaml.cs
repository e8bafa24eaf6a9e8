using System.Windows;
using System.Windows.Controls;
using Priteza.Datamodel.Architect.Edges;

namespace WPFControls.Edges.EdgeVariations
{
    using Priteza.Datamodel.Priteza.Datamodel.Architect.Edges;
    
    using NineRays.Obfuscator;

    /// <summary>
    /// Interaction logic for MaterialSelector.xaml
    /// </summary>
    [NotObfuscate]
    public partial class MaterialSelector : UserControl
    {
        public MaterialSelector()
        {
            InitializeComponent();
        }

        private bool IsFilling { get; set; }

        public void Fill(EdgeItem item)
        {
            // With no materials, the previous list and its selection are left as they were.
            if (item.Materials == null || item.Materials.Count == 0)
            {
                return;
            }
            // The flag suppresses MaterialChanged while the list is rebuilt and the first entry is
            // selected, so a refill raises no change event.
            IsFilling = true;
            m_listBox.Items.Clear();

            foreach (EdgeMaterial edgeMaterial in item.Materials)
            {
                m_listBox.Items.Add(new MaterialItem(edgeMaterial.EMaterial.ESurfaceType.Name, edgeMaterial.Thumbnail, edgeMaterial.MaterialVariation));
            }

            if (m_listBox.Items.Count > 0)
            {
                m_listBox.SelectedIndex = 0;
            }
            IsFilling = false;
        }

        #region Events (1)

        /// <summary>
        /// Occurs when the material changes.
        /// </summary>
        public event MaterialChangedHandler MaterialChanged;

        #endregion Events

        #region Delegates and Events (1)

        // Delegates (1) 

        /// <summary>
        /// Represents the method that is called when the material changes.
        /// </summary>
        /// <param name="material">The material that was selected and caused the event.</param>
        public delegate void MaterialChangedHandler(EdgeMaterialVariation material);

        #endregion Delegates


        #region Event Handlers (1)

        /// <summary>
        /// Handles the SelectionChanged event of the m_listBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selections made during Fill are not reported; callers read the new selection with
            // GetSelectedItem instead.
            if (IsFilling)
            {
                return;
            }

            MaterialItem item = m_listBox.SelectedItem as MaterialItem;
            if (item == null)
            {
                return;
            }

            if (MaterialChanged != null)
            {
                MaterialChanged(item.OriginalMaterialVariation);
            }
        }

        #endregion Event Handlers

        #region Methods (1)


        /// <summary>
        /// Use to get the value selected from this control.
        /// </summary>
        public EdgeMaterialVariation GetSelectedItem()
        {
            // Returns null when nothing is selected.
            MaterialItem item = m_listBox.SelectedItem as MaterialItem;
            return item != null ? item.OriginalMaterialVariation : null;
        }

        #endregion Methods
    }
}
