/*
 * A dialog that lists the sanitary databases from SanitaryDatabaseManager as rows of an image list
 * view in details mode, narrowed by a quick-search box. A label under the list shows how many
 * listed databases share each DBDatenAnlage value. OnLoad runs the one-time setup first (skin
 * icons, image lists, columns), then empties the search box with DissableQuickSearch set, then
 * loads the data. After that, each text change in the box fetches the databases again and rebuilds
 * the whole list. FillBrandItem and InitViewColumns must keep the same column order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using Priteza.MiroTo.BasketBrowser;

namespace SanitaryBrowser
{
    public class DrametroBrandsListForm : Form
    {
        /// <summary>
        /// Guards EnsureInitialized so the skin, image lists and columns are built only once,
        /// however often the form is loaded; it is set true at the end of that setup.
        /// </summary>
        private bool _isFirstLoad = false;

        #region ctors

        public DrametroBrandsListForm()
        {
            InitializeComponent();

            // Subscribed once here; every edit of the search box fetches and filters the whole
            // list again.
            m_textBoxQuickSearchObjectVariationItems.TextChanged += quickSearchObjectVariationItems_TextChanged;
        }

        private void ApplySkinning()
        {
            m_buttonOk.Icon = Priteza.Framework.Get.SkinManager.GetOkIcon();
            m_buttonCancel.Icon = Priteza.Framework.Get.SkinManager.GetCancelIcon();

            this.Icon = Priteza.Framework.Get.SkinManager.GetIconById("MainApp.ico", 32);
        }

        /// <summary>
        /// The order matters: the columns from EnsureInitialized must exist before
        /// SetDataToGridView adds items, and the search box is emptied first so the first load is
        /// not filtered by old text.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            EnsureInitialized();
            ClearQuickSearchObjectVariationItems();
            // Set data
            SetDataToGridView();
        }
        #endregion

        /// <summary>
        /// While true, TextChanged on the search box skips the reload; it is set only around the
        /// programmatic clear in ClearQuickSearchObjectVariationItems.
        /// </summary>
        public bool DissableQuickSearch { get; private set; }

        #region Protected Methods

        protected void EnsureInitialized()
        {
            if (!_isFirstLoad)
            {
                ApplySkinning();
                // Init view config
                InitListView();
                // Init view setting
                SetDetailView(true);

                _isFirstLoad = true;
            }
        }

        /// <summary>
        /// Every size is passed through DpiCompensateHelper before use. The small image list built
        /// here is replaced by the large one as soon as SetDetailView(true) runs.
        /// </summary>
        private void InitListView()
        {
            m_listViewBrands.ViewMode = Priteza.Framework.Skin.Controls.ImageListViewMode.GridView;
            m_listViewBrands.LargeImgList = new ImageList();
            m_listViewBrands.SetLargeImageSize(Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(new Size(120, 120)));
            m_listViewBrands.LargeImgList.ColorDepth = ColorDepth.Depth24Bit;

            m_listViewBrands.SmallImgList = new ImageList()
            {
                ImageSize = Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(new Size(100, 100))
            };

            m_listViewBrands.SizeImageOfBothMode = Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(new Size(40, 20));

            m_listViewBrands.InitStandardImages();
            m_listViewBrands.SetRowHeadersVisibility(false);


        }


        #endregion

        #region Set Data

        /// <summary>
        /// Queries the manager again on each call, so each search keystroke works on a fresh list
        /// rather than on cached items.
        /// </summary>
        private void SetDataToGridView()
        {
            List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitaryDatabase> databases = Priteza.Framework.Sanitary.SanitaryDatabaseManager.Instance.GetDrametroDatabases(false);

            SetDataToListView(databases);
        }

        private void RefreshData()
        {
            SetDataToGridView();
        }

        /// <summary>
        /// Rebuilds the list from nothing: it clears it, adds each database that passes the filter,
        /// and groups the kept ones that have a DrametroDb by DBDatenAnlage to build the info
        /// label.
        /// </summary>
        private void SetDataToListView(List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitaryDatabase> databases)
        {
            m_listViewBrands.Clear();
            m_listViewBrands.BeginUpdate();

            // Key is DBDatenAnlage, or "Unknown" when that is null or empty; only databases that
            // passed the filter are counted.
            Dictionary<string, List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitaryDatabase>> kvp= new Dictionary<string, List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitaryDatabase>>();

            try
            {
                // The search text is lowercased with the invariant culture and trimmed, so text
                // made only of spaces counts as empty and shows every database.
                string search = this.m_textBoxQuickSearchObjectVariationItems.Text.ToLower(CultureInfo.InvariantCulture).Trim();

                foreach (Priteza.Datamodel.Architect.SanitaryObjects.ISanitaryDatabase item in databases)
                {
                    // Assumes every entry is an DrametroDatabase; any other ISanitaryDatabase makes
                    // the cast yield null and this line throw.
                    Priteza.Datamodel.Drametro.IDrametroDB DB = (item as Priteza.Datamodel.Architect.SanitaryObjects.DrametroDatabase).DrametroDb;



                    // A database without DrametroDb is never filtered out and is never counted in the
                    // provider summary.
                    if (!string.IsNullOrEmpty(search) && DB != null)
                    {
                        // A database is kept if any of the three fields contains the search text,
                        // and a null field counts as no match. Example: search "2.1" keeps a
                        // database whose DBModellVersion is "V2.1" even when its name and
                        // DBDatenAnlage do not match.
                        bool medSearch = DB.DBDatenAnlage != null && DB.DBDatenAnlage.ToLower().Contains(search);
                        bool nameSearch = DB.HerstellerName != null && DB.HerstellerName.ToLower().Contains(search);
                        bool versionSearch = DB.DBModellVersion != null && DB.DBModellVersion.ToLower().Contains(search);
                        if (!medSearch && !nameSearch && !versionSearch)
                            continue;
                    }


                    // BrandName is given as the text here, but FillBrandItem overwrites Text with
                    // BrandID; Tag keeps the database so a row can be traced back to it.
                    Priteza.Framework.Skin.Controls.ImageListViewItem lvi = new Priteza.Framework.Skin.Controls.ImageListViewItem(item.BrandName, item.GetLogoFileName());
                    lvi.Tag = item;
                    FillBrandItem(lvi, item);
                    m_listViewBrands.Items.Add(lvi);

                    if (DB != null)
                    {
                        // Databases whose DBDatenAnlage is null or empty are grouped together
                        // under "Unknown".
                        string lkey = DB.DBDatenAnlage;
                        if(string.IsNullOrEmpty(lkey))
                            lkey = "Unknown";

                        if (!kvp.ContainsKey(lkey))
                            kvp.Add(lkey, new List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitaryDatabase>() { item });
                        else
                            kvp[lkey].Add(item);
                    }
                }

                // Built in the dictionary's enumeration order. Example: two databases with
                // DBDatenAnlage "X" and one without a value give "X - 2;  Unknown - 1;  ".
                string info = "";

                foreach (KeyValuePair<string, List<Priteza.Datamodel.Architect.SanitaryObjects.ISanitaryDatabase>> kv in kvp)
                {
                    info += kv.Key +" - " +kv.Value.Count + ";  " ;
                }

                // Replaced on every rebuild, so when nothing matches the label is emptied.
                m_labelInfo.Text = info;



            }
            finally
            {
                // Sits in finally so EndUpdate always pairs with BeginUpdate, even when building
                // an item throws.
                m_listViewBrands.EndUpdate();
                m_listViewBrands.Refresh();
                // Each rebuild, including each search keystroke, scrolls back to the first row.
                m_listViewBrands.ScrollToTop();
            }
        }

        /// <summary>
        /// Runs each time the form becomes visible, not only the first time, and passes the
        /// DPI-compensated value 90 and null to ResizeFormToScreen.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (this.Visible)
            {
                Priteza.Framework.UI.UIManager.ResizeFormToScreen(this, 
                                                                Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(90), 
                                                                null);
            }
        }
        /// <summary>
        /// true switches to details view and builds the columns. false switches to grid view and
        /// also removes every item and image, so the list has to be filled again afterwards.
        /// </summary>
        public void SetDetailView(bool detailView)
        {
            if (detailView)
            {
                this.m_listViewBrands.ViewMode = Priteza.Framework.Skin.Controls.ImageListViewMode.DetailsView;
                this.m_listViewBrands.SmallImgList.Images.Clear();
                // From here on both image-list properties point to one ImageList, so clearing
                // either one clears both.
                m_listViewBrands.SmallImgList = this.m_listViewBrands.LargeImgList;
                this.m_listViewBrands.LargeImgList.Images.Clear();

                // Adds the columns anew on each call with true; EnsureInitialized makes that
                // happen only once.
                InitViewColumns();
            }
            else
            {
                this.m_listViewBrands.LargeImgList.Images.Clear();
                this.m_listViewBrands.SmallImgList.Images.Clear();
                this.m_listViewBrands.Items.Clear();
                this.m_listViewBrands.ViewMode = Priteza.Framework.Skin.Controls.ImageListViewMode.GridView;
            }
        }

        /// <summary>
        /// Clears the sub-items first so the same item can be filled again. Text fills the ID
        /// column and the sub-items fill the columns after it, in the order of InitViewColumns.
        /// </summary>
        protected void FillBrandItem(Priteza.Framework.Skin.Controls.ImageListViewItem item, Priteza.Datamodel.Architect.SanitaryObjects.ISanitaryDatabase database)
        {
            item.SubItems.Clear();

            item.Text = database.BrandID;
            item.SubItems.Add(database.BrandName);
            item.SubItems.Add(database.Version);

            // The same cast as in SetDataToListView, so the same assumption about the item type
            // holds here.
            Priteza.Datamodel.Drametro.IDrametroDB DB = (database as Priteza.Datamodel.Architect.SanitaryObjects.DrametroDatabase).DrametroDb;

            // Without DrametroDb only ID, name and version are filled and the other columns stay
            // empty.
            if (DB == null)
                return;

            item.SubItems.Add(DB.DBDatenAnlage);
            item.SubItems.Add(DB.HerstellerAddress);

            // Both dates are written as short date strings in the current culture.
            item.SubItems.Add(DB.NeuheitVon.ToShortDateString());
            item.SubItems.Add(DB.NeuheitBis.ToShortDateString());

        }

        /// <summary>
        /// Builds seven read-only, automatically sortable columns in the order ID, Name, Version,
        /// DatenAnlage, Address, NeuheitVon, NeuheitBis, which FillBrandItem relies on.
        /// </summary>
        private void InitViewColumns()
        {
            DataGridViewColumn OrderNo = new DataGridViewColumn();
            OrderNo.HeaderText = "ID";
            OrderNo.Name = "BrandID";
            OrderNo.Tag = "BrandID";

            DataGridViewColumn Bezeichnung = new DataGridViewColumn();
            Bezeichnung.HeaderText = Priteza.Framework.FrameworkStrings.NAME;
            Bezeichnung.Name = "Name";
            Bezeichnung.Tag = "Name";

            DataGridViewColumn Version = new DataGridViewColumn();
            Version.HeaderText = Priteza.Framework.FrameworkStrings.VERSION;
            Version.Name = "Version";
            Version.Tag = "Version";

            DataGridViewColumn DatenAnlage = new DataGridViewColumn();
            DatenAnlage.HeaderText = "DatenAnlage";
            DatenAnlage.Name = "DatenAnlage";
            DatenAnlage.Tag = "DatenAnlage";

            DataGridViewColumn Address = new DataGridViewColumn();
            Address.HeaderText = "Address";
            Address.Name = "HerstellerAddress";
            Address.Tag = "HerstellerAddress";

            DataGridViewColumn NeuheitVon = new DataGridViewColumn();
            NeuheitVon.HeaderText = "NeuheitVon";
            NeuheitVon.Name = "NeuheitVon";
            NeuheitVon.Tag = "NeuheitVon";

            DataGridViewColumn NeuheitBis = new DataGridViewColumn();
            NeuheitBis.HeaderText = "NeuheitBis";
            NeuheitBis.Name = "NeuheitBis";
            NeuheitBis.Tag = "NeuheitBis";

            List<DataGridViewColumn> list = new List<DataGridViewColumn>()
                { OrderNo, Bezeichnung, Version, DatenAnlage, Address, NeuheitVon, NeuheitBis };

            foreach (var column in list)
            {
                column.ReadOnly = true;
                column.SortMode = DataGridViewColumnSortMode.Automatic;
            }

            m_listViewBrands.SetDataGridViewColumns(list, false);
        }

        #endregion

        #region Event Handle

        /// <summary>
        /// Reloads under a wait cursor, then gives the focus back to the search box so typing can
        /// go on.
        /// </summary>
        private void quickSearchObjectVariationItems_TextChanged(object sender, EventArgs e)
        {
            if (DissableQuickSearch)
            {
                return;
            }

            using (new Priteza.Framework.Util.WaitCursor())
            {
                this.RefreshData();
                m_textBoxQuickSearchObjectVariationItems.Focus();
            }
        }

        #endregion

        #region Quick Search

        /// <summary>
        /// The finally clears DissableQuickSearch even if setting the text throws, so later
        /// searches still work.
        /// </summary>
        private void ClearQuickSearchObjectVariationItems()
        {
            try
            {
                DissableQuickSearch = true;
                // A TextChanged raised by this assignment finds DissableQuickSearch set and
                // returns, so OnLoad loads the data only once.
                m_textBoxQuickSearchObjectVariationItems.Text = "";
            }
            finally
            {
                DissableQuickSearch = false;
            }
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_panelBottom = new System.Windows.Forms.Panel();
            this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_listViewBrands = new Priteza.Framework.Skin.Controls.ImageListView();
            this.m_labelInfo = new System.Windows.Forms.Label();
            this.m_panelTopVariationItems = new System.Windows.Forms.Panel();
            this.m_textBoxQuickSearchObjectVariationItems = new Priteza.MiroTo.BasketBrowser.SearchObjectTextBoxControl();
            this.m_panelBottom.SuspendLayout();
            this.m_panelTopVariationItems.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Controls.Add(this.m_labelInfo);
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.Controls.Add(this.m_buttonOk);
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 1155);
            this.m_panelBottom.Margin = new System.Windows.Forms.Padding(6);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.Size = new System.Drawing.Size(2482, 138);
            this.m_panelBottom.TabIndex = 12;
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
            this.m_buttonCancel.Location = new System.Drawing.Point(2194, 0);
            this.m_buttonCancel.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.OneLine = false;
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowMenuIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(144, 138);
            this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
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
            this.m_buttonOk.Location = new System.Drawing.Point(2338, 0);
            this.m_buttonOk.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.OneLine = false;
            this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOk.ShowDialogIndicator = false;
            this.m_buttonOk.ShowMenuIndicator = false;
            this.m_buttonOk.ShowSettingsIndicator = false;
            this.m_buttonOk.Size = new System.Drawing.Size(144, 138);
            this.m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonOk.TabIndex = 5;
            this.m_buttonOk.Text = "OK";
            this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOk.TextAntiAlias = false;
            this.m_buttonOk.TextOffset = 0;
            this.m_buttonOk.UseOverline = false;
            this.m_buttonOk.UseRightLine = false;
            this.m_buttonOk.UseVisualStyleBackColor = false;
            // 
            // m_listViewBrands
            // 
            this.m_listViewBrands.Alignment = System.Windows.Forms.ListViewAlignment.Top;
            this.m_listViewBrands.AllowColumnReorder = false;
            this.m_listViewBrands.AscendingSortedImg = null;
            this.m_listViewBrands.AutoFocusWhileDragItem = false;
            this.m_listViewBrands.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_listViewBrands.CellSelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(93)))), ((int)(((byte)(11)))));
            this.m_listViewBrands.CorruptImg = null;
            this.m_listViewBrands.DescendingSortedImg = null;
            this.m_listViewBrands.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_listViewBrands.EditMode = true;
            this.m_listViewBrands.EnableAdvancedScrollbar = false;
            this.m_listViewBrands.FullRowSelect = true;
            this.m_listViewBrands.HideSelectionAdvanced = true;
            this.m_listViewBrands.IsLastColumnFill = true;
            this.m_listViewBrands.LabelEdit = false;
            this.m_listViewBrands.LoadingImg = null;
            this.m_listViewBrands.Location = new System.Drawing.Point(0, 74);
            this.m_listViewBrands.Margin = new System.Windows.Forms.Padding(6);
            this.m_listViewBrands.MultiSelect = true;
            this.m_listViewBrands.NAImg = null;
            this.m_listViewBrands.Name = "m_listViewBrands";
            this.m_listViewBrands.OverrideZoomingOnMouseWheel = false;
            this.m_listViewBrands.RowSelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_listViewBrands.ShowAdvancedScrollbar = false;
            this.m_listViewBrands.ShowItemText = true;
            this.m_listViewBrands.ShowProgressBar = true;
            this.m_listViewBrands.Size = new System.Drawing.Size(2482, 1081);
            this.m_listViewBrands.SizeImageOfBothMode = new System.Drawing.Size(60, 60);
            this.m_listViewBrands.Sorted = System.Windows.Forms.SortOrder.Ascending;
            this.m_listViewBrands.SortedColumn = -1;
            this.m_listViewBrands.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_listViewBrands.TabIndex = 22;
            this.m_listViewBrands.ViewMode = Priteza.Framework.Skin.Controls.ImageListViewMode.GridView;
            // 
            // m_labelInfo
            // 
            this.m_labelInfo.Location = new System.Drawing.Point(13, 20);
            this.m_labelInfo.Name = "m_labelInfo";
            this.m_labelInfo.Size = new System.Drawing.Size(1761, 109);
            this.m_labelInfo.TabIndex = 7;
            this.m_labelInfo.Text = "label1";
            // 
            // m_panelTopVariationItems
            // 
            this.m_panelTopVariationItems.Controls.Add(this.m_textBoxQuickSearchObjectVariationItems);
            this.m_panelTopVariationItems.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelTopVariationItems.Location = new System.Drawing.Point(0, 0);
            this.m_panelTopVariationItems.Margin = new System.Windows.Forms.Padding(4);
            this.m_panelTopVariationItems.Name = "m_panelTopVariationItems";
            this.m_panelTopVariationItems.Size = new System.Drawing.Size(2482, 74);
            this.m_panelTopVariationItems.TabIndex = 28;
            // 
            // m_textBoxQuickSearchObjectVariationItems
            // 
            this.m_textBoxQuickSearchObjectVariationItems.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.m_textBoxQuickSearchObjectVariationItems.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.m_textBoxQuickSearchObjectVariationItems.Location = new System.Drawing.Point(21, 19);
            this.m_textBoxQuickSearchObjectVariationItems.Margin = new System.Windows.Forms.Padding(12);
            this.m_textBoxQuickSearchObjectVariationItems.MinimumSize = new System.Drawing.Size(200, 38);
            this.m_textBoxQuickSearchObjectVariationItems.Name = "m_textBoxQuickSearchObjectVariationItems";
            this.m_textBoxQuickSearchObjectVariationItems.Size = new System.Drawing.Size(286, 38);
            this.m_textBoxQuickSearchObjectVariationItems.TabIndex = 49;
            // 
            // DrametroBrandsListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(2482, 1293);
            this.Controls.Add(this.m_listViewBrands);
            this.Controls.Add(this.m_panelTopVariationItems);
            this.Controls.Add(this.m_panelBottom);
            this.Name = "DrametroBrandsListForm";
            this.Text = "Brands List";
            this.m_panelBottom.ResumeLayout(false);
            this.m_panelTopVariationItems.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        private System.ComponentModel.IContainer components = null;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonCancel;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonOk;
        private Panel m_panelTopVariationItems;
        private SearchObjectTextBoxControl m_textBoxQuickSearchObjectVariationItems;
        private System.Windows.Forms.Panel m_panelBottom;
        private Priteza.Framework.Skin.Controls.ImageListView m_listViewBrands;
        private Label m_labelInfo;



        #endregion

    }
}
