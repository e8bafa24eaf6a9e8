using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Additional.SaniBrowser;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Tiles;
using Priteza.Framework;
using Priteza.Framework.DB.Tile;
using Priteza.Framework.Document;
using static Priteza.Framework.Get;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Utils.WPF;
using WPFControls.SearchBrandSeries;
using System;
using Priteza.Utils;
// ReSharper disable PossibleNullReferenceException

namespace Priteza.MiroTo.SearchBrandSeries
{
    /// <summary>
    /// Helper class for setting quick search form auto complete lists
    /// </summary>
    public class AutocompleteListItemsHalper 
    {
        /// <summary>
        /// The list view items of tile brands and series
        /// </summary>
        private static List<BrandSeriesListViewItem> _items = new List<BrandSeriesListViewItem>();

        /// <summary>
        /// Gets the list view items.
        /// </summary>
        /// <param name="brands">The brands.</param>
        /// <param name="tileRange">The tile range.</param>
        /// <param name="dateTimeStartNew">The date time start new.</param>
        /// <returns></returns>
        public static List<BrandSeriesListViewItem> GetListViewItems(BrandCollection brands, int tileRange, DateTime dateTimeStartNew)
        {

            //create list view items
            _items.Clear();
            // The same static list is cleared and refilled on every call and handed back, so a
            // list returned earlier changes when this runs again; callers that keep it must copy
            // it first.
            foreach (System.Collections.DictionaryEntry item in brands)
            {
              //  get brand
                Brand brand = item.Value as Brand;
                // Entries whose value is not a Brand are skipped, so an empty or mixed collection
                // gives fewer rows rather than an error.
                if (brand == null) continue;
                //create list view item for brand
                _items.Add(new BrandSeriesListViewItem(Priteza.Framework.DB.Tile.TileDBManager.GetTranslatedName(brand)));
                //add series for child
                AddSeriesForBrand(brand, tileRange, dateTimeStartNew);
             
            }
            // Order is each brand row followed by its series rows, in the order the collections
            // enumerate.
            return _items;
        }
        /// <summary>
        /// Adds the series for brand.
        /// </summary>
        /// <param name="brand">The brand.</param>
        /// <param name="tileRange">The tile range.</param>
        /// <param name="dateTimeStartNew">The date time start new.</param>
        private static void AddSeriesForBrand(Brand brand, int tileRange, DateTime dateTimeStartNew)
        {
            // Only series within the given tile range and start date are listed, so a brand with
            // no matching series still gets its own row but no children.
            SeriesCollection series = Priteza.Framework.DB.Tile.TileDBManager.Instance.Series.GetSubset(brand, tileRange, dateTimeStartNew);
            foreach (System.Collections.DictionaryEntry s in series)
            {
                Series ser = s.Value as Series;
                if (ser == null) continue;
                // A series without a group hangs under the brand name; a grouped series hangs
                // under its group name instead, so the brand is not its parent.
                if (ser.SeriesGroup == null)
                {
                    _items.Add(new BrandSeriesListViewItem(Priteza.Framework.DB.Tile.TileDBManager.GetTranslatedName(brand), ser.ToString()));
                }
                else
                { // add brand-series group
                    var group = new BrandSeriesListViewItem(ser.SeriesGroup.ToString());
                    // Several series can share one group, so the group row is added only once;
                    // this relies on the item type's equality, and the check scans the whole list
                    // for each grouped series.
                    if (!_items.Contains(group))
                    {
                        _items.Add(group);
                    }
                    // The child row is added even when its group row already existed, so series of
                    // one group stay in one block only if they arrive together.
                    _items.Add(new BrandSeriesListViewItem(ser.SeriesGroup.ToString(), ser.ToString()));
                }
            }

        }
        /// <summary>
        /// Gets the list item.
        /// </summary>
        /// <param name="series">The series.</param>
        /// <returns></returns>
        public static BrandSeriesListViewItem GetListViewItem(Series series)
        {
            // Built the same way as ungrouped series rows in AddSeriesForBrand, so it matches
            // those rows but not rows for grouped series, whose parent is the group name.
            return new BrandSeriesListViewItem(Priteza.Framework.DB.Tile.TileDBManager.GetTranslatedName(series.Brand), series.ToString());
        }
        /// <summary>
        /// Gets the list items.
        /// </summary>
        /// <param name="productGroupMode">The product group mode.</param>
        /// <param name="saniDatabases">The sani databases.</param>
        /// <param name="subCategories">The sub categories.</param>
        /// <returns></returns>
        public static List<BrandSeriesListViewItem> GetListViewItems(ProductGroupModes productGroupMode,
            List<ISanitaryDatabase> saniDatabases, List<SanitarySubCategory> subCategories = null)
        {
            var auto = new List<BrandSeriesListViewItem>();
            // In subcategory mode the database list is not read at all, so it may be null there;
            // in every other mode it must not be null.
            if (productGroupMode == ProductGroupModes.SubCategory)
            {
                if (subCategories == null)
                {
                    // A null list means all subcategories; an empty list is kept and gives no
                    // rows.
                    subCategories = SanitaryDatabaseManager.Instance.GetAllSubCutegories();
                }
                foreach (SanitarySubCategory subCategory in subCategories)
                {
                    // Subcategory rows are top-level only and have no parent text.
                    var item = new BrandSeriesListViewItem(subCategory.Description);
                    auto.Add(item);
                }
            }
            else
            {
                foreach (ISanitaryDatabase database in saniDatabases)
                {
                    auto.Add(new BrandSeriesListViewItem(database.BrandName));
                    // This database type lists its series by name through its own store, and the
                    // continue keeps the generic GetSeries path from adding them a second time.
                    if (database.DatabaseType == SanitaryDatabaseTypes.Drametro)
                    {
                        // The cast depends on the type flag; if the flag and the class ever
                        // disagree, the next line throws on null.
                        var drametro = database as DrametroDatabase;
                        var argeserieslist = drametro.DrametroDb.GetSeriesName();
                        auto.AddRange(argeserieslist.Select(argeseries => new BrandSeriesListViewItem(database.BrandName, argeseries)));
                        continue;
                    }
                    // Each series is shown by its extended description under the brand name.
                    List<ISanitarySeries> series = database.GetSeries(true);
                    auto.AddRange(series.Select(s => new BrandSeriesListViewItem(database.BrandName, s.DescriptionExtended)));
                }
            }
            return auto;
        }
    }

