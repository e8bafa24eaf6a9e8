/*
 * A tool window that shows a database tree beside a basket browser; selecting a tree node wraps
 * the database or series and hands it to the basket browser. Closing the window or minimizing the
 * application only hides it. Each time it becomes visible it refills the tree, applies the
 * database type chosen through ApplyCategoryType and selects the brand stored by
 * SetPendingSelection. The basket browser is created on demand by the BasketBrowser property and
 * placed in the main panel on load.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Priteza.MiroTo;
using Priteza.MiroTo.BasketBrowser;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework;
using Priteza.Framework.Util;
using Priteza.ElneNo;
using ModuleProperties = Priteza.ElneNo.ModuleProperties;

namespace SanitaryBrowser
{
    public class ObjectSideBrowserForm : Form
    {
        /// <summary>
        /// Never cleared after use, so the same brand is selected again on every show until it is
        /// replaced.
        /// </summary>
        private string pendingBrandName;
        private BasketBrowserControl basketBrowserControl;
        /// <summary>
        /// Starts as SaniCataloge and is pushed to the basket browser on each show.
        /// </summary>
        private Priteza.Datamodel.Priteza.Datamodel.Database.DatabaseTypes databaseType;
        private IContainer components;
        private Panel leftPanel;
        private DatabaseTreeView databaseTreeView;
        private Splitter leftSplitter;
        private Panel mainPanel;

        public ObjectSideBrowserForm()
        {
            this.InitializeComponent();
            this.databaseType = DatabaseTypes.SaniCataloge;
            Priteza.Framework.Get.UIManager.ApplicationMinimized += this.OnApplicationMinimized;
        }
        private void OnApplicationMinimized(object sender, EventArgs e) => this.Hide();

        protected override void OnClosing(CancelEventArgs e)
        {
            // Cancelling and hiding keeps the instance and its state for the next show.
            e.Cancel = true;
            base.OnClosing(e);
            this.Hide();
        }

        private void OnDatabaseTreeAfterSelect(object sender, TreeViewEventArgs e)
        {
            using (new Priteza.Framework.Util.WaitCursor())
            {
                ISanitaryDatabase selectedDatabase = this.databaseTreeView.SelectedDatabase;
                // Always uses sanitary wrappers; this form has no kitchen or IDM filter branch.
                IDBCommonProperties databaseBrand = this.databaseTreeView.SelectedSeries == null ? (IDBCommonProperties)new SanitaryDatabaseBrand(selectedDatabase) : (IDBCommonProperties)new SanitaryDatabaseSeries(this.databaseTreeView.SelectedSeries, false);
                this.BasketBrowser.SetSelectedDatabaseItem(databaseBrand);
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The size is saved only while visible, so designer sizing and resizes of a hidden
            // form do not overwrite the stored size.
            if (!this.Visible)
                return;
            ModuleProperties.Instance.ObjectSideBrowserFormSize = this.Size;
        }

        protected override void OnLocationChanged(EventArgs e) => base.OnLocationChanged(e);

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!this.Visible)
                return;
            // The tree is refilled and the database type applied before the pending brand is
            // selected.
            this.databaseTreeView.FillDatabases(true);
            this.BasketBrowser.DatabaseTypesChanged(this.databaseType, true);
            this.BasketBrowser.ShowSelectedBrand();
            if (string.IsNullOrEmpty(this.pendingBrandName))
                return;
            this.databaseTreeView.SelectBrandNode(this.pendingBrandName);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.ApplySkin();
            Priteza.Framework.Get.SkinManager.SkinThemeChanged += this.OnSkinThemeChanged;
            // The basket browser joins the form only here, though the property can create it
            // earlier.
            this.mainPanel.SuspendLayout();
            this.BasketBrowser.BackColor = Priteza.Framework.Skin.ColorSchema.PanelBackgroundColor;
            this.BasketBrowser.Dock = DockStyle.Fill;
            this.BasketBrowser.Location = new Point(0, 0);
            this.BasketBrowser.Size = new Size(287, 445);
            this.BasketBrowser.TabIndex = 0;
            this.mainPanel.Controls.Add((Control)this.BasketBrowser);
            this.mainPanel.ResumeLayout(false);
            this.BasketBrowser.SetBasketBrowserInForm(true);
        }

        private void OnSkinThemeChanged(object sender, EventArgs e) => this.ApplySkin();

        private void ApplySkin() => this.Icon = Priteza.Framework.Get.SkinManager.GetIconById("MainApp.ico", 32);

        public BasketBrowserControl BasketBrowser
        {
            get
            {
                // The control is created on first access and configured the same way every time.
                if (this.basketBrowserControl == null)
                {
                    this.basketBrowserControl = new BasketBrowserControl(true);
                    this.basketBrowserControl.AutoScaleDimensions = new SizeF(96f, 96f);
                    this.basketBrowserControl.AutoScaleMode = AutoScaleMode.Dpi;
                    this.basketBrowserControl.Name = "m_basketBrowserControl";
                    this.basketBrowserControl.LightBrowserMode = true;
                }
                return this.basketBrowserControl;
            }
        }

        internal SanitaryCollection GetSelectedSanitaryCollection()
        {
            List<IDatabaseObject> selectedItems = this.BasketBrowser.GetSelectedItems();
            SanitaryCollection sanitaryCollection = new SanitaryCollection();
            foreach (IDatabaseObject databaseObject in selectedItems)
            {
                if (databaseObject is ISanitaryDatabaseObject databaseObject1)
                    sanitaryCollection.Add(databaseObject1.SanitaryObject);
            }
            return sanitaryCollection;
        }

        /// <summary>
        /// Kitchens and Furnitures both map to SaniCataloge. Any other value leaves the type
        /// unchanged, and the choice takes effect on the next show.
        /// </summary>
        internal void ApplyCategoryType(SanitaryCategoryTypes categoryType)
        {
            if (categoryType == SanitaryCategoryTypes.SaniKitchens)
                this.databaseType = DatabaseTypes.SaniCataloge;
            if (categoryType == SanitaryCategoryTypes.SaniFixtures)
                this.databaseType = DatabaseTypes.Perspective;
            if (categoryType == SanitaryCategoryTypes.SaniFittings)
                this.databaseType = DatabaseTypes.SaniOpticio;
            if (categoryType == SanitaryCategoryTypes.SaniFurnitures)
                this.databaseType = DatabaseTypes.SaniCataloge;
        }

        internal void SetPendingSelection(string brandName) => this.pendingBrandName = brandName;

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a 300-pixel tree panel, a 3-pixel splitter and the main panel. The
        /// window is topmost, kept out of the taskbar and manually positioned, with no minimize or
        /// maximize box.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = (IContainer)new Container();
            this.leftPanel = new Panel();
            this.leftSplitter = new Splitter();
            this.mainPanel = new Panel();
            this.databaseTreeView = new DatabaseTreeView();
            this.leftPanel.SuspendLayout();
            this.mainPanel.SuspendLayout();
            this.SuspendLayout();
            this.leftPanel.Controls.Add((Control)this.databaseTreeView);
            this.leftPanel.Dock = DockStyle.Left;
            this.leftPanel.Location = new Point(0, 0);
            this.leftPanel.Name = "m_panelLeft";
            this.leftPanel.Size = new Size(300, 990);
            this.leftPanel.TabIndex = 0;
            this.leftSplitter.Location = new Point(300, 0);
            this.leftSplitter.Name = "m_splitterLeft";
            this.leftSplitter.Size = new Size(3, 990);
            this.leftSplitter.TabIndex = 1;
            this.leftSplitter.TabStop = false;
            this.mainPanel.Dock = DockStyle.Fill;
            this.mainPanel.Location = new Point(303, 0);
            this.mainPanel.Name = "m_panelMain";
            this.mainPanel.Size = new Size(497, 990);
            this.mainPanel.TabIndex = 2;
            this.databaseTreeView.Dock = DockStyle.Fill;
            this.databaseTreeView.Font = new Font("Microsoft Sans Serif", 7.616983f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.databaseTreeView.FullRowSelect = true;
            this.databaseTreeView.HideSelection = false;
            this.databaseTreeView.IntergartionToolHighlightMode = true;
            this.databaseTreeView.ImageIndex = 0;
            this.databaseTreeView.Location = new Point(0, 0);
            this.databaseTreeView.Name = "m_databaseTreeView";
            this.databaseTreeView.SelectedImageIndex = 0;
            this.databaseTreeView.Size = new Size(300, 990);
            this.databaseTreeView.SkipDrametroDatabase = false;
            this.databaseTreeView.TabIndex = 3;
            this.databaseTreeView.AfterSelect += new TreeViewEventHandler(this.OnDatabaseTreeAfterSelect);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add((Control)this.mainPanel);
            this.Controls.Add((Control)this.leftSplitter);
            this.Controls.Add((Control)this.leftPanel);
            this.ClientSize = new Size(800, 990);
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ObjectSideBrowserForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Object Browser";
            this.TopMost = true;
            this.leftPanel.ResumeLayout(false);
            this.mainPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
