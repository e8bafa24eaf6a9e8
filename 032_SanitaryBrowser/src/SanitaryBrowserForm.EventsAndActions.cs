/*
 * Handles the browser form's events and carries out its actions. Most handlers only forward to an
 * action method, often under a wait cursor. Navigator selections and tab changes end in
 * LoadCurrentDatabaseObjects, which fills the object list or the object sets control from the
 * database navigator's current node. Copy fills the shared CopyObjects buffer that both paste
 * commands read. Paste, import, delete and edits write to the current catalogue and then reload
 * the navigator or list by force. The two context menus set their enabled items in their Opening
 * handlers, and flags such as NeedRefreshFavoritesList or the drag flags are read later by the
 * visibility and activation code.
 */
namespace SanitaryBrowser {
#nullable enable
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Priteza.ElneNo;
    using Priteza.Datamodel.Architect.SanitaryObjects;
    using Priteza.Framework.Util;
    using Priteza.MiroTo;
    using System.IO;
    using System.Linq;
    using Priteza.Datamodel.Document.Basket;
    using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
    using Priteza.Datamodel.Sani;
    using Priteza.Framework;
    using Priteza.Framework.DB.Sani;
    using Priteza.Framework.Sanitary;
    using Priteza.Framework.UI;
    using Priteza.Datamodel.Architect;
    using Priteza.Datamodel.Architect.GroupObjects;
    using Priteza.Datamodel.Drametro.Geo;
    using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
    using Priteza.Framework.DB.Price;
    using Priteza.Geom3D;
    using Priteza.MiroTo.OnlineServices.Updates;
    using ModuleProperties = Priteza.ElneNo.ModuleProperties;

    public partial class SanitaryBrowserForm {
		#region "Events"
		/// <summary>
		/// Occurs after the skin has changed and initiates an update of all icons in the dialog.
		/// </summary>
		/// <param name="sender">The Sender.</param>
		/// <param name="e">The EventArgs.</param>
		private void OnSkinChanged(Object sender, System.EventArgs e) {
			// Reloads every icon and menu image from the new skin; the handler is subscribed once,
			// on the first show.
			this.UpdateIcons();
		}

		private void OnSetTypeChanged(Object sender, EventArgs e) {
			// Both navigation trees follow the set type chosen in the object sets control. The
			// database tree shows all items, and the favorites filter is active, only while the
			// object sets tab is open.
			this.databaseNavigator.SetCategoryFilter(this.ObjectSetsControl.GetCurrentSetType());
			this.databaseNavigator.SetShowAllItems(this.mainTabs.SelectedTab == this.objectSetsTab);
			this.databaseNavigator.Invalidate();

			this.favoritesTreeView.SetCategoryFilter(this.ObjectSetsControl.GetCurrentSetType());
			this.favoritesTreeView.SetCategoryFilterActive(this.mainTabs.SelectedTab == this.objectSetsTab);
			this.favoritesTreeView.Invalidate();
		}

		private void ObjectSetsControl_UpdateFavoritesSets(Object sender, EventArgs e) {
			// Forced, so the favorite sets are refilled even while the sets panel is hidden.
			this.UpdateFavoriteSets(true);
		}

		private void OpenObjectSideBrowserCommand_Action(Object sender, EventArgs e) {
			// Each call toggles the side browser and its splitter together; the browser itself is
			// built only on the first call and is kept afterwards.
			this.splitterObjectSet.Visible = !this.splitterObjectSet.Visible;
			this.panelLightObjectBrowser.Visible = !this.panelLightObjectBrowser.Visible;
			if (this.lightObjectBrowser == null) {
				this.panelLightObjectBrowser.SuspendLayout();
				this.lightObjectBrowser = new LightObjectBrowserControl();
				this.lightObjectBrowser.Dock = DockStyle.Fill;
				this.lightObjectBrowser.Height = this.objectSetsTab.Height - this.panelTopLightObjectBrowser.Height;
				// Sized to 60 % of the tab, truncated: a 1243-pixel tab gives 745 pixels. The
				// panel width set below uses the same value.
				this.lightObjectBrowser.Width = (int) (this.objectSetsTab.Width * 0.6);
				this.lightObjectBrowser.Location = new Point(0, this.panelTopLightObjectBrowser.Height);
				this.panelLightObjectBrowser.Width = (int) (this.objectSetsTab.Width * 0.6);
				this.lightObjectBrowser.InitializeBasketBrowser();
				// Selecting in the side browser previews the object, its property request opens
				// the properties dialog, and its copy fills the same buffer as the list's Copy.
				this.lightObjectBrowser.SelectedItemChanged += this.OnSanitaryObjectSelectionChanged;
				this.lightObjectBrowser.ShowObjectProperties += this.OnShowObjectProperties;
				this.lightObjectBrowser.CopySaniObjects += this.OnCopySaniObjects;
				this.panelLightObjectBrowser.Controls.Add(this.lightObjectBrowser);
				this.panelLightObjectBrowser.ResumeLayout(false);
			}

			// Only on opening: the search uses the selected set's database, or the control's
			// current database when the set has none, with the form's filter mode.
			if (this.panelLightObjectBrowser.Visible) {
				var dataBaseForSearch = this.ObjectSetsControl.SelectedSet?.DBName;
				if (String.IsNullOrEmpty(dataBaseForSearch)) {
					dataBaseForSearch = this.ObjectSetsControl.DBShortName;
				}
				this.lightObjectBrowser.BringToFront();
				this.lightObjectBrowser.ApplyDatabaseSelection(this.FilterMode, dataBaseForSearch);
			}
		}

