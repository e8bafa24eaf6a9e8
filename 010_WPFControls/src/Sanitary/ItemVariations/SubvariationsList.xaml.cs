/*
 * Lists the choices for one selector group and preselects the current one. A group with no
 * VariationGroup is the series entry and lists SeriesItem objects; any other group lists one
 * VariationItem per variation item. IsFilling is true while items are added or cleared, so
 * selections made during a fill are not reported. After the fill, a non-null selection is passed
 * to SelectionChanged subscribers.
 */
using System;

namespace WPFControls.Sanitary.ItemVariations
{
    using System.Windows.Controls;
    using Priteza.Datamodel.Architect.SanitaryObjects;
    using System.Windows;
    using Priteza.Framework.Sanitary.Variation;
    using Priteza.Utils.WPF;
    using NineRays.Obfuscator;

    /// <summary>
    /// Interaction logic for SubvariationsList.xaml
    /// </summary> 
    public partial class SubvariationsList : UserControl
    {
        #region Constructors...
        /// <summary>
        /// Initializes a new instance of the <see cref="SubvariationsList"/> class.
        /// </summary>
        public SubvariationsList()
        {
            InitializeComponent();
        }
        #endregion

        #region Methods...
        public void Fill(VariationGroupItem item)
        {
            // The clear happens before IsFilling is set; a change caused by clearing leaves
            // SelectedItem null, and the handler does not report a null selection.
            m_listView.Items.Clear();
            IsFilling = true;
            try
            {
                // A null VariationGroup marks the selector's series entry.
                if (item.VariationGroup == null)
                {
                    FillForSeries(item);
                    return;
                }
                FillForVariation(item);
            }
            finally
            {
                // The finally block resets the flag even if building an entry throws.
                IsFilling = false;
            }
        }

        private void FillForVariation(VariationGroupItem item)
        {
            // When no item has been chosen yet, the group's default item is the one to highlight.
            var currentItem = item.VariationGroup.SelectedVariationItem ?? item.VariationGroup.DefaultVariationItem;
            int indexOfItemToSelect = -1;
            foreach (var subitem in item.VariationGroup.VariationItems)
            {
                // Each VariationItem renders its thumbnail in its constructor, so filling produces
                // one thumbnail per variation item.
                var pair = new VariationItem(subitem, item.SanitaryObject);
                var index = m_listView.Items.Add(pair);
                // Synchronously invoking an empty delegate at Render priority makes the dispatcher
                // process pending work at that priority first, so each entry is drawn as it is
                // added.
                m_listView.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render,
                                                 EmptyDelegate);
                // If several items match, the last one wins; if none match, nothing is selected.
                if (subitem.IsEqualTo(currentItem))
                {
                    indexOfItemToSelect = index;
                }
            }
            if (indexOfItemToSelect >= 0)
                m_listView.SelectedIndex = indexOfItemToSelect;
        }

        private void FillForSeries(VariationGroupItem item)
        {
            // FillForSeries sets and resets the flag itself, so the outer Fill's finally finds it
            // already false; both paths end with IsFilling false.
            IsFilling = true;
            try
            {
                var svm = new SanitaryVariationManager(item.SanitaryObject);
                // Series are compared with IsEqualTo rather than by reference.
                var currentSeries = svm.GetSelectedSeries();
                var indexOfItemToSelect = -1;

                foreach (ISanitarySeries series in svm.Series)
                {
                    var seriesItem = new SeriesItem(series, item.SanitaryObject);
                    var index = m_listView.Items.Add(seriesItem);
                    if (series.IsEqualTo(currentSeries))
                    {
                        indexOfItemToSelect = index;
                    }
                }
                if (indexOfItemToSelect >= 0)
                    m_listView.SelectedIndex = indexOfItemToSelect;
            }
            finally
            {
                IsFilling = false;
            }
        }
        #endregion

        #region Event Handling...
        /// <summary>
        /// Called when [list view selection changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void OnListViewSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Suppresses notifications while entries are added, cleared or preselected.
            if (IsFilling) return;

            if (m_listView.SelectedItem != null && SelectionChanged != null)
            {
                SelectionChanged(m_listView.SelectedItem);
            }
        }
        #endregion

        #region Public API...
        public void AnimateMouseEnter()
        {
            ((System.Windows.Media.Animation.Storyboard)this.Resources["MouseEnterStoryboard"]).Begin();
        }

        public void AnimateMouseLeave()
        {
            ((System.Windows.Media.Animation.Storyboard)this.Resources["MouseLeaveStoryboard"]).Begin();
        }

        /// <summary>
        /// The flag wraps only the clear; unlike Fill there is no finally block.
        /// </summary>
        public void Clear()
        {
            IsFilling = true;
            m_listView.Items.Clear();
            IsFilling = false;
        }

        /// <summary>
        /// Returns the selected entry (a VariationItem, a SeriesItem or null), which the parent
        /// uses to spread the choice over the room.
        /// </summary>
        public object GetCurrentItem()
        {
            return m_listView.SelectedItem;
        }
        #endregion

        #region Properties...
        /// <summary>
        /// Gets or sets a value indicating whether the list is being filled.
        /// </summary>
        private bool IsFilling { get; set; }
        #endregion

        #region Static Members...
        /// <summary>
        /// A single shared no-op delegate, handed to the dispatcher during fills.
        /// </summary>
        static readonly Action EmptyDelegate = delegate { };

        #endregion

        #region Events...
        public delegate void SelectionChangedHandler(object item);
        /// <summary>
        /// Subscribers receive the selected list entry itself, a VariationItem or a SeriesItem.
        /// </summary>
        public event SelectionChangedHandler SelectionChanged;
        #endregion
    }
}
