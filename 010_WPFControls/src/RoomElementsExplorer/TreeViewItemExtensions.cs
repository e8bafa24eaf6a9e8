/*
 * Computes how deeply a TreeViewItem is nested by walking up the visual tree past intermediate
 * elements until a TreeViewItem or the TreeView is reached.
 */
using System.Windows.Controls;
using System.Windows.Media;

namespace WPFControls.RoomElementsExplorer
{
    public static class TreeViewItemExtensions
    {
        public static int GetDepth(this TreeViewItem item)
        {
            TreeViewItem parent;
            // The while returns on its first pass, so it acts as an if. A top-level item gives 0,
            // its child 1, and a grandchild 2.
            while ((parent = GetParent(item)) != null)
                return GetDepth(parent) + 1;
            return 0;
        }

        private static TreeViewItem GetParent(TreeViewItem item)
        {
            var parent = VisualTreeHelper.GetParent(item);

            // Stops at the first TreeViewItem or TreeView. Reaching the TreeView yields null,
            // which ends the recursion.
            while (!(parent is TreeViewItem || parent is TreeView))
                parent = VisualTreeHelper.GetParent(parent);

            return parent as TreeViewItem;
        }
    }
}
