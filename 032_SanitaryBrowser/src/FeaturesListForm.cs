/*
 * Shows a dialog that lists features in an image list view with ID, Name and Type columns,
 * filtered by a quick-search box. Callers fill it with ShowSystemFeatures, which builds one
 * feature per IDMVariationTypes value, or with ShowDatabaseFeatures, which asks
 * IDMVariationManager for a database's features. Both store the list and database so that each
 * search-text change can rebuild the view from the same source. OnLoad and both Show methods call
 * InitializeForm, and a flag limits the list-view setup to one run. After the dialog closes,
 * GetSelectedFeature and GetSelectedFeatures read the features back from the Tag of each selected
 * item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;
using Priteza.MiroTo.BasketBrowser;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework.Sanitary.IDM.Variation;
using Priteza.Framework.Sanitary.IDM.Helpers;

namespace SanitaryBrowser
{
    public class FeaturesListForm : Form
    {
        /// <summary>
        /// Set at the end of InitializeForm so that a second call from OnLoad or a Show method
        /// returns early instead of rebuilding the image lists and columns.
        /// </summary>
        private bool m_bFormSettingsLoaded = false;
        private IContainer components;

        private Panel m_panelBottom;
        private AdvancedButton m_buttonCancel;
        private AdvancedButton m_buttonOk;
        private Panel m_panelTopLeft;
        private Label m_labelFeaturesCount;
        private ImageListView m_listViewFeatures;
        private SearchObjectTextBoxControl m_textBoxQuickSearchInFeatures;

        public FeaturesListForm()
        {
            InitializeComponent();
            // The filter handler is attached only when not in design mode, so the designer never
            // runs the list rebuild.
            if (!DesignMode)
            {
                m_textBoxQuickSearchInFeatures.TextChanged += m_textBoxQuickSearchInFeatures_TextChanged;
            }
        }

        /// <summary>
        /// Every text change rebuilds the whole list under a wait cursor, then puts focus back in
        /// the search box so typing can continue. When DissableQuickSearch is true, typing changes
        /// nothing in the list.
        /// </summary>
        private void m_textBoxQuickSearchInFeatures_TextChanged(object sender, EventArgs e)
        {
            if( DissableQuickSearch ) return;
            using (new WaitCursor())
            {
                OnInternalTextChanged();
                m_textBoxQuickSearchInFeatures.Focus();
            }
        }

        private void OnInternalTextChanged()
        {
            InternalSetListView();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            InitializeForm();
            SetSkin();
        }

        private void OnSkinChanged(object sender, EventArgs args)
        {
            SetSkin();
        }

        private void SetSkin()
        {
            m_buttonOk.Icon = SkinManager.GetOkIcon();
            m_buttonCancel.Icon = SkinManager.GetCancelIcon();
        }

        /// <summary>
        /// Virtual so a derived form can change setup, but the once-only guard lives here.
        /// ConfigureListView must run before SetListViewMode, because the latter clears and swaps
        /// the image lists that the former creates. If the icon fails to load, the exception is
        /// swallowed and the form keeps its default icon.
        /// </summary>
        protected virtual void InitializeForm()
        {
            if (m_bFormSettingsLoaded)
            {
                return;
            }
            try
            {
                Icon = SkinManager.GetIconById("MainApp.ico", 32);
            }
            catch (Exception)
            {
            }

            ConfigureListView();

            SetListViewMode(true);
            m_bFormSettingsLoaded = true;
        }
        public bool DissableQuickSearch { get; private set; }

        /// <summary>
        /// Returns the Tag of the first selected item as an IDMFeature, or null when nothing is
        /// selected or that Tag is not a feature.
        /// </summary>
        public IDMFeature GetSelectedFeature()
        {
            IDMFeature tagVariation = m_listViewFeatures.SelectedItems?.FirstOrDefault()?.Tag as IDMFeature;
            return  tagVariation;
        }
        /// <summary>
        /// Collects every selected item whose Tag is an IDMFeature and skips any others. With no
        /// selection it returns an empty list, never null.
        /// </summary>
        public List<IDMFeature> GetSelectedFeatures()
        {
            List<IDMFeature> results = new List<IDMFeature>();
            foreach (ImageListViewItem imageListViewItem in m_listViewFeatures.SelectedItems)
            {
                IDMFeature tagVariation = imageListViewItem.Tag as IDMFeature;
                if (tagVariation != null)
                {
                    results.Add(tagVariation);
                }
            }
            return results;
        }
        /// <summary>
        /// Each pixel size goes through DpiCompensateHelper so images keep their look on high-DPI
        /// screens. The large list uses 24-bit colour.
        /// </summary>
        private void ConfigureListView()
        {
            m_listViewFeatures.ViewMode = ImageListViewMode.Details;
            m_listViewFeatures.LargeImgList = new ImageList();
            m_listViewFeatures.SetLargeImageSize(DpiCompensateHelper.CompensateDpi(new Size(120, 120)));
            m_listViewFeatures.LargeImgList.ColorDepth = ColorDepth.Depth24Bit;

            m_listViewFeatures.SmallImgList = new ImageList { ImageSize = DpiCompensateHelper.CompensateDpi(new Size(100, 100)) };
            m_listViewFeatures.SizeImageOfBothMode = DpiCompensateHelper.CompensateDpi(new Size(40, 40));
            m_listViewFeatures.InitStandardImages();

            m_listViewFeatures.SetRowHeadersVisibility(false);
        }

        /// <summary>
        /// Enum.GetValues lists each named member, so aliases sharing one number would appear
        /// twice. Distinct keeps one feature per numeric value, and that value, cast to uint,
        /// becomes the FeatureID.
        /// </summary>
        private List<IDMFeature> GetDefaultFeatures()
        {
            var vals = Enum.GetValues(typeof(IDMVariationTypes));

            List<IDMFeature> features = new List<IDMFeature>();
            foreach (IDMVariationTypes variationTypes in ((IDMVariationTypes[])vals).Distinct())
            {
                IDMFeature feature = new IDMFeature
                {
                    FeatureID = (uint)variationTypes,
                    Name = IDMStringHelper.GetVariationTypeName(variationTypes)
                };
                features.Add(feature);
            }
            return features;
        }

        /// <summary>
        /// CurrDatabaseInfo is reset to null so that later filtering labels the list as system
        /// features and fetches previews without a database.
        /// </summary>
        public void ShowSystemFeatures()
        {
            InitializeForm();
            var features = GetDefaultFeatures();
            InternalSetFeatures(features);

            CurrentFeatureList = features;
            CurrDatabaseInfo = null;
        }

        public void ShowDatabaseFeatures(IDMDatabaseInfo database)
        {
            InitializeForm();
            var features = IDMVariationManager.Instance.GetFeatures(database, false);
            InternalSetFeatures(features, database);

            CurrentFeatureList = features;
            CurrDatabaseInfo = database;
        }

        private IDMDatabaseInfo CurrDatabaseInfo { get; set; }

        private List<IDMFeature> CurrentFeatureList { get; set; }

        private void InternalSetListView()
        {
            InternalSetFeatures(CurrentFeatureList, CurrDatabaseInfo);
        }

        /// <summary>
        /// The label first shows the full count, then after filtering is overwritten with the
        /// number of items actually added. For example, with 40 features and search text "col"
        /// matching 3 names, it ends as "Database Features: 3". The search text is lowercased and
        /// trimmed; when it is empty, every feature is shown, and otherwise a case-insensitive
        /// substring match on Name decides.
        /// </summary>
        private void InternalSetFeatures(List<IDMFeature> features, IDMDatabaseInfo database = null)
        {
            m_listViewFeatures.Clear();
            if (null != database)
            {
                m_labelFeaturesCount.Text = @"Database Features: " + features.Count;
            }
            else
            {
                m_labelFeaturesCount.Text = @"System Features: " + features.Count;
            }

            string lsQuickSearchText = m_textBoxQuickSearchInFeatures.Text.ToLower(CultureInfo.InvariantCulture).Trim();

            // The try/finally ensures EndUpdate runs even if building an item throws, so the list
            // never stays frozen.
            m_listViewFeatures.BeginUpdate();
            try
            {
                foreach (IDMFeature feature in features)
                {
                    string nameStr = feature.Name;
                    if (!(string.IsNullOrEmpty(lsQuickSearchText)
                        || nameStr.ToLower().Contains(lsQuickSearchText)
                        || feature.Name.ToLower().Contains(lsQuickSearchText)))
                    {
                        continue;
                    }

                    Image img = ImageListViewItemIDMVariation.GetFeaturePreviewImage(feature.FeatureID, null, database);

                    var item = new ImageListViewItem(nameStr, img, "");

                    item.Tag = feature;

                    // This overwrites the item text set just above with the FeatureID, so the
                    // first column shows the ID and the name moves to a sub-item.
                    InternaladdFeatureToListView(item, feature, database);
                    m_listViewFeatures.Items.Add(item);
                }

                if (null != database)
                {
                    m_labelFeaturesCount.Text = @"Database Features: " + m_listViewFeatures.Items.Count;
                }
                else
                {
                    m_labelFeaturesCount.Text = @"System Features: " + m_listViewFeatures.Items.Count;
                }
            }
            finally
            {
                m_listViewFeatures.EndUpdate();
            }
            m_listViewFeatures.Refresh();
            m_listViewFeatures.ScrollToTop();
        }

        /// <summary>
        /// With a database, the feature's own name is kept only when the catalog's ISO language,
        /// lowercased, equals the current user's short language ID. If there is no catalog or the
        /// languages differ, the generic variation-type name for the ID is used instead. Without a
        /// database, the feature's Name is used as is. The two sub-items fill the Name and Type
        /// columns in that order.
        /// </summary>
        private void InternaladdFeatureToListView(ImageListViewItem itemVal, IDMFeature feature, IDMDatabaseInfo database)
        {
            itemVal.SubItems.Clear();
            string lsFeatureName = feature.Name;
            if (null != database)
            {
                string isoLang = IDMStringHelper.GetShortLanguageID(Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.CurrentLanguage);
                if (null == database.Catalog || database.Catalog.ISO_Language_ID.ToLower() != isoLang)
                {
                    lsFeatureName = IDMStringHelper.GetVariationTypeName(feature.FeatureID);
                }
            }
            itemVal.Text = feature.FeatureID.ToString();
            itemVal.Tag = feature;
            itemVal.SubItems.Add(lsFeatureName);
            var variationType = IDMVariationDictionary.GetVariationInfoType(feature.FeatureID);
            itemVal.SubItems.Add(variationType.OptionType.ToString());
        }

        /// <summary>
        /// Enabling sets SmallImgList to the same object as LargeImgList, so both view modes share
        /// one image list, and then adds the columns. Disabling empties both image lists and all
        /// items and returns to Details view.
        /// </summary>
        public void SetListViewMode( bool bEnable )
        {
            if( bEnable )
            {
                m_listViewFeatures.ViewMode = ImageListViewMode.Both;
                m_listViewFeatures.SmallImgList.Images.Clear();
                m_listViewFeatures.SmallImgList = m_listViewFeatures.LargeImgList;
                m_listViewFeatures.LargeImgList.Images.Clear();
                InternalAddColumns();
            }
            else
            {
                m_listViewFeatures.LargeImgList.Images.Clear();
                m_listViewFeatures.SmallImgList.Images.Clear();
                m_listViewFeatures.Items.Clear();
                m_listViewFeatures.ViewMode = ImageListViewMode.Details;
            }
        }
        /// <summary>
        /// Builds three read-only columns that sort automatically, in the same order as the item
        /// text and the two sub-items written by InternaladdFeatureToListView.
        /// </summary>
        private void InternalAddColumns()
        {
            var id = new DataGridViewColumn
            {
                HeaderText = "ID",
                Name = "id",
                Tag = "id",
            };
            var nameCol = new DataGridViewColumn
            {
                HeaderText = FrameworkStrings.NAME,
                Name = "Name",
                Tag = "Name",
            };
            var featureType = new DataGridViewColumn
            {
                HeaderText = "Type",
                Name = "FeatureType",
                Tag = "FeatureType",
            };

            var vals = new List<DataGridViewColumn>{id, nameCol, featureType};
            foreach (var item in vals)
            {
                item.ReadOnly = true;
                item.SortMode = DataGridViewColumnSortMode.Automatic;
            }
            m_listViewFeatures.SetDataGridViewColumns(vals, false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the dialog: a bottom panel holds OK and Cancel docked right, a top panel holds
        /// the search box and count label, and the list view fills the rest. Because the buttons
        /// carry DialogResult OK and Cancel, clicking either closes a modal dialog with that
        /// result. The list view allows multiple selection, which GetSelectedFeatures relies on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_panelBottom = new System.Windows.Forms.Panel();
            this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_panelTopLeft = new System.Windows.Forms.Panel();
            this.m_labelFeaturesCount = new System.Windows.Forms.Label();
            this.m_listViewFeatures = new Priteza.Framework.Skin.Controls.ImageListView();
            this.m_textBoxQuickSearchInFeatures = new Priteza.MiroTo.BasketBrowser.SearchObjectTextBoxControl();
            this.m_panelBottom.SuspendLayout();
            this.m_panelTopLeft.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.Controls.Add(this.m_buttonOk);
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 1013);
            this.m_panelBottom.Margin = new System.Windows.Forms.Padding(6);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.Size = new System.Drawing.Size(936, 138);
            this.m_panelBottom.TabIndex = 4;
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.ActiveTextColor = false;
            this.m_buttonCancel.AdvancedMode = false;
            this.m_buttonCancel.AutoCheck = false;
            this.m_buttonCancel.AutoScaleIcon = false;
            this.m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCancel.Checked = false;
            this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.Description = "";
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.DisabledIcon = null;
            this.m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.Icon = null;
            this.m_buttonCancel.IconMouseDown = null;
            this.m_buttonCancel.IconMouseOver = null;
            this.m_buttonCancel.Id = null;
            this.m_buttonCancel.IgnoreSkin = false;
            this.m_buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonCancel.Location = new System.Drawing.Point(648, 0);
            this.m_buttonCancel.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.OneLine = false;
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowMenuIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(144, 138);
            this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonCancel.TabIndex = 6;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextAntiAlias = false;
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.UseOverline = false;
            this.m_buttonCancel.UseRightLine = false;
            this.m_buttonCancel.UseVisualStyleBackColor = false;
            // 
            // m_buttonOk
            // 
            this.m_buttonOk.ActiveTextColor = false;
            this.m_buttonOk.AdvancedMode = false;
            this.m_buttonOk.AutoCheck = false;
            this.m_buttonOk.AutoScaleIcon = false;
            this.m_buttonOk.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonOk.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonOk.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonOk.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonOk.Checked = false;
            this.m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOk.Description = "";
            this.m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonOk.DisabledIcon = null;
            this.m_buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOk.Icon = null;
            this.m_buttonOk.IconMouseDown = null;
            this.m_buttonOk.IconMouseOver = null;
            this.m_buttonOk.Id = null;
            this.m_buttonOk.IgnoreSkin = false;
            this.m_buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonOk.Location = new System.Drawing.Point(792, 0);
            this.m_buttonOk.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.OneLine = false;
            this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOk.ShowDialogIndicator = false;
            this.m_buttonOk.ShowMenuIndicator = false;
            this.m_buttonOk.ShowSettingsIndicator = false;
            this.m_buttonOk.Size = new System.Drawing.Size(144, 138);
            this.m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonOk.TabIndex = 5;
            this.m_buttonOk.Text = "OK";
            this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOk.TextAntiAlias = false;
            this.m_buttonOk.TextOffset = 0;
            this.m_buttonOk.UseOverline = false;
            this.m_buttonOk.UseRightLine = false;
            this.m_buttonOk.UseVisualStyleBackColor = false;
            // 
            // m_panelTopLeft
            // 
            this.m_panelTopLeft.Controls.Add(this.m_textBoxQuickSearchInFeatures);
            this.m_panelTopLeft.Controls.Add(this.m_labelFeaturesCount);
            this.m_panelTopLeft.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelTopLeft.Location = new System.Drawing.Point(0, 0);
            this.m_panelTopLeft.Margin = new System.Windows.Forms.Padding(4);
            this.m_panelTopLeft.Name = "m_panelTopLeft";
            this.m_panelTopLeft.Size = new System.Drawing.Size(936, 85);
            this.m_panelTopLeft.TabIndex = 5;
            // 
            // m_labelFeaturesCount
            // 
            this.m_labelFeaturesCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_labelFeaturesCount.Location = new System.Drawing.Point(416, 18);
            this.m_labelFeaturesCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_labelFeaturesCount.Name = "m_labelFeaturesCount";
            this.m_labelFeaturesCount.Size = new System.Drawing.Size(388, 48);
            this.m_labelFeaturesCount.TabIndex = 0;
            this.m_labelFeaturesCount.Text = "Features";
            this.m_labelFeaturesCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_listViewFeatures
            // 
            this.m_listViewFeatures.Alignment = System.Windows.Forms.ListViewAlignment.Top;
            this.m_listViewFeatures.AllowColumnReorder = false;
            this.m_listViewFeatures.AscendingSortedImg = null;
            this.m_listViewFeatures.AutoFocusWhileDragItem = false;
            this.m_listViewFeatures.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_listViewFeatures.CellSelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(93)))), ((int)(((byte)(11)))));
            this.m_listViewFeatures.CorruptImg = null;
            this.m_listViewFeatures.DescendingSortedImg = null;
            this.m_listViewFeatures.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_listViewFeatures.EditMode = true;
            this.m_listViewFeatures.FullRowSelect = true;
            this.m_listViewFeatures.HideSelectionAdvanced = true;
            this.m_listViewFeatures.IsLastColumnFill = true;
            this.m_listViewFeatures.LabelEdit = false;
            this.m_listViewFeatures.LoadingImg = null;
            this.m_listViewFeatures.Location = new System.Drawing.Point(0, 85);
            this.m_listViewFeatures.Margin = new System.Windows.Forms.Padding(6);
            this.m_listViewFeatures.MultiSelect = true;
            this.m_listViewFeatures.NAImg = null;
            this.m_listViewFeatures.Name = "m_listViewFeatures";
            this.m_listViewFeatures.OverrideZoomingOnMouseWheel = false;
            this.m_listViewFeatures.RowSelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_listViewFeatures.ShowItemText = true;
            this.m_listViewFeatures.ShowProgressBar = true;
            this.m_listViewFeatures.Size = new System.Drawing.Size(936, 928);
            this.m_listViewFeatures.SizeImageOfBothMode = new System.Drawing.Size(60, 60);
            this.m_listViewFeatures.Sorted = System.Windows.Forms.SortOrder.Ascending;
            this.m_listViewFeatures.SortedColumn = -1;
            this.m_listViewFeatures.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_listViewFeatures.TabIndex = 20;
            this.m_listViewFeatures.ViewMode = Priteza.Framework.Skin.Controls.ImageListViewMode.Details;
            // 
            // m_textBoxQuickSearchInFeatures
            // 
            this.m_textBoxQuickSearchInFeatures.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.m_textBoxQuickSearchInFeatures.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.m_textBoxQuickSearchInFeatures.Location = new System.Drawing.Point(21, 24);
            this.m_textBoxQuickSearchInFeatures.Margin = new System.Windows.Forms.Padding(12);
            this.m_textBoxQuickSearchInFeatures.MinimumSize = new System.Drawing.Size(200, 38);
            this.m_textBoxQuickSearchInFeatures.Name = "m_textBoxQuickSearchInFeatures";
            this.m_textBoxQuickSearchInFeatures.Size = new System.Drawing.Size(287, 38);
            this.m_textBoxQuickSearchInFeatures.TabIndex = 48;
            // 
            // IDMFeaturesListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(936, 1151);
            this.Controls.Add(this.m_listViewFeatures);
            this.Controls.Add(this.m_panelTopLeft);
            this.Controls.Add(this.m_panelBottom);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MinimizeBox = false;
            this.Name = "IDMFeaturesListForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Features List";
            this.m_panelBottom.ResumeLayout(false);
            this.m_panelTopLeft.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
