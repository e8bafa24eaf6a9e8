/*
 * Runtime half of the style dialog: callers fill the list with LoadStyles, show the form, then
 * read the choice with GetSelectedStyle. The window and button icons come from SkinManager on
 * load, since the designer leaves the button icons null.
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
    /// Form<see cref="Form"/> for visualizing and modifying the <see cref="IDMStyle"/>s.
    /// </summary>
    public partial class IdmSelectionStylesForm
    {
        public IdmSelectionStylesForm()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            // The base call raises Load first, so Load handlers run before the icons are set.
            base.OnLoad(e);
            LoadFormIcon();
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
            // Any lookup failure is swallowed, leaving the form's default icon in place.
            try
            {
                this.Icon = SkinManager.GetIconById("MainApp.ico", 32);
            }
            catch (Exception)
            {
            }
        }

        public void LoadStyles(IDMSanitaryDatabase sanitaryDatabase, IDMMaterial idmMaterial = null)
        {
            // The list control receives the database together with the thumbnails resource key.
            m_idmStylesListControl.SetDatabase(sanitaryDatabase, DrametroResourceStrings.THUMBNAILS);
        }

        public IDMStyle GetSelectedStyle()
        {
            // The result comes straight from the list control; read it after the dialog returns
            // OK.
            return m_idmStylesListControl.SelectedStyle();
        }
    }
}
