/*
 * A WPF list of configurator rows bound to a collection the caller supplies, keeping a single
 * selected row and reporting the chosen column through DatabaseTypeChanged. A mouse handler drops
 * senders that are not items and header rows, then passes the row's column to
 * ImportItemTypeChangedInternal, which other code in the assembly can also call directly.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Priteza.MiroTo.Configurator
{
    public partial class ConfiguratorListViewControl : UserControl
    {
        #region Fields

        /// <summary>
        /// Same instance as the ItemsSource, so the IsSelected changes made below act on the bound
        /// rows.
        /// </summary>
        private ObservableCollection<ConfiguratorListViewItem> _configuratorListViewItems;
        #endregion

        #region Properties

        public ConfiguratorListViewItem SelectedItem { get; private set; } = null;

        #endregion

        #region Events / Delegates

        public delegate void DatabaseTypeChangedHandler(ConfiguratorColumns item);

        public event DatabaseTypeChangedHandler DatabaseTypeChanged;

        #endregion

        #region UserControl Events

        public ConfiguratorListViewControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Only stores and binds the collection; no row is selected until
        /// ImportItemTypeChangedInternal runs.
        /// </summary>
        internal void SetupConfiguratorListViewItems(ObservableCollection<ConfiguratorListViewItem> configuratorListViewItems)
        {
            _configuratorListViewItems = configuratorListViewItems;
                
            _configuratorListControl.ItemsSource = configuratorListViewItems;
        }

        #endregion

        #region Private Methods

        private void PrivateDatabaseTypeChanged(object sender, MouseButtonEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            if (null == element)
                return;

           ConfiguratorListViewItem configuratorListViewItem = element.DataContext as ConfiguratorListViewItem;
            // Header rows are not selectable, so clicking one changes nothing and raises no event.
            if (null == configuratorListViewItem || configuratorListViewItem.IsHeader)
                return;

            ImportItemTypeChangedInternal(configuratorListViewItem.ConfiguratorColumn);
        }

        /// <summary>
        /// Every row whose column matches is marked selected and the last match becomes
        /// SelectedItem; the others are cleared. If nothing matches, the first row is selected and
        /// its column is reported instead.
        /// </summary>
        internal void ImportItemTypeChangedInternal(ConfiguratorColumns configuratorColumn)
        {
            SelectedItem = null;

            if (null != _configuratorListViewItems)
            {
                foreach (ConfiguratorListViewItem item in _configuratorListViewItems)
                {
                    if (configuratorColumn == item.ConfiguratorColumn)
                    {
                        item.IsSelected = true;
                        SelectedItem = item;
                    }
                    else
                    {
                        item.IsSelected = false;
                    }
                }

                // For example, asking for a column no row has, with three rows, selects row 0 and
                // raises the event with row 0's column.
                if (null == SelectedItem && _configuratorListViewItems.Count > 0)
                {
                    _configuratorListViewItems[0].IsSelected = true;
                    SelectedItem = _configuratorListViewItems[0];
                    configuratorColumn = _configuratorListViewItems[0].ConfiguratorColumn;
                }
            }

            // Raised even when the collection is null or empty, then carrying the requested column
            // unchanged.
            DatabaseTypeChanged?.Invoke(configuratorColumn);

        }
        #endregion
    }
}
