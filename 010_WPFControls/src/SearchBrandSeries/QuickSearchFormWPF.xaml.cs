using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WPFControls.SearchBrandSeries
{
    public partial class QuickSearchFormWPF : Window
    {
        //Object for mathing
        private List<BrandSeriesListViewItem> m_items = new List<BrandSeriesListViewItem>();

        //Obecjt for showing 
        private List<BrandSeriesListViewItem> m_itemsToShow = new List<BrandSeriesListViewItem>();

        /// <summary>
        /// Kept so FillListView highlights matches against the same text used to build
        /// m_itemsToShow.
        /// </summary>
        private string m_serchText;

        public QuickSearchFormWPF()
        {
            InitializeComponent();

            Topmost = true;
        }

        /// <summary>
        /// Shows form with right coords and width
        /// </summary>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="width"></param>
        public void ShowForm(double left, double top, double width)
        {
            Left = left;
            Top = top;
            Visibility = Visibility.Visible;
            Show();
            Width = width;
        }

        /// <summary>
        /// Sets autocompleate items
        /// </summary>
        /// <param name="items"></param>
        public void SetAutocompleteSource(List<BrandSeriesListViewItem> items)
        {
            // Holds the caller's list itself, so later AddSeries and RemoveSeries calls change
            // that list too.
            m_items = items;
        }

        /// <summary>
        /// Creates items by searchText
        /// </summary>
        /// <param name="searchText"></param>
        /// <returns></returns>
        public bool TryCreateAutocompleteItems(string searchText)
        {
            // Only items whose ContainSearchText accepts the text are collected. The full source
            // list stays in m_items, so each new search starts again from all series.
            m_serchText = searchText;

            m_itemsToShow.Clear();

            foreach(BrandSeriesListViewItem item in m_items)
            {
                if(item.ContainSearchText(searchText))
                {
                    m_itemsToShow.Add(item);
                }
            }

            // The comparer reads the search text from a static property, so it must be set before
            // Sort runs. Every open form shares that value.
            BrandSeriesByNameComparer.SearchText = searchText;

            m_itemsToShow.Sort(new BrandSeriesByNameComparer());

            // At most twenty matches are shown. Because the list is sorted first, these are the
            // first twenty in comparer order.
            if(m_itemsToShow.Count > 20)
            {
                // GetRange returns a new list, so m_itemsToShow is replaced rather than trimmed in
                // place.
                m_itemsToShow = m_itemsToShow.GetRange(0, 20);
            }

            // A false result tells the caller there is nothing to show.
            return m_itemsToShow.Count > 0;
        }

        /// <summary>
        /// Creates List view item with style
        /// </summary>
        /// <returns></returns>
        private ListViewItem CreateListViewItem()
        {
            ListViewItem listViewItem = new ListViewItem();
            Style itemStyle = FindResource("m_listViewItemStyle") as Style;
            listViewItem.Style = itemStyle;
            // Hovering moves the selection, so the mouse and the arrow keys work on one shared
            // selection.
            listViewItem.MouseEnter += OnListViewItemitem_MouseEnter;
            // Preview lets the form raise ItemSelectedByMouse before the ListView handles the
            // click itself.
            listViewItem.PreviewMouseDown += OnListViewItemitem_PreviewMouseDown;
            listViewItem.Margin = new System.Windows.Thickness(4, 2, 4, 2);
            return listViewItem;
        }

        /// <summary>
        /// Triggers when item was selected
        /// </summary>
        public event EventHandler ItemSelectedByMouse;

        /// <summary>
        /// Processes item mouse clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnListViewItemitem_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (ItemSelectedByMouse != null)
            {
                ItemSelectedByMouse(sender, e);
            }
        }

        /// <summary>
        /// Add info about search item to collection
        /// </summary>
        /// <param name="item"></param>
        public void AddSeries(BrandSeriesListViewItem item)
        {
            // Null and duplicate items are ignored, so a series appears at most once in the
            // source.
            if (item == null || m_items.Contains(item))
            {
                return;
            }

            m_items.Add(item);
        }

        /// <summary>
        /// Removes info about search item from collection
        /// </summary>
        /// <param name="item"></param>
        public void RemoveSeries(BrandSeriesListViewItem item)
        {
            if (item == null || (!m_items.Contains(item)))
            {
                return;
            }

            m_items.Remove(item);
        }

        /// <summary>
        /// Adds items for searchviewer
        /// </summary>
        public void FillListView()
        {
            m_listView.Items.Clear();

            foreach (BrandSeriesListViewItem item in m_itemsToShow)
            {
                ListViewItem viewItem = CreateListViewItem();
                TextBlock textBlock = new TextBlock();
                viewItem.Content = textBlock;
                // Each row gets a fresh TextBlock, and the item fills it with the search text
                // highlighted.
                item.UpdateContent(textBlock, m_serchText);
                m_listView.Items.Add(viewItem);
            }

            // Starts with the first (best ordered) match selected, so Enter works without any
            // navigation.
            m_listView.SelectedItem = m_listView.Items[0];
        }

        private void OnListViewItemitem_MouseEnter(object sender, MouseEventArgs e)
        {
            ListViewItem viewItem = sender as ListViewItem;
            if (viewItem == null)  return;
            
            m_listView.SelectedItem = viewItem;
        }

        /// <summary>
        /// Selects next item in listview.
        /// If current selected item is the last, selects first item
        /// </summary>
        public void SelectNextItem()
        {
            if ((m_listView.Items == null) || (m_listView.Items.Count == 0))
            {
                return;
            }

            int selectedIndex = m_listView.Items.IndexOf(m_listView.SelectedItem);

            // Wraps from the last row to the first. With no selection IndexOf gives -1, so the
            // first row is selected.
            int nextSelectedIndex = selectedIndex + 1 >= m_listView.Items.Count ? 0 : selectedIndex + 1;

            object selectedItem = m_listView.Items[nextSelectedIndex];

            m_listView.SelectedItem = selectedItem;
        }

        /// <summary>
        /// Selects prev item in listview.
        /// If current selected item is the first, selects last item
        /// </summary>
        public void SelectPreviousItem()
        {
            if ((m_listView.Items == null) || (m_listView.Items.Count == 0))
            {
                return;
            }

            int selectedIndex = m_listView.Items.IndexOf(m_listView.SelectedItem);

            // Wraps from the first row to the last.
            int prevSelectedIndex = selectedIndex <= 0 ? m_listView.Items.Count - 1 : selectedIndex - 1;

            object selectedItem = m_listView.Items[prevSelectedIndex];

            m_listView.SelectedItem = selectedItem;
        }

        /// <summary>
        /// Clear all items
        /// </summary>
        public void ClearAutocomplete()
        {
            m_listView.Items.Clear();
        }

        /// <summary>
        /// Returns selected search item info object
        /// </summary>
        public string GetSelectedItem(out string parent)
        {
            ListViewItem item = m_listView.SelectedItem as ListViewItem;

            string resultStr = BrandSeriesQuickSearchHelper.Instance.GetItemText(item);

            // Text shaped like "code / parent" is split at the first " / ". For "ABC / XYZ" the
            // separator starts at 3, the code is Substring(0, 3) = "ABC" and the parent is
            // Substring(6) = "XYZ". The space on each side of the slash is dropped.
            if (resultStr.Contains(" / "))
            {
                int separatorIndex = resultStr.IndexOf(" / ", StringComparison.Ordinal);
                string code = resultStr.Substring(0, separatorIndex);
                parent = resultStr.Substring(separatorIndex + 3);
                return code;
            }
            else
            {
                // Text without a " / " separator is returned whole, and the parent is empty.
                parent = string.Empty;
                return resultStr;
            }
        }
    }
}
