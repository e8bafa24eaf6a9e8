/*
 * Shows support details (edition version, customer ID and the current user's email) and starts an
 * external program when a border is clicked. InitControl has to be called to fill the fields from
 * the current user settings, because the constructor only builds the XAML.
 */
using System;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Input;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.MiroTo;

namespace Priteza.MiroTo.WelcomeScreenNew
{
    /// <summary>
    /// Interaction logic for SupportControl.xaml
    /// </summary>
    public partial class SupportControl : System.Windows.Controls.UserControl
    {
        public SupportControl()
        {
            InitializeComponent();
        }

		internal void InitControl()
		{
			m_productTextBlock.Text = ProductVersionInfo.EditionVersion;
			m_customerID.Text = Get.PritezaSettings.CurrentUserSettings.CurrentCustomerID;
			m_emailTextBlock.Text = Get.PritezaSettings.CurrentUserSettings.CurrentUserEmail;

			// The same email goes both to a read-only text block and to an editable text box.
			m_emailTextBox.Text = Get.PritezaSettings.CurrentUserSettings.CurrentUserEmail;
		}

		private void M_borderSend_MouseDown(object sender, MouseButtonEventArgs e)
		{
		}

        private void OnBorderLaunch_MouseDown(object sender, MouseButtonEventArgs e)
        {
			// The path comes from MainPritezaForm. A missing file is skipped silently, and any
			// exception from starting the process goes to ErrorManager rather than escaping the
			// mouse handler.
			string strTeamViwerEXePath = MainPritezaForm.GetTeamViewerExecutablePath();
            try
            { 
                if (System.IO.File.Exists(strTeamViwerEXePath))
				{
					Process.Start(strTeamViwerEXePath);
				}
				}
			catch (Exception ex)
            {
                ErrorManager.Report("SupportControl::OnBorderLaunch_MouseDown", ex);
            }
        }
    }
}
