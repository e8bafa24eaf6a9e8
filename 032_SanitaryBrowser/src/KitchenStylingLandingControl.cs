/*
 * Shows a database's saved kitchen stylings as a clickable image grid: a WPF landing control
 * inside a WinForms element host. RefreshItems turns plain and linked stylings into list items and
 * hands them to the grid, creating the grid first when the host is empty. The zoom buttons empty
 * the host and rerun RefreshItems on the stored database with one, two or three columns. Grid
 * clicks leave through ClickItem.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Variation;
using Priteza.Framework.Sanitary.IDM.Variation;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;
using WPFControls.LandingControl;

namespace SanitaryBrowser
{
    public class KitchenStylingLandingControl : UserControl
    {
        #region Field
        /// <summary>
        /// Per instance, so each panel keeps the last grid it created; RefreshItems fills
        /// whichever grid this field points to.
        /// </summary>
        SeriesLandingControl s_landingControl;
        /// <summary>
        /// Last database passed to RefreshItems; the zoom handlers reuse it, so they expect
        /// RefreshItems to have run at least once.
        /// </summary>
        IDMDatabaseInfo m_databaseInfo;

        #endregion Field
        #region Public Event
        /// <summary>
        /// Raised with this control as sender and the clicked grid item, whose Tag holds the
        /// styling object the item was built from.
        /// </summary>
        public event EventHandler<object> ClickItem;

        #endregion Public Event

        #region Constructor
        public KitchenStylingLandingControl()
        {
            InitializeComponent();
        }
        #endregion Constructor

        #region Method
        /// <summary>
        /// Each call creates a fresh grid and replaces this instance's field, and the new grid raises
        /// clicks through this instance's ClickItem.
        /// </summary>
        public SeriesLandingControl CreateLandingControl(int columnCount = 3)
        {
            s_landingControl = new SeriesLandingControl();
            s_landingControl.HighlightSelectedItem = true;
            s_landingControl.ItemClick += OnItemClick;
            if (columnCount == 1)
            {
                s_landingControl.SetOneImageColumnStyle();
            }
            s_landingControl.SetColumnCount(columnCount);
            return s_landingControl;
        }

        /// <summary>
        /// Returns the folder's .jpg files ordered by last access time, most recently accessed
        /// first; a missing folder yields an empty array instead of an exception.
        /// </summary>
        public static FileInfo[] GetJpgFilesNewestFirst(string folder)
        {
            DirectoryInfo directory = new DirectoryInfo(folder);
            if (!directory.Exists)
            {
                return new FileInfo[0];
            }

            return directory.GetFiles("*.jpg").ToList().OrderByDescending(file => file.LastAccessTimeUtc).ToArray();
        }

        /// <summary>
        /// Stores databaseInfo for later zoom changes and builds a grid only when the host holds
        /// none, so columnCount takes effect only on a freshly created grid.
        /// </summary>
        internal void RefreshItems(IDMDatabaseInfo databaseInfo, int columnCount = 3)
        {
            m_databaseInfo = databaseInfo;
            if (m_landingHost.Child == null)
            {
                SeriesLandingControl landingControl = CreateLandingControl(columnCount);
                m_landingHost.Child = (UIElement)landingControl;
            }
            List<SeriesLandingListItem> items = new List<SeriesLandingListItem>();

            foreach (KeyValuePair<string, IDMBrandVariationPropertiesLayers> styling in IDMFavoritesStylesManager.Instance.LoadStylingFromDbFolder(databaseInfo))
            {
                string imagePath = styling.Key;
                // A styling file and its preview image share a path, e.g. x.kstyling becomes
                // x.jpg.
                imagePath = imagePath.Replace(".kstyling", ".jpg");
                string name = styling.Value.Name;
                // A null or empty stored name falls back to the file name without extension, e.g.
                // x.jpg gives x.
                if (string.IsNullOrEmpty(name))
                {
                    name = Path.GetFileNameWithoutExtension(imagePath);
                }
                StylingListItem item = new StylingListItem(name, imagePath);
                item.Tag = styling.Value;
                items.Add(item);
            }
            foreach (KeyValuePair<string, IDMDefaultOptionGroup> linkedStyling in IDMFavoritesStylesManager.Instance.LoadLinkedStylingFromDbFolder(databaseInfo))
            {
                // Linked stylings use their key path as the image path unchanged.
                string linkedPath = linkedStyling.Key;
                string linkedName = linkedStyling.Value.Name;
                if (string.IsNullOrEmpty(linkedName))
                {
                    linkedName = Path.GetFileNameWithoutExtension(linkedPath);
                }
                StylingListItem linkedItem = new StylingListItem(linkedName, linkedPath);
                linkedItem.Tag = linkedStyling.Value;
                items.Add(linkedItem);
            }
            ObservableCollection<SeriesLandingListItem> source = new ObservableCollection<SeriesLandingListItem>(items);
            // If the grid reports it already shows the same source, nothing changes; otherwise it
            // is cleared, its sizes updated and then refilled, in that order.
            if (s_landingControl.IsSameSource(source)) return;
            s_landingControl.ClearItems();
            s_landingControl.UpdateSizeResources(false);
            s_landingControl.SetSource(source, null);
        }

        void OnItemClick(object item)
        {
            ClickItem?.Invoke(this, item);
        }

        private void m_buttonZoom1_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                // Emptying the host makes RefreshItems create a new one-column grid, which also
                // switches to the single-image-column style.
                m_landingHost.Child = null;
                RefreshItems(m_databaseInfo, 1);
            }
        }

        private void m_buttonZoom2_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                // Same rebuild as the other zoom buttons, with two columns.
                m_landingHost.Child = null;
                RefreshItems(m_databaseInfo, 2);
            }
        }

        private void m_buttonZoom3_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                // Same rebuild with three columns, the default count.
                m_landingHost.Child = null;
                RefreshItems(m_databaseInfo, 3);
            }
        }
        #endregion Method
    
        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && containerClassComponents != null)
                containerClassComponents.Dispose();
            base.Dispose(disposing);
        }
        #endregion

        #region Variable declaration
        private IContainer containerClassComponents;
        private System.Windows.Forms.Integration.ElementHost m_landingHost;
        private System.Windows.Forms.Panel m_panelTop;
        private AdvancedButton m_buttonZoom1;
        private AdvancedButton m_buttonZoom2;
        private AdvancedButton m_buttonZoom3;
        #endregion Variable declaration

        /// <summary>
        /// Docks the panel to the top, the buttons to the right and the host over the rest; the
        /// host is added before the panel so the panel takes its strip first.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_landingHost = new System.Windows.Forms.Integration.ElementHost();
            this.m_panelTop = new System.Windows.Forms.Panel();
            this.m_buttonZoom1 = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonZoom2 = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonZoom3 = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_landingHost
            // 
            this.m_landingHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_landingHost.Location = new System.Drawing.Point(0, 41);
            this.m_landingHost.Margin = new System.Windows.Forms.Padding(6);
            this.m_landingHost.Name = "m_landingHost";
            this.m_landingHost.Size = new System.Drawing.Size(984, 896);
            this.m_landingHost.TabIndex = 0;
            this.m_landingHost.Text = "elementHost1";
            this.m_landingHost.Child = null;
            // 
            // m_panelTop
            // 
            this.m_panelTop.Controls.Add(this.m_buttonZoom1);
            this.m_panelTop.Controls.Add(this.m_buttonZoom2);
            this.m_panelTop.Controls.Add(this.m_buttonZoom3);
            this.m_panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelTop.Location = new System.Drawing.Point(0, 0);
            this.m_panelTop.Margin = new System.Windows.Forms.Padding(6);
            this.m_panelTop.Name = "m_panelTop";
            this.m_panelTop.Size = new System.Drawing.Size(984, 41);
            this.m_panelTop.TabIndex = 5;
            // 
            // m_buttonZoom1
            // 
            this.m_buttonZoom1.ActiveTextColor = false;
            this.m_buttonZoom1.AdvancedMode = false;
            this.m_buttonZoom1.AutoCheck = false;
            this.m_buttonZoom1.AutoScaleIcon = false;
            this.m_buttonZoom1.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonZoom1.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonZoom1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonZoom1.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Scene;
            this.m_buttonZoom1.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Scene;
            this.m_buttonZoom1.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonZoom1.Checked = false;
            this.m_buttonZoom1.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonZoom1.Description = "";
            this.m_buttonZoom1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonZoom1.DisabledIcon = null;
            this.m_buttonZoom1.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonZoom1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.875F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_buttonZoom1.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonZoom1.Icon = null;
            this.m_buttonZoom1.IconMouseDown = null;
            this.m_buttonZoom1.IconMouseOver = null;
            this.m_buttonZoom1.Id = null;
            this.m_buttonZoom1.IgnoreSkin = false;
            this.m_buttonZoom1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonZoom1.Location = new System.Drawing.Point(780, 0);
            this.m_buttonZoom1.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonZoom1.Name = "m_buttonZoom1";
            this.m_buttonZoom1.OneLine = false;
            this.m_buttonZoom1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonZoom1.ShowDialogIndicator = false;
            this.m_buttonZoom1.ShowMenuIndicator = false;
            this.m_buttonZoom1.ShowSettingsIndicator = false;
            this.m_buttonZoom1.Size = new System.Drawing.Size(68, 41);
            this.m_buttonZoom1.Style = Priteza.Framework.Skin.Controls.ButtonStyles.ThreeDArt;
            this.m_buttonZoom1.TabIndex = 7;
            this.m_buttonZoom1.Text = "1";
            this.m_buttonZoom1.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonZoom1.TextAntiAlias = false;
            this.m_buttonZoom1.TextOffset = 0;
            this.m_buttonZoom1.UseOverline = false;
            this.m_buttonZoom1.UseRightLine = false;
            this.m_buttonZoom1.UseVisualStyleBackColor = false;
            this.m_buttonZoom1.Click += new System.EventHandler(this.m_buttonZoom1_Click);
            // 
            // m_buttonZoom2
            // 
            this.m_buttonZoom2.ActiveTextColor = false;
            this.m_buttonZoom2.AdvancedMode = false;
            this.m_buttonZoom2.AutoCheck = false;
            this.m_buttonZoom2.AutoScaleIcon = false;
            this.m_buttonZoom2.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonZoom2.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonZoom2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonZoom2.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Scene;
            this.m_buttonZoom2.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Scene;
            this.m_buttonZoom2.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonZoom2.Checked = false;
            this.m_buttonZoom2.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonZoom2.Description = "";
            this.m_buttonZoom2.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonZoom2.DisabledIcon = null;
            this.m_buttonZoom2.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonZoom2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.875F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_buttonZoom2.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonZoom2.Icon = null;
            this.m_buttonZoom2.IconMouseDown = null;
            this.m_buttonZoom2.IconMouseOver = null;
            this.m_buttonZoom2.Id = null;
            this.m_buttonZoom2.IgnoreSkin = false;
            this.m_buttonZoom2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonZoom2.Location = new System.Drawing.Point(848, 0);
            this.m_buttonZoom2.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonZoom2.Name = "m_buttonZoom2";
            this.m_buttonZoom2.OneLine = false;
            this.m_buttonZoom2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonZoom2.ShowDialogIndicator = false;
            this.m_buttonZoom2.ShowMenuIndicator = false;
            this.m_buttonZoom2.ShowSettingsIndicator = false;
            this.m_buttonZoom2.Size = new System.Drawing.Size(68, 41);
            this.m_buttonZoom2.Style = Priteza.Framework.Skin.Controls.ButtonStyles.ThreeDArt;
            this.m_buttonZoom2.TabIndex = 6;
            this.m_buttonZoom2.Text = "2";
            this.m_buttonZoom2.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonZoom2.TextAntiAlias = false;
            this.m_buttonZoom2.TextOffset = 0;
            this.m_buttonZoom2.UseOverline = false;
            this.m_buttonZoom2.UseRightLine = false;
            this.m_buttonZoom2.UseVisualStyleBackColor = false;
            this.m_buttonZoom2.Click += new System.EventHandler(this.m_buttonZoom2_Click);
            // 
            // m_buttonZoom3
            // 
            this.m_buttonZoom3.ActiveTextColor = false;
            this.m_buttonZoom3.AdvancedMode = false;
            this.m_buttonZoom3.AutoCheck = false;
            this.m_buttonZoom3.AutoScaleIcon = false;
            this.m_buttonZoom3.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonZoom3.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonZoom3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonZoom3.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Scene;
            this.m_buttonZoom3.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Scene;
            this.m_buttonZoom3.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonZoom3.Checked = false;
            this.m_buttonZoom3.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonZoom3.Description = "";
            this.m_buttonZoom3.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonZoom3.DisabledIcon = null;
            this.m_buttonZoom3.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonZoom3.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.875F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_buttonZoom3.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonZoom3.Icon = null;
            this.m_buttonZoom3.IconMouseDown = null;
            this.m_buttonZoom3.IconMouseOver = null;
            this.m_buttonZoom3.Id = null;
            this.m_buttonZoom3.IgnoreSkin = false;
            this.m_buttonZoom3.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonZoom3.Location = new System.Drawing.Point(916, 0);
            this.m_buttonZoom3.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonZoom3.Name = "m_buttonZoom3";
            this.m_buttonZoom3.OneLine = false;
            this.m_buttonZoom3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonZoom3.ShowDialogIndicator = false;
            this.m_buttonZoom3.ShowMenuIndicator = false;
            this.m_buttonZoom3.ShowSettingsIndicator = false;
            this.m_buttonZoom3.Size = new System.Drawing.Size(68, 41);
            this.m_buttonZoom3.Style = Priteza.Framework.Skin.Controls.ButtonStyles.ThreeDArt;
            this.m_buttonZoom3.TabIndex = 5;
            this.m_buttonZoom3.Text = "3";
            this.m_buttonZoom3.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonZoom3.TextAntiAlias = false;
            this.m_buttonZoom3.TextOffset = 0;
            this.m_buttonZoom3.UseOverline = false;
            this.m_buttonZoom3.UseRightLine = false;
            this.m_buttonZoom3.UseVisualStyleBackColor = false;
            this.m_buttonZoom3.Click += new System.EventHandler(this.m_buttonZoom3_Click);
            // 
            // IDMKitchenStylingLandingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_landingHost);
            this.Controls.Add(this.m_panelTop);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "IDMKitchenStylingLandingControl";
            this.Size = new System.Drawing.Size(984, 937);
            this.m_panelTop.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
