/*
 * A WinForms panel of ten filter combo boxes for browsing tiles. FillFilters gathers the distinct
 * types, formats, thicknesses, colors and other values of the shown tiles into private value lists
 * while the combos are disabled. Those lists reach a combo only when it is about to drop down or
 * after the user picks a value, and then only for filters not yet chosen. A pick runs through
 * HandleChangeFilter, which stops gathering, stores the value for this browser and refills the
 * other combos. GetSelectedFilters turns the stored picks, plus brand and series, into a new
 * TileDatabaseFilters, and DontHandleEvent lets code set combo text or index without running that
 * pick path.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Tiles;
using System;
using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Datamodel;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework.DB;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.DB.Tile;

using Strings = Priteza.MiroTo.ControlsStrings;
namespace Priteza.MiroTo.BasketBrowser.FilterControls
{
    public partial class TileFiltersPanel : FiltersControl
    {
        /// <summary>
        /// Chosen in the constructor and read by DatabaseFilters to pick the side or main browser's
        /// filter set.
        /// </summary>
        private readonly bool sideBrowserFilters;
        /// <summary>
        /// True while FillComboboxes gathers values; StopFiltersLoadingThread or
        /// NotifyStopComboLoadingThread clear it, and AddComboboxItems checks it after each tile to
        /// stop early.
        /// </summary>
        private bool m_fComboBoxLoadingThreadFlag;
        /// <summary>
        /// The one filter picked most recently, or None when the last pick cleared a filter; the
        /// drop-down handler of that filter skips its refill so the list the pick came from stays
        /// put.
        /// </summary>
        private FilterNames m_lastUsedFilter;
        /// <summary>
        /// Kept apart from the layout panel's Dock because Top and Bottom are stored here but never
        /// applied to the panel; GetHeight reads it to choose between grid height and plain Height.
        /// </summary>
        private DockStyle m_DockControlStyle = DockStyle.Left;
        /// <summary>
        /// Value lists gathered from the shown tiles; they feed the combos but are not the combos'
        /// items, which are refilled from them on demand.
        /// </summary>
        private readonly TileTypeCollection m_Types = new TileTypeCollection();
        private readonly FormatCollection m_Formats = new FormatCollection();
        private readonly TileColorCollection m_Colors = new TileColorCollection();
        private readonly DestinationCollection m_Destenations = new DestinationCollection();
        private readonly UsageAreaCollection m_UsageArea = new UsageAreaCollection();
        private readonly List<Material> m_Materials = new List<Material>();
        private readonly TileStyleCollection m_TileStyles = new TileStyleCollection();
        private readonly List<string> m_TileSurfaces = new List<string>();
        private readonly List<string> m_TileQualities = new List<string>();
        /// <summary>
        /// Float thicknesses; UpdateFilterThickness turns the picked item back into a double
        /// through its text.
        /// </summary>
        private readonly List<float> m_Thicknesses = new List<float>();
        /// <summary>
        /// Dirty flags: true means the matching combo may be refilled from its value list; an
        /// UpdateFilter method sets one false once a value is picked, so the chosen combo keeps its
        /// items, and true again when the pick is cleared.
        /// </summary>
        private bool tileTypeDirty = true;
        private bool formatDirty = true;
        private bool thicknessDirty = true;
        private bool colorDirty = true;
        private bool materialDirty = true;
        private bool usageAreaDirty = true;
        private bool destinationDirty = true;
        private bool tileStyleDirty = true;
        private bool qualityDirty = true;
        private bool surfaceDirty = true;
        /// <summary>
        /// Locked by FillFilters so two gatherings never work on the shared value lists at once.
        /// </summary>
        private object m_commandExecuteLockObject = new object();

        /// <summary>
        /// Side or main browser's filter set from the selector singleton; all the Selected
        /// properties read and write through it, so no pick is cached in this panel.
        /// </summary>
        private TileDatabaseFilters DatabaseFilters
        {
            get
            {
                return this.sideBrowserFilters ? Priteza.Framework.Document.Selectors.TileFiltersSelector.Instance.SideBrowser : Priteza.Framework.Document.Selectors.TileFiltersSelector.Instance.MainBrowser;
            }
        }

        /// <summary>
        /// Builds the designer controls; captions stay the designer's fixed text until InitControl
        /// applies the localized strings.
        /// </summary>
        public TileFiltersPanel(bool sideBrowserFilters = false)
        {
            this.sideBrowserFilters = sideBrowserFilters;
            this.InitializeComponent();
        }

        /// <summary>
        /// Subscribes to language changes and sets the captions once now, so each later change
        /// re-runs ApplyLanguage.
        /// </summary>
        public void InitControl()
        {
            Priteza.Framework.Get.UIManager.ChangeLanguageEvent += OnChangeLanguage;
            this.ApplyLanguage();
        }

        /// <summary>
        /// Replaces the designer's fixed captions with the strings of the current language.
        /// </summary>
        private void ApplyLanguage()
        {
            this.m_comboBoxSurface.Caption = Strings.TILE_FILTER_SURFACE;
            this.m_comboBoxColor.Caption = Strings.TILE_FILTER_COLOR;
            this.m_comboBoxDestination.Caption = Strings.TILE_FILTER_DESTINATION;
            this.m_comboBoxFormat.Caption = Strings.TILE_FILTER_FORMAT;
            this.m_comboBoxTileStyles.Caption = Strings.TILE_FILTER_STYLE;
            this.m_comboBoxMaterial.Caption = Strings.TILE_FILTER_MATERIAL;
            this.m_comboBoxQuality.Caption = Strings.TILE_FILTER_QUALITY;
            this.m_comboboxExUsageArea.Caption = Strings.TILE_FILTER_USAGE_AREA;
            this.m_comboBoxType.Caption = Strings.TILE_FILTER_TYPE;
            this.m_comboBoxThickness.Caption = Strings.TILE_FILTER_THICKNESS;
        }

        private void OnChangeLanguage()
        {
            this.ApplyLanguage();
        }

        /// <summary>
        /// Any style other than Top or Bottom is passed to the layout panel; for Top and Bottom the
        /// panel keeps its current Dock and only GetHeight changes how it measures.
        /// </summary>
        public DockStyle DockControlStyle
        {
            get
            {
                return this.m_DockControlStyle;
            }
            set
            {
                this.m_DockControlStyle = value;
                if (this.m_DockControlStyle != DockStyle.Top && this.m_DockControlStyle != DockStyle.Bottom)
                    this.m_layoutPanel.Dock = value;
            }
        }

        /// <summary>
        /// Widths under 40 leave the combos as they are; otherwise each control in the flow panel,
        /// visible or not, gets the same width.
        /// </summary>
        public void SetFiltersWidth(int width)
        {
            if (width < 40)
                return;
            foreach (Control control in m_layoutPanel.Controls)
                control.Width = width;
        }

        /// <summary>
        /// For Top or Bottom docking, lays the visible combos out in a grid whose cell is the Type
        /// combo's size. Example: a 700-wide parent and 140-wide combos give 5 columns; 7 visible
        /// combos give 7/5 = 1 full row plus a remainder of 2, so 2 rows and 2 × 48 = 96. A parent
        /// narrower than one combo still counts as one column. Other docking returns the control's
        /// own Height.
        /// </summary>
        public override int GetHeight()
        {
            if (this.m_DockControlStyle == DockStyle.Top || m_DockControlStyle == DockStyle.Bottom)
            {
                int width = (Parent != null) ? Parent.Width : Width;

                // Whole combos per row; integer division drops a partial column.
                int columnCount = width / m_comboBoxType.Width;
                if (columnCount < 1)
                    columnCount = 1;

                int visibleComboCount = 0;
                foreach (Control control in m_layoutPanel.Controls)
                    if (control.Visible)
                        visibleComboCount++;
                // Ceiling division: one extra row when the count does not divide evenly.
                int rows = (visibleComboCount / columnCount) + ((visibleComboCount % columnCount) > 0 ? 1 : 0);

                return m_comboBoxType.Height * rows;
            }
            return Height;
        }

        /// <summary>
        /// Reports the gathering flag; it is true only inside FillComboboxes, until a stop or the
        /// end of gathering clears it.
        /// </summary>
        public bool ComboLoadingThreadIsRunning
        {
            get
            {
                return m_fComboBoxLoadingThreadFlag;
            }
        }

        /// <summary>
        /// One-shot guard: HandleChangeFilter drops the next selection event while it is true and
        /// resets it to false, so code that sets a combo's index or text sets it just before that
        /// change.
        /// </summary>
        private bool DontHandleEvent
        {
            get;
            set;
        }

        private static TileDBManager tileDBManager
        {
            get
            {
                return Priteza.Framework.Framework.Instance.TileDBManager;
            }
        }

        #region Override Base Members

        public override DatabaseTypes GetDatabaseType()
        {
            return DatabaseTypes.Tile;
        }

        /// <summary>
        /// Builds a fresh filter set named CUSTOM_FILTERS from the current picks. The brand comes
        /// from the series when one is given, else from the brand argument; both are taken with as,
        /// so an argument of another kind counts as absent and gives null. IsFavorite is copied
        /// only from a series.
        /// </summary>
        public override IDatabaseFilters GetSelectedFilters(IDatabaseBrand dbBrand, IDatabaseSeries dbSeries, IDatabaseFilters filter, bool applyIDMObjectFilter = false)
        {
            var dbBrand2 = dbBrand as TileDatabaseBrand;
            Brand brand = dbBrand2?.Brand;
            var dbSeries2 = dbSeries as TileDatabaseSeries;
            if ((dbSeries2 != null))
                brand = dbSeries2.Series.Brand;

            var selectedFilter = new TileDatabaseFilters
            {
                Name = Priteza.Framework.FrameworkStrings.CUSTOM_FILTERS,
                Brand = brand,
                Series = dbSeries2?.Series,
                Thickness = SelectedThickness,
                TileType = SelectedTileType,
                TileColor = SelectedTileColor,
                Format = SelectedFormat,
                Destination = SelectedDestination,
                TileStyle = SelectedTileStyle,
                Material = SelectedMaterial,
                UsageArea = SelectedUsageArea,
                TileQuality = SelectedQuality,
                TileSurface = SelectedSurface
            };
            if (dbSeries2 != null)
                selectedFilter.IsFavorite = dbSeries2.IsFavorite;
            return selectedFilter;
        }

        #endregion

        /// <summary>
        /// Visible properties show or hide single combos; hidden combos are skipped by
        /// SetComboboxEnableWithList and not counted by GetHeight.
        /// </summary>
        public bool VisibleTileType
        {
            get
            {
                return m_comboBoxType.Visible;
            }
            set
            {
                m_comboBoxType.Visible = value;
            }
        }

        public bool VisibleFormat
        {
            get
            {
                return m_comboBoxFormat.Visible;
            }
            set
            {
                m_comboBoxFormat.Visible = value;
            }
        }

        public bool VisibleThickness
        {
            get
            {
                return m_comboBoxThickness.Visible;
            }
            set
            {
                m_comboBoxThickness.Visible = value;
            }
        }

        public bool VisibleColor
        {
            get
            {
                return m_comboBoxColor.Visible;
            }
            set
            {
                m_comboBoxColor.Visible = value;
            }
        }

        public bool VisibleMaterial
        {
            get
            {
                return m_comboBoxMaterial.Visible;
            }
            set
            {
                m_comboBoxMaterial.Visible = value;
            }
        }

        public bool VisibleUsageArea
        {
            get
            {
                return m_comboboxExUsageArea.Visible;
            }
            set
            {
                m_comboboxExUsageArea.Visible = value;
            }
        }

        public bool VisibleDestination
        {
            get
            {
                return m_comboBoxDestination.Visible;
            }
            set
            {
                m_comboBoxDestination.Visible = value;
            }
        }

        public bool VisibleTileStyle
        {
            get
            {
                return m_comboBoxTileStyles.Visible;
            }
            set
            {
                m_comboBoxTileStyles.Visible = value;
            }
        }

        public bool VisibleQuality
        {
            get
            {
                return m_comboBoxQuality.Visible;
            }
            set
            {
                m_comboBoxQuality.Visible = value;
            }
        }

        public bool VisibleSurface
        {
            get
            {
                return m_comboBoxSurface.Visible;
            }
            set
            {
                m_comboBoxSurface.Visible = value;
            }
        }

        /// <summary>
        /// Returns a new list of all ten combos on each call, so the loops that enable, clear or
        /// reset them cover every filter in one fixed order.
        /// </summary>
        List<ComboBoxEx> GetComboboxes()
        {
            List<ComboBoxEx> comboboxes = new List<ComboBoxEx>
            {
                m_comboBoxType,
                m_comboBoxFormat,
                m_comboBoxThickness,
                m_comboBoxColor,
                m_comboBoxMaterial,
                m_comboboxExUsageArea,
                m_comboBoxDestination,
                m_comboBoxTileStyles,
                m_comboBoxQuality,
                m_comboBoxSurface
            };
            return comboboxes;
        }

        /// <summary>
        /// Clears the gathering flag and re-enables every combo at once, then raises
        /// OnSetFilterControlEnabled with true so listeners follow. Runs on every user pick through
        /// HandleChangeFilter.
        /// </summary>
        public override void StopFiltersLoadingThread()
        {
            m_fComboBoxLoadingThreadFlag = false;
            List<ComboBoxEx> comboboxes = GetComboboxes();
            foreach (ComboBoxEx comboBox in comboboxes)
                comboBox.Enabled = true;
            OnSetFilterControlEnabled?.Invoke(true);
        }

        /// <summary>
        /// Only clears the flag; the combos stay disabled until FillComboboxes re-enables them
        /// after AddComboboxItems returns.
        /// </summary>
        public void NotifyStopComboLoadingThread()
        {
            m_fComboBoxLoadingThreadFlag = false;
        }

        /// <summary>
        /// Raised with false when gathering starts and with true when it ends or is stopped.
        /// </summary>
        public event Action<bool> OnSetFilterControlEnabled;

        /// <summary>
        /// Marshals to the UI thread with Invoke when called from another; the control argument is
        /// not read, and all ten combos are set. Before the window handle exists it does nothing.
        /// Enabled is written only when it differs, so unchanged combos see no change.
        /// </summary>
        private void SetFilterControlEnable(Control control, bool value)
        {
            if (InvokeRequired)
            {
                SetFilterControlEnableDelegate del = SetFilterControlEnable;
                Invoke(del, new object[] { control, value });
            }
            else
            {
                if (!IsHandleCreated)
                    return;
                var comboboxes = this.GetComboboxes();
                foreach (var combobox in comboboxes)
                {
                    if (combobox.Enabled != value)
                        combobox.Enabled = value;
                }
            }
        }

        private delegate void SetFilterControlEnableDelegate(Control control, bool value);

        /// <summary>
        /// Clears selection and text of each combo but leaves its items and the stored filter
        /// values.
        /// </summary>
        public void ClearComboboxesTexts()
        {
            foreach (ComboBoxEx combobox in GetComboboxes())
            {
                combobox.SelectedItem = null;
                combobox.ResetText();
            }
        }

        /// <summary>
        /// Empties each combo's items only; the gathered value lists and stored picks stay.
        /// </summary>
        public void ClearComboboxes()
        {
            foreach (ComboBoxEx combobox in GetComboboxes())
            {
                combobox.Items.Clear();
            }
        }

        /// <summary>
        /// Sets DontHandleEvent before each index reset so the resulting selection event is dropped
        /// instead of clearing one filter and refilling. The flag is set false after the loop so a
        /// flag no event consumed is not left set for a later real pick. ClearSelections then
        /// clears the stored values directly.
        /// </summary>
        public void ResetComboboxes()
        {
            foreach (ComboBoxEx combobox in GetComboboxes())
            {
                this.DontHandleEvent = true;
                combobox.SelectedIndex = -1;
            }
            DontHandleEvent = false;
            ClearSelections();
        }

        /// <summary>
        /// Empties the value lists the combos are refilled from; the combos' own items stay until
        /// their next refill.
        /// </summary>
        private void ClearAvailableComoboxItems()
        {
            m_Types.Clear();
            m_Formats.Clear();
            m_Thicknesses.Clear();
            m_Colors.Clear();
            m_Destenations.Clear();
            m_UsageArea.Clear();
            m_Materials.Clear();
            m_TileStyles.Clear();
            m_TileSurfaces.Clear();
            m_TileQualities.Clear();
        }

        /// <summary>
        /// Writes straight to the browser's filter set; quality and surface are enums and are set
        /// to 0 rather than null. The dirty flags and m_lastUsedFilter are not touched.
        /// </summary>
        public void ClearSelections()
        {
            SelectedTileType = null;
            SelectedFormat = null;
            SelectedThickness = null;
            SelectedTileColor = null;
            SelectedMaterial = null;
            SelectedUsageArea = null;
            SelectedDestination = null;
            SelectedTileStyle = null;
            SelectedQuality = 0;
            SelectedSurface = 0;
        }

        /// <summary>
        /// Shows the stored picks as combo text, running on the UI thread through Invoke.
        /// DontHandleEvent is set again before each assignment because a dropped event resets it;
        /// the final false removes a flag no event consumed.
        /// </summary>
        public void SetComboboxesText()
        {
            if (InvokeRequired)
            {
                SetComboboxesTextDelegate del = SetComboboxesText;
                Invoke(del);
            }
            else
            {
                DontHandleEvent = true;
                m_comboBoxType.Text = SelectedTileType != null ? SelectedTileType.Name : string.Empty;
                DontHandleEvent = true;
                m_comboBoxColor.Text = SelectedTileColor != null ? SelectedTileColor.Name : string.Empty;
                DontHandleEvent = true;
                m_comboBoxFormat.Text = SelectedFormat != null ? SelectedFormat.Name : string.Empty;
                DontHandleEvent = true;
                // Thickness text uses the double's default ToString, the same form
                // UpdateFilterThickness parses back.
                m_comboBoxThickness.Text = (SelectedThickness != null) ? SelectedThickness.Value.ToString() : string.Empty;
                DontHandleEvent = true;
                m_comboboxExUsageArea.Text = SelectedUsageArea != null ? SelectedUsageArea.Name : string.Empty;
                DontHandleEvent = true;
                m_comboBoxDestination.Text = SelectedDestination != null ? SelectedDestination.Name : string.Empty;
                DontHandleEvent = true;
                m_comboBoxTileStyles.Text = SelectedTileStyle != null ? SelectedTileStyle.Name : string.Empty;
                DontHandleEvent = true;
                m_comboBoxMaterial.Text = SelectedMaterial != null ? SelectedMaterial.Name : string.Empty;
                DontHandleEvent = true;
                // Surface and quality are enums, so their text comes from the selector's name
                // lookup rather than a Name property.
                m_comboBoxSurface.Text = Priteza.Framework.Document.Selectors.TileFiltersSelector.Instance.GetTileSurfaceName(SelectedSurface);
                DontHandleEvent = true;
                m_comboBoxQuality.Text = Priteza.Framework.Document.Selectors.TileFiltersSelector.Instance.GetTileQualityName(SelectedQuality);
                DontHandleEvent = false;
            }
        }
        private delegate void SetComboboxesTextDelegate();

        /// <summary>
        /// Null is ignored. A style is added when no gathered style has the same StyleID, then the
        /// style combo is refilled; that refill still does nothing while a style is chosen or the
        /// combo is hidden.
        /// </summary>
        public void AddNewTileStyleIfNeeded(TileStyle tileStyle)
        {
            if (tileStyle == null)
                return;
            if (!IsTileStyleExists(tileStyle))
                m_TileStyles.Add(tileStyle);
            RefreshTileStyleCombobox();
        }

        /// <summary>
        /// Matches by StyleID, whereas AddComboboxItems uses the collection's Contains.
        /// </summary>
        private bool IsTileStyleExists(TileStyle tileStyle)
        {
            return m_TileStyles.Any(s => tileStyle.StyleID == s.StyleID);
        }

        /// <summary>
        /// Casts every object to TileDatabaseObject and the brand and series arguments with direct
        /// casts, so an argument of another kind throws; the catch reports it through ErrorManager
        /// with the message only. The lock keeps calls one at a time, and a given series overrides
        /// the brand with its own.
        /// </summary>
        public override void FillFilters(List<IDatabaseObject> objects, IDatabaseBrand dbBrand, IDatabaseSeries dbSeries, IDatabaseFilters filter)
        {
            try
            {
                lock (m_commandExecuteLockObject)
                {
                    List<TileDatabaseObject> dbobjects = objects.Cast<TileDatabaseObject>().ToList();
                    var brand = ((TileDatabaseBrand)dbBrand)?.Brand;
                    var series = ((TileDatabaseSeries)dbSeries)?.Series;
                    TileCollection tiles = new TileCollection();
                    foreach (TileDatabaseObject o in dbobjects)
                        tiles.Add(o.Tile);
                    if (series != null)
                        brand = series.Brand;
                    // refreshCombos is false here: the combos take the new values later, when one
                    // drops down or a pick triggers RefreshComboboxes.
                    FillComboboxes(tiles, brand, series, false);
                }
            }
            catch (Exception e)
            {
                ErrorManager.Report("TileFiltersPanel:FillComboboxes", e.Message, true);
            }
        }
        /// <summary>
        /// Disables or enables all combos, then tells OnSetFilterControlEnabled listeners.
        /// </summary>
        private void SetFilterTileTypesEnabled(bool value)
        {
            SetFilterControlEnable(null, value);

            if (OnSetFilterControlEnabled != null)
                OnSetFilterControlEnabled(value);
        }

        /// <summary>
        /// Refills a combo from items and enables it, returning true only when it refilled. It
        /// returns false without change before the handle exists, for a null combo, when value (the
        /// filter's dirty flag) is false, or when the combo is hidden. The flag itemListsAreSame
        /// ends true when the counts differ or some item is missing from the combo, and only then
        /// is the combo refilled. Example: combo [A, B] with items [A, B] gives false; items [A, C]
        /// or [A, B, C] refill.
        /// </summary>
        private bool SetComboboxEnableWithList(ComboBoxEx comboBox, bool value, List<object> items)
        {
            if (!IsHandleCreated)
                return false;
            if (comboBox == null)
                return false;

            if (!value)
                return false;

            if (!comboBox.Visible)
                return false;

            bool itemListsAreSame = true;
            if (comboBox.Items.Count == items.Count)
            {
                itemListsAreSame = false;
                for (int i = 0; i < comboBox.Items.Count; i++)
                {
                    if (!comboBox.Items.Contains(items[i]))
                    {
                        itemListsAreSame = true;
                        break;
                    }
                }
            }
            if (!itemListsAreSame)
                return false;
            // BeginUpdate and EndUpdate keep the combo from repainting for each added item.
            comboBox.BeginUpdate();
            comboBox.Items.Clear();
            comboBox.Items.AddRange(items.ToArray());
            comboBox.Enabled = true;
            comboBox.EndUpdate();
            return true;
        }
        private void SetComboboxTileTypesEnable()
        {
            SetComboboxEnableWithList(m_comboBoxType, tileTypeDirty, m_Types.Cast<object>().ToList());
        }

        /// <summary>
        /// Same steps as SetComboboxEnableWithList but without the visibility check and with the
        /// Format array from GetAvailableFormats, so format names are rebuilt in the current unit
        /// each time.
        /// </summary>
        private bool SetComboboxTileFormatsEnable()
        {
            ComboBoxEx comboBox = m_comboBoxFormat;
            if (!IsHandleCreated)
                return false;
            if (m_comboBoxFormat == null)
                return false;

            if (!formatDirty)
                return false;

            var formats = GetAvailableFormats();
            bool itemListsAreSame = true;
            if (comboBox.Items.Count == formats.Length)
            {
                itemListsAreSame = false;
                for (int i = 0; i < comboBox.Items.Count; i++)
                {
                    if (!comboBox.Items.Contains(formats[i]))
                    {
                        itemListsAreSame = true;
                        break;
                    }
                }
            }
            if (!itemListsAreSame)
                return false;
            comboBox.BeginUpdate();
            comboBox.Items.Clear();
            comboBox.Items.AddRange(formats);
            comboBox.Enabled = true;
            comboBox.EndUpdate();
            return true;
        }

        /// <summary>
        /// Skips formats whose width or height is under 0.01 in size, then names each width x
        /// height, in inches when the measurement system is Inch and otherwise as rounded values.
        /// Math.Round rounds halves to even, so 30.4 x 60.5 becomes 30x60 and 31.5 x 31.5 becomes
        /// 32x32. The name is written onto the shared Format object, and the result is sorted by
        /// FormatComparer.
        /// </summary>
        private Format[] GetAvailableFormats()
        {
            List<Format> f = new List<Format>(m_Formats.Count);
            foreach (DictionaryEntry entry in m_Formats)
            {
                var val = entry.Value as Format;
                if (Math.Abs(val.Width) < 0.01 || Math.Abs(val.Height) < 0.01)
                    continue;

                if (Priteza.Framework.Get.CurrentMeasurementSystem == Priteza.Framework.Unit.MeasurementSystem.Inch)
                    val.Name = Priteza.Framework.Unit.ConvertCentimeterToInch(val.Width).RoundedTextValue + "x" + Priteza.Framework.Unit.ConvertCentimeterToInch(val.Height).RoundedTextValue;
                else val.Name = Math.Round(val.Width) + "x" + Math.Round(val.Height);
                f.Add((Format)entry.Value);
            }

            f.Sort(new FormatComparer());
            return f.ToArray();
        }

        /// <summary>
        /// Orders by width, then height: 20x40, 30x20, 30x30. A null on either side throws inside
        /// the try and is caught, so a null compares as equal to anything.
        /// </summary>
        private class FormatComparer : IComparer<Format>
        {
            public int Compare(Format f1, Format f2)
            {
                try
                {
                    if (f1 == null || f2 == null)
                        throw new ArgumentNullException();
                    if (f1.Width < f2.Width)
                        return -1;
                    if (f1.Width > f2.Width)
                        return 1;
                    if (f1.Height < f2.Height)
                        return -1;
                    if (f1.Height > f2.Height)
                        return 1;
                    return 0;
                }
                catch
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Sorts the float list ascending first, since the Thickness combo is not Sorted and keeps
        /// the given order.
        /// </summary>
        bool SetComboboxThicknessesEnable()
        {
            m_Thicknesses.Sort();
            return SetComboboxEnableWithList(m_comboBoxThickness, thicknessDirty, m_Thicknesses.Cast<object>().ToList());
        }

        /// <summary>
        /// The color collection is enumerated as DictionaryEntry; OfType keeps only TileColor
        /// values.
        /// </summary>
        bool SetComboboxTileColorsEnable()
        {
            var colors = (from DictionaryEntry d in m_Colors
                          select d.Value).OfType<TileColor>();
            return SetComboboxEnableWithList(m_comboBoxColor, colorDirty, colors.Cast<object>().ToList());
        }

        /// <summary>
        /// Same DictionaryEntry unpacking as for colors, keeping only Destination values.
        /// </summary>
        bool SetComboboxTileDestinationsEnable()
        {
            var destinations = (from DictionaryEntry d in m_Destenations
                                select d.Value).OfType<Destination>();
            return SetComboboxEnableWithList(m_comboBoxDestination, destinationDirty, destinations.Cast<object>().ToList());
        }

        /// <summary>
        /// Called both by RefreshComboboxes and after AddNewTileStyleIfNeeded adds a style.
        /// </summary>
        bool RefreshTileStyleCombobox()
        {
            return SetComboboxEnableWithList(m_comboBoxTileStyles, tileStyleDirty, m_TileStyles.Cast<object>().ToList());
        }

        bool SetComboboxUsageAreasEnable()
        {
            return SetComboboxEnableWithList(m_comboboxExUsageArea, usageAreaDirty, m_UsageArea.Cast<object>().ToList());
        }

        bool SetFilterMaterialsEnabled()
        {
            return SetComboboxEnableWithList(m_comboBoxMaterial, materialDirty, m_Materials.Cast<object>().ToList());
        }

        bool SetComboboxQualitiesEnable()
        {
            return SetComboboxEnableWithList(m_comboBoxQuality, qualityDirty, m_TileQualities.Cast<object>().ToList());
        }

        bool SetComboboxSurfacesEnable()
        {
            return SetComboboxEnableWithList(m_comboBoxSurface, surfaceDirty, m_TileSurfaces.Cast<object>().ToList());
        }

        /// <summary>
        /// Adds each new type, format, color, destination, material, usage area, style, surface
        /// name, quality name and thickness of the given tiles to the value lists. Null values and
        /// the None surface and quality are skipped, and Contains keeps duplicates out. After each
        /// tile it checks the gathering flag, so a stop keeps the values from tiles already read
        /// and drops the rest.
        /// </summary>
        private void AddComboboxItems(List<Tile> tiles)
        {
            foreach (Tile current in tiles)
            {
                if (current.TileType != null && !m_Types.Contains(current.TileType))
                {
                    m_Types.Add(current.TileType);
                }
                if (current.Format != null && !m_Formats.Contains(current.Format))
                {
                    m_Formats.Add(current.Format);
                }
                if (current.TileColor != null && !m_Colors.Contains(current.TileColor))
                {
                    m_Colors.Add(current.TileColor);
                }
                if (current.Destination != null && !m_Destenations.Contains(current.Destination))
                {
                    m_Destenations.Add(current.Destination);
                }
                if (current.Material != null && !m_Materials.Contains(current.Material))
                {
                    m_Materials.Add(current.Material);
                }
                if (current.UsageArea != null && !m_UsageArea.Contains(current.UsageArea))
                {
                    m_UsageArea.Add(current.UsageArea);
                }
                if (current.TileStyle != null && !m_TileStyles.Contains(current.TileStyle))
                {
                    m_TileStyles.Add(current.TileStyle);
                }
                if (current.MaterialTemplateType != Tile.MaterialTemplateTypes.None)
                {
                    var surface = Priteza.Framework.Document.Selectors.TileFiltersSelector.Instance.GetTileSurfaceName(current.MaterialTemplateType);
                    if (!m_TileSurfaces.Contains(surface))
                        m_TileSurfaces.Add(surface);
                }
                // Quality is derived from the whole tile by the selector, then stored by its
                // display name.
                var qualityType = Priteza.Framework.Document.Selectors.TileFiltersSelector.Instance.GetTileQualityType(current);
                if (qualityType != TileFilterQualityTypes.None)
                {
                    var quality = Priteza.Framework.Document.Selectors.TileFiltersSelector.Instance.GetTileQualityName(qualityType);
                    if (!m_TileQualities.Contains(quality))
                        m_TileQualities.Add(quality);
                }
                if (!m_Thicknesses.Contains(current.Thickness))
                {
                    m_Thicknesses.Add(current.Thickness);
                }
                if (!m_fComboBoxLoadingThreadFlag)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Empties the value lists before anything else, so a stop before this point leaves all
        /// lists empty. The tiles are copied into one collection and then through AddRangeUnique
        /// into another before being read.
        /// </summary>
        private void FillComboboxes(TileCollection tiles)
        {
            ClearAvailableComoboxItems();
            if (!m_fComboBoxLoadingThreadFlag)
                return;

            TileCollection tileCollection = new TileCollection();
            TileCollection tileCollection2 = new TileCollection();
            tileCollection2.AddRange(tiles);
            tileCollection.AddRangeUnique(tileCollection2);
            AddComboboxItems(tileCollection.ToList());
        }

        private void _comboBoxTileColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            HandleChangeFilter(m_comboBoxColor.SelectedItem, (s) => UpdateFilterColor(s));
        }

        private void _comboBoxFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            HandleChangeFilter(m_comboBoxFormat.SelectedItem, (s) => UpdateFilterFormat(s));
        }

        /// <summary>
        /// BeforDropDown handlers skip the refill when this combo holds the last pick, so its list
        /// does not change under the user. When a refill happened, the handler marks the event
        /// handled and opens the drop-down itself with DropDownCombobox.
        /// </summary>
        private void comboBoxThicnesses_BeforDropDown(object sender, System.ComponentModel.HandledEventArgs e)
        {
            if (m_lastUsedFilter == FilterNames.Thickness)
                return;

            // Same sort as SetComboboxThicknessesEnable, because the Thickness combo keeps
            // insertion order.
            m_Thicknesses.Sort();
            if (SetComboboxEnableWithList(m_comboBoxThickness, thicknessDirty, m_Thicknesses.Cast<object>().ToList()))
            {
                e.Handled = true;
                m_comboBoxThickness.DropDownCombobox();
            }
        }

        private void comboBoxTypes_BeforDropDown(object sender, System.ComponentModel.HandledEventArgs e)
        {
            if (m_lastUsedFilter == FilterNames.Type)
                return;
            if (SetComboboxEnableWithList(m_comboBoxType, tileTypeDirty, m_Types.Cast<object>().ToList()))
            {
                e.Handled = true;
                m_comboBoxType.DropDownCombobox();
            }
        }



        /// <summary>
        /// Goes through SetComboboxTileFormatsEnable so format names are rebuilt for the current
        /// unit before opening.
        /// </summary>
        private void comboBoxFormat_BeforDropDown(object sender, System.ComponentModel.HandledEventArgs e)
        {
            if (m_lastUsedFilter == FilterNames.Format)
                return;
            if (SetComboboxTileFormatsEnable())
            {
                e.Handled = true;
                m_comboBoxFormat.DropDownCombobox();
            }
        }

        private void comboBoxColors_BeforDropDown(object sender, System.ComponentModel.HandledEventArgs e)
        {
            if (m_lastUsedFilter == FilterNames.Color)
                return;
            var colors = (from DictionaryEntry d in m_Colors
                          select d.Value).OfType<TileColor>();
            if (SetComboboxEnableWithList(m_comboBoxColor, colorDirty, colors.Cast<object>().ToList()))
            {
                e.Handled = true;
                m_comboBoxColor.DropDownCombobox();
            }
        }

        private void comboBoxCollections_BeforeDropDown(object sender, System.ComponentModel.HandledEventArgs e)
        {
            if (m_lastUsedFilter == FilterNames.Material)
                return;
            if (SetComboboxEnableWithList(m_comboBoxMaterial, materialDirty, m_Materials.Cast<object>().ToList()))
            {
                e.Handled = true;
                m_comboBoxMaterial.DropDownCombobox();
            }
        }

        private void comboBoxEx_UsageAreaCategory_BeforeDropDown(object sender, System.ComponentModel.HandledEventArgs e)
        {
            if (m_lastUsedFilter == FilterNames.UsageArea)
                return;
            if (SetComboboxEnableWithList(m_comboboxExUsageArea, usageAreaDirty, m_UsageArea.Cast<object>().ToList()))
            {
                e.Handled = true;
                m_comboboxExUsageArea.DropDownCombobox();
            }
        }

        private void comboBoxDestinations_BeforeDropDown(object sender, System.ComponentModel.HandledEventArgs e)
        {
            if (m_lastUsedFilter == FilterNames.Destination)
                return;
            var destinations = (from DictionaryEntry d in m_Destenations
                                select d.Value).OfType<Destination>();
            if (SetComboboxEnableWithList(m_comboBoxDestination, destinationDirty, destinations.Cast<object>().ToList()))
            {
                e.Handled = true;
                m_comboBoxDestination.DropDownCombobox();
            }
        }

        private void comboBoxTileStyles_BeforDropDown(object sender, System.ComponentModel.HandledEventArgs e)
        {
            if (m_lastUsedFilter == FilterNames.TileStyle)
                return;
            if (SetComboboxEnableWithList(m_comboBoxTileStyles, tileStyleDirty, m_TileStyles.Cast<object>().ToList()))
            {
                e.Handled = true;
                m_comboBoxTileStyles.DropDownCombobox();
            }
        }

        private void comboBoxSurface_BeforeDropDown(object sender, System.ComponentModel.HandledEventArgs e)
        {
            if (m_lastUsedFilter == FilterNames.Surface)
                return;

            if (SetComboboxEnableWithList(m_comboBoxSurface, surfaceDirty, m_TileSurfaces.Cast<object>().ToList()))
            {
                e.Handled = true;
                m_comboBoxSurface.DropDownCombobox();
            }
        }

        private void comboBoxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            HandleChangeFilter(m_comboBoxType.SelectedItem, (s) => UpdateFilterTileType(s));
        }

        private void _comboBoxThickness_SelectedIndexChanged(object sender, EventArgs e)
        {
            HandleChangeFilter(m_comboBoxThickness.SelectedItem, (s) => UpdateFilterThickness(s));
        }

        private void comboBoxQuality_BeforeDropDown(object sender, System.ComponentModel.HandledEventArgs e)
        {
            if (m_lastUsedFilter == FilterNames.Quality)
                return;

            if (SetComboboxEnableWithList(m_comboBoxQuality, qualityDirty, m_TileQualities.Cast<object>().ToList()))
            {
                e.Handled = true;
                m_comboBoxQuality.DropDownCombobox();
            }
        }

        private void _comboBoxMaterial_SelectedIndexChanged(object sender, EventArgs e)
        {
            HandleChangeFilter(m_comboBoxMaterial.SelectedItem, (s) => UpdateFilterMaterial(s));
        }

        private void _comboboxExUsageArea_SelectedIndexChanged(object sender, EventArgs e)
        {
            HandleChangeFilter(m_comboboxExUsageArea.SelectedItem, (s) => UpdateFilterUsageArea(s));
        }

        private void _comboBoxDestination_SelectedIndexChanged(object sender, EventArgs e)
        {
            HandleChangeFilter(m_comboBoxDestination.SelectedItem, (s) => UpdateFilterDestination(s));
        }

        private void comboBoxTileStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            HandleChangeFilter(m_comboBoxTileStyles.SelectedItem, (s) => UpdateFilterTileStyle(s));
        }

        private void comboBoxQuality_SelectedIndexChanged(object sender, EventArgs e)
        {
            HandleChangeFilter(m_comboBoxQuality.SelectedItem, (s) => UpdateFilterQuality(s));
        }

        private void comboBoxSurface_SelectedIndexChanged(object sender, EventArgs e)
        {
            HandleChangeFilter(m_comboBoxSurface.SelectedItem, (s) => UpdateFilterSurface(s));
        }

        /// <summary>
        /// Runs for every combo's SelectedIndexChanged. While DontHandleEvent is set the event is
        /// dropped and the flag reset. Otherwise gathering is stopped first so the value lists stop
        /// changing, the pick is stored, and every combo whose filter is still open is refilled.
        /// </summary>
        private void HandleChangeFilter(object sender, Action<object> filterUpdate)
        {
            if (this.DontHandleEvent)
            {
                this.DontHandleEvent = false;
                return;
            }
            StopFiltersLoadingThread();
            filterUpdate(sender);
            RefreshComboboxes();
        }

        /// <summary>
        /// Each UpdateFilter method stores the pick with as, so an item of another type clears the
        /// filter; the dirty flag turns false once a value is set, and m_lastUsedFilter names this
        /// filter or None.
        /// </summary>
        private void UpdateFilterTileType(object value)
        {
            SelectedTileType = value as TileType;
            tileTypeDirty = SelectedTileType == null;
            m_lastUsedFilter = SelectedTileType == null ? FilterNames.None : FilterNames.Type;
        }

        private void UpdateFilterColor(object value)
        {
            SelectedTileColor = value as TileColor;
            colorDirty = SelectedTileColor == null;
            m_lastUsedFilter = SelectedTileColor == null ? FilterNames.None : FilterNames.Color;
        }

        private void UpdateFilterFormat(object value)
        {
            SelectedFormat = value as Format;
            formatDirty = SelectedFormat == null;
            m_lastUsedFilter = SelectedFormat == null ? FilterNames.None : FilterNames.Format;
        }

        /// <summary>
        /// Parses the item's text to a double, so float 0.8f shows as "0.8" and becomes 0.8 rather
        /// than the float's widened value 0.800000011920929. A null or unparsable item clears the
        /// filter.
        /// </summary>
        private void UpdateFilterThickness(object value)
        {
            double d;
            var stringValue = value != null ? value.ToString() : null;
            if (double.TryParse(stringValue, out d))
                SelectedThickness = d;
            else SelectedThickness = null;
            thicknessDirty = !SelectedThickness.HasValue;
            m_lastUsedFilter = SelectedThickness.HasValue == false ? FilterNames.None : FilterNames.Thickness;
        }

        private void UpdateFilterMaterial(object value)
        {
            SelectedMaterial = value as Material;
            materialDirty = SelectedMaterial == null;
            m_lastUsedFilter = SelectedMaterial == null ? FilterNames.None : FilterNames.Material;
        }

        private void UpdateFilterUsageArea(object value)
        {
            SelectedUsageArea = value as UsageArea;
            usageAreaDirty = SelectedUsageArea == null;
            m_lastUsedFilter = SelectedUsageArea == null ? FilterNames.None : FilterNames.UsageArea;
        }

        private void UpdateFilterDestination(object value)
        {
            SelectedDestination = value as Destination;
            destinationDirty = SelectedDestination == null;
            m_lastUsedFilter = SelectedDestination == null ? FilterNames.None : FilterNames.Destination;
        }

        private void UpdateFilterTileStyle(object value)
        {
            SelectedTileStyle = value as TileStyle;
            tileStyleDirty = SelectedTileStyle == null;
            m_lastUsedFilter = SelectedTileStyle == null ? FilterNames.None : FilterNames.TileStyle;
        }

        /// <summary>
        /// Quality and surface combos hold display names; the selector maps the name back to its
        /// enum, and None counts as no pick.
        /// </summary>
        private void UpdateFilterQuality(object value)
        {
            SelectedQuality = Priteza.Framework.Document.Selectors.TileFiltersSelector.Instance.GetTileQualityTypeByName(value as string);
            qualityDirty = SelectedQuality == TileFilterQualityTypes.None;
            m_lastUsedFilter = SelectedQuality == TileFilterQualityTypes.None ? FilterNames.None : FilterNames.Quality;
        }

        private void UpdateFilterSurface(object value)
        {
            SelectedSurface = Priteza.Framework.Document.Selectors.TileFiltersSelector.Instance.GetTileSurfaceTypeByName(value as string);
            surfaceDirty = SelectedSurface == Tile.MaterialTemplateTypes.None;
            m_lastUsedFilter = SelectedSurface == Tile.MaterialTemplateTypes.None ? FilterNames.None : FilterNames.Surface;
        }

        // The chosen filter values live in the selector's filter set of this browser (side or
        // main), so a set copied there by TileFiltersSelector shows in the combos.
        private TileType SelectedTileType
        {
            get { return DatabaseFilters.TileType; }
            set { DatabaseFilters.TileType = value; }
        }

        private TileColor SelectedTileColor
        {
            get { return DatabaseFilters.TileColor; }
            set { DatabaseFilters.TileColor = value; }
        }

        private Format SelectedFormat
        {
            get { return DatabaseFilters.Format; }
            set { DatabaseFilters.Format = value; }
        }

        private double? SelectedThickness
        {
            get { return DatabaseFilters.Thickness; }
            set { DatabaseFilters.Thickness = value; }
        }

        private Material SelectedMaterial
        {
            get { return DatabaseFilters.Material; }
            set { DatabaseFilters.Material = value; }
        }

        private UsageArea SelectedUsageArea
        {
            get { return DatabaseFilters.UsageArea; }
            set { DatabaseFilters.UsageArea = value; }
        }

        private Destination SelectedDestination
        {
            get { return DatabaseFilters.Destination; }
            set { DatabaseFilters.Destination = value; }
        }

        private TileStyle SelectedTileStyle
        {
            get { return DatabaseFilters.TileStyle; }
            set { DatabaseFilters.TileStyle = value; }
        }

        private TileFilterQualityTypes SelectedQuality
        {
            get { return DatabaseFilters.TileQuality; }
            set { DatabaseFilters.TileQuality = value; }
        }

        private Tile.MaterialTemplateTypes SelectedSurface
        {
            get { return DatabaseFilters.TileSurface; }
            set { DatabaseFilters.TileSurface = value; }
        }

        /// <summary>
        /// Gathers the values the combos offer from the tiles shown. The combos are disabled while
        /// it runs and ComboLoadingThreadIsRunning is true; StopFiltersLoadingThread ends it early.
        /// </summary>
        private void FillComboboxes(TileCollection tiles, Brand brand, Series series, bool refreshCombos)
        {
            // The flag must be true before FillComboboxes(tiles), which returns at once when it is
            // false.
            m_fComboBoxLoadingThreadFlag = true;
            SetFilterTileTypesEnabled(false);
            FillComboboxes(tiles);
            // Cleared even if a stop already cleared it, then the combos are re-enabled.
            m_fComboBoxLoadingThreadFlag = false;
            SetFilterTileTypesEnabled(true);
            if (refreshCombos)
                RefreshComboboxes();
        }

        /// <summary>
        /// Refills each combo whose filter is not chosen from the values gathered last.
        /// </summary>
        private void RefreshComboboxes()
        {
            // Each call works on its own combo and value list, so the order of these calls does
            // not change the result.
            SetComboboxTileTypesEnable();
            SetComboboxTileFormatsEnable();
            SetComboboxThicknessesEnable();
            SetComboboxTileColorsEnable();
            SetComboboxTileDestinationsEnable();
            RefreshTileStyleCombobox();
            SetComboboxUsageAreasEnable();
            SetFilterMaterialsEnabled();
            SetComboboxQualitiesEnable();
            SetComboboxSurfacesEnable();
        }

        /// <summary>
        /// None marks that no filter holds the last pick.
        /// </summary>
        private enum FilterNames
        {
            None = 0,
            Material,
            Format,
            Thickness,
            Color,
            Type,
            Destination,
            UsageArea,
            TileStyle,
            Quality,
            Surface,
        }

        /// <summary>
        /// Disposes the designer container when one exists, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: ten 140x48 combos in a flow panel, which places them in the order added
        /// and ignores their Location values. GetHeight relies on every combo sharing the Type
        /// combo's size. Format and Thickness are not Sorted, so they keep the order the code
        /// supplies; the rest sort their items by text. Captions here are replaced by
        /// ApplyLanguage.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_comboBoxQuality = new Priteza.Framework.Skin.Controls.ComboBoxEx();
            this.m_comboBoxSurface = new Priteza.Framework.Skin.Controls.ComboBoxEx();
            this.m_comboBoxTileStyles = new Priteza.Framework.Skin.Controls.ComboBoxEx();
            this.m_comboBoxDestination = new Priteza.Framework.Skin.Controls.ComboBoxEx();
            this.m_comboboxExUsageArea = new Priteza.Framework.Skin.Controls.ComboBoxEx();
            this.m_comboBoxMaterial = new Priteza.Framework.Skin.Controls.ComboBoxEx();
            this.m_comboBoxColor = new Priteza.Framework.Skin.Controls.ComboBoxEx();
            this.m_comboBoxFormat = new Priteza.Framework.Skin.Controls.ComboBoxEx();
            this.m_comboBoxThickness = new Priteza.Framework.Skin.Controls.ComboBoxEx();
            this.m_comboBoxType = new Priteza.Framework.Skin.Controls.ComboBoxEx();
            this.m_layoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.m_layoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_comboBoxQuality
            // 
            this.m_comboBoxQuality.BackColor = System.Drawing.Color.Transparent;
            this.m_comboBoxQuality.Caption = "Quality";
            this.m_comboBoxQuality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.m_comboBoxQuality.ItemHeight = 13;
            this.m_comboBoxQuality.Location = new System.Drawing.Point(1260, 0);
            this.m_comboBoxQuality.Margin = new System.Windows.Forms.Padding(0);
            this.m_comboBoxQuality.MarginsSize = 4;
            this.m_comboBoxQuality.MaxDropDownItems = 10;
            this.m_comboBoxQuality.Name = "m_comboBoxQuality";
            this.m_comboBoxQuality.SelectedIndex = -1;
            this.m_comboBoxQuality.SelectedItem = null;
            this.m_comboBoxQuality.SelectedText = "";
            this.m_comboBoxQuality.Size = new System.Drawing.Size(140, 48);
            this.m_comboBoxQuality.SizeButtons = new System.Drawing.Size(17, 20);
            this.m_comboBoxQuality.Sorted = true;
            this.m_comboBoxQuality.TabIndex = 5;
            this.m_comboBoxQuality.VisibleButtons = true;
            this.m_comboBoxQuality.BeforDropDown += new System.ComponentModel.HandledEventHandler(this.comboBoxQuality_BeforeDropDown);
            this.m_comboBoxQuality.SelectedIndexChanged += new System.EventHandler(this.comboBoxQuality_SelectedIndexChanged);
            // 
            // m_comboBoxSurface
            // 
            this.m_comboBoxSurface.BackColor = System.Drawing.Color.Transparent;
            this.m_comboBoxSurface.Caption = "Surface";
            this.m_comboBoxSurface.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.m_comboBoxSurface.ItemHeight = 13;
            this.m_comboBoxSurface.Location = new System.Drawing.Point(1120, 0);
            this.m_comboBoxSurface.Margin = new System.Windows.Forms.Padding(0);
            this.m_comboBoxSurface.MarginsSize = 4;
            this.m_comboBoxSurface.MaxDropDownItems = 10;
            this.m_comboBoxSurface.Name = "m_comboBoxSurface";
            this.m_comboBoxSurface.SelectedIndex = -1;
            this.m_comboBoxSurface.SelectedItem = null;
            this.m_comboBoxSurface.SelectedText = "";
            this.m_comboBoxSurface.Size = new System.Drawing.Size(140, 48);
            this.m_comboBoxSurface.SizeButtons = new System.Drawing.Size(17, 20);
            this.m_comboBoxSurface.Sorted = true;
            this.m_comboBoxSurface.TabIndex = 12;
            this.m_comboBoxSurface.VisibleButtons = true;
            this.m_comboBoxSurface.BeforDropDown += new System.ComponentModel.HandledEventHandler(this.comboBoxSurface_BeforeDropDown);
            this.m_comboBoxSurface.SelectedIndexChanged += new System.EventHandler(this.comboBoxSurface_SelectedIndexChanged);
            // 
            // m_comboBoxTileStyles
            // 
            this.m_comboBoxTileStyles.BackColor = System.Drawing.Color.Transparent;
            this.m_comboBoxTileStyles.Caption = "Style";
            this.m_comboBoxTileStyles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.m_comboBoxTileStyles.ItemHeight = 13;
            this.m_comboBoxTileStyles.Location = new System.Drawing.Point(980, 0);
            this.m_comboBoxTileStyles.Margin = new System.Windows.Forms.Padding(0);
            this.m_comboBoxTileStyles.MarginsSize = 4;
            this.m_comboBoxTileStyles.MaxDropDownItems = 10;
            this.m_comboBoxTileStyles.Name = "m_comboBoxTileStyles";
            this.m_comboBoxTileStyles.SelectedIndex = -1;
            this.m_comboBoxTileStyles.SelectedItem = null;
            this.m_comboBoxTileStyles.SelectedText = "";
            this.m_comboBoxTileStyles.Size = new System.Drawing.Size(140, 48);
            this.m_comboBoxTileStyles.SizeButtons = new System.Drawing.Size(17, 20);
            this.m_comboBoxTileStyles.Sorted = true;
            this.m_comboBoxTileStyles.TabIndex = 4;
            this.m_comboBoxTileStyles.VisibleButtons = true;
            this.m_comboBoxTileStyles.BeforDropDown += new System.ComponentModel.HandledEventHandler(this.comboBoxTileStyles_BeforDropDown);
            this.m_comboBoxTileStyles.SelectedIndexChanged += new System.EventHandler(this.comboBoxTileStyle_SelectedIndexChanged);
            // 
            // m_comboBoxDestination
            // 
            this.m_comboBoxDestination.BackColor = System.Drawing.Color.Transparent;
            this.m_comboBoxDestination.Caption = "Destination";
            this.m_comboBoxDestination.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.m_comboBoxDestination.ItemHeight = 13;
            this.m_comboBoxDestination.Location = new System.Drawing.Point(840, 0);
            this.m_comboBoxDestination.Margin = new System.Windows.Forms.Padding(0);
            this.m_comboBoxDestination.MarginsSize = 4;
            this.m_comboBoxDestination.MaxDropDownItems = 10;
            this.m_comboBoxDestination.Name = "m_comboBoxDestination";
            this.m_comboBoxDestination.SelectedIndex = -1;
            this.m_comboBoxDestination.SelectedItem = null;
            this.m_comboBoxDestination.SelectedText = "";
            this.m_comboBoxDestination.Size = new System.Drawing.Size(140, 48);
            this.m_comboBoxDestination.SizeButtons = new System.Drawing.Size(17, 20);
            this.m_comboBoxDestination.Sorted = true;
            this.m_comboBoxDestination.TabIndex = 1;
            this.m_comboBoxDestination.VisibleButtons = true;
            this.m_comboBoxDestination.BeforDropDown += new System.ComponentModel.HandledEventHandler(this.comboBoxDestinations_BeforeDropDown);
            this.m_comboBoxDestination.SelectedIndexChanged += new System.EventHandler(this._comboBoxDestination_SelectedIndexChanged);
            // 
            // m_comboboxExUsageArea
            // 
            this.m_comboboxExUsageArea.BackColor = System.Drawing.Color.Transparent;
            this.m_comboboxExUsageArea.Caption = "Usage Area";
            this.m_comboboxExUsageArea.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.m_comboboxExUsageArea.ItemHeight = 13;
            this.m_comboboxExUsageArea.Location = new System.Drawing.Point(700, 0);
            this.m_comboboxExUsageArea.Margin = new System.Windows.Forms.Padding(0);
            this.m_comboboxExUsageArea.MarginsSize = 4;
            this.m_comboboxExUsageArea.MaxDropDownItems = 8;
            this.m_comboboxExUsageArea.Name = "m_comboboxExUsageArea";
            this.m_comboboxExUsageArea.SelectedIndex = -1;
            this.m_comboboxExUsageArea.SelectedItem = null;
            this.m_comboboxExUsageArea.SelectedText = "";
            this.m_comboboxExUsageArea.Size = new System.Drawing.Size(140, 48);
            this.m_comboboxExUsageArea.SizeButtons = new System.Drawing.Size(17, 20);
            this.m_comboboxExUsageArea.Sorted = true;
            this.m_comboboxExUsageArea.TabIndex = 0;
            this.m_comboboxExUsageArea.VisibleButtons = true;
            this.m_comboboxExUsageArea.BeforDropDown += new System.ComponentModel.HandledEventHandler(this.comboBoxEx_UsageAreaCategory_BeforeDropDown);
            this.m_comboboxExUsageArea.SelectedIndexChanged += new System.EventHandler(this._comboboxExUsageArea_SelectedIndexChanged);
            // 
            // m_comboBoxMaterial
            // 
            this.m_comboBoxMaterial.BackColor = System.Drawing.Color.Transparent;
            this.m_comboBoxMaterial.Caption = "Material";
            this.m_comboBoxMaterial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.m_comboBoxMaterial.ItemHeight = 13;
            this.m_comboBoxMaterial.Location = new System.Drawing.Point(560, 0);
            this.m_comboBoxMaterial.Margin = new System.Windows.Forms.Padding(0);
            this.m_comboBoxMaterial.MarginsSize = 4;
            this.m_comboBoxMaterial.MaxDropDownItems = 10;
            this.m_comboBoxMaterial.Name = "m_comboBoxMaterial";
            this.m_comboBoxMaterial.SelectedIndex = -1;
            this.m_comboBoxMaterial.SelectedItem = null;
            this.m_comboBoxMaterial.SelectedText = "";
            this.m_comboBoxMaterial.Size = new System.Drawing.Size(140, 48);
            this.m_comboBoxMaterial.SizeButtons = new System.Drawing.Size(17, 20);
            this.m_comboBoxMaterial.Sorted = true;
            this.m_comboBoxMaterial.TabIndex = 3;
            this.m_comboBoxMaterial.VisibleButtons = true;
            this.m_comboBoxMaterial.BeforDropDown += new System.ComponentModel.HandledEventHandler(this.comboBoxCollections_BeforeDropDown);
            this.m_comboBoxMaterial.SelectedIndexChanged += new System.EventHandler(this._comboBoxMaterial_SelectedIndexChanged);
            // 
            // m_comboBoxColor
            // 
            this.m_comboBoxColor.BackColor = System.Drawing.Color.Transparent;
            this.m_comboBoxColor.Caption = "Color";
            this.m_comboBoxColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.m_comboBoxColor.ItemHeight = 13;
            this.m_comboBoxColor.Location = new System.Drawing.Point(420, 0);
            this.m_comboBoxColor.Margin = new System.Windows.Forms.Padding(0);
            this.m_comboBoxColor.MarginsSize = 4;
            this.m_comboBoxColor.MaxDropDownItems = 20;
            this.m_comboBoxColor.Name = "m_comboBoxColor";
            this.m_comboBoxColor.SelectedIndex = -1;
            this.m_comboBoxColor.SelectedItem = null;
            this.m_comboBoxColor.SelectedText = "";
            this.m_comboBoxColor.Size = new System.Drawing.Size(140, 48);
            this.m_comboBoxColor.SizeButtons = new System.Drawing.Size(17, 20);
            this.m_comboBoxColor.Sorted = true;
            this.m_comboBoxColor.TabIndex = 2;
            this.m_comboBoxColor.VisibleButtons = true;
            this.m_comboBoxColor.BeforDropDown += new System.ComponentModel.HandledEventHandler(this.comboBoxColors_BeforDropDown);
            this.m_comboBoxColor.SelectedIndexChanged += new System.EventHandler(this._comboBoxTileColor_SelectedIndexChanged);
            // 
            // m_comboBoxFormat
            // 
            this.m_comboBoxFormat.BackColor = System.Drawing.Color.Transparent;
            this.m_comboBoxFormat.Caption = "Format";
            this.m_comboBoxFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.m_comboBoxFormat.ItemHeight = 13;
            this.m_comboBoxFormat.Location = new System.Drawing.Point(140, 0);
            this.m_comboBoxFormat.Margin = new System.Windows.Forms.Padding(0);
            this.m_comboBoxFormat.MarginsSize = 4;
            this.m_comboBoxFormat.MaxDropDownItems = 20;
            this.m_comboBoxFormat.Name = "m_comboBoxFormat";
            this.m_comboBoxFormat.SelectedIndex = -1;
            this.m_comboBoxFormat.SelectedItem = null;
            this.m_comboBoxFormat.SelectedText = "";
            this.m_comboBoxFormat.Size = new System.Drawing.Size(140, 48);
            this.m_comboBoxFormat.SizeButtons = new System.Drawing.Size(17, 20);
            this.m_comboBoxFormat.TabIndex = 3;
            this.m_comboBoxFormat.VisibleButtons = true;
            this.m_comboBoxFormat.BeforDropDown += new System.ComponentModel.HandledEventHandler(this.comboBoxFormat_BeforDropDown);
            this.m_comboBoxFormat.SelectedIndexChanged += new System.EventHandler(this._comboBoxFormat_SelectedIndexChanged);
            // 
            // m_comboBoxThickness
            // 
            this.m_comboBoxThickness.BackColor = System.Drawing.Color.Transparent;
            this.m_comboBoxThickness.Caption = "Thickness";
            this.m_comboBoxThickness.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.m_comboBoxThickness.ItemHeight = 13;
            this.m_comboBoxThickness.Location = new System.Drawing.Point(280, 0);
            this.m_comboBoxThickness.Margin = new System.Windows.Forms.Padding(0);
            this.m_comboBoxThickness.MarginsSize = 4;
            this.m_comboBoxThickness.MaxDropDownItems = 20;
            this.m_comboBoxThickness.Name = "m_comboBoxThickness";
            this.m_comboBoxThickness.SelectedIndex = -1;
            this.m_comboBoxThickness.SelectedItem = null;
            this.m_comboBoxThickness.SelectedText = "";
            this.m_comboBoxThickness.Size = new System.Drawing.Size(140, 48);
            this.m_comboBoxThickness.SizeButtons = new System.Drawing.Size(17, 20);
            this.m_comboBoxThickness.TabIndex = 4;
            this.m_comboBoxThickness.VisibleButtons = true;
            this.m_comboBoxThickness.BeforDropDown += new System.ComponentModel.HandledEventHandler(this.comboBoxThicnesses_BeforDropDown);
            this.m_comboBoxThickness.SelectedIndexChanged += new System.EventHandler(this._comboBoxThickness_SelectedIndexChanged);
            // 
            // m_comboBoxType
            // 
            this.m_comboBoxType.BackColor = System.Drawing.Color.Transparent;
            this.m_comboBoxType.Caption = "Type";
            this.m_comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.m_comboBoxType.ItemHeight = 13;
            this.m_comboBoxType.Location = new System.Drawing.Point(0, 0);
            this.m_comboBoxType.Margin = new System.Windows.Forms.Padding(0);
            this.m_comboBoxType.MarginsSize = 4;
            this.m_comboBoxType.MaxDropDownItems = 8;
            this.m_comboBoxType.Name = "m_comboBoxType";
            this.m_comboBoxType.SelectedIndex = -1;
            this.m_comboBoxType.SelectedItem = null;
            this.m_comboBoxType.SelectedText = "";
            this.m_comboBoxType.Size = new System.Drawing.Size(140, 48);
            this.m_comboBoxType.SizeButtons = new System.Drawing.Size(17, 20);
            this.m_comboBoxType.Sorted = true;
            this.m_comboBoxType.TabIndex = 2;
            this.m_comboBoxType.VisibleButtons = true;
            this.m_comboBoxType.BeforDropDown += new System.ComponentModel.HandledEventHandler(this.comboBoxTypes_BeforDropDown);
            this.m_comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
            // 
            // m_layoutPanel
            // 
            this.m_layoutPanel.Controls.Add(this.m_comboBoxType);
            this.m_layoutPanel.Controls.Add(this.m_comboBoxFormat);
            this.m_layoutPanel.Controls.Add(this.m_comboBoxThickness);
            this.m_layoutPanel.Controls.Add(this.m_comboBoxColor);
            this.m_layoutPanel.Controls.Add(this.m_comboBoxMaterial);
            this.m_layoutPanel.Controls.Add(this.m_comboboxExUsageArea);
            this.m_layoutPanel.Controls.Add(this.m_comboBoxDestination);
            this.m_layoutPanel.Controls.Add(this.m_comboBoxTileStyles);
            this.m_layoutPanel.Controls.Add(this.m_comboBoxSurface);
            this.m_layoutPanel.Controls.Add(this.m_comboBoxQuality);
            this.m_layoutPanel.AutoSize = true;
            this.m_layoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layoutPanel.Location = new System.Drawing.Point(0, 0);
            this.m_layoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.m_layoutPanel.Name = "m_layoutPanel";
            this.m_layoutPanel.Size = new System.Drawing.Size(1260, 58);
            this.m_layoutPanel.TabIndex = 13;
            // 
            // TileFiltersPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.m_layoutPanel);
            this.MinimumSize = new System.Drawing.Size(140, 0);
            this.Name = "TileFiltersPanel";
            this.Size = new System.Drawing.Size(1260, 58);
            this.m_layoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private ComboBoxEx m_comboBoxQuality;
        private ComboBoxEx m_comboBoxSurface;
        private ComboBoxEx m_comboBoxTileStyles;
        private ComboBoxEx m_comboBoxDestination;
        private ComboBoxEx m_comboboxExUsageArea;
        private ComboBoxEx m_comboBoxMaterial;
        private ComboBoxEx m_comboBoxColor;
        internal ComboBoxEx m_comboBoxFormat;
        internal ComboBoxEx m_comboBoxThickness;
        private ComboBoxEx m_comboBoxType;
        private FlowLayoutPanel m_layoutPanel;
    }
}
