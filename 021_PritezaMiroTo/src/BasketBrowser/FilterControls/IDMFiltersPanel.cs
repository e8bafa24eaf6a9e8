/*
 * A WinForms filter panel that narrows a list of sanitary and kitchen catalogue objects by width,
 * height and thickness size ranges; an appearance combo also exists but starts hidden and is never
 * put in the layout. FillFilters takes the current objects, brand and series and works out the
 * appearance IDs and size ranges on offer. It recomputes them only when the brand, the series or
 * the IDM object filter changed, or when a dimension's flag asks for it. Each combo fills its
 * drop-down lazily from those lists. A selection stores the chosen range, flags the other
 * dimensions for recomputation, records it with CurrentIDMFiltersHelper for kitchen series and
 * calls FirePropertyChanged. GetSelectedFilters then packs the stored ranges, with the brand's
 * database and the series, into a new SanitaryDatabaseFilters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Framework;
using Priteza.Framework.DB.Managers.Favorites;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Sanitary.IDM.Helpers;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;

using Strings = Priteza.MiroTo.ControlsStrings;
namespace Priteza.MiroTo.BasketBrowser.FilterControls
{
    public class IDMFiltersPanel : FiltersControl
    {
        /// <summary>
        /// Brand and series from the last FillFilters call; the next call compares against them by
        /// reference to tell whether the object group changed.
        /// </summary>
        IDatabaseBrand currentBrand;
        /// <summary>
        /// Database of the last kitchen brand or series passed to FillFilters; other brand and
        /// series types leave it unchanged.
        /// </summary>
        ISanitaryDatabase currentSelectedDatabase = null;
        IDatabaseSeries currentSeries;

        /// <summary>
        /// IDM object filter taken from the last SanitaryDatabaseFilters given to FillFilters, or
        /// null otherwise; GetSelectedFilters falls back to it when applyIDMObjectFilter is set.
        /// </summary>
        IDMCombinationObjectFilter idmObjectFilter;
        uint? currentIDMFrontAppearanceID = null;

        /// <summary>
        /// When set, the next FillFilters recomputes that dimension's ranges even if brand, series
        /// and IDM filter are unchanged. Only the selection handlers change these flags, so they
        /// stay set across later calls.
        /// </summary>
        bool isWidthChanged;//when width was changed
        bool isHeightChanged;//when height was changed
        bool isThicknessChanged;//when thickness was changed

        /// <summary>
        /// Distinct front appearance IDs of the current objects; null until the first FillFilters,
        /// and while null the appearance drop-down handler does nothing.
        /// </summary>
        List<uint> availableAppearances;
        /// <summary>
        /// Ranges chosen per dimension, null when none is chosen; GetSelectedFilters copies them
        /// into every filter it builds.
        /// </summary>
        SanitaryObjectSizeRange curWidthSizeRange;
        SanitaryObjectSizeRange curHeightSizeRange;
        SanitaryObjectSizeRange curThicknessSizeRange;

        IDMCombinationObjectFilter curIDMObjectFilter;
        /// <summary>
        /// Candidate ranges listed in each drop-down, null until the first FillFilters.
        /// </summary>
        List<SanitaryObjectSizeRange> availablewidthSizeRange;
        List<SanitaryObjectSizeRange> availableheightSizeRange;
        List<SanitaryObjectSizeRange> availableThicknessSizeRange;

        IContainer components;
        ComboBoxEx m_comboBoxAppearance;
        ComboBoxEx m_comboBoxWidth;
        ComboBoxEx m_comboBoxThickness;
        ComboBoxEx m_comboBoxHeight;
        FlowLayoutPanel m_layoutPanel;

        public IDMFiltersPanel()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Calls both handlers once after subscribing, so captions and skin are applied at once
        /// rather than on the first language or theme change. A second call subscribes the handlers
        /// again.
        /// </summary>
        public void InitControl()
        {
            Get.UIManager.ChangeLanguageEvent += OnLonguageChanged;
            Get.SkinManager.SkinThemeChanged += OnSkinChanged;
            OnLonguageChanged();
            OnSkinChanged(null, null);
        }

        void OnSkinChanged(object sender, EventArgs e)
        {
            ApplySkin();
        }

        void ApplySkin()
        {
        }

        /// <summary>
        /// Replaces the designer's fixed English captions with localized ones; the thickness combo
        /// is captioned with the depth string.
        /// </summary>
        void OnLonguageChanged()
        {
            m_comboBoxAppearance.Caption = FrameworkStrings.TYPE;
            m_comboBoxWidth.Caption = FrameworkStrings.WIDTH;
            m_comboBoxHeight.Caption = FrameworkStrings.HEIGHT;
            m_comboBoxThickness.Caption = FrameworkStrings.MATERIAL_PARAMETER_REFR_DEPTH;
        }

        /// <summary>
        /// Only a SanitaryDatabaseFilters supplies ranges; any other type leaves the stored ranges
        /// as they were. Combo text is not touched here; ApplyHandleEvent shows the ranges.
        /// </summary>
        internal void ResetFilters(IDatabaseFilters filters)
        {
            if (filters is SanitaryDatabaseFilters sanitaryDatabaseFilters)
            {
                this.curWidthSizeRange = sanitaryDatabaseFilters.WidthRange;
                this.curHeightSizeRange = sanitaryDatabaseFilters.HeightRange;
                this.curThicknessSizeRange = sanitaryDatabaseFilters.ThicknessRange;
            }
        }

        /// <summary>
        /// Height is the lowest bottom edge of any visible child of the layout panel plus a
        /// DPI-scaled margin of 5, or 0 when nothing is visible. For example, combos at y 0 with
        /// height 48 give 53 at a scale where the compensation returns 5.
        /// </summary>
        public override int GetHeight()
        {
            int maxBottom = 0;
            foreach (Control control in ((FlowLayoutPanel)m_layoutPanel).Controls)
            {
                if (control.Visible)
                {
                    int controlBottom = control.Bottom + DpiCompensateHelper.CompensateDpi(5); ;

                    if (maxBottom < controlBottom)
                    {
                        maxBottom = controlBottom;
                    }
                }
            }
            return maxBottom;
        }
        public override DatabaseTypes GetDatabaseType()
        {
            return DatabaseTypes.IDMPANEL;
        }
        /// <summary>
        /// One-shot guard: while true, the next SelectedIndexChanged handler clears it and returns
        /// without changing any state.
        /// </summary>
        bool DontHandleEvent { get; set; }
        /// <summary>
        /// Marshalled to the UI thread first, because it writes combo text. The flag is set before
        /// each write so that a SelectedIndexChanged raised by the write is swallowed. It is
        /// cleared at the end so that a write that raises no event cannot leave it armed to swallow
        /// the user's next real choice.
        /// </summary>
        internal void ApplyHandleEvent()
        {
            if (InvokeRequired)
            {
                Invoke((Action)(() =>
                {
                    ApplyHandleEvent();
                }));
                return;
            }
            DontHandleEvent = true;
            // A null range shows as empty text; otherwise the range's ToString is shown.
            m_comboBoxWidth.Text = this.curWidthSizeRange == null ? string.Empty : this.curWidthSizeRange.ToString();
            DontHandleEvent = true;
            m_comboBoxHeight.Text = this.curHeightSizeRange == null ? string.Empty : this.curHeightSizeRange.ToString();
            DontHandleEvent = true;
            m_comboBoxThickness.Text = this.curThicknessSizeRange == null ? string.Empty : this.curThicknessSizeRange.ToString();
            DontHandleEvent = true;
            DontHandleEvent = false;
        }

        /// <summary>
        /// Takes the height and thickness of the given object as exact ranges; for IDMObjectData
        /// the carcase values are used instead. The uint casts drop any fraction, and width is left
        /// alone. Combo text is not refreshed here.
        /// </summary>
        public void SetSelectedSize(ISanitaryDatabaseObject sani)
        {
            if (sani?.SanitaryObject == null)
            {
                return;
            }
            uint thickness = (uint)sani.SanitaryObject.Thickness;
            uint height = (uint)sani.SanitaryObject.Height;

            if (sani.SanitaryObject is IDMObjectData idmObjData)
            {
                thickness = (uint)idmObjData.IDMObject.GetCarcaseThickness();
                height = (uint)idmObjData.IDMObject.GetCarcaseHeight();
            }

            curHeightSizeRange = new SanitaryObjectSizeRange(height, false);
            curThicknessSizeRange = new SanitaryObjectSizeRange(thickness, false);

            // For a kitchen series the new ranges are also handed to CurrentIDMFiltersHelper under
            // that series.
            if (sani.Series is KitchenDatabaseSeries kitchenSery)
            {
                CurrentIDMFiltersHelper.SetDepthRange(kitchenSery.Series, curThicknessSizeRange);
                CurrentIDMFiltersHelper.SetHeightRange(kitchenSery.Series, curHeightSizeRange);
            }
        }

        /// <summary>
        /// Replaces all three stored ranges with whatever CurrentIDMFiltersHelper returns for the
        /// given key series, without refreshing the combos.
        /// </summary>
        internal void SetDefaults(IDMSanitaryTypeKeySeries defaultSizeTypeKeySeries)
        {
            SanitaryObjectSizeRange tmpSizeRange = CurrentIDMFiltersHelper.GetHeightRange(defaultSizeTypeKeySeries);
            curHeightSizeRange = tmpSizeRange;

            SanitaryObjectSizeRange depthRange;

            depthRange = CurrentIDMFiltersHelper.GetDepthRange(defaultSizeTypeKeySeries);
            curThicknessSizeRange = depthRange;

            SanitaryObjectSizeRange widthRange;

            widthRange = CurrentIDMFiltersHelper.GetWidthRange(defaultSizeTypeKeySeries);
            curWidthSizeRange = widthRange;
        }

        /// <summary>
        /// Off the UI thread the call is marshalled and repeated on it with the same arguments,
        /// applyIDMObjectFilter included. The brand and series casts are independent ifs; when
        /// more than one matches, the last match wins.
        /// </summary>
        public override IDatabaseFilters GetSelectedFilters(IDatabaseBrand dbBrand, IDatabaseSeries dbSeries, IDatabaseFilters databaseFilters, bool applyIDMObjectFilter = false)
        {
            if (InvokeRequired)
            {
                return (IDatabaseFilters)Invoke(new Func<IDatabaseFilters>(() =>
                {
                    return GetSelectedFilters(dbBrand, dbSeries, databaseFilters, applyIDMObjectFilter);
                }));
            }

            ISanitaryDatabase selectedDatabase = null;

            if (dbBrand is SanitaryDatabaseBrand dbBrandsan)
            {
                selectedDatabase = dbBrandsan.Database;
            }
            if (dbBrand is KitchenDatabaseBrand dbBrandkits)
            {
                selectedDatabase = dbBrandkits.Database;
            }
            if (dbBrand is ArmatureDatabaseBrand dbBrandarms)
            {
                selectedDatabase = dbBrandarms.Database;
            }
            if (dbBrand is AccessoryDatabaseBrand dbBrandacc)
            {
                selectedDatabase = dbBrandacc.Database;
            }

            ISanitarySeries selectedSeries = null;
            if (dbSeries is SanitaryDatabaseSeries dbSerieSan)
            {
                selectedSeries = dbSerieSan.Series;
            }
            if (dbSeries is KitchenDatabaseSeries dbSerieKit)
            {
                selectedSeries = dbSerieKit.Series;
            }
            if (dbSeries is ArmatureDatabaseSeries dbSerieArm)
            {
                selectedSeries = dbSerieArm.Series;
            }
            if (dbSeries is AccessoryDatabaseSeries dbSerieAcc)
            {
                selectedSeries = dbSerieAcc.Series;
            }
            IDMCombinationObjectFilter idmObjectFilter = null;
            string searchText = null;
            // A range filter passed in wins: its IDM filter and search text are used. The panel's
            // own stored IDM filter is used only when no SanitaryDatabaseFilters was passed and
            // applyIDMObjectFilter is true. The search text survives only in the first case.
            if (databaseFilters is SanitaryDatabaseFilters selectedBDFiltersIDM)
            {
                idmObjectFilter = selectedBDFiltersIDM.IDMObjectFilter;
                searchText = selectedBDFiltersIDM.SearchText;
            }
            else if (applyIDMObjectFilter)
            {
                idmObjectFilter = this.idmObjectFilter;
            }

            var selectedFilters = new SanitaryDatabaseFilters
            {
                Name = FrameworkStrings.CUSTOM_FILTERS,
                Database = selectedDatabase,
                Series = selectedSeries,
                WidthRange = curWidthSizeRange,
                HeightRange = curHeightSizeRange,
                ThicknessRange = curThicknessSizeRange,
                IDMObjectFilter = idmObjectFilter,
                SearchText = searchText
            };
            // Tags the new filters with IDMPANEL, this panel's database type.
            selectedFilters.SetDBType(this.GetDatabaseType());

            return selectedFilters;
        }
        public override void FillFilters(List<IDatabaseObject> objects, IDatabaseBrand dbBrand, IDatabaseSeries dbSeries, IDatabaseFilters filter)
        {
            // Only kitchen types update currentSelectedDatabase. When both brand and series are
            // kitchen types, the series' database is written last and wins, and it can be null
            // when the series has none.
            if (dbBrand != null)
            {
                if (dbBrand is KitchenDatabaseBrand dbBrandkits)
                {
                    currentSelectedDatabase = dbBrandkits.Database;
                }
            }
            if (dbSeries != null)
            {
                if (dbSeries is KitchenDatabaseSeries dbSerieKit)
                {
                    currentSelectedDatabase = dbSerieKit.Series?.Database;
                }
            }

            bool isObjectsGroupChanged = false;

            // Interface operands compare by reference, so an equal but distinct brand or series
            // object still counts as a change.
            if (currentBrand != dbBrand)
            {
                isObjectsGroupChanged = true;
            }

            bool isSeriesChanged = false;
            if (currentSeries != dbSeries)
            {
                isSeriesChanged = true;
            }

            bool isIDMFilterChanged = false;
            // The IDM filter is also compared by reference. A filter that isn't
            // SanitaryDatabaseFilters clears the stored filter without marking it changed.
            if (filter is SanitaryDatabaseFilters selectedBDFiltersIDM)
            {
                if (this.idmObjectFilter != selectedBDFiltersIDM.IDMObjectFilter)
                {
                    isIDMFilterChanged = true;
                }

                this.idmObjectFilter = selectedBDFiltersIDM.IDMObjectFilter;
            }
            else
            {
                this.idmObjectFilter = null;
            }

            //for first we fill Values for appearance, because this filters also available at once for all objects
            if (this.availableAppearances == null || isObjectsGroupChanged || isSeriesChanged)
            {
                this.availableAppearances = GetAvailableAppearanceIDs(GetImportingCatalogObjects(objects));
            }

            // in db info about size ranges is available, but we need actual info, so let's filer objects by product and
            // calculate actual size ranges by dim-type, in case of Database brand was changed or IDM Filters were changed is base object filter was changed
            if ((isObjectsGroupChanged || isSeriesChanged || isIDMFilterChanged))
            {
                this.availableThicknessSizeRange = SanitarySizeHelper.Instance.GetSizeRanges(GetImportingCatalogObjects(objects), SanitarySizeTypes.Thickness, null);
                this.availableheightSizeRange = SanitarySizeHelper.Instance.GetSizeRanges(GetImportingCatalogObjects(objects), SanitarySizeTypes.Height, null);
                this.availablewidthSizeRange = SanitarySizeHelper.Instance.GetSizeRanges(GetImportingCatalogObjects(objects), SanitarySizeTypes.Width, null);
            }
            else //current group and brand are same with last filled
            {
                if (isThicknessChanged)
                {
                    this.availableThicknessSizeRange = SanitarySizeHelper.Instance.GetSizeRanges(GetImportingCatalogObjects(objects), SanitarySizeTypes.Thickness, null);
                }

                if (isHeightChanged)
                {
                    this.availableheightSizeRange = SanitarySizeHelper.Instance.GetSizeRanges(GetImportingCatalogObjects(objects), SanitarySizeTypes.Height, null);
                }

                if (isWidthChanged)
                {
                    this.availablewidthSizeRange = SanitarySizeHelper.Instance.GetSizeRanges(GetImportingCatalogObjects(objects), SanitarySizeTypes.Width, null);
                }
            }
            // Stored last, so the next call compares against the group just filled.
            this.currentBrand = dbBrand;
            this.currentSeries = dbSeries;
        }

        /// <summary>
        /// Returns each distinct ID once, in first-seen order; an empty input gives an empty list.
        /// List.Contains makes it quadratic in the object count.
        /// </summary>
        List<uint> GetAvailableAppearanceIDs(List<ISanitary> objects)
        {
            List<uint> result = new List<uint>();

            foreach (ISanitary importingCatalogObject in objects)
            {
                if (!result.Contains(importingCatalogObject.IDM_FrontAppearanceID))
                {
                    result.Add(importingCatalogObject.IDM_FrontAppearanceID);
                }
            }

            return result;
        }

        /// <summary>
        /// Favourites are checked first and always contribute their SanitaryObject. Any other
        /// object contributes only when it is an ISanitaryDatabaseObject with a non-null
        /// SanitaryObject; all others are skipped.
        /// </summary>
        List<ISanitary> GetImportingCatalogObjects(List<IDatabaseObject> objs)
        {
            List<ISanitary> result = new List<ISanitary>();
            foreach (IDatabaseObject dbObj in objs)
            {
                if (dbObj is FavoriteSanitaryDatabaseObject favSanObj)
                {
                    result.Add(favSanObj.SanitaryObject);
                }
                else
                {
                    ISanitary impCatObj = (dbObj as ISanitaryDatabaseObject)?.SanitaryObject;
                    if (impCatObj != null)
                    {
                        result.Add(impCatObj);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Does nothing here, though each selection handler calls it.
        /// </summary>
        public override void StopFiltersLoadingThread()
        {
        }

        /// <summary>
        /// Builds an "all types" entry followed by one named item per appearance ID; the combo is
        /// Sorted, so the list order does not decide the display order. IDMComboboxItem has no
        /// Equals override, so new items never match old ones and a visible combo reloads on each
        /// opening.
        /// </summary>
        void OnComboboxApperarance_BeforeDropDown(object sender, HandledEventArgs e)
        {
            if (availableAppearances == null)
            {
                return;
            }

            List<object> resultAppearances = new List<object>();
            resultAppearances.Add(Strings.ALL_TYPES);

            foreach (uint frontAppearance in availableAppearances)
            {
                resultAppearances.Add(new IDMComboboxItem(frontAppearance, IDMStringHelper.GetFrontAppearanceName(frontAppearance)));
            }

            // When the items were reloaded, the event is marked handled and the drop-down is
            // opened here. Otherwise, including while the combo is hidden, the event is left
            // unhandled.
            if (FillComboBox(m_comboBoxAppearance, resultAppearances))
            {
                e.Handled = true;
                m_comboBoxAppearance.DropDownCombobox();
            }
        }

        /// <summary>
        /// Same lazy fill as the appearance combo, using the height ranges from FillFilters.
        /// </summary>
        void OnComboboxHeight_BeforeDropDown(object sender, HandledEventArgs e)
        {
            if (availableheightSizeRange == null)
            {
                return;
            }
            if (FillComboBox(this.m_comboBoxHeight, availableheightSizeRange.Cast<object>().ToList()))
            {
                e.Handled = true;
                m_comboBoxHeight.DropDownCombobox();
            }
        }
        /// <summary>
        /// Attached to the thickness combo's BeforDropDown; it fills that combo from the thickness
        /// ranges.
        /// </summary>
        void OnComboboxWeightClicked(object sender, HandledEventArgs e)
        {
            if (availableThicknessSizeRange == null)
            {
                return;
            }
            if (FillComboBox(this.m_comboBoxThickness, availableThicknessSizeRange.Cast<object>().ToList()))
            {
                e.Handled = true;
                m_comboBoxThickness.DropDownCombobox();
            }
        }
        /// <summary>
        /// Same lazy fill, using the width ranges.
        /// </summary>
        void OnComboboxWidth_BeforeDropDown(object sender, HandledEventArgs e)
        {
            if (availablewidthSizeRange == null)
            {
                return;
            }
            if (FillComboBox(this.m_comboBoxWidth, availablewidthSizeRange.Cast<object>().ToList()))
            {
                e.Handled = true;
                m_comboBoxWidth.DropDownCombobox();
            }
        }

        /// <summary>
        /// Width selection. A selected item that isn't a SanitaryObjectSizeRange stores null.
        /// </summary>
        void OnComboboxWidthSelectedIndexChanged(object sender, EventArgs e)
        {
            if (DontHandleEvent)
            {
                DontHandleEvent = false;
                return;
            }
            curWidthSizeRange = this.m_comboBoxWidth.SelectedItem as SanitaryObjectSizeRange;

            StopFiltersLoadingThread();

            // The other two dimensions are flagged for the next FillFilters. Width is flagged only
            // when the choice was cleared, so a kept width keeps its current list.
            isHeightChanged = true;
            isThicknessChanged = true;
            isWidthChanged = curWidthSizeRange == null;

            if (currentSeries != null)
            {
                if (currentSeries is KitchenDatabaseSeries keyTypeKitchenSeries)
                {
                    CurrentIDMFiltersHelper.SetWidthRange(keyTypeKitchenSeries.Series, curWidthSizeRange);
                }
            }

            FirePropertyChanged();
        }

        /// <summary>
        /// Height counterpart of the width handler: it flags thickness and width, and re-flags
        /// height only when the choice was cleared.
        /// </summary>
        void OnComboboxHeightSelectedIndexChanged(object sender, EventArgs e)
        {
            if (DontHandleEvent)
            {
                DontHandleEvent = false;
                return;
            }
            curHeightSizeRange = this.m_comboBoxHeight.SelectedItem as SanitaryObjectSizeRange;

            StopFiltersLoadingThread();

            isThicknessChanged = true;
            isWidthChanged = true;
            isHeightChanged = curHeightSizeRange == null;

            if (currentSeries != null)
            {
                if (currentSeries is KitchenDatabaseSeries keyTypeKitchenSeries)
                {
                    CurrentIDMFiltersHelper.SetHeightRange(keyTypeKitchenSeries.Series, curHeightSizeRange);
                }
            }

            FirePropertyChanged();
        }

        /// <summary>
        /// Thickness counterpart; the chosen range is stored with the helper as a depth range.
        /// </summary>
        void OnComboboxThicknessSelectedIndexChanged(object sender, EventArgs e)
        {
            if (DontHandleEvent)
            {
                DontHandleEvent = false;
                return;
            }
            curThicknessSizeRange = this.m_comboBoxThickness.SelectedItem as SanitaryObjectSizeRange;

            StopFiltersLoadingThread();

            isHeightChanged = true;
            isWidthChanged = true;
            isThicknessChanged = curThicknessSizeRange == null;
            if (currentSeries != null)
            {
                if (currentSeries is KitchenDatabaseSeries keyTypeKitchenSeries)
                {
                    CurrentIDMFiltersHelper.SetDepthRange(keyTypeKitchenSeries.Series, curThicknessSizeRange);
                }
            }

            FirePropertyChanged();
        }

        /// <summary>
        /// Returns false without changes before the handle exists, for a null or hidden combo, or
        /// when the items already match. Matching checks the count, then that each new item is
        /// found in the old list by Equals, ignoring order. For example, old A,B and new B,A is not
        /// reloaded, while new A,C is. Returns true after replacing the items and enabling the
        /// combo.
        /// </summary>
        bool FillComboBox(ComboBoxEx combobox, List<object> items)
        {
            if (!IsHandleCreated)
            {
                return false;
            }
            if (combobox == null || !combobox.Visible)
            {
                return false;
            }

            bool isReload = true;
            if (combobox.Items.Count == items.Count)
            {
                isReload = false;
                for (int i = 0; i < combobox.Items.Count; i++)
                {
                    if (!combobox.Items.Contains(items[i]))
                    {
                        isReload = true;
                        break;
                    }
                }
            }

            if (!isReload)
            {
                return false;
            }

            combobox.BeginUpdate();
            combobox.Items.Clear();
            combobox.Items.AddRange(items.ToArray());
            combobox.Enabled = true;
            combobox.EndUpdate();
            return true;
        }

        /// <summary>
        /// Appearance entry; the combo shows it through ToString, which falls back to the numeric
        /// ID when the text is null or empty.
        /// </summary>
        public class IDMComboboxItem
        {
            public uint ID { get; }
            public string Text { get; }
            public IDMComboboxItem(uint id, string text)
            {
                ID = id;
                Text = text;
            }

            public override string ToString()
            {
                if (!string.IsNullOrEmpty(Text))
                {
                    return Text;
                }
                return ID.ToString();
            }
        }

        /// <summary>
        /// Choosing an appearance clears all three size ranges. ApplyHandleEvent then blanks the
        /// size combos behind its guard before listeners are notified. The chosen appearance itself
        /// is not stored anywhere.
        /// </summary>
        private void OnComboboxIDM_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (DontHandleEvent)
            {
                DontHandleEvent = false;
                return;
            }

            curWidthSizeRange = null;
            curHeightSizeRange = null;
            curThicknessSizeRange = null;

            ApplyHandleEvent();

            StopFiltersLoadingThread();


            FirePropertyChanged();
        }

        /// <summary>
        /// Disposes the designer container when disposing, then defers to the base.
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
        /// Only width, thickness and height are added to the flow panel, in that order, and the
        /// flow layout replaces their designer Locations. The hidden appearance combo is never
        /// added, so GetHeight never counts it.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new Container();
            this.m_comboBoxHeight = new ComboBoxEx();
            this.m_comboBoxThickness = new ComboBoxEx();
            this.m_comboBoxWidth = new ComboBoxEx();
            this.m_comboBoxAppearance = new ComboBoxEx();
            this.m_layoutPanel = new FlowLayoutPanel();
            this.m_layoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_comboBoxHeight
            // 
            this.m_comboBoxHeight.BackColor = Color.Transparent;
            this.m_comboBoxHeight.Caption = "Height";
            this.m_comboBoxHeight.DropDownStyle = ComboBoxStyle.DropDown;
            this.m_comboBoxHeight.ItemHeight = 13;
            this.m_comboBoxHeight.Location = new Point(320, 0);
            this.m_comboBoxHeight.Margin = new Padding(0);
            this.m_comboBoxHeight.MarginsSize = 4;
            this.m_comboBoxHeight.MaxDropDownItems = 8;
            this.m_comboBoxHeight.Name = "m_comboBoxHeight";
            this.m_comboBoxHeight.SelectedIndex = -1;
            this.m_comboBoxHeight.SelectedItem = null;
            this.m_comboBoxHeight.SelectedText = "";
            this.m_comboBoxHeight.Size = new Size(85, 48);
            this.m_comboBoxHeight.SizeButtons = new Size(17, 20);
            this.m_comboBoxHeight.Sorted = false;
            this.m_comboBoxHeight.TabIndex = 2;
            this.m_comboBoxHeight.VisibleButtons = true;
            this.m_comboBoxHeight.BeforDropDown += new HandledEventHandler(this.OnComboboxHeight_BeforeDropDown);
            this.m_comboBoxHeight.SelectedIndexChanged += new EventHandler(this.OnComboboxHeightSelectedIndexChanged);
            // 
            // m_comboBoxThickness
            // 
            this.m_comboBoxThickness.BackColor = Color.Transparent;
            this.m_comboBoxThickness.Caption = "Thickness";
            this.m_comboBoxThickness.DropDownStyle = ComboBoxStyle.DropDown;
            this.m_comboBoxThickness.ItemHeight = 13;
            this.m_comboBoxThickness.Location = new Point(235, 0);
            this.m_comboBoxThickness.Margin = new Padding(0);
            this.m_comboBoxThickness.MarginsSize = 4;
            this.m_comboBoxThickness.MaxDropDownItems = 8;
            this.m_comboBoxThickness.Name = "m_comboBoxThickness";
            this.m_comboBoxThickness.SelectedIndex = -1;
            this.m_comboBoxThickness.SelectedItem = null;
            this.m_comboBoxThickness.SelectedText = "";
            this.m_comboBoxThickness.Size = new Size(85, 48);
            this.m_comboBoxThickness.SizeButtons = new Size(17, 20);
            this.m_comboBoxThickness.Sorted = false;
            this.m_comboBoxThickness.TabIndex = 2;
            this.m_comboBoxThickness.VisibleButtons = true;
            this.m_comboBoxThickness.BeforDropDown += new HandledEventHandler(this.OnComboboxWeightClicked);
            this.m_comboBoxThickness.SelectedIndexChanged += new EventHandler(this.OnComboboxThicknessSelectedIndexChanged);
            // 
            // m_comboBoxWidth
            // 
            this.m_comboBoxWidth.BackColor = Color.Transparent;
            this.m_comboBoxWidth.Caption = "Width";
            this.m_comboBoxWidth.DropDownStyle = ComboBoxStyle.DropDown;
            this.m_comboBoxWidth.ItemHeight = 13;
            this.m_comboBoxWidth.Location = new Point(150, 0);
            this.m_comboBoxWidth.Margin = new Padding(0);
            this.m_comboBoxWidth.MarginsSize = 4;
            this.m_comboBoxWidth.MaxDropDownItems = 8;
            this.m_comboBoxWidth.Name = "m_comboBoxWidth";
            this.m_comboBoxWidth.SelectedIndex = -1;
            this.m_comboBoxWidth.SelectedItem = null;
            this.m_comboBoxWidth.SelectedText = "";
            this.m_comboBoxWidth.Size = new Size(85, 48);
            this.m_comboBoxWidth.SizeButtons = new Size(17, 20);
            this.m_comboBoxWidth.Sorted = false;
            this.m_comboBoxWidth.TabIndex = 2;
            this.m_comboBoxWidth.VisibleButtons = true;
            this.m_comboBoxWidth.BeforDropDown += new HandledEventHandler(this.OnComboboxWidth_BeforeDropDown);
            this.m_comboBoxWidth.SelectedIndexChanged += new EventHandler(this.OnComboboxWidthSelectedIndexChanged);
            // 
            // m_comboBoxAppearance
            // 
            this.m_comboBoxAppearance.BackColor = Color.Transparent;
            this.m_comboBoxAppearance.Caption = "Appearance";
            this.m_comboBoxAppearance.DropDownStyle = ComboBoxStyle.DropDown;
            this.m_comboBoxAppearance.ItemHeight = 13;
            this.m_comboBoxAppearance.Location = new Point(0, 0);
            this.m_comboBoxAppearance.Margin = new Padding(0);
            this.m_comboBoxAppearance.MarginsSize = 4;
            this.m_comboBoxAppearance.MaxDropDownItems = 8;
            this.m_comboBoxAppearance.Name = "m_comboBoxAppearance";
            this.m_comboBoxAppearance.SelectedIndex = -1;
            this.m_comboBoxAppearance.SelectedItem = null;
            this.m_comboBoxAppearance.SelectedText = "";
            this.m_comboBoxAppearance.Size = new Size(150, 48);
            this.m_comboBoxAppearance.SizeButtons = new Size(17, 20);
            this.m_comboBoxAppearance.Sorted = true;
            this.m_comboBoxAppearance.TabIndex = 2;
            this.m_comboBoxAppearance.VisibleButtons = true;
            this.m_comboBoxAppearance.Visible = false;
            this.m_comboBoxAppearance.BeforDropDown += new HandledEventHandler(this.OnComboboxApperarance_BeforeDropDown);
            this.m_comboBoxAppearance.SelectedIndexChanged += new EventHandler(this.OnComboboxIDM_SelectedIndexChanged);
            // 
            // m_layoutPanel
            // 
            this.m_layoutPanel.Controls.Add(this.m_comboBoxWidth);
            this.m_layoutPanel.Controls.Add(this.m_comboBoxThickness);
            this.m_layoutPanel.Controls.Add(this.m_comboBoxHeight);
            this.m_layoutPanel.AutoSize = true;
            this.m_layoutPanel.Dock = DockStyle.Fill;
            this.m_layoutPanel.Location = new Point(0, 0);
            this.m_layoutPanel.Margin = new Padding(0);
            this.m_layoutPanel.Name = "m_layoutPanel";
            this.m_layoutPanel.Size = new Size(1260, 58);
            this.m_layoutPanel.TabIndex = 13;
            // 
            // IDMFiltersPanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.m_layoutPanel);
            this.MinimumSize = new Size(140, 0);
            this.Name = "IDMFiltersPanel";
            this.Size = new Size(1260, 58);
            this.m_layoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
