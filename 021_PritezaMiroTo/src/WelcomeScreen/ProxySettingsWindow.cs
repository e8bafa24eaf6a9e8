/*
 * Builds the proxy window entirely in code: the constructor copies the five proxy values of the
 * program settings into its controls once, and OnSaveClick checks them and writes them all back
 * together. The port is shown and parsed with the invariant culture, so its digits round-trip the
 * same way under any user locale.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

using Priteza.Framework;
using static Priteza.Framework.Get;

namespace Priteza.MiroTo.WelcomeScreen
{
    /// <summary>
    /// Proxy settings window of the registration windows: edits the proxy flag, address, port and
    /// credentials of the program settings. Save writes them and closes with a true DialogResult;
    /// closing the window leaves the settings as they were.
    /// </summary>
    public class ProxySettingsWindow : Window
    {
        /// <summary>
        /// The controls exist before the constructor runs, so it can fill them from the settings
        /// before placing them in the layout.
        /// </summary>
        private readonly CheckBox m_checkBoxUseProxy = new CheckBox();
        private readonly TextBox m_textBoxAddress = new TextBox();
        private readonly TextBox m_textBoxPort = new TextBox();
        private readonly TextBox m_textBoxUserName = new TextBox();
        private readonly PasswordBox m_passwordBox = new PasswordBox();

        public ProxySettingsWindow()
        {
            Title = ControlsStrings.PROXY_SETTINGS;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            m_checkBoxUseProxy.Content = ControlsStrings.USE_PROXY_SERVER_FOR_INTERNET_CONNECTION;
            m_checkBoxUseProxy.IsChecked = PritezaSettings.UseCustomProxy;
            m_textBoxAddress.Text = PritezaSettings.ProxyHost;
            // Written with the invariant culture so that the invariant parse in OnSaveClick reads
            // the same number back.
            m_textBoxPort.Text = PritezaSettings.ProxyPort.ToString(CultureInfo.InvariantCulture);
            m_textBoxUserName.Text = PritezaSettings.ProxyUserName;
            m_passwordBox.Password = PritezaSettings.ProxyPassword;

            // IsDefault lets the Enter key press this button from any field.
            Button saveButton = new Button() { Content = ControlsStrings.SAVE_PROXY_SETTINGS, IsDefault = true, MinWidth = 80, Margin = new Thickness(0, 8, 0, 0), HorizontalAlignment = HorizontalAlignment.Right };
            saveButton.Click += OnSaveClick;

            StackPanel panel = new StackPanel() { Margin = new Thickness(12), MinWidth = 280 };
            panel.Children.Add(m_checkBoxUseProxy);
            AddField(panel, ControlsStrings.PROXY_IPADDRESS, m_textBoxAddress);
            AddField(panel, ControlsStrings.PROXY_PORT, m_textBoxPort);
            AddField(panel, ControlsStrings.PROXY_USERNAME, m_textBoxUserName);
            AddField(panel, ControlsStrings.PROXY_PASSWORD, m_passwordBox);
            panel.Children.Add(saveButton);
            Content = panel;
        }

        /// <summary>
        /// Each field gets its caption label just above it, in the order the constructor adds them.
        /// </summary>
        private static void AddField(StackPanel panel, string caption, Control field)
        {
            panel.Children.Add(new Label() { Content = caption, Padding = new Thickness(0, 6, 0, 2) });
            panel.Children.Add(field);
        }

        /// <summary>
        /// A proxy that is switched on needs an address and a whole port number; otherwise the
        /// window stays open.
        /// </summary>
        private void OnSaveClick(object sender, RoutedEventArgs e)
        {
            // IsChecked is nullable; only an explicit true counts as on.
            bool useProxy = m_checkBoxUseProxy.IsChecked == true;
            int port;
            // IsNullOrWhiteSpace treats "  " as no address, matching the Trim applied when the
            // host is stored.
            if (useProxy && string.IsNullOrWhiteSpace(m_textBoxAddress.Text))
            {
                MessageBox.Show(this, FrameworkStrings.TO_ENABLE_PROXY_PUT_IN_IO_ADDRESS, Title);
                return;
            }
            // For example, "8080" gives 8080, while "80a" fails; with the proxy off, a port that
            // does not parse keeps the stored port instead of blocking the save.
            if (!int.TryParse(m_textBoxPort.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out port))
            {
                if (useProxy)
                {
                    MessageBox.Show(this, ControlsStrings.PROXY_PORT, Title);
                    return;
                }
                port = PritezaSettings.ProxyPort;
            }

            // Nothing is written until both checks pass, so a refused save leaves every setting
            // unchanged.
            PritezaSettings.UseCustomProxy = useProxy;
            PritezaSettings.ProxyHost = m_textBoxAddress.Text.Trim();
            PritezaSettings.ProxyPort = port;
            PritezaSettings.ProxyUserName = m_textBoxUserName.Text;
            PritezaSettings.ProxyPassword = m_passwordBox.Password;
            // Setting DialogResult closes a window shown with ShowDialog and makes that call
            // return true.
            DialogResult = true;
        }
    }
}
