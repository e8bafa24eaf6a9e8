/*
 * Runs the toolbar and landing page of the sanitary object browser. Column header clicks re-sort
 * SanitaryObjectsToShow and refill the grid. Toolbar toggles store their state in module or user
 * settings. The landing button switches between the object grid and a landing page of items.
 * ShouldShowLandingPage sets the back button's text and enabled state, then decides from the
 * current selections, filters and search text whether the landing page applies. ApplyLandingState
 * swaps objectView and landingHost, creates the landing control on first use, and reports whether
 * the state changed, so callers refresh or reload only on a real switch.
 */
using NineRays.Obfuscator;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Priteza.ElneNo;
using Priteza.Datamodel.Additional.SaniBrowser;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.Util;
using WPFControls.LandingControl;

namespace SanitaryBrowser
{
    /// <summary>
    /// Diese Klasse zeigt ein Modul zum Browsen von sanitären Objekten.
    /// </summary>
    public partial class SanitaryBrowserControl : UserControl
    {
        #region Eventhandler

        /// <summary>
        /// Clicks on developerColumn are ignored. For other columns, the grid is refilled only when
        /// SortByColumn returns true. The selected tab index is used, and 0 is passed when no tab
        /// is selected (index -1).
        /// </summary>
        private void OnColumnHeaderClick(DataGridViewColumn column)
        {
            if (column == developerColumn)
            {
                return;
            }
            else if (SortByColumn(column))
            {
                int columnindex = mainTabs.SelectedIndex;

                if (columnindex == -1)
                {
                    columnindex = 0;
                }

                FillListView(false, columnindex, false);
            }
        }

        /// <summary>
        /// Prüft welches Attribut für die Sortierung angegeben wurde und sortiert Objekte
        /// nach dieser Angabe
        /// </summary>
        /// <param name="sortColumn">Die zu sortierende Spalte</param>
        /// <param name="fieldCicle">Gibt an ob bei gleicher Spalte die Richtung umgekehrt wird</param>
        [DontEncryptStrings]
        private bool SortByColumn(DataGridViewColumn sortColumn, bool fieldCicle = true)
        {
            if (sortColumn == null)
            {
                return false;
            }

            if (sortColumn.Name == "ShortDBname")
            {
                //Diese Spalte is in der Übersicht Abschnitt der Karte angezeicht und soll nicht sortiert werden
                return false;
            }

            // The direction flips only when fieldCicle is true and the clicked column is already
            // the sorted one. Clicking a new column keeps the current direction. Example: column 3
            // ascending, click 3 → descending; then click 5 → column 5, still descending.
            int column = sortColumn.Index;

            if (fieldCicle)
            {
                if (objectView.SortedColumn == column)
                {
                    // Richtung umkehren
                    if (objectView.Sorted == SortOrder.Ascending)
                    {
                        objectView.Sorted = SortOrder.Descending;
                    }
                    else
                    {
                        objectView.Sorted = SortOrder.Ascending;
                    }
                }
            }

            objectView.SortedColumn = column;

            // The column names are distinct, so at most one of these comparers sorts the list. The
            // method returns true even when no name matches.
            if (sortColumn.Name == "ObjectID")
            {
                SanitaryObjectsToShow.Sort(new ComparerISanitaryByObjectId());
            }

            if (sortColumn.Name == "Description")
            {
                SanitaryObjectsToShow.Sort(new ComparerISanitaryByDescription());
            }

            if (sortColumn.Name == "OrderNumber")
            {
                SanitaryObjectsToShow.Sort(new ComparerISanitaryByOrderNumber());
            }

            if (sortColumn.Name == "Thickness")
            {
                SanitaryObjectsToShow.Sort(new ComparerISanitaryByThickness());
            }

            if (sortColumn.Name == "Width")
            {
                SanitaryObjectsToShow.Sort(new ComparerISanitaryByWidth());
            }

            if (sortColumn.Name == "Height")
            {
                SanitaryObjectsToShow.Sort(new ComparerISanitaryByHeight());
            }

            if (sortColumn.Name == "Price")
            {
                SanitaryObjectsToShow.Sort(new ComparerISanitaryByPrice());
            }

            if (sortColumn.Name == "FrontAppearance")
            {
                SanitaryObjectsToShow.Sort(new ComparerISanitaryByFrontAppearance());
            }

            if (sortColumn.Name == "TypeClass")
            {
                SanitaryObjectsToShow.Sort(new ComparerISanitaryByTypeClass());
            }

            // Descending order comes from reversing the list after the comparer sort.
            if (objectView.Sorted == SortOrder.Descending)
            {
                SanitaryObjectsToShow.Reverse();
            }

            return true;
        }

