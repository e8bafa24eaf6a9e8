/*
 * Shows a borderless popup for choosing a size-similar variant of a sanitary object, with a WPF
 * filter list on the left and an image grid of matching objects on the right. Init loads objects
 * similar by size from the object's database, offers only the filters that keep at least one of
 * them, and preselects the filter matching the base object. Picking a filter in the list, or
 * calling Init, rebuilds the grid through RefreshSizeList. Picking a grid item raises
 * SelectionChanged with that object. The form hides itself as soon as it is deactivated.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Media;
using AS.Shared;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Framework;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Sanitary.IDM.Variation;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;
using WPFControls.Basket;
using ImageListView = Priteza.Framework.Skin.Controls.ImageListView;

namespace Priteza.MiroTo.BasketBrowser
{
    public class IDMObjectVariationForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private ElementHost m_elementHost;
        private ImageListView m_imageListView;

        public IDMObjectVariationForm()
        {
            InitializeComponent();

            m_elementHost.Child = m_listControl;
            m_listControl.SelectionChanged += OnSelectionChanged;
            Deactivate += OnFormDeactivate;
        }

        /// <summary>
        /// One-time grid setup; Init calls it only on its first run, guarded by m_bInitialized. The
        /// grid selection handler is attached here rather than in the constructor.
        /// </summary>
        public void InitControl()
        {
            m_listControl.HideHeader = true;

            m_imageListView.BackColor = ColorSchema.ListViewBackColor;

            // Both image lists use 90x90 images, and the display size for both view modes is 90x90
            // scaled by CompensateDpi.
            m_imageListView.LargeImgList = new ImageList { ImageSize = new Size(90, 90) };
            
            m_imageListView.SetBothModeImageSize(DpiCompensateHelper.CompensateDpi(new Size(90, 90)));
            m_imageListView.LargeImgList.ColorDepth = ColorDepth.Depth24Bit;
            m_imageListView.SmallImgList = new ImageList { ImageSize = new Size(90, 90) };

            m_imageListView.InitStandardImages();
            m_imageListView.Sorted = SortOrder.Ascending;
            m_imageListView.ShowItemToolTip = true;

            m_imageListView.UseActiveControlColorForSelectedCell = false;            
            m_imageListView.ShowItemText = false;
            
            m_imageListView.SetRowHeadersVisibility(false);
            m_imageListView.SetColumnHeadersVisibility(false);
            m_imageListView.SetDataGridViewColumns(new List<DataGridViewColumn>
            {
                new CustomGridViewColumn(new BaseGridViewCell())
                {
                }
            }, false);
            m_imageListView.ApplySkinForDataGridView();
            m_imageListView.SetGridColor(ColorSchema.PanelBackgroundColor);

            m_imageListView.SelectedIndexChanged += OnListSelectionChanged;
        }

        public delegate void SelectionChangedDelegate(ISanitary listItem);

        public event SelectionChangedDelegate SelectionChanged;

        /// <summary>
        /// Ignores selection changes while the form is hidden or while Init is rebuilding the grid,
        /// so clearing and refilling the grid does not raise SelectionChanged. Items without an
        /// ISanitary tag are skipped too.
        /// </summary>
        private void OnListSelectionChanged(object sender, EventArgs e)
        {
            if (!m_formVisible || !m_bInitDone)
                return;

            var sanitary = ((ListViewItem)m_imageListView.SelectedItem)?.Tag as ISanitary;
            if (sanitary == null)
                return;

            SelectionChanged?.Invoke(sanitary);        
        }

        /// <summary>
        /// Called by the filter list: the picked filter replaces the current one and the grid is
        /// rebuilt from it.
        /// </summary>
        private void OnSelectionChanged(IDMCombinationObjectFilter listItem)
        {
            m_objectFilter = listItem;
            RefreshSizeList();
        }

        private List<ISanitary> m_sanitarys;

        private IDMCombinationObjectFilter m_objectFilter;

        private bool m_bInitialized;

        private IDMObject m_IdmObjectBase;
        private readonly IDMObjectFilterSelectorListControl m_listControl = new IDMObjectFilterSelectorListControl();
        private bool m_formVisible;
        /// <summary>
        /// Starts true and is false only while Init runs. If Init returns early for an object
        /// without IDM data, it stays false, and grid selections are ignored until a later Init
        /// completes.
        /// </summary>
        private bool m_bInitDone = true;

        public void Init(ISanitary sanitary)
        {
            m_bInitDone = false;
            
            if (!m_bInitialized)
            {
                InitControl();
                m_bInitialized = true;
            }

            // An object without IDM data returns here and leaves the previous objects, filter and
            // grid untouched.
            var data = sanitary?.GetIDMObjectData();
            if (data == null)
                return;

            var database = SanitaryDatabaseManager.Instance.GetSanitaryObjects(sanitary.Series.Database);

            // The candidate set for every filter below: objects from the same database that are
            // similar by size to the given one.
            m_sanitarys = IDMOrderNumberParser.GetSimilarObjectsBySize(sanitary, database);
            
            var filters = new List<IDMCombinationObjectFilter>();
            m_IdmObjectBase = data.IDMObject;

            var objectFilters = IDMCombinationFilters.GetObjectFilters(m_IdmObjectBase.BaseType);

            // The last filter that is not Other, not ALL and corresponds to the base object
            // becomes the preselected one; if none corresponds, m_objectFilter keeps its earlier
            // value. A filter is offered only if it keeps at least one candidate.
            foreach (var filter in objectFilters)
            {
                if (!filter.Other && filter.Name != FrameworkStrings.ALL && filter.IsCorrespondingFilters(m_IdmObjectBase))
                    m_objectFilter = filter;

                var filteredObjects = IDMCombinationFilters.FilterObjects(m_sanitarys, filter);
                
                if (filteredObjects.Count > 0)
                    filters.Add(filter);
            }

            // The grid is filled for the preselected filter before m_bInitDone becomes true again,
            // so that fill raises no SelectionChanged.
            m_listControl.Init(filters, m_IdmObjectBase.BaseType, m_objectFilter);
            RefreshSizeList();

            m_bInitDone = true;
        }

        private void RefreshSizeList()
        {
            // filter objects by filter name, e.g. corner, pair,...
            var filteredObjects = IDMCombinationFilters.FilterObjects(m_sanitarys, m_objectFilter);
            
            // filter objects by object width, e.g. LM45N has to be filtered by size "45", all objects with different width will be removed.
            filteredObjects = IDMOrderNumberParser.RemoveDiferentWidth(filteredObjects, m_IdmObjectBase.GetCarcaseWidth());

            // BeginUpdate and EndUpdate around Clear and the adds keep the grid from redrawing
            // after each item.
            m_imageListView.BeginUpdate();
            m_imageListView.Clear();
            
            foreach (var sanitary in filteredObjects)
                m_imageListView.Items.Add(CreateImageItem(sanitary));

            m_imageListView.EndUpdate();
            m_imageListView.Refresh();
        }

        /// <summary>
        /// Hides instead of closing, so the same form and its already set-up grid are reused by the
        /// next Init.
        /// </summary>
        private void OnFormDeactivate(object sender, EventArgs e)
        {
            Hide();
        }

        /// <summary>
        /// Keeps m_formVisible in step with Visible for OnListSelectionChanged, which ignores
        /// selections while the form is hidden.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            m_formVisible = Visible;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        /// <summary>
        /// The sanitary object is stored both on the item and on an extra sub-item.
        /// OnListSelectionChanged reads it back from the item's Tag.
        /// </summary>
        private ImageListViewItem CreateImageItem(ISanitary sanitary)
        {
            var item = new ImageListViewItem(sanitary.OrderNumber, sanitary.ThumbnailFileName);

            item.Tag = sanitary;
            var subItem = new ListViewItem.ListViewSubItem { Tag = sanitary };
            item.SubItems.Add(subItem);
            return item;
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
        /// Designer layout: the filter host docks left at 300 wide and the image grid fills the
        /// rest. The form has no border, no control box, no taskbar entry and a manual start
        /// position.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_elementHost = new System.Windows.Forms.Integration.ElementHost();
            this.m_imageListView = new Priteza.Framework.Skin.Controls.ImageListView();
            this.SuspendLayout();
            // 
            // m_imageListView
            // 
            this.m_imageListView.Alignment = System.Windows.Forms.ListViewAlignment.Top;
            this.m_imageListView.AllowColumnReorder = false;
            this.m_imageListView.AllowDrop = false;
            this.m_imageListView.AscendingSortedImg = null;
            this.m_imageListView.AutoFocusWhileDragItem = false;
            this.m_imageListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_imageListView.CellSelectionColor = System.Drawing.Color.FromArgb(235, 93, 11);
            this.m_imageListView.CorruptImg = null;
            this.m_imageListView.DescendingSortedImg = null;
            this.m_imageListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_imageListView.EditMode = true;
            this.m_imageListView.FullRowSelect = true;
            this.m_imageListView.HideSelectionAdvanced = true;
            this.m_imageListView.IsLastColumnFill = true;
            this.m_imageListView.LabelEdit = false;
            this.m_imageListView.LoadingImg = null;
            this.m_imageListView.Location = new System.Drawing.Point(0, 0);
            this.m_imageListView.MultiSelect = false;
            this.m_imageListView.NAImg = null;
            this.m_imageListView.Name = "m_imageListView";
            this.m_imageListView.RowSelectionColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.m_imageListView.ShowProgressBar = true;
            this.m_imageListView.Size = new System.Drawing.Size(688, 466);
            this.m_imageListView.SizeImageOfBothMode = new System.Drawing.Size(60, 60);
            this.m_imageListView.Sorted = System.Windows.Forms.SortOrder.None;
            this.m_imageListView.SortedColumn = -1;
            this.m_imageListView.Sorting = System.Windows.Forms.SortOrder.None;
            this.m_imageListView.TabIndex = 0;
            this.m_imageListView.ViewMode = Priteza.Framework.Skin.Controls.ImageListViewMode.Both;
            // 
            // m_elementHost
            // 
            this.m_elementHost.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_elementHost.Location = new System.Drawing.Point(0, 0);
            this.m_elementHost.Name = "elementHost1";
            this.m_elementHost.Size = new System.Drawing.Size(300, 633);
            this.m_elementHost.TabIndex = 0;
            this.m_elementHost.Text = "elementHost1";
            this.m_elementHost.Child = null;
            // 
            // IDMObjectVariationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(620, 833);
            this.ControlBox = false;
            this.Controls.Add(this.m_imageListView);
            this.Controls.Add(this.m_elementHost);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Name = "IDMObjectVariationForm";
            this.Text = "IDMObjectVariationForm";
            this.ResumeLayout(false);
        }
    }
}
