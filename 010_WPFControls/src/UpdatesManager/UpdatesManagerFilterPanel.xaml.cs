/*
 * Filter strip for an updates list, with tab-like bordered labels for page type, a status
 * sub-control, a search box and a sort menu. Every user change ends in NotifyFiltersChanged, which
 * raises FiltersChanged; the host then reads SelectedTabPageType,
 * SelectedDatabaseFilterStatusType, SelectedSortMode and GetSearchText. Counts and Update All
 * state are pushed in from outside, mostly through Dispatcher.Invoke so callers may sit on other
 * threads. Search typing is debounced by a 600 ms timer. UpdateTabPageButtons is the shared
 * routine that resets and re-highlights the tabs after clicks, hovers and mode changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Priteza.Framework;
using Priteza.Framework.Skin;
using Priteza.Utils.WPF;
using Forms = System.Windows.Forms;
using Priteza.Framework.Settings;
using WPFControls.Utils;

namespace WPFControls.UpdatesManager
{
    public partial class UpdatesManagerFilterPanel : UserControl
    {
        /// <summary>
        /// Carries no filter data: sender is this panel and the args are empty, so subscribers must
        /// query the public properties. It is raised again even when a click reselects the current
        /// tab.
        /// </summary>
        public event EventHandler FiltersChanged;
        /// <summary>
        /// Raised from Button_Click, passing the clicked element and its args through unchanged.
        /// </summary>
        public event EventHandler SettingsButtonClick;
        /// <summary>
        /// Raised on mouse down over m_borderUpdateAll, passing the border's sender and mouse args
        /// through.
        /// </summary>
        public event EventHandler UpdateAllButtonClick;

        /// <summary>
        /// Badge width for counts below 100; m_borderCountWidthBig is used from 100 up, so 99 gets
        /// 18 and 100 gets 27.
        /// </summary>
        private const int m_borderCountWidth = 18;
        private const int m_borderCountWidthBig = 27;
        /// <summary>
        /// Used as a one-shot debounce: each keystroke restarts it, and its Tick stops it before
        /// notifying.
        /// </summary>
        private readonly Forms.Timer m_delayedTextChangedTimer;

        /// <summary>
        /// -1 marks that SetUpdateAllCount has not run yet. UpdateTabPageButtons only tests for
        /// non-zero, so -1 still lets the Update All border show.
        /// </summary>
        private int m_currentCountOfUpdates = -1;
        public TabPageTypes SelectedTabPageType { get; private set; }
        public DatabaseFilterStatusTypes SelectedDatabaseFilterStatusType { get; set; }
        public UpdateItemSortModes SelectedSortMode { get; set; }

        public UpdatesManagerFilterPanel()
        {
            InitializeComponent();

            LayoutUtils.CompensateDpiScaling(this, m_grid, false);

            // Initial selection is set directly and raises no FiltersChanged.
            SelectedTabPageType = TabPageTypes.Tile;
            SelectedDatabaseFilterStatusType = DatabaseFilterStatusTypes.Show_all_databases;

            // Count badges stay hidden until SetCountNewUpdates or SetCountTasks supplies numbers.
            this.m_borderTilesCount.Visibility = Visibility.Hidden;
            this.m_borderSanitaryCount.Visibility = Visibility.Hidden;
            this.m_borderMaterialsCount.Visibility = Visibility.Hidden;
            this.m_borderProgramCount.Visibility = Visibility.Hidden;
            this.m_borderTasksCount.Visibility = Visibility.Hidden;

            SelectedSortMode = UpdateItemSortModes.Date;
            UpdateSortLabels();
            // Status choices in the sub-control flow through
            // OnUpdateFiltersControl_FilterSelectionChanged into SelectedDatabaseFilterStatusType
            // and then FiltersChanged.
            m_updateFiltersControl.FilterSelectionChanged += new BrandsUpdateFilterControl.FilterSelectionChangedDelegate(OnUpdateFiltersControl_FilterSelectionChanged);

            // Labels and menu headers are refilled when an edition loads, and also on every render
            // pass in OnRender.
            Get.EditionManager.EditionLoadedEvent += OnEditionManager_EditionLoadedEvent;
            this.InitSkinResources();
            // Theme changes reload the more-options and search icons through InitSkinResources.
            Get.SkinManager.SkinThemeChanged += OnSkinManager_SkinThemeChanged;

            // Created disabled, so it only ticks after OnTextBoxSearch_TextChanged starts it for
            // non-empty text.
            m_delayedTextChangedTimer = new Forms.Timer();
            m_delayedTextChangedTimer.Enabled = false;
            m_delayedTextChangedTimer.Interval = 600;
            m_delayedTextChangedTimer.Tick += OnDelayedTextChangedTimer_Tick;
        }

        public void SetLeftMarginFilterPanel(double margin)
        {
            m_filterPanel.Margin = new Thickness(margin, 0, 0, 0);
        }

        /// <summary>
        /// With true, the status filter is forced to installed without raising FiltersChanged, and
        /// the tiles and sanitary badges and Update All are hidden. With false, only the materials,
        /// program and tasks tabs are made visible again. The forced filter and the hidden badges
        /// stay as they are.
        /// </summary>
        public void SetReadOnlyMode(bool readOnly)
        {
            if (readOnly)
            {
                SelectedDatabaseFilterStatusType = DatabaseFilterStatusTypes.Show_installed;  //readonly mode shows only installed

                this.m_borderTilesCount.Visibility = Visibility.Hidden;
                this.m_borderSanitaryCount.Visibility = Visibility.Hidden;
                this.m_borderUpdateAll.Visibility = Visibility.Hidden;
            }

            this.m_borderMaterials.Visibility = readOnly ? Visibility.Hidden : Visibility.Visible;
            this.m_borderProgram.Visibility = readOnly ? Visibility.Hidden : Visibility.Visible;
            this.m_borderTasks.Visibility = readOnly ? Visibility.Hidden : Visibility.Visible;
        }

        private void OnSkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            this.InitSkinResources();
        }

        private void InitSkinResources()
        {
            this.m_imageShowMore.Source = WpfImageUtils.ToImageSource(Get.SkinManager.GetImageById(@"UpdatesManager\3dots_vertical.png"));
            this.m_imageTextBox.Source = WpfImageUtils.ToImageSource(Get.SkinManager.GetImageById(@"UpdatesManager\Search.png"));
        }

        private void OnEditionManager_EditionLoadedEvent()
        {
            InitStringResources();
        }

        private void InitStringResources()
        {
            m_labelTiles.Content = FrameworkStrings.TILES;
            m_labelSanitary.Content = FrameworkStrings.OBJECTS;
            m_labelMaterials.Content = FrameworkStrings.MATERIALS;
            m_labelProgram.Content = FrameworkStrings.PROGRAM;
            m_labelDownloads.Content = FrameworkStrings.DOWNLOADS;

            // Menu items are matched by Name and get a header built from two localized strings
            // joined by a space. The foreach casts every item to MenuItem, so the menu must hold
            // only MenuItem entries.
            ContextMenu menu = this.FindResource("m_sortContextMenu") as ContextMenu;
            if (menu != null)
            {
                foreach (MenuItem item in menu.Items)
                {
                    if (item.Name == "m_menuItemSortByDate")
                        item.Header = string.Format("{0} {1}", FrameworkStrings.SORT, FrameworkStrings.BY_DATE);
                    else if (item.Name == "m_menuItemSortByName")
                        item.Header = string.Format("{0} {1}", FrameworkStrings.SORT, FrameworkStrings.BY_NAME);
                }
            }
        }

        /// <summary>
        /// Dispatcher.Invoke blocks until the delegate has run on the UI thread, so result is
        /// filled before it is returned. Background callers can therefore read the box.
        /// </summary>
        public string GetSearchText()
        {
            string result = string.Empty;

            this.Dispatcher.Invoke(new Forms::MethodInvoker(
                delegate
                {
                    result = m_textBoxSearch.Text;
                }));

            return result;
        }

        /// <summary>
        /// Setting the text fires OnTextBoxSearch_TextChanged, which sees empty text and raises
        /// FiltersChanged at once.
        /// </summary>
        public void ClearSearchText()
        {
            this.Dispatcher.Invoke(new Forms::MethodInvoker(
                delegate
                {
                    m_textBoxSearch.Text = string.Empty;
                }));
        }

        public void SetFocusToSearchTextBox()
        {
            this.m_textBoxSearch.Focus();
        }

        /// <summary>
        /// Routes a count to the matching setter of the status sub-control. Status values without a
        /// case, such as Show_updates_and_not_installed, are silently ignored.
        /// </summary>
        public void SetUpdateTypeFilterCount(DatabaseFilterStatusTypes statusType, int count)
        {
            this.Dispatcher.Invoke(new Forms::MethodInvoker(
            delegate
            {
                switch (statusType)
                {
                    case DatabaseFilterStatusTypes.Show_all_databases:
                        this.m_updateFiltersControl.SetAllBrandsCount(count);
                        break;
                    case DatabaseFilterStatusTypes.Show_updates:
                        this.m_updateFiltersControl.SetAvailableUpdatesCount(count);
                        break;
                    case DatabaseFilterStatusTypes.Show_not_installed:
                        this.m_updateFiltersControl.SetNotInstalledCount(count);
                        break;
                    case DatabaseFilterStatusTypes.Show_installed:
                        this.m_updateFiltersControl.SetInstalledCount(count);
                        break;
                }
            }));
        }

        /// <summary>
        /// The count is stored before dispatching, so a later UpdateTabPageButtons knows whether
        /// the Update All border may be shown.
        /// </summary>
        public void SetUpdateAllCount(int count)
        {
            m_currentCountOfUpdates = count;
            this.Dispatcher.Invoke(new Forms::MethodInvoker(
                delegate
                {
                    this.m_textUpdateAllCount.Text = count.ToString();

                    if (count < 100)
                        this.m_borderUpdateAllCount.Width = m_borderCountWidth;
                    else
                        this.m_borderUpdateAllCount.Width = m_borderCountWidthBig;

                    // Zero pending updates hides the button, and the read-only environment check
                    // below overrides any count.
                    Visibility updateAllBtnVis = count == 0 ? Visibility.Hidden : Visibility.Visible;

                    // Hide the Update All button for read-only users
                    if (CustomerEnvironmentHelper.ShowUpdatesManagerReadOnlyMode())
                        updateAllBtnVis = Visibility.Hidden;

                    this.m_borderUpdateAll.Visibility = updateAllBtnVis;
                }));
        }

        public void SetSelectedDatabaseType(TabPageTypes type)
        {
            SelectedTabPageType = type;
            UpdateTabPageButtons();
        }

        /// <summary>
        /// Unlike most setters this one does not go through the dispatcher, so it must be called on
        /// the UI thread. With the flag off, badges become Hidden and keep their layout space. With
        /// it on, a zero count collapses its badge, so 0 materials removes that badge from layout.
        /// The tasks badge is left alone here.
        /// </summary>
        public void SetCountNewUpdates(bool showCountOfUpdates, int tiles, int sanitary, int materials, int programs)
        {
            if (!showCountOfUpdates)
            {
                m_borderTilesCount.Visibility = Visibility.Hidden;
                m_borderSanitaryCount.Visibility = Visibility.Hidden;
                m_borderMaterialsCount.Visibility = Visibility.Hidden;
                m_borderProgramCount.Visibility = Visibility.Hidden;
                return;
            }

            this.m_borderTilesCount.Visibility = tiles == 0 ? Visibility.Collapsed : Visibility.Visible;
            this.m_borderSanitaryCount.Visibility = sanitary == 0 ? Visibility.Collapsed : Visibility.Visible;
            this.m_borderMaterialsCount.Visibility = materials == 0 ? Visibility.Collapsed : Visibility.Visible;
            this.m_borderProgramCount.Visibility = programs == 0 ? Visibility.Collapsed : Visibility.Visible;

            this.m_textBlockTiles.Text = tiles.ToString();
            this.m_textBlockSanitary.Text = sanitary.ToString();
            this.m_textBlockMaterials.Text = materials.ToString();
            this.m_textBlockProgram.Text = programs.ToString();

            if (tiles < 100)
                this.m_borderTilesCount.Width = m_borderCountWidth;
            else
                this.m_borderTilesCount.Width = m_borderCountWidthBig;

            if (sanitary < 100)
                this.m_borderSanitaryCount.Width = m_borderCountWidth;
            else
                this.m_borderSanitaryCount.Width = m_borderCountWidthBig;

            if (materials < 100)
                this.m_borderMaterialsCount.Width = m_borderCountWidth;
            else
                this.m_borderMaterialsCount.Width = m_borderCountWidthBig;
        }

        /// <summary>
        /// Tasks badge only, marshalled to the UI thread. Zero collapses it; for example, 120 shows
        /// the wide 27 badge.
        /// </summary>
        public void SetCountTasks(int countTasks)
        {
            this.Dispatcher.Invoke(new Forms::MethodInvoker(
                delegate
                {
                    this.m_borderTasksCount.Visibility = countTasks == 0 ? Visibility.Collapsed : Visibility.Visible;
                    this.m_textBlockTasks.Text = countTasks.ToString();

                    if (countTasks < 100)
                        this.m_borderTasksCount.Width = m_borderCountWidth;
                    else
                        this.m_borderTasksCount.Width = m_borderCountWidthBig;
                }));
        }

        public Color ColorA
        {
            get { return Colors.Red; }
        }

        public Color ColorB
        {
            get { return Colors.Blue; }
        }

        private void UpdateSortLabels()
        {
        }

        /// <summary>
        /// Resets all five borders to the splitter brush and every label to normal weight and
        /// default font, then highlights only the selected tab. In a non-read-only environment the
        /// status control is shown, and Update All is shown if the stored count is non-zero.
        /// Programs then hides both, and Downloading hides only the status control. The Downloading
        /// tab is drawn with m_labelDownloads and m_borderTasks.
        /// </summary>
        public void UpdateTabPageButtons()
        {
            this.m_borderTiles.BorderBrush = ColorSchemaBrushes.SplitterBackColorBrush;
            this.m_borderSanitary.BorderBrush = ColorSchemaBrushes.SplitterBackColorBrush;
            this.m_borderMaterials.BorderBrush = ColorSchemaBrushes.SplitterBackColorBrush;
            this.m_borderProgram.BorderBrush = ColorSchemaBrushes.SplitterBackColorBrush;
            this.m_borderTasks.BorderBrush = ColorSchemaBrushes.SplitterBackColorBrush;

            this.m_labelTiles.FontWeight = FontWeights.Normal;
            this.m_labelSanitary.FontWeight = FontWeights.Normal;
            this.m_labelMaterials.FontWeight = FontWeights.Normal;
            this.m_labelDownloads.FontWeight = FontWeights.Normal;
            this.m_labelProgram.FontWeight = FontWeights.Normal;

            this.m_labelTiles.FontFamily = WpfFontManager.DefaultFont;
            this.m_labelSanitary.FontFamily = WpfFontManager.DefaultFont;
            this.m_labelMaterials.FontFamily = WpfFontManager.DefaultFont;
            this.m_labelProgram.FontFamily = WpfFontManager.DefaultFont;
            this.m_labelDownloads.FontFamily = WpfFontManager.DefaultFont;

            if (!CustomerEnvironmentHelper.ShowUpdatesManagerReadOnlyMode())
            {
                this.m_updateFiltersControl.Visibility = Visibility.Visible;

                if (m_currentCountOfUpdates != 0)
                    this.m_borderUpdateAll.Visibility = Visibility.Visible;
            }

            if (SelectedTabPageType == TabPageTypes.Tile)
            {
                this.m_labelTiles.FontWeight = FontWeights.SemiBold;
                this.m_borderTiles.BorderBrush = ColorSchemaBrushes.ActiveControlBrush;
            }
            else if (SelectedTabPageType == TabPageTypes.Sanitary)
            {
                this.m_labelSanitary.FontWeight = FontWeights.SemiBold;
                this.m_borderSanitary.BorderBrush = ColorSchemaBrushes.ActiveControlBrush;
            }
            else if (SelectedTabPageType == TabPageTypes.Materials)
            {
                this.m_labelMaterials.FontWeight = FontWeights.SemiBold;
                this.m_borderMaterials.BorderBrush = ColorSchemaBrushes.ActiveControlBrush;
            }
            else if (SelectedTabPageType == TabPageTypes.Programs)
            {
                this.m_labelProgram.FontWeight = FontWeights.SemiBold;
                this.m_borderProgram.BorderBrush = ColorSchemaBrushes.ActiveControlBrush;

                this.m_updateFiltersControl.Visibility = Visibility.Hidden;
                this.m_borderUpdateAll.Visibility = Visibility.Hidden;
            }
            else if (SelectedTabPageType == TabPageTypes.Downloading)
            {
                this.m_labelDownloads.FontWeight = FontWeights.SemiBold;
                this.m_borderTasks.BorderBrush = ColorSchemaBrushes.ActiveControlBrush;

                this.m_updateFiltersControl.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Shared by every tab click handler: it stores the tab, redraws the strip and raises
        /// FiltersChanged.
        /// </summary>
        private void NotifyDBTypeChanged(TabPageTypes tpType)
        {
            SelectedTabPageType = tpType;
            UpdateTabPageButtons();
            this.NotifyFiltersChanged();
        }

        private void TilePage_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.NotifyDBTypeChanged(TabPageTypes.Tile);
        }

        private void SanitaryPage_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.NotifyDBTypeChanged(TabPageTypes.Sanitary);
        }

        private void MaterialPage_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.NotifyDBTypeChanged(TabPageTypes.Materials);
        }

        private void OnPanelPrograms_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.NotifyDBTypeChanged(TabPageTypes.Programs);
        }

        private void OnUpdateFiltersControl_FilterSelectionChanged(DatabaseFilterStatusTypes type)
        {
            SelectedDatabaseFilterStatusType = type;
            NotifyFiltersChanged();
        }

        /// <summary>
        /// Non-empty text swaps the search icon for a delete icon with a hand cursor; clicking it
        /// clears the box through OnImageTextBox_MouseDown.
        /// </summary>
        private void OnTextBoxSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(m_textBoxSearch.Text))
            {
                m_imageTextBox.Source = WpfImageUtils.ToImageSource(Get.SkinManager.GetImageById(@"UpdatesManager\Delete.png"));
                m_imageTextBox.Cursor = Cursors.Hand;
            }
            else
            {
                m_imageTextBox.Source = WpfImageUtils.ToImageSource(Get.SkinManager.GetImageById(@"UpdatesManager\Search.png"));
                m_imageTextBox.Cursor = Cursors.Arrow;
            }

            // Stopping before a restart resets the 600 ms countdown, so typing "abc" quickly gives
            // one notification 600 ms after the last key. Empty text notifies immediately, so
            // clearing the search takes effect at once.
            m_delayedTextChangedTimer.Stop();

            if (string.IsNullOrEmpty(m_textBoxSearch.Text))
            {
                this.NotifyFiltersChanged();
            }
            else
                m_delayedTextChangedTimer.Start();
        }

        /// <summary>
        /// Stopping first makes the tick fire only once per burst of typing.
        /// </summary>
        private void OnDelayedTextChangedTimer_Tick(object sender, EventArgs e)
        {
            m_delayedTextChangedTimer.Stop();
            this.NotifyFiltersChanged();
        }

        /// <summary>
        /// Only clears the text; the resulting TextChanged does the notifying.
        /// </summary>
        private void OnImageTextBox_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!string.IsNullOrEmpty(m_textBoxSearch.Text))
            {
                m_textBoxSearch.Text = String.Empty;
            }
        }

        public void SetSearchBoxVisibility(bool visibility)
        {
            this.Dispatcher.Invoke(new Forms::MethodInvoker(
                delegate
                {
                    m_searchBoxBorder.Visibility = visibility ? Visibility.Visible : Visibility.Collapsed;
                }));
        }

        /// <summary>
        /// The sort menu is a resource looked up on each click and placed at the clicked label.
        /// </summary>
        private void OnLabelSortMode_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ContextMenu menu = this.FindResource("m_sortContextMenu") as ContextMenu;
            menu.PlacementTarget = sender as Label;
            menu.IsOpen = true;
        }

        /// <summary>
        /// Stores the mode before notifying, so FiltersChanged handlers read the new sort.
        /// </summary>
        private void NotifySortModeChanged(UpdateItemSortModes sortMode)
        {
            SelectedSortMode = sortMode;

            this.UpdateSortLabels();

            this.NotifyFiltersChanged();
        }

        /// <summary>
        /// The null check skips raising the event when nobody has subscribed.
        /// </summary>
        private void NotifyFiltersChanged()
        {
            if (null != FiltersChanged)
            {
                FiltersChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// InitStringResources runs on every render pass, so labels show current strings even
        /// before an edition-loaded event arrives.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            InitStringResources();
        }

        private void OnImageTasks_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.NotifyDBTypeChanged(TabPageTypes.Downloading);
        }

        private void OnButtonUpdateAllOrStartStop_Click(object sender, RoutedEventArgs e)
        {
        }

        private void OnImageSettings_MouseUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (null != SettingsButtonClick)
                SettingsButtonClick(sender, e);
        }

        private void OnButtonUpdateAll_Click(object sender, RoutedEventArgs e)
        {
        }

        public void SetUpdateAllButtonText(string text)
        {
            this.Dispatcher.Invoke(new Forms::MethodInvoker(
                delegate
                {
                    // A trailing space is appended to every caller-supplied text.
                    m_textUpdateAll.Text = text + " ";
                }));
        }

        public void SetUpdateAllButtonIsEnabled(bool isEnabled)
        {
            this.Dispatcher.Invoke(new Forms::MethodInvoker(
                delegate
                {
                    m_borderUpdateAll.IsEnabled = isEnabled;
                }));
        }

        private void OnBorderUpdateAll_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (null != UpdateAllButtonClick)
                UpdateAllButtonClick(sender, e);
        }

        /// <summary>
        /// One handler for all five tab borders, told apart by sender. The selected tab keeps its
        /// active brush; others get the hover brush until OnBorderTiles_MouseLeave redraws through
        /// UpdateTabPageButtons.
        /// </summary>
        private void OnBorderTiles_MouseEnter(object sender, MouseEventArgs e)
        {
            if (sender == this.m_borderTiles)
            {
                if (SelectedTabPageType != TabPageTypes.Tile)
                    this.m_borderTiles.BorderBrush = ColorSchemaBrushes.TabButtonHoverUpColorBrush;
            }
            else if (sender == this.m_borderSanitary)
            {
                if (SelectedTabPageType != TabPageTypes.Sanitary)
                    this.m_borderSanitary.BorderBrush = ColorSchemaBrushes.TabButtonHoverUpColorBrush;
            }
            else if (sender == this.m_borderMaterials)
            {
                if (SelectedTabPageType != TabPageTypes.Materials)
                    this.m_borderMaterials.BorderBrush = ColorSchemaBrushes.TabButtonHoverUpColorBrush;
            }
            else if (sender == this.m_borderProgram)
            {
                if (SelectedTabPageType != TabPageTypes.Programs)
                    this.m_borderProgram.BorderBrush = ColorSchemaBrushes.TabButtonHoverUpColorBrush;
            }
            else if (sender == this.m_borderTasks)
            {
                if (SelectedTabPageType != TabPageTypes.Downloading)
                    this.m_borderTasks.BorderBrush = ColorSchemaBrushes.TabButtonHoverUpColorBrush;
            }
        }

        private void OnBorderTiles_MouseLeave(object sender, MouseEventArgs e)
        {
            this.UpdateTabPageButtons();
        }

        private void OnMenuItemSortByDate_Click(object sender, RoutedEventArgs e)
        {
            this.NotifySortModeChanged(UpdateItemSortModes.Date);
        }

        private void OnMenuItemSortByName_Click(object sender, RoutedEventArgs e)
        {
            this.NotifySortModeChanged(UpdateItemSortModes.Name);
        }

        /// <summary>
        /// Wraps a status value so that ToString yields its localized name, and
        /// FrameworkStrings.UNKNOWN for any value not listed.
        /// </summary>
        private class WrraperDBStatusTypes
        {
            #region -- Constructors --
            public WrraperDBStatusTypes(DatabaseFilterStatusTypes filter)
            {
                FilterStatusType = filter;
            }
            #endregion

            #region -- Public Properties --
            public DatabaseFilterStatusTypes FilterStatusType { get; private set; }
            #endregion

            #region -- Public Methods --
            public override string ToString()
            {
                string statusName = string.Empty;

                if (FilterStatusType == DatabaseFilterStatusTypes.Show_all_databases)
                    statusName = FrameworkStrings.SHOW_ALL_AVAILABLE_DATABASES;
                else if (FilterStatusType == DatabaseFilterStatusTypes.Show_updates)
                    statusName = FrameworkStrings.UPDATES;
                else if (FilterStatusType == DatabaseFilterStatusTypes.Show_not_installed)
                    statusName = FrameworkStrings.NOT_INSTALLED_BRANDS;
                else if (FilterStatusType == DatabaseFilterStatusTypes.Show_updates_and_not_installed)
                    statusName = FrameworkStrings.AVAILABLE_UPDATES;
                else if (FilterStatusType == DatabaseFilterStatusTypes.Show_installed)
                    statusName = FrameworkStrings.INSTALLED;
                else
                    statusName = FrameworkStrings.UNKNOWN;

                return statusName;
            }
            #endregion
        }
    }
}
