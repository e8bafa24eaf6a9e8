/*
 * Borderless side panel that lists the brands or series of one database type, filters them by
 * typed text and reports the chosen entry through SelectionChanged. Fill stores the list and the
 * type, then UpdateLandingControl turns each entry into a list item whose Tag is the unwrapped
 * object from GetItemObject. Clicks and arrow keys hand that Tag back, and CompareTag finds the
 * matching entry. Two static SeriesLandingControl instances, one text-style and one image-style,
 * are shared by every form of this class. Which one is shown depends on a '|'-separated list of
 * database type numbers kept in ModuleProperties. Brand entries open their series through the
 * forward arrow, the back button reloads the brands, and the form hides whenever focus leaves all
 * of its own controls and the preview window.
 */
using System;
using System.Collections.Generic; 
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using WPFControls.LandingControl;

namespace Priteza.MiroTo.BasketBrowser
{
    public class SideBrowserBrandSeriesForm : PritezaDialog
    {
        private System.ComponentModel.IContainer components;
        private AdvancedPanel m_mainPanel;
        /// <summary>
        /// Database type of the current list; Fill sets it, and it selects both the
        /// ModuleProperties entry the landing button toggles and the source the back button
        /// reloads.
        /// </summary>
        DatabaseTypes m_type;
        /// <summary>
        /// Brand whose series are shown, or null on a brand page; OnButtonGoBack uses its ID to
        /// reselect that brand in the reloaded list.
        /// </summary>
        IDatabaseBrand m_selectedDatabaseBrand;
        /// <summary>
        /// One preview window per form, reused for every info hover; only its image and position
        /// change, and the hide timer hides it.
        /// </summary>
        LandingToolTipForm previewForm = new LandingToolTipForm();

        /// <summary>
        /// Static, so every form of this class shares one text-style list control and one
        /// image-style control, both created by the first Fill; their event handlers stay bound to
        /// the form that created them.
        /// </summary>
        static SeriesLandingControl ms_nonLandingControl;
        static SeriesLandingControl ms_landingControl;
        AdvancedPanel m_searchPanel;
        SearchtextBox m_textBoxSearch;
        AdvancedPanel m_hostPanel;
        ElementHost m_textHost;
        ElementHost m_imageHost;
        AdvancedButton m_buttonClose;
        AdvancedButton m_buttonLanding;
        AdvancedButton m_buttonBack;
        AdvancedPanel m_iconPanel;

        /// <summary>
        /// Created on the first mouse-leave from an info icon and then reused; it is a WinForms
        /// timer, so Tick runs on the UI thread.
        /// </summary>
        Timer hideTimer;
        /// <summary>
        /// Set when a brand's series page is shown, so that the next InfoMouseOver is ignored once
        /// and no preview opens for that page change.
        /// </summary>
        bool isJustDisplayedNextPage;

        /// <summary>
        /// Raised with the chosen entry; OnButtonGoBack raises it with null when the reloaded brand
        /// list is empty.
        /// </summary>
        public event BasketBrandSeriesList.SelectionChangedDelegate SelectionChanged;

        /// <summary>
        /// Full, unfiltered list from the last Fill; search results are built from it but never
        /// stored here.
        /// </summary>
        private List<IDBCommonProperties> ListItems { get; set; }

        /// <summary>
        /// Entry marked as selected when the list is rebuilt; it is matched by ID, not by
        /// reference.
        /// </summary>
        private IDBCommonProperties SelectedItem { get; set; }

        /// <summary>
        /// Wires the click and lost-focus handlers; the search box TextChanged and KeyDown handlers
        /// are wired inside InitializeComponent, so that call must come first.
        /// </summary>
        public SideBrowserBrandSeriesForm()
        {
            InitializeComponent();
            m_buttonLanding.Click += new EventHandler(OnButtonLandingClick);
            m_buttonLanding.LostFocus+=new EventHandler(OnButtonLandingLostFocus);
           
            m_textBoxSearch.LostFocus += new EventHandler(OnTextBoxSearchLostFocus);
            m_textHost.LostFocus+=new EventHandler(OnTextHostLostFocus);
            m_imageHost.LostFocus+=new EventHandler(OnImageHostLostFocus);
            m_buttonClose.Click+=new EventHandler(OnSideBrowserBrandSeriesFormClick);
            m_buttonBack.Click += new EventHandler(OnButtonGoBack);
            m_buttonBack.LostFocus+=new EventHandler(OnButtonBackLostFocus);
            // Applies the skin icons and font at once; InitForm applies them again and then
            // follows theme changes.
            ResourceChanged();
        }

        /// <summary>
        /// The close button only hides the form, so it and its shared controls can be filled and
        /// shown again.
        /// </summary>
        private void OnSideBrowserBrandSeriesFormClick(object sender, EventArgs e)
        {
            this.Hide();
        }


        protected override void InitForm()
        {
            base.InitForm();
            ResourceChanged();
            // Subscribed here so that later skin changes reload the icons and font through
            // ResourceChanged.
            Priteza.Framework.Get.SkinManager.SkinThemeChanged += OnSkinThemeChanged;
        }

        private void OnSkinThemeChanged(object sender, EventArgs e)
        {
            ResourceChanged();
        }