		private void OnCopySaniObjects(List<ISanitary> objects) {
			// A fresh list, so later changes to the caller's list do not alter what will be
			// pasted.
			this.CopyObjects = new List<ISanitary>();
			this.CopyObjects.AddRange(objects);
			// The clipboard only gets a text marker; the objects themselves stay in CopyObjects,
			// which paste reads.
			Clipboard.SetDataObject(new DataObject(DataFormats.Text, "Copy Objects"));
		}

		private void OnSanitaryObjectSelectionChanged(ISanitary sanitaryObject) {
			this.sanitaryObjectViewer.ShowSanitaryObject(sanitaryObject, true);
		}

		private void OnCloseObjectBrowserClick(Object sender, EventArgs e) {
			this.ObjectSetsControl.CloseObjectBrowser();
		}

		private void FavoriteSetsControlRemovedSetEvent(Object sender, EventArgs e) {
			this.favoritesTreeView.RebuildTree();
		}

		private void OnSetDoubleClicked(object sender, EventArgs e) {
			// A double-clicked set confirms the dialog the same way as the OK button.
			base.OnOkClick(sender, e);
		}

		private void OnNavigatorTabChanged(Object sender, EventArgs e) {
			// Clears the list and preview and loads the content of the newly chosen navigator page
			// before the button states are recalculated.
			this.UpdateNavigatorSelection();
			this.UpdateButtonStates();
		}

		private void OnMainTabChanged(Object sender, EventArgs e) {
			// Enter is given back to the OK button first; the two web tabs below clear it again.
			this.AcceptButton = this.buttonOpen;
			var isfavorite = this.mainTabs.SelectedTab == this.objectSetsTab;
			// On the object sets tab the group combo is disabled, the database tree shows all
			// items and the group mode is reset to None.
			this.databaseNavigator.SetGroupComboEnabled(!isfavorite);
			this.databaseNavigator.SetCategoryFilter(this.ObjectSetsControl.GetCurrentSetType());
			this.databaseNavigator.SetShowAllItems(isfavorite);
			this.databaseNavigator.Invalidate();
			this.favoritesTreeView.ShowObjectSetPanel = isfavorite;
			if (isfavorite) {
				this.ApplyProductGroupMode(Priteza.Datamodel.Additional.SaniBrowser.ProductGroupModes.None);
			}

			// The two web tabs hide the dialog buttons and drop the accept button, so Enter stays
			// inside the hosted page.
			if (this.mainTabs.SelectedTab == this.priteZa360Tab) {
				this.priteza360WebBrowser.Show3DObjects();
				this.panelBottom.Visible = false;
				this.AcceptButton = null;
			}else if (this.mainTabs.SelectedTab == this.sketchupTab) {
				this.panelBottom.Visible = false;
				this.AcceptButton = null;
			}
			else {
				// The null event clears CurrentSelectedObject before the navigator's current
				// selection is reloaded into the list.
				this.OnDatabaseNavigatorAfterSelect(sender, null);
				this.panelBottom.Visible = true;
			}

			this.UpdateButtonStates();
			// While the favorites page is open, it is rebuilt on every main tab change.
			if (this.navigatorTabs.SelectedTab == this.favoritesTab) {
				this.favoritesTreeView.RebuildTree();
				this.ShowFavoriteObjects();
			}

			this.favoritesTreeView.SetCategoryFilter(this.ObjectSetsControl.GetCurrentSetType());
			this.favoritesTreeView.SetCategoryFilterActive(isfavorite);
			this.favoritesTreeView.Invalidate();
		}

		private void OnMainSplitterMoved(Object sender, SplitterEventArgs e) {
			// Both splitter positions are saved to module properties and restored on the first
			// show.
			ModuleProperties.Instance.BrowserMainSplitterPosition = this.splitterMain.SplitPosition;
		}

		private void OnPreviewSplitterMoved(Object sender, SplitterEventArgs e) {
			ModuleProperties.Instance.BrowserPreviewSplitterPosition = this.splitterPreview.SplitPosition;
		}

		private void OnPreviewButtonClick(Object sender, EventArgs e) {
			// Toggles by the panel's current visibility; SetPreviewVisible also saves the choice
			// and swaps the button text.
			this.SetPreviewVisible(!this.panelPreviewObject.Visible);
		}

		private void OnMainContextMenuOpening(Object sender, CancelEventArgs e) {
			// Cancels unless the list reports the cursor outside its panels, then cancels again
			// when there is neither a selection nor a copy to paste.
			if (this.objectListView.IsCursorOutsidePanels() == false) {
				e.Cancel = true;
				return;
			}

			if (this.UpdateMainContextMenuItems() == false) {
				e.Cancel = true;
			}
		}

		private void OnDatabaseContextMenuOpening(Object sender, CancelEventArgs e) {
			// Never cancels; it only refreshes which items are enabled.
			this.UpdateDatabaseContextMenuItems();
		}

		private void OnCopyClick(Object sender, EventArgs e) {
			this.CopySelectedObjects();
		}

		private void OnCancelButtonClick(Object sender, EventArgs e) {
			// Runs the form's closing cleanup (copy buffer cleared, loading and search stopped)
			// without closing; the base cancel handler wired in the constructor also runs on the
			// same click.
			this.OnClosing(new CancelEventArgs());
		}

