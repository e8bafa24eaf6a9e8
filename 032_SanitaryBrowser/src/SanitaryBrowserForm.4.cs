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

    public partial class SanitaryBrowserForm {
		#region "Events"
		/// <summary>
		/// Occurs after the skin has changed and initiates an update of all icons in the dialog.
		/// </summary>
		/// <param name="sender">The Sender.</param>
		/// <param name="e">The EventArgs.</param>
		private void OnSkinChanged(Object sender, System.EventArgs e) {
			this.UpdateIcons();
		}

		/// <summary>
		/// Keeps the category filters of the database navigator and the favorites tree in line with
		/// the current set type. The filters are active only while the object-sets tab is selected.
		/// </summary>
		private void OnSetTypeChanged(Object sender, EventArgs e) {
			this.databaseNavigator.SetCategoryFilter(this.ObjectSetsControl.GetCurrentSetType());
			this.databaseNavigator.SetShowAllItems(this.mainTabs.SelectedTab == this.objectSetsTab);
			this.databaseNavigator.Invalidate();

			this.favoritesTreeView.SetCategoryFilter(this.ObjectSetsControl.GetCurrentSetType());
			this.favoritesTreeView.SetCategoryFilterActive(this.mainTabs.SelectedTab == this.objectSetsTab);
			this.favoritesTreeView.Invalidate();
		}

		private void ObjectSetsControl_UpdateFavoritesSets(Object sender, EventArgs e) {
			this.UpdateFavoriteSets(true);
		}

		/// <summary>
		/// Toggles the side browser. The control is created lazily on first use at 60 percent of
		/// the tab width; for example, a 1243-pixel tab gives 745 pixels.
		/// </summary>
		private void OpenObjectSideBrowserCommand_Action(Object m, EventArgs n) {
			this.splitterObjectSet.Visible = !this.splitterObjectSet.Visible;
			this.panelLightObjectBrowser.Visible = !this.panelLightObjectBrowser.Visible;
			if (this.lightObjectBrowser == null) {
				this.panelLightObjectBrowser.SuspendLayout();
				this.lightObjectBrowser = new LightObjectBrowserControl();
				this.lightObjectBrowser.Dock = DockStyle.Fill;
				this.lightObjectBrowser.Height = this.objectSetsTab.Height - this.panelTopLightObjectBrowser.Height;
				this.lightObjectBrowser.Width = (int) (this.objectSetsTab.Width * 0.6);
				this.lightObjectBrowser.Location = new Point(0, this.panelTopLightObjectBrowser.Height);
				this.panelLightObjectBrowser.Width = (int) (this.objectSetsTab.Width * 0.6);
				this.lightObjectBrowser.InitializeBasketBrowser();
				this.lightObjectBrowser.SelectedItemChanged += this.OnSanitaryObjectSelectionChanged;
				this.lightObjectBrowser.ShowObjectProperties += this.OnShowObjectProperties;
				this.lightObjectBrowser.CopySaniObjects += this.OnCopySaniObjects;
				this.panelLightObjectBrowser.Controls.Add(this.lightObjectBrowser);
				this.panelLightObjectBrowser.ResumeLayout(false);
			}

			// The search database is taken from the selected set and falls back to the control's
			// DBShortName when the set has none.
			if (this.panelLightObjectBrowser.Visible) {
				var dataBaseForSearch = this.ObjectSetsControl.SelectedSet?.DBName;
				if (String.IsNullOrEmpty(dataBaseForSearch)) {
					dataBaseForSearch = this.ObjectSetsControl.DBShortName;
				}
				this.lightObjectBrowser.BringToFront();
				this.lightObjectBrowser.ApplyDatabaseSelection(this.FilterMode, dataBaseForSearch);
			}
		}

		/// <summary>
		/// Copies into a new list so later changes to the source do not affect it, and puts only a
		/// placeholder text on the clipboard.
		/// </summary>
		private void OnCopySaniObjects(List<ISanitary> objects) {
			this.CopyObjects = new List<ISanitary>();
			this.CopyObjects.AddRange(objects);
			Clipboard.SetDataObject(new DataObject(DataFormats.Text, "Copy Objects"));
		}

		private void OnSanitaryObjectSelectionChanged(ISanitary m) {
			this.sanitaryObjectViewer.ShowSanitaryObject(m, true);
		}

		private void OnCloseObjectBrowserClick(Object m, EventArgs n) {
			this.ObjectSetsControl.CloseObjectBrowser();
		}

		private void FavoriteSetsControlRemovedSetEvent(Object sender, EventArgs e) {
			this.favoritesTreeView.RebuildTree();
		}

		private void OnSetDoubleClicked(object sender, EventArgs e) {
			base.OnButtonOkClick(sender, e);
		}

		private void OnNavigatorTabChanged(Object m, EventArgs n) {
			this.UpdateNavigatorSelection();
			this.UpdateButtonStates();
		}

		/// <summary>
		/// Resets AcceptButton every time; the web tabs clear it again so Enter goes to the
		/// embedded browser and does not close the dialog.
		/// </summary>
		private void OnMainTabChanged(Object m, EventArgs n) {
			this.AcceptButton = this.buttonOpen;
			var isfavorite = this.mainTabs.SelectedTab == this.objectSetsTab;
			this.databaseNavigator.SetGroupComboEnabled(!isfavorite);
			this.databaseNavigator.SetCategoryFilter(this.ObjectSetsControl.GetCurrentSetType());
			this.databaseNavigator.SetShowAllItems(isfavorite);
			this.databaseNavigator.Invalidate();
			this.favoritesTreeView.ShowObjectSetPanel = isfavorite;
			if (isfavorite) {
				// The object-sets view works without product grouping, so the group mode is reset
				// to None and the group combo is disabled.
				this.ApplyProductGroupMode(Priteza.Datamodel.Additional.SaniBrowser.ProductGroupModes.None);
			}

			if (this.mainTabs.SelectedTab == this.priteZa360Tab) {
				this.priteza360WebBrowser.Show3DObjects();
				this.panelBottom.Visible = false;
				this.AcceptButton = null;
			}else if (this.mainTabs.SelectedTab == this.sketchupTab) {
				this.panelBottom.Visible = false;
				this.AcceptButton = null;
			}
			else {
				// Reloads the current navigator selection for non-web tabs; a null argument is
				// passed as the event args.
				this.OnDatabaseNavigatorAfterSelect(m, null);
				this.panelBottom.Visible = true;
			}

			this.UpdateButtonStates();
			if (this.navigatorTabs.SelectedTab == this.favoritesTab) {
				this.favoritesTreeView.RebuildTree();
				this.ShowFavoriteObjects();
			}

			this.favoritesTreeView.SetCategoryFilter(this.ObjectSetsControl.GetCurrentSetType());
			this.favoritesTreeView.SetCategoryFilterActive(isfavorite);
			this.favoritesTreeView.Invalidate();
		}

		private void OnMainSplitterMoved(Object m, SplitterEventArgs n) {
			ModuleProperties.Instance.BrowserMainSplitterPosition = this.splitterMain.SplitPosition;
		}

		private void OnPreviewSplitterMoved(Object m, SplitterEventArgs n) {
			ModuleProperties.Instance.BrowserPreviewSplitterPosition = this.splitterPreview.SplitPosition;
		}

		private void OnPreviewButtonClick(Object m, EventArgs n) {
			this.SetPreviewVisible(!this.panelPreviewObject.Visible);
		}

		private void OnMainContextMenuOpening(Object m, CancelEventArgs n) {
			// The menu is cancelled when the cursor is inside the list's panels, and also when no
			// item applies.
			if (this.objectListView.IsCursorOutsidePanels() == false) {
				n.Cancel = true;
				return;
			}

			if (this.UpdateMainContextMenuItems() == false) {
				n.Cancel = true;
			}
		}

		private void OnDatabaseContextMenuOpening(Object m, CancelEventArgs n) {
			this.UpdateDatabaseContextMenuItems();
		}

		private void OnCopyClick(Object m, EventArgs n) {
			this.CopySelectedObjects();
		}

		private void OnCancelButtonClick(Object m, EventArgs n) {
			// Calls the closing logic directly, so background work is stopped even though this is
			// not a real close event.
			this.OnClosing(new CancelEventArgs());
		}

		private void OnFavoritesTreeAfterSelect(Object m, TreeViewEventArgs n) {
			this.CurrentSelectedObject = n.Node.Tag;
			using (new WaitCursor()) {
				this.ShowFavoriteObjects();
				this.UpdateFavoriteSets(true);
			}
		}

		private void OnCollapseAllClick(Object m, EventArgs n) {
			if (this.navigatorTabs.SelectedTab == this.databaseTab) {
				this.databaseNavigator.CollapseAllNodes();
				return;
			}

			if (this.navigatorTabs.SelectedTab == this.favoritesTab) {
				this.favoritesTreeView.CollapseAll();
			}
		}

		private void ShowCustomObjects(List<ISanitary> m) {
			this.objectListView.ShowObjects(m);
		}

		private void DisableAcceptButton(Object m, EventArgs n) {
			this.AcceptButton = null;
		}

		private void RestoreAcceptButton(Object m, EventArgs n) {
			this.AcceptButton = this.buttonOpen;
		}

		private void OnCellValueChanged(String m, Object n, ISanitary p) {
			this.ApplyPriceChange(m, n, p);
		}

		private void OnLandingItemClick(Object m) {
			if (this.navigatorTabs.SelectedTab == this.databaseTab) {
				this.databaseNavigator.SelectByTag(m);
			}
		}

		private void OnBackButtonClick(Object m, EventArgs n) {
			if (this.navigatorTabs.SelectedTab == this.databaseTab) {
				// Remembers the current node's tag so the landing view can highlight where the
				// user came from.
				this.objectListView.SelectedLandingItem = this.databaseNavigator.GetSelectedNode()?.Tag;
				if (this.databaseNavigator.IsTreeFiltered()) {
					this.objectListView.ShowObjects((ISanitaryDatabase)null, null, false);
					return;
				}
			}else if(this.navigatorTabs.SelectedTab == this.favoritesTab) {
				this.objectListView.SelectedLandingItem = this.favoritesTreeView.SelectedNode?.Tag;
				this.favoritesTreeView.SelectParentNode();
			}
		}

		private void OnObjectDoubleClick(Object m, EventArgs n) {
			NavigateObject(n);
		}

		private void OnExportPriceClick(Object m, List<ISanitary> n) {
			this.ExportPrices(n);
		}

		private void OnImportPriceClick(Object m, EventArgs n) {
			using (new WaitCursor()) {
				// Afterwards the list is reloaded so the imported prices become visible.
				SanitaryPriceHelper.ImportPrices(this);
				this.objectListView.ClearList();
				this.LoadCurrentDatabaseObjects(false);
			}
		}

		private void OnCloseInfoClick(Object m) {
			this.objectListView.SetExtendedInfoChecked(false);
		}

		private void OnPrintQrCodeDbClick(Object m, EventArgs n) {
			// The null-conditional makes the null and the empty selection behave the same: no
			// dialog is shown.
			if (this.SelectedObjects?.Count > 0) {
				SystemDialogController.Instance.GenerateQrCodeForm.Init(this.SelectedObjects);
				SystemDialogController.Instance.GenerateQrCodeForm.ShowDialog(this);
			}
		}

		private void OnDeleteClick(Object m, EventArgs n) {
			using (new WaitCursor()) {
				this.DeleteSelectedObjects();
			}
		}

		private void OnSettingsClick(Object m, EventArgs n) {
			this.ShowSettings();
		}

		private void OnAddSeriesClick(Object m, EventArgs n) {
			this.AddSeries();
		}

		private void OnDeleteSeriesClick(Object m, EventArgs n) {
			using (new WaitCursor()) {
				this.DeleteSeries();
			}
		}

		private void OnRemoveFromFavoritesClick(Object m, EventArgs n) {
			using (new WaitCursor()) {
				this.RemoveFromFavorites();
			}
		}

		private void OnAddObjectClick(Object m, EventArgs n) {
			this.AddObject();
		}

		private void OnPasteClick(Object m, EventArgs n) {
			using (new WaitCursor()) {
				this.PasteObjects();
			}
		}

		private void OnDatabasePasteClick(Object m, EventArgs n) {
			using (new WaitCursor()) {
				this.PasteObjects();
			}
		}

		private void OnReloadDatabases(Object m, EventArgs n) {
			using (new WaitCursor()) {
				SanitarySelectionHandler.ReloadDatabases();
				this.databaseNavigator.RefreshTree();
			}
		}

		private void OnObjectListDragDrop(Object m, DragEventArgs n) {
			using (new WaitCursor()) {
				this.ImportDroppedData(n);
			}
		}

		private void OnItemDrag(Object m, ItemDragEventArgs n) {
			this.StartItemDrag();
			// The flag is set after the drag starts; OnActivated uses it together with
			// ItemIsPlaced.
			ItemIsDraging = true;
		}

		private void OnCurrentRoomObjectChanged() {
			ItemIsPlaced = true;
		}

		private void OnGetLastPricesClick(Object m, EventArgs n) {
			using (new WaitCursor()) {
				this.GetLastPrices();
			}
		}

		private void OnGeneratePicturesClick(Object m, EventArgs n) {
			this.GeneratePictures();
		}

		private void OnReloadDatabasesClick(Object m, EventArgs n) {
			using (new WaitCursor()) {
				SanitarySelectionHandler.ReloadDatabases();
				this.databaseNavigator.RefreshTree();
			}
		}

		/// <summary>
		/// Each debug button passes a fixed list file name to the improvement action.
		/// </summary>
		private void OnNormalsRebuildClick(Object m, EventArgs n) {
			ExecuteObjectImprovementAction("NormalsRebuildObjects.ns");
		}

		private void OnDoubleSideClick(Object m, EventArgs n) {
			ExecuteObjectImprovementAction("DoubleSideObjects.ds");
		}

		private void OnFlipNormalsClick(Object m, EventArgs n) {
			ExecuteObjectImprovementAction("NormalsFlipObjects.nf");
		}
		#endregion
	}
#nullable restore
}
