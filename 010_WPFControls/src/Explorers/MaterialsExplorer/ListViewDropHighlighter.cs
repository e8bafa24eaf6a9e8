/*
 * Tracks which ListViewItem a drag is currently over and exposes it through the read-only attached
 * property IsPossibleDropTarget, which styles can bind to. The static constructor registers class
 * handlers for every ListViewItem: drag enter and drag over go to OnDragEvent, while drag leave
 * and drop go to OnDragLeave. Both handlers update the static _currentItem and _dropPossible
 * fields, then invalidate the old and the new item so the coerce callback recomputes their values.
 * The property is true only for the item held in _currentItem while _dropPossible is set.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFControls.Explorers.MaterialsExplorer
{
    /// <summary>
    /// This class is used to highlight a drop move in the listview
    /// if the drop happens, this element will be the next element to
    /// the drop
    /// </summary>
    public static class ListViewDropHighlighter
    {
        /// <summary>
        /// Static, so it is shared by every list view; at most one item reports true at a time.
        /// </summary>
        private static ListViewItem _currentItem = null;
        private static bool _dropPossible = false;

        private static readonly DependencyPropertyKey IsPossibleDropTargetKey =
            DependencyProperty.RegisterAttachedReadOnly("IsPossibleDropTarget", typeof(bool), typeof(ListViewDropHighlighter),
                new FrameworkPropertyMetadata(null, CalculateIsPossibleDropTarget));

        public static readonly DependencyProperty IsPossibleDropTargetProperty = IsPossibleDropTargetKey.DependencyProperty;

        public static bool GetIsPossibleDropTarget(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsPossibleDropTargetProperty);
        }

        /// <summary>
        /// The incoming value is ignored: the result depends only on the shared fields, so an item
        /// changes only when it is invalidated after those fields are updated.
        /// </summary>
        private static object CalculateIsPossibleDropTarget(
            DependencyObject item, object value)
        {
            // coerce property value
            return (item == _currentItem && _dropPossible) ? true : false;
        }

        static ListViewDropHighlighter()
        {
            // The trailing true makes these handlers run even for events that other code has
            // already marked handled.
            EventManager.RegisterClassHandler(typeof(ListViewItem), UIElement.PreviewDragEnterEvent,
                new DragEventHandler(OnDragEvent), true);
            EventManager.RegisterClassHandler(typeof(ListViewItem), UIElement.PreviewDragLeaveEvent,
                new DragEventHandler(OnDragLeave), true);
            EventManager.RegisterClassHandler(typeof(ListViewItem), UIElement.PreviewDragOverEvent,
                new DragEventHandler(OnDragEvent), true);
            EventManager.RegisterClassHandler(typeof(ListViewItem), UIElement.PreviewDropEvent,
                new DragEventHandler(OnDragLeave), true);
        }

        private static void OnDragEvent(object sender, DragEventArgs args)
        {
            lock (IsPossibleDropTargetProperty)
            {
                // remove old highlighting
                _dropPossible = false;
                // The old item is removed from _currentItem before it is invalidated; otherwise
                // the coerce callback would still find it current and keep it highlighted.
                if (_currentItem != null)
                {
                    ListViewItem oldItem = _currentItem;
                    _currentItem = null;
                    oldItem.InvalidateProperty(IsPossibleDropTargetProperty);
                }

                // set new highlighting
                if (args.Effects != DragDropEffects.None)
                {
                    // A drop counts as possible when the event's effects are anything but None at
                    // this stage of routing.
                    _dropPossible = true;
                }

                if (sender is ListViewItem)
                {
                    _currentItem = (ListViewItem)sender;
                    _currentItem.InvalidateProperty(IsPossibleDropTargetProperty);
                }
            }
        }

        private static void OnDragLeave(object sender, DragEventArgs args)
        {
            lock (IsPossibleDropTargetProperty)
            {
                // remove old highlighting
                _dropPossible = false;
                if (_currentItem != null)
                {
                    ListViewItem oldItem = _currentItem;
                    _currentItem = null;
                    oldItem.InvalidateProperty(IsPossibleDropTargetProperty);
                }

                // The sender becomes current again, but _dropPossible is false, so its coerced
                // value is false and leaving or dropping removes the highlight.
                if (sender is ListViewItem)
                {
                    _currentItem = (ListViewItem)sender;
                    _currentItem.InvalidateProperty(IsPossibleDropTargetProperty);
                }
            }
        }


    }
}
