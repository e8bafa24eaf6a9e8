/*
 * Collects FBX export options: whether to embed media, a Binary or Ascii file type, and a format
 * version string. The InitForm override sets the button icons and fills both combo boxes. Callers
 * read the choices through the three getters after the dialog closes.
 */
using Priteza.Framework;
using Priteza.Framework.UI;

using System.Windows.Forms;

namespace Priteza.CylaRex
{
    namespace Export
    {
        public partial class FbxExportDialog : PritezaDialog
        {
            public FbxExportDialog()
            {
                InitializeComponent();
            }

            /// <summary>
            /// Each list is cleared before it is filled, so repeated InitForm calls do not
            /// duplicate entries.
            /// </summary>
            private void InitFileTypes()
            {
                m_comboBoxFileType.Items.Clear();
                m_comboBoxFileType.Items.Add("Binary");
                m_comboBoxFileType.Items.Add("Ascii");
                m_comboBoxFileType.SelectedIndex = 0;
            }
            private void InitVersions()
            {
                m_comboBoxFileFormatVersion.Items.Clear();
                m_comboBoxFileFormatVersion.Items.Add("FBX 2010");
                m_comboBoxFileFormatVersion.Items.Add("FBX 2011");
                m_comboBoxFileFormatVersion.Items.Add("FBX 2012");
                m_comboBoxFileFormatVersion.Items.Add("FBX 2013");
                m_comboBoxFileFormatVersion.Items.Add("FBX 2014");
                m_comboBoxFileFormatVersion.Items.Add("FBX 2016");
                m_comboBoxFileFormatVersion.Items.Add("FBX 2018");
                m_comboBoxFileFormatVersion.Items.Add("FBX 2019");
                m_comboBoxFileFormatVersion.Items.Add("FBX 2020");
                // Index 4 makes "FBX 2014" the default version.
                m_comboBoxFileFormatVersion.SelectedIndex = 4;
            }

            public bool GetEmbedMedia()
            {
                return m_checkBoxEmbedMedia.Checked;
            }

            public string GetFileType()
            {
                // Returns null if nothing is selected; otherwise it returns one of the strings
                // added above.
                return m_comboBoxFileType.SelectedItem as string;
            }

            public string GetFileVersion()
            {
                return m_comboBoxFileFormatVersion.SelectedItem as string;
            }

            protected override void InitForm()
            {
                base.InitForm();
                m_buttonOk.Icon = Get.SkinManager.GetOkIcon();
                m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
                InitFileTypes();
                InitVersions();
            }
        }
    }
}
