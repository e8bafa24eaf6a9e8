/*
 * Shows the IES light profiles held by IesLibraryManager as a grid of preview thumbnails and lets
 * the user pick one or import another. InitForm loads the skinned button icons and subscribes to
 * skin theme changes, which reload the icons; Dispose removes that subscription. The list is
 * filled on load and filled again after each import. A double-click, or OK with exactly one item
 * selected, stores the chosen map in SelectedLightMap before taking the OK path.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using View = System.Windows.Forms.View;
using Priteza.Framework.Util;
using System.ComponentModel;

namespace Priteza.Framework.Forms
{
    public class IesLibraryForm : PritezaDialog
    {
        private IContainer components;

        private ListViewEx m_listViewIes;

        private AdvancedButton m_buttonImport;

        private Panel m_panelBottom;

        private Panel m_panelOk;

        private AdvancedButton m_buttonCancel;

        private AdvancedButton m_buttonOk;

        private Panel m_panelImport;
        /// <summary>
        /// Set only on the paths that take the OK button, and read from the Tag of the selected
        /// item.
        /// </summary>
        public IesLightMap SelectedLightMap { get; private set; }

        public IesLibraryForm()
        {
            InitializeComponent();
        }

        protected override void InitForm()
        {
            using (new WaitCursor())
            {
                base.InitForm();
                LoadIcons();

                m_listViewIes.BackColor = Color.Black;
                m_listViewIes.ForeColor = Color.White;
            }

            // Unsubscribed in Dispose so that the skin manager does not keep calling LoadIcons on
            // a disposed form.
            Get.SkinManager.SkinThemeChanged += SkinManager_SkinThemeChanged;
        }

        private void SkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            LoadIcons();
        }

        private void LoadIcons()
        {
            m_buttonOk.Icon = Get.SkinManager.GetOkIcon();
            m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
            m_buttonImport.Icon = Get.SkinManager.GetIconById("\\Main\\import_32.ico", 32);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            LoadIesLibrary();
        }

        /// <summary>
        /// Clears the list and builds a new image list, so after an import the thumbnails and items
        /// are rebuilt from the manager's current maps.
        /// </summary>
        private void LoadIesLibrary()
        {
            m_listViewIes.Items.Clear();

            var imageList = new ImageList();
            var objSize = GetItemThumbnailSize();
            imageList.ImageSize = new Size(objSize.Width, objSize.Height);
            imageList.ColorDepth = ColorDepth.Depth24Bit;

            m_listViewIes.View = View.LargeIcon;
            m_listViewIes.LargeImageList = imageList;

            var iesMaps = IesLibraryManager.Instance.GetIesMaps();
            foreach (var iesMap in iesMaps)
            {
                var item = new ListViewItem();
                // Each preview is appended to the image list in the same iteration, so an item's
                // position in the maps list is also its image index.
                item.ImageIndex = iesMaps.IndexOf(iesMap);
                item.Text = iesMap.Name;
                item.Tag = iesMap;

                imageList.Images.Add(ImageUtil.ResizeImage(IesLibraryManager.Instance.GetIesPreview(iesMap), objSize, true));
                m_listViewIes.Items.Add(item);
            }
        }

        /// <summary>
        /// Scales a base thumbnail of 112 by 109 pixels by the horizontal DPI relative to 96. At
        /// 144 DPI the factor is 1.5, which gives 168 by 163, because the cast truncates 163.5.
        /// </summary>
        private Size GetItemThumbnailSize()
        {
            using (var g = this.CreateGraphics())
            {
                var size = new Size();
                var dpiX = (int)(g.DpiX);
                size.Width = (int)(112.0f * (dpiX / 96.0f));
                size.Height = (int)(109.0f * (dpiX / 96.0f));
                return size;
            }
        }

        private void OnListViewItemDoubleClick(object sender, MouseEventArgs e)
        {
            // With no selection, or more than one, a double-click does nothing.
            if (m_listViewIes.SelectedItems.Count != 1)
            {
                return;
            }

            ListViewItem item = m_listViewIes.SelectedItems[0];
            SelectedLightMap = (IesLightMap)item.Tag;

            PerformOkButtonClick();
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            if (m_listViewIes.SelectedItems.Count == 1)
            {
                ListViewItem item = m_listViewIes.SelectedItems[0];
                SelectedLightMap = (IesLightMap)item.Tag;

                PerformOkButtonClick();
            }
            else
            {
                // With anything other than exactly one selected item, OK behaves like Cancel, so
                // SelectedLightMap is not changed.
                PerformCancelButtonClick();
            }
        }

        private void OnImportClick(object sender, EventArgs e)
        {
            var dlg = new OpenFileDialog();
            dlg.Filter = "IES maps (*.ies)|*.ies";
            // Returns when the dialog is dismissed or the file name is blank.
            if (dlg.ShowDialog(this) != DialogResult.OK || string.IsNullOrWhiteSpace(dlg.FileName))
            {
                return;
            }

            var iesMap = IesLibraryManager.Instance.GeIesFromFile(dlg.FileName);
            IesLibraryManager.Instance.AddCustomMap(iesMap);
            LoadIesLibrary();
        }

        protected override void Dispose(System.Boolean disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing)
            {
                Get.SkinManager.SkinThemeChanged -= SkinManager_SkinThemeChanged;
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_listViewIes = new Priteza.Framework.Skin.Controls.ListViewEx();
            this.m_buttonImport = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_panelBottom = new System.Windows.Forms.Panel();
            this.m_panelImport = new System.Windows.Forms.Panel();
            this.m_panelOk = new System.Windows.Forms.Panel();
            this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_panelBottom.SuspendLayout();
            this.m_panelImport.SuspendLayout();
            this.m_panelOk.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_listViewIes
            // 
            this.m_listViewIes.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_listViewIes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_listViewIes.Location = new System.Drawing.Point(0, 0);
            this.m_listViewIes.Name = "m_listViewIes";
            this.m_listViewIes.Size = new System.Drawing.Size(844, 546);
            this.m_listViewIes.TabIndex = 6;
            this.m_listViewIes.UseCompatibleStateImageBehavior = false;
            this.m_listViewIes.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnListViewItemDoubleClick);
            // 
            // m_buttonImport
            // 
            this.m_buttonImport.AdvancedMode = false;
            this.m_buttonImport.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonImport.AutoCheck = false;
            this.m_buttonImport.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonImport.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonImport.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonImport.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonImport.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonImport.Checked = false;
            this.m_buttonImport.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonImport.Description = "";
            this.m_buttonImport.DisabledIcon = null;
            this.m_buttonImport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonImport.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonImport.Icon = null;
            this.m_buttonImport.IconMouseDown = null;
            this.m_buttonImport.IconMouseOver = null;
            this.m_buttonImport.IgnoreSkin = false;
            this.m_buttonImport.Location = new System.Drawing.Point(12, 8);
            this.m_buttonImport.Name = "m_buttonImport";
            this.m_buttonImport.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonImport.ShowDialogIndicator = false;
            this.m_buttonImport.ShowSettingsIndicator = false;
            this.m_buttonImport.Size = new System.Drawing.Size(72, 72);
            this.m_buttonImport.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonImport.TabIndex = 7;
            this.m_buttonImport.Text = "Import";
            this.m_buttonImport.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonImport.TextAntiAlias = false;
            this.m_buttonImport.TextOffset = 0;
            this.m_buttonImport.UseVisualStyleBackColor = false;
            this.m_buttonImport.Click += new System.EventHandler(this.OnImportClick);
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Controls.Add(this.m_panelImport);
            this.m_panelBottom.Controls.Add(this.m_panelOk);
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 546);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.Size = new System.Drawing.Size(844, 84);
            this.m_panelBottom.TabIndex = 8;
            // 
            // m_panelImport
            // 
            this.m_panelImport.BackColor = System.Drawing.Color.Transparent;
            this.m_panelImport.Controls.Add(this.m_buttonImport);
            this.m_panelImport.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_panelImport.Location = new System.Drawing.Point(0, 0);
            this.m_panelImport.Name = "m_panelImport";
            this.m_panelImport.Size = new System.Drawing.Size(145, 84);
            this.m_panelImport.TabIndex = 10;
            // 
            // m_panelOk
            // 
            this.m_panelOk.BackColor = System.Drawing.Color.Transparent;
            this.m_panelOk.Controls.Add(this.m_buttonCancel);
            this.m_panelOk.Controls.Add(this.m_buttonOk);
            this.m_panelOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_panelOk.Location = new System.Drawing.Point(644, 0);
            this.m_panelOk.Name = "m_panelOk";
            this.m_panelOk.Size = new System.Drawing.Size(200, 84);
            this.m_panelOk.TabIndex = 9;
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.AdvancedMode = false;
            this.m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonCancel.AutoCheck = false;
            this.m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCancel.Checked = false;
            this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.Description = "";
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.DisabledIcon = null;
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonCancel.Icon = null;
            this.m_buttonCancel.IconMouseDown = null;
            this.m_buttonCancel.IconMouseOver = null;
            this.m_buttonCancel.IgnoreSkin = false;
            this.m_buttonCancel.Location = new System.Drawing.Point(38, 8);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(72, 72);
            this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonCancel.TabIndex = 9;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextAntiAlias = false;
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.UseVisualStyleBackColor = false;
            // 
            // m_buttonOk
            // 
            this.m_buttonOk.AdvancedMode = false;
            this.m_buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonOk.AutoCheck = false;
            this.m_buttonOk.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonOk.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonOk.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonOk.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonOk.Checked = false;
            this.m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOk.Description = "";
            this.m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonOk.DisabledIcon = null;
            this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonOk.Icon = null;
            this.m_buttonOk.IconMouseDown = null;
            this.m_buttonOk.IconMouseOver = null;
            this.m_buttonOk.IgnoreSkin = false;
            this.m_buttonOk.Location = new System.Drawing.Point(116, 8);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOk.ShowDialogIndicator = false;
            this.m_buttonOk.ShowSettingsIndicator = false;
            this.m_buttonOk.Size = new System.Drawing.Size(72, 72);
            this.m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonOk.TabIndex = 8;
            this.m_buttonOk.Text = "OK";
            this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOk.TextAntiAlias = false;
            this.m_buttonOk.TextOffset = 0;
            this.m_buttonOk.UseVisualStyleBackColor = false;
            this.m_buttonOk.Click += new System.EventHandler(this.OnOkClick);
            // 
            // IesLibraryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(844, 715);
            this.Controls.Add(this.m_listViewIes);
            this.Controls.Add(this.m_panelBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MinimumSize = new System.Drawing.Size(350, 400);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Name = "IesLibraryForm";
            this.Text = "IES Profiles Library";
            this.m_panelBottom.ResumeLayout(false);
            this.m_panelImport.ResumeLayout(false);
            this.m_panelOk.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