		private void OnFavoritesTreeAfterSelect(Object sender, TreeViewEventArgs e) {
			// The node's tag becomes the current selection; the favorite objects and favorite sets
			// are then reloaded for it.
			this.CurrentSelectedObject = e.Node.Tag;
			using (new WaitCursor()) {
				this.ShowFavoriteObjects();
				this.UpdateFavoriteSets(true);
			}
		}

		private void OnCollapseAllClick(Object sender, EventArgs e) {
			// Collapses the tree of whichever navigator page is open; on the search page nothing
			// happens.
			if (this.navigatorTabs.SelectedTab == this.databaseTab) {
				this.databaseNavigator.CollapseAllNodes();
				return;
			}

			if (this.navigatorTabs.SelectedTab == this.favoritesTab) {
				this.favoritesTreeView.CollapseAll();
			}
		}

		private void ShowCustomObjects(List<ISanitary> objects) {
			this.objectListView.ShowObjects(objects);
		}

		private void DisableAcceptButton(Object sender, EventArgs e) {
			// With no accept button, Enter is not turned into an OK click.
			this.AcceptButton = null;
		}

		private void RestoreAcceptButton(Object sender, EventArgs e) {
			this.AcceptButton = this.buttonOpen;
		}

		private void OnCellValueChanged(String columnName, Object newValue, ISanitary sanitaryObject) {
			this.ApplyPriceChange(columnName, newValue, sanitaryObject);
		}

		private void OnLandingItemClick(Object tag) {
			// Landing items are forwarded only to the database tree; on other navigator pages the
			// click does nothing.
			if (this.navigatorTabs.SelectedTab == this.databaseTab) {
				this.databaseNavigator.SelectByTag(tag);
			}
		}

		private void OnBackButtonClick(Object sender, EventArgs e) {
			if (this.navigatorTabs.SelectedTab == this.databaseTab) {
				// Remembers the current node's tag as the landing item; a filtered database tree
				// then asks the list to show objects with a null database and stops there.
				this.objectListView.SelectedLandingItem = this.databaseNavigator.GetSelectedNode()?.Tag;
				if (this.databaseNavigator.IsTreeFiltered()) {
					this.objectListView.ShowObjects((ISanitaryDatabase)null, null, false);
					return;
				}
			}else if(this.navigatorTabs.SelectedTab == this.favoritesTab) {
				this.objectListView.SelectedLandingItem = this.favoritesTreeView.SelectedNode?.Tag;
				// On the favorites page the tree moves up one level instead.
				this.favoritesTreeView.SelectParentNode();
			}
		}

		private void OnObjectDoubleClick(Object sender, EventArgs e) {
			// A double click confirms the dialog with the current selection.
			NavigateObject(e);
		}

		private void OnExportPriceClick(Object sender, List<ISanitary> sanitaryObjects) {
			this.ExportPrices(sanitaryObjects);
		}

		private void OnImportPriceClick(Object sender, EventArgs e) {
			using (new WaitCursor()) {
				// After importing, the list is cleared and reloaded without forcing.
				SanitaryPriceHelper.ImportPrices(this);
				this.objectListView.ClearList();
				this.LoadCurrentDatabaseObjects(false);
			}
		}

		private void OnCloseInfoClick(Object sender) {
			this.objectListView.SetExtendedInfoChecked(false);
		}

		private void OnPrintQrCodeDbClick(Object sender, EventArgs e) {
			// Does nothing without a selection (a null list also fails the test); the shared QR
			// form gets the selection before it is shown modally.
			if (this.SelectedObjects?.Count > 0) {
				SystemDialogController.Instance.GenerateQrCodeForm.Init(this.SelectedObjects);
				SystemDialogController.Instance.GenerateQrCodeForm.ShowDialog(this);
			}
		}

		private void OnDeleteClick(Object sender, EventArgs e) {
			using (new WaitCursor()) {
				this.DeleteSelectedObjects();
			}
		}

		private void OnSettingsClick(Object sender, EventArgs e) {
			this.ShowSettings();
		}

		private void OnAddSeriesClick(Object sender, EventArgs e) {
			this.AddSeries();
		}

		private void OnDeleteSeriesClick(Object sender, EventArgs e) {
			using (new WaitCursor()) {
				this.DeleteSeries();
			}
		}

		private void OnRemoveFromFavoritesClick(Object sender, EventArgs e) {
			using (new WaitCursor()) {
				this.RemoveFromFavorites();
			}
		}

		private void OnAddObjectClick(Object sender, EventArgs e) {
			this.AddObject();
		}

		private void OnPasteClick(Object sender, EventArgs e) {
			using (new WaitCursor()) {
				this.PasteObjects();
			}
		}

		private void OnDatabasePasteClick(Object sender, EventArgs e) {
			using (new WaitCursor()) {
				this.PasteObjects();
			}
		}

		private void OnReloadDatabases(Object sender, EventArgs e) {
			using (new WaitCursor()) {
				SanitarySelectionHandler.ReloadDatabases();
				this.databaseNavigator.RefreshTree();
			}
		}

		private void OnObjectListDragDrop(Object sender, DragEventArgs e) {
			using (new WaitCursor()) {
				this.ImportDroppedData(e);
			}
		}

		private void OnItemDrag(Object sender, ItemDragEventArgs e) {
			// The drag flag is set after StartItemDrag returns; together with the placed flag it
			// decides whether owner activation brings the browser back.
			this.StartItemDrag();
			ItemIsDraging = true;
		}

		private void OnCurrentRoomObjectChanged() {
			// Raised by the selector when the current room object changes; marks the dragged item
			// as placed.
			ItemIsPlaced = true;
		}