        /// <summary>
        /// Reads the 16-pixel icons, the 10 pt search font and the search panel colour from the
        /// current skin, and lets SeriesLandingListItem reload its own skin resources; it can run
        /// any number of times.
        /// </summary>
        void ResourceChanged()
        {
            m_buttonClose.Icon = Priteza.Framework.Get.SkinManager.GetIconById(@"Main\CloseBar.ico", 16);
            m_buttonBack.Icon = Priteza.Framework.Get.SkinManager.GetIconById(@"Main\AnimationPrev24.ico", 16);
            m_textBoxSearch.Font = Priteza.Framework.Get.SkinManager.GetDefaultFont(10f, FontStyle.Regular);
            m_buttonLanding.Icon = Priteza.Framework.Get.SkinManager.GetIconById(@"Main\Collections_16.ico", 16);
            m_searchPanel.BackColor = ColorSchema.ControlBackColor;
            SeriesLandingListItem.InitSkinResources();
        }

       
        private void OnButtonLandingClick(object sender, EventArgs e)
        {
            // Toggles this database type in the stored list, where presence means the image view
            // is on. Example: stored '2|5' with m_type 5 gives '2'; with m_type 7 it gives
            // '2|5|7'.
            List<DatabaseTypes> databases = GetDatabaseTypesToShowLandingItems();
            if (databases.Contains(m_type))
            {
                databases.Remove(m_type);
            }
            else
            {
                databases.Add(m_type);
            }
            SetDatabaseTypesToShowLandingItems(databases);
            // Checked is read back from the stored list rather than flipped, so the button matches
            // the setting.
            m_buttonLanding.Checked = IsSourceNextPage();
            // Reruns the search with the current text, which rebuilds the list and brings the host
            // for the new setting to the front.
            OnTextBoxSearchTextChanged(null, null);
            if (m_buttonLanding.Checked)
            {
                // Images are generated only when switching to the image view.
                ms_landingControl.GenerateImages();
            }
        }

        /// <summary>
        /// Returns to the brand page. It reloads the brands for m_type, preselects the previously
        /// opened brand or else the first brand, and notifies listeners of the selection and of the
        /// back step.
        /// </summary>
        void OnButtonGoBack(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                List<IDBCommonProperties> source = SideBrowserSeriesHelper.GetBrands(m_type);
                IDBCommonProperties selected = null;
                if (source.Count > 0)
                {
                    selected = source[0];
                }

                if (m_selectedDatabaseBrand != null)
                {
                    // Every entry is checked, so if several share the ID the last one wins;
                    // without a match the first brand stays selected.
                    foreach (IDBCommonProperties item in source)
                    {
                        if (m_selectedDatabaseBrand.ID == item.ID)
                            selected = item;
                    }
                }
                // The stored brand is passed back because Fill overwrites m_selectedDatabaseBrand
                // with its argument.
                Fill(m_type, source, selected, m_selectedDatabaseBrand);
                this.SelectedItem = selected;
                // Raised even for an empty brand list, with null as the entry.
                SelectionChanged?.Invoke(selected);
                BackButtonClick?.Invoke(null, new EventArgs());
            }
        }

        /// <summary>
        /// True when m_type is in the stored list, meaning the image-style control should be used.
        /// </summary>
        bool IsSourceNextPage()
        {
            List<DatabaseTypes> databases = GetDatabaseTypesToShowLandingItems();
            return databases.Contains(m_type);
        }

        List<DatabaseTypes> GetDatabaseTypesToShowLandingItems()
        {
            List<DatabaseTypes> databases = new List<DatabaseTypes>();
            // Parses the '|'-separated setting and skips entries that are not integers, so an
            // empty setting gives an empty list. Example: '3|x|8' gives types 3 and 8.
            string[] strings = ModuleProperties.Instance.ShowLandingItemsInSideBrowser.Split('|');
            foreach (string str in strings)
            {
                int i;
                if (int.TryParse(str, out i))
                {
                    databases.Add((DatabaseTypes)i);
                }
            }
            return databases;
        }

        void SetDatabaseTypesToShowLandingItems(List<DatabaseTypes> databases)
        {
            // Joins the types with '|', the inverse of the parser above; an empty list stores an
            // empty string.
            string property = "";
            foreach (DatabaseTypes database in databases)
            {
                if (!string.IsNullOrEmpty(property))
                {
                    property += "|";
                }
                property += (int)database;
            }
            ModuleProperties.Instance.ShowLandingItemsInSideBrowser = property;
        }

        /// <summary>
        /// Entry point for showing a list. It attaches the shared controls to this form's hosts on
        /// first use and stores the type, list, selection and brand. It then redraws the list,
        /// clears the search and updates the button states.
        /// </summary>
        public void Fill(DatabaseTypes type, List<IDBCommonProperties> listItems, IDBCommonProperties selectedItem = null, IDatabaseBrand selectedDatabaseBrand = null)
        {
            m_selectedDatabaseBrand = selectedDatabaseBrand;
            // Each shared control is created only once; the text one gets the text style, and the
            // image one keeps the style set in FillLandingHost.
            if (m_textHost.Child == null)
            {
                if (ms_nonLandingControl == null)
                {
                    ms_nonLandingControl = FillLandingHost();
                    ms_nonLandingControl.SetTextStyle();
                }
                m_textHost.Child = ms_nonLandingControl;
            }

            if (m_imageHost.Child == null)
            {
                if (ms_landingControl == null)
                {
                    ms_landingControl = FillLandingHost();
                }
                m_imageHost.Child = ms_landingControl;
            }

            // m_type and ListItems must be set before UpdateLandingControl, which reads both to
            // choose the control.
            m_type = type;
            ListItems = listItems;
            SelectedItem = selectedItem;
            UpdateLandingControl(listItems);
            // Cleared after the redraw; the flag in ClearTextBox stops TextChanged from running
            // the filter again.
            ClearTextBox();

            m_buttonLanding.Checked = IsSourceNextPage();
            // The landing button appears only on lists without brands, and the back button only on
            // lists holding series.
            m_buttonLanding.Visible = ShouldButonLayndingBeVisible(type, listItems);
            m_buttonBack.Visible = ShouldButonBackBeVisible(type, listItems);
            // The flag keeps any TextChanged raised while focusing from refiltering.
            isClearingTextBox = true;
            m_textBoxSearch.Focus();
            isClearingTextBox = false;
        }

