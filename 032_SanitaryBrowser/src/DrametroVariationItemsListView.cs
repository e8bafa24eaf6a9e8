/*
 * Shows the variation property items of a DrametroDatabase in an image list view, with a
 * quick-search box and a combo box that switches between thumbnails and details. SetDatabase
 * clears the search, sets up the list view once and loads the database, then lists the given
 * items. The items are stored so that later search edits can filter them again without another
 * SetDatabase call. Two flags stop events that the code raises itself: one while the view-mode
 * combo box is refilled, one while the search text is cleared.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.ElneNo;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;
using Priteza.MiroTo.BasketBrowser;

namespace SanitaryBrowser {
    public partial class DrametroVariationItemsListView : UserControl {
        /// <summary>
        /// True only while FillViewModeComboBox rebuilds the combo box, so that OnViewModeChanged
        /// ignores the SelectedIndex change the rebuild raises.
        /// </summary>
        private bool m_isUpdatingViewMode;

        /// <summary>
        /// Set only after InitListView, SetViewMode and FillViewModeComboBox all succeed; if one
        /// throws, it stays false and the next EnsureInitialized call tries the whole setup again.
        /// </summary>
        private bool m_isInitialized;

        private IContainer components;

        private ImageListView m_listViewVariationItems;

        private Panel m_panelTopVariationItems;

        private AdvancedComboBox m_comboBoxViewMode;

        private Label m_labelViewMode;

        private SearchObjectTextBoxControl m_textBoxQuickSearchObjectVariationItems;

        private Label m_labelSearch;

        public DrametroVariationItemsListView()
        {
            InitializeComponent();
            // Search edits filter the stored items again; a combo box selection switches the
            // layout.
            m_textBoxQuickSearchObjectVariationItems.TextChanged += new EventHandler(OnQuickSearchTextChanged);
            m_comboBoxViewMode.SelectedIndexChanged += new EventHandler(OnViewModeChanged);
        }

        /// <summary>
        /// The last DrametroDatabase that SetDatabase accepted; passing any other database leaves
        /// it unchanged.
        /// </summary>
        private DrametroDatabase CurrDatabase { get; set; }

        /// <summary>
        /// True only inside ClearQuickSearch, so that clearing the text raises TextChanged without
        /// filtering the items again.
        /// </summary>
        public bool DissableQuickSearch { get; private set; }

        /// <summary>
        /// Runs the setup at most once; errors are reported and not rethrown, so callers go on with
        /// a list view that may not be set up.
        /// </summary>
        public void EnsureInitialized()
        {
            if (m_isInitialized)
            {
                return;
            }
            try
            {
                InitListView();
                // Thumbnails is set first so the list view matches the combo box entry that
                // FillViewModeComboBox selects next.
                SetViewMode(false);
                FillViewModeComboBox();
                m_isInitialized = true;
            }
            catch (Exception a)
            {
                ErrorManager.Report("DRAMETROVariationItemsControl::InitControls()", a);
            }
        }

        public void ClearState()
        {
        }

        /// <summary>
        /// The search is cleared first so the new items are not filtered by an old term; the guard
        /// flag stops that clear from listing the old items again.
        /// </summary>
        public void SetDatabase(ISanitaryDatabase database, List<VariationPropertyItem> variationItems)
        {
            ClearQuickSearch();
            EnsureInitialized();
            DrametroDatabase drametroDatabase = database as DrametroDatabase;
            m_listViewVariationItems.StopThread();
            m_listViewVariationItems.Clear();
            m_listViewVariationItems.Refresh();
            // A null or non-DRAMETRO database leaves the list empty and keeps the previous
            // CurrDatabase.
            if (drametroDatabase == null)
            {
                m_listViewVariationItems.Clear();
                m_listViewVariationItems.Refresh();
                return;
            }
            CurrDatabase = drametroDatabase;
            // LoadDatabase runs on every accepted call, also when the same database is passed
            // again.
            CurrDatabase.DrametroDb.LoadDatabase();
            // A null variationItems keeps the list stored by the last call, so the earlier items
            // are listed again.
            LoadVariationItems(variationItems);
        }

        /// <summary>
        /// Refills the view-mode choices and selects Thumbnails, or the first entry if it is not
        /// found; the guard flag keeps this out of OnViewModeChanged.
        /// </summary>
        private void FillViewModeComboBox()
        {
            m_isUpdatingViewMode = true;
            m_comboBoxViewMode.BeginUpdate();
            m_comboBoxViewMode.Items.Clear();
            m_comboBoxViewMode.Items.AddRange(new object[2]
            {
                DrametroResourceStrings.THUMBNAILS,
                DrametroResourceStrings.DETAILS
            });
            int thumbnailsIndex = m_comboBoxViewMode.Items.IndexOf(DrametroResourceStrings.THUMBNAILS);
            if (thumbnailsIndex == -1)
            {
                thumbnailsIndex = 0;
            }
            m_comboBoxViewMode.SelectedIndex = thumbnailsIndex;
            m_comboBoxViewMode.EndUpdate();
            m_isUpdatingViewMode = false;
        }

        /// <summary>
        /// Compares the selected text with the two resource strings; any other text changes
        /// nothing. The details mode also zooms the list view out.
        /// </summary>
        private void OnViewModeChanged(object sender, EventArgs e)
        {
            if (!m_isUpdatingViewMode)
            {
                if (m_comboBoxViewMode.SelectedItem.ToString() == DrametroResourceStrings.DETAILS)
                {
                    SetViewMode(true);
                    m_listViewVariationItems.ZoomOut();
                }
                else if (m_comboBoxViewMode.SelectedItem.ToString() == DrametroResourceStrings.THUMBNAILS)
                {
                    SetViewMode(false);
                }
            }
        }

        /// <summary>
        /// Large icons are 120×120 and small ones 80×80, both scaled for DPI; for
        /// SizeImageOfBothMode only the height is scaled and the width stays 40.
        /// </summary>
        private void InitListView()
        {
            m_listViewVariationItems.ViewMode = ImageListViewMode.LargeIcon;
            m_listViewVariationItems.LargeImgList = new ImageList();
            m_listViewVariationItems.SetLargeImageSize(DpiCompensateHelper.CompensateDpi(new Size(120, 120)));
            m_listViewVariationItems.LargeImgList.ColorDepth = ColorDepth.Depth24Bit;

            ImageList imgList = new ImageList();
            imgList.ImageSize = DpiCompensateHelper.CompensateDpi(new Size(80, 80));

            m_listViewVariationItems.SmallImgList = imgList;

            m_listViewVariationItems.SizeImageOfBothMode = new Size(40, DpiCompensateHelper.CompensateDpi(40));
            m_listViewVariationItems.InitStandardImages();
            m_listViewVariationItems.SetRowHeadersVisibility(false);
        }

        /// <summary>
        /// In details mode SmallImgList becomes the same ImageList object as LargeImgList, and the
        /// columns are built again on each switch. The thumbnail branch also clears the items, and
        /// nothing in this method lists them again.
        /// </summary>
        public void SetViewMode(bool details)
        {
            if (details)
            {
                m_listViewVariationItems.ViewMode = ImageListViewMode.ReportDetail;
                m_listViewVariationItems.SmallImgList.Images.Clear();
                m_listViewVariationItems.SmallImgList = m_listViewVariationItems.LargeImgList;
                m_listViewVariationItems.LargeImgList.Images.Clear();
                CreateDetailColumns();
            }
            else
            {
                m_listViewVariationItems.LargeImgList.Images.Clear();
                m_listViewVariationItems.SmallImgList.Images.Clear();
                m_listViewVariationItems.Items.Clear();
                m_listViewVariationItems.ViewMode = ImageListViewMode.LargeIcon;
            }
        }

        /// <summary>
        /// The columns are added in the order Code, Name, Auswahl, Key, Secondary, Geometrygroup.
        /// This matches FillVariationItem: the item text is the code, then come the description,
        /// Auswahl, key, Prev mark and geometry group. Each column is read-only and sorts when its
        /// header is clicked.
        /// </summary>
        private void CreateDetailColumns()
        {
            DataGridViewColumn dataGridViewColumn = new DataGridViewColumn();
            dataGridViewColumn.HeaderText = FrameworkStrings.NAME;
            dataGridViewColumn.Name = "Name";
            dataGridViewColumn.Tag = "Name";
            DataGridViewColumn dataGridViewColumn2 = new DataGridViewColumn();
            dataGridViewColumn2.HeaderText = "Code";
            dataGridViewColumn2.Name = "Code";
            dataGridViewColumn2.Tag = "Code";
            DataGridViewColumn dataGridViewColumn3 = new DataGridViewColumn();
            dataGridViewColumn3.HeaderText = "Auswahl";
            dataGridViewColumn3.Name = "Auswahl";
            dataGridViewColumn3.Tag = "Auswahl";
            DataGridViewColumn dataGridViewColumn4 = new DataGridViewColumn();
            dataGridViewColumn4.HeaderText = "Key";
            dataGridViewColumn4.Name = "AuspraegungKey";
            dataGridViewColumn4.Tag = "AuspraegungKey";
            DataGridViewColumn dataGridViewColumn5 = new DataGridViewColumn();
            dataGridViewColumn5.HeaderText = "Secondary";
            dataGridViewColumn5.Name = "Secondary";
            dataGridViewColumn5.Tag = "Secondary";
            DataGridViewColumn dataGridViewColumn6 = new DataGridViewColumn();
            dataGridViewColumn6.HeaderText = "Geometrygroup";
            dataGridViewColumn6.Name = "Geometrygroup";
            dataGridViewColumn6.Tag = "Geometrygroup";
            List<DataGridViewColumn> list = new List<DataGridViewColumn>
            {
                dataGridViewColumn2,
                dataGridViewColumn,
                dataGridViewColumn3,
                dataGridViewColumn4,
                dataGridViewColumn5,
                dataGridViewColumn6
            };
            foreach (DataGridViewColumn item in list)
            {
                item.ReadOnly = true;
                item.SortMode = DataGridViewColumnSortMode.Automatic;
            }
            m_listViewVariationItems.SetDataGridViewColumns(list, false);
        }

        /// <summary>
        /// Tag keeps the source item. The Secondary cell holds a check mark only when Prev is set,
        /// and is empty otherwise. Geometrygroup is filled only for a MaterialVariationItem whose
        /// VariationProperty is a MaterialVariation; for any other item it is null.
        /// </summary>
        private void FillVariationItem(ImageListViewItem listItem, VariationPropertyItem variationItem)
        {
            listItem.SubItems.Clear();
            listItem.Text = variationItem.CodeName;
            listItem.Tag = variationItem;
            listItem.SubItems.Add(variationItem.InternalDescription);
            listItem.SubItems.Add(variationItem.InternalAuswahl?.ToString());
            listItem.SubItems.Add(variationItem.Key.ToString());
            string text = "";
            if (variationItem.Prev != null)
            {
                text = "\u2714\uFE0F";
            }
            listItem.SubItems.Add(text);
            var name = ((variationItem as MaterialVariationItem)?.VariationProperty as MaterialVariation)?.Geometriegruppe;
            listItem.SubItems.Add(name);
        }

        /// <summary>
        /// Each edit filters the items at once under a wait cursor, then gives focus back to the
        /// search box.
        /// </summary>
        private void OnQuickSearchTextChanged(object sender, EventArgs e)
        {
            if (!DissableQuickSearch)
            {
                using (new WaitCursor())
                {
                    RefreshItems();
                    m_textBoxQuickSearchObjectVariationItems.Focus();
                }
            }
        }

        /// <summary>
        /// The items given last; the quick search lists them again.
        /// </summary>
        private List<VariationPropertyItem> m_variationItems = new List<VariationPropertyItem>();

        /// <summary>
        /// Lists the items whose code or description holds the quick search text (any case); null
        /// lists the items given last again.
        /// </summary>
        private void LoadVariationItems(List<VariationPropertyItem> items)
        {
            if (items != null)
            {
                m_variationItems = items;
            }
            // A match in the code or the description is enough. For example, the search "ab" keeps
            // the code "XAB1" or the description "Tab". An empty search keeps every item, and a
            // null code or description counts as empty.
            string search = m_textBoxQuickSearchObjectVariationItems.Text;
            // EndUpdate sits in finally so the list view still ends its update if filling an item
            // throws.
            m_listViewVariationItems.BeginUpdate();
            try
            {
                m_listViewVariationItems.Items.Clear();
                foreach (VariationPropertyItem item in m_variationItems)
                {
                    if (!string.IsNullOrEmpty(search) && (item.CodeName ?? "").IndexOf(search, StringComparison.OrdinalIgnoreCase) < 0
                        && (item.InternalDescription ?? "").IndexOf(search, StringComparison.OrdinalIgnoreCase) < 0)
                    {
                        continue;
                    }
                    ImageListViewItem listItem = new ImageListViewItem();
                    FillVariationItem(listItem, item);
                    m_listViewVariationItems.Items.Add(listItem);
                }
            }
            finally
            {
                m_listViewVariationItems.EndUpdate();
            }
        }

        private void RefreshItems()
        {
            LoadVariationItems(null);
        }

        private void ClearQuickSearch()
        {
            try
            {
                // The flag is reset in finally so an error while setting the text cannot leave
                // quick search turned off.
                DissableQuickSearch = true;
                m_textBoxQuickSearchObjectVariationItems.Text = "";
            }
            finally
            {
                DissableQuickSearch = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The list view is added before the top panel, so with Fill docking it takes the space
        /// left below the panel.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            m_listViewVariationItems = new ImageListView();
            m_panelTopVariationItems = new Panel();
            m_comboBoxViewMode = new AdvancedComboBox();
            m_labelViewMode = new Label();
            m_textBoxQuickSearchObjectVariationItems = new SearchObjectTextBoxControl();
            m_labelSearch = new Label();
            m_panelTopVariationItems.SuspendLayout();
            SuspendLayout();
            m_listViewVariationItems.Alignment = ListViewAlignment.Top;
            m_listViewVariationItems.AllowColumnReorder = false;
            m_listViewVariationItems.AscendingSortedImg = null;
            m_listViewVariationItems.AutoFocusWhileDragItem = false;
            m_listViewVariationItems.BorderStyle = BorderStyle.Fixed3D;
            m_listViewVariationItems.CellSelectionColor = Color.FromArgb(235, 93, 11);
            m_listViewVariationItems.CorruptImg = null;
            m_listViewVariationItems.DescendingSortedImg = null;
            m_listViewVariationItems.Dock = DockStyle.Fill;
            m_listViewVariationItems.EditMode = true;
            m_listViewVariationItems.EnableAdvancedScrollbar = false;
            m_listViewVariationItems.FullRowSelect = true;
            m_listViewVariationItems.HideSelectionAdvanced = true;
            m_listViewVariationItems.IsLastColumnFill = true;
            m_listViewVariationItems.LabelEdit = false;
            m_listViewVariationItems.LoadingImg = null;
            m_listViewVariationItems.Location = new Point(0, 102);
            m_listViewVariationItems.Margin = new Padding(6);
            m_listViewVariationItems.MultiSelect = true;
            m_listViewVariationItems.NAImg = null;
            m_listViewVariationItems.Name = "m_listViewVariationItems";
            m_listViewVariationItems.OverrideZoomingOnMouseWheel = false;
            m_listViewVariationItems.RowSelectionColor = Color.FromArgb(235, 235, 235);
            m_listViewVariationItems.ShowAdvancedScrollbar = false;
            m_listViewVariationItems.ShowItemText = true;
            m_listViewVariationItems.ShowProgressBar = true;
            m_listViewVariationItems.Size = new Size(1142, 999);
            m_listViewVariationItems.SizeImageOfBothMode = new Size(40, 40);
            m_listViewVariationItems.Sorted = SortOrder.Ascending;
            m_listViewVariationItems.SortedColumn = -1;
            m_listViewVariationItems.Sorting = SortOrder.Ascending;
            m_listViewVariationItems.TabIndex = 28;
            m_listViewVariationItems.ViewMode = ImageListViewMode.LargeIcon;
            m_panelTopVariationItems.Controls.Add(m_comboBoxViewMode);
            m_panelTopVariationItems.Controls.Add(m_labelViewMode);
            m_panelTopVariationItems.Controls.Add(m_textBoxQuickSearchObjectVariationItems);
            m_panelTopVariationItems.Controls.Add(m_labelSearch);
            m_panelTopVariationItems.Dock = DockStyle.Top;
            m_panelTopVariationItems.Location = new Point(0, 0);
            m_panelTopVariationItems.Margin = new Padding(4);
            m_panelTopVariationItems.Name = "m_panelTopVariationItems";
            m_panelTopVariationItems.Size = new Size(1142, 102);
            m_panelTopVariationItems.TabIndex = 27;
            m_comboBoxViewMode.BackColor = Color.FromArgb(215, 215, 215);
            m_comboBoxViewMode.DrawMode = DrawMode.OwnerDrawVariable;
            m_comboBoxViewMode.DrawText = true;
            m_comboBoxViewMode.DropDownStyle = ComboBoxStyle.DropDownList;
            m_comboBoxViewMode.FlatStyle = FlatStyle.Flat;
            m_comboBoxViewMode.Font = new Font("Microsoft Sans Serif", 8.25f);
            m_comboBoxViewMode.FormattingEnabled = true;
            m_comboBoxViewMode.ItemImageShift = 0;
            m_comboBoxViewMode.ItemTextShift = 0f;
            m_comboBoxViewMode.Location = new Point(336, 46);
            m_comboBoxViewMode.Margin = new Padding(4);
            m_comboBoxViewMode.Name = "m_comboBoxViewMode";
            m_comboBoxViewMode.Size = new Size(214, 33);
            m_comboBoxViewMode.TabIndex = 52;
            m_labelViewMode.Location = new Point(330, 8);
            m_labelViewMode.Margin = new Padding(4, 0, 4, 0);
            m_labelViewMode.Name = "m_labelViewMode";
            m_labelViewMode.Size = new Size(206, 35);
            m_labelViewMode.TabIndex = 51;
            m_labelViewMode.Text = "View :";
            m_labelViewMode.TextAlign = ContentAlignment.BottomLeft;
            m_textBoxQuickSearchObjectVariationItems.BackColor = Color.FromArgb(215, 215, 215);
            m_textBoxQuickSearchObjectVariationItems.BackgroundImageLayout = ImageLayout.None;
            m_textBoxQuickSearchObjectVariationItems.Location = new Point(24, 48);
            m_textBoxQuickSearchObjectVariationItems.Margin = new Padding(12);
            m_textBoxQuickSearchObjectVariationItems.MinimumSize = new Size(200, 38);
            m_textBoxQuickSearchObjectVariationItems.Name = "m_textBoxQuickSearchObjectVariationItems";
            m_textBoxQuickSearchObjectVariationItems.Size = new Size(264, 38);
            m_textBoxQuickSearchObjectVariationItems.TabIndex = 49;
            m_labelSearch.Location = new Point(24, 12);
            m_labelSearch.Margin = new Padding(6, 0, 6, 0);
            m_labelSearch.Name = "label1";
            m_labelSearch.Size = new Size(260, 31);
            m_labelSearch.TabIndex = 50;
            m_labelSearch.Text = "Search:";
            m_labelSearch.TextAlign = ContentAlignment.BottomLeft;
            AutoScaleDimensions = new SizeF(12f, 25f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(m_listViewVariationItems);
            Controls.Add(m_panelTopVariationItems);
            Name = "DrametroVariationItemsListControl";
            Size = new Size(1142, 1101);
            m_panelTopVariationItems.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