		private void OnGetLastPricesClick(Object sender, EventArgs e) {
			using (new WaitCursor()) {
				this.GetLastPrices();
			}
		}

		private void OnGeneratePicturesClick(Object sender, EventArgs e) {
			this.GeneratePictures();
		}

		private void OnReloadDatabasesClick(Object sender, EventArgs e) {
			using (new WaitCursor()) {
				SanitarySelectionHandler.ReloadDatabases();
				this.databaseNavigator.RefreshTree();
			}
		}

		private void OnNormalsRebuildClick(Object sender, EventArgs e) {
			// The three improvement buttons differ only in the list file their selection is
			// appended to.
			ExecuteObjectImprovementAction("NormalsRebuildObjects.ns");
		}

		private void OnDoubleSideClick(Object sender, EventArgs e) {
			ExecuteObjectImprovementAction("DoubleSideObjects.ds");
		}

		private void OnFlipNormalsClick(Object sender, EventArgs e) {
			ExecuteObjectImprovementAction("NormalsFlipObjects.nf");
		}
		#endregion

		#region "Actions"
		/// <summary>
		/// Shows what the navigator has selected, most specific first. On the object-sets tab the
		/// sets of the selected brand are shown instead. A pending selection is applied afterwards.
		/// </summary>
		private void LoadCurrentDatabaseObjects(Boolean force) {
			var nav = this.databaseNavigator;
			// On the object sets tab the list is not touched: the sets control gets the current
			// database's brand and fills itself, and no pending selection is applied.
			if (this.mainTabs.SelectedTab == this.objectSetsTab) {
				this.ObjectSetsControl.DBShortName = nav.CurrentDatabase?.BrandID;
				this.ObjectSetsControl.Fill(force);
				return;
			}

			// Order: product type, product line, series or IDM filter, series group, and finally
			// the whole database with its subcategory.
			if (nav.CurrentProductType != null) {
				this.objectListView.ShowObjects(nav.CurrentProductType);
			}
			else if (nav.CurrentProductLine != null) {
				this.objectListView.ShowObjects(nav.CurrentProductLine);
			}
			else if (nav.CurrentSeries != null || nav.CurrentIdmFilter != null) {
				// Series and IDM filter share one call, so either one alone takes this branch.
				this.objectListView.ShowObjects(nav.CurrentSeries, nav.CurrentSubCategory, nav.CurrentIdmFilter, force);
			}
			else if (nav.CurrentSeriesGroup != null) {
				this.objectListView.ShowObjects(SanitaryDataAccess.Instance.GetSanitaryObjects(nav.CurrentSeriesGroup));
			}
			else {
				this.objectListView.ShowObjects(nav.CurrentDatabase, nav.CurrentSubCategory, force);
			}

			// ApplyObjectSelection clears the pending object, so it is applied only once.
			if (this.SanitaryObjectToSelect != null) {
				this.ApplyObjectSelection(this.SanitaryObjectToSelect);
			}
		}

		private void OnDatabaseNavigatorAfterSelect(Object sender, TreeViewEventArgs? e) {
			// A null event, as sent by OnMainTabChanged, clears the current selection.
			this.CurrentSelectedObject = e?.Node?.Tag;
			using (new WaitCursor()) {
				this.LoadCurrentDatabaseObjects(false);
			}
			this.UpdateButtonStates();
		}

		/// <summary>
		/// The first run after construction initializes the form (skin, texts, favorites, layout);
		/// every show then applies the reloads and filters requested while it was hidden.
		/// </summary>
		private void HandleVisibilityChanged() {
			// Only a show does work; hiding returns at once.
			if (!this.Visible) {
				return;
			}

			if (!this.IsInitializeForm) {
				// Runs once: events are subscribed, icons, texts and favorites loaded, and the
				// saved splitter, preview and background settings applied.
				Get.SkinManager.SkinThemeChanged += this.OnSkinChanged;
				this.sanitarySearch.OnSearchResults += this.ShowCustomObjects;
				this.UpdateIcons();
				this.UpdateTexts();
				this.InitFavorites();
				this.splitterMain.SplitPosition = ModuleProperties.Instance.BrowserMainSplitterPosition;
				this.splitterPreview.SplitPosition = ModuleProperties.Instance.BrowserPreviewSplitterPosition;
				this.SetPreviewVisible(ModuleProperties.Instance.IsPreviewVisible);
				this.ApplyBackgroundColor(System.Drawing.Color.FromArgb(ModuleProperties.Instance.ResolveObjectListViewBackColor()));
				// From here on OnEditionLoaded, ShowDatabaseAsync and ReloadFavoritesView do their
				// work.
				this.IsInitializeForm = true;
				this.RefreshDatabaseNavigator();
			}
			else if (this.NeedReloadDatabases || this.ReloadCustomDatabaseOnVisibilityChanged) {
				this.RefreshDatabaseNavigator();
			}

			// Both requests are consumed by this show, whether or not they caused a refresh.
			this.NeedReloadDatabases = false;
			this.ReloadCustomDatabaseOnVisibilityChanged = false;
			this.lastReloadTime = DateTime.Now;
			// The constructor starts the form at opacity 0; it becomes visible only here.
			this.Opacity = 1;

			// A database filter from SetDatabaseFilter is applied once, then its flag is cleared.
			if (this.FilterOnVisibilityChange && this.filterDatabase != null) {
				this.FilterOnVisibilityChange = false;
				this.ShowDatabaseSeries(this.filterDatabase);
				if (this.filterSubCategory.HasValue) {
					this.ShowSubCategory(this.filterSubCategory.Value);
				}
			}

			// Favorites added while hidden are reloaded only if the favorites page is open;
			// otherwise the flag stays set.
			if (this.NeedRefreshFavoritesList && this.navigatorTabs.SelectedTab == this.favoritesTab) {
				this.UpdateFavorites();
			}

			if (this.SanitaryObjectToSelect != null) {
				this.ApplyObjectSelection(this.SanitaryObjectToSelect);
			}
		}

