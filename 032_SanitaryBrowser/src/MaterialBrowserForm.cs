/*
 * Runtime half of the materials dialog: LoadMaterials fills the view and can preselect a material,
 * SetSelectedMaterial moves the selection later, and GetSelectedMaterial reads it back once the
 * dialog closes. On load it fetches the window icon and the OK and Cancel icons from SkinManager.
 */
using System;
using static Priteza.Framework.Get;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel;
using Priteza.ElneNo;

namespace SanitaryBrowser
{
    /// <summary>
    /// Form<see cref="Form"/> for visualizing and modifying the <see cref="IDMMaterial"/>s.
    /// </summary>
    public partial class MaterialBrowserForm
    {
        public MaterialBrowserForm()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LoadFormIcon();
            // Runs after the base load, so the designer's null button icons are replaced before
            // the form is first shown.
            ApplyButtonIcons();
        }

        private void m_panelBottom_LocationChanged(object sender, EventArgs e)
        {
            ApplyButtonIcons();
        }

        /// <summary>
        /// Update the icon for the buttons.
        /// </summary>
        private void ApplyButtonIcons()
        {
            m_buttonOk.Icon = SkinManager.GetOkIcon();
            m_buttonCancel.Icon = SkinManager.GetCancelIcon();
        }

        protected virtual void LoadFormIcon()
        {
            try
            {
                // Failures are ignored and the form keeps its default icon.
                this.Icon = SkinManager.GetIconById("MainApp.ico", 32);
            }
            catch (Exception)
            {
            }
        }

        public void LoadMaterials(IDMSanitaryDatabase sanitaryDatabase, IDMMaterial idmMaterial = null)
        {
            // The optional material is forwarded unchanged along with the thumbnails resource key.
            m_idmMaterialsViewControl.ShowDatabase(sanitaryDatabase, DrametroResourceStrings.THUMBNAILS, idmMaterial);
        }

        public void SetSelectedMaterial(IDMMaterial idmMaterial)
        {
            m_idmMaterialsViewControl.SelectMaterialItem(idmMaterial);
        }

        public IDMMaterial GetSelectedMaterial()
        {
            return m_idmMaterialsViewControl.GetSelectedMaterial();
        }

        /// <inheritdoc/>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Only forwards to the base, so Closing handlers alone decide whether e.Cancel stops
            // the close.
            base.OnClosing(e);
        }
    }
}
