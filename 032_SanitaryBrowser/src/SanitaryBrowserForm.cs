/*
 * Builds and drives a dialog for browsing sanitary catalogues. The constructor creates the
 * designer controls, rescales tab headers for non-96 DPI, hosts the WPF object sets control, the
 * extended info browser and the IDM tools page, and starts the form transparent; the first show
 * then loads skin, texts, favorites and saved layout. Minimizing hides the form, and CloseBrowser
 * hides rather than disposes, so its state survives between uses. Requests made while hidden
 * (database reloads, a database filter, an object to select) are stored and applied by
 * HandleVisibilityChanged on the next show. Public methods let other code switch tabs, select
 * objects, databases and sets, and add database menu items with enable conditions.
 */
namespace SanitaryBrowser {
#nullable enable
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.IO;
	using System.Windows.Forms;
	using System.Windows.Forms.Integration;
	using WPFControls.LanlaNo.ObjectSets;
	using Priteza.ElneNo;
	using Priteza.Datamodel.Additional.SaniBrowser;
	using Priteza.Datamodel.Architect.GroupObjects;
	using Priteza.Datamodel.Architect.SanitaryObjects;
	using Priteza.Datamodel.Sanitary.Sets;
	using Priteza.Datamodel.Priteza.Datamodel.IDM;
	using Priteza.Framework;
	using Priteza.Framework.Diagnostics;
	using Priteza.Framework.Document;
	using Priteza.Framework.Sanitary;
	using Priteza.Framework.Skin;
	using Priteza.Framework.Skin.Controls.AdvancedMenu;
	using Priteza.Framework.UI;
	using Priteza.Framework.Util;
	using ObjectSet = Priteza.Datamodel.Sanitary.Sets.ObjectSet;

	public partial class SanitaryBrowserForm : PritezaDialog, IGlobalDragDrop {
		#region "Create Form"
		public SanitaryBrowserForm() {
			// The designer controls must exist before the DPI code and the hosted controls below
			// touch them.
			InitializeComponent();
			UpdateOnStart = true;
			OverrideFullScreenMode = true;
			
			if (DeviceDpi != 96) {
				mainTabs.ItemSize = DpiCompensateHelper.CompensateDpi(new Size(200, 40));
				navigatorTabs.ItemSize = DpiCompensateHelper.CompensateDpi(new Size(300, 32));
			}

			// These base handlers confirm or cancel the dialog; OK is also the accept button.
			this.buttonOpen.Click += this.OnOkClick;
			this.buttonCancel.Click += this.OnCancelClick;
			// Starts on the objects tab.
			SelectNavigatorTab(false);
			InitTypesListViewControl();

			Get.SaniSelector.OnChangeCurrentRoomObjectEvent += OnCurrentRoomObjectChanged;
			extendedInfoBrowser.Dock = DockStyle.Fill;
			panelExtendedInfo.Controls.Add(extendedInfoBrowser);
			
			extendedInfoBrowser.ObjectVariationChanged += OnObjectVariationChanged;
			extendedInfoBrowser.ButtonCloseInfoClick += OnCloseInfoClick;
			Get.EditionManager.EditionLoadedEvent += OnEditionLoaded;

			InitIdmToolsControl();
			
			// Fully transparent until the first show reaches HandleVisibilityChanged.
			Opacity = 0;
		}
		#region var

		/// <summary>
		/// Win32 system command message and its minimize command, checked in WndProc.
		/// </summary>
		private const int WM_SYSCOMMAND = 0x112;
		private const int SC_MINIMIZE = 0xF020;

		private ExtendedInfoWebBrowser extendedInfoBrowser;
		private IdmIntegrationToolsControl idmToolsControl;
		private LightObjectBrowserControl? lightObjectBrowser;
		/// <summary>
		/// Hosts the WPF ObjectSetsControl inside the object sets panel.
		/// </summary>
		private ElementHost objectSetsHost;
		/// <summary>
		/// While set, FormResult returns without closing; ShowFavoriteSetOfCategory sets it and
		/// ResetSetFilter clears it.
		/// </summary>
		private bool isFavoriteSetMode;
		/// <summary>
		/// Navigator page saved by ShowFavoriteSetOfCategory for ResetSetFilter to restore.
		/// </summary>
		private TabPage previousNavigatorTab;
		private string currentSearchText;
		private Dictionary<Phase, TreeNode> phaseNodes;
		/// <summary>
		/// Database and subcategory stored by SetDatabaseFilter and applied on the next show.
		/// </summary>
		private ISanitaryDatabase? filterDatabase;

		private SanitarySubCategoryTypes? filterSubCategory;
		/// <summary>
		/// Enable conditions of the items added by AddContextMenuItem, created on first use.
		/// </summary>
		private Dictionary<ToolStripMenuItem, Func<bool>>? menuItemConditions;

		private DateTime? lastReloadTime;
		/// <summary>
		/// Cloned front divisions kept between Copy and Paste Front Division.
		/// </summary>
		private IDMFrontDivisions? copiedFrontDivision;

		/// <summary>
		/// Used to marshal RefreshDatabaseNavigator onto the UI thread.
		/// </summary>
		private delegate void RefreshHandler();

		#endregion

		private void OnEditionLoaded() {
			// Lists and trees that depend on the edition are rebuilt only once the form is
			// initialized; texts are updated in any case.
			if (this.IsInitializeForm) {
				this.objectListView.InitViewModeComboBox();
				this.objectListView.InitSortComboBox();
				this.sanitarySearch.LoadObjectTypesTree();
				this.databaseNavigator.FillGroupItems();
			}

			this.UpdateTexts();
		}