		/// <summary>
		/// Hides the browser; the next show picks up where it was.
		/// </summary>
		private void CloseBrowser() {
			// Loading and search are stopped before hiding; nothing is disposed, so the next show
			// finds the same state.
			this.objectListView.StopLoading2();
			this.sanitarySearch.RequestCancel();
			this.Hide();
		}

		private void OnObjectSelectionChanged(Object sender, ISanitary sanitaryObject) {
			// Updates the preview and the status bar text for the new selection.
			this.CurrentSelectedObject = sanitaryObject;
			this.sanitaryObjectViewer.ShowSanitaryObject(sanitaryObject, true);
			this.ShowObjectInfo(sanitaryObject);
		}

		private void OnObjectVariationChanged(Object sender, EventArgs e) {
			// A variation chosen in the info browser changes the selected items, so they are
			// redrawn and the first one previewed.
			this.objectListView.RefreshSelectedItems();
			this.sanitaryObjectViewer.ShowSanitaryObject(this.SelectedObjects.FirstOrDefault(), true);
		}

		private void OnPriceDoubleClick(Object sender, EventArgs e) {
			this.objectListView.EditSelectedItem();
		}

		/// <summary>
		/// Shows or hides the info panel; shown, it opens the home page of the selected object's
		/// catalogue.
		/// </summary>
		private void OnExtendedInfoClick(Object sender, Boolean showInfo) {
			this.panelExtendedInfo.Visible = showInfo;
			this.splitterExtendedInfo.Visible = showInfo;
			var selected = this.SelectedObjects.FirstOrDefault();
			// Hiding never navigates; with no selection the panel opens without loading a page.
			if (showInfo && selected != null) {
				this.extendedInfoBrowser.ShowDatabaseHomePage(SanitaryDatabaseManager.Instance.GetDatabase(selected.BrandID));
			}
		}

		private void OnObjectListDragOver(Object sender, DragEventArgs e) {
			SanitarySelectionHandler.UpdateDragEffect(sender, e);
		}

		private void StartItemDrag() {
			// Only the first selected object is dragged, as a link.
			var selected = this.SelectedObjects.FirstOrDefault();
			if (selected != null) {
				this.objectListView.StartDrag(selected, DragDropEffects.Link);
			}
		}

		/// <summary>
		/// The menu item's tag is the basket: the project's basket or one of the named ones.
		/// </summary>
		private void OnAddToBasketClick(Object sender, EventArgs e) {
			SanitarySelectionHandler.AddToSelectionBasket(this.SelectedObjects, (sender as ToolStripItem)?.Tag as SelectionBasketItems);
		}

		private void OnAddToFavoritesClick(Object sender, EventArgs e) {
			// The favorites page reloads on the next show if it is open then.
			Get.SaniSelector.Favorites.AddToFavorites(this.SelectedObjects);
			this.NeedRefreshFavoritesList = true;
		}

		private void OnAddSeriesToFavoritesClick(Object sender, EventArgs e) {
			// Without a selected series nothing is added.
			if (this.databaseNavigator.CurrentSeries != null) {
				Get.SaniSelector.Favorites.AddToFavorites(SanitaryDataAccess.Instance.GetSanitaryObjects(this.databaseNavigator.CurrentSeries));
				this.NeedRefreshFavoritesList = true;
			}
		}

		private void OnExportToFileClick(Object sender, EventArgs e) {
			SanitaryFileExchange.ExportObjects(this.SelectedObjects, false);
		}

		private void OnCreateSetClick(Object sender, EventArgs e) {
			// Sets are built from the selection and the object sets tab is brought up to show
			// them.
			this.ObjectSetsControl.CreateSetsAutomatically(this.SelectedObjects.ToList());
			this.SelectNavigatorTab(true);
		}

		private void OnCreateSetsClick(Object sender, EventArgs e) {
			var nav = this.databaseNavigator;
			// Uses the selected series, or every object of the current database when none is
			// selected; the series name, if any, is passed along.
			var objects = nav.CurrentSeries != null
				? SanitaryDataAccess.Instance.GetSanitaryObjects(nav.CurrentSeries)
				: SanitaryDataAccess.Instance.GetSanitaryObjects(nav.CurrentDatabase);
			this.ObjectSetsControl.CreateSetsAutomatically(objects, nav.CurrentSeries?.ToString());
			this.SelectNavigatorTab(true);
		}

		private void OnShowObjectProperties(ISanitary sanitaryObject) {
			// The list is redrawn only when the dialog reports a change.
			if (SanitarySelectionHandler.ShowSanitaryPropertiesDialog(this, sanitaryObject)) {
				this.objectListView.RefreshSelectedItems();
			}
		}

		private void OnPropertiesClick(Object sender, EventArgs e) {
			var selected = this.SelectedObjects.FirstOrDefault();
			if (selected != null) {
				this.OnShowObjectProperties(selected);
			}
		}

