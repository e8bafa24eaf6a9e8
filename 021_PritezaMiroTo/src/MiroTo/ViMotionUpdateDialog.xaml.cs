/*
 * WPF window that offers an available update. It fills its title, text blocks and labels from
 * FrameworkStrings when constructed, shows a version string the caller passes to SetVersionInfo,
 * and reports the choice through DialogResult: true from OnUpdateClicked, false from
 * OnCancelClicked.
 */
using System.Windows;
using System.Windows.Controls;
using Priteza.Framework;

namespace MiroTo
{
    /// <summary>
    /// Interaction logic for ViMotionUpdateDialog.xaml
    /// </summary>
    public partial class ViMotionUpdateDialog : Window
    {
        public ViMotionUpdateDialog()
        {
            InitializeComponent();
            // Runs after InitializeComponent because the named text blocks and labels are only
            // created once the XAML is loaded.
            InitStringResources();
        }

        public void InitStringResources() 
        {
            this.Title = FrameworkStrings.UPDATE_VIMOTION;
            this.m_textBlockUpdateAvailable.Text = FrameworkStrings.VIMOTION_UPDATE_AVAILABLE;
            this.m_textBlockNewFeatures.Text = FrameworkStrings.NEW_FEATURES_AWAIT;
            this.m_labelUpdate.Content = FrameworkStrings.DOWNLOAD_AND_INSTALL_UPDATE;
            this.m_labelSkipVersion.Content = FrameworkStrings.SKIP_THIS_VERSION;
        }

        private void OnUpdateClicked(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult is allowed only when the window was opened with ShowDialog,
            // which then returns this value to the caller.
            this.DialogResult = true;
            Close();
        }

        private void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false; 
            Close();
        }

        public void SetVersionInfo(string versionInfo) 
        {
            // Passing "2.1" shows the localized VERSION text, then ": 2.1".
            this.m_textBlockVersion.Text = FrameworkStrings.VERSION + ": " + versionInfo;
        }
    }
}