    /// <summary>
    /// Quick search control for search tiles
    /// </summary>
    public  class SearchTextBoxControl : SearchTextBoxControlBase
    {
        /// <summary>
        /// Occurs when [autocomplete item selected].
        /// </summary>
        public event AutocompleteItemSelectedDelegate AutocompleteItemSelected;
        /// <summary>
        /// Auto complete delegate
        /// </summary>
        /// <param name="item">The selected item.</param>
        /// <param name="parent">The parent of the selected item.</param>
        public delegate void AutocompleteItemSelectedDelegate(string item, string parent);
        /// <summary>
        /// Cleared while the reset button clears the box, so the text-changed handler does not
        /// rebuild or reopen the list during the reset.
        /// </summary>
        private bool _textChanged = true;

        /// now using QuickSearchFormWPF
        /// <summary>
        /// The _quick search form wpf
        /// </summary>
        protected readonly QuickSearchFormWPF _quickSearchFormWPF;

        private System.ComponentModel.IContainer components;
        protected AdvancedTextBoxWatermark _textBoxSearch;
        private AdvancedPanel _panelMain;
        protected AdvancedPictureBox _pictureBoxReset;
        private AdvancedPanel _panelSearchText;
        private AdvancedPictureBox _pictureBoxSearchIcon;
        private AdvancedPanel panel2;
        private AdvancedPanel panel1;
        private System.Windows.Forms.TextBox textBox1;
        protected System.Windows.Forms.PictureBox _pictureBoxLoading;

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchTextBoxControl"/> class.
        /// </summary>
        public SearchTextBoxControl()
        {
            // Any failure during setup is swallowed, so the control can end up half built with the
            // form or handlers missing and later calls on them failing.
            try
            {
                // Child controls must exist before the lines below attach handlers to them or set
                // their font.
                InitializeStyle();

                _quickSearchFormWPF = new QuickSearchFormWPF();
               
                //quick search form will be elements of autocomplete
                _quickSearchFormWPF.ItemSelectedByMouse += _quickSearchFormWPF_ItemSelectedByMouse;

                _textBoxSearch.LostFocus +=_textBoxSearch_LostFocus;
                
                // Replaces the font set in InitializeStyle with the skin font.
                _textBoxSearch.Font = Get.SkinManager.DefaultFont;
                SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);
                SetSkin();

                Invalidated += OnInvalidated;
                Get.SkinManager.SkinThemeChanged += OnSkinThemeChanged;
                EditionManager.EditionLoadedEvent += OnEditionLoadedEvent;
                // Static events hold this control through its handlers, and nothing here removes
                // them, so the control stays reachable after it is disposed.
                ProjectCacheManager.CacheLoadingStarted += () => OnCacheLoadingStarted(true);
                ProjectCacheManager.CacheLoadingFinished += (s, e) => OnCacheLoadingStarted(false);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Called when [skin theme changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnSkinThemeChanged(object sender, EventArgs e)
        {
            SetSkin();
        }
        /// <summary>
        /// Called when [edition loaded event].
        /// </summary>
        private void OnEditionLoadedEvent()
        {
            SetControlSkin();
        }

        /// <summary>
        /// Sets the skin.
        /// </summary>
        private void SetSkin()
        {
            _pictureBoxSearchIcon.Image = Get.SkinManager.GetIconById("Main\\SearchSmall.ico", 16).ToBitmap();
            _pictureBoxSearchIcon.Cursor = System.Windows.Forms.Cursors.Arrow;
            _pictureBoxReset.Image = Get.SkinManager.GetIconById("Main\\arrow_reset.ico", 16).ToBitmap(); ;
            _pictureBoxReset.Cursor = Get.SkinManager.GetCursorById("goInside.cur");
            _panelMain.BackColor = ColorSchema.ControlBackColor;
            _panelSearchText.BackColor = ColorSchema.ControlBackColor;
            panel1.BackColor = ColorSchema.ControlBackColor;
            panel2.BackColor = ColorSchema.ControlBackColor;
            _textBoxSearch.ForeColor = ColorSchema.FontColor;
            _pictureBoxSearchIcon.BackColor = ColorSchema.ControlBackColor;
            _pictureBoxSearchIcon.DarkShadeColor = ColorSchema.ControlBackColor;
            _pictureBoxReset.BackColor = ColorSchema.ControlBackColor;
            _pictureBoxReset.DarkShadeColor = ColorSchema.ControlBackColor;
            
        }
        /// <summary>
        /// Propagates the invalidated.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.InvalidateEventArgs"/> instance containing the event data.</param>
        private void OnInvalidated(object sender, System.Windows.Forms.InvalidateEventArgs e)
        {
            SetControlSkin();
        }
        /// <summary>
        /// Handles the TextChanged event of the _textBoxSearch control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected virtual void _textBoxSearch_TextChanged(object sender, EventArgs e)
        {
            // Set false only during the reset click, so clearing the text there skips this
            // handler.
            if (!_textChanged) return;
            string text = _textBoxSearch.Text;
            text = text.Trim();
            
            // Lookup runs only for non-empty text; a failed lookup counts the same as empty text
            // and hides the list.
            bool createItems = (!string.IsNullOrEmpty(text) && _quickSearchFormWPF.TryCreateAutocompleteItems(text));
            if (text == string.Empty || createItems == false)
            {

                _quickSearchFormWPF.ClearAutocomplete();
                {
                    _quickSearchFormWPF.Visibility = System.Windows.Visibility.Hidden;
                }
            }
            else
            {
                // The list window is positioned only when it is being opened, so it keeps its
                // place while the user goes on typing.
                if(_quickSearchFormWPF.Visibility == System.Windows.Visibility.Hidden
                    || _quickSearchFormWPF.Visibility == System.Windows.Visibility.Collapsed)
                {
                    if (text != string.Empty)
                    {
                        double dpiWidth, dpiHeight;
                       LayoutUtils.GetDPIScale(out dpiWidth, out dpiHeight);
                        // The bottom-left corner of this control in screen pixels, so the list
                        // opens directly below it.
                        var formPosition = PointToScreen(new System.Drawing.Point(0, Height));
                        // Screen pixels are scaled into WPF units; for example a point at y 400
                        // with a scale factor of 0.8 gives 320.
                        _quickSearchFormWPF.ShowForm(formPosition.X*dpiWidth, formPosition.Y*dpiHeight ,Width);
                    }
                }
            }
            
            // The reset button shows only while the trimmed text is not empty, so text made only
            // of spaces hides it.
            if (text == string.Empty && _pictureBoxReset.Visible)
            {
                _pictureBoxReset.Visible = false;
            }
            else if (text != string.Empty && !_pictureBoxReset.Visible)
            {
                _pictureBoxReset.Visible = true;
            }
            // The list is filled after the window is shown, and only when matches were found.
            if(createItems)
                _quickSearchFormWPF.FillListView();
            // After the first character is typed the caret is put at the end of the text, and
            // focus is then taken back from the list window.
            if (_textBoxSearch.Text.Length == 1)
            {
                _textBoxSearch.Select(_textBoxSearch.Text.Length, 0);
            }
            _textBoxSearch.Focus();
        }



        /// <summary>
        /// Handles the PreviewKeyDown event of the _textBoxSearch control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.PreviewKeyDownEventArgs"/> instance containing the event data.</param>
        private void _textBoxSearch_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
        {
            // Arrow and Enter keys act on the list only while it is open; otherwise they keep
            // their normal meaning in the text box.
            if (!_quickSearchFormWPF.IsVisible)
                return;

            if (e.KeyCode == System.Windows.Forms.Keys.Down)
            {
                _quickSearchFormWPF.SelectNextItem();
            }
            else if(e.KeyCode == System.Windows.Forms.Keys.Up)
            {
                _quickSearchFormWPF.SelectPreviousItem();
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                OnEnterPressed();
            }
        }

        /// <summary>
        /// Handles the KeyDown event of the _textBoxSearch control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
        private void _textBoxSearch_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if(e.KeyCode == System.Windows.Forms.Keys.Up ||
                e.KeyCode == System.Windows.Forms.Keys.Down)
            {
                // Stops Up and Down from moving the caret inside the text box while they move the
                // list selection.
                e.Handled = true;
            }
        }


        /// <summary>
        /// Handles the LostFocus event of the _textBoxSearch control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _textBoxSearch_LostFocus(object sender, EventArgs e)
        {
            
        }
      
        /// <summary>
        /// Handles the Click event of the _pictureBoxReset control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _pictureBoxReset_Click(object sender, EventArgs e)
        {
            // Suppresses the text-changed handler while the text is cleared; it must be turned
            // back on at the end or typing will stop filling the list.
            _textChanged = false;
            ResetControl();
            // Moving focus away and back makes the text box get focus again after the click.
            _pictureBoxReset.Focus();
            _textBoxSearch.Focus();
            _pictureBoxReset.Visible = false;
            _textChanged = true;
         
        }
        /// <summary>
        /// Handles the ItemSelectedByMouse event of the _quickSearchFormWPF control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _quickSearchFormWPF_ItemSelectedByMouse(object sender, EventArgs e)
        {
            OnEnterPressed();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.UserControl.Load"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            SetControlSkin();
            _textBoxSearch.Hint = FrameworkStrings.SEARCH;
            _textBoxSearch.HintColor = ColorSchema.FontSecondaryColor;
            // The inner panel is sized here as well, because no size change may happen after load.
            OnSizeChanged();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.SizeChanged"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            OnSizeChanged();
        }
        /// <summary>
        /// Sets the skin.for cotrol skin manager
        /// </summary>
        private void SetControlSkin()
        {
            _panelSearchText.BackColor = ColorSchema.ControlBackColor;
            panel2.BackColor = ColorSchema.ControlBackColor;
            panel1.BackColor = ColorSchema.ControlBackColor;
            _textBoxSearch.ForeColor = ColorSchema.FontColor;
            _textBoxSearch.BackColor = ColorSchema.ControlBackColor;
            _pictureBoxSearchIcon.BackColor = ColorSchema.ControlBackColor;
            _pictureBoxSearchIcon.DarkShadeColor = ColorSchema.ControlBackColor;
            _pictureBoxReset.BackColor = ColorSchema.ControlBackColor;
            _pictureBoxReset.DarkShadeColor = ColorSchema.ControlBackColor;
        }
        /// <summary>
        /// Raised when size changed
        /// </summary>
        private void OnSizeChanged()
        {
          
                // Leaves a one-pixel frame on every side, where the grey back color of this
                // control shows as a border; for example a 250 by 20 control gets a 248 by 18
                // panel.
                _panelMain.Location = new System.Drawing.Point(1, 1);
                _panelMain.Width = Width - 2;
                _panelMain.Height = Height - 2;
           
        }
        /// <summary>
        /// Raises when enter presses
        /// </summary>
        private void OnEnterPressed()
        {
            // The selection is read before the text is cleared, because clearing the text can
            // empty the list through the text-changed handler.
            string productGroup;
            var brand = _quickSearchFormWPF.GetSelectedItem(out productGroup);
            _textBoxSearch.Clear();
            // With no subscriber the text is still cleared but the selection is dropped without
            // being reported.
            if (AutocompleteItemSelected != null)
            {
                _quickSearchFormWPF.ClearAutocomplete();
                _quickSearchFormWPF.Visibility = System.Windows.Visibility.Hidden;
                // Passes the item name first and its parent text second, matching the delegate
                // order.
                AutocompleteItemSelected(brand, productGroup);
            }
            
        }
        /// <summary>
        /// Called when [cache loading started].
        /// </summary>
        /// <param name="started">if set to <c>true</c> [started].</param>
        private void OnCacheLoadingStarted(bool started)
        {

           
        }
        /// <summary>
        /// Determines whether [is quick search control focused].
        /// </summary>
        /// <returns></returns>
        public bool IsQuickSearchControlFocused()
        {
            return _textBoxSearch.Focused;
        }
        /// <summary>
        /// Resets the control.
        /// </summary>
        public void ResetControl()
        {
            _textBoxSearch.Clear();
            _quickSearchFormWPF.ClearAutocomplete();
            // Only a visible list is hidden, so a collapsed one stays collapsed.
            if (_quickSearchFormWPF.Visibility == System.Windows.Visibility.Visible)
            {
                _quickSearchFormWPF.Visibility = System.Windows.Visibility.Hidden;
            }
            
        }
        /// <summary>
        /// Adds the series for quick search
        /// </summary>
        /// <param name="item">The item.</param>
        public void AddSeries(BrandSeriesListViewItem item)
        {
            _quickSearchFormWPF.AddSeries(item);
        }
        /// <summary>
        /// Removes the series.
        /// </summary>
        /// <param name="item">The item.</param>
        public void RemoveSeries(BrandSeriesListViewItem item)
        {
            _quickSearchFormWPF.RemoveSeries(item);
        }
        /// <summary>
        /// Fills the autocomplete list.use for Tiles catalog
        /// </summary>
        /// <param name="items">The items.</param>
        public virtual void FillAutocompleteList(List<BrandSeriesListViewItem> items)
        {
            _quickSearchFormWPF.SetAutocompleteSource(items);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the components container is disposed here; child controls are freed by the base
            // class.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the child controls.
        /// </summary>
        private void InitializeStyle()
        {
            _textBoxSearch = new AdvancedTextBoxWatermark();
            _panelMain = new AdvancedPanel();
            _panelSearchText = new AdvancedPanel();
            panel2 = new AdvancedPanel();
            _pictureBoxLoading = new System.Windows.Forms.PictureBox();
            _pictureBoxReset = new AdvancedPictureBox();
            panel1 = new AdvancedPanel();
            _pictureBoxSearchIcon = new AdvancedPictureBox();
            textBox1 = new System.Windows.Forms.TextBox();
            // Layout is suspended while the children are configured and then resumed in reverse
            // order, so docking is worked out only once at the end.
            _panelMain.SuspendLayout();
            _panelSearchText.SuspendLayout();
            panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_pictureBoxLoading).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_pictureBoxReset).BeginInit();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_pictureBoxSearchIcon).BeginInit();
            SuspendLayout();
            // 
            // _textBoxSearch
            // 
            _textBoxSearch.BackColor = System.Drawing.Color.White;
            _textBoxSearch.BorderStyle = System.Windows.Forms.BorderStyle.None;
            _textBoxSearch.Dock = System.Windows.Forms.DockStyle.Fill;
            _textBoxSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            _textBoxSearch.Location = new System.Drawing.Point(2, 3);
            _textBoxSearch.Name = "m_textBoxSearch";
            _textBoxSearch.Size = new System.Drawing.Size(192, 14);
            _textBoxSearch.TabIndex = 0;
            _textBoxSearch.TextChanged += _textBoxSearch_TextChanged;
            _textBoxSearch.KeyDown += _textBoxSearch_KeyDown;
            _textBoxSearch.PreviewKeyDown += _textBoxSearch_PreviewKeyDown;
            // 
            // _panelMain
            // 
            _panelMain.BackColor = System.Drawing.Color.White;
            // Controls are added in reverse order of docking: the Fill panel first, then the side
            // panels, so the side panels take their strips and the Fill panel gets what is left.
            _panelMain.Controls.Add(_panelSearchText);
            _panelMain.Controls.Add(panel2);
            _panelMain.Controls.Add(panel1);
            _panelMain.IgnoreSkin = true;
            _panelMain.Location = new System.Drawing.Point(3, 3);
            _panelMain.Name = "m_panelMain";
            _panelMain.Size = new System.Drawing.Size(244, 24);
            _panelMain.TabIndex = 1;
            // 
            // _panelSearchText
            // 
            _panelSearchText.Controls.Add(_textBoxSearch);
            _panelSearchText.Dock = System.Windows.Forms.DockStyle.Fill;
            _panelSearchText.Location = new System.Drawing.Point(18, 0);
            _panelSearchText.Name = "m_panelSearchText";
            _panelSearchText.IgnoreSkin = true;
            _panelSearchText.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            _panelSearchText.Size = new System.Drawing.Size(192, 24);
            _panelSearchText.TabIndex = 1;
            // 
            // panel2
            // 
            panel2.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
            panel2.Controls.Add(_pictureBoxReset);
            panel2.Dock = System.Windows.Forms.DockStyle.Right;
            panel2.Location = new System.Drawing.Point(210, 0);
            panel2.Name = "panel2";
            panel2.IgnoreSkin = true;
            panel2.Size = new System.Drawing.Size(18, 24);
            panel2.TabIndex = 2;
            // 
            // _pictureBoxLoading
            // 
            _pictureBoxLoading.BackColor = System.Drawing.Color.Transparent;
            _pictureBoxLoading.Location = new System.Drawing.Point(0, 1);
            _pictureBoxLoading.Name = "m_pictureBoxLoading";
            _pictureBoxLoading.Size = new System.Drawing.Size(16, 16);
            _pictureBoxLoading.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            _pictureBoxLoading.TabIndex = 1;
            _pictureBoxLoading.TabStop = false;
            _pictureBoxLoading.Visible = false;
            // 
            // _pictureBoxReset
            // 
            _pictureBoxReset.BackColor = System.Drawing.Color.White;
            _pictureBoxReset.Cursor = System.Windows.Forms.Cursors.Hand;
            _pictureBoxReset.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            _pictureBoxReset.Location = new System.Drawing.Point(1, 1);
            _pictureBoxReset.Name = "m_pictureBoxReset";
            _pictureBoxReset.ShowDialogIndicator = false;
            _pictureBoxReset.ShowSettingsIndicator = false;
            _pictureBoxReset.Size = new System.Drawing.Size(16, 16);
            _pictureBoxReset.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            _pictureBoxReset.Style = AdvancedPictureBoxStyle.Flat;
            _pictureBoxReset.TabIndex = 2;
            _pictureBoxReset.TabStop = false;
            _pictureBoxReset.Visible = false;
            _pictureBoxReset.Click += _pictureBoxReset_Click;
            // 
            // panel1
            // 
            panel1.Controls.Add(_pictureBoxSearchIcon);
            panel1.Dock = System.Windows.Forms.DockStyle.Left;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Name = "panel1";
            panel1.IgnoreSkin = true;
            panel1.Size = new System.Drawing.Size(18, 24);
            panel1.TabIndex = 0;
            // 
            // _pictureBoxSearchIcon
            // 
            _pictureBoxSearchIcon.BackColor = System.Drawing.Color.White;
            _pictureBoxSearchIcon.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            _pictureBoxSearchIcon.Location = new System.Drawing.Point(2, 2);
            _pictureBoxSearchIcon.Name = "m_pictureBoxSearchIcon";
            _pictureBoxSearchIcon.ShowDialogIndicator = false;
            _pictureBoxSearchIcon.ShowSettingsIndicator = false;
            _pictureBoxSearchIcon.Size = new System.Drawing.Size(16, 16);
            _pictureBoxSearchIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            _pictureBoxSearchIcon.Style = AdvancedPictureBoxStyle.Flat;
            _pictureBoxSearchIcon.TabIndex = 2;
            _pictureBoxSearchIcon.TabStop = false;
            // 
            // textBox1
            // 
            textBox1.BackColor = System.Drawing.SystemColors.HotTrack;
            textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            textBox1.Enabled = false;
            textBox1.Location = new System.Drawing.Point(0, 0);
            textBox1.Multiline = true;
            textBox1.Name = "textBox1";
            textBox1.ShortcutsEnabled = false;
            textBox1.Size = new System.Drawing.Size(250, 20);
            textBox1.TabIndex = 1;
            // 
            // SearchTextBoxControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
            BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            // The panel is added before the disabled box with the same size, so it sits above it
            // in z-order.
            Controls.Add(_panelMain);
            Controls.Add(textBox1);
            Name = "SearchTextBoxControl";
            Size = new System.Drawing.Size(250, 20);
            _panelMain.ResumeLayout(false);
            _panelSearchText.ResumeLayout(false);
            _panelSearchText.PerformLayout();
            panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)_pictureBoxLoading).EndInit();
            ((System.ComponentModel.ISupportInitialize)_pictureBoxReset).EndInit();
            panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)_pictureBoxSearchIcon).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