        /// <summary>
        /// True as soon as any entry is a series or an AllDBSeries; an empty list gives false.
        /// </summary>
        bool ShouldButonBackBeVisible(DatabaseTypes type, List<IDBCommonProperties> listItems)
        {
            foreach (IDBCommonProperties item in listItems)
            {
                if (item is IDatabaseSeries)
                {
                    return true;
                }

                if (item is AllDBSeries)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// False if any entry is a brand, so the image view is offered only for lists without
        /// brands; an empty list gives true.
        /// </summary>
        bool ShouldButonLayndingBeVisible(DatabaseTypes type, List<IDBCommonProperties> listItems)
        {
            foreach (IDBCommonProperties item in listItems)
            {
                if (item is IDatabaseBrand)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Rebuilds the visible list from listItems, which may be the full list or search results.
        /// The control is chosen from the full ListItems, so filtering never switches between the
        /// text and image views.
        /// </summary>
        public void UpdateLandingControl(List<IDBCommonProperties> listItems)
        {
            SeriesLandingControl landingControl;
            if (IsSourceNextPage() && ShouldButonLayndingBeVisible(m_type, ListItems))
            {
                landingControl = ms_landingControl;
                m_imageHost.BringToFront();
            }
            else
            {
                landingControl = ms_nonLandingControl;
                m_textHost.BringToFront();
            }

            List<SeriesLandingListItem> items = new List<SeriesLandingListItem>();


            foreach (IDBCommonProperties item in listItems)
            {
                // Each entry becomes a list item whose Tag is the unwrapped object from
                // GetItemObject; clicks and keys return that Tag, and CompareTag maps it back to
                // the entry.
                SeriesLandingListItem sourceItem = new SeriesLandingListItem();
                sourceItem.Name = item.Name;
                sourceItem.Tag = GetItemObject(item, listItems);
                // The info icon shows only for real series, not for the AllDBSeries entry; the
                // next arrow shows for brands, except the entry with the recent-kitchen ID.
                sourceItem.ShowToolTipIcon = item is IDatabaseSeries && !(item is AllDBSeries);
                sourceItem.ShowNextIcon = item is IDatabaseBrand;
                IDatabaseBrand brand = item as IDatabaseBrand;
                if (brand != null && brand.ID == "recentKitchen_id")
                {
                    sourceItem.ShowNextIcon = false;
                }

                // Selection is matched by ID because the list items are new objects on every
                // rebuild.
                if (SelectedItem != null && item.ID == SelectedItem.ID)
                {
                    sourceItem.IsSelected = true;
                }
                items.Add(sourceItem);
            }

            ObservableCollection<SeriesLandingListItem> source = new ObservableCollection<SeriesLandingListItem>(items);

            // When the control already shows the same items, it only scrolls and becomes visible;
            // skipping SetSource keeps the current view.
            if (landingControl.IsSameSource(source))
            {
                landingControl.ScrollToSelectedItem();
                // Opacity is set back to 1 on both paths because OnVisibleChanged sets it to 0
                // when the form hides.
                landingControl.Opacity = 1;
                return;
            }

            landingControl.UpdateSizeResources(false);
            landingControl.SetSource(source, null);
            landingControl.ScrollToSelectedItem();
            landingControl.Opacity = 1;
        }

        /// <summary>
        /// Creates a one-column list control and routes its clicks, info hovers, forward arrows and
        /// keys to this form's handlers.
        /// </summary>
        public SeriesLandingControl FillLandingHost()
        {
            SeriesLandingControl seriesLandingControl = new SeriesLandingControl();
            seriesLandingControl.SetOneImageColumnStyle();
            seriesLandingControl.SetColumnCount(1);
            seriesLandingControl.ItemClick += OnSelectionChanged;
            seriesLandingControl.InfoMouseOver += OnInfoMouseOver;
            seriesLandingControl.InfoMouseLeave += OnInfoMouseLeave;
            seriesLandingControl.ForwardButtonClick += SeriesLandingControl_ForwardButtonClick;
            seriesLandingControl.PreviewKeyDown += OnSeriesLandingControlPreviewKeyDown;

            return seriesLandingControl;
        }

        /// <summary>
        /// Moves the selection with the arrow keys and reports it as a click. Example with A, B, C
        /// and B selected: Down selects C and Up selects A. Down on C finds no next item and falls
        /// back to A, and Up on A leaves A selected. With nothing selected, either key selects A.
        /// </summary>
        void OnSeriesLandingControlPreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            SeriesLandingControl control = sender as SeriesLandingControl;
            if(control == null)
            {
                return;
            }

            if(control.LendingItems == null || control.LendingItems.Count == 0)
            {
                return;
            }

            // Default target when no following item is found.
            SeriesLandingListItem newSelectedItem = control.LendingItems[0];

            if(e.Key == System.Windows.Input.Key.Down)
            {
                bool foudSelectedItem = false;
                foreach(SeriesLandingListItem item in control.LendingItems)
                {
                    if(foudSelectedItem)
                    {
                        newSelectedItem = item;
                        break;
                    }
                    if(item.IsSelected)
                    {
                        item.IsSelected = false;
                        foudSelectedItem = true;
                    }
                }

                newSelectedItem.IsSelected = true;
                OnSelectionChanged(newSelectedItem.Tag);
            }


            if (e.Key == System.Windows.Input.Key.Up)
            {
                bool foudSelectedItem = false;
                // Up walks a reversed copy, so the control's own collection keeps its order.
                List<SeriesLandingListItem> reverseList = new List<SeriesLandingListItem>(control.LendingItems);
                reverseList.Reverse();
                foreach (SeriesLandingListItem item in reverseList)
                {
                    if (foudSelectedItem)
                    {
                        newSelectedItem = item;
                        break;
                    }
                    if (item.IsSelected)
                    {
                        item.IsSelected = false;
                        foudSelectedItem = true;
                    }
                }

                newSelectedItem.IsSelected = true;
                OnSelectionChanged(newSelectedItem.Tag);
            }
        }

        /// <summary>
        /// Starts a 300 ms delay instead of hiding at once, so the pointer can move to another info
        /// icon; OnInfoMouseOver stops the timer.
        /// </summary>
        private void OnInfoMouseLeave(object sender, EventArgs e)
        {
            if(hideTimer == null)
            {
                hideTimer = new Timer();
                hideTimer.Interval = 300;
                hideTimer.Tick += new EventHandler(TimerEventProcessor);
            }
            hideTimer.Start();
        }

        /// <summary>
        /// The timer is stopped first, so each mouse-leave hides the preview at most once.
        /// </summary>
        private void TimerEventProcessor(Object myObject, EventArgs myEventArgs)
        {
            hideTimer.Stop();
            previewForm.Hide();
        }

        public event EventHandler ShowKitchebSeriesForm;
        public event EventHandler ForwardButtonClick;
        public event EventHandler BackButtonClick;

        /// <summary>
        /// Handles the arrow on a brand entry. It finds the entry whose unwrapped object matches
        /// the tag, loads that brand's series, selects the first one and shows them. The brand is
        /// kept for the back button.
        /// </summary>
        private void SeriesLandingControl_ForwardButtonClick(object tag)
        {
            if (ListItems == null)
            {
                return;
            }

            using (new WaitCursor())
            {
                // For the kitchen type the form hides and ShowKitchebSeriesForm is raised first;
                // the search below still runs afterwards.
                if (m_type == DatabaseTypes.Kitchen)
                {
                    this.Hide();
                    ShowKitchebSeriesForm?.Invoke(null, new EventArgs());
                }

                foreach (IDBCommonProperties item in ListItems)
                {
                    // The tag may be the unwrapped object or the entry itself, so both comparisons
                    // are tried; matches that are not brands are passed over.
                    if (CompareTag(GetItemObject(item, ListItems), tag) || item == tag)
                    {
                        IDatabaseBrand selectedBrand;
                        if ((selectedBrand = item as IDatabaseBrand) != null)
                        {
                            List<IDBCommonProperties> items = SideBrowserSeriesHelper.GetSeries(selectedBrand, m_type);
                            IDBCommonProperties selectedItem = null;
                            if (items.Count > 0)
                            {
                                selectedItem = items[0];
                            }
                            // Set before Fill so that the next InfoMouseOver after the page change
                            // is ignored.
                            isJustDisplayedNextPage = true;
                            Fill(m_type, items, selectedItem, selectedBrand);
                            ForwardButtonClick?.Invoke(null, new EventArgs());
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows a preview image beside the form for the hovered series; the first hover after a
        /// page change only clears the flag.
        /// </summary>
        private void OnInfoMouseOver(object tag)
        {
            if (isJustDisplayedNextPage)
            {
                isJustDisplayedNextPage = false;
                return;
            }
            hideTimer?.Stop();

            // A stored picture is preferred. Otherwise a collage of 1000 by 600, scaled for the
            // screen DPI, is generated; if neither exists, nothing is shown.
            System.Drawing.Image image = LandingControlImageGenerator.LoadPicture(tag);
            if (image == null)
            {
                image = LandingControlImageGenerator.GenerateCollage(tag, DpiCompensateHelper.CompensateDpi(1000), DpiCompensateHelper.CompensateDpi(600), false, true);
            }

            if (image == null)
                return;

            // Anchored at the form's top-right corner in screen coordinates and given the form's
            // height, so it sits beside the panel.
            previewForm.SetImage(image, PointToScreen(new Point(Width, 0)), Height);

            if (!previewForm.Visible)
            {
                previewForm.Show();
            }
        }

        /// <summary>
        /// Maps a clicked or keyed Tag back to its entry; the first match becomes SelectedItem and
        /// is raised. No list or no match does nothing.
        /// </summary>
        void OnSelectionChanged(object tag)
        {
            if (ListItems == null)
            {
                return;
            }

            using (new WaitCursor())
            {
                foreach (IDBCommonProperties item in ListItems)
                {
                    if (CompareTag(GetItemObject(item, ListItems), tag) || item == tag)
                    {
                        SelectedItem = item;
                        SelectionChanged?.Invoke(item);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Treats two tags as one item when they are the same object, or of the same kind with the
        /// same ID. Series compare by SeriesID, sanitary databases and material brands by BrandID,
        /// and material groups by category ID. Kitchen brands compare by ID, and any two
        /// AllDBSeries are equal. Example: two separate MaterialSeries objects with SeriesID 12
        /// compare equal.
        /// </summary>
        bool CompareTag(object a, object b)
        {
            if (a == b)
            {
                return true;
            }

            ISanitarySeries seriesA;
            if ((seriesA = a as ISanitarySeries) != null)
            {
                ISanitarySeries seriesB;
                if ((seriesB = b as ISanitarySeries) != null)
                {
                    if (seriesA.SeriesID == seriesB.SeriesID)
                    {
                        return true;
                    }
                }
            }

            ISanitaryDatabase databaseA;
            if ((databaseA = a as ISanitaryDatabase) != null)
            {
                ISanitaryDatabase databaseB;
                if ((databaseB = b as ISanitaryDatabase) != null)
                {
                    if (databaseA.BrandID == databaseB.BrandID)
                    {
                        return true;
                    }
                }
            }

            MaterialLibraryGroup materialCategoryA;
            if ((materialCategoryA = a as MaterialLibraryGroup) != null)
            {
                MaterialLibraryGroup materialCategoryB;
                if ((materialCategoryB = b as MaterialLibraryGroup) != null)
                {
                    if (materialCategoryA.MaterialCategory.CategoryID == materialCategoryB.MaterialCategory.CategoryID)
                    {
                        return true;
                    }
                }
            }

            MaterialBrand materialBrandA;
            if ((materialBrandA = a as MaterialBrand) != null)
            {
                MaterialBrand materialBrandB;
                if ((materialBrandB = b as MaterialBrand) != null)
                {
                    if (materialBrandA.BrandID == materialBrandB.BrandID)
                    {
                        return true;
                    }
                }
            }

            MaterialSeries materialSeriesA;
            if ((materialSeriesA = a as MaterialSeries) != null)
            {
                MaterialSeries materialSeriesB;
                if ((materialSeriesB = b as MaterialSeries) != null)
                {
                    if (materialSeriesA.SeriesID == materialSeriesB.SeriesID)
                    {
                        return true;
                    }
                }
            }

            KitchenDatabaseBrand databaseBrandA;
            if ((databaseBrandA = a as KitchenDatabaseBrand) != null)
            {
                KitchenDatabaseBrand databaseBrandB;
                if ((databaseBrandB = b as KitchenDatabaseBrand) != null)
                {
                    if (databaseBrandA.ID == databaseBrandB.ID)
                    {
                        return true;
                    }
                }
            }

            if (a is AllDBSeries && b is AllDBSeries)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Unwraps an entry to the object its tag should carry. Tile and sanitary wrappers give
        /// their series, brand or database, and material wrappers give their first non-null inner
        /// object. Any other entry is returned as is.
        /// </summary>
        object GetItemObject(IDBCommonProperties item, List<IDBCommonProperties> items)
        {
            TileDatabaseSeries tileSeries;
            if ((tileSeries = item as TileDatabaseSeries) != null)
            {
                return tileSeries.Series;
            }

            TileDatabaseBrand tileBrand;
            if ((tileBrand = item as TileDatabaseBrand) != null)
            {
                return tileBrand.Brand;
            }

            SanitaryDatabaseSeries sanitarySeries;
            if ((sanitarySeries = item as SanitaryDatabaseSeries) != null)
            {
                return sanitarySeries.Series;
            }

            SanitaryDatabaseBrand sanitaryBrand;
            if ((sanitaryBrand = item as SanitaryDatabaseBrand) != null)
            {
                return sanitaryBrand.Database;
            }

            MaterialDatabaseBrand materialBrand;
            if ((materialBrand = item as MaterialDatabaseBrand) != null)
            {
                // The brand is preferred over the group; if both are null the checks fall through
                // and the entry itself is returned.
                if (materialBrand.MaterialBrand != null)
                {
                    return materialBrand.MaterialBrand;
                }

                if (materialBrand.MaterialGroup != null)
                {
                    return materialBrand.MaterialGroup;
                }
            }

            MaterialDatabaseSeries materialSeries;
            if ((materialSeries = item as MaterialDatabaseSeries) != null)
            {
                if (materialSeries.MaterialSeries != null)
                {
                    return materialSeries.MaterialSeries;
                }

                if (materialSeries.MaterialBrand != null)
                {
                    return materialSeries.MaterialBrand;
                }
            }

            // The AllDBSeries entry has no object of its own, so it takes the brand or database of
            // the series right after it. Example: [All, tile series X, ...] gives X.Series?.Brand,
            // and a list holding only the All entry returns the entry.
            if (item is AllDBSeries)
            {
                if (items.Count > 1)
                {
                    TileDatabaseSeries firstTileSeries;
                    if ((firstTileSeries = items[1] as TileDatabaseSeries) != null)
                    {
                        return firstTileSeries.Series?.Brand;
                    }
                }
                if (items.Count > 1)
                {
                    SanitaryDatabaseSeries firstSanitarySeries;
                    if ((firstSanitarySeries = items[1] as SanitaryDatabaseSeries) != null)
                    {
                        return firstSanitarySeries.Series?.Database;
                    }
                }
            }

            return item;
        }

        /// <summary>
        /// Filters ListItems by a case-insensitive substring of the search text, shortens long
        /// project paths, sorts with SearchResultComparer and redraws. Empty text restores the full
        /// list. It runs on every text change unless isClearingTextBox is set.
        /// </summary>
        void OnTextBoxSearchTextChanged(object sender, EventArgs e)
        {
            if (isClearingTextBox)
            {
                return;
            }

            if (string.IsNullOrEmpty(m_textBoxSearch.Text))
            {
                UpdateLandingControl(ListItems);
                return;
            }


            List<IDBCommonProperties> result = new List<IDBCommonProperties>();
            string searchItem = m_textBoxSearch.Text.ToLowerInvariant();
            if (ListItems != null && ListItems.Count > 0)
            {
                // Names longer than 20 characters are shortened only when the first entry is a
                // project brand; the test looks at the first entry alone.
                int brandLength = ListItems[0] is ProjectDatabaseBrand ? 20 : 0;
                foreach (IDBCommonProperties item in ListItems)
                {
                    if (item != null && item.Name.ToLowerInvariant().Contains(searchItem))
                    {
                        if (brandLength > 0 && item.Name.Length > brandLength)
                        {
                            result.Add(GetJustLastPath(searchItem, brandLength, (ProjectDatabaseBrand)item));
                        }
                        else
                        {
                            result.Add(item);
                        }
                    }
                }
            }

            // The comparer gets the text as typed, while matching used the lower-cased copy.
            result.Sort(new SearchResultComparer(m_textBoxSearch.Text));

            UpdateLandingControl(result);
        }

        /// <summary>
        /// Down moves focus into the list in front, using the same test as UpdateLandingControl;
        /// Escape and Return hide the form.
        /// </summary>
        void OnTextBoxSearchKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down && ListItems.Count > 0)
            {
                if (IsSourceNextPage() && ShouldButonLayndingBeVisible(m_type, ListItems))
                {
                    m_imageHost.Focus();
                    ms_landingControl.Focus();
                }
                else
                {
                    m_textHost.Focus();
                    ms_nonLandingControl.Focus();
                }
            }
            else if (e.KeyCode == Keys.Escape)
            {
                this.Hide();
            }
            else if (e.KeyCode == Keys.Return)
            {
                this.Hide();
            }
        }

        /// <summary>
        /// Builds a shortened path for display, walking from the parent of the last segment up to
        /// the root. Segments containing the search text are kept. Once a non-matching segment
        /// would push the length past maxPath, it and each later non-matching one become '...'
        /// until a matching segment resets this. Example, max 20, text 'kit', path
        /// 'Root\Projects\Kitchen\Plan': Kitchen is kept; Projects gives 8+12=20 and is kept; Root
        /// gives 4+21&gt;20, so the result is '...\Projects\Kitchen\Plan'.
        /// </summary>
        ProjectDatabaseBrand GetJustLastPath(string searchText, int maxPath, ProjectDatabaseBrand item)
        {
            if (item == null)
            {
                return null;
            }

            string[] paths = item.Name.Split('\\');
            if (paths.Length < 2)
            {
                return item;
            }

            string lastLvl = paths[paths.Length - 1];
            bool firstItem = false;
            for (int i = paths.Length - 2; i >= 0; i--)
            {
                if (paths[i].ToLowerInvariant().Contains(searchText))
                {
                    firstItem = false;
                }
                else
                {
                    if (firstItem || paths[i].Length + lastLvl.Length > maxPath)
                    {
                        firstItem = true;
                    }
                }
                lastLvl = (firstItem ? "...\\" : paths[i] + "\\") + lastLvl;
            }
            // Returns a new brand with the shortened text for both constructor values and the
            // original FolderPath; the stored entry is left unchanged.
            return new ProjectDatabaseBrand(lastLvl, lastLvl, item.FolderPath);
        }

        /// <summary>
        /// Each lost-focus handler hides the form unless focus went to another of its own controls
        /// or to the preview window, so moving between them keeps the form open.
        /// </summary>
        private void OnImageHostLostFocus(object sender, EventArgs e)
        {
            if (m_textHost.Focused || m_textBoxSearch.Focused || m_buttonLanding.Focused || m_buttonBack.Focused)
            {
                return;
            }

            if (previewForm.Focused)
            {
                return;
            }
            this.Hide();
        }

        /// <summary>
        /// Same rule as OnImageHostLostFocus, with this host left out of the check.
        /// </summary>
        void OnTextHostLostFocus(object sender, EventArgs e)
        {
            if (m_imageHost.Focused || m_textBoxSearch.Focused || m_buttonLanding.Focused || m_buttonBack.Focused)
            {
                return;
            }

            if (previewForm.Focused)
            {
                return;
            }
            this.Hide();
        }

        /// <summary>
        /// Same rule, with the landing button left out of the check.
        /// </summary>
        void OnButtonLandingLostFocus(object sender, EventArgs e)
        {
            if (m_imageHost.Focused || m_textBoxSearch.Focused || m_textHost.Focused || m_buttonBack.Focused)
            {
                return;
            }

            if (previewForm.Focused)
            {
                return;
            }
            this.Hide();
        }

        /// <summary>
        /// Same rule, with the search box left out of the check.
        /// </summary>
        void OnTextBoxSearchLostFocus(object sender, EventArgs e)
        {
            if (m_imageHost.Focused || m_textHost.Focused || m_buttonLanding.Focused || m_buttonBack.Focused)
            {
                return;
            }

            if (previewForm.Focused)
            {
                return;
            }
            this.Hide();
        }

        /// <summary>
        /// Same rule, with the back button left out of the check.
        /// </summary>
        void OnButtonBackLostFocus(object sender, EventArgs e)
        {
            if (m_textHost.Focused || m_textBoxSearch.Focused || m_buttonLanding.Focused || m_imageHost.Focused)
            {
                return;
            }

            if (previewForm.Focused)
            {
                return;
            }
            this.Hide();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
        }

        /// <summary>
        /// Raised while the code itself sets or focuses the search box, so
        /// OnTextBoxSearchTextChanged returns at once.
        /// </summary>
        bool isClearingTextBox;

        /// <summary>
        /// Sets the text with the flag raised, so the filter does not run for this change.
        /// </summary>
        void ClearTextBox()
        {
            isClearingTextBox = true;
            m_textBoxSearch.Text = string.Empty;
            isClearingTextBox = false;
        }

        /// <summary>
        /// Called after Fill and Show: the form is drawn anew and its search box takes the keys.
        /// </summary>
        public void UpdateForm()
        {
            Refresh();
            FocusSearchTextBox();
        }

        /// <summary>
        /// Focus is given with the same flag, so any text change raised while focusing does not
        /// refilter.
        /// </summary>
        internal void FocusSearchTextBox()
        {
            isClearingTextBox = true;
            m_textBoxSearch.Focus();
            isClearingTextBox = false;
        }

        /// <summary>
        /// When the form hides, both shared controls become transparent; UpdateLandingControl
        /// restores opacity 1 on the next fill.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!this.Visible)
            {
                ms_landingControl.Opacity = 0;
                ms_nonLandingControl.Opacity = 0;
            }
        }

        /// <summary>
        /// Disposes the designer container; the shared static list controls are not disposed here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. A 60-pixel top panel holds back on the left, landing and close on the
        /// right, and the search box below. A host panel fills the rest, with both ElementHosts
        /// docked over the same area, so BringToFront alone picks the visible list.
        /// </summary>
        void InitializeComponent()
        {
            m_mainPanel = new AdvancedPanel();
            m_buttonClose = new AdvancedButton();
            m_textBoxSearch = new SearchtextBox();
            m_buttonLanding = new AdvancedButton();
            m_buttonBack = new AdvancedButton();
            m_searchPanel = new AdvancedPanel();
            m_hostPanel = new AdvancedPanel();
            m_textHost = new ElementHost();
            m_imageHost = new ElementHost();
            m_iconPanel = new AdvancedPanel();
            this.m_mainPanel.SuspendLayout();
            this.m_hostPanel.SuspendLayout();
            this.m_iconPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_mainPanel
            // 
            this.m_mainPanel.Advanced3DBorder = false;
            this.m_mainPanel.BackColorGradient = Color.White;
            this.m_mainPanel.BottomBorder = false;
            this.m_mainPanel.Controls.Add(this.m_buttonClose);
            this.m_mainPanel.Controls.Add(this.m_buttonLanding);
            this.m_mainPanel.Controls.Add(this.m_buttonBack);
            this.m_mainPanel.Controls.Add(this.m_searchPanel);
            this.m_mainPanel.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_mainPanel.Dock = DockStyle.Top;
            this.m_mainPanel.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_mainPanel.IgnoreSkin = false;
            this.m_mainPanel.IsCurrent = false;
            this.m_mainPanel.Location = new Point(0, 0);
            this.m_mainPanel.Name = "advancedPanel1";
            this.m_mainPanel.NeedPaintDeepness = false;
            this.m_mainPanel.Size = new Size(283, 60);
            this.m_mainPanel.TabIndex = 0;
            this.m_mainPanel.TopBorder = false;
            this.m_mainPanel.UseGradient = false;
            // 
            // m_buttonClose
            // 
            this.m_buttonClose.ActiveTextColor = false;
            this.m_buttonClose.AdvancedMode = false;
            this.m_buttonClose.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.m_buttonClose.AutoCheck = false;
            this.m_buttonClose.AutoScaleIcon = false;
            this.m_buttonClose.BackColor = Color.Transparent;
            this.m_buttonClose.BackColorGradient = Color.White;
            this.m_buttonClose.BackgroundImageLayout = ImageLayout.Stretch;
            this.m_buttonClose.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonClose.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonClose.BottomColorGradient = Color.Empty;
            this.m_buttonClose.Checked = false;
            this.m_buttonClose.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonClose.Description = "";
            this.m_buttonClose.DisabledIcon = null;
            this.m_buttonClose.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_buttonClose.Icon = null;
            this.m_buttonClose.IconMouseDown = null;
            this.m_buttonClose.IconMouseOver = null;
            this.m_buttonClose.Id = null;
            this.m_buttonClose.IgnoreSkin = false;
            this.m_buttonClose.Location = new Point(252, 6);
            this.m_buttonClose.Name = "m_buttonClose";
            this.m_buttonClose.OneLine = false;
            this.m_buttonClose.Orientation = Orientation.Horizontal;
            this.m_buttonClose.ShowDialogIndicator = false;
            this.m_buttonClose.ShowMenuIndicator = false;
            this.m_buttonClose.ShowSettingsIndicator = false;
            this.m_buttonClose.Size = new Size(24, 24);
            this.m_buttonClose.Style = Priteza.Framework.Skin.Controls.ButtonStyles.StandardWithImage;
            this.m_buttonClose.TabIndex = 12;
            this.m_buttonClose.TextAntiAlias = false;
            this.m_buttonClose.TextOffset = 0;
            this.m_buttonClose.UseOverline = false;
            this.m_buttonClose.UseRightLine = false;
            this.m_buttonClose.UseVisualStyleBackColor = false;
            // 
            // m_buttonBack
            // 
            this.m_buttonBack.ActiveTextColor = false;
            this.m_buttonBack.AdvancedMode = false;
            this.m_buttonBack.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.m_buttonBack.AutoCheck = false;
            this.m_buttonBack.AutoScaleIcon = false;
            this.m_buttonBack.BackColor = Color.Transparent;
            this.m_buttonBack.BackColorGradient = Color.Empty;
            this.m_buttonBack.BackgroundImageLayout = ImageLayout.Stretch;
            this.m_buttonBack.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonBack.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonBack.BottomColorGradient = Color.Empty;
            this.m_buttonBack.Checked = false;
            this.m_buttonBack.DarkShadeColor = Color.Empty;
            this.m_buttonBack.DisabledIcon = null;
            this.m_buttonBack.ForeColorGradient = Color.Empty;
            this.m_buttonBack.Icon = null;
            this.m_buttonBack.IconMouseDown = null;
            this.m_buttonBack.IconMouseOver = null;
            this.m_buttonBack.Id = null;
            this.m_buttonBack.IgnoreSkin = false;
            this.m_buttonBack.ImageAlign = ContentAlignment.MiddleLeft;
            this.m_buttonBack.Location = new Point(6, 6);
            this.m_buttonBack.Name = "m_buttonBack";
            this.m_buttonBack.OneLine = false;
            this.m_buttonBack.Orientation = Orientation.Horizontal;
            this.m_buttonBack.ShowDialogIndicator = false;
            this.m_buttonBack.ShowMenuIndicator = false;
            this.m_buttonBack.ShowSettingsIndicator = false;
            this.m_buttonBack.Size = new Size(24, 24);
            this.m_buttonBack.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonBack.TabIndex = 14;
            this.m_buttonBack.TextAlign = ContentAlignment.MiddleLeft;
            this.m_buttonBack.TextAntiAlias = false;
            this.m_buttonBack.TextOffset = 0;
            this.m_buttonBack.UseOverline = false;
            this.m_buttonBack.UseRightLine = false;
            this.m_buttonBack.UseVisualStyleBackColor = false;
            // 
            // m_buttonLanding
            // 
            this.m_buttonLanding.ActiveTextColor = false;
            this.m_buttonLanding.AdvancedMode = false;
            this.m_buttonLanding.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.m_buttonLanding.AutoCheck = false;
            this.m_buttonLanding.AutoScaleIcon = false;
            this.m_buttonLanding.BackColor = Color.Transparent;
            this.m_buttonLanding.BackColorGradient = Color.Empty;
            this.m_buttonLanding.BackgroundImageLayout = ImageLayout.Stretch;
            this.m_buttonLanding.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonLanding.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonLanding.BottomColorGradient = Color.Empty;
            this.m_buttonLanding.Checked = false;
            this.m_buttonLanding.DarkShadeColor = Color.Empty;
            this.m_buttonLanding.Description = "Show series preview";
            this.m_buttonLanding.DisabledIcon = null;
            this.m_buttonLanding.ForeColorGradient = Color.Empty;
            this.m_buttonLanding.Icon = null;
            this.m_buttonLanding.IconMouseDown = null;
            this.m_buttonLanding.IconMouseOver = null;
            this.m_buttonLanding.Id = null;
            this.m_buttonLanding.IgnoreSkin = false;
            this.m_buttonLanding.ImageAlign = ContentAlignment.MiddleLeft;
            this.m_buttonLanding.Location = new Point(223, 6);
            this.m_buttonLanding.Name = "m_buttonLanding";
            this.m_buttonLanding.OneLine = false;
            this.m_buttonLanding.Orientation = Orientation.Horizontal;
            this.m_buttonLanding.ShowDialogIndicator = false;
            this.m_buttonLanding.ShowMenuIndicator = false;
            this.m_buttonLanding.ShowSettingsIndicator = false;
            this.m_buttonLanding.Size = new Size(24, 24);
            this.m_buttonLanding.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonLanding.TabIndex = 14;
            this.m_buttonLanding.TextAlign = ContentAlignment.MiddleLeft;
            this.m_buttonLanding.TextAntiAlias = false;
            this.m_buttonLanding.TextOffset = 0;
            this.m_buttonLanding.UseOverline = false;
            this.m_buttonLanding.UseRightLine = false;
            this.m_buttonLanding.UseVisualStyleBackColor = false;
            // 
            // m_searchPanel
            // 
            this.m_searchPanel.Advanced3DBorder = false;
            this.m_searchPanel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.m_searchPanel.BackColorGradient = Color.White;
            this.m_searchPanel.BorderStyle = BorderStyle.FixedSingle;
            this.m_searchPanel.BottomBorder = false;
            this.m_searchPanel.Controls.Add(this.m_textBoxSearch);
            this.m_searchPanel.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_searchPanel.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_searchPanel.IgnoreSkin = true;
            this.m_searchPanel.IsCurrent = false;
            this.m_searchPanel.Location = new Point(13, 36);
            this.m_searchPanel.Name = "m_searchPanel";
            this.m_searchPanel.NeedPaintDeepness = false;
            this.m_searchPanel.Size = new Size(257, 23);
            this.m_searchPanel.TabIndex = 13;
            this.m_searchPanel.TopBorder = false;
            this.m_searchPanel.UseGradient = false;
            // 
            // m_textBoxSearch
            // 
            this.m_textBoxSearch.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular);
            this.m_textBoxSearch.Location = new Point(2, 2);
            this.m_textBoxSearch.Name = "m_textBoxSearch";
            this.m_textBoxSearch.AutoSize = false;
            this.m_textBoxSearch.Size = new Size(269, 22);
            this.m_textBoxSearch.TabIndex = 1;
            this.m_textBoxSearch.BorderStyle = BorderStyle.None;
            this.m_textBoxSearch.TextChanged += new EventHandler(OnTextBoxSearchTextChanged);
            this.m_textBoxSearch.KeyDown += new KeyEventHandler(OnTextBoxSearchKeyDown);
            // 
            // m_hostPanel
            // 
            this.m_hostPanel.Advanced3DBorder = false;
            this.m_hostPanel.BackColorGradient = Color.White;
            this.m_hostPanel.BottomBorder = false;
            this.m_hostPanel.Controls.Add(this.m_textHost);
            this.m_hostPanel.Controls.Add(this.m_imageHost);
            this.m_hostPanel.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_hostPanel.Dock = DockStyle.Fill;
            this.m_hostPanel.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_hostPanel.IgnoreSkin = false;
            this.m_hostPanel.IsCurrent = false;
            this.m_hostPanel.Location = new Point(0, 0);
            this.m_hostPanel.Name = "m_hostPanel";
            this.m_hostPanel.NeedPaintDeepness = false;
            this.m_hostPanel.Size = new Size(283, 956);
            this.m_hostPanel.TabIndex = 1;
            this.m_hostPanel.TopBorder = false;
            this.m_hostPanel.UseGradient = false;
            // 
            // m_textHost
            // 
            this.m_textHost.Dock = DockStyle.Fill;
            this.m_textHost.Location = new Point(0, 0);
            this.m_textHost.Name = "m_textHost";
            this.m_textHost.Size = new Size(283, 956);
            this.m_textHost.TabIndex = 0;
            this.m_textHost.Text = "m_textHost";
            this.m_textHost.Child = null;
            // 
            // m_imageHost
            // 
            this.m_imageHost.Dock = DockStyle.Fill;
            this.m_imageHost.Location = new Point(0, 0);
            this.m_imageHost.Name = "m_imageHost";
            this.m_imageHost.Size = new Size(283, 956);
            this.m_imageHost.TabIndex = 0;
            this.m_imageHost.Text = "m_imageHost";
            this.m_imageHost.Child = null;
            // 
            // m_iconPanel
            // 
            this.m_iconPanel.Advanced3DBorder = false;
            this.m_iconPanel.BackColorGradient = Color.White;
            this.m_iconPanel.BorderStyle = BorderStyle.FixedSingle;
            this.m_iconPanel.BottomBorder = false;
            this.m_iconPanel.Controls.Add(this.m_hostPanel);
            this.m_iconPanel.Controls.Add(this.m_mainPanel);
            this.m_iconPanel.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_iconPanel.Dock = DockStyle.Fill;
            this.m_iconPanel.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.m_iconPanel.IgnoreSkin = false;
            this.m_iconPanel.IsCurrent = false;
            this.m_iconPanel.Location = new Point(0, 0);
            this.m_iconPanel.Name = "m_mainPanel";
            this.m_iconPanel.NeedPaintDeepness = false;
            this.m_iconPanel.Size = new Size(285, 958);
            this.m_iconPanel.TabIndex = 2;
            this.m_iconPanel.TopBorder = false;
            this.m_iconPanel.UseGradient = false;
            // 
            // SideBrowserBrandSeriesForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ControlLightLight;
            this.ClientSize = new Size(285, 958);
            this.ControlBox = false;
            this.Controls.Add(this.m_iconPanel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "SideBrowserBrandSeriesForm";
            this.ShowIcon = false;
            this.Text = "Basket Browser Brand Series";
            this.m_mainPanel.ResumeLayout(false);
            this.m_hostPanel.ResumeLayout(false);
            this.m_iconPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
