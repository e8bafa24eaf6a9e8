/*
 * A WPF user control that lists the object parts of an EditableSaniObject, with search filtering,
 * optional grouping by material, expanding and collapsing of groups, and selection reported
 * through OnSelectedObjectPartsChanged. Fill builds one item per part, puts them behind a
 * CollectionViewSource whose View is the ListView's source, and starts a background thread that
 * builds preview images one at a time on the UI thread. Clear, or a later Fill, ends that thread
 * through a shared flag and the thread field, which the thread checks before each item. Refresh
 * and UpdateItems bring existing items in line with removed parts, light effects and new previews.
 * SetSelectedItem and Refresh set a flag that stops their own selection changes from raising the
 * selection event. Strings and icons are reloaded when the edition loads or the skin theme
 * changes.
 */
namespace WPFControls.Sanitary.SaniObjectPartsListView
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Drawing.Imaging;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Media;
    using Priteza.Datamodel.Sani;
    using Priteza.Datamodel.Priteza.Datamodel.Sani;
    using Priteza.Framework;
    using Priteza.Framework.Events;
    using Priteza.Utils.WPF;

    /// <summary>
    /// Interaction logic for ObjectPartsListView.xaml
    /// </summary>
    public partial class ObjectPartsListView : UserControl
    {
        #region Custom events 
        public delegate void SelectedObjectPartsChanged(object sender, List<ObjectPartListViewItem> objectPartListViewItems);
        public delegate void Collapsed(object sender);

        public event SelectedObjectPartsChanged OnSelectedObjectPartsChanged;
        public event Collapsed OnCollapsed;
        #endregion
        #region Variables
        /// <summary>
        /// While true, the SelectionChanged handler still scrolls but raises no
        /// OnSelectedObjectPartsChanged. Every place that sets it resets it in a finally block, so
        /// an exception can't leave events switched off.
        /// </summary>
        private bool m_disableCustomSelectionChangedHandler = false;
        /// <summary>
        /// Filtering and grouping are applied to this source's View, not to the collection, and the
        /// View is what the ListView shows.
        /// </summary>
        private CollectionViewSource m_objectPartsListViewCollectionViewSource;
        /// <summary>
        /// Each Fill replaces this with a new collection; Refresh and UpdateItems work on it in
        /// place.
        /// </summary>
        private ObservableCollection<ObjectPartListViewItem> m_objectPartsListViewItemCollection;
        /// <summary>
        /// Fill ignores a call with this same reference, and Clear sets it to null so the next Fill
        /// always rebuilds.
        /// </summary>
        private EditableSaniObject m_editableSaniObject;
        /// <summary>
        /// A new thread is started for each Fill. Earlier threads are never joined; they stop when
        /// they see m_cancelRenderPreview or that this field no longer refers to them.
        /// </summary>
        private Thread m_imageRenderingThread;
        /// <summary>
        /// This flag is shared with the rendering thread. Clear sets it to true and Fill resets it
        /// to false, so a thread from an earlier Fill also checks m_imageRenderingThread to stop
        /// after a new Fill.
        /// </summary>
        private bool m_cancelRenderPreview = false;
        /// <summary>
        /// Used at its default size for the background pass and UpdateItems, and at 200×200 for
        /// tooltips.
        /// </summary>
        private readonly IObjectPartPreviewBuilder m_objectPartPreviewBuilder;
        /// <summary>
        /// Set by the rendering thread only after it has gone through every item in its snapshot
        /// without being cancelled or replaced. The tooltip handler builds large previews only once
        /// this is true.
        /// </summary>
        public bool AreImagePreviewsLoaded = false;

        #region Header string
        private string m_headerLabelContent;
        private string m_groupItemsToolTip;
        private string m_ungroupItemsToolTip;
        private string m_collapseAllTooltip;
        private string m_expandAllTooltip;
        private string m_materialTooltip;
        private string m_polygonsTooltip;
        private string m_objectPartName;

        #endregion Header string
        #endregion Variables
        #region Properties
        /// <summary>
        /// The filtered and grouped view; it can be null until a Source is assigned.
        /// SetSelectedItem searches this, so parts hidden by the search text can't be selected
        /// through it.
        /// </summary>
        public ICollectionView ObjectPartsCollection => m_objectPartsListViewCollectionViewSource.View;
        /// <summary>
        /// Each text property below raises PropertyChanged on every set, with no equality check.
        /// </summary>
        public string HeaderLabelContent
        {
            get => m_headerLabelContent;

            set
            {
                m_headerLabelContent = value;
                OnPropertyChanged();
            }
        }

        public string GroupItemsTooltip
        {
            get => m_groupItemsToolTip;

            set
            {
                m_groupItemsToolTip = value;
                OnPropertyChanged();
            }
        }

        public string UngroupItemsTooltip
        {
            get => m_ungroupItemsToolTip;

            set
            {
                m_ungroupItemsToolTip = value;
                OnPropertyChanged();
            }
        }

        public string CollapseAllTooltip
        {
            get => m_collapseAllTooltip;

            set
            {
                m_collapseAllTooltip = value;
                OnPropertyChanged();
            }
        }

        public string ExpandAllTooltip
        {
            get => m_expandAllTooltip;

            set
            {
                m_expandAllTooltip = value;
                OnPropertyChanged();
            }
        }

        public string MaterialTooltip
        {
            get => m_materialTooltip;

            set
            {
                m_materialTooltip = value;
                OnPropertyChanged();
            }
        }

        public string PolygonsTooltip
        {
            get => m_polygonsTooltip;

            set
            {
                m_polygonsTooltip = value;
                OnPropertyChanged();
            }
        }

        public string ObjectPartName
        {
            get => m_objectPartName;

            set
            {
                m_objectPartName = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// These two brushes are swapped onto the group button to show the action its next click
        /// performs. They are rebuilt on each skin theme change.
        /// </summary>
        public ImageBrush GroupItemsImageSource { get; set; }
        public ImageBrush UnGroupItemsImageSource { get; set; }
        #endregion Properties

        #region Constructor
        /// <summary>
        /// Subscribes to the edition and skin events so that later changes to strings and icons
        /// reach the control. It creates the CollectionViewSource up front so that Clear and the
        /// property getter have an object to work on before any Fill.
        /// </summary>
        public ObjectPartsListView(IObjectPartPreviewBuilder objectPartPreviewBuilder)
        {
            m_objectPartPreviewBuilder = objectPartPreviewBuilder;
            m_objectPartsListViewCollectionViewSource = new CollectionViewSource();
            OnSelectedObjectPartsChanged += OnSelectedObjectPartsChanged;
            OnCollapsed += OnCollapsed;

            InitializeStringResources();
            InitializeComponent();

            Get.EditionManager.EditionLoadedEvent += EditionManagerOnEditionLoadedEvent;
            Get.SkinManager.SkinThemeChanged += OnSkinManager_SkinThemeChanged;
            InitSkinResources();

            this.m_searchTextBlock.Text = FrameworkStrings.SEARCH;
        }
        #endregion Constructor

        private void OnSkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            InitSkinResources();
        }

        /// <summary>
        /// Reloads every button icon at size 32. The group button is always given the group icon
        /// and group tooltip here, whatever its checked state.
        /// </summary>
        private void InitSkinResources()
        {
            this.m_buttonClose.Background = new ImageBrush(Get.SkinManager.GetIconById(@"Menu\closeProgram.ico", 32).ToImageSource());
            this.m_buttonCollapseAll.Background = new ImageBrush(Get.SkinManager.GetIconById(@"Main\collapseAll.ico", 32).ToImageSource());
            this.m_buttonExpandAll.Background = new ImageBrush(Get.SkinManager.GetIconById(@"Main\expandAll.ico", 32).ToImageSource());
            GroupItemsImageSource = new ImageBrush(Get.SkinManager.GetIconById(@"Menu\Group_Big.ico", 32).ToImageSource());
            UnGroupItemsImageSource = new ImageBrush(Get.SkinManager.GetIconById(@"Menu\Ungroup_Big.ico", 32).ToImageSource());
            this.m_buttonGroupUngroup.Background = GroupItemsImageSource;
            this.m_buttonGroupUngroup.ToolTip = this.GroupItemsTooltip;
        }

        #region Event handling
        private void EditionManagerOnEditionLoadedEvent()
        {
            InitializeStringResources();
            this.m_searchTextBlock.Text = FrameworkStrings.SEARCH;
        }
        private void InitializeStringResources()
        {
            HeaderLabelContent = FrameworkStrings.OBJECT_PARTS_LIST_VIEW_HEADER;
            GroupItemsTooltip = FrameworkStrings.GROUP_ITEMS;
            UngroupItemsTooltip = FrameworkStrings.UNGROUP_ITEMS;
            CollapseAllTooltip = FrameworkStrings.COLLAPSE_ALL;
            ExpandAllTooltip = FrameworkStrings.EXPAND_ALL;
            MaterialTooltip = FrameworkStrings.MATERIAL;
            PolygonsTooltip = FrameworkStrings.POLYGONS;
            ObjectPartName = FrameworkStrings.NAME;
        }

        /// <summary>
        /// Scrolls to the selected item even while events are suppressed, then reports the whole
        /// current selection as a new list of items.
        /// </summary>
        protected void OnSaniObjectPartsListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var listView = sender as ListView;
            if (listView == null)
            {
                return;
            }

            m_saniObjectPartsListView.ScrollIntoView(listView.SelectedItem);

            if (m_disableCustomSelectionChangedHandler)
            {
                return;
            }

            if (OnSelectedObjectPartsChanged != null)
            {
                OnSelectedObjectPartsChanged.Invoke(this, listView.SelectedItems.Cast<ObjectPartListViewItem>().ToList());
            }
        }

        private void OnButtonCollapseAll_Click(object sender, RoutedEventArgs e)
        {
            // Closes every Expander found anywhere in the ListView's visual tree. ToList takes the
            // full list before any of them is changed.
            var expanderList = FindVisualChildren<Expander>(m_saniObjectPartsListView).ToList();
            foreach (var expander in expanderList)
            {
                expander.IsExpanded = false;
            }
        }

        private void OnButtonExpandAll_Click(object sender, RoutedEventArgs e)
        {
            var expanderList = FindVisualChildren<Expander>(m_saniObjectPartsListView).ToList();
            foreach (var expander in expanderList)
            {
                expander.IsExpanded = true;
            }
        }

        /// <summary>
        /// Raises OnCollapsed before emptying the selection. The clearing goes through the
        /// SelectionChanged handler like any other change.
        /// </summary>
        private void OnButtonClose_Click(object sender, RoutedEventArgs e)
        {
            if (OnCollapsed != null)
            {
                OnCollapsed.Invoke(this);
            }

            ClearSelectedItems();
        }

        /// <summary>
        /// Checked groups the view by ObjectPart.SaniMaterial through
        /// GetIDFromSaniMaterialConverter; unchecked leaves no grouping. Existing groups are always
        /// cleared first, so grouping is never added twice. A null IsChecked changes nothing.
        /// </summary>
        private void OnButtonGroupUngroup_Click(object sender, RoutedEventArgs e)
        {
            if (m_buttonGroupUngroup.IsChecked.HasValue)
            {
                m_objectPartsListViewCollectionViewSource.View.GroupDescriptions.Clear();
                if (m_buttonGroupUngroup.IsChecked.Value)
                {
                    PropertyGroupDescription groupDescription = new PropertyGroupDescription("ObjectPart.SaniMaterial", new GetIDFromSaniMaterialConverter());
                    m_objectPartsListViewCollectionViewSource.View.GroupDescriptions.Add(groupDescription);
                    this.m_buttonGroupUngroup.Background = UnGroupItemsImageSource;
                    this.m_buttonGroupUngroup.ToolTip = this.UngroupItemsTooltip;
                }
                else
                {
                    this.m_buttonGroupUngroup.Background = GroupItemsImageSource;
                    this.m_buttonGroupUngroup.ToolTip = this.GroupItemsTooltip;
                }

                m_objectPartsListViewCollectionViewSource.View.Refresh();
            }
        }

        /// <summary>
        /// Until the background pass has finished, the item keeps whatever image it already has.
        /// After that, every tooltip opening rebuilds the preview at 200×200 and overwrites the
        /// item's ObjectImageSource.
        /// </summary>
        private void ImagePreview_OnToolTipOpening(object sender, ToolTipEventArgs e)
        {
            var image = sender as Image;
            if (image != null)
            {
                if (AreImagePreviewsLoaded)
                {
                    var objectPartListViewItem = image.DataContext as ObjectPartListViewItem;
                    if (objectPartListViewItem != null)
                    {
                        objectPartListViewItem.ObjectImageSource = m_objectPartPreviewBuilder.Build(objectPartListViewItem.ObjectPart, new System.Drawing.Size(200, 200));
                    }
                }
            }
        }
        #endregion
        #region Public methods
        /// <summary>
        /// Returns without doing anything for null or for the object already shown. Otherwise it
        /// calls Clear first, which stops the previous rendering thread and unchecks the group
        /// button, and then builds one item per part in the order of ObjectParts.
        /// </summary>
        public void Fill(EditableSaniObject editableSaniObject)
        {
            if (editableSaniObject != null && editableSaniObject != m_editableSaniObject)
            {
                Clear();
                m_editableSaniObject = editableSaniObject;
                m_objectPartsListViewItemCollection = new ObservableCollection<ObjectPartListViewItem>();
                foreach (var objectPart in editableSaniObject.ObjectParts)
                {
                    var objectPartListViewItem = new ObjectPartListViewItem(objectPart);
                    m_objectPartsListViewItemCollection.Add(objectPartListViewItem);
                }

                m_objectPartsListViewCollectionViewSource.Source = m_objectPartsListViewItemCollection;
                // The filter reads m_textBoxSearch each time the view is refreshed, so typing in
                // the box re-filters the list.
                m_objectPartsListViewCollectionViewSource.Filter += ObjectPartsListViewCollectionFilter;

                if (m_buttonGroupUngroup.IsChecked.HasValue)
                {
                    if (m_buttonGroupUngroup.IsChecked.Value)
                    {
                        var groupDescription = new PropertyGroupDescription("ObjectPart.SaniMaterial", new GetIDFromSaniMaterialConverter());
                        m_objectPartsListViewCollectionViewSource.View.GroupDescriptions.Clear();
                        m_objectPartsListViewCollectionViewSource.View.GroupDescriptions.Add(groupDescription);
                    }
                }

                m_objectPartsListViewCollectionViewSource.View.Refresh();

                m_saniObjectPartsListView.ItemsSource = m_objectPartsListViewCollectionViewSource.View;
                m_cancelRenderPreview = false;
                m_imageRenderingThread = new Thread(RenderPreviewInSeparateThread);
                // As a background thread it does not keep the process alive while previews are
                // still being built.
                m_imageRenderingThread.IsBackground = true;
                m_imageRenderingThread.Start();
            }
        }

        /// <summary>
        /// Empties the old collection in place before swapping in a new empty one. It also unchecks
        /// the group button and restores its group icon and tooltip. Setting IsChecked from code
        /// does not raise the button's Click handler.
        /// </summary>
        public void Clear()
        {
            AreImagePreviewsLoaded = false;
            m_editableSaniObject = null;
            m_objectPartsListViewItemCollection?.Clear();
            StopRenderingThread();

            if (m_objectPartsListViewCollectionViewSource != null)
            {
                m_objectPartsListViewCollectionViewSource.Source = new ObservableCollection<ObjectPartListViewItem>();
            }

            m_buttonGroupUngroup.IsChecked = false;
            m_buttonGroupUngroup.Background = GroupItemsImageSource;
            m_buttonGroupUngroup.ToolTip = GroupItemsTooltip;
        }

        /// <summary>
        /// Matches items to parts by ObjectPartID, not by reference. It first drops the items of
        /// parts listed in RemovedObjectParts, then sets HasLight on each remaining item when its
        /// part's SaniEffect is a Light effect. Without a prior Fill it does nothing.
        /// </summary>
        public void Refresh()
        {
            if (m_editableSaniObject != null)
            {
                if (m_objectPartsListViewItemCollection != null)
                {
                    try
                    {
                        // to prevent several triggered events during a single refresh event
                        m_disableCustomSelectionChangedHandler = true;
                        // Removing an item that is selected changes the selection. With the flag
                        // set, that raises no OnSelectedObjectPartsChanged.
                        foreach (var part in m_editableSaniObject.RemovedObjectParts)
                        {
                            var objectToRemove = m_objectPartsListViewItemCollection.FirstOrDefault(o => o.ObjectPart.ObjectPartID == part.ObjectPartID);
                            if (objectToRemove != null)
                            {
                                m_objectPartsListViewItemCollection.Remove(objectToRemove);
                            }
                        }
                    }
                    finally
                    {
                        m_disableCustomSelectionChangedHandler = false;
                    }

                    foreach (var objectPart in m_editableSaniObject.ObjectParts)
                    {
                        var item = m_objectPartsListViewItemCollection.FirstOrDefault(o => o.ObjectPart.ObjectPartID == objectPart.ObjectPartID);
                        if (item != null)
                        {
                            item.HasLight = objectPart.SaniEffect != null && objectPart.SaniEffect.EffectType == SaniEffectTypes.Light;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the preview of each item whose part ID matches a part in the list, using the
        /// passed part rather than the item's own. An empty list returns at once. A non-empty call
        /// needs a prior Fill, because the loop reads the item collection. With 100 items and 3
        /// parts this makes 300 ID comparisons.
        /// </summary>
        public void UpdateItems(List<ObjectPart> objectParts)
        {
            if (objectParts.Count == 0)
            {
                return;
            }

            foreach (var item in m_objectPartsListViewItemCollection)
            {
                foreach (var objectPart in objectParts)
                {
                    if (item.ObjectPart.ObjectPartID == objectPart.ObjectPartID)
                    {
                        item.ObjectImageSource = m_objectPartPreviewBuilder.Build(objectPart);
                    }
                }
            }
        }
        #endregion Public methods

        #region Helper methods
        /// <summary>
        /// A lazy depth-first walk: each child is yielded if it is a T and is followed by its own
        /// subtree. When a T sits inside another T, the outer one comes first. A null start yields
        /// nothing.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                    {
                        yield return (T)child;
                    }

                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }

        /// <summary>
        /// Looks for the part by ID in the filtered view; if the part is not there, the selection
        /// is left as it is. In Single mode it replaces the selection unless that part is already
        /// selected. In other modes it adds the item when no selected item has the same ID. Either
        /// way it then scrolls to the first selected item.
        /// </summary>
        public void SetSelectedItem(ObjectPart partToSelect)
        {
            if (partToSelect != null)
            {
                if (ObjectPartsCollection != null)
                {
                    try
                    {
                        // to prevent several triggered events during a single refresh event
                        m_disableCustomSelectionChangedHandler = true;
                        var itemToAdd = ObjectPartsCollection.Cast<ObjectPartListViewItem>().FirstOrDefault(i => i.ObjectPart.ObjectPartID == partToSelect.ObjectPartID);
                        if (itemToAdd != null)
                        {
                            if (m_saniObjectPartsListView.SelectionMode == SelectionMode.Single)
                            {
                                var selectedItem = m_saniObjectPartsListView.SelectedItem as ObjectPartListViewItem;
                                // For example, with the item of ID 7 selected and part 5 requested
                                // this is true and 5 becomes selected. With part 7 requested it is
                                // false, so nothing is reassigned.
                                var correctSelect = (selectedItem == null) || ((selectedItem != null) && (selectedItem.ObjectPart.ObjectPartID != partToSelect.ObjectPartID));
                                if (correctSelect)
                                {
                                    m_saniObjectPartsListView.SelectedItem = itemToAdd;
                                }
                            }
                            else if (m_saniObjectPartsListView.SelectedItems.Cast<ObjectPartListViewItem>().All(o => o.ObjectPart.ObjectPartID != itemToAdd.ObjectPart.ObjectPartID))
                            {
                                m_saniObjectPartsListView.SelectedItems.Add(itemToAdd);
                            }
                        }
                        if (m_saniObjectPartsListView.SelectedItems.Count > 0)
                            m_saniObjectPartsListView.ScrollIntoView(m_saniObjectPartsListView.SelectedItems[0]);
                    }
                    finally
                    {
                        m_disableCustomSelectionChangedHandler = false;
                    }
                }
            }
        }

        /// <summary>
        /// Extended mode empties SelectedItems, and other modes set SelectedIndex to -1. Events are
        /// not suppressed here, so listeners receive an empty list if something was selected.
        /// </summary>
        public void ClearSelectedItems()
        {
            if (m_saniObjectPartsListView.SelectionMode == SelectionMode.Extended)
            {
                m_saniObjectPartsListView.SelectedItems.Clear();
            }
            else
            {
                m_saniObjectPartsListView.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Returns a new list, so a caller changing it does not touch the ListView's selection.
        /// </summary>
        public List<ObjectPartListViewItem> GetSelectedItems()
        {
            return m_saniObjectPartsListView.SelectedItems.Cast<ObjectPartListViewItem>().ToList();
        }

        public void EnableMultiselection()
        {
            m_saniObjectPartsListView.SelectionMode = SelectionMode.Extended;
        }

        public void DisableMultiselection()
        {
            m_saniObjectPartsListView.SelectionMode = SelectionMode.Single;
        }

        /// <summary>
        /// An empty search accepts every item. Otherwise both sides are upper-cased for a
        /// case-insensitive substring match, so "val" matches a part named "Drain Valve". Items of
        /// any other type leave Accepted as it was.
        /// </summary>
        private void ObjectPartsListViewCollectionFilter(object item, FilterEventArgs e)
        {
            if (string.IsNullOrEmpty(m_textBoxSearch.Text))
            {
                e.Accepted = true;
                return;
            }

            var i = e.Item as ObjectPartListViewItem;
            if (i != null)
            {
                e.Accepted = i.ObjectPart.Name.ToUpper().Contains(m_textBoxSearch.Text.ToUpper());
            }
        }

        /// <summary>
        /// Takes a snapshot of the filtered view, so only items that pass the search at that moment
        /// get previews. Each preview is built on the UI thread through Dispatcher.Invoke, with a 5
        /// ms pause between items so the UI can handle input in between. For 40 items the sleeps
        /// alone come to 50 + 40×5 = 250 ms.
        /// </summary>
        private void RenderPreviewInSeparateThread()
        {
            // This way to resolve problem with slow opening of wide obj. list (when user opened list immediately after objects list has been rendered)
            if (m_cancelRenderPreview)
            {
                return;
            }

            Thread.Sleep(50);

            List<ObjectPartListViewItem> filteredCollection = null;

            // The view belongs to the UI thread, so it is enumerated there. The copied list is
            // then walked from this thread.
            this.Dispatcher.Invoke(() =>
            {
                if (m_objectPartsListViewCollectionViewSource.View != null)
                {
                    filteredCollection = m_objectPartsListViewCollectionViewSource.View.Cast<ObjectPartListViewItem>().ToList();
                }
            });

            if (filteredCollection != null)
            {
                if (!AreImagePreviewsLoaded)
                {
                    foreach (var ObjectPartListViewItem in filteredCollection)
                    {
                        // Checked before each item. Clear sets the flag and a newer Fill points
                        // the field at another thread, and either one ends this pass early without
                        // marking previews as loaded.
                        if (m_cancelRenderPreview || m_imageRenderingThread != Thread.CurrentThread)
                        {
                            return;
                        }

                        this.Dispatcher.Invoke(() =>
                        {
                            ObjectPartListViewItem.ObjectImageSource = m_objectPartPreviewBuilder.Build(ObjectPartListViewItem.ObjectPart);
                        });
                        Thread.Sleep(5);
                    }

                    // Only the thread that is still current marks the previews as loaded, so a
                    // replaced pass that finishes late can't set the flag for the new object.
                    if (m_imageRenderingThread == Thread.CurrentThread)
                    {
                        AreImagePreviewsLoaded = true;
                    }
                }
            }

        }
        /// <summary>
        /// Only raises the flag and does not wait. A running pass may still finish the preview it
        /// is building after Clear returns.
        /// </summary>
        private void StopRenderingThread()
        {
            m_cancelRenderPreview = true;
        }
        #endregion Helper methods

        #region PropertyChanged event

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Same pattern as the item class: the caller's member name becomes the property name
        /// reported.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region Search

        /// <summary>
        /// Swaps the placeholder text for the search box and focuses it. Marking the event handled
        /// keeps the click from going any further.
        /// </summary>
        private void OnSearchBorder_MouseDown(object sender, MouseButtonEventArgs e)
        {
            m_searchTextBlock.Visibility = Visibility.Collapsed;
            m_textBoxSearch.Visibility = Visibility.Visible;
            m_textBoxSearch.Focus();
            e.Handled = true;
        }

        /// <summary>
        /// Each change to the text re-runs the filter over every item in the collection.
        /// </summary>
        private void OnTextBoxSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            m_objectPartsListViewCollectionViewSource.View.Refresh();
        }

        /// <summary>
        /// Walks up the chain of logical parents from the click source. It returns true on reaching
        /// m_searchBorder and false once there are no more parents.
        /// </summary>
        private bool SearshBorderClick(object originalSource)
        {
            if (originalSource == null)
            {
                return false;
            }

            FrameworkElement frameworkElement = originalSource as FrameworkElement;
            if (originalSource == m_searchBorder)
            {
                return true;
            }

            if (SearshBorderClick(frameworkElement.Parent))
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// This is a preview event, so it sees clicks before the child controls do. A click outside
        /// the search border hides an empty search box and shows the placeholder again, while a
        /// search box with text stays open.
        /// </summary>
        private void UserControl_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (SearshBorderClick(e.OriginalSource as FrameworkElement))
            {
                return;
            }

            if (m_textBoxSearch.Text == string.Empty)
            {
                m_searchTextBlock.Visibility = Visibility.Visible;
                m_textBoxSearch.Visibility = Visibility.Collapsed;
            }
        }
        #endregion Search
    }
}