		private void OnDatabasePropertiesClick(Object sender, EventArgs e) {
			// The selected node's tag decides what the properties dialog shows; the out value is
			// not used.
			SanitarySelectionHandler.ShowPropertiesForItem(this, this.databaseNavigator.GetSelectedNode()?.Tag, this.databaseNavigator.CurrentDatabase, out _);
		}

		private void OnEditDrametroInfoClick(Object sender, EventArgs e) {
			// The dialog is disposed after it closes, and nothing is reloaded afterwards.
			using (var form = new SanitaryPropertiesForm()) {
				form.SetSanitaryObjects(this.SelectedObjects.ToList());
				form.ShowDialog(this);
			}
		}

		/// <summary>
		/// Opens the hub's front division editor on the first selected kitchen object.
		/// </summary>
		private void OnEditIdmFrontDivisionClick(Object sender, EventArgs e) {
			if (this.SelectedObjects.FirstOrDefault() is IDMObjectData idm) {
				ServiceHub.Instance.FrontDivisionEditorForm.LoadObject(idm.IDMObject);
				// The object is written back to its catalogue only when the editor closes with OK.
				if (ServiceHub.Instance.FrontDivisionEditorForm.ShowDialog(this) == DialogResult.OK) {
					IdmObjectsEditor.Instance.UpdateObjectFrontDivision2(idm.IDMObject, idm.IDMObject.DatabaseInfo);
					this.objectListView.RefreshSelectedItems();
					this.sanitaryObjectViewer.ShowSanitaryObject(idm, true);
				}
			}
		}

		private void OnCopyFrontDivisionClick(Object sender, EventArgs e) {
			// Cloned at copy time, so later edits to the source do not change what is pasted; when
			// the first selected object is not a kitchen object, the buffer becomes null.
			this.copiedFrontDivision = (this.SelectedObjects.FirstOrDefault() as IDMObjectData)?.IDMObject.FrontDivisions?.Clone();
		}

		/// <summary>
		/// Gives every selected kitchen object its own copy of the copied front divisions and
		/// stores it in its catalogue.
		/// </summary>
		private void OnPasteFrontDivisionClick(Object sender, EventArgs e) {
			if (this.copiedFrontDivision == null) {
				return;
			}

			foreach (var idm in this.SelectedObjects.OfType<IDMObjectData>()) {
				idm.IDMObject.FrontDivisions = this.copiedFrontDivision.Clone();
				IdmObjectsEditor.Instance.UpdateObjectFrontDivision2(idm.IDMObject, idm.IDMObject.DatabaseInfo);
			}

			this.objectListView.RefreshSelectedItems();
		}

		private void OnExportDatabaseClick(Object sender, EventArgs e) {
			SanitaryFileExchange.ExportDatabase(this.databaseNavigator.CurrentDatabase, this.databaseNavigator.CurrentSeries);
		}

		private void OnImportDatabaseClick(Object sender, EventArgs e) {
			var db = this.databaseNavigator.CurrentDatabase;
			// After the import the database is reloaded in the tree and the list reloaded by
			// force.
			SanitaryFileExchange.ImportDatabase(db, this.databaseNavigator.CurrentSeries);
			this.databaseNavigator.ReloadDatabase(db);
			this.LoadCurrentDatabaseObjects(true);
		}

		private void OnCreateDatabaseSetupClick(Object sender, EventArgs e) {
			var db = this.databaseNavigator.CurrentDatabase;
			using (var dialog = new SaveFileDialog { Filter = "Zip (*.zip)|*.zip", FileName = db?.BrandID }) {
				// Without a database the dialog is not shown; the file name defaults to the brand
				// ID.
				if (db != null && dialog.ShowDialog(this) == DialogResult.OK) {
					SanitaryFileExchange.ExportSetupArchive(db, dialog.FileName);
				}
			}
		}

		/// <summary>
		/// Enables the object items by the list selection and rebuilds the basket submenu. The
		/// menu opens only over a selection.
		/// </summary>
		private Boolean UpdateMainContextMenuItems() {
			var selected = this.SelectedObjects;
			var hasSelection = selected.Count > 0;
			// The front division items need at least one kitchen object in the selection; paste
			// also needs a copied division.
			var kitchen = selected.Any(s => s is IDMObjectData);
			this.menuItemAddToBasket.Enabled = hasSelection;
			this.menuItemAddToFavorites.Enabled = hasSelection;
			this.menuItemCopy.Enabled = hasSelection;
			this.menuItemDelete.Enabled = hasSelection;
			this.menuItemProperties.Enabled = hasSelection;
			this.menuItemExportToFile.Enabled = hasSelection;
			this.menuItemPaste.Enabled = this.CopyObjects != null;
			this.menuItemCopyIdmFrontDivision.Enabled = kitchen;
			this.menuItemPasteIdmFrontDivision.Enabled = kitchen && this.copiedFrontDivision != null;
			this.UpdateFavoritesBasketProject();
			// False makes OnMainContextMenuOpening cancel the menu.
			return hasSelection || this.CopyObjects != null;
		}

		private void UpdateDatabaseContextMenuItems() {
			this.menuItemDatabasePaste.Enabled = this.CopyObjects != null;
			this.menuItemDatabaseDeleteSeries.Enabled = this.databaseNavigator.CurrentSeries != null;
			// Items added through AddContextMenuItem are re-evaluated on every opening.
			if (this.menuItemConditions != null) {
				foreach (var condition in this.menuItemConditions) {
					condition.Key.Enabled = condition.Value();
				}
			}
		}

		private void CopySelectedObjects() {
			// An empty selection leaves the previous copy in place.
			if (this.SelectedObjects.Count > 0) {
				this.OnCopySaniObjects(this.SelectedObjects.ToList());
			}
		}

