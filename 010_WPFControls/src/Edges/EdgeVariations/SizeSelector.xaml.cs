using System;
using System.Windows;
using System.Windows.Controls;

namespace WPFControls.Edges.EdgeVariations
{
    using NineRays.Obfuscator;

    /// <summary>
    /// Interaction logic for SizeSelector.xaml
    /// </summary>
    [NotObfuscate]
    public partial class SizeSelector : UserControl
    {
        #region Constructors (1)

        public SizeSelector()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Properties (2)

        private bool IsFilling { get; set; }
        public double OptimalEdgeHeight { get; set; }

        #endregion Properties

        #region Methods (2)

        /// <summary>
        /// Fill the selector with the heights of the given item.
        /// </summary>
        public void Fill(EdgeItem item)
        {
            // With no heights, the previous list and its selection are left unchanged.
            if (item.Heights == null || item.Heights.Count == 0)
            {
                return;
            }
            IsFilling = true;
            m_listBox.Items.Clear();
            foreach (double h in item.Heights)
            {
                string strSize = GenerateSizeString(h);
                m_listBox.Items.Add(strSize);

            }
            // Selects the first height at or above OptimalEdgeHeight, which assumes Heights is in
            // ascending order; for heights 8, 10 and 12 with an optimum of 9, 10 is selected.
            bool found = false;
            for (int i = 0; i < item.Heights.Count; i++)
            {
                if (item.Heights[i] >= OptimalEdgeHeight)
                {
                    m_listBox.SelectedIndex = i;
                    found = true;
                    break;
                }
            }
            // When every height is below the optimum, the largest entry, the last one, is
            // selected.
            if (!found)
            {
                if (m_listBox.Items.Count > 0)
                {
                    m_listBox.SelectedIndex = m_listBox.Items.Count - 1;
                }
            }
            IsFilling = false;
        }


        /// <summary>
        /// The " mm" suffix is three characters; both parsers strip exactly three characters, so
        /// this format and those removals must change together.
        /// </summary>
        private static string GenerateSizeString(double height)
        {
            return height + " mm";
        }

        #endregion Methods

        #region Events (1)

        /// <summary>
        /// Occurs when the height changes.
        /// </summary>
        public event HeightChangedHandler HeightChanged;

        #endregion Events

        #region Delegates and Events (1)

        // Delegates (1) 

        /// <summary>
        /// Represents the method that is called when the height changes.
        /// </summary>
        /// <param name="height">The height that was selected and caused the event.</param>
        public delegate void HeightChangedHandler(double height);

        #endregion Delegates


        #region Event Handlers (1)

        /// <summary>
        /// Handles the SelectionChanged event of the m_listBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsFilling)
            {
                return;
            }
            if (m_listBox.SelectedItem == null)
            {
                return;
            }
            // The parse runs under the current culture, the same one that formatted the number in
            // GenerateSizeString.
            string str = (string)m_listBox.SelectedItem;           
            double height;
            //remove "mm"
            if (!Double.TryParse(str.Remove(str.Length - 3, 3), out height))
            {
                return;
            }

            if (HeightChanged != null)
            {
                HeightChanged(height);
            }
        }

        #endregion Event Handlers

        #region Methods (1)

        
        /// <summary>
        /// Use to get the value selected from this control.
        /// </summary>
        public double GetSelectedItem()
        {
            string str = m_listBox.SelectedItem as string;
            if (String.IsNullOrEmpty(str))
            {
                // Zero stands for no selection or an unparsable entry.
                return 0;
            }
            //remove "mm"
            str = str.Remove(str.Length - 3, 3);
            double selectedItem;
            if (!Double.TryParse(str, out selectedItem))
            {
               return 0;
            }

            return selectedItem;
        }

        #endregion Methods

    }
}