        /// <summary>
        /// The button toggles its own checked state. Subscribers of ButtonExtendedInfoClick receive
        /// the new state, and the call is skipped when there are none.
        /// </summary>
        private void OnExtendedInfoClick(object sender, EventArgs e)
        {
            extendedInfoButton.Checked = !extendedInfoButton.Checked;

            if (ButtonExtendedInfoClick != null)
            {
                ButtonExtendedInfoClick(sender, extendedInfoButton.Checked);
            }
        }

        private void OnToolbarResize(object sender, EventArgs e)
        {
            // The needed width is the tooltip button's right edge in this control's coordinates
            // plus room for two scroll buttons. Example: edge 300, scroll button width 20 → 340,
            // so a panel width of 340 hides both buttons and 341 shows them.
            var basewidth = this.GetRightEdge(tooltipButton) + this.scrollPrevButton.Width * 2;
            var enableDetailedSearch = objectsPanel.Width > basewidth;

            scrollPrevButton.Visible = enableDetailedSearch;
            scrollNextButton.Visible = enableDetailedSearch;
        }

        /// <summary>
        /// Erhalten des rechten Rands eines Controls relativ zum Usercontrol.
        /// </summary>
        /// <param name="ctrl">Kontrolle für den Rand.</param>
        /// <returns></returns>
        private int GetRightEdge(Control ctrl)
        {
            var right = ctrl.Right;

            // ctrl.Right is relative to ctrl's direct parent, so each ancestor's X offset is added
            // up to, but not including, this control. Example: Right 50 inside a panel at X 10,
            // inside a strip at X 5 → 65.
            for (Control parent = ctrl.Parent; parent != null && parent != this; parent = parent.Parent)
            {
                right += parent.Location.X;
            }

            return right;
        }

        public int GetExtendedInfoButtonX()
        {
            // This returns the button's right edge, not its left, in this control's coordinates.
            return GetRightEdge(extendedInfoButton);
        }

        private void OnTooltipButtonClick(object sender, EventArgs e)
        {
            // The setting is stored as soon as the button toggles. The grid's native tooltip is
            // enabled exactly when this button is unchecked.
            tooltipButton.Checked = !tooltipButton.Checked;

            ModuleProperties.Instance.ShowSaniToolTip = tooltipButton.Checked;

            objectView.EnableNativeTooltip(!tooltipButton.Checked);
        }

        private void OnInfoSymbolsClick(object sender, EventArgs e)
        {
            infoSymbolsButton.Checked = !infoSymbolsButton.Checked;

            ModuleProperties.Instance.ShowSaniInfoSymbols = infoSymbolsButton.Checked;

            // The grid is refilled right away so the symbols appear or disappear. Unlike
            // OnColumnHeaderClick, a tab index of -1 is passed through unchanged.
            FillListView(false, mainTabs.SelectedIndex, true);
        }

        private void OnLandingButtonClick(object sender, EventArgs e)
        {
            collectionsButton.Checked = !collectionsButton.Checked;

            // The setting must be stored before ShouldShowLandingPage runs, because that method
            // reads ShowLandingPageInSaniBrowser.
            PritezaSettings.CurrentUserSettings.ShowLandingPageInSaniBrowser = collectionsButton.Checked;

            var isLandingPageVisible = ShouldShowLandingPage();

            // When ApplyLandingState reports no change, neither a landing refresh nor a list
            // reload happens.
            if (!ApplyLandingState(isLandingPageVisible))
            {
                return;
            }

            if (isLandingPageVisible)
            {
                RefreshLandingControl();
            }
            else
            {
                ReloadListView();
            }
        }

        private void ShowLandingMenu(object sender, EventArgs e)
        {
            // The menu opens directly below collectionsButton, at its left edge.
            landingMenu.Show(collectionsButton, new Point(0, collectionsButton.Height));
        }

        private void OnLandingMenuOpening(object sender, EventArgs e)
        {
            // The two items always show opposite states: infoMenuItem is checked when preview mode
            // is on.
            infoMenuItem.Checked = landingControl.PreviewMode;
            extendedInfoMenuItem.Checked = !landingControl.PreviewMode;
        }

        private void OnPreviewModeItemClick(object sender, EventArgs e)
        {
            // Any sender other than infoMenuItem turns preview mode off. Images are cleared before
            // they are generated again, so they are rebuilt in the new mode.
            landingControl.PreviewMode = sender == infoMenuItem;

            landingControl.ClearImages();

            landingControl.GenerateImages();
        }

