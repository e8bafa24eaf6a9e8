/*
 * A list view of the current document's room snapshots. It turns double-clicks, selection changes,
 * and rename and delete requests from the context menu or the Delete key into events that the host
 * handles. The control only reports these actions and does not change snapshots itself. Its
 * context-menu headers are translated on the first visibility change, and again after an edition
 * load clears the flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using Priteza.Datamodel.Document.Variations;
using Priteza.Framework;
using Priteza.Framework.UI;
using System.Windows.Media;

namespace WPFControls.VariationsWindow
{
    public partial class ProjectVariationsControl : UserControl
    {
        /// <summary>
        /// Lets TranslateIfNecessary set the headers once per edition load. An edition load resets
        /// the flag to false.
        /// </summary>
        bool m_isTranslated;

        public ProjectVariationsControl()
        {
            InitializeComponent();
            // High-quality scaling smooths the snapshot images the list draws at reduced size.
            RenderOptions.SetBitmapScalingMode(m_listViewSnapshots, BitmapScalingMode.HighQuality);
            Get.EditionManager.EditionLoadedEvent += OnEditionManager_EditionLoadedEvent;
        }

        void OnEditionManager_EditionLoadedEvent()
        {
            m_isTranslated = false;
        }

        /// <summary>
        /// Null when no document is open; UpdateDataContext then sets the list's DataContext to
        /// null, which empties it.
        /// </summary>
        VariationsManager VariationsManager => Get.Document?.VariationsManager;

        public delegate void ItemDoubleClickedHandler(RoomSnapshot snapshot);

        public event ItemDoubleClickedHandler ItemDoubleClicked;

        void OnListView_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            RoomSnapshot snapshot = m_listViewSnapshots.SelectedItem as RoomSnapshot;
            // Ignored when nothing is selected or the selected item is not a RoomSnapshot.
            if (snapshot != null && ItemDoubleClicked != null)
                ItemDoubleClicked(snapshot);
        }

        public void UpdateDataContext()
        {
            // The list shows the collection that was current at the last call, so the host must
            // call this again after the document changes.
            m_listViewSnapshots.DataContext = VariationsManager?.RoomSnapshots;
        }

        public void SetSelected(RoomSnapshot snapshot)
        {
            m_listViewSnapshots.SelectedItem = snapshot;
            m_listViewSnapshots.ScrollIntoView(snapshot);
        }

        public IEnumerable<RoomSnapshot> GetSelectedItems()
        {
            // Cast throws InvalidCastException if any selected item is not a RoomSnapshot.
            return m_listViewSnapshots.SelectedItems.Cast<RoomSnapshot>();
        }

        public void RenameSnapshot()
        {
        }

        public void UpdateBinding()
        {

        }

        public delegate void SelectionChangedHandler(RoomSnapshot snapshot);

        public event SelectionChangedHandler SelectionChanged;

        void OnListViewSnapshots_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Passes null when the selection is cleared, so handlers must accept null.
            RoomSnapshot snapshot = m_listViewSnapshots.SelectedItem as RoomSnapshot;
            if (SelectionChanged != null)
                SelectionChanged(snapshot);
        }

        private void ContextMenu_Opened(object sender, System.Windows.RoutedEventArgs e)
        {
            var list = GetSelectedItems();
            // Rename and Delete are enabled only with exactly one selected item: selecting two
            // items disables both, and selecting none does too.
            m_menuItemDelete.IsEnabled = m_menuItemRename.IsEnabled = list.Count() == 1;
        }

        public delegate void OnRenameSnapshotHandler();

        public event OnRenameSnapshotHandler OnRenameSnapshot;

        void OnMenuItemRename_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (OnRenameSnapshot != null)
                OnRenameSnapshot();

        }

        public delegate void OnDeleteSnapshotHandler();

        public event OnDeleteSnapshotHandler OnDeleteSnapshot;

        void OnMenuItemDelete_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (OnDeleteSnapshot != null)
                OnDeleteSnapshot();
        }

        public void TranslateIfNecessary()
        {
            if (m_isTranslated)
                return;
            // Only the two menu headers are translated here. The flag then blocks repeats until
            // the next edition load.
            m_menuItemDelete.Header = FrameworkStrings.DELETE;
            m_menuItemRename.Header = FrameworkStrings.RENAME;
            m_isTranslated = true;
        }

        private void UserControl_IsVisibleChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            TranslateIfNecessary();
        }

        void OnListView_KeyDown(object sender, KeyEventArgs e)
        {
            // The Delete key raises OnDeleteSnapshot whatever the number of selected items. The
            // context menu's single-item check does not apply here.
            if (e.Key == Key.Delete)
            {
                if (OnDeleteSnapshot != null)
                    OnDeleteSnapshot();
            }
        }
    }
}
