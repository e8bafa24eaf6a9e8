/*
 * Lets the user pick a saved front division template from the templates folder. On load it sets up
 * the image list view once and applies skin icons to the OK and Cancel buttons. It then lists
 * every template file with the PNG preview stored beside it, keeping the file path in each item's
 * tag. A caller reads the choice through GetSelectedFrontDivisions, which loads the file through
 * FrontDivisionTemplateManager. The context menu's Delete removes a template and its preview, then
 * reloads the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Framework;
using Priteza.Framework.Sanitary.IDM.Helpers;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using static Priteza.Framework.Get;
using System.IO;
using System.Linq;
using Priteza.Framework.Util;

namespace SanitaryBrowser
{
    public partial class TemplatesDialog : Form
    {
        /// <summary>
        /// Set once InitializeOnLoad has run, so a later load does not rebuild the list views.
        /// </summary>
        bool skinSetsInitialized = false;

        #region Constructor
        public TemplatesDialog()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Setting up the view clears its items, so this must run before ReloadFrontDivisions
            // fills the list.
            InitializeOnLoad();
            LocalizeControls();
            ReloadFrontDivisions();
        }

        void SkinManager_SkinChanged(object sender, EventArgs e)
        {
            // Reapplies the button icons so they follow the new skin.
            LocalizeControls();
        }
        #endregion Constructor

        #region Methods

        void LocalizeControls()
        {
            m_buttonOk.Icon = SkinManager.GetOkIcon();
            m_buttonCancel.Icon = SkinManager.GetCancelIcon();
        }

        protected virtual void InitializeOnLoad()
        {
            if (skinSetsInitialized)
                return;

            // Load icons
            try
            {
                // If the icon fails to load, the error is ignored and the form keeps its current
                // icon.
                Icon = SkinManager.GetIconById("MainApp.ico", 32);
            }
            catch (Exception)
            {
            }

            InitListViews();
            SetViewMode(false);

            skinSetsInitialized = true;
        }

        void InitListViews()
        {
            // init general listview for features
            m_listViewFrontDivisionTemplates.ViewMode = ImageListViewMode.Large;
            m_listViewFrontDivisionTemplates.LargeImgList = new ImageList();
            // Image sizes are scaled for the screen DPI, so the 180 by 180 thumbnails keep their
            // apparent size.
            m_listViewFrontDivisionTemplates.SetLargeImageSize(DpiCompensateHelper.CompensateDpi(new Size(180, 180)));
            m_listViewFrontDivisionTemplates.LargeImgList.ColorDepth = ColorDepth.Depth24Bit;
            m_listViewFrontDivisionTemplates.SmallImgList = new ImageList();
            m_listViewFrontDivisionTemplates.SmallImgList.ImageSize = DpiCompensateHelper.CompensateDpi(new Size(100, 100));
            m_listViewFrontDivisionTemplates.SizeImageOfBothMode = DpiCompensateHelper.CompensateDpi(new Size(40, 40));

            m_listViewFrontDivisionTemplates.InitStandardImages();
            m_listViewFrontDivisionTemplates.SetRowHeadersVisibility(false);
        }

        void SetItemData(ImageListViewItem item, IDMFeature feature, IDMDatabaseInfo dbInfo)
        {
            item.SubItems.Clear();
            var featureName = feature.Name;
            // Without database info, the feature's own name is shown.
            if (dbInfo != null)
            {
                var shortLanguageID = IDMStringHelper.GetShortLanguageID(PritezaSettings.CurrentUserSettings.CurrentLanguage);
                // If the catalog is missing, or its lowercased language ID differs from the user's
                // short language ID, the name is replaced by the variation type name for the
                // feature ID.
                if (dbInfo.Catalog == null || dbInfo.Catalog.ISO_Language_ID.ToLower() != shortLanguageID)
                {
                    featureName = IDMStringHelper.GetVariationTypeName(feature.FeatureID);
                }
            }


            // The feature ID becomes the item text, the chosen name its one sub-item, and the
            // feature itself the tag.
            item.Text = feature.FeatureID.ToString();
            item.Tag = feature;
            item.SubItems.Add(featureName);
        }

        public void SetViewMode(bool showIcons)
        {
            // listview for features list
            if (showIcons)
            {
                m_listViewFrontDivisionTemplates.ViewMode = ImageListViewMode.LargeAndDetails;
                m_listViewFrontDivisionTemplates.SmallImgList.Images.Clear();
                // From here on both modes share the large image list, so clearing it also clears
                // what the small view shows.
                m_listViewFrontDivisionTemplates.SmallImgList = m_listViewFrontDivisionTemplates.LargeImgList;
                m_listViewFrontDivisionTemplates.LargeImgList.Images.Clear();
                SetDetailModeColumns();
            }
            else
            {
                m_listViewFrontDivisionTemplates.LargeImgList.Images.Clear();
                m_listViewFrontDivisionTemplates.SmallImgList.Images.Clear();
                // Turning icons off drops all items as well as their images, so the list must be
                // refilled afterwards.
                m_listViewFrontDivisionTemplates.Items.Clear();
                m_listViewFrontDivisionTemplates.ViewMode = ImageListViewMode.Large;
            }
        }

        private void SetDetailModeColumns()
        {
            // add columns to display in detail mode
            DataGridViewColumn clmnName = new DataGridViewColumn();
            clmnName.HeaderText = FrameworkStrings.NAME;
            clmnName.Name = "Name";
            clmnName.Tag = "Name";

            DataGridViewColumn clmnFeatureID = new DataGridViewColumn();
            clmnFeatureID.HeaderText = @"ID";
            clmnFeatureID.Name = @"id";
            clmnFeatureID.Tag = @"id";

            // The order in this list sets the column order: ID first, then name.
            List<DataGridViewColumn> newColumns = new List<DataGridViewColumn>
            {
                clmnFeatureID,
                clmnName
            };

            foreach (DataGridViewColumn col in newColumns)
            {
                col.ReadOnly = true;
                col.SortMode = DataGridViewColumnSortMode.Automatic;
            }


            m_listViewFrontDivisionTemplates.SetDataGridViewColumns(newColumns, false);
        }
        #endregion Methods

        /// <summary>
        /// Lists the saved front division templates of the template folder, each with the preview
        /// saved beside it and its file path as tag.
        /// </summary>
        void ReloadFrontDivisions()
        {
            // The list is cleared first so a reload does not duplicate entries.
            m_listViewFrontDivisionTemplates.ClearItems();
            string folder = FrontDivisionTemplateManager.Instance.TemplateDirectory;
            // If the templates folder does not exist yet, the list stays empty.
            if (!Directory.Exists(folder))
                return;
            foreach (string file in Directory.GetFiles(folder, "*" + FrontDivisionTemplateManager.TemplateExtension))
            {
                // The preview path is the template path with its extension swapped, so
                // "Sink.fdtmp" looks for "Sink.png", the name SaveTemplate writes.
                ImageListViewItem item = new ImageListViewItem(Path.GetFileNameWithoutExtension(file), file.Replace(FrontDivisionTemplateManager.TemplateExtension, ".png"));
                item.Tag = file;
                m_listViewFrontDivisionTemplates.AddSingleItem(item);
            }
        }

        /// <summary>
        /// The front divisions of the selected template, or null when none is selected.
        /// </summary>
        public IDMFrontDivisions GetSelectedFrontDivisions()
        {
            // Several items may be selected, but only the first one counts.
            var selectedItem = m_listViewFrontDivisionTemplates.SelectedItems?.FirstOrDefault() as ImageListViewItem;
            var selectedFilePath = selectedItem?.Tag as string;
            // If the file was deleted after the list was filled, this returns null instead of
            // failing.
            if (selectedFilePath == null || !File.Exists(selectedFilePath))
                return null;
            // The result may still be null when the file cannot be deserialized.
            return FrontDivisionTemplateManager.Instance.LoadTemplate(selectedFilePath);
        }

        private void m_menuItemDelete_Click(object sender, EventArgs e)
        {
            var selectedItem = m_listViewFrontDivisionTemplates.SelectedItems?.FirstOrDefault() as ImageListViewItem;
            var selectedFilePath = selectedItem?.Tag as string;
            if (selectedFilePath == null)
                return;
            // Built the same way as the list's preview path, so the matching PNG is removed
            // together with the template.
            var previewFilePath = selectedFilePath.Replace(FrontDivisionTemplateManager.TemplateExtension, ".png");
            try
            {
                // Each file is deleted only if it exists, so a template without a preview is still
                // removed.
                if (File.Exists(selectedFilePath))
                    File.Delete(selectedFilePath);
                if (File.Exists(previewFilePath))
                    File.Delete(previewFilePath);
                // The list is rebuilt from disk after deleting; if anything fails, the error is
                // shown and the list is left as it was.
                ReloadFrontDivisions();
            }
            catch (Exception ex)
            {
                PritezaMessageBox.Show(ex.Message, PritezaMessageBoxTypes.Error);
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

        #region Windows Form Designer generated code
        /// <summary>
        /// The OK and Cancel buttons carry DialogResult values, so clicking either one closes the
        /// dialog when it is shown modally.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_panelBottom = new System.Windows.Forms.Panel();
            this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_listViewFrontDivisionTemplates = new Priteza.Framework.Skin.Controls.ImageListView();
            this.m_panelTopLeft = new System.Windows.Forms.Panel();
            this.m_labelFeaturesCount = new System.Windows.Forms.Label();
            this.m_contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_menuItemDelete = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.propertiesToolStripMenuItem = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_panelBottom.SuspendLayout();
            this.m_panelTopLeft.SuspendLayout();
            this.m_contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.Controls.Add(this.m_buttonOk);
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 1039);
            this.m_panelBottom.Margin = new System.Windows.Forms.Padding(6);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.Size = new System.Drawing.Size(1802, 138);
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
            this.m_buttonCancel.Location = new System.Drawing.Point(1514, 0);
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
            this.m_buttonOk.Location = new System.Drawing.Point(1658, 0);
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
            // m_listViewFrontDivisionTemplates
            // 
            this.m_listViewFrontDivisionTemplates.Alignment = System.Windows.Forms.ListViewAlignment.Top;
            this.m_listViewFrontDivisionTemplates.AllowColumnReorder = false;
            this.m_listViewFrontDivisionTemplates.AscendingSortedImg = null;
            this.m_listViewFrontDivisionTemplates.AutoFocusWhileDragItem = false;
            this.m_listViewFrontDivisionTemplates.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_listViewFrontDivisionTemplates.CellSelectionColor = System.Drawing.Color.FromArgb(235, 93, 11);
            this.m_listViewFrontDivisionTemplates.ContextMenuStrip = this.m_contextMenu;
            this.m_listViewFrontDivisionTemplates.CorruptImg = null;
            this.m_listViewFrontDivisionTemplates.DescendingSortedImg = null;
            this.m_listViewFrontDivisionTemplates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_listViewFrontDivisionTemplates.EditMode = true;
            this.m_listViewFrontDivisionTemplates.FullRowSelect = true;
            this.m_listViewFrontDivisionTemplates.HideSelectionAdvanced = true;
            this.m_listViewFrontDivisionTemplates.IsLastColumnFill = true;
            this.m_listViewFrontDivisionTemplates.LabelEdit = false;
            this.m_listViewFrontDivisionTemplates.LoadingImg = null;
            this.m_listViewFrontDivisionTemplates.Location = new System.Drawing.Point(0, 61);
            this.m_listViewFrontDivisionTemplates.Margin = new System.Windows.Forms.Padding(6);
            this.m_listViewFrontDivisionTemplates.MultiSelect = true;
            this.m_listViewFrontDivisionTemplates.NAImg = null;
            this.m_listViewFrontDivisionTemplates.Name = "m_listViewFrontDivisionTemplates";
            this.m_listViewFrontDivisionTemplates.OverrideZoomingOnMouseWheel = false;
            this.m_listViewFrontDivisionTemplates.RowSelectionColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.m_listViewFrontDivisionTemplates.ShowItemText = true;
            this.m_listViewFrontDivisionTemplates.ShowProgressBar = true;
            this.m_listViewFrontDivisionTemplates.Size = new System.Drawing.Size(1802, 978);
            this.m_listViewFrontDivisionTemplates.SizeImageOfBothMode = new System.Drawing.Size(60, 60);
            this.m_listViewFrontDivisionTemplates.Sorted = System.Windows.Forms.SortOrder.Ascending;
            this.m_listViewFrontDivisionTemplates.SortedColumn = -1;
            this.m_listViewFrontDivisionTemplates.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_listViewFrontDivisionTemplates.TabIndex = 22;
            this.m_listViewFrontDivisionTemplates.ViewMode = Priteza.Framework.Skin.Controls.ImageListViewMode.Large;
            // 
            // m_panelTopLeft
            // 
            this.m_panelTopLeft.Controls.Add(this.m_labelFeaturesCount);
            this.m_panelTopLeft.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelTopLeft.Location = new System.Drawing.Point(0, 0);
            this.m_panelTopLeft.Name = "m_panelTopLeft";
            this.m_panelTopLeft.Size = new System.Drawing.Size(1802, 61);
            this.m_panelTopLeft.TabIndex = 21;
            // 
            // m_labelFeaturesCount
            // 
            this.m_labelFeaturesCount.AutoSize = true;
            this.m_labelFeaturesCount.Location = new System.Drawing.Point(27, 18);
            this.m_labelFeaturesCount.Name = "m_labelFeaturesCount";
            this.m_labelFeaturesCount.Size = new System.Drawing.Size(112, 25);
            this.m_labelFeaturesCount.TabIndex = 0;
            this.m_labelFeaturesCount.Text = "Templates";
            // 
            // m_contextMenu
            // 
            this.m_contextMenu.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.m_contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemDelete,
            this.propertiesToolStripMenuItem});
            this.m_contextMenu.Name = "m_contextMenu";
            this.m_contextMenu.Size = new System.Drawing.Size(196, 80);
            // 
            // m_menuItemDelete
            // 
            this.m_menuItemDelete.Name = "m_menuItemDelete";
            this.m_menuItemDelete.Size = new System.Drawing.Size(195, 38);
            this.m_menuItemDelete.Text = "Delete";
            this.m_menuItemDelete.Click += new System.EventHandler(this.m_menuItemDelete_Click);
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            this.propertiesToolStripMenuItem.Size = new System.Drawing.Size(195, 38);
            this.propertiesToolStripMenuItem.Text = "Properties";
            // 
            // IDMFrontDivisionTemplatesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1802, 1177);
            this.Controls.Add(this.m_listViewFrontDivisionTemplates);
            this.Controls.Add(this.m_panelTopLeft);
            this.Controls.Add(this.m_panelBottom);
            this.Name = "IDMFrontDivisionTemplatesForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Front Divisions Templates";
            this.m_panelBottom.ResumeLayout(false);
            this.m_panelTopLeft.ResumeLayout(false);
            this.m_panelTopLeft.PerformLayout();
            this.m_contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel m_panelBottom;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonCancel;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonOk;
        /// <summary>
        /// Each item's Tag holds its template file path, which selection and delete read back.
        /// </summary>
        private Priteza.Framework.Skin.Controls.ImageListView m_listViewFrontDivisionTemplates;
        private System.Windows.Forms.Panel m_panelTopLeft;
        private System.Windows.Forms.Label m_labelFeaturesCount;
        private System.Windows.Forms.ContextMenuStrip m_contextMenu;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemDelete;
        private System.Windows.Forms.ToolStripMenuItem propertiesToolStripMenuItem;
    }
}
