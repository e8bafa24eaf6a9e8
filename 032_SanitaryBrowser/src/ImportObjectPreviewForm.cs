/*
 * Shows a dialog that lists the parts of an imported object on the left and renders them in a 3D
 * viewer on the right, above OK and Cancel buttons whose DialogResult values are OK and Cancel.
 * PreviewMaterials flattens the parts of every material, fills the list with them and shows all of
 * them together as one group. Picking an item in the list then shows only that part. The viewer
 * and the list are built by InitPreviewUserControl, which both OnLoad and PreviewMaterials call,
 * so PreviewMaterials can run before the form is shown. The m_updating flag keeps selection events
 * raised while the list is refilled from replacing the preview.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.ElneNo;
using Priteza.Datamodel.Materials;
using Priteza.Framework;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;
using Priteza.Geom3D.Objects3d;
using VeltaZa.Exporter;
using ObjectViewer;

namespace SanitaryBrowser
{
    /// <summary>
    /// Dialog for previewing the parts of an imported object
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506")]
    public partial class ImportObjectPreviewForm : Form
    {
        /// <summary>
        /// Set by the first InitPreviewUserControl call, so a later call from OnLoad after
        /// PreviewMaterials does not add a second viewer or rebuild the list columns.
        /// </summary>
        bool m_initialized = false;
        /// <summary>
        /// True only while FillObjectList rebuilds the list; OnSelectedPartChanged ignores events
        /// in that window.
        /// </summary>
        bool m_updating = false;
        IContainer components = null;
        Panel m_panelBottom;
        AdvancedButton m_buttonCancel;
        AdvancedButton m_buttonOk;
        Panel m_panelObjectDetails;
        Panel m_panelObjectPreview;
        Splitter m_splitterObjectPreview;
        AdvancedLabel m_labelCountPoligons;
        ImageListView m_listViewObjectParts;
        /// <summary>
        /// Creates an instance of <see cref="ImportObjectPreviewForm"/> class.
        /// </summary>
        public ImportObjectPreviewForm()
        {
            InitializeComponent();
        }

        private void OnRefreshIcons(object sender, EventArgs e)
        {
             ApplyIcons();
        }

        private void ApplyIcons()
        {
            m_buttonOk.Icon = Get.SkinManager.GetOkIcon();
            m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
            this.Icon = Get.SkinManager.GetIconById("MainApp.ico", 32);

        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            InitPreviewUserControl();
        }

        /// <summary>
        /// Initializes the preview controls once
        /// </summary>
        protected void InitPreviewUserControl()
        {
            if (!this.m_initialized)
            {
                ApplyIcons();
                InitViewer();
                InitListView();
                // Starts in details mode, which swaps the small image list set in InitListView for
                // the large one and adds the name and polygon columns.
                SetDetailedView(true);
                this.m_initialized = true;
            }
        }
        Object3DViewerControl m_objectViewer;
        private void InitViewer()
        {
            m_objectViewer = new Object3DViewerControl(true);
            this.m_panelObjectPreview.Controls.Add(m_objectViewer);
           m_objectViewer.Dock = DockStyle.Fill;
            // The label was added to the panel before the viewer, so without this the docked
            // viewer would cover it.
            this.m_labelCountPoligons.BringToFront();
        }
        /// <summary>
        /// Called after every SetObject, so each newly shown object starts from the same fixed
        /// Reset values and background.
        /// </summary>
        private void SetupViewerAppearance()
        {
            ((ViewAdapter)m_objectViewer.GetViewAdapter()).BackgroundColor = Color.FromArgb(0, 80, 80, 80);
            ((IObject3DViewer)m_objectViewer).Reset(0.3926991f, -0.3926991f, 550.0f);

            // Same colour value as the viewer background, so the label blends into the view.
            this.m_labelCountPoligons.BackColor = Color.FromArgb(0, 80, 80, 80);
        }

        /// <summary>
        /// Sets object to 3d viewer
        /// </summary>
        /// <param name="obj">Object to be displayed</param>
        private void SetObject(Object3D obj)
        {
            ((IObject3DViewer)m_objectViewer).ShowObject(obj);

            m_objectViewer.BackColor = ColorSchema.Object3DViewerBackgroundColor;
            // A null object leaves the viewer empty and clears the label; the polygon text is
            // skipped.
            if (obj == null)
            {
                m_labelCountPoligons.Text = "";
                return;
            }

            m_labelCountPoligons.Text = string.Concat(DrametroResourceStrings.POLIGONS, ": ", obj.GetCountPolygons());

            m_labelCountPoligons.BackColor = Color.FromArgb(0, 80, 80, 80);
        }

        public void PreviewObject(Object3D obj)
        {
            // obj must be non-null: Clone is called on it before SetObject's null check.
            SetObject(obj.Clone());
            SetupViewerAppearance();
        }

        /// <summary>
        /// Fills object listvew.
        /// </summary>
        /// <param name="objects">List of objects to be displayed</param>
        public void PreviewMaterials(Dictionary<Material, List<MaterialObejct3D>> objects)
        {
            InitPreviewUserControl();
            var list = new List<MaterialObejct3D>();
            // Parts from every material are flattened in dictionary order; a part listed under two
            // materials appears twice.
            foreach (var kv in objects)
                list.AddRange(kv.Value);

            // The group holds every part so that the first preview shows the whole object.
            Object3DGroup objectGroup = new Object3DGroup();
            foreach (var obj in list)
                objectGroup.Children.Add(obj);

            FillObjectList(list);

            PreviewObject(objectGroup);
        }
        /// <summary>
        /// Gets selected object or <see langword="null"/>
        /// </summary>
        public MaterialObejct3D GetSelectedPart()
        {
            // MultiSelect is on, so with several items selected only the first in SelectedItems is
            // used; null when nothing is selected or the Tag is not a MaterialObejct3D.
            return ((IEnumerable<ImageListViewItem>)m_listViewObjectParts.SelectedItems).FirstOrDefault()?.Tag as MaterialObejct3D;
        }
        /// <summary>
        /// Lists the parts, one item per part, with its name and polygon count; the part is the
        /// item's Tag, which GetSelectedPart reads.
        /// </summary>
        private void FillObjectList(List<MaterialObejct3D> parts)
        {
            // Set before Clear so selection changes raised by clearing and adding items do not
            // trigger a preview.
            this.m_updating = true;
            m_listViewObjectParts.BeginUpdate();
            try
            {
                m_listViewObjectParts.Items.Clear();
                foreach (var part in parts)
                {
                    var item = new ImageListViewItem();
                    FillItemDetails(item, part);
                    item.Tag = part;
                    m_listViewObjectParts.Items.Add(item);
                }
            }
            finally
            {
                // Runs even if filling throws, so the list is never left in update mode and the
                // flag is always reset.
                m_listViewObjectParts.EndUpdate();
                this.m_updating = false;
            }
        }

        private void InitListView()
        {
            m_listViewObjectParts.ViewMode = ImageListViewMode.LargeIcon;
            m_listViewObjectParts.LargeImgList = new ImageList();
            // Image sizes are scaled by DpiCompensateHelper so icons keep their size on high-DPI
            // screens.
            m_listViewObjectParts.SetLargeImageSize(DpiCompensateHelper.CompensateDpi(new Size(120, 120)));
            m_listViewObjectParts.LargeImgList.ColorDepth = ColorDepth.Depth24Bit;
            m_listViewObjectParts.SmallImgList = new ImageList() { ImageSize = DpiCompensateHelper.CompensateDpi(new Size(100, 100)) };
            m_listViewObjectParts.SizeImageOfBothMode = DpiCompensateHelper.CompensateDpi(new Size(40, 40));
            m_listViewObjectParts.InitStandardImages();
            m_listViewObjectParts.SetRowHeadersVisibility(false);
        }
        protected void FillItemDetails(ImageListViewItem fg, Object3D j)
        {
            fg.SubItems.Clear();
            // A part whose Tag is not a string gets a null name.
            var part_name = j.Tag as string;
            fg.Text = part_name;
            // Text then this subitem match the Name and Poligons columns from InitColumns.
            fg.SubItems.Add(j.GetCountPolygons().ToString());
        }

        public void SetDetailedView(bool detailed)
        {
            if (detailed)
            {
                m_listViewObjectParts.ViewMode = ImageListViewMode.Details;
                m_listViewObjectParts.SmallImgList.Images.Clear();
                // From here both properties refer to one ImageList, so clearing either clears
                // both.
                m_listViewObjectParts.SmallImgList = m_listViewObjectParts.LargeImgList;
                m_listViewObjectParts.LargeImgList.Images.Clear();
                InitColumns();
            }
            else
            {
                m_listViewObjectParts.LargeImgList.Images.Clear();
                m_listViewObjectParts.SmallImgList.Images.Clear();
                // Switching to icon mode also removes every item; the parts have to be listed
                // again through PreviewMaterials.
                m_listViewObjectParts.Items.Clear();
                m_listViewObjectParts.ViewMode = ImageListViewMode.LargeIcon;
            }
        }

        private void InitColumns()
        {
            var gfx = new DataGridViewColumn();
            gfx.HeaderText = FrameworkStrings.NAME;
            gfx.Name = "Name";
            gfx.Tag = "Name";

            var gfy = new DataGridViewColumn();
            gfy.HeaderText = "Poligons";
            gfy.Name = "Poligons";
            gfy.Tag = "Poligons";


            var list = new List<DataGridViewColumn>() { gfx, gfy };

            foreach (var col in list)
            {
                col.ReadOnly = true;
                // Read-only columns that sort when their header is clicked.
                col.SortMode = DataGridViewColumnSortMode.Automatic;
            }

            m_listViewObjectParts.SetDataGridViewColumns(list, false);
        }

        /// <summary>
        /// Shows preview
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSelectedPartChanged(object sender, EventArgs e)
        {
            // Skips events raised while FillObjectList is rebuilding the list.
            if (this.m_updating)
                return;

            // Shows a wait cursor during the clone and render; using disposes it on the early
            // return as well.
            using (new WaitCursor(this))
            {
                var tg = GetSelectedPart();
                if (tg == null)
                    return;

                // The part is cloned here and again in PreviewObject, so the viewer is given the
                // result of Clone() rather than the list's Tag object.
                PreviewObject(tg.Clone());
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are disposed only on an explicit Dispose, not from the finalizer.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        void InitializeComponent()
        {
            this.components = new Container();
            this.m_panelBottom = new Panel();
            this.m_buttonCancel = new AdvancedButton();
            this.m_buttonOk = new AdvancedButton();
            this.m_panelObjectDetails = new Panel();
            this.m_listViewObjectParts = new ImageListView();
            this.m_panelObjectPreview = new Panel();
            this.m_labelCountPoligons = new AdvancedLabel();
            this.m_splitterObjectPreview = new Splitter();
            this.m_panelBottom.SuspendLayout();
            this.m_panelObjectDetails.SuspendLayout();
            this.m_panelObjectPreview.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.Controls.Add(this.m_buttonOk);
            this.m_panelBottom.Dock = DockStyle.Bottom;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 999);
            this.m_panelBottom.Margin = new Padding(6);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.Size = new System.Drawing.Size(1388, 138);
            this.m_panelBottom.TabIndex = 11;
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.ActiveTextColor = false;
            this.m_buttonCancel.AdvancedMode = false;
            this.m_buttonCancel.AutoCheck = false;
            this.m_buttonCancel.AutoScaleIcon = false;
            this.m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCancel.BackgroundImageLayout = ImageLayout.Stretch;
            this.m_buttonCancel.BorderStyleLeft = BorderStyles.None;
            this.m_buttonCancel.BorderStyleRight = BorderStyles.None;
            this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCancel.Checked = false;
            this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonCancel.Description = "";
            this.m_buttonCancel.DialogResult = DialogResult.Cancel;
            this.m_buttonCancel.DisabledIcon = null;
            this.m_buttonCancel.Dock = DockStyle.Right;
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonCancel.Icon = null;
            this.m_buttonCancel.IconMouseDown = null;
            this.m_buttonCancel.IconMouseOver = null;
            this.m_buttonCancel.Id = null;
            this.m_buttonCancel.IgnoreSkin = false;
            this.m_buttonCancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.m_buttonCancel.Location = new System.Drawing.Point(1100, 0);
            this.m_buttonCancel.Margin = new Padding(6);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.OneLine = false;
            this.m_buttonCancel.Orientation = Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowMenuIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(144, 138);
            this.m_buttonCancel.Style = ButtonStyles.Normal16;
            this.m_buttonCancel.TabIndex = 6;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.TextAlign = ContentAlignment.BottomCenter;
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
            this.m_buttonOk.BackgroundImageLayout = ImageLayout.Stretch;
            this.m_buttonOk.BorderStyleLeft = BorderStyles.None;
            this.m_buttonOk.BorderStyleRight = BorderStyles.None;
            this.m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonOk.Checked = false;
            this.m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonOk.Description = "";
            this.m_buttonOk.DialogResult = DialogResult.OK;
            this.m_buttonOk.DisabledIcon = null;
            this.m_buttonOk.Dock = DockStyle.Right;
            this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonOk.Icon = null;
            this.m_buttonOk.IconMouseDown = null;
            this.m_buttonOk.IconMouseOver = null;
            this.m_buttonOk.Id = null;
            this.m_buttonOk.IgnoreSkin = false;
            this.m_buttonOk.ImageAlign = ContentAlignment.MiddleLeft;
            this.m_buttonOk.Location = new System.Drawing.Point(1244, 0);
            this.m_buttonOk.Margin = new Padding(6);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.OneLine = false;
            this.m_buttonOk.Orientation = Orientation.Horizontal;
            this.m_buttonOk.ShowDialogIndicator = false;
            this.m_buttonOk.ShowMenuIndicator = false;
            this.m_buttonOk.ShowSettingsIndicator = false;
            this.m_buttonOk.Size = new System.Drawing.Size(144, 138);
            this.m_buttonOk.Style = ButtonStyles.Normal16;
            this.m_buttonOk.TabIndex = 5;
            this.m_buttonOk.Text = "OK";
            this.m_buttonOk.TextAlign = ContentAlignment.BottomCenter;
            this.m_buttonOk.TextAntiAlias = false;
            this.m_buttonOk.TextOffset = 0;
            this.m_buttonOk.UseOverline = false;
            this.m_buttonOk.UseRightLine = false;
            this.m_buttonOk.UseVisualStyleBackColor = false;
            // 
            // m_panelObjectDetails
            // 
            this.m_panelObjectDetails.Controls.Add(this.m_listViewObjectParts);
            this.m_panelObjectDetails.Dock = DockStyle.Left;
            this.m_panelObjectDetails.Location = new System.Drawing.Point(0, 0);
            this.m_panelObjectDetails.Name = "m_panelObjectDetails";
            this.m_panelObjectDetails.Size = new System.Drawing.Size(654, 999);
            this.m_panelObjectDetails.TabIndex = 12;
            // 
            // m_listViewObjectParts
            // 
            this.m_listViewObjectParts.Alignment = ListViewAlignment.Top;
            this.m_listViewObjectParts.AllowColumnReorder = false;
            this.m_listViewObjectParts.AscendingSortedImg = null;
            this.m_listViewObjectParts.AutoFocusWhileDragItem = false;
            this.m_listViewObjectParts.BorderStyle = BorderStyle.Fixed3D;
            this.m_listViewObjectParts.CellSelectionColor = System.Drawing.Color.FromArgb(235, 93, 11);
            this.m_listViewObjectParts.CorruptImg = null;
            this.m_listViewObjectParts.DescendingSortedImg = null;
            this.m_listViewObjectParts.Dock = DockStyle.Fill;
            this.m_listViewObjectParts.EditMode = true;
            this.m_listViewObjectParts.EnableAdvancedScrollbar = false;
            this.m_listViewObjectParts.FullRowSelect = true;
            this.m_listViewObjectParts.HideSelectionAdvanced = true;
            this.m_listViewObjectParts.IsLastColumnFill = true;
            this.m_listViewObjectParts.LabelEdit = false;
            this.m_listViewObjectParts.LoadingImg = null;
            this.m_listViewObjectParts.Location = new System.Drawing.Point(0, 0);
            this.m_listViewObjectParts.Margin = new Padding(6);
            this.m_listViewObjectParts.MultiSelect = true;
            this.m_listViewObjectParts.NAImg = null;
            this.m_listViewObjectParts.Name = "m_listViewObjectParts";
            this.m_listViewObjectParts.OverrideZoomingOnMouseWheel = false;
            this.m_listViewObjectParts.RowSelectionColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.m_listViewObjectParts.ShowAdvancedScrollbar = false;
            this.m_listViewObjectParts.ShowItemText = true;
            this.m_listViewObjectParts.ShowProgressBar = true;
            this.m_listViewObjectParts.Size = new System.Drawing.Size(654, 999);
            this.m_listViewObjectParts.SizeImageOfBothMode = new System.Drawing.Size(60, 60);
            this.m_listViewObjectParts.Sorted = SortOrder.Ascending;
            this.m_listViewObjectParts.SortedColumn = -1;
            this.m_listViewObjectParts.Sorting = SortOrder.Ascending;
            this.m_listViewObjectParts.TabIndex = 21;
            this.m_listViewObjectParts.ViewMode = ImageListViewMode.LargeIcon;
            this.m_listViewObjectParts.SelectedIndexChanged += new EventHandler(OnSelectedPartChanged);
            // 
            // m_panelObjectPreview
            // 
            this.m_panelObjectPreview.Controls.Add(this.m_labelCountPoligons);
            this.m_panelObjectPreview.Dock = DockStyle.Fill;
            this.m_panelObjectPreview.Location = new System.Drawing.Point(657, 0);
            this.m_panelObjectPreview.Name = "m_panelObjectPreview";
            this.m_panelObjectPreview.Size = new System.Drawing.Size(731, 999);
            this.m_panelObjectPreview.TabIndex = 13;
            // 
            // m_labelCountPoligons
            // 
            this.m_labelCountPoligons.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.m_labelCountPoligons.AutoSize = true;
            this.m_labelCountPoligons.BackColor = System.Drawing.SystemColors.Control;
            this.m_labelCountPoligons.ForeColor = System.Drawing.Color.Black;
            this.m_labelCountPoligons.Location = new System.Drawing.Point(15, 958);
            this.m_labelCountPoligons.Margin = new Padding(6, 0, 6, 0);
            this.m_labelCountPoligons.Name = "m_labelCountPoligons";
            this.m_labelCountPoligons.Size = new System.Drawing.Size(101, 25);
            this.m_labelCountPoligons.TabIndex = 1;
            this.m_labelCountPoligons.Text = "Polygons";
            // 
            // m_splitterObjectPreview
            // 
            this.m_splitterObjectPreview.Location = new System.Drawing.Point(654, 0);
            this.m_splitterObjectPreview.Name = "m_splitterObjectPreview";
            this.m_splitterObjectPreview.Size = new System.Drawing.Size(3, 999);
            this.m_splitterObjectPreview.TabIndex = 14;
            this.m_splitterObjectPreview.TabStop = false;
            // 
            // DrametroImportObjectPreviewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1388, 1137);
            this.Controls.Add(this.m_panelObjectPreview);
            this.Controls.Add(this.m_splitterObjectPreview);
            this.Controls.Add(this.m_panelObjectDetails);
            this.Controls.Add(this.m_panelBottom);
            this.Name = "DrametroImportObjectPreviewForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Import Object Preview";
            this.m_panelBottom.ResumeLayout(false);
            this.m_panelObjectDetails.ResumeLayout(false);
            this.m_panelObjectPreview.ResumeLayout(false);
            this.m_panelObjectPreview.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
