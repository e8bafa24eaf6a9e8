/*
 * Shows a two-tab navigator (a database tree and a favorites tree) beside a basket browser that
 * lists the objects for the selected node. Selecting a node, or switching tabs, goes through
 * ShowSelectedDatabaseItem or ShowSelectedFavoritesItem. Each wraps the selection in a brand or
 * series object and hands it to the basket browser. The constructor does not create the basket
 * browser, so InitializeBasketBrowser must run before any selection, menu or getter code, since
 * all of it dereferences basketBrowserControl. Copy and Properties clicks and basket selection
 * changes turn the selected database objects into ISanitary values and raise the matching public
 * event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Priteza.MiroTo.BasketBrowser;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Datamodel.Sani;
using Priteza.Framework;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls.AdvancedMenu;
using Priteza.Datamodel.Priteza.Datamodel;

namespace SanitaryBrowser
{
    public class LightObjectBrowserControl : UserControl
    {
        /// <summary>
        /// Static, so one menu and its two items are shared by every instance; each
        /// CreateContextMenu call replaces them.
        /// </summary>
        private static ContextMenuStrip contextMenu;
        private static ToolStripMenuItem propertiesMenuItem;
        private static ToolStripMenuItem copyMenuItem;
        private BasketBrowserControl basketBrowserControl;
        /// <summary>
        /// Built on first read of FavoritesDatabase and cached afterwards.
        /// </summary>
        private SaniDatabase favoritesDatabase;
        private IContainer components;
        private Panel leftPanel;
        private DatabaseTreeView databaseTreeView;
        private Splitter leftSplitter;
        private Panel mainPanel;
        internal Priteza.Framework.Skin.Controls.AdvancedTabControl navigatorTabs;
        internal TabPage databaseTab;
        private TabPage favoritesTab;
        private SanitaryBrandTreeView favoritesTreeView;

        public LightObjectBrowserControl()
        {
            this.InitializeComponent();
            Priteza.Framework.Get.SkinManager.SkinThemeChanged += this.OnSkinThemeChanged;
            // Replaces the designer captions with localized strings, and runs again whenever an
            // edition loads.
            this.UpdateTexts();
            Priteza.Framework.Get.EditionManager.EditionLoadedEvent += this.OnEditionLoaded;
        }

        private void OnSkinThemeChanged(object sender, EventArgs e) => this.ApplySkin();

        private void OnEditionLoaded() => this.UpdateTexts();

        private void UpdateTexts()
        {
            this.databaseTab.Text = Priteza.Framework.FrameworkStrings.DATABASE;
            this.favoritesTab.Text = Priteza.Framework.FrameworkStrings.FAVORITES;
        }

        private void ApplySkin()
        {
            // Skin changes can arrive before CreateContextMenu has built the static menu, so there
            // is nothing to restyle until then.
            if (LightObjectBrowserControl.contextMenu == null)
                return;
            // The icons are fetched again from the skin manager, so a theme change swaps the menu
            // images.
            LightObjectBrowserControl.copyMenuItem.Image = (Image)Priteza.Framework.Get.SkinManager.GetIconById("\\Menu\\copy.ico", 32).ToBitmap();
            LightObjectBrowserControl.propertiesMenuItem.Image = (Image)Priteza.Framework.Get.SkinManager.GetIconById("\\Menu\\properties.ico", 32).ToBitmap();
            ContextMenuRenderer.SetContextMenuStyle(LightObjectBrowserControl.contextMenu);
        }

        private void OnDatabaseTreeAfterSelect(object sender, TreeViewEventArgs e)
        {
            // A selection in the tree of the hidden tab is ignored; OnNavigatorTabChanged shows
            // that selection once its tab becomes active.
            if ((object)this.navigatorTabs.SelectedTab != (object)this.databaseTab)
                return;
            this.ShowSelectedDatabaseItem();
        }

        private void ShowSelectedDatabaseItem()
        {
            // The wait cursor stays for the whole block, including the early return.
            using (new Priteza.Framework.Util.WaitCursor())
            {
                // An IDM filter takes precedence over the database and series selection, and its
                // series is always wrapped as a kitchen series.
                if (this.databaseTreeView.SelectedIDMFilter != null)
                {
                    this.basketBrowserControl.SetIDMObjectFilter(this.databaseTreeView.SelectedIDMFilter, (IDatabaseSeries)new KitchenDatabaseSeries(this.databaseTreeView.SelectedSeries));
                }
                else
                {
                    // With no IDM filter and no selected database there is nothing to show.
                    ISanitaryDatabase selectedDatabase = this.databaseTreeView.SelectedDatabase;
                    if (selectedDatabase == null)
                        return;
                    // Kitchen databases get Kitchen* wrappers and all others Sanitary*. With no
                    // series selected the whole brand is shown; e.g. a kitchen database with a
                    // series selected yields a KitchenDatabaseSeries.
                    bool isKitchen = selectedDatabase.DatabaseType == SanitaryDatabaseTypes.Kitchen;
                    IDBCommonProperties orAddPrefab;
                    if (this.databaseTreeView.SelectedSeries == null)
                    {
                        orAddPrefab = isKitchen ? (IDBCommonProperties)new KitchenDatabaseBrand(selectedDatabase) : (IDBCommonProperties)new SanitaryDatabaseBrand(selectedDatabase);
                    }
                    else
                        orAddPrefab = isKitchen ? (IDBCommonProperties)new KitchenDatabaseSeries(this.databaseTreeView.SelectedSeries) : (IDBCommonProperties)new SanitaryDatabaseSeries(this.databaseTreeView.SelectedSeries, false);
                    this.basketBrowserControl.SetSelectedDatabaseItem(orAddPrefab);
                }
            }
        }

        /// <summary>
        /// Must be called once after construction. It creates the basket browser, places it in
        /// mainPanel, styles the trees, builds the context menu and finally skins the control tree.
        /// </summary>
        public void InitializeBasketBrowser()
        {
            this.basketBrowserControl = new BasketBrowserControl(true);
            this.basketBrowserControl.AutoScaleDimensions = new SizeF(96f, 96f);
            this.basketBrowserControl.AutoScaleMode = AutoScaleMode.Dpi;
            this.basketBrowserControl.Name = "m_basketBrowserControl";
            this.basketBrowserControl.LightBrowserMode = true;
            this.basketBrowserControl.BackColor = ColorSchema.PanelBackgroundColor;
            this.basketBrowserControl.Dock = DockStyle.Fill;
            this.basketBrowserControl.Location = new Point(0, 0);
            this.basketBrowserControl.Size = this.mainPanel.Size;
            this.basketBrowserControl.TabIndex = 0;
            // This subscription is what makes SelectedItemChanged fire.
            this.basketBrowserControl.SelectedIndexChanged += new EventHandler(this.OnBasketSelectedIndexChanged);
            this.basketBrowserControl.SetCountObjectToShowPerPage(100);
            this.mainPanel.Controls.Add((Control)this.basketBrowserControl);
            this.basketBrowserControl.SetBasketBrowserInForm(true);
            this.basketBrowserControl.InitControlIfNeed();
            this.databaseTreeView.DisableImages();
            this.favoritesTreeView.DisableIcons();
            // Both trees get a 10-point regular font from the database tree's font family,
            // replacing the bold designer fonts.
            this.databaseTreeView.Font = new Font(this.databaseTreeView.Font.FontFamily, 10f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.favoritesTreeView.Font = new Font(this.databaseTreeView.Font.FontFamily, 10f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            // At any DPI other than 96, the 300x32 tab size from the designer is rescaled.
            if (this.DeviceDpi != 96)
                this.navigatorTabs.ItemSize = Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(new Size(300, 32));
            // The menu must exist before it is passed to the basket browser; CreateContextMenu
            // also applies the skin to it.
            this.CreateContextMenu();
            this.basketBrowserControl.SetContextMenu(LightObjectBrowserControl.contextMenu);
            // Runs last, after the basket browser has been added to mainPanel, so the skin pass
            // covers it.
            Priteza.Framework.Get.SkinManager.Skin.ProcessControlHirerarchy((Control)this, new List<Type>());
        }

        private void CreateContextMenu()
        {
            // Overwrites the shared static menu, and the new items' Click handlers point at this
            // instance.
            LightObjectBrowserControl.contextMenu = new ContextMenuStrip();
            LightObjectBrowserControl.contextMenu.AutoSize = true;
            LightObjectBrowserControl.contextMenu.Name = "m_contextMenu";
            LightObjectBrowserControl.contextMenu.Size = new Size(180, 160);
            LightObjectBrowserControl.contextMenu.AccessibleDescription = "LightObjectBrowserControl";
            LightObjectBrowserControl.copyMenuItem = (ToolStripMenuItem)new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            LightObjectBrowserControl.copyMenuItem.Name = "m_menuItemCopy";
            LightObjectBrowserControl.copyMenuItem.Size = new Size(170, 32);
            LightObjectBrowserControl.copyMenuItem.Text = Priteza.Framework.FrameworkStrings.COPY;
            LightObjectBrowserControl.copyMenuItem.Click += new EventHandler(this.OnCopyClick);
            LightObjectBrowserControl.propertiesMenuItem = (ToolStripMenuItem)new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            LightObjectBrowserControl.propertiesMenuItem.Name = "m_menuItemProperties";
            LightObjectBrowserControl.propertiesMenuItem.Size = new Size(170, 32);
            LightObjectBrowserControl.propertiesMenuItem.Text = Priteza.Framework.FrameworkStrings.PROPERTIES;
            LightObjectBrowserControl.propertiesMenuItem.Click += new EventHandler(this.OnPropertiesClick);
            LightObjectBrowserControl.contextMenu.Items.Add((ToolStripItem)LightObjectBrowserControl.copyMenuItem);
            LightObjectBrowserControl.contextMenu.Items.Add((ToolStripItem)LightObjectBrowserControl.propertiesMenuItem);
            this.ApplySkin();
        }

        public event LightObjectBrowserControl.CopySaniObjectsHandler CopySaniObjects;

        private void OnCopyClick(object sender, EventArgs e)
        {
            List<IDatabaseObject> selectedItems = this.basketBrowserControl.GetSelectedItems();
            // A null selection raises nothing, while an empty selection still raises the event
            // with an empty list.
            if (selectedItems == null)
                return;
            List<ISanitary> sanitarySet = new List<ISanitary>();
            foreach (IDatabaseObject databaseObject in selectedItems)
            {
                // Items that are not ISanitaryDatabaseObject are skipped, so the list can be
                // shorter than the selection.
                if (databaseObject is ISanitaryDatabaseObject databaseObject1)
                    sanitarySet.Add(databaseObject1.SanitaryObject);
            }
            this.CopySaniObjects?.Invoke(sanitarySet);
        }

        public event LightObjectBrowserControl.ShowObjectPropertiesHandler ShowObjectProperties;

        private void OnPropertiesClick(object sender, EventArgs e)
        {
            List<IDatabaseObject> selectedItems = this.basketBrowserControl.GetSelectedItems();
            ISanitary sanitaryObject = (ISanitary)null;
            // Only the first selected item counts, and the event fires only when it is a sanitary
            // object.
            if (selectedItems != null && selectedItems.Count > 0 && selectedItems[0] is ISanitaryDatabaseObject databaseObject)
                sanitaryObject = databaseObject.SanitaryObject;
            if (sanitaryObject == null)
                return;
            this.ShowObjectProperties?.Invoke(sanitaryObject);
        }

        public event LightObjectBrowserControl.SelectedItemChangedHandler SelectedItemChanged;

        private void OnBasketSelectedIndexChanged(object sender, EventArgs e)
        {
            List<IDatabaseObject> selectedItems = this.basketBrowserControl.GetSelectedItems();
            ISanitary sanitaryObject = (ISanitary)null;
            if (selectedItems != null && selectedItems.Count > 0 && selectedItems[0] is ISanitaryDatabaseObject databaseObject)
                sanitaryObject = databaseObject.SanitaryObject;
            // Unlike Properties, this fires with null when nothing, or a non-sanitary item, is
            // first in the selection, so subscribers also see deselection.
            this.SelectedItemChanged?.Invoke(sanitaryObject);
        }

        internal SanitaryCollection GetSelectedSanitaryCollection()
        {
            List<IDatabaseObject> selectedItems = this.basketBrowserControl.GetSelectedItems();
            SanitaryCollection sanitaryCollection = new SanitaryCollection();
            // Returns an empty collection, not null, when the basket browser reports no selection.
            if (selectedItems == null)
                return sanitaryCollection;
            foreach (IDatabaseObject databaseObject in selectedItems)
            {
                if (databaseObject is ISanitaryDatabaseObject databaseObject1)
                    sanitaryCollection.Add(databaseObject1.SanitaryObject);
            }
            return sanitaryCollection;
        }

        /// <summary>
        /// Switches the basket browser's database type only when the phase is Kitchen or Catalog
        /// and the type differs; other phases keep the current type. It then refills both trees and
        /// filters the database tree by phase.
        /// </summary>
        internal void ApplyDatabaseSelection(Phase phase, string brandName)
        {
            if (phase == Phase.Kitchen && this.basketBrowserControl.LightBrowserDBType != DatabaseTypes.SaniKitchen)
            {
                this.basketBrowserControl.LightBrowserDBType = DatabaseTypes.SaniKitchen;
                this.basketBrowserControl.UpdateSelectedDatabaseinfo(DatabaseTypes.SaniKitchen);
            }
            if (phase == Phase.Catalog && this.basketBrowserControl.LightBrowserDBType != DatabaseTypes.SaniCataloge)
            {
                this.basketBrowserControl.LightBrowserDBType = DatabaseTypes.SaniCataloge;
                this.basketBrowserControl.UpdateSelectedDatabaseinfo(DatabaseTypes.SaniCataloge);
            }
            this.databaseTreeView.FillDatabases(true);
            this.favoritesTreeView.RebuildTree();
            this.databaseTreeView.FillByNodeFilter(phase);
            // The brand is selected only when the database tab is active, and only for a non-empty
            // name.
            if (!string.IsNullOrEmpty(brandName) && (object)this.navigatorTabs.SelectedTab == (object)this.databaseTab)
                this.databaseTreeView.SelectBrandNode(brandName);
        }

        private void OnFavoritesTreeAfterSelect(object sender, TreeViewEventArgs e)
        {
            if ((object)this.navigatorTabs.SelectedTab != (object)this.favoritesTab)
                return;
            this.ShowSelectedFavoritesItem();
        }

        private void ShowSelectedFavoritesItem()
        {
            using (new Priteza.Framework.Util.WaitCursor())
            {
                // A selected series becomes a favorite series. Otherwise a selected brand becomes
                // a favorite brand. With neither, the whole favorites database is wrapped as a
                // SanitaryDatabaseBrand.
                IDBCommonProperties commonProperties = this.favoritesTreeView.SelectedSeries == null ? (this.favoritesTreeView.SelectedBrand == null ? (IDBCommonProperties)new SanitaryDatabaseBrand((ISanitaryDatabase)this.FavoritesDatabase) : (IDBCommonProperties)new Priteza.Framework.DB.Managers.Favorites.FavoriteSanitaryDatabaseBrand(this.favoritesTreeView.SelectedBrand)) : (IDBCommonProperties)new Priteza.Framework.DB.Managers.Favorites.FavoriteSanitaryDatabaseSeries(this.favoritesTreeView.SelectedSeries);
                this.basketBrowserControl.SetSelectedDatabaseItem(commonProperties);
            }
        }

        public SaniDatabase FavoritesDatabase
        {
            get
            {
                // Created once with the id "favorites_id", the localized favorites name as both
                // names, an empty Version and today's dates. Because it is cached, later text
                // changes do not rename it.
                if (this.favoritesDatabase == null)
                {
                    string favorites = Priteza.Framework.FrameworkStrings.FAVORITES;
                    SaniDBInfo dbInfo = new SaniDBInfo("favorites_id", favorites, favorites, false, new Version(), DateTime.Today, DateTime.Today, string.Empty, string.Empty, string.Empty);
                    this.favoritesDatabase = new SaniDatabase(dbInfo);
                }
                return this.favoritesDatabase;
            }
        }

        /// <summary>
        /// At most one of the two checks matches, so only the newly active tab's selection is
        /// shown.
        /// </summary>
        private void OnNavigatorTabChanged(object sender, EventArgs e)
        {
            if ((object)this.navigatorTabs.SelectedTab == (object)this.favoritesTab)
                this.ShowSelectedFavoritesItem();
            if ((object)this.navigatorTabs.SelectedTab != (object)this.databaseTab)
                return;
            this.ShowSelectedDatabaseItem();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a 300-pixel left panel holding the tabs, a 4-pixel splitter and a main
        /// panel that fills the rest. The left panel is added last, so it docks first.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = (IContainer)new Container();
            this.leftPanel = new Panel();
            this.navigatorTabs = new Priteza.Framework.Skin.Controls.AdvancedTabControl();
            this.databaseTab = new TabPage();
            this.favoritesTab = new TabPage();
            this.leftSplitter = new Splitter();
            this.mainPanel = new Panel();
            this.favoritesTreeView = new SanitaryBrandTreeView();
            this.databaseTreeView = new DatabaseTreeView();
            this.navigatorTabs.SuspendLayout();
            this.databaseTab.SuspendLayout();
            this.favoritesTab.SuspendLayout();
            this.leftPanel.SuspendLayout();
            this.mainPanel.SuspendLayout();
            this.SuspendLayout();
            this.leftPanel.Controls.Add((Control)this.navigatorTabs);
            this.leftPanel.Dock = DockStyle.Left;
            this.leftPanel.Location = new Point(0, 0);
            this.leftPanel.Name = "m_panelLeft";
            this.leftPanel.Size = new Size(300, 990);
            this.leftPanel.TabIndex = 0;
            this.navigatorTabs.BackColorGradient = Color.White;
            this.navigatorTabs.BackColorGradientSelected = Color.White;
            this.navigatorTabs.BoldFont = false;
            this.navigatorTabs.Controls.Add((Control)this.databaseTab);
            this.navigatorTabs.Controls.Add((Control)this.favoritesTab);
            this.navigatorTabs.Dock = DockStyle.Fill;
            this.navigatorTabs.DrawMode = TabDrawMode.OwnerDrawFixed;
            this.navigatorTabs.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this.navigatorTabs.ForeColorGradientSelected = Color.FromArgb(180, 180, 180);
            this.navigatorTabs.HotTrack = true;
            this.navigatorTabs.ItemSize = new Size(300, 32);
            this.navigatorTabs.Location = new Point(0, 0);
            this.navigatorTabs.Multiline = true;
            this.navigatorTabs.Name = "m_tabControlNavigator";
            this.navigatorTabs.Padding = new Point(120, 3);
            this.navigatorTabs.SelectedIndex = 0;
            this.navigatorTabs.Size = new Size(304, 363);
            this.navigatorTabs.SizeMode = TabSizeMode.FillToRight;
            this.navigatorTabs.Style = Priteza.Framework.Skin.Controls.AdvancedTabControlStyle.Default;
            this.navigatorTabs.TabIndex = 0;
            this.navigatorTabs.SelectedIndexChanged += new EventHandler(this.OnNavigatorTabChanged);
            this.databaseTab.Controls.Add((Control)this.databaseTreeView);
            this.databaseTab.Location = new Point(4, 100);
            this.databaseTab.Name = "m_tabPageDatabase";
            this.databaseTab.Size = new Size(296, 259);
            this.databaseTab.TabIndex = 0;
            this.databaseTab.Text = "Database";
            this.favoritesTab.Controls.Add((Control)this.favoritesTreeView);
            this.favoritesTab.Location = new Point(4, 100);
            this.favoritesTab.Name = "m_tabPageFavorites";
            this.favoritesTab.Size = new Size(296, 259);
            this.favoritesTab.TabIndex = 1;
            this.favoritesTab.Text = "Favorites";
            this.favoritesTab.Visible = false;
            this.favoritesTreeView.BorderStyle = BorderStyle.None;
            this.favoritesTreeView.Dock = DockStyle.Fill;
            this.favoritesTreeView.Font = new Font("Microsoft Sans Serif", 7.9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.favoritesTreeView.FullRowSelect = true;
            this.favoritesTreeView.HideSelection = false;
            this.favoritesTreeView.ImageIndex = 0;
            this.favoritesTreeView.Location = new Point(0, 0);
            this.favoritesTreeView.Name = "m_favoritesTreeView";
            this.favoritesTreeView.SelectedImageIndex = 0;
            this.favoritesTreeView.Size = new Size(296, 250);
            this.favoritesTreeView.TabIndex = 0;
            this.favoritesTreeView.AfterSelect += new TreeViewEventHandler(this.OnFavoritesTreeAfterSelect);
            this.leftSplitter.Location = new Point(300, 0);
            this.leftSplitter.Name = "m_splitterLeft";
            this.leftSplitter.Size = new Size(4, 990);
            this.leftSplitter.TabIndex = 1;
            this.leftSplitter.TabStop = false;
            this.mainPanel.Dock = DockStyle.Fill;
            this.mainPanel.Location = new Point(304, 0);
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
            this.Controls.Add((Control)this.mainPanel);
            this.Controls.Add((Control)this.leftSplitter);
            this.Controls.Add((Control)this.leftPanel);
            this.Name = "LightObjectBrowserControl";
            this.navigatorTabs.ResumeLayout(false);
            this.databaseTab.ResumeLayout(false);
            this.favoritesTab.ResumeLayout(false);
            this.mainPanel.ResumeLayout(false);
            this.leftPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public delegate void CopySaniObjectsHandler(List<ISanitary> sanitary);

        public delegate void ShowObjectPropertiesHandler(ISanitary sanitary);

        /// <summary>
        /// The item is null when the first selected object is missing or not sanitary.
        /// </summary>
        public delegate void SelectedItemChangedHandler(ISanitary item);
    }
}