		/// <summary>
		/// Pastes the copied objects into the selected series, or into the catalogue's default
		/// series when none is selected.
		/// </summary>
		private void PasteObjects() {
			var db = this.databaseNavigator.CurrentDatabase;
			if (this.CopyObjects == null || db == null) {
				return;
			}

			// The navigator and list are reloaded after the paste so the new objects appear; the
			// out result is ignored.
			SanitaryObjectOperations.PasteSanitaryObjects2(db, this.databaseNavigator.CurrentSeries, this.CopyObjects, out _);
			this.databaseNavigator.ReloadDatabase(db);
			this.LoadCurrentDatabaseObjects(true);
		}

		private void DeleteSelectedObjects() {
			var selected = this.SelectedObjects;
			// Asks before deleting; the list is reloaded only if the deletion reports success.
			if (selected.Count == 0 || PritezaMessageBox.Show(FrameworkStrings.DELETE + "?", PritezaMessageBoxTypes.Question) != DialogResult.Yes) {
				return;
			}

			if (SanitaryObjectOperations.DeleteSanitaryObjects(selected)) {
				this.LoadCurrentDatabaseObjects(true);
			}
		}

		private void ExportPrices(List<ISanitary> sanitaryObjects) {
			// Exports with the current database's brand ID, which is null when no database is
			// selected.
			SanitaryPriceHelper.ExportPrices(this, this.databaseNavigator.CurrentDatabase?.BrandID, sanitaryObjects, Phase.Comma);
		}

		private void ShowSettings() {
			using (var dialog = new ViewSettingsDialog()) {
				// On OK the new background is applied and both the navigator and the list are
				// reloaded.
				if (dialog.ShowDialog(this) == DialogResult.OK) {
					this.ApplyBackgroundColor(dialog.GetBackColor());
					this.RefreshDatabaseNavigator();
					this.LoadCurrentDatabaseObjects(true);
				}
			}
		}

		/// <summary>
		/// Adds a series to the selected user catalogue through the series dialog.
		/// </summary>
		private void AddSeries() {
			// Only SaniDatabase catalogues take new series; any other database type returns.
			var db = this.databaseNavigator.CurrentDatabase as SaniDatabase;
			if (db == null) {
				return;
			}

			using (var dialog = new AddSeriesDialog()) {
				// The dialog starts from a new series with ID 0 and the default name, in the
				// catalogue's database.
				dialog.LoadSeries(new SaniSeries(0, DrametroResourceStrings.NEW_SERIES, db.Database));
				if (dialog.ShowDialog(this) == DialogResult.OK) {
					SaniDBManager.Instance.GetManufacturerDBManager(db.Database).InsertSeries(dialog.Series);
					this.databaseNavigator.ReloadDatabase(db);
				}
			}
		}

		private void DeleteSeries() {
			var series = this.databaseNavigator.CurrentSeries;
			if (series == null || PritezaMessageBox.Show(DrametroResourceStrings.DELETE_SERIES, PritezaMessageBoxTypes.Question) != DialogResult.Yes) {
				return;
			}

			if (SanitaryObjectOperations.DeleteSanitarySeries(series)) {
				// On success the series' database is reloaded and the list emptied, since its
				// objects are gone.
				this.databaseNavigator.ReloadDatabase(series.Database);
				this.objectListView.ClearList();
			}
		}

		/// <summary>
		/// Adds a new object to the selected series (or the default series) of a user catalogue; with a file, the
		/// dialog opens with the file's model imported.
		/// </summary>
		private void AddObject(String fileName = null) {
			var db = this.databaseNavigator.CurrentDatabase;
			// Falls back to the catalogue's default series, created if needed; anything that is
			// not a SaniSanitarySeries ends the call.
			var series = this.databaseNavigator.CurrentSeries ?? (db == null ? null : SanitaryObjectOperations.GetOrCreateDefaultSeries(db));
			if (!(series is SaniSanitarySeries saniSeries)) {
				return;
			}

			using (var form = new AddSaniObjectForm()) {
				form.SetSaniSeries(saniSeries.Series);
				if (fileName != null) {
					// With a file, the model is imported into the form before it is shown.
					form.ImportObject(form, fileName);
				}
				if (form.ShowDialog(this) == DialogResult.OK) {
					// Saved only on OK, then the list is reloaded by force.
					SanitaryObjectPersister.SaveSaniObject(form.SaniObject, form.Object3D, form.ObjectPreviewImage, true);
					this.LoadCurrentDatabaseObjects(true);
				}
			}
		}

		/// <summary>
		/// A model file dropped on the list becomes a new object of the user catalogue, through the add-object dialog.
		/// </summary>
		private void ImportFile(String fileName) {
			this.AddObject(fileName);
		}

		/// <summary>
		/// A group object dropped on the list (from a web page) is stored as an object of the selected series (or
		/// the default series) of the user catalogue, as the module adds room elements to a series.
		/// </summary>
		private void ReplaceByGroupObject(GroupObject groupObject) {
			var db = this.databaseNavigator.CurrentDatabase;
			var series = this.databaseNavigator.CurrentSeries ?? (db == null ? null : SanitaryObjectOperations.GetOrCreateDefaultSeries(db));
			// The group object is added through a named operation, and its Boolean result decides
			// whether the list is reloaded.
			if (series is SaniSanitarySeries
			    && (Boolean) Get.OperationManager.Execute("bool ElneNo::AddRoomElementToSeries(List<RoomElement> roomElements, ISanitarySeries series)", new List<RoomElement> { groupObject }, series)) {
				this.LoadCurrentDatabaseObjects(true);
			}
		}

