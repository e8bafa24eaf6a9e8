/*
 * Shows a set of active filters as a row of styled WPF buttons, one per AdditionalFilterItem, and
 * reports which one the user clicks. Init rebuilds the buttons from a fresh item list. GetHeight
 * then predicts how tall the wrapped rows will be for a given width by measuring each item's text,
 * so Init must run first or the estimate is the empty-panel height. A mouse-down on an element
 * bound to an item raises OnFilterChanged with that item.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Priteza.Datamodel;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework;
using Priteza.Utils.WPF;
using Priteza.Framework.Document.Selectors;
using Priteza.Framework.Util;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
using Style = System.Windows.Style;


namespace Priteza.MiroTo.BasketBrowser.FilterControls
{
    /// <summary>
    /// Interaction logic for AdditionalFilterControl.xaml
    /// </summary>
    public partial class AdditionalFilterControl : UserControl
    {
        private Style m_filterButtonStyle;
        public delegate void FilterChangedHandler(AdditionalFilterItem item);

        public event FilterChangedHandler OnFilterChanged;


        public AdditionalFilterControl()
        {
            InitializeComponent();            
            // FindResource throws if the key is missing, and the cast leaves the field null if the
            // resource is not a Style, in which case the buttons get no style.
            m_filterButtonStyle = this.FindResource("m_buttonStyle") as Style;
        }



        public void Init(ObservableCollection<AdditionalFilterItem> items)
        {
            this.m_layoutPanel.Children.Clear();

            foreach (var item in items)
            {
                Button b = new Button();
                // The item is both the content, for the template's bindings, and the DataContext,
                // which Border_MouseDown reads to find the clicked item.
                b.Content = item;
                b.DataContext = item;  
                b.Style = m_filterButtonStyle;
                b.UpdateLayout();

                this.m_layoutPanel.Children.Add(b);
                b.UpdateLayout();
            }
        }

        /// <summary>
        /// Lays the items out left to right and starts a new 30-unit row when the running width
        /// passes the given width. With width 200 and text widths 60, 80 and 50, the button widths
        /// are 104, 124 and 94. The running width goes 104, then 228 (second row), then 218 (third
        /// row), so the height is 10+30+30+30 = 100 before DPI compensation.
        /// </summary>
        internal int GetHeight(double width)
        {
            int height = 10;

            // An empty panel keeps only the 10-unit base, with no row added.
            if (m_layoutPanel.Children.Count == 0)
                return height;

            int offsetHeight = 30;
            height += offsetHeight;

            double panelWidth = 0;

            foreach (Button b in m_layoutPanel.Children)
            {
                if (b.Content is AdditionalFilterItem item)
                {
                    Size s = GetTextSize(item.Value);

                    double w = 44 + s.Width;
                    panelWidth += w;
                    if (panelWidth > width)
                    {
                        height += offsetHeight;
                        panelWidth = w;
                    }
                }
            }

            return DpiCompensateHelper.CompensateDpi(height);
        }

        /// <summary>
        /// Measures the text in the default font at size 12, using the panel's pixels per dip so
        /// the widths match what GetHeight compares against.
        /// </summary>
        private Size GetTextSize(string text)
        {
            var formatted = new System.Windows.Media.FormattedText(
                    text,
                    System.Globalization.CultureInfo.CurrentCulture,
                    FlowDirection.LeftToRight,
                    new System.Windows.Media.Typeface(WPFControls.Utils.WpfFontManager.DefaultFont, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal),
                    12,
                    System.Windows.Media.Brushes.Black,
                    new System.Windows.Media.NumberSubstitution(),
                    System.Windows.Media.VisualTreeHelper.GetDpi(m_layoutPanel).PixelsPerDip);
            return new Size(formatted.Width, formatted.Height);
        }




        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Senders whose DataContext is not a filter item are ignored.
            if (sender is FrameworkElement element && element.DataContext is AdditionalFilterItem item)
            {
                OnFilterChanged?.Invoke(item); 
            }
        }
    }
}
