/*
 * Relays mouse presses on its stop and apply elements as StopButtonClick and ApplyButtonClick
 * events, with the panel as sender, and lets the owner show or collapse the stop part.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Priteza.MiroTo.Configurator.CustomColumns
{
    /// <summary>
    /// Interaction logic for BottomActionPanel.xaml
    /// </summary>
    public partial class BottomActionPanel : UserControl
    {
        public BottomActionPanel()
        {
            InitializeComponent();
        }

        public event EventHandler StopButtonClick;

        public event EventHandler ApplyButtonClick;

        private void StopButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Fires on mouse down, not on release; with no subscribers nothing happens.
            if (StopButtonClick != null)
                StopButtonClick(this, new EventArgs());
        }

        private void ApplyButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (ApplyButtonClick != null)
                ApplyButtonClick(this, new EventArgs());
        }


        /// <summary>
        /// Collapsed rather than Hidden, so the hidden stop panel takes no layout space.
        /// </summary>
        internal void ShowStopPanel(bool is_show)
        {
            m_stopPanel.Visibility = is_show ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
