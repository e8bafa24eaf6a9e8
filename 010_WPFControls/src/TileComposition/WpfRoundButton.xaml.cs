/*
 * Provides a clickable bordered label whose text and active/inactive look are set from code. The
 * click is reported on mouse-down, not on release.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WPFControls.TileComposition
{
    /// <summary>
    /// Interaction logic for WpfRoundButton.xaml
    /// </summary>
    public partial class WpfRoundButton : UserControl
    {
        public WpfRoundButton()
        {
            InitializeComponent();
        }

        public void SetButtonText(string text)
        {
            m_buttonText.Content = text;
        }

        public event System.EventHandler ButtonClick;
        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Fires for any mouse button and passes the border as sender.
            ButtonClick?.Invoke(sender, e);
        }

        public void SetActiveColor(bool isActive)
        {
            // FindResource throws when the key cannot be found, so both style keys must be in
            // scope.
            Style style = FindResource(isActive ? "SelectedButtonStyle" : "ButtonStyle") as Style;
            m_buttonBorder.Style = style;
        }
    }
}