		/// <summary>
		/// Adds a snapping point to each selected catalogue (Drametro) object that has none: in the middle of the
		/// object's back, on the floor, where the wall snapping takes the object.
		/// </summary>
		private void OnAddSnappingPointClick(Object sender, EventArgs e) {
			foreach (var data in this.SelectedObjects.OfType<DrametroObjectData>()) {
				var db = data.DrametroObject.DB;
				// A missing point collection starts empty; objects that already have a snapping
				// point are skipped.
				var points = db.ReadConnectionPoints(data.DrametroObject.ID) ?? new PunktCollection();
				if (points.OfType<SanitaryConnectionPoint>().Any(p => p.ConnectionType == ConnectionPointTypes.SnappingPoint)) {
					continue;
				}

				var box = SanitaryGeometryBuilder.GetObject3DCopy(data).CalculateBoundingBox();
				// The point sits at the middle of the bounding box in X and at its minimum in Y
				// and Z; a box from -300 to 300 in X gives X = 0.
				points.Add(new SanitaryConnectionPoint(ConnectionPointTypes.SnappingPoint, new Point3D((box.MinX + box.MaxX) / 2, box.MinY, box.MinZ), new Vector3D(1, 0, 0), new Vector3D(0, 0, 1)));
				db.SaveConnectionPoints(points, data.DrametroObject.ID);
			}
			this.objectListView.RefreshSelectedItems();
		}

		private void OnPublishToPriteZa360Click(Object sender, EventArgs e) {
			// Passes the form and a copy of the selection to a named operation.
			Get.OperationManager.Execute("void ShowOnlineFileUploadingDialog(Form, List<object>)", this, this.SelectedObjects.ToList());
		}

		/// <summary>
		/// Fetches the latest prices of the selected brand from its price route and shows the objects with them.
		/// </summary>
		private void GetLastPrices() {
			var db = this.databaseNavigator.CurrentDatabase;
			// Reloads the list only when at least one price was fetched.
			if (db != null && DatabasePriceManager.Instance.GetLatestSaniPrices(db.BrandID) > 0) {
				this.LoadCurrentDatabaseObjects(true);
			}
		}

		/// <summary>
		/// The picture generator of the module's dialogs, for the checked catalogues.
		/// </summary>
		private void GeneratePictures() {
			ServiceHub.Instance.PictureGeneratorForm.ShowDialog(this);
			// Afterwards the selected items are redrawn.
			this.objectListView.RefreshSelectedItems();
		}

		/// <summary>
		/// Unloads the selected catalogue as the updates manager uninstalls it, after the user agrees.
		/// </summary>
		private void OnUninstallDatabaseClick(Object sender, EventArgs e) {
			// Refreshes the update list if needed before looking up the catalogue; without an
			// update entry the user is not asked.
			UpdateItemManager.GetLatestAvailableUpdateItemsInfoIfNeed();
			var info = UpdateCommonFunctionality.GetUpdateItemInfo(this.databaseNavigator.CurrentDatabase);
			if (info != null && PritezaMessageBox.Show(DrametroResourceStrings.DO_YOU_REALY_WANT_TO_UNINSTALL_DB, PritezaMessageBoxTypes.Question) == DialogResult.Yes) {
				UpdateCommonFunctionality.UninstallDatabase(info);
				this.RefreshDatabaseNavigator();
			}
		}

		private void OnGetLatestVersionClick(Object sender, EventArgs e) {
			Get.OperationManager.Execute("void GetLatestVersion(Database)", this, this.databaseNavigator.CurrentDatabase);
		}

		/// <summary>
		/// With the company's PriteZa Server: a newer version of the selected catalogue there is taken through the
		/// client's window; otherwise the catalogue's setup is made and published to the server.
		/// </summary>
		private void OnSynchronizeDatabaseClick(Object sender, EventArgs e) {
			var db = this.databaseNavigator.CurrentDatabase;
			if (db == null) {
				return;
			}

			var newer = Get.OperationManager.Execute("void PritezaClient::GetListAvaiblableSaniUpdates()") as List<String>;
			// A newer version counts when any listed name starts with the brand name, ignoring
			// case.
			if (newer != null && newer.Any(name => name.StartsWith(db.BrandName, StringComparison.OrdinalIgnoreCase))) {
				Get.OperationManager.Execute("void PritezaClient::RunPritezaClient()", this);
				return;
			}

			ServiceHub.Instance.DatabaseSetupForm.LoadDatabase(db);
			ServiceHub.Instance.DatabaseSetupForm.ShowDialog(this);
		}

		/// <summary>
		/// Debug buttons: adds the selected objects (brand and order number, one a line) to the
		/// list file of an improvement run in the user data folder.
		/// </summary>
		private void ExecuteObjectImprovementAction(String listFileName) {
			// Each selected object gives one line BrandID;OrderNumber; the file is created when
			// missing and never overwritten.
			var lines = this.SelectedObjects.Select(s => s.BrandID + ";" + s.OrderNumber).ToList();
			File.AppendAllLines(Path.Combine(Get.PritezaSettings.UserDataPath, listFileName), lines);
			// Shows the count and the file, e.g. "3 -> DoubleSideObjects.ds" for three selected
			// objects.
			this.labelImprovementActionFeedback.Text = lines.Count + " -> " + listFileName;
		}
		#endregion
	}
#nullable restore
}