        /// <summary>
        /// Kann die SeriesLandingPage anzeigen 
        /// </summary>
        public bool CanShowLandingPage { get; set; }

        public void SetLandingButtonsVisible(bool visible)
        {
            collectionsButton.Visible = visible;
            backButton.Visible = visible;
        }

        /// <summary>
        /// The first part only updates the back button, based on the current selection. In
        /// ProductType mode the checks run in order: series, then database, then subcategory. In
        /// other modes, any of series, product line, product type or series group comes first, then
        /// database. With nothing selected the button is disabled. The only early false here is a
        /// subcategory in ProductType mode while the landing setting is off.
        /// </summary>
        private bool ShouldShowLandingPage()
        {
            if (ModuleProperties.Instance.ProductGroupMode == ProductGroupModes.ProductType)
            {
                if (CurrentSeries != null)
                {
                    backButton.Text = FrameworkStrings.BACK_TO_BRAND;
                    backButton.Enabled = true;
                }
                else if (CurrentDatabase != null)
                {
                    backButton.Text = FrameworkStrings.BACK_TO_PRODUCT_TYPE;
                    backButton.Enabled = true;
                }
                else if (CurrentSanitarySubCategory != null)
                {
                    backButton.Text = FrameworkStrings.BACK_TO_ALL_PRODUCT_TYPES;
                    backButton.Enabled = true;

                    if (!PritezaSettings.CurrentUserSettings.ShowLandingPageInSaniBrowser)
                    {
                        return false;
                    }
                }
                else
                {
                    backButton.Text = FrameworkStrings.BACK_TO_ALL_PRODUCT_TYPES;
                    backButton.Enabled = false;
                }
            }
            else
            {
                if (CurrentSeries != null || CurrentProductLine != null || CurrentProductType != null || CurrentSeriesGroup != null)
                {
                    backButton.Text = FrameworkStrings.BACK_TO_BRAND;
                    backButton.Enabled = true;
                }
                else if (CurrentDatabase != null)
                {
                    backButton.Text = FrameworkStrings.BACK_TO_ALL_BRANDS;
                    backButton.Enabled = true;
                }
                else
                {
                    backButton.Text = FrameworkStrings.BACK_TO_ALL_BRANDS;
                    backButton.Enabled = false;
                }
            }

            // From here, each check that finds a collapsed state, a disabled landing page or a
            // selection below database level rules the landing page out.
            if (collapsedState)
            {
                return false;
            }

            if (!CanShowLandingPage)
            {
                return false;
            }

            if (CurrentSeries != null)
            {
                return false;
            }

            if (CurrentProductType != null)
            {
                return false;
            }

            if (CurrentProductLine != null)
            {
                return false;
            }

            if (CurrentSeriesGroup != null)
            {
                return false;
            }

            var so = objectTypeComboBox.SelectedItem as SanitarySubCategory;
            var sot = objectTypeCombo.SelectedItem as SanitaryObjectType;
            var sizeL = firstSizeComboBox.SelectedItem as SanitaryObjectSizeRange;
            var sizeW = filteredRangeComboBox.SelectedItem as SanitaryObjectSizeRange;
            var sizeH = heightRangeComboBox.SelectedItem as SanitaryObjectSizeRange;
            if (so != null || sot != null || sizeL != null || sizeW != null || sizeH != null)
            {
                return false;
            }

            // Typed text is checked as well as the selected items, so text that matches no item
            // still counts as an active filter.
            if (!String.IsNullOrEmpty(objectTypeComboBox.Text) || !String.IsNullOrEmpty(objectTypeCombo.Text) ||
                !String.IsNullOrEmpty(firstSizeComboBox.Text) || !String.IsNullOrEmpty(filteredRangeComboBox.Text) || !String.IsNullOrEmpty(heightRangeComboBox.Text))
            {
                return false;
            }

            // The IDM filter combos count only while IsIdmSelected is true.
            if (this.IsIdmSelected)
            {
                var tm = idmFilterCombo1.SelectedItem as FilterItem;
                var rm = idmFilterCombo7.SelectedItem as FilterItem;
                var sm = depthComboBox.SelectedItem as FilterItem;
                var th = idmFilterCombo4.SelectedItem as FilterItem;
                var tb = idmFilterCombo3.SelectedItem as FilterItem;
                var tt = idmFilterCombo2.SelectedItem as FilterItem;
                var ty = filterSubCategoryComboBox.SelectedItem as FilterItem;
                var uv = databaseComboBox.SelectedItem as FilterItem;
                if (tm != null || rm != null || sm != null || th != null || tb != null || tt != null || ty != null || uv != null)
                {
                    return false;
                }
            }

            // With the landing setting off, a selected database alone keeps the list. With it on,
            // a database can still show a landing page, unless a filter subcategory is also set
            // (checked next).
            if (!PritezaSettings.CurrentUserSettings.ShowLandingPageInSaniBrowser)
            {
                if (CurrentDatabase != null)
                {
                    return false;
                }
            }

            if (CurrentFilterSanitarySubCategory != null && CurrentDatabase != null)
            {
                return false;
            }

            if (!String.IsNullOrEmpty(searchBox.Text))
            {
                return false;
            }

            // When HasNoSelection() holds and objects are loaded, the list is shown instead of the
            // landing page.
            if (HasNoSelection() && SanitaryObjects != null && SanitaryObjects.Count > 0)
            {
                return false;
            }

            return true;
        }

