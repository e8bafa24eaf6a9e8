/*
 * Shows tile compositions as a list with three preview images each, and reports user actions on
 * them through events. Sizing values go into the control's resource dictionary under fixed keys,
 * so they can be set before the items exist. A caller that regenerates previews first calls
 * SetVisibleProgressBar with the item count. It then calls UpdateItem once per composition. Both
 * methods briefly pump the dispatcher so the progress bar and thumbnails repaint during the work.
 * Clicking an item selects it exclusively and records its composition, which the properties menu
 * command and double-click use later.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Framework;
using Priteza.Framework.Edition;
using Priteza.Framework.Skin;
using Priteza.Framework.Util;
using Priteza.Utils.WPF;
using MessageBox = System.Windows.MessageBox;
using UserControl = System.Windows.Controls.UserControl;

namespace WPFControls.TileComposition
{
    /// <summary>
    /// Interaction logic for TileCompositionListView.xaml
    /// </summary>
    public partial class TileCompositionListView : UserControl
    {
        /// <summary>
        /// The default of 300 gives a 900 item size in the constructor. SetItemSize recomputes it.
        /// </summary>
        public double ImageSize { get; private set; } = 300;
        /// <summary>
        /// Starts empty and is replaced wholesale by Fill. The other methods always work on the
        /// current instance.
        /// </summary>
        ObservableCollection<TileCompositionListViewtem> m_compositionsToShow = new ObservableCollection<TileCompositionListViewtem>();

        public TileCompositionListView()
        {
            InitializeComponent();
            // Removing the key before adding it replaces any value already stored under it,
            // including one the XAML may define.
            Resources.Remove("m_imageSize");
            Resources.Add("m_imageSize", ImageSize);

            Resources.Remove("m_itemSize");
            Resources.Add("m_itemSize", ImageSize * 3);

            Resources.Remove("m_imageSizeGrid");
            Resources.Add("m_imageSizeGrid", new GridLength(ImageSize));
            // Localized strings are republished whenever an edition loads, so the
            // "RegeneratePreviews" resource follows the active edition.
            Get.EditionManager.EditionLoadedEvent += OnEditionManager_EditionLoadedEvent;
            InitStringResources();
        }

        void OnEditionManager_EditionLoadedEvent()
        {
            InitStringResources();
        }

        void InitStringResources()
        {
            Resources.Remove("RegeneratePreviews");
            Resources.Add("RegeneratePreviews", FrameworkStrings.REGENERATE_PREVIEW);
        }

        /// <summary>
        /// The item height is size divided by the DPI compensation factor, minus 20 and the
        /// vertical scroll bar width, capped at 1200, with each image taking a third. With a factor
        /// of 1 and a 17-unit scroll bar, 1000 gives 963 and images of 321. A large size stops at
        /// 1200 and 400.
        /// </summary>
        public void SetItemSize(int size)
        {
            double size2 = size / DpiCompensateHelper.CompensateDpi(1d);
            double previewHeight = size2;
            previewHeight -= (20 + SystemParameters.VerticalScrollBarWidth);
            if (previewHeight > 1200)
            {
                previewHeight = 1200;
            }

            ImageSize = previewHeight / 3;
            Resources.Remove("m_imageSize");
            Resources.Add("m_imageSize", previewHeight / 3);

            Resources.Remove("m_itemSize");
            Resources.Add("m_itemSize", previewHeight);

            Resources.Remove("m_imageSizeGrid");
            Resources.Add("m_imageSizeGrid", new GridLength(previewHeight / 3));
        }

        public void UpdateItem(string compositionName, List<System.Drawing.Image> images)
        {
            // Every item with this name is updated, including duplicates. The changes are
            // marshalled onto the control's dispatcher thread with Invoke.
            foreach (var item in m_compositionsToShow)
            {
                if (item.Name == compositionName)
                {
                    Dispatcher.Invoke(new Action(() =>
                    {
                        item.RegeneratePreview = false;
                        item.SetImages(images);
                        // Each matched item advances the bar by one toward the Maximum set in
                        // SetVisibleProgressBar.
                        m_progress.Value++;
                    }));
                }
            }

            // Runs a nested dispatcher frame that ends once a Background-priority callback runs.
            // Queued work of higher priority, such as layout and rendering, is processed before
            // the method returns.
            DispatcherFrame frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background,
                new DispatcherOperationCallback(delegate(object parameter)
                {
                    (parameter as DispatcherFrame).Continue = false;
                    return null;
                }), frame);
            Dispatcher.PushFrame(frame);
        }

        public ObservableCollection<TileCompositionListViewtem> CompositionsToShow
        {
            get { return m_compositionsToShow; }
        }

        public void Fill(ObservableCollection<TileCompositionListViewtem> items)
        {
            // The ListView is rebound to the new collection. After that, selection, regeneration
            // flags and UpdateItem all act on the new items.
            m_compositionsToShow = items;
            m_listViewMain.ItemsSource = m_compositionsToShow;
        }

        /// <summary>
        /// Resets the bar to zero with count as its maximum, then pumps the dispatcher the same way
        /// as UpdateItem so the change shows immediately.
        /// </summary>
        public void SetVisibleProgressBar(bool v, int count)
        {
            m_progress.Visibility = v ? Visibility.Visible : Visibility.Collapsed;
            m_progress.Maximum = count;
            m_progress.Value = 0;
            DispatcherFrame frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background,
                new DispatcherOperationCallback(delegate (object parameter) {
                    (parameter as DispatcherFrame).Continue = false;
                    return null;
                }), frame);
            Dispatcher.PushFrame(frame); 
        }

        public delegate void RegenerateCompositionPreviewHandler(TilingComposition composition);
        public event RegenerateCompositionPreviewHandler RegenerateCompositionPreview;

        /// <summary>
        /// The clicked element's DataContext must be a list item; any other click raises nothing.
        /// </summary>
        private void OnActionBorder_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is FrameworkElement element)
            {
                if (element.DataContext is TileCompositionListViewtem item)
                {
                    RegenerateCompositionPreview?.Invoke(item.Composition);
                }
            }
        }

        /// <summary>
        /// Marks every current item for regeneration; UpdateItem clears the flag again as its
        /// images arrive.
        /// </summary>
        public void SetNeedUpdateImage()
        {
            foreach(TileCompositionListViewtem item in m_compositionsToShow)
            {
                item.RegeneratePreview = true;
            }
        }

        public TilingComposition SelectedComposition { get; private set; }

        public event System.EventHandler CompositionDoubleClock;

        /// <summary>
        /// All items are deselected before the clicked one is selected, so at most one is selected.
        /// If the sender has no item as DataContext, everything ends deselected and
        /// SelectedComposition keeps its previous value.
        /// </summary>
        private void SourceBorder_MouseDown(object sender, MouseButtonEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            foreach (var tileItem in m_compositionsToShow)
            {
                tileItem.IsSelected = false;
            }

            if (element?.DataContext is TileCompositionListViewtem item)
            {
                item.IsSelected = true;
                SelectedComposition = item.Composition;
            }


            // On a double click, the selection above has already been updated by the time the
            // event fires.
            if (e.ClickCount == 2)
            {
                CompositionDoubleClock?.Invoke(sender, new System.EventArgs());
            }
        }

        public delegate void OpenCompositionPropertiesHandler(TilingComposition composition);
        public event OpenCompositionPropertiesHandler OpenCompositionProperties;
        /// <summary>
        /// Acts on the most recent selection. Nothing happens if no item has been clicked yet.
        /// </summary>
        private void OnMenuItemProperties_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedComposition != null)
            {
                OpenCompositionProperties?.Invoke(SelectedComposition);
            }
        }

        /// <summary>
        /// Does nothing when the list is empty.
        /// </summary>
        public void ScrollToTop()
        {
            if (m_listViewMain.Items != null && m_listViewMain.Items.Count > 0)
            {
                m_listViewMain.ScrollIntoView(m_listViewMain.Items[0]);
            }
        }
    }
}
