/*
 * Exposes a read-only attached bool, IsPossibleDropTarget, that is true on at most one
 * TreeViewItem: the one under a drag whose effects are not None. Static class handlers on every
 * TreeViewItem listen to the preview drag events and record that item and a drop flag in two
 * static fields. They call InvalidateProperty on the old and new item so the coerce callback
 * recomputes the value from those fields.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFControls.RoomElementsExplorer
{
    public static class TreeViewDropHighlighter
    {
        /// <summary>
        /// Shared across all tree views in the process. It holds the last TreeViewItem that handled
        /// a preview drag event, or null.
        /// </summary>
        private static TreeViewItem _currentItem = null;
        private static bool _dropPossible = false;

        /// <summary>
        /// The value comes entirely from the coerce callback. Nothing sets it directly, and the key
        /// stays private.
        /// </summary>
        private static readonly DependencyPropertyKey IsPossibleDropTargetKey =
            DependencyProperty.RegisterAttachedReadOnly("IsPossibleDropTarget", 
                typeof(bool), 
                typeof(TreeViewDropHighlighter), 
                new FrameworkPropertyMetadata(null, CalculateIsPossibleDropTarget));




        public static readonly DependencyProperty IsPossibleDropTargetProperty =
                IsPossibleDropTargetKey.DependencyProperty;

        public static bool GetIsPossibleDropTarget(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsPossibleDropTargetProperty);
        }

        /// <summary>
        /// This coerce callback ignores the incoming value. It returns true only for the recorded
        /// item while a drop is possible, and every other item reads false.
        /// </summary>
        private static object CalculateIsPossibleDropTarget(DependencyObject item, object value)
        {
            if (item == _currentItem && _dropPossible)
                return true;

            return false;
        }

        /// <summary>
        /// handledEventsToo is true, so an item is tracked even when another handler has already
        /// marked the event handled. Enter and over share one handler; leave and drop share the
        /// other.
        /// </summary>
        static TreeViewDropHighlighter()
        {
            EventManager.RegisterClassHandler(typeof(TreeViewItem), UIElement.PreviewDragEnterEvent,
                                               new DragEventHandler(OnDragEvent), true);
            EventManager.RegisterClassHandler(typeof(TreeViewItem), UIElement.PreviewDragLeaveEvent,
                                               new DragEventHandler(OnDragLeave), true);
            EventManager.RegisterClassHandler(typeof(TreeViewItem), UIElement.PreviewDragOverEvent,
                                               new DragEventHandler(OnDragEvent), true);
            EventManager.RegisterClassHandler(typeof(TreeViewItem), UIElement.PreviewDropEvent,
                                               new DragEventHandler(OnDragLeave), true);
        }

        /// <summary>
        /// Clears the previous item first so it falls back to false, then records the sender.
        /// Preview events tunnel from the root downward, so nested items each run this in turn and
        /// the innermost one ends up current.
        /// </summary>
        private static void OnDragEvent(object sender, DragEventArgs args)
        {
            lock (IsPossibleDropTargetProperty)
            {
                _dropPossible = false;
                if (_currentItem != null)
                {
                    TreeViewItem oldItem = _currentItem;
                    _currentItem = null;
                    oldItem.InvalidateProperty(IsPossibleDropTargetProperty);
                }

                // For example, with Effects = Move the sender reads true. With None it is still
                // recorded but reads false.
                if (args.Effects != DragDropEffects.None)
                    _dropPossible = true;

                TreeViewItem item = sender as TreeViewItem;
                if (item != null)
                {
                    _currentItem = item;
                    _currentItem.InvalidateProperty(IsPossibleDropTargetProperty);
                }
            }
        }

        /// <summary>
        /// Leaves the sender recorded but with the flag false. After a leave or a drop, no item
        /// reads true until the next enter or over event.
        /// </summary>
        private static void OnDragLeave(object sender, DragEventArgs args)
        {
            lock (IsPossibleDropTargetProperty)
            {
                _dropPossible = false;
                if (_currentItem != null)
                {
                    TreeViewItem oldItem = _currentItem;
                    _currentItem = null;
                    oldItem.InvalidateProperty(IsPossibleDropTargetProperty);
                }

                TreeViewItem item = sender as TreeViewItem;
                if (item != null)
                {
                    _currentItem = item;
                    item.InvalidateProperty(IsPossibleDropTargetProperty);
                }
            }
        }
    }
}
