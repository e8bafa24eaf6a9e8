/*
 * A list control that displays a caller-supplied collection of AdvancedCheckBoxListItem objects
 * and lets the user reorder them. Items can be moved one row at a time with the up and down
 * borders, or dragged onto another row. After every reorder, each item's Number is rewritten to
 * its 1-based position. The collection is shared with the caller through SetSource and GetSource,
 * and SetSource must run before any handler touches m_items. Drag state runs from the left-button
 * press (m_startPoint), through the mouse move that starts the drag (m_startIndex), to the drop
 * that consumes it.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;

namespace WPFControls.Controls
{
    /// <summary>
    /// Interaction logic for AdvancedCheckBoxList.xaml
    /// </summary>
    public partial class AdvancedCheckBoxList : UserControl
    {
        /// <summary>
        /// The caller's own collection, not a copy, so every Move done here reorders what the
        /// caller holds.
        /// </summary>
        ObservableCollection<AdvancedCheckBoxListItem> m_items = null;
        /// <summary>
        /// Pointer position at the left-button press, in window coordinates, which later mouse
        /// moves compare against the drag threshold.
        /// </summary>
        System.Windows.Point m_startPoint;
        /// <summary>
        /// Index of the dragged item, or -1 when no drag is pending; set when a drag starts and
        /// reset after a drop.
        /// </summary>
        int m_startIndex = -1;

        public AdvancedCheckBoxList()
        {
            InitializeComponent();
        }

        public void SetSource(ObservableCollection<AdvancedCheckBoxListItem> items)
        {
            m_items = items;
            // Numbers are written before binding, so the list shows 1..n from its first display.
            UpdateItemsNumbering();
            m_listViewMessages.ItemsSource = m_items;
        }

        private void DownBorder_MouseDown(object sender, MouseButtonEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            if (element == null)
            {
                return;
            }
            AdvancedCheckBoxListItem item = element.DataContext as AdvancedCheckBoxListItem;
            if (item == null)
            {
                return;
            }

            // The hover flag is cleared because the item is about to leave the row it is hovered
            // in.
            item.IsMouseover = false;

            int oldIndex = m_items.IndexOf(item);
            // The last item cannot move down; for example, Count 3 and oldIndex 2 give 3 <= 3, so
            // the method returns.
            if (m_items.Count <= (oldIndex + 1))
            {
                return;
            }
            m_items.Move(oldIndex, oldIndex + 1);
            UpdateItemsNumbering();


        }

        public ObservableCollection<AdvancedCheckBoxListItem> GetSource()
        {
            return m_items;
        }

        private void UpBorder_MouseDown(object sender, MouseButtonEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            if (element == null)
            {
                return;
            }
            AdvancedCheckBoxListItem item = element.DataContext as AdvancedCheckBoxListItem;
            if (item == null)
            {
                return;
            }
            item.IsMouseover = false;
            int oldIndex = m_items.IndexOf(item);
            // The first item cannot move further up.
            if (oldIndex == 0)
            {
                return;
            }
            m_items.Move(oldIndex, oldIndex - 1);
            UpdateItemsNumbering();


        }

        /// <summary>
        /// Number holds the position as a string; for example, an item moved from index 0 to 1
        /// becomes "2".
        /// </summary>
        private void UpdateItemsNumbering()
        {
            for (int i = 0; i < m_items.Count; i++)
            {
                (m_items[i]).Number = (i + 1).ToString();
            }

        }

        private void Border_MouseEnter(object sender, MouseEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            if (element == null)
            {
                return;
            }
            AdvancedCheckBoxListItem item = element.DataContext as AdvancedCheckBoxListItem;
            if (item == null)
            {
                return;
            }
            item.IsMouseover = true;
        }

        private void Border_MouseLeave(object sender, MouseEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            if (element == null)
            {
                return;
            }
            AdvancedCheckBoxListItem item = element.DataContext as AdvancedCheckBoxListItem;
            if (item == null)
            {
                return;
            }
            item.IsMouseover = false;
        }

        /// <summary>
        /// A Preview handler records the press before child elements can handle the click.
        /// </summary>
        private void OnListView_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            m_startPoint = e.GetPosition(null);
        }

        /// <summary>
        /// Walks up the visual parents, starting with the element itself, and returns the first one
        /// of type T, or null at the root.
        /// </summary>
        private static T FindAnchestor<T>(System.Windows.DependencyObject current) where T : DependencyObject
        {
            do
            {
                if (current is T)
                {
                    return (T)current;
                }
                current = VisualTreeHelper.GetParent(current);
            }
            while (current != null);
            return null;
        }


        private void OnListView_MouseMove(object sender, MouseEventArgs e)
        {
            Point mousePos = e.GetPosition(null);
            // A drag starts only while the left button is held and the pointer has moved beyond
            // the system minimum drag distance on either axis.
            Vector diff = m_startPoint - mousePos;

            if (e.LeftButton == MouseButtonState.Pressed &&
                (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance ||
                Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance))
            {

                ListView listView = sender as ListView;
                ListViewItem listViewItem =
                    FindAnchestor<ListViewItem>((DependencyObject)e.OriginalSource);
                if (listViewItem == null)
                { 
                    return;
                }
                // Maps the row container back to the data item it displays.
                AdvancedCheckBoxListItem item =
                    (AdvancedCheckBoxListItem)listView.ItemContainerGenerator.
                    ItemFromContainer(listViewItem);
                if (item == null)
                {
                    return;
                }

                // The start index is taken from the item found under the pointer.
                m_startIndex = m_items.IndexOf(item);
                // The "WorkItem" format key must match the checks in DragEnter and Drop.
                DataObject dragData = new DataObject("WorkItem", item);
                // DoDragDrop returns only after the drag operation ends.
                DragDrop.DoDragDrop(listViewItem, dragData, DragDropEffects.Move | DragDropEffects.Copy);

            }
        }

        private void OnListView_DragEnter(object sender, DragEventArgs e)
        {
            // Drags without a "WorkItem" payload are refused, as are events whose source is not
            // the list view handling them.
            if (!e.Data.GetDataPresent("WorkItem") ||
                sender != e.Source)
            {
                e.Effects = DragDropEffects.None;
            }
        }

        private void OnListView_Drop(object sender, DragEventArgs e)
        {

            int newIndex = -1;         
            if (e.Data.GetDataPresent("WorkItem") &&
                sender == e.Source)
            {
                ListView listView = sender as ListView;
                ListViewItem listViewItem =
                    FindAnchestor<ListViewItem>((DependencyObject)e.OriginalSource);
                // A drop outside any row is refused and leaves m_startIndex as it was.
                if (listViewItem == null)
                {
                    e.Effects = DragDropEffects.None;
                    return;
                }
                AdvancedCheckBoxListItem item =
                    (AdvancedCheckBoxListItem)listView.ItemContainerGenerator.
                    ItemFromContainer(listViewItem);

                e.Effects = DragDropEffects.Move;
                newIndex = m_items.IndexOf(item);

                if (m_startIndex >= 0 && newIndex >= 0)
                {
                    // For items A,B,C,D, dragging A (index 0) onto C (index 2) gives B,C,A,D, and
                    // A is renumbered "3".
                    m_items.Move(m_startIndex, newIndex);
                }
                // Resetting here keeps a later drop without a new drag from moving anything.
                m_startIndex = -1;
                UpdateItemsNumbering();
            }
        }
    }
}