		protected override void WndProc(ref Message m) {
			if (m.Msg == WM_SYSCOMMAND) {
				if (m.WParam.ToInt32() == SC_MINIMIZE) {
					// Minimize is swallowed and the browser hidden instead, so it never appears
					// minimized.
					m.Result = IntPtr.Zero;
					CloseBrowser();
					return;
				}
			}

			base.WndProc(ref m);
		}
		#endregion

		#region "Methods"
		private void UpdateTexts() {
			this.menuItemAddObject.Text = DrametroResourceStrings.ADD_OBJECT;
			this.menuItemAddToBasket.Text = FrameworkStrings.ADD_TO_BASKET;
			this.menuItemAddToFavorites.Text = FrameworkStrings.ADD_TO_FAVORITES;
			this.menuItemCopy.Text = FrameworkStrings.COPY;
			this.menuItemPaste.Text = FrameworkStrings.PASTE;
			this.menuItemDelete.Text = FrameworkStrings.DELETE;
			this.menuItemExportToFile.Text = FrameworkStrings.EXPORT_TO_FILE;
			this.menuItemPublishToPriteZa360.Text = FrameworkStrings.PUBLISH_TO_PRITEZA360;
			this.menuItemProperties.Text = FrameworkStrings.PROPERTIES;
			this.menuItemPrintQrCode.Text = FrameworkStrings.PRINT_QR_CODE;
			this.menuItemPrintQrCodeDb.Text = FrameworkStrings.PRINT_QR_CODE;

			this.menuItemSnapping.Text = FrameworkStrings.ADD_SNAPPING_POINT;
			this.menuItemDatabaseAddObject.Text = DrametroResourceStrings.ADD_OBJECT;
			this.menuItemDatabaseAddSeries.Text = DrametroResourceStrings.ADD_SERIES;
			this.menuItemDatabaseAddSeriesToFavorites.Text = DrametroResourceStrings.ADD_TO_FAVORITES;
			this.menuItemDatabaseGetLastPrices.Text = DrametroResourceStrings.GET_LAST_PRICES;
			this.menuItemCreateSets.Text = FrameworkStrings.CREATE_SETS;
			this.menuItemExportDatabaseToFile.Text = DrametroResourceStrings.EXPORT_TO_FILE;
			this.menuItemImportDatabaseFromFile.Text = DrametroResourceStrings.IMPORT_FROM_FILE;
			this.menuItemDatabaseDeleteSeries.Text = DrametroResourceStrings.DELETE_SERIES;
			this.menuItemDeleteFromFavorites.Text = FrameworkStrings.REMOVE_FROM_FAVORITES;
			this.menuItemDatabasePaste.Text = FrameworkStrings.PASTE;
			this.menuItemPictureGenerator.Text = DrametroResourceStrings.GENERATE_PICTURES;
			this.menuItemGetLatestVersion.Text = DrametroResourceStrings.GET_LATEST_VERSION;
			this.menuItemUninstallDatabase.Text = DrametroResourceStrings.UNINSTALL_DATABASE;
			this.menuItemSynchronizeNetworkDatabase.Text = DrametroResourceStrings.SYNCHRONIZE_DATABASE;
			this.menuItemDatabaseProperties.Text = FrameworkStrings.PROPERTIES;
			this.menuItemCollapseAll.Text = FrameworkStrings.COLLAPSE_ALL;
			
			// Two customer IDs rename the 360 tab and its publish item; if both tests pass, the
			// second wins.
			if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia()) {
				priteZa360Tab.Text = "Brivalia 360";
				menuItemPublishToPriteZa360.Text = FrameworkStrings.PUBLISH_TO_BRIVALIA_PRITEZA360;
			}
			if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsPelvabex()) {
				priteZa360Tab.Text = "Pelvabex 360";
				menuItemPublishToPriteZa360.Text = FrameworkStrings.PUBLISH_TO_PELVABEX_PRITEZA360;
			}
		}
		#region "Methods-Forms"
		/// <summary>
		/// Loads all graphical element in respect to the current skin.
		/// </summary>
		private void UpdateIcons() {
			this.panelPreviewObject.BackColor = ColorSchema.ObjectsPreviewBackColor;
	
			buttonOpen.Icon = Get.SkinManager.GetOkIcon();
			buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
			this.buttonSettings.Icon = Get.SkinManager.GetIconById("Main\\settings_s.ico", 32);
			this.buttonStatusImage.Icon = Get.SkinManager.GetIconById("Main\\Properties.ico", 32);
			// Menu icons are fetched at 32 pixels and turned into bitmaps; the picture and QR
			// items use 16.
			this.menuItemDelete.Image = Get.SkinManager.GetIconById("\\Menu\\delete_small.ico", 32).ToBitmap();
			this.menuItemDatabaseDeleteSeries.Image = Get.SkinManager.GetIconById("\\Menu\\delete_small.ico", 32).ToBitmap();
			this.menuItemDeleteFromFavorites.Image = Get.SkinManager.GetIconById("\\Menu\\delete_small.ico", 32).ToBitmap();
			this.menuItemProperties.Image = Get.SkinManager.GetIconById("\\Menu\\properties.ico", 32).ToBitmap();
			this.menuItemDatabaseProperties.Image = Get.SkinManager.GetIconById("\\Menu\\properties.ico", 32).ToBitmap();
			this.menuItemDatabasePaste.Image = Get.SkinManager.GetIconById("\\Menu\\paste.ico", 32).ToBitmap();
			this.menuItemPaste.Image = Get.SkinManager.GetIconById("\\Menu\\paste.ico", 32).ToBitmap();
			this.menuItemCopy.Image = Get.SkinManager.GetIconById("\\Menu\\copy.ico", 32).ToBitmap();
			this.menuItemAddObject.Image = Get.SkinManager.GetIconById("\\Menu\\AddPage.ico", 32).ToBitmap();
			this.menuItemDatabaseAddObject.Image = Get.SkinManager.GetIconById("\\Menu\\AddPage.ico", 32).ToBitmap();
			this.menuItemDatabaseAddSeries.Image = Get.SkinManager.GetIconById("\\Menu\\createNew.ico", 32).ToBitmap();
			this.menuItemAddToFavorites.Image = Get.SkinManager.GetIconById("\\Menu\\AddToFavorites.ico", 32).ToBitmap();
			this.menuItemDatabaseAddSeriesToFavorites.Image = Get.SkinManager.GetIconById("\\Menu\\AddToFavorites.ico", 32).ToBitmap();
			this.menuItemAddToBasket.Image = Get.SkinManager.GetIconById("\\Menu\\AddToBasket.ico", 32).ToBitmap();
			this.menuItemExportToFile.Image = Get.SkinManager.GetIconById("\\Menu\\Export.ico", 32).ToBitmap();
			this.menuItemExportDatabaseToFile.Image = Get.SkinManager.GetIconById("\\Menu\\Export.ico", 32).ToBitmap();
			this.menuItemImportDatabaseFromFile.Image = Get.SkinManager.GetIconById("\\Menu\\Import.ico", 32).ToBitmap();
			this.menuItemPublishToPriteZa360.Image = Get.SkinManager.GetIconById("\\Menu\\PriteZa360.ico", 32).ToBitmap();
			this.menuItemGetLatestVersion.Image = Get.SkinManager.GetIconById("\\Menu\\Updates_manager_2D.ico", 32).ToBitmap();
			this.menuItemPictureGenerator.Image = Get.SkinManager.GetIconById("\\RoomEditor\\GeneratePictures_16.ico", 16).ToBitmap();
			this.menuItemPrintQrCodeDb.Image = Get.SkinManager.GetIconById("\\Menu\\QRBasket.ico", 16).ToBitmap();
			this.menuItemPrintQrCode.Image = Get.SkinManager.GetIconById("\\Menu\\QRBasket.ico", 16).ToBitmap();

			buttonCloseObjectBrowser.Icon = Get.SkinManager.GetIconById("Menu\\delete_small.ico", 16);
			// Only the database menu gets the framework's menu style here.
			ContextMenuRenderer.SetContextMenuStyle(databaseContextMenu);
		}

		#endregion

		private void InitTypesListViewControl() {
			// Failures are reported and not rethrown, so the constructor goes on.
			try {
				ObjectSetsControl = new ObjectSetsControl();
				objectSetsHost = new ElementHost() {
					Child = ObjectSetsControl,
					Dock = DockStyle.Fill
				};
				this.panelObjectSets.Controls.Add(objectSetsHost);

				// The control's events drive the preview, the properties dialog, OK on double
				// click, set favorites and the side browser.
				ObjectSetsControl.SaniObjectSelectionChanged += OnSanitaryObjectSelectionChanged;
				ObjectSetsControl.ShowObjectProperties += OnShowObjectProperties;
				ObjectSetsControl.OnSetDoubleClicked += OnSetDoubleClicked;
				ObjectSetsControl.OnSetRemoveFromFavorites += FavoriteSetsControlRemovedSetEvent;
				ObjectSetsControl.ShowObjectSideBrowserForm += OpenObjectSideBrowserCommand_Action;
				ObjectSetsControl.UpdateFavoritesSet += ObjectSetsControl_UpdateFavoritesSets;
				ObjectSetsControl.SetTypeChanged += OnSetTypeChanged;
			}
			catch (Exception e) {
				ErrorManager.Report(nameof(SanitaryBrowserForm) + "::" + nameof(this.InitTypesListViewControl), e);
			}
		}

		/// <summary>
		/// Initializes the IDM tools page.
		/// </summary>
		private void InitIdmToolsControl() {
			idmToolsControl = new IdmIntegrationToolsControl();
			idmToolsControl.Dock = DockStyle.Fill;
			idmToolsTab.Controls.Add(idmToolsControl);
			// Built but removed at once; OnLoad adds the page back only in developer mode.
			this.mainTabs.TabPages.Remove(this.idmToolsTab);
		}

		/// <summary>
		/// Returns the collection currently selected in the light object browser or null.
		/// </summary>
		public SanitaryCollection? GetSelectedCollection() {
			return this.lightObjectBrowser?.GetSelectedSanitaryCollection();
		}

		/// <summary>
		/// Initializes favorites.
		/// </summary>
		private void InitFavorites() {
			try {
				// Load errors are reported and not rethrown.
				Get.SaniSelector.Favorites.Load();
			}
			catch (Exception e) {
				ErrorManager.Report(nameof(SanitaryBrowserForm) + "::" + nameof(this.InitFavorites), e);
			}
		}

		/// <summary>
		/// Clears the object list and updates the database navigator and the favorites tree.
		/// </summary>
		public void ReloadFavoritesView() {
			// Before the first show there is nothing to reload.
			if (this.IsInitializeForm == false) {
				return;
			}

			objectListView.ClearList();
			RefreshDatabaseNavigator();
			favoritesTreeView.RebuildTree();
		}

		/// <summary>
		/// Updates visual representations of all database navigator elements.
		/// </summary>
		public void ReloadDatabasesIfVisible() {
			// A hidden form only sets the flag; HandleVisibilityChanged refreshes on the next
			// show.
			if (this.Visible) {
				this.RefreshDatabaseNavigator();
				return;
			}

			this.NeedReloadDatabases = true;
		}

		/// <summary>
		/// Updates all database navigator controls displaying database data.
		/// </summary>
		public void RefreshDatabaseNavigator() {
			// Called from another thread, the method runs itself again on the UI thread and waits
			// for it.
			if (this.InvokeRequired) {
				RefreshHandler m = new RefreshHandler(this.RefreshDatabaseNavigator);
				this.Invoke(m);
				return;
			}

			this.databaseNavigator.EnableFiltering();
			this.databaseNavigator.RefreshTree();
		}

		public void ApplyProductGroupMode(ProductGroupModes productGroupMode) {
			this.databaseNavigator.SelectGroupMode(productGroupMode);
		}

		/// <summary>
		/// Loads a specific database and optionally selects a series in that database.
		/// </summary>
		/// <param name="database">The database to load.</param>
		/// <param name="series">The series to be selected after the database is loaded.</param>
		internal void ShowDatabaseSeries(ISanitaryDatabase database, ISanitarySeries? series = null) {
			// The database is set first so that the series can then be selected in its tree.
			this.databaseNavigator.SetDatabase(database, false);
			if (series != null) {
				this.databaseNavigator.SelectSeries(series);
			}
		}

		internal void ShowDatabaseAsync(ISanitaryDatabase database) {
			Action del = () => {
				this.databaseNavigator.AddDatabase(database);
			};
			// Before the first show the request is dropped; afterwards it is queued to the UI
			// thread without waiting.
			if (this.IsInitializeForm) {
				this.BeginInvoke(del);
			}
		}

		/// <summary>
		/// Toggles between sanitary database and object set tab selection.
		/// </summary>
		/// <param name="selectObjectSets">
		/// True selects the object set tab, false the objects tab.
		/// </param>
		public void SelectNavigatorTab(Boolean selectObjectSets) {
			if (selectObjectSets) {
				// Object sets need the database page of the navigator, so that page is opened
				// first.
				this.ShowDatabaseNavigatorTab();
				this.mainTabs.SelectedTab = this.objectSetsTab;
				return;
			}

			if (this.mainTabs.SelectedTab != this.objectsTab) {
				this.mainTabs.SelectedTab = this.objectsTab;
			}
		}

		/// <summary>
		/// Set the type list view to display the objects with the specified sanitarycategory and selects the corresponding
		/// object set.
		/// </summary>
		/// <param name="category">The category to set.</param>
		/// <param name="objectSet">The objectset to select.</param>
		public void ShowFavoriteSetOfCategory(SanitaryCategoryTypes category, ObjectSet? objectSet) {
			if (objectSet != null) {
				// With a set, the navigator jumps to the brand of the set's database.
				var database = SanitaryDatabaseManager.Instance.GetDatabase(objectSet.DBName);
				this.databaseNavigator.SelectTreeNode(database.BrandID);
			}

			this.ObjectSetsControl.ApplyFilter(category);

			this.isFavoriteSetMode = true;
			this.favoritesTreeView.ShowObjectSetPanel = true;
			this.mainTabs.SelectedTab = this.objectSetsTab;

			// Saved so ResetSetFilter can return to the page that was open before.
			this.previousNavigatorTab = this.navigatorTabs.SelectedTab;
			this.navigatorTabs.SelectedTab = this.databaseTab;

			this.databaseNavigator.SetShowAllItems(true);
			this.databaseNavigator.SetCategoryFilter(category);
			this.favoritesTreeView.SetCategoryFilterActive(true);
			this.favoritesTreeView.SetCategoryFilter(category);

			this.ObjectSetsControl.Fill(true);
		}

		/// <summary>
		/// Changes back from object sets control selection to the previos selection.
		/// </summary>
		public void ResetSetFilter() {
			this.isFavoriteSetMode = false;
			this.navigatorTabs.SelectedTab = this.previousNavigatorTab;
			this.databaseNavigator.SetShowAllItems(false);
			this.favoritesTreeView.SetCategoryFilterActive(false);
		}

		private void SetPreviewVisible(Boolean visible) {
			// The splitter goes with the panel, and the choice is saved for the next first show.
			this.panelPreviewObject.Visible = visible;
			this.splitterPreview.Visible = visible;
			ModuleProperties.Instance.IsPreviewVisible = visible;
			this.buttonPreview.Text = visible == false
				? DrametroResourceStrings.SHOW_PREVIEW
				: DrametroResourceStrings.HIDE_PREVIEW;
		}

		/// <summary>
		/// Changes selection from navigation tab to the tab displaying the database navigator.
		/// </summary>
		public void ShowDatabaseNavigatorTab() {
			this.navigatorTabs.SelectedTab = this.databaseTab;
		}

		/// <summary>
		/// Selects the objects tab.
		/// </summary>
		public void ShowObjectsTab() {
			this.mainTabs.SelectedTab = this.objectsTab;
		}

		/// <summary>
		/// Set the form to database filter mode and resets the filter conditions etc.
		/// </summary>
		/// <param name="database">The database to preselect.</param>
		/// <param name="subCategory">The subcategory to preselect.</param>
		internal void SetDatabaseFilter(ISanitaryDatabase database, SanitarySubCategoryTypes subCategory) {
			// Nothing changes now; HandleVisibilityChanged applies the filter on the next show.
			this.filterDatabase = database;
			this.filterSubCategory = subCategory;
			this.FilterOnVisibilityChange = true;
		}

		internal void ShowDatabaseList(List<ISanitaryDatabase> databases) {
			this.databaseNavigator.SetDatabases(databases);
		}

		private void UpdateNavigatorSelection() {
			// Clears the preview and list first; landing pages are allowed only while debug
			// buttons are off.
			this.sanitaryObjectViewer.ShowSanitaryObject(null, true);
			this.objectListView.ClearList();
			this.objectListView.CanShowLandingPage = !this.ShowDebugButtons;
			if (this.navigatorTabs.SelectedTab == this.databaseTab) {
				this.LoadCurrentDatabaseObjects(false);
				return;
			}

			if (this.navigatorTabs.SelectedTab == this.searchTab) {
				this.objectListView.CanShowLandingPage = false;
				// Search results are shown in the object list, so the object sets tab is left.
				if (this.mainTabs.SelectedTab == this.objectSetsTab) {
					this.mainTabs.SelectedTab = this.objectsTab;
				}

				this.objectListView.ReloadListView();
				return;
			}

			if (this.navigatorTabs.SelectedTab == this.favoritesTab) {
				this.objectListView.CanShowLandingPage = false;
				this.objectListView.ReloadListView();
				this.favoritesTreeView.RebuildTree();
				this.ShowFavoriteObjects();
			}
		}

		private void ShowFavoriteObjects() {
			// A selected series wins over a brand; with neither, the list keeps its content.
			if (this.favoritesTreeView.SelectedSeries != null) {
				this.objectListView.ShowObjects(Get.SaniSelector.Favorites.GetSanitaryObjects(this.favoritesTreeView.SelectedSeries));
				return;
			}

			if (this.favoritesTreeView.SelectedSeries == null && this.favoritesTreeView.SelectedBrand != null) {
				this.objectListView.ShowObjects(Get.SaniSelector.Favorites.GetSanitaryObjects(this.favoritesTreeView.SelectedBrand));
			}
		}

		public void ShowSubCategory(SanitarySubCategoryTypes subCategory) {
			this.objectListView.SelectSubCategoryType(subCategory);
		}

		private void UpdateButtonStates() {
			// Settings is enabled, then disabled on the favorites, search and pictures pages;
			// action buttons are off in Selection mode and on the search page.
			this.buttonSettings.Enabled = true;
			this.objectListView.SetActionButtonEnabled(!(this.FilterMode == Phase.Selection));
			if (this.navigatorTabs.SelectedTab == this.favoritesTab) {
				this.buttonSettings.Enabled = false;
			}

			if (this.navigatorTabs.SelectedTab == this.searchTab) {
				this.buttonSettings.Enabled = false;
				this.objectListView.SetActionButtonEnabled(false);
			}

			if (this.mainTabs.SelectedTab == this.picturesTab) {
				this.buttonSettings.Enabled = false;
			}
		}

		/// <summary>
		/// Updates the favorites tab.
		/// </summary>
		private void UpdateFavorites() {
			this.favoritesTreeView.RebuildTree();
			using (new WaitCursor()) {
				this.ShowFavoriteObjects();
			}

			this.NeedRefreshFavoritesList = false;
		}

		private void UpdateFavoritesBasketProject() {
			// Rebuilt on every opening so new baskets appear: the project basket first (its tag is
			// null without a document), a separator, then each named basket.
			this.menuItemAddToBasket.DropDownItems.Clear();
			var menuProject = new AdvancedToolStripMenuItem(FrameworkStrings.PROJECT, this.menuItemAddToBasket.Image, this.OnAddToBasketClick) {
				Name = "menuItemBasketProject",
				Tag = Get.Document?.ProjectSelectionBasketItems
			};
			this.menuItemAddToBasket.DropDownItems.Add(menuProject);
			this.menuItemAddToBasket.DropDownItems.Add(new ToolStripSeparator());
			foreach (var basket in SelectionBasketManager.Instance.Baskets) {
				menuProject = new AdvancedToolStripMenuItem(basket.Name, this.menuItemAddToBasket.Image, this.OnAddToBasketClick) {
					Name = "menuItemBasket" + basket.Name,
					Tag = basket
				};
				this.menuItemAddToBasket.DropDownItems.Add(menuProject);
			}
		}

		public void AddContextMenuItem(ToolStripMenuItem menu, Func<Boolean> enablecondition, Int32 position = 0) {
			// Null arguments, and an item that was already added, are ignored.
			if ((menu == null) || (enablecondition == null)) {
				return;
			}

			if (this.menuItemConditions == null) {
				this.menuItemConditions = new Dictionary<ToolStripMenuItem, Func<Boolean>>();
			}

			if (this.menuItemConditions.ContainsKey(menu)) {
				return;
			}

			// Inserts only before the last item: with 22 items, position 0 gives 21 > 0 and the
			// item goes on top, while position 21 gives 21 > 21, false, so it is appended.
			if ((this.databaseContextMenu.Items.Count - 1) > position) {
				this.databaseContextMenu.Items.Insert(position, menu);
			}
			else {
				this.databaseContextMenu.Items.Add(menu);
			}

			this.menuItemConditions.Add(menu, enablecondition);
		}

		public void SelectSanitaryObject(ISanitary sanitaryObject) {
			if (sanitaryObject == null) {
				return;
			}
			
			ISanitary? foundSanitary = null;
			// User-database objects are looked up again; when found, the found object is selected
			// instead.
			if (sanitaryObject.DatabaseType == SanitaryDatabaseTypes.UserDB) {
				foundSanitary = SanitaryDataAccess.Instance.FindDrametroObject(sanitaryObject);
			}

			if (foundSanitary != null) {
				this.SanitaryObjectToSelect = foundSanitary;
			}
			else {
				// Otherwise the object's data is loaded now and the object is kept as given.
				sanitaryObject.LoadRequiredData();
				this.SanitaryObjectToSelect = sanitaryObject;
			}

			// Hidden: the object stays pending and HandleVisibilityChanged selects it on the next
			// show.
			if (!this.Visible) {
				return;
			}

			this.ApplyObjectSelection(this.SanitaryObjectToSelect);
		}

		private void ApplyObjectSelection(ISanitary? value) {
			// Switches to the objects tab, lets the database tree go to the object when its page
			// is open, selects it in the list and clears the pending object.
			if (this.mainTabs.SelectedTab != this.objectsTab) {
				this.mainTabs.SelectedTab = this.objectsTab;
			}

			if (this.navigatorTabs.SelectedTab == this.databaseTab) {
				this.databaseNavigator.NavigateToObject(value);
			}

			this.objectListView.SelectObject(value);
			this.SanitaryObjectToSelect = null;
		}

		public void SelectBrandDatabase(ISanitaryDatabase database) {
			if (this.navigatorTabs.SelectedTab == this.databaseTab) {
				this.databaseNavigator.SelectTreeNode(database.BrandID);
			}

			// The sets control follows the brand even when another navigator page is open; any
			// pending selection is dropped.
			this.ObjectSetsControl.DBShortName = database.BrandID;
			this.ObjectSetsControl.Fill(true);
			this.SanitaryObjectToSelect = null;
		}

		private void NavigateObject(EventArgs e) {
			base.OnOkClick(this, e);
		}

		private void ApplyPriceChange(String columnName, Object newValue, ISanitary sanitaryObject) {
			// Only the price column is handled.
			if (columnName == FrameworkStrings.PRICE) {
				var price = newValue as String;
				// The five-asterisk text and objects with more order numbers are not edited; the
				// row is refreshed instead.
				if (price == "*****" || sanitaryObject.HasMoreOrderNumbers()) {
					this.objectListView.RefreshChangedItem();
					return;
				}

				try {
					// Input that ApplyPriceInput rejects with an exception shows an error and
					// refreshes the row.
					SanitaryPriceHelper.ApplyPriceInput(sanitaryObject, price);
				}
				catch (Exception) {
					PritezaMessageBox.Show(DrametroResourceStrings.WRONG_PRICE, PritezaMessageBoxTypes.Error, false, null);
					this.objectListView.RefreshChangedItem();
				}
			}
		}

		/// <summary>
		/// Applies a new color to the object list view.
		/// </summary>
		/// <param name="color">The color to apply.</param>
		public void ApplyBackgroundColor(Color color) {
			this.objectListView.SetListViewColor(color);
		}

		/// <summary>
		/// returns the currently selected objectset or null.
		/// </summary>
		/// <returns>The currently selected objectset or null.</returns>
		public ObjectSet? GetSelectedSet() {
			return this.ObjectSetsControl.SelectedSet;
		}

		/// <summary>
		/// Imports the sanitaryobject or the file which was dropped on the control.
		/// </summary>
		/// <param name="e">The DragDrop args.</param>
		private void ImportDroppedData(DragEventArgs e) {
			// An HTML drop is either a warehouse model, loaded and imported as a file, or group
			// objects, of which only the first is used; a drop carrying both HTML and files goes
			// through both branches.
			if (e.Data.GetDataPresent(DataFormats.Html)) {
				if (DragDropHandler.IsSketchUpWarehouse(e.Data)) {
					var fileName = DragDropHandler.LoadSketchUpWarehouseFile(e.Data.GetData(DataFormats.Html) as String, true);
					if (File.Exists(fileName)) {
						using (new WaitCursor()) {
							this.ImportFile(fileName);
						}
					}
				}
				else {
					List<GroupObject> groupObjects = DragDropHandler.LoadGroupObjects(e.Data.GetData(DataFormats.Html) as String, true);
					if (groupObjects.Count > 0) {
						this.ReplaceByGroupObject(groupObjects[0]);
					}
				}
			}

			// File drops import every file that still exists and has a supported geometry or
			// PriteZa 3D format; other files are skipped silently.
			if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
				var fileNames = (String[]) e.Data.GetData(DataFormats.FileDrop);
				foreach (var fileName in fileNames) {
					if (File.Exists(fileName) == false) {
						continue;
					}

					if (DragDropHandler.IsSupportedGeometryFileFormat(fileName) ||
					    DragDropHandler.IsVeltaZaFile(fileName)) {
						this.ImportFile(fileName);
					}
				}
			}
		}

		/// <inheritdoc />
		protected override void OnVisibleChanged(EventArgs e) {
			base.OnVisibleChanged(e);
			// Records the active browser name for the unhandled-exception manager, empty when
			// hidden, before running the visibility logic.
			UnhandledExceptionManager.Instance.SetActiveBrowserName(this.Visible ? "Sani Browser" : String.Empty);
			this.HandleVisibilityChanged();
		}

		/// <inheritdoc />
		protected override void OnClosing(CancelEventArgs e) {
			// With the copy buffer cleared, nothing can be pasted after closing; the living wall
			// viewer goes back to selection mode.
			base.OnClosing(e);
			this.CopyObjects = null;
			this.objectListView.StopLoading2();
			this.sanitarySearch.RequestCancel();
			this.livingWallViewer.ActivateSelectionMode();
		}

		protected override void FormResult() {
			using (new WaitCursor()) {
				// In favorite set mode the result is ignored and the browser stays open.
				if (this.isFavoriteSetMode) {
					return;
				}

				// Hides the browser before the base result is processed.
				this.CloseBrowser();
				base.FormResult();
			}
		}

		#region "Object CrudControl"

		protected override Boolean ProcessDialogKey(Keys keyData) {
			// Select-all is handled by the list and consumed.
			if (this.objectListView.ProcessSelectAllShortcut(keyData)) {
				return true;
			}

			// Copy, paste and delete run only when the list's search box is not focused; the key
			// still goes on to the base handling.
			if (keyData == (Keys.C | Keys.Control) && (this.objectListView.IsSearchFocused() == false)) {
				using (new WaitCursor()) {
					this.CopySelectedObjects();
				}
			}

			if (keyData == (Keys.V | Keys.Control) && (this.objectListView.IsSearchFocused() == false)) {
				using (new WaitCursor()) {
					this.PasteObjects();
				}
			}

			if (keyData == Keys.Delete && (this.objectListView.IsSearchFocused() == false)) {
				using (new WaitCursor()) {
					this.DeleteSelectedObjects();
				}
			}

			// Enter in the navigator's quick search is consumed so it does not trigger the accept
			// button.
			if (keyData == Keys.Return && this.databaseNavigator.IsQuickSearchFocused()) {
				return true;
			}

			return base.ProcessDialogKey(keyData);
		}
		#endregion

		protected override void OnOwnerActivated(object sender, EventArgs e) {
			// The browser re-activates with its owner unless an item was both dragged out and
			// placed.
			if (ItemIsDraging == false || ItemIsPlaced == false) {
				this.Activate();
			}
		}

		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);
			// Once both flags are set, the next activation clears them and activates again.
			if (ItemIsDraging && ItemIsPlaced) {
				ItemIsDraging = false;
				ItemIsPlaced = false;
				this.Activate();
			}
		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			// The drag flags start cleared on each load.
			ItemIsDraging = false;
			ItemIsPlaced = false;

			// The IDM tools page is shown only in developer mode, and added at most once.
			if (Get.PritezaSettings.CurrentUserSettings.DevelopersMode) {
				if (!this.mainTabs.TabPages.Contains(this.idmToolsTab)) {
					this.mainTabs.TabPages.Add(this.idmToolsTab);
				}
			}
			else {
				this.mainTabs.TabPages.Remove(this.idmToolsTab);
			}
		}

		private void RemoveFromFavorites() {
			// On the object sets tab, every favorite set of the selected brand is removed, across
			// three categories.
			if (this.mainTabs.SelectedTab == this.objectSetsTab) {
				if (this.favoritesTreeView.SelectedBrand == null) {
					return;
				}

				var sets = (List<ObjectSet>) Get.OperationManager.Execute("List<ObjectSet> ElneNo::AddSetToFavorites(SanitaryCategoryTypes)", new object[] {SanitaryCategoryTypes.Zabudowa_meblowa});
				sets.AddRange((List<ObjectSet>) Get.OperationManager.Execute("List<ObjectSet> ElneNo::AddSetToFavorites(SanitaryCategoryTypes)", new object[] {SanitaryCategoryTypes.Sprzet_sanitarny}));
				sets.AddRange((List<ObjectSet>) Get.OperationManager.Execute("List<ObjectSet> ElneNo::AddSetToFavorites(SanitaryCategoryTypes)", new object[] {SanitaryCategoryTypes.Obiekty}));
				foreach (var set in sets) {
					if (set.DBName == this.favoritesTreeView.SelectedBrand.BrandID) {
						Get.OperationManager.Execute("void ElneNo::RemoveSetFromFavorites(ObjectSet, bool)", new object[] {set, true});
					}
				}

				this.favoritesTreeView.RebuildTree();
				this.objectListView.ClearList();
				this.UpdateFavoriteSets(true);
				return;
			}

			if (this.mainTabs.SelectedTab == this.objectsTab) {
				// On the objects tab a selected series is removed first and the tree moves to its
				// brand; otherwise the whole brand is removed.
				if (this.favoritesTreeView.SelectedSeries != null) {
					Get.SaniSelector.Favorites.RemoveSeries(this.favoritesTreeView.SelectedSeries);
					this.favoritesTreeView.SelectBrand(this.favoritesTreeView.SelectedSeries.Brand);
					this.objectListView.ClearList();
					return;
				}

				if (this.favoritesTreeView.SelectedBrand != null) {
					Get.SaniSelector.Favorites.RemoveBrand(this.favoritesTreeView.SelectedBrand);
					this.favoritesTreeView.RebuildTree();
					this.objectListView.ClearList();
				}
			}
		}

		public void ShowObjectInList(ISanitary sanitaryObject) {
			this.objectListView.ApplyIdmDimensions(sanitaryObject);
		}

		private void UpdateFavoriteSets(Boolean force = false) {
			// Unforced calls do nothing while the sets panel is hidden.
			if (!force && (this.panelObjectSets.Visible == false)) {
				return;
			}

			if (this.ObjectSetsControl != null) {
				this.ObjectSetsControl.DBShortName = this.favoritesTreeView.SelectedBrand?.BrandID;
				var favouriteObjectSetsForView = new List<ObjectSet>();

				// Without a brand, the favorites of three categories are shown; with one, only
				// those of its brand.
				if (String.IsNullOrEmpty(this.ObjectSetsControl.DBShortName)) {
					favouriteObjectSetsForView.AddRange(Get.SaniSelector.FavoriteSets.GetFavorites(SanitaryCategoryTypes.Zabudowa_meblowa));
					favouriteObjectSetsForView.AddRange(Get.SaniSelector.FavoriteSets.GetFavorites(SanitaryCategoryTypes.Obiekty));
					favouriteObjectSetsForView.AddRange(Get.SaniSelector.FavoriteSets.GetFavorites(SanitaryCategoryTypes.Sprzet_sanitarny));
				}
				else {
					favouriteObjectSetsForView.AddRange(Get.SaniSelector.FavoriteSets.GetFavorites(this.ObjectSetsControl.DBShortName));
				}

				this.ObjectSetsControl.SetFavoritesObjects(favouriteObjectSetsForView);
				this.ObjectSetsControl.FillFavoritesSets();
			}
		}

		/// <summary>
		/// Switches the object sets view to the type of the given set.
		/// </summary>
		/// <param name="objectSet">The object set to show.</param>
		public void SwitchSetMode(ObjectSet? objectSet) {
			if ((this.ObjectSetsControl != null) && (objectSet != null)) {
				this.ObjectSetsControl.SwitchModeForSetType(objectSet);
			}
		}

		/// <summary>
		/// Shows the given object informations on the status bar.
		/// </summary>
		/// <param name="sanitaryObject">The object to display.</param>
		private void ShowObjectInfo(ISanitary sanitaryObject) {
			//No item has been selected, return. This can be the case if
			//the header/description row is clicked.
			if (sanitaryObject == null) {
				return;
			}
			// Builds three lines: brand \ series \ type, the order number, and the size as width;
			// thickness; height.
			this.labelStatus.Text = string.Empty;
			var sizeValues = string.Empty;
			var seriesExtendedName = "---";
			if (sanitaryObject.Series != null) {
				seriesExtendedName = sanitaryObject.Series.DescriptionExtended;
			}

			sizeValues = sizeValues + sanitaryObject.BrandName + " \\ " + seriesExtendedName + " \\ " + SanitaryDescriptionHelper.GetSanitaryType(sanitaryObject);
			sizeValues += "\n";
			sizeValues += string.Format("{0}: {1}",
				FrameworkStrings.ORDER_NUMBER, sanitaryObject.OrderNumber);

			// For inch-pound, millimetres are converted with ConvertMillimetersToFeet.
			if (Get.CurrentMeasurementSystem == Unit.MeasurementSystem.InchPound) {
				var size = Unit.ConvertMillimetersToFeet(sanitaryObject.Width) + "; "
				          + Unit.ConvertMillimetersToFeet(sanitaryObject.Thickness) + "; "
				          + Unit.ConvertMillimetersToFeet(sanitaryObject.Height);

				sizeValues = sizeValues + "\n"
									  + string.Format("{0}({1}): {2}", FrameworkStrings.SIZE, FrameworkStrings.INCHES, size);
			}
			else {
				// Centimetres divide by 10 and keep one decimal, while millimetres show whole
				// numbers; 600 mm reads 60 in cm.
				var unitDevisor = Get.CurrentUnit == Unit.cm ? 10 : 1;
				var digits = Get.CurrentUnit == Unit.cm ? 1 : 0;
				var size = Math.Round(sanitaryObject.Width / unitDevisor, digits) + " ; "
				          + Math.Round(sanitaryObject.Thickness / unitDevisor, digits) + " ; "
				          + Math.Round(sanitaryObject.Height / unitDevisor, digits);
				sizeValues = sizeValues + "\n"
				                      + string.Format("{0}({1}): {2}", FrameworkStrings.SIZE,
					                      Get.CurrentUnit == Unit.cm ? FrameworkStrings.UNIT_CM : FrameworkStrings.UNIT_MM, size);
			}

			this.labelStatus.Text = sizeValues;
		}

		public void RemoveNotExistedObjects() {
			using (new WaitCursor()) {
				// Shows in a message box what the sets control returns after removing objects that
				// no longer exist.
				var removedObjects = this.ObjectSetsControl.RemoveNotExistedObjectsFromDbSets();
				PritezaMessageBox.Show("Removed Objects:\n" + removedObjects);
			}
		}

		public void RemoveNotExistedFromSet() {
			this.ObjectSetsControl.RemoveNotExistedObjectsFromSet(this.ObjectSetsControl.SelectedSet);
		}
		#endregion
	}
#nullable restore
}
