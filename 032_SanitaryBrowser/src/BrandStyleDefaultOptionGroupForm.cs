/*
 * A Windows Forms dialog that shows the default option groups of one style from a database and
 * lets the user add, rename and delete them. A caller passes a database and a style to LoadStyle,
 * which sets up the image list view once, stores both and fills the view through RefreshItems. The
 * add, edit and delete actions each return early when SanitaryHelpers2.CheckDatabaseWritable
 * returns true. Otherwise they write through IdmObjectsEditor, adjust the style's in-memory group
 * list where needed and then refill the view. ApplyViewMode switches between the thumbnail,
 * details and both layouts, resetting the image lists and columns before it refills.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.ElneNo;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Variation;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Framework.Sanitary.IDM.Helpers;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;
using Priteza.Framework.UI;
using Priteza.Framework.DB.IDM;

namespace SanitaryBrowser
{
    public partial class BrandStyleDefaultOptionGroupForm : Form
    {
        /// <summary>
        /// Guards InitializeForm so the list view setup runs only once, although both OnLoad and
        /// LoadStyle call it.
        /// </summary>
        private bool m_initialzed;

        /// <summary>
        /// True while InitializeViewModeComboBox repopulates the combo box. FillDefaultOptionGroups
        /// leaves the view untouched while it is set.
        /// </summary>
        private bool m_updatingComboBox;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds one item per default option group. Each item's Tag holds its
        /// IDMDefaultOptionGroup, which the edit and delete actions read back from the selection.
        /// </summary>
        private Priteza.Framework.Skin.Controls.ImageListView m_imageListViewDefaultOptionGroup;

        private AdvancedButton m_buttonZoomOut;
        private AdvancedButton m_buttonZoomIn;
        private AdvancedButton m_buttonCancel;
        private AdvancedButton m_buttonOk;

        //Favorites
        private System.Windows.Forms.Panel m_panelTopFavorites;

        private Priteza.Framework.Skin.Controls.AdvancedComboBox m_comboBoxViewModeFavorites;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonDeleteStyle;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonEditStyle;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonAddStyle;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel m_panelBottom;

        #region Constructors
        public BrandStyleDefaultOptionGroupForm()
        {
            InitializeComponent();
        }
        #endregion Constructors

        #region Private Properties
        /// <summary>
        /// Set by LoadStyle and passed to every editor call and item constructor. It is null until
        /// LoadStyle runs.
        /// </summary>
        private IDMDatabaseInfo Database { get; set; }

        /// <summary>
        /// The style whose DefaultOptionGroups list is shown. Add and delete change that list in
        /// place.
        /// </summary>
        private IDMStyle Style { get; set; }
        #endregion Private Properties

        #region Protected Methods
        /// <summary>
        /// Base loading runs first, then the one-time list view setup, then the skin icons.
        /// </summary>
        protected override void OnLoad
        (
            EventArgs e
            )
        {
            base.OnLoad(e);

            InitializeForm();
            ApplyIcons();
        }
        #endregion Protected Methods

        #region Private Methods
        /// <summary>
        /// Reapplies the skin icons through ApplyIcons whenever the event is raised.
        /// </summary>
        private void OnRefreshIcons
        (
            object sender,
            EventArgs e
            )
        {
            ApplyIcons();
        }

        private void ApplyIcons()
        {
            m_buttonOk.Icon = SkinManager.GetOkIcon();
            m_buttonCancel.Icon = SkinManager.GetCancelIcon();

            m_buttonZoomIn.Icon = SkinManager.GetIconById("\\Main\\ZoomIn.ico", 32);
            m_buttonZoomOut.Icon = SkinManager.GetIconById("\\Main\\ZoomOut.ico", 32);

            m_buttonAddStyle.Icon = SkinManager.GetIconById("Main\\AddTemplate.ico", 32);
            m_buttonDeleteStyle.Icon = SkinManager.GetIconById("Main\\Delete.ico", 32);
            m_buttonEditStyle.Icon = SkinManager.GetIconById("Main\\EditFile_24.ico", 32);
        }

        /// <summary>
        /// Sets the window icon and configures the list view on the first call only. Later calls do
        /// nothing because m_initialzed stays true.
        /// </summary>
        protected virtual void InitializeForm
        (
            )
        {
            if (!m_initialzed)
            {
                // Any exception from loading the window icon is swallowed, so the list view is
                // still configured.
                try
                {
                    Icon = SkinManager.GetIconById("MainApp.ico", 32);
                }
                catch (Exception) { }

                InitializeImageListViewDefaultOptionGroup();

                m_initialzed = true;
            }
        }

        /// <summary>
        /// Public entry point. InitializeForm runs first so the image lists exist before items are
        /// built, because FillDefaultOptionGroups reads LargeImgList.ImageSize. A later call
        /// replaces the database and style and rebuilds the view.
        /// </summary>
        public void LoadStyle
        (
            IDMDatabaseInfo database,
            IDMStyle style
            )
        {
            InitializeForm();

            Database = database;
            Style = style;

            RefreshItems();
        }

        /// <summary>
        /// Single refill point used after loading, after every edit and after a view mode change.
        /// </summary>
        private void RefreshItems()
        {
            FillDefaultOptionGroups(Style);
        }

        private void FillDefaultOptionGroups
        (
            IDMStyle style
            )
        {
            // Before LoadStyle the style is null. During a combo box update the flag is set. In
            // both cases the current items stay as they are.
            if ((style == null) || m_updatingComboBox)
            {
                return;
            }

            // The view is cleared before the null check, so a style with no group list ends up
            // with an empty view instead of stale items.
            m_imageListViewDefaultOptionGroup.Clear();

            if (style.DefaultOptionGroups == null)
                return;

            // The loop walks a copy of the style's groups rather than the style's own collection.
            List<IDMDefaultOptionGroup> l_list = new List<IDMDefaultOptionGroup>();
            l_list.AddRange(style.DefaultOptionGroups);

            m_imageListViewDefaultOptionGroup.BeginUpdate();

            foreach (IDMDefaultOptionGroup item in l_list)
            {
                IDMOption l_IDMOption = new IDMOption();
                l_IDMOption.Name = item.Name;

                // The thumbnail size comes from the large image list, 150x150 scaled for DPI by
                // InitializeImageListViewDefaultOptionGroup.
                ImageListViewItemIDMVariation l_ImageListViewItemIDMVariation = new ImageListViewItemIDMVariation(Database, item, m_imageListViewDefaultOptionGroup.LargeImgList.ImageSize);
                l_ImageListViewItemIDMVariation.Tag = item;
                // For example, a group named Basin with OPTION_GROUP_NO 3 in style 12 is shown as
                // "Basin  ( 12---3 )".
                l_ImageListViewItemIDMVariation.Text = item.Name + "  ( " + style.STYLE_NO + "---" + item.OPTION_GROUP_NO + " )";

                // In Details or Both mode, FillDetailsItem overwrites this text with the group
                // number and adds the name as a sub-item. These fill the Key and Name columns.
                if (m_imageListViewDefaultOptionGroup.ViewMode != Priteza.Framework.Skin.Controls.ImageListViewMode.Thumbnails)
                {
                    FillDetailsItem(l_ImageListViewItemIDMVariation, item);
                }

                m_imageListViewDefaultOptionGroup.Items.Add(l_ImageListViewItemIDMVariation);
            }

            // Closes the BeginUpdate batch, then redraws, scrolls to the top and brings any
            // selected item into view.
            m_imageListViewDefaultOptionGroup.EndUpdate();

            m_imageListViewDefaultOptionGroup.Refresh();
            m_imageListViewDefaultOptionGroup.ScrollToTop();
            m_imageListViewDefaultOptionGroup.EnsureVisibleSelected();
        }

        /// <summary>
        /// Fills the combo box with the thumbnails and details entries and selects thumbnails. The
        /// flag is cleared in finally, so an exception cannot leave list refills blocked.
        /// </summary>
        private void InitializeViewModeComboBox()
        {
            try
            {
                m_updatingComboBox = true;

                m_comboBoxViewModeFavorites.BeginUpdate();
                m_comboBoxViewModeFavorites.Items.Clear();

                m_comboBoxViewModeFavorites.Items.AddRange(
                        new object[]
                        {
                            DrametroResourceStrings.THUMBNAILS,
                            DrametroResourceStrings.DETAILS
                        });

                int thumbIndex = m_comboBoxViewModeFavorites.Items.IndexOf(DrametroResourceStrings.THUMBNAILS);

                // IndexOf returns -1 when no entry matches, so the first entry is selected
                // instead.
                if (thumbIndex == -1)
                {
                    thumbIndex = 0;
                }

                m_comboBoxViewModeFavorites.SelectedIndex = thumbIndex;

                m_comboBoxViewModeFavorites.EndUpdate();
            }
            finally
            {
                m_updatingComboBox = false;
            }
        }

        /// <summary>
        /// Starts in thumbnail mode with 150x150 large images at 24-bit colour and 60x60 small
        /// images, both scaled for DPI, and hides row headers.
        /// </summary>
        private void InitializeImageListViewDefaultOptionGroup
        (
            )
        {
            m_imageListViewDefaultOptionGroup.ViewMode = Priteza.Framework.Skin.Controls.ImageListViewMode.Thumbnails;
            m_imageListViewDefaultOptionGroup.LargeImgList = new ImageList();
            // The size is set after the new large image list is assigned, so it applies to that
            // list.
            m_imageListViewDefaultOptionGroup.SetLargeImageSize(DpiCompensateHelper.CompensateDpi(new Size(150, 150)));

            m_imageListViewDefaultOptionGroup.LargeImgList.ColorDepth = ColorDepth.Depth24Bit;

            m_imageListViewDefaultOptionGroup.SmallImgList = new ImageList();
            m_imageListViewDefaultOptionGroup.SmallImgList.ImageSize = DpiCompensateHelper.CompensateDpi(new Size(60, 60));
            m_imageListViewDefaultOptionGroup.InitStandardImages();
            m_imageListViewDefaultOptionGroup.SetRowHeadersVisibility(false);
        }

        /// <summary>
        /// Compares the given text against the resource strings. A value that matches none leaves
        /// the mode unchanged but still refills the items.
        /// </summary>
        public void ApplyViewMode
        (
            string viewMode
            )
        {
            if (viewMode == DrametroResourceStrings.DETAILS)
            {
                m_imageListViewDefaultOptionGroup.ViewMode = Priteza.Framework.Skin.Controls.ImageListViewMode.Details;
                // The old small image list is emptied and replaced by a fresh 60x60 one, and large
                // images are dropped. The columns are then defined before RefreshItems rebuilds
                // the rows.
                m_imageListViewDefaultOptionGroup.SmallImgList.Images.Clear();
                m_imageListViewDefaultOptionGroup.SmallImgList = new ImageList();
                m_imageListViewDefaultOptionGroup.SmallImgList.ImageSize = DpiCompensateHelper.CompensateDpi(new Size(60, 60));
                m_imageListViewDefaultOptionGroup.SizeImageOfBothMode = DpiCompensateHelper.CompensateDpi(new Size(60, 60));

                m_imageListViewDefaultOptionGroup.LargeImgList.Images.Clear();

                InitializeDetailsColumns();
            }
            if (viewMode == DrametroResourceStrings.BOTH)
            {
                m_imageListViewDefaultOptionGroup.ViewMode = Priteza.Framework.Skin.Controls.ImageListViewMode.Both;

                m_imageListViewDefaultOptionGroup.SmallImgList.Images.Clear();
                m_imageListViewDefaultOptionGroup.SmallImgList = new ImageList();
                m_imageListViewDefaultOptionGroup.SmallImgList.ImageSize = DpiCompensateHelper.CompensateDpi(new Size(60, 60));
                m_imageListViewDefaultOptionGroup.SizeImageOfBothMode = DpiCompensateHelper.CompensateDpi(new Size(60, 60));

                m_imageListViewDefaultOptionGroup.LargeImgList.Images.Clear();

                InitializeDetailsColumns();
            }
            else if (viewMode == DrametroResourceStrings.THUMBNAILS)
            {
                // Images and items are cleared before the mode changes. The final RefreshItems
                // builds them again as thumbnails.
                m_imageListViewDefaultOptionGroup.LargeImgList.Images.Clear();
                m_imageListViewDefaultOptionGroup.SmallImgList.Images.Clear();

                m_imageListViewDefaultOptionGroup.Items.Clear();

                m_imageListViewDefaultOptionGroup.ViewMode = Priteza.Framework.Skin.Controls.ImageListViewMode.Thumbnails;
            }

            RefreshItems();
        }

        /// <summary>
        /// Defines the columns Key first and Name second. This matches FillDetailsItem, which puts
        /// the key in the item text and the name in the first sub-item. Both columns are read-only
        /// and sort automatically.
        /// </summary>
        private void InitializeDetailsColumns()
        {
            DataGridViewColumn colName = new DataGridViewColumn();
            colName.HeaderText = FrameworkStrings.NAME;
            colName.Name = "Name";
            colName.Tag = "Name";

            DataGridViewColumn colKey = new DataGridViewColumn();
            colKey.HeaderText = "Key";
            colKey.Name = "Key";
            colKey.Tag = "Key";

            List<DataGridViewColumn> cols = new List<DataGridViewColumn>()
            {
                colKey, colName
            };

            foreach (DataGridViewColumn col in cols)
            {
                col.ReadOnly = true;
                col.SortMode = DataGridViewColumnSortMode.Automatic;
            }

            m_imageListViewDefaultOptionGroup.SetDataGridViewColumns(cols, false);
        }

        /// <summary>
        /// Sub-items are cleared first, so filling the same item again does not append a second
        /// name cell.
        /// </summary>
        private void FillDetailsItem
        (
            ImageListViewItemIDMVariation listItem,
            IDMDefaultOptionGroup optionGroup
            )
        {
            listItem.SubItems.Clear();

            listItem.Text = optionGroup.OPTION_GROUP_NO.ToString();
            listItem.Tag = optionGroup;

            listItem.SubItems.Add(optionGroup.Name);
        }

        /// <summary>
        /// Same layout for a layer entry: its description goes in the key column and its name in
        /// the sub-item.
        /// </summary>
        private void FillDetailsItem
        (
            ImageListViewItemIDMVariation listItem,
            IDMBrandVariationPropertiesLayers layers
            )
        {
            listItem.SubItems.Clear();

            listItem.Text = layers.Description;
            listItem.Tag = layers;

            listItem.SubItems.Add(layers.Name);
        }

        /// <summary>
        /// Same layout for an option: its OptionKey goes in the key column and its name in the
        /// sub-item.
        /// </summary>
        private void FillDetailsItem
        (
            ImageListViewItemIDMVariation listItem,
            IDMOption option
            )
        {
            listItem.SubItems.Clear();

            listItem.Text = option.OptionKey;
            listItem.Tag = option;

            listItem.SubItems.Add(option.Name);
        }

        private void OnAddStyleClick
        (
            object sender,
            EventArgs e
            )
        {
            AddDefaultOptionGroup();
        }

        private void OnImageListViewDoubleClick
        (
            object sender,
            EventArgs e
            )
        {
            EditDefaultOptionGroup();
        }

        private void OnEditStyleClick
        (
            object sender,
            EventArgs e
            )
        {
            EditDefaultOptionGroup();
        }

        /// <summary>
        /// Deletes only the first selected group. The group is removed from the database, then from
        /// the style's list, and then the style's stored reference is updated so it no longer lists
        /// the group. The view is refilled last.
        /// </summary>
        private void OnDeleteStyleClick
        (
            object sender,
            EventArgs e
            )
        {
            IDMSanitaryDatabase l_IDMSanitaryDatabase = new IDMSanitaryDatabase(Database);

            if (SanitaryHelpers2.CheckDatabaseWritable((ISanitaryDatabase)l_IDMSanitaryDatabase))
            {
                return;
            }

            IDMDefaultOptionGroup l_IDMDefaultOptionGroup = m_imageListViewDefaultOptionGroup.SelectedItems.FirstOrDefault()?.Tag as IDMDefaultOptionGroup;

            if (l_IDMDefaultOptionGroup == null)
            {
                return;
            }

            IdmObjectsEditor.Instance.DeleteDefaultOptionGroup2(l_IDMDefaultOptionGroup, Database);
            Style.DefaultOptionGroups.Remove(l_IDMDefaultOptionGroup);

            IdmObjectsEditor.Instance.UpdateStyleDefaultOptionGroupReference(Style, Database);

            RefreshItems();
        }

        /// <summary>
        /// Asks for a name and adds a new, empty default option group with the next free number
        /// to the database and the style.
        /// </summary>
        private void AddDefaultOptionGroup()
        {
            // Returns without any change when the helper returns true.
            if (SanitaryHelpers2.CheckDatabaseWritable((ISanitaryDatabase)new IDMSanitaryDatabase(Database)))
            {
                return;
            }

            string name;
            // A cancelled dialog or an empty name aborts before anything is written.
            if (TextBoxDialog.Show(Text, "Name", string.Empty, out name) != DialogResult.OK || string.IsNullOrEmpty(name))
            {
                return;
            }

            // The new number is the largest key in the manufacturer's group map plus one, or 1
            // when the map is null or empty. For example, keys {1, 2, 7} give 8.
            Dictionary<uint, IDMDefaultOptionGroup> groups = IDMDbManager.Instance.GetManufacturerDBManager(Database).MapDefaultOptionGroups;
            IDMDefaultOptionGroup group = new IDMDefaultOptionGroup { OPTION_GROUP_NO = groups == null || groups.Count == 0 ? 1 : groups.Keys.Max() + 1, Name = name, OptionRefs = new List<IDMOptionRef>() };
            IdmObjectsEditor.Instance.AddDefaultOptionGroup2(group, Database);
            // A style without a group list gets an empty one before the new group is added.
            if (Style.DefaultOptionGroups == null)
            {
                Style.DefaultOptionGroups = new List<IDMDefaultOptionGroup>();
            }
            Style.DefaultOptionGroups.Add(group);
            // The group is stored first, and only then is the style's reference updated to include
            // it.
            IdmObjectsEditor.Instance.UpdateStyleDefaultOptionGroupReference(Style, Database);
            RefreshItems();
        }

        /// <summary>
        /// Renames the selected default option group and writes it back to the database.
        /// </summary>
        private void EditDefaultOptionGroup()
        {
            // Takes the group from the first selected item's Tag. With no selection, or when the
            // helper returns true, nothing happens.
            IDMDefaultOptionGroup group = m_imageListViewDefaultOptionGroup.SelectedItems.FirstOrDefault()?.Tag as IDMDefaultOptionGroup;
            if (group == null || SanitaryHelpers2.CheckDatabaseWritable((ISanitaryDatabase)new IDMSanitaryDatabase(Database)))
            {
                return;
            }

            string name;
            // The dialog starts with the current name. Cancel or an empty result keeps that name.
            if (TextBoxDialog.Show(Text, "Name", group.Name, out name) != DialogResult.OK || string.IsNullOrEmpty(name))
            {
                return;
            }

            // Renames the same object that the style list and the item Tag refer to. The group
            // keeps its number, so only UpdateDefaultOptionGroup2 is called and the style
            // reference is left alone.
            group.Name = name;
            IdmObjectsEditor.Instance.UpdateDefaultOptionGroup2(group, Database);
            RefreshItems();
        }

        /// <summary>
        /// Components are disposed only on an explicit Dispose, not from a finalizer.
        /// </summary>
        protected override void Dispose
        (
            bool disposing
            )
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The top panel holds the view label and combo box, the add, edit and
        /// delete buttons, and the zoom buttons docked right. The list view fills the middle. The
        /// bottom panel holds OK and Cancel, which close the dialog with their DialogResult. Only
        /// the list double-click and the add, edit and delete clicks are wired to handlers here.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();

            m_imageListViewDefaultOptionGroup = new Priteza.Framework.Skin.Controls.ImageListView();
            m_panelTopFavorites = new System.Windows.Forms.Panel();
            m_buttonDeleteStyle = new Priteza.Framework.Skin.Controls.AdvancedButton();
            m_buttonEditStyle = new Priteza.Framework.Skin.Controls.AdvancedButton();
            m_buttonAddStyle = new Priteza.Framework.Skin.Controls.AdvancedButton();
            m_buttonZoomOut = new Priteza.Framework.Skin.Controls.AdvancedButton();
            m_buttonZoomIn = new Priteza.Framework.Skin.Controls.AdvancedButton();
            m_comboBoxViewModeFavorites = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            label1 = new System.Windows.Forms.Label();
            m_panelBottom = new System.Windows.Forms.Panel();
            m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            m_panelTopFavorites.SuspendLayout();
            m_panelBottom.SuspendLayout();
            SuspendLayout();
            //
            // m_imageListViewDefaultOptionGroup
            //
            m_imageListViewDefaultOptionGroup.Alignment = ListViewAlignment.Top;
            m_imageListViewDefaultOptionGroup.AllowColumnReorder = false;
            m_imageListViewDefaultOptionGroup.AscendingSortedImg = null;
            m_imageListViewDefaultOptionGroup.AutoFocusWhileDragItem = false;
            m_imageListViewDefaultOptionGroup.BorderStyle = BorderStyle.Fixed3D;
            m_imageListViewDefaultOptionGroup.CellSelectionColor = System.Drawing.Color.FromArgb(235, 93, 11);
            m_imageListViewDefaultOptionGroup.CorruptImg = null;
            m_imageListViewDefaultOptionGroup.DescendingSortedImg = null;
            m_imageListViewDefaultOptionGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            m_imageListViewDefaultOptionGroup.EditMode = true;
            m_imageListViewDefaultOptionGroup.FullRowSelect = true;
            m_imageListViewDefaultOptionGroup.HideSelectionAdvanced = true;
            m_imageListViewDefaultOptionGroup.IsLastColumnFill = true;
            m_imageListViewDefaultOptionGroup.LabelEdit = false;
            m_imageListViewDefaultOptionGroup.LoadingImg = null;
            m_imageListViewDefaultOptionGroup.Location = new System.Drawing.Point(0, 105);
            m_imageListViewDefaultOptionGroup.Margin = new System.Windows.Forms.Padding(6);
            m_imageListViewDefaultOptionGroup.MultiSelect = false;
            m_imageListViewDefaultOptionGroup.NAImg = null;
            m_imageListViewDefaultOptionGroup.Name = "m_imageListViewDefaultOptionGroup";
            m_imageListViewDefaultOptionGroup.OverrideZoomingOnMouseWheel = false;
            m_imageListViewDefaultOptionGroup.RowSelectionColor = System.Drawing.Color.FromArgb(235, 235, 235);
            m_imageListViewDefaultOptionGroup.ShowItemText = true;
            m_imageListViewDefaultOptionGroup.ShowProgressBar = true;
            m_imageListViewDefaultOptionGroup.Size = new System.Drawing.Size(2056, 1031);
            m_imageListViewDefaultOptionGroup.SizeImageOfBothMode = new System.Drawing.Size(50, 50);
            m_imageListViewDefaultOptionGroup.Sorted = SortOrder.Ascending;
            m_imageListViewDefaultOptionGroup.SortedColumn = -1;
            m_imageListViewDefaultOptionGroup.Sorting = SortOrder.Ascending;
            m_imageListViewDefaultOptionGroup.TabIndex = 20;
            m_imageListViewDefaultOptionGroup.ViewMode = ImageListViewMode.Thumbnails;
            m_imageListViewDefaultOptionGroup.DoubleClick += OnImageListViewDoubleClick;
            //
            // m_panelTopFavorites
            //
            m_panelTopFavorites.Controls.Add(m_buttonDeleteStyle);
            m_panelTopFavorites.Controls.Add(m_buttonEditStyle);
            m_panelTopFavorites.Controls.Add(m_buttonAddStyle);
            m_panelTopFavorites.Controls.Add(m_buttonZoomOut);
            m_panelTopFavorites.Controls.Add(m_buttonZoomIn);
            m_panelTopFavorites.Controls.Add(m_comboBoxViewModeFavorites);
            m_panelTopFavorites.Controls.Add(label1);
            m_panelTopFavorites.Dock = System.Windows.Forms.DockStyle.Top;
            m_panelTopFavorites.Location = new System.Drawing.Point(0, 0);
            m_panelTopFavorites.Name = "m_panelTopFavorites";
            m_panelTopFavorites.Size = new System.Drawing.Size(2056, 105);
            m_panelTopFavorites.TabIndex = 19;
            //
            // m_buttonDeleteStyle
            //
            m_buttonDeleteStyle.ActiveTextColor = false;
            m_buttonDeleteStyle.AdvancedMode = false;
            m_buttonDeleteStyle.AutoCheck = false;
            m_buttonDeleteStyle.AutoScaleIcon = false;
            m_buttonDeleteStyle.BackColor = System.Drawing.Color.Transparent;
            m_buttonDeleteStyle.BackColorGradient = System.Drawing.Color.White;
            m_buttonDeleteStyle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;

            m_buttonDeleteStyle.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            m_buttonDeleteStyle.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;

            m_buttonDeleteStyle.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonDeleteStyle.Checked = false;
            m_buttonDeleteStyle.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonDeleteStyle.Description = "";
            m_buttonDeleteStyle.DisabledIcon = null;
            m_buttonDeleteStyle.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonDeleteStyle.Icon = null;
            m_buttonDeleteStyle.IconMouseDown = null;
            m_buttonDeleteStyle.IconMouseOver = null;
            m_buttonDeleteStyle.Id = null;
            m_buttonDeleteStyle.IgnoreSkin = false;
            m_buttonDeleteStyle.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_buttonDeleteStyle.Location = new System.Drawing.Point(809, 23);
            m_buttonDeleteStyle.Margin = new System.Windows.Forms.Padding(6);
            m_buttonDeleteStyle.Name = "m_buttonDeleteStyle";
            m_buttonDeleteStyle.OneLine = false;
            m_buttonDeleteStyle.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonDeleteStyle.ShowDialogIndicator = false;
            m_buttonDeleteStyle.ShowMenuIndicator = false;
            m_buttonDeleteStyle.ShowSettingsIndicator = false;
            m_buttonDeleteStyle.Size = new System.Drawing.Size(182, 63);
            m_buttonDeleteStyle.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            m_buttonDeleteStyle.TabIndex = 49;
            m_buttonDeleteStyle.Text = "Delete";
            m_buttonDeleteStyle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            m_buttonDeleteStyle.TextAntiAlias = false;
            m_buttonDeleteStyle.TextOffset = 0;
            m_buttonDeleteStyle.UseOverline = false;
            m_buttonDeleteStyle.UseRightLine = false;

            m_buttonDeleteStyle.UseVisualStyleBackColor = false;
            m_buttonDeleteStyle.Click += OnDeleteStyleClick;
            //
            // m_buttonEditStyle
            //
            m_buttonEditStyle.ActiveTextColor = false;
            m_buttonEditStyle.AdvancedMode = false;
            m_buttonEditStyle.AutoCheck = false;
            m_buttonEditStyle.AutoScaleIcon = false;
            m_buttonEditStyle.BackColor = System.Drawing.Color.Transparent;
            m_buttonEditStyle.BackColorGradient = System.Drawing.Color.White;
            m_buttonEditStyle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;

            m_buttonEditStyle.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            m_buttonEditStyle.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;

            m_buttonEditStyle.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonEditStyle.Checked = false;
            m_buttonEditStyle.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonEditStyle.Description = "";
            m_buttonEditStyle.DisabledIcon = null;
            m_buttonEditStyle.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonEditStyle.Icon = null;
            m_buttonEditStyle.IconMouseDown = null;
            m_buttonEditStyle.IconMouseOver = null;
            m_buttonEditStyle.Id = null;
            m_buttonEditStyle.IgnoreSkin = false;
            m_buttonEditStyle.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_buttonEditStyle.Location = new System.Drawing.Point(617, 23);
            m_buttonEditStyle.Margin = new System.Windows.Forms.Padding(6);
            m_buttonEditStyle.Name = "m_buttonEditStyle";
            m_buttonEditStyle.OneLine = false;
            m_buttonEditStyle.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonEditStyle.ShowDialogIndicator = false;
            m_buttonEditStyle.ShowMenuIndicator = false;
            m_buttonEditStyle.ShowSettingsIndicator = false;
            m_buttonEditStyle.Size = new System.Drawing.Size(182, 63);
            m_buttonEditStyle.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            m_buttonEditStyle.TabIndex = 48;
            m_buttonEditStyle.Text = "Edit";
            m_buttonEditStyle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            m_buttonEditStyle.TextAntiAlias = false;
            m_buttonEditStyle.TextOffset = 0;
            m_buttonEditStyle.UseOverline = false;
            m_buttonEditStyle.UseRightLine = false;

            m_buttonEditStyle.UseVisualStyleBackColor = false;
            m_buttonEditStyle.Click += OnEditStyleClick;
            //
            // m_buttonAddStyle
            //
            m_buttonAddStyle.ActiveTextColor = false;
            m_buttonAddStyle.AdvancedMode = false;
            m_buttonAddStyle.AutoCheck = false;
            m_buttonAddStyle.AutoScaleIcon = false;
            m_buttonAddStyle.BackColor = System.Drawing.Color.Transparent;
            m_buttonAddStyle.BackColorGradient = System.Drawing.Color.White;
            m_buttonAddStyle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;

            m_buttonAddStyle.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            m_buttonAddStyle.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;

            m_buttonAddStyle.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonAddStyle.Checked = false;
            m_buttonAddStyle.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonAddStyle.Description = "";
            m_buttonAddStyle.DisabledIcon = null;
            m_buttonAddStyle.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonAddStyle.Icon = null;
            m_buttonAddStyle.IconMouseDown = null;
            m_buttonAddStyle.IconMouseOver = null;
            m_buttonAddStyle.Id = null;
            m_buttonAddStyle.IgnoreSkin = false;
            m_buttonAddStyle.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_buttonAddStyle.Location = new System.Drawing.Point(421, 23);
            m_buttonAddStyle.Margin = new System.Windows.Forms.Padding(6);
            m_buttonAddStyle.Name = "m_buttonAddStyle";
            m_buttonAddStyle.OneLine = false;
            m_buttonAddStyle.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonAddStyle.ShowDialogIndicator = false;
            m_buttonAddStyle.ShowMenuIndicator = false;
            m_buttonAddStyle.ShowSettingsIndicator = false;
            m_buttonAddStyle.Size = new System.Drawing.Size(182, 63);
            m_buttonAddStyle.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            m_buttonAddStyle.TabIndex = 47;
            m_buttonAddStyle.Text = "Add ";
            m_buttonAddStyle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            m_buttonAddStyle.TextAntiAlias = false;
            m_buttonAddStyle.TextOffset = 0;
            m_buttonAddStyle.UseOverline = false;
            m_buttonAddStyle.UseRightLine = false;

            m_buttonAddStyle.UseVisualStyleBackColor = false;
            m_buttonAddStyle.Click += OnAddStyleClick;
            //
            // m_buttonZoomOut
            //
            m_buttonZoomOut.ActiveTextColor = false;
            m_buttonZoomOut.AdvancedMode = false;
            m_buttonZoomOut.AutoCheck = false;
            m_buttonZoomOut.AutoScaleIcon = false;
            m_buttonZoomOut.BackColor = System.Drawing.Color.Transparent;
            m_buttonZoomOut.BackColorGradient = System.Drawing.Color.White;
            m_buttonZoomOut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;

            m_buttonZoomOut.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            m_buttonZoomOut.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;

            m_buttonZoomOut.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonZoomOut.Checked = false;
            m_buttonZoomOut.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonZoomOut.Description = "";
            m_buttonZoomOut.DisabledIcon = null;
            m_buttonZoomOut.Dock = System.Windows.Forms.DockStyle.Right;
            m_buttonZoomOut.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonZoomOut.Icon = null;
            m_buttonZoomOut.IconMouseDown = null;
            m_buttonZoomOut.IconMouseOver = null;
            m_buttonZoomOut.Id = null;
            m_buttonZoomOut.IgnoreSkin = false;
            m_buttonZoomOut.Location = new System.Drawing.Point(1856, 0);
            m_buttonZoomOut.Name = "m_buttonZoomOut";
            m_buttonZoomOut.OneLine = false;
            m_buttonZoomOut.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonZoomOut.ShowDialogIndicator = false;
            m_buttonZoomOut.ShowMenuIndicator = false;
            m_buttonZoomOut.ShowSettingsIndicator = false;
            m_buttonZoomOut.Size = new System.Drawing.Size(100, 105);
            m_buttonZoomOut.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            m_buttonZoomOut.TabIndex = 4;
            m_buttonZoomOut.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            m_buttonZoomOut.TextAntiAlias = false;
            m_buttonZoomOut.TextOffset = 0;
            m_buttonZoomOut.UseOverline = false;
            m_buttonZoomOut.UseRightLine = false;

            m_buttonZoomOut.UseVisualStyleBackColor = false;
            //
            // m_buttonZoomIn
            //
            m_buttonZoomIn.ActiveTextColor = false;
            m_buttonZoomIn.AdvancedMode = false;
            m_buttonZoomIn.AutoCheck = false;
            m_buttonZoomIn.AutoScaleIcon = false;
            m_buttonZoomIn.BackColor = System.Drawing.Color.Transparent;
            m_buttonZoomIn.BackColorGradient = System.Drawing.Color.White;
            m_buttonZoomIn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;

            m_buttonZoomIn.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            m_buttonZoomIn.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;

            m_buttonZoomIn.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonZoomIn.Checked = false;
            m_buttonZoomIn.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonZoomIn.Description = "";
            m_buttonZoomIn.DisabledIcon = null;
            m_buttonZoomIn.Dock = System.Windows.Forms.DockStyle.Right;
            m_buttonZoomIn.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonZoomIn.Icon = null;
            m_buttonZoomIn.IconMouseDown = null;
            m_buttonZoomIn.IconMouseOver = null;
            m_buttonZoomIn.Id = null;
            m_buttonZoomIn.IgnoreSkin = false;
            m_buttonZoomIn.Location = new System.Drawing.Point(1956, 0);
            m_buttonZoomIn.Name = "m_buttonZoomIn";
            m_buttonZoomIn.OneLine = false;
            m_buttonZoomIn.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonZoomIn.ShowDialogIndicator = false;
            m_buttonZoomIn.ShowMenuIndicator = false;
            m_buttonZoomIn.ShowSettingsIndicator = false;
            m_buttonZoomIn.Size = new System.Drawing.Size(100, 105);
            m_buttonZoomIn.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            m_buttonZoomIn.TabIndex = 3;
            m_buttonZoomIn.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            m_buttonZoomIn.TextAntiAlias = false;
            m_buttonZoomIn.TextOffset = 0;
            m_buttonZoomIn.UseOverline = false;
            m_buttonZoomIn.UseRightLine = false;

            m_buttonZoomIn.UseVisualStyleBackColor = false;
            //
            // m_comboBoxViewModeFavorites
            //
            m_comboBoxViewModeFavorites.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
            m_comboBoxViewModeFavorites.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            m_comboBoxViewModeFavorites.DrawText = true;
            m_comboBoxViewModeFavorites.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            m_comboBoxViewModeFavorites.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            m_comboBoxViewModeFavorites.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            m_comboBoxViewModeFavorites.FormattingEnabled = true;
            m_comboBoxViewModeFavorites.ItemImageShift = 0;
            m_comboBoxViewModeFavorites.ItemTextShift = 0F;
            m_comboBoxViewModeFavorites.Location = new System.Drawing.Point(33, 53);
            m_comboBoxViewModeFavorites.Margin = new System.Windows.Forms.Padding(4);
            m_comboBoxViewModeFavorites.Name = "m_comboBoxViewModeFavorites";
            m_comboBoxViewModeFavorites.Size = new System.Drawing.Size(224, 33);
            m_comboBoxViewModeFavorites.TabIndex = 22;
            //
            // label1
            //
            label1.Location = new System.Drawing.Point(28, 13);
            label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(191, 36);
            label1.TabIndex = 21;
            label1.Text = "View :";
            label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            //
            // m_panelBottom
            //
            m_panelBottom.Controls.Add(m_buttonCancel);
            m_panelBottom.Controls.Add(m_buttonOk);
            m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            m_panelBottom.Location = new System.Drawing.Point(0, 1136);
            m_panelBottom.Margin = new System.Windows.Forms.Padding(6);
            m_panelBottom.Name = "m_panelBottom";
            m_panelBottom.Size = new System.Drawing.Size(2056, 138);
            m_panelBottom.TabIndex = 21;
            //
            // m_buttonCancel
            //
            m_buttonCancel.ActiveTextColor = false;
            m_buttonCancel.AdvancedMode = false;
            m_buttonCancel.AutoCheck = false;
            m_buttonCancel.AutoScaleIcon = false;
            m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
            m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
            m_buttonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;

            m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;

            m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonCancel.Checked = false;
            m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonCancel.Description = "";
            m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            m_buttonCancel.DisabledIcon = null;
            m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonCancel.Icon = null;
            m_buttonCancel.IconMouseDown = null;
            m_buttonCancel.IconMouseOver = null;
            m_buttonCancel.Id = null;
            m_buttonCancel.IgnoreSkin = false;
            m_buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_buttonCancel.Location = new System.Drawing.Point(1768, 0);
            m_buttonCancel.Margin = new System.Windows.Forms.Padding(6);
            m_buttonCancel.Name = "m_buttonCancel";
            m_buttonCancel.OneLine = false;
            m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonCancel.ShowDialogIndicator = false;
            m_buttonCancel.ShowMenuIndicator = false;
            m_buttonCancel.ShowSettingsIndicator = false;
            m_buttonCancel.Size = new System.Drawing.Size(144, 138);
            m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            m_buttonCancel.TabIndex = 6;
            m_buttonCancel.Text = "Cancel";
            m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            m_buttonCancel.TextAntiAlias = false;
            m_buttonCancel.TextOffset = 0;
            m_buttonCancel.UseOverline = false;
            m_buttonCancel.UseRightLine = false;

            m_buttonCancel.UseVisualStyleBackColor = false;
            //
            // m_buttonOk
            //
            m_buttonOk.ActiveTextColor = false;
            m_buttonOk.AdvancedMode = false;
            m_buttonOk.AutoCheck = false;
            m_buttonOk.AutoScaleIcon = false;
            m_buttonOk.BackColor = System.Drawing.Color.Transparent;
            m_buttonOk.BackColorGradient = System.Drawing.Color.White;
            m_buttonOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;

            m_buttonOk.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            m_buttonOk.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;

            m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
            m_buttonOk.Checked = false;
            m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonOk.Description = "";
            m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            m_buttonOk.DisabledIcon = null;
            m_buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            m_buttonOk.Icon = null;
            m_buttonOk.IconMouseDown = null;
            m_buttonOk.IconMouseOver = null;
            m_buttonOk.Id = null;
            m_buttonOk.IgnoreSkin = false;
            m_buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_buttonOk.Location = new System.Drawing.Point(1912, 0);
            m_buttonOk.Margin = new System.Windows.Forms.Padding(6);
            m_buttonOk.Name = "m_buttonOk";
            m_buttonOk.OneLine = false;
            m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonOk.ShowDialogIndicator = false;
            m_buttonOk.ShowMenuIndicator = false;
            m_buttonOk.ShowSettingsIndicator = false;
            m_buttonOk.Size = new System.Drawing.Size(144, 138);
            m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            m_buttonOk.TabIndex = 5;
            m_buttonOk.Text = "OK";
            m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            m_buttonOk.TextAntiAlias = false;
            m_buttonOk.TextOffset = 0;
            m_buttonOk.UseOverline = false;
            m_buttonOk.UseRightLine = false;

            m_buttonOk.UseVisualStyleBackColor = false;
            //
            // IDMBrandStyleDefaultOptionGroupForm
            //
            AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(2056, 1274);
            Controls.Add(m_imageListViewDefaultOptionGroup);
            Controls.Add(m_panelBottom);
            Controls.Add(m_panelTopFavorites);
            Name = "IDMBrandStyleDefaultOptionGroupForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Manufacturer Recomendation Styles";
            m_panelTopFavorites.ResumeLayout(false);
            m_panelBottom.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion Private Methods
    }
}