        public event EventHandler BackButtonClick;

        private void btnShowBrands_Click(object sender, EventArgs e)
        {
            // The wait cursor stays for the whole handler call. The handler is copied to a local
            // so the null check and the call use the same delegate.
            using (new WaitCursor())
            {
                var handler = BackButtonClick;

                if (handler == null)
                {
                    return;
                }

                handler(sender, e);
            }
        }

        /// <summary>
        /// Wechselt zwischen LandingPage und Suche.
        /// </summary>
        private bool ApplyLandingState(bool showLandingPage)
        {
            // The overlay label is hidden only when switching to the landing page. Switching to
            // the list leaves it as it is.
            if (showLandingPage && overlayLabel.Visible)
            {
                overlayLabel.Visible = false;
            }

            // The landing control is created on the first call only; later calls reuse the
            // existing child.
            if (landingHost.Child == null)
            {
                var seriesLandingControl = CreateLandingControl();
                landingHost.Child = seriesLandingControl;
            }

            objectView.Visible = !showLandingPage;
            landingHost.Visible = showLandingPage;

            // Visibility is applied on every call, but true is returned only when the state
            // differs from the previous call. Example: landingShown false, argument true → true;
            // the same call again → false.
            var returnValue = landingShown != showLandingPage;
            landingShown = showLandingPage;
            return returnValue;
        }

        #endregion

        public event LandingItemClickHandler LandingControlItemClick;

        private void RaiseLandingControlItemClick(object item)
        {
            if (LandingControlItemClick != null)
            {
                LandingControlItemClick(item);
            }
        }

        public SeriesLandingControl CreateLandingControl()
        {
            // Each call replaces the landingControl field and wires its handlers to the new
            // instance. ApplyLandingState calls it only while landingHost has no child.
            landingControl = new SeriesLandingControl();
            landingControl.ItemClick += RaiseLandingControlItemClick;
            landingControl.GenerateLogo += LoadDatabaseLogo;
            return landingControl;
        }

        private static Image LoadDatabaseLogo(object item)
        {
            // The result is null for items that are not databases, or when the logo file does not
            // exist.
            var database = item as ISanitaryDatabase;

            if (database != null && File.Exists(database.GetLogoFileName()))
            {
                return ImageUtil.ReadImageFromFile(database.GetLogoFileName(), true);
            }

            return null;
        }

        public void RefreshLandingControl()
        {
            // listHost is hidden before the landing items are built.
            if (listHost.Visible)
            {
                listHost.Visible = false;
            }

            bool sizeFlag = true;
            // sizeFlag's initial value is always overwritten by the out parameter. The items are
            // sorted by name before being compared with the current source.
            List<SeriesLandingListItem> items = LandingListBuilder.BuildLandingItems(CurrentDatabase, CurrentSanitarySubCategory, out sizeFlag);
            items.Sort(ItemComparers.Default.CompareItemNames);

            var source = new ObservableCollection<SeriesLandingListItem>(items);

            // An equal source leaves the control's items, size resources and selection untouched.
            if (landingControl.IsSameSource(source))
            {
                return;
            }

            // The old items are cleared and size resources updated before the new source is set,
            // and SelectedLandingItem is passed along with it.
            landingControl.ClearItems();
            landingControl.UpdateSizeResources(sizeFlag);
            landingControl.SetSource(source, SelectedLandingItem);
        }

        public object SelectedLandingItem { get; set; }

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only when disposing is true; base cleanup always
            // runs afterwards.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
