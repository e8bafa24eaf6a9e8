using Priteza.MiroTo.ProjectBrowser;
using Priteza.Framework;
using Priteza.Framework.UI;
using System.Windows.Forms;

using Strings = Priteza.MiroTo.ControlsStrings;
namespace Priteza.MiroTo.Configurator
{
    /// <summary>
    /// Save style dialog
    /// </summary>
    public partial class SaveConfigurationStyleDialog : StandardDialog
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SaveConfigurationStyleDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Checks if input is valid
        /// </summary>
        /// <returns>If true if the input is valid</returns>
        protected override bool CheckValidInputDataEx()
        {
            // The name is checked with the folder name rules, so characters that are not allowed
            // in a folder name are refused here.
            if (!TextValidator.IsValidFolderName(StyleName))
            {
                PritezaMessageBox.Show(Strings.INCORRECT_BASKET_NAME, PritezaMessageBoxTypes.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Style name
        /// </summary>
        public string StyleName
        {
            get { return m_textBoxName.Text; }
            set { m_textBoxName.Text = value; }
        }

        private void OnVisibleChanged(object sender, System.EventArgs e)
        {
            // Selecting the text on show lets a preset name be overwritten by typing straight
            // away.
            if (Visible)
            {
                m_textBoxName.SelectAll();
            }
        }
    }
}
