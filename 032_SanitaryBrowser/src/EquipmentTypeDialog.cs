/*
 * Shows the equipment type entries from KitchenTemplateManager in an ImageListView and reports
 * which ones the user picked. Showing the dialog or calling LoadEquipment runs InitializeOnce,
 * which sets the window icon, builds the image lists and sets up the ID and Name columns through
 * SetDetailView(true). FillList then adds one item per entry, tagged with that entry, and
 * UpdateItem puts the numeric type in the item text and the name in a subitem. The OK and Cancel
 * buttons carry DialogResult values, and callers read the selection afterwards by unwrapping the
 * item tags.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.Sanitary.IDM.Helpers;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;

namespace SanitaryBrowser
{
    /// <summary>
    ///     Dialog to select equipment types
    /// </summary>
    public class EquipmentTypeDialog : Form
    {
        #region Members

        /// <summary>
        ///     Is already initialized
        /// </summary>
        private bool m_isInitialized;

        private System.ComponentModel.IContainer components;
        private Panel m_panelBottom;
        private AdvancedButton m_buttonCancel;
        private AdvancedButton m_buttonOk;
        private ImageListView m_listViewEquipment;
        private Panel m_panelTopLeft;
        private Label m_labelEquipmentCount;

        #endregion

        #region Constructor

        public EquipmentTypeDialog()
        {
            InitializeComponent();
        }

        #endregion

        #region Events

        /// <summary>
        /// InitializeOnce is guarded by m_isInitialized, so it does nothing here if LoadEquipment
        /// already ran before the dialog was shown.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            InitializeOnce();
            UpdateSkin();
        }

        private void OnSkinChanged(object sender, System.EventArgs e)
        {
            UpdateSkin();
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Update the skinned controls
        /// </summary>
        private void UpdateSkin()
        {
            // The designer leaves both button icons null, so the skinned icons are assigned at
            // runtime on every call.
            m_buttonOk.Icon = SkinManager.GetOkIcon();
            m_buttonCancel.Icon = SkinManager.GetCancelIcon();
        }

        /// <summary>
        ///     Method to initialize the dialog
        /// </summary>
        protected virtual void InitializeOnce()
        {
            // Already initialized?
            if (m_isInitialized)
                return;

            // A failed icon lookup is swallowed and the form keeps its default icon.
            try
            {
                Icon = SkinManager.GetIconById("MainApp.ico", 32);
            }
            catch (System.Exception)
            {
                // ignored
            }

            // Init ImageListView
            InitImageListView();

            // Show the details
            SetDetailView(true);

            // The flag is set only after the list setup finishes, so an exception in
            // InitImageListView or SetDetailView leaves it false and the next call runs the setup
            // again.
            m_isInitialized = true;
        }

        /// <summary>
        ///     Return the feature
        /// </summary>
        /// <returns></returns>
        public IDMFeature GetSelectedFeature()
        {
            // Returns the tag of the first selected item cast with as, so the result is null when
            // nothing is selected or when that tag is not an IDMFeature.
            ImageListViewItemCollection selectedItems = m_listViewEquipment.SelectedItems;
            object tag;
            if ((object)selectedItems == null)
                tag = null;
            else
            {
                ImageListViewItem firstItem = selectedItems.FirstOrDefault();
                tag = firstItem == null ? null : ((System.Windows.Forms.ListViewItem)firstItem).Tag;
            }

            return tag as IDMFeature;
        }

        /// <summary>
        ///  Return the equipment
        /// </summary>
        /// <returns></returns>
        public List<IDMEquipmentTypes> GetSelectedEquipmentTypes()
        {
            List<IDMEquipmentTypes> list = new List<IDMEquipmentTypes>();
            // Items whose tag is not an EquipmentTypeEntry are skipped, so an empty selection
            // gives an empty list rather than null.
            foreach (ImageListViewItem item in m_listViewEquipment.SelectedItems)
            {
                EquipmentTypeEntry entry = (item as System.Windows.Forms.ListViewItem).Tag as EquipmentTypeEntry;
                if (entry != null)
                    list.Add(entry.EquipmentType);
            }

            return list;
        }

        /// <summary>
        ///  Init the image list view
        /// </summary>
        private void InitImageListView()
        {
            m_listViewEquipment.ViewMode = ImageListViewMode.Detail;
            m_listViewEquipment.LargeImgList = new System.Windows.Forms.ImageList();
            // Each image size goes through DpiCompensateHelper before use, so the 120 by 120 large
            // size, 100 by 100 small size and 40 by 40 size below grow with the display scaling.
            m_listViewEquipment.SetLargeImageSize(DpiCompensateHelper.CompensateDpi(new System.Drawing.Size(120, 120)));
            m_listViewEquipment.LargeImgList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            m_listViewEquipment.SmallImgList = new System.Windows.Forms.ImageList
            {
                ImageSize = DpiCompensateHelper.CompensateDpi(new System.Drawing.Size(100, 100))
            };
            m_listViewEquipment.SizeImageOfBothMode = DpiCompensateHelper.CompensateDpi(new System.Drawing.Size(40, 40));
            m_listViewEquipment.InitStandardImages();
            m_listViewEquipment.SetRowHeadersVisibility(false);
        }

        /// <summary>
        ///  Update the content
        /// </summary>
        public void LoadEquipment()
        {
            InitializeOnce();
            // The list is rebuilt from scratch on every call, so calling this again discards the
            // previous items and selection.
            List<EquipmentTypeEntry> entries = KitchenTemplateManager.GetEquipmentTypeEntries();
            FillList(entries);
        }

        private void FillList(List<EquipmentTypeEntry> entries, IDMDatabaseInfo databaseInfo = null)
        {
            // The count label uses entries.Count, so entries must not be null. An empty list shows
            // a count of 0 and no rows.
            m_listViewEquipment.Clear();
            m_labelEquipmentCount.Text = "System Equipment: " + entries.Count;
            m_listViewEquipment.BeginUpdate();
            try
            {
                foreach (EquipmentTypeEntry entry in entries)
                {
                    string k = entry.Name;
                    // Every item gets its preview image from the same call with the same fixed
                    // arguments, so all rows start with an identical image.
                    Image i = ImageListViewItemIDMVariation.GetFeaturePreviewImage(999, null, databaseInfo);
                    // The name given here is only the initial text, because UpdateItem replaces
                    // the text with the numeric type.
                    ImageListViewItem imageListViewItem = new ImageListViewItem(k, i, "");
                    ((System.Windows.Forms.ListViewItem)imageListViewItem).Tag = entry;
                    UpdateItem(imageListViewItem, entry, databaseInfo);
                    m_listViewEquipment.Items.Add(imageListViewItem);
                }
            }
            finally
            {
                // EndUpdate sits in finally so the control leaves update mode even if building an
                // item throws.
                m_listViewEquipment.EndUpdate();
            }

            m_listViewEquipment.Refresh();
            m_listViewEquipment.ScrollToTop();
        }

        /// <summary>
        /// Clears the subitems, then sets the text, the tag and one name subitem, which line up
        /// with the ID and Name columns from InitColumns.
        /// </summary>
        private void UpdateItem(ImageListViewItem item, EquipmentTypeEntry entry, IDMDatabaseInfo databaseInfo)
        {
            ((System.Windows.Forms.ListViewItem)item).SubItems.Clear();
            // The type is cast to int and then to uint before formatting. A value of 5 shows as
            // "5", while -1 would show as "4294967295".
            string name = entry.Name;
            ((System.Windows.Forms.ListViewItem)item).Text = ((uint)(int)entry.EquipmentType).ToString();
            ((System.Windows.Forms.ListViewItem)item).Tag = (object)entry;
            ((System.Windows.Forms.ListViewItem)item).SubItems.Add(name);
        }

        /// <summary>
        ///  Set the view mode of the list
        /// </summary>
        /// <param name="b_viewModeDetails"></param>
        public void SetDetailView(bool b_viewModeDetails)
        {
            if (b_viewModeDetails == true)
            {
                // The true branch switches to LargeIcon mode and makes the small image list the
                // same object as the large one, so the later clear of the large list empties both.
                m_listViewEquipment.ViewMode = ImageListViewMode.LargeIcon;
                m_listViewEquipment.SmallImgList.Images.Clear();
                m_listViewEquipment.SmallImgList = m_listViewEquipment.LargeImgList;

                m_listViewEquipment.LargeImgList.Images.Clear();
                InitColumns();
            }
            else
            {
                // Release images
                m_listViewEquipment.LargeImgList.Images.Clear();
                // The false branch empties both image lists and all items before returning to
                // Detail mode, so the list has to be filled again afterwards.
                m_listViewEquipment.SmallImgList.Images.Clear();
                ((System.Collections.CollectionBase)((ImageListView)m_listViewEquipment).Items).Clear();

                m_listViewEquipment.ViewMode = ImageListViewMode.Detail;
            }
        }

        private void InitColumns()
        {
            System.Windows.Forms.DataGridViewColumn col1 = new System.Windows.Forms.DataGridViewColumn
            {
                HeaderText = FrameworkStrings.NAME,
                Name = "Name",
                Tag = "Name"
            };

            System.Windows.Forms.DataGridViewColumn col2 = new System.Windows.Forms.DataGridViewColumn
            {
                HeaderText = "ID",
                Name = "id",
                Tag = "id"
            };
            // The ID column is placed before Name to match the item layout, where the text holds
            // the ID and the first subitem holds the name.
            List<System.Windows.Forms.DataGridViewColumn> cols = new List<System.Windows.Forms.DataGridViewColumn> { col2, col1 };

            foreach (var dataGridViewColumn in cols)
            {
                dataGridViewColumn.ReadOnly = true;
                dataGridViewColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            }

            // Both columns are read-only and sort automatically when the user clicks a header.
            m_listViewEquipment.SetDataGridViewColumns(cols, false);
        }

        #endregion


        /// <summary>
        /// The designer container is disposed only on an explicit dispose, and the base class then
        /// releases the form's own controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_panelBottom = new System.Windows.Forms.Panel();
            this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_listViewEquipment = new Priteza.Framework.Skin.Controls.ImageListView();
            this.m_panelTopLeft = new System.Windows.Forms.Panel();
            this.m_labelEquipmentCount = new System.Windows.Forms.Label();
            this.m_panelBottom.SuspendLayout();
            this.m_panelTopLeft.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.Controls.Add(this.m_buttonOk);
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 878);
            this.m_panelBottom.Margin = new System.Windows.Forms.Padding(6);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.Size = new System.Drawing.Size(800, 138);
            this.m_panelBottom.TabIndex = 5;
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
            this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonCancel.Description = "";
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.DisabledIcon = null;
            this.m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonCancel.Icon = null;
            this.m_buttonCancel.IconMouseDown = null;
            this.m_buttonCancel.IconMouseOver = null;
            this.m_buttonCancel.Id = null;
            this.m_buttonCancel.IgnoreSkin = false;
            this.m_buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonCancel.Location = new System.Drawing.Point(512, 0);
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
            this.m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonOk.Description = "";
            this.m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonOk.DisabledIcon = null;
            this.m_buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonOk.Icon = null;
            this.m_buttonOk.IconMouseDown = null;
            this.m_buttonOk.IconMouseOver = null;
            this.m_buttonOk.Id = null;
            this.m_buttonOk.IgnoreSkin = false;
            this.m_buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonOk.Location = new System.Drawing.Point(656, 0);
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
            // m_listViewEquipment
            // 
            this.m_listViewEquipment.Alignment = System.Windows.Forms.ListViewAlignment.Top;
            this.m_listViewEquipment.AllowColumnReorder = false;
            this.m_listViewEquipment.AscendingSortedImg = null;
            this.m_listViewEquipment.AutoFocusWhileDragItem = false;
            this.m_listViewEquipment.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_listViewEquipment.CellSelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(93)))), ((int)(((byte)(11)))));
            this.m_listViewEquipment.CorruptImg = null;
            this.m_listViewEquipment.DescendingSortedImg = null;
            this.m_listViewEquipment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_listViewEquipment.EditMode = true;
            this.m_listViewEquipment.FullRowSelect = true;
            this.m_listViewEquipment.HideSelectionAdvanced = true;
            this.m_listViewEquipment.IsLastColumnFill = true;
            this.m_listViewEquipment.LabelEdit = false;
            this.m_listViewEquipment.LoadingImg = null;
            this.m_listViewEquipment.Location = new System.Drawing.Point(0, 61);
            this.m_listViewEquipment.Margin = new System.Windows.Forms.Padding(6);
            this.m_listViewEquipment.MultiSelect = true;
            this.m_listViewEquipment.NAImg = null;
            this.m_listViewEquipment.Name = "m_listViewEquipment";
            this.m_listViewEquipment.OverrideZoomingOnMouseWheel = false;
            this.m_listViewEquipment.RowSelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_listViewEquipment.ShowItemText = true;
            this.m_listViewEquipment.ShowProgressBar = true;
            this.m_listViewEquipment.Size = new System.Drawing.Size(800, 817);
            this.m_listViewEquipment.SizeImageOfBothMode = new System.Drawing.Size(60, 60);
            this.m_listViewEquipment.Sorted = System.Windows.Forms.SortOrder.Ascending;
            this.m_listViewEquipment.SortedColumn = -1;
            this.m_listViewEquipment.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_listViewEquipment.TabIndex = 22;
            this.m_listViewEquipment.ViewMode = Priteza.Framework.Skin.Controls.ImageListViewMode.Detail;
            // 
            // m_panelTopLeft
            // 
            this.m_panelTopLeft.Controls.Add(this.m_labelEquipmentCount);
            this.m_panelTopLeft.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelTopLeft.Location = new System.Drawing.Point(0, 0);
            this.m_panelTopLeft.Name = "m_panelTopLeft";
            this.m_panelTopLeft.Size = new System.Drawing.Size(800, 61);
            this.m_panelTopLeft.TabIndex = 21;
            // 
            // m_labelEquipmentCount
            // 
            this.m_labelEquipmentCount.AutoSize = true;
            this.m_labelEquipmentCount.Location = new System.Drawing.Point(27, 18);
            this.m_labelEquipmentCount.Name = "m_labelEquipmentCount";
            this.m_labelEquipmentCount.Size = new System.Drawing.Size(97, 25);
            this.m_labelEquipmentCount.TabIndex = 0;
            this.m_labelEquipmentCount.Text = "Features";
            // 
            // IDMSelectEquipmentForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(800, 1016);
            this.Controls.Add(this.m_listViewEquipment);
            this.Controls.Add(this.m_panelTopLeft);
            this.Controls.Add(this.m_panelBottom);
            this.MinimizeBox = false;
            this.Name = "IDMSelectEquipmentForm";
            this.Text = "Select Equipment";
            this.m_panelBottom.ResumeLayout(false);
            this.m_panelTopLeft.ResumeLayout(false);
            this.m_panelTopLeft.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
