/*
 * Shows MenuItem entries in a borderless popup window and reports the entry the user picks through
 * ItemSelected. SetButtons must come before Show, because Show sizes the window from the item
 * count. The window hides, without closing, on a pick, on mouse leave, on focus loss or on
 * deactivation, so one instance can be shown again and again.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Priteza.Utils.WPF;

namespace WPFControls.Controls.PopupMenu
{
	public partial class PopupButtonMenu : Window
    {
        public delegate void ItemSelectedHandler(MenuItem item);
        
        public PopupButtonMenu()
        {
            InitializeComponent();
            LayoutUtils.CompensateDpiScaling(this, m_viewbox);
            Loaded += OnMenuLoaded;
        }

        private void OnMenuLoaded(object sender, RoutedEventArgs e)
        {
        }

        public event ItemSelectedHandler ItemSelected;


        /// <summary>
        /// Detaches the old source and clears any directly added items before binding the new
        /// collection. A non-empty list starts with its first entry selected.
        /// </summary>
        public void SetButtons(ObservableCollection<MenuItem> items)
        {
            m_listView.ItemsSource = null;
            m_listView.Items.Clear();
            m_listView.ItemsSource = items;
            if (m_listView.Items.Count > 0)
            {
                m_listView.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Takes screen pixels and converts them to device-independent units with the primary
        /// screen DPI. At 144 DPI the scale is 96/144 ≈ 0.667, so left 300 becomes 200 and width 60
        /// becomes 40. ItemHeight is then 35, and 4 items give a height of 140.
        /// </summary>
        public void Show(double left, double top, double width)
        {
            double scaleX, scaleY;
            using (var graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                scaleX = 96.0 / graphics.DpiX;
                scaleY = 96.0 / graphics.DpiY;
            }
            WindowStartupLocation = WindowStartupLocation.Manual;
            Left = left * scaleX;
            Top = top * scaleY;

            Width = width * scaleX;
            this.Resources["ItemWidth"] = Width;
            this.Resources["ItemHeight"] = Width-5;
            Height = (m_listView.Items.Count * (double)this.Resources["ItemHeight"]);
            FontSize = 12 * scaleX;
            // ShowActivated = false opens the popup without taking activation from the window that
            // is currently active.
            ShowActivated = false;
            base.Show();
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            HideWindow();
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            HideWindow();
        }

        /// <summary>
        /// Routing clicks through OnSelectionChanged means clicking the already selected entry
        /// still hides the menu and raises ItemSelected.
        /// </summary>
        private void OnMouseClicked(object sender, MouseButtonEventArgs e)
        {
            OnSelectionChanged(sender, null);
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The menu hides before subscribers run, so a handler that opens other UI is not
            // covered by this popup.
            HideWindow();
            if(m_listView.SelectedItem is MenuItem menuItem && ItemSelected != null)
            {
                ItemSelected(menuItem);
            }
        }

        private void HideWindow()
        {
     
	        Hide();
        }

        private void OnWindow_Deactivated(object sender, EventArgs e)
        {
            HideWindow();
        }
    }
}
