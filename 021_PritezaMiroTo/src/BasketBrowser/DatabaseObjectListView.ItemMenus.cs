using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Viewpoints;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Framework;
using Priteza.Framework.DB.Managers.Favorites;
using Priteza.Framework.Document.Selectors;
using Priteza.Framework.ObjectShells;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Datamodel.Document;

namespace Priteza.MiroTo.BasketBrowser
{
	public partial class DatabaseObjectListView : UserControl
	{
		// Context menu items built on first use by the Get...MenuItems methods below.
		private List<ToolStripItem> m_tilesItemActionItems;
		private List<ToolStripItem> m_sanitaryObjectsMenu;
		private List<ToolStripItem> m_andAddMaterialMenuItems;
		private List<ToolStripItem> m_viewpointsMenuActionItems;
		private List<ToolStripItem> m_templateMenuActionItems;
		private AdvancedToolStripMenuItem m_generateQrCodeForTilesMenuItem;
		private AdvancedToolStripMenuItem m_advancedToolStripMenuItemFiltersSanitaryObjects;
		private AdvancedToolStripMenuItem m_deleteViewpointItem;
		private AdvancedToolStripMenuItem m_renameViewpointItem;
		private AdvancedToolStripMenuItem m_refreshViewpointsItem;

		/// <summary>
		/// Rebuilds the context menu every time it opens. Cancelling hides the menu completely. The
		/// kind-specific items from ItemsMenu are inserted at the top, and the visibility of the
		/// general items then depends on the DatabaseType of the first selected object.
		/// </summary>
		private void m_toolStripLvMaterial_Opening(object sender, CancelEventArgs e)
		{
			if (!ReactOnMouseClick)
			{
				e.Cancel = true;
				return;
			}

			e.Cancel = false;
			Get.UIManager.SetDefaultToolType();
			// A null list means the current database has no kind-specific actions. The menu is
			// then only suppressed when nothing is selected.
			var items = ItemsMenu();
			if (items != null)
			{
				InitMenu(items);
			}
			else if (imageListView.SelectedItems.Count == 0)
			{
				e.Cancel = true;
				return;
			}

			IDatabaseObject databaseObject = (imageListView.SelectedItem as ListViewItem)?.Tag as IDatabaseObject;
			if (databaseObject?.DatabaseType == DatabaseTypes.Tiles)
			{
				menuItemProportionalThumbs.Visible = true;
				menuItemShowInfoSymbols.Visible = true;
				menuItemProportionalThumbs.Checked = Get.PritezaSettings.CurrentUserSettings.ShowProportionalTileThumbs;
				menuItemShowInfoSymbols.Checked = Get.PritezaSettings.CurrentUserSettings.ShowTileInfoSymbols;
			}
			else
			{
				menuItemProportionalThumbs.Visible = false;
				menuItemShowInfoSymbols.Visible = false;
			}

			// The listed database types get no context menu at all, even when kind-specific items
			// were inserted above.
			if (databaseObject != null)
			{
				if (databaseObject.DatabaseType == DatabaseTypes.Product || databaseObject.DatabaseType == DatabaseTypes.MirrorCabinet
					|| databaseObject.DatabaseType == DatabaseTypes.Windows || databaseObject.DatabaseType == DatabaseTypes.Mirror
					|| databaseObject.DatabaseType == DatabaseTypes.Room || databaseObject.DatabaseType == DatabaseTypes.Glasses || databaseObject.DatabaseType == DatabaseTypes.Doors || databaseObject.DatabaseType == DatabaseTypes.BasinStone || databaseObject.DatabaseType == DatabaseTypes.Colors || databaseObject.DatabaseType == DatabaseTypes.PictureFrame || databaseObject.DatabaseType == DatabaseTypes.B4AAssets || databaseObject.DatabaseType == DatabaseTypes.SelectedItemTemplate || databaseObject.DatabaseType == DatabaseTypes.RenderTemplates || databaseObject.DatabaseType == DatabaseTypes.Screenshot || databaseObject.DatabaseType == DatabaseTypes.ProductDisplay)
				{
					e.Cancel = true;
					return;
				}
			}
			else
			{
				// No object is selected, so the item-level actions are hidden and only the
				// inserted kind-specific items stay visible.
#if OTHER_VERSION // another version's save, hide-container, rename and add-on items; this menu has none of them
				m_saveToBasketMenuItem.Visible = false;
				m_addHideContainerMenuItem.Visible = false;
				toolStripMenu_renameRdb.Visible = false;
#endif
				menuItemAddToBasket.Visible = false;
				menuItemAddToFavorites.Visible = false;
				menuItemDelete.Visible = false;
#if OTHER_VERSION
				addAddOnPropertiesToolStripMenuItem.Visible = false;
#endif

				return;
			}

			bool isVideoDatabaseSelected = databaseObject.DatabaseType == DatabaseTypes.Video;
			bool isPresentationDatabaseSelected = databaseObject.DatabaseType == DatabaseTypes.Presentation;
			bool isWordExportTemplate = databaseObject.DatabaseType == DatabaseTypes.WordExportTemplate;
			bool isPdfExportTemplate = databaseObject.DatabaseType == DatabaseTypes.PDFExportTemplate;
			bool isProjectMediaDatabaseSelected = databaseObject.DatabaseType == DatabaseTypes.ProjectMedia;
			bool isViewpointDatabaseSelected = databaseObject.DatabaseType == DatabaseTypes.Viewpoint;
			bool isProjectDatabaseSelected = databaseObject.DatabaseType == DatabaseTypes.Project;
			bool isEnvironment = databaseObject.DatabaseType == DatabaseTypes.Environment;
			bool isWordMailDatabaseSelected = databaseObject.DatabaseType == DatabaseTypes.WordMail;
#if OTHER_VERSION
			// Hide Save to Basket only for Sanitary Mirror models
			m_saveToBasketMenuItem.Visible = !DatabaseItemActionHelper.IsSanitaryMirrorModel(databaseObject);
#endif
			bool isFavoriteCategory = databaseObject.DatabaseType == DatabaseTypes.FavoriteCategories || databaseObject.DatabaseType == DatabaseTypes.MaterialGroup || databaseObject.DatabaseType == DatabaseTypes.FavoriteSeries;
			if (databaseObject.DatabaseType == DatabaseTypes.Tiles || databaseObject is ISanitaryDatabaseObject || isFavoriteCategory)
			{
				bool addBasketVisible = DatabaseItemActionHelper.IsAddBasketStripMiVisible(databaseObject);
				// The two entries are exclusive: exactly one of Add to Basket and Add to Favorites
				// shows, and the helper decides which.
				menuItemAddToBasket.Visible = !addBasketVisible;
				menuItemAddToFavorites.Visible = addBasketVisible;
			}
			else
			{
				menuItemAddToBasket.Visible = false;
				menuItemAddToFavorites.Visible = false;
			}

#if OTHER_VERSION
			m_addHideContainerMenuItem.Visible = !isWordMailDatabaseSelected && !isFavoriteCategory && !isProjectMediaDatabaseSelected && !isViewpointDatabaseSelected && !isVideoDatabaseSelected && !isProjectDatabaseSelected && !isEnvironment && !isPresentationDatabaseSelected && !isWordExportTemplate && !isPdfExportTemplate;
#endif
			menuItemDelete.Visible = !isProjectMediaDatabaseSelected && !isViewpointDatabaseSelected && !isProjectDatabaseSelected && !isEnvironment && !isWordExportTemplate && !isPdfExportTemplate;
			// Favourite categories show Delete but keep it disabled.
			menuItemDelete.Enabled = !isFavoriteCategory && !isProjectMediaDatabaseSelected;
#if OTHER_VERSION
			toolStripMenu_renameRdb.Visible = !isProjectMediaDatabaseSelected && !isViewpointDatabaseSelected && !isVideoDatabaseSelected && !isProjectDatabaseSelected && !isEnvironment && !isPresentationDatabaseSelected && !isWordExportTemplate && !isPdfExportTemplate;
			addAddOnPropertiesToolStripMenuItem.Visible = !isProjectMediaDatabaseSelected && !isViewpointDatabaseSelected && !isVideoDatabaseSelected && !isProjectDatabaseSelected && !isEnvironment && !isPresentationDatabaseSelected && !isWordExportTemplate && !isPdfExportTemplate;
#endif
			UpdateRefVisibility();
		}

		/// <summary>
		/// Inserts the items at the top of the strip. The separator goes in first and the items are
		/// inserted in reverse order, so they end up in list order above it. A null or empty list
		/// leaves the menu unchanged.
		/// </summary>
		private void InitMenu(List<ToolStripItem> items)
		{
			if (items == null || items.Count == 0)
			{
				return;
			}

			// For the template-like and project database types, no separator is added between the
			// inserted items and the standard ones.
			if (CurrentDatabaseBrand != null && CurrentDatabaseBrand.DatabaseType != DatabaseTypes.WordMail && CurrentDatabaseBrand.DatabaseType != DatabaseTypes.Video && CurrentDatabaseBrand.DatabaseType != DatabaseTypes.Project && CurrentDatabaseBrand.DatabaseType != DatabaseTypes.PDFExportTemplate && CurrentDatabaseBrand.DatabaseType != DatabaseTypes.ExcelExportTemplate && CurrentDatabaseBrand.DatabaseType != DatabaseTypes.WordExportTemplate && CurrentDatabaseBrand.DatabaseType != DatabaseTypes.Presentation)
			{
				contextMenuStrip.Items.Insert(0, new ToolStripSeparator());
			}


			for (int i = items.Count - 1; i >= 0; --i)
			{
				contextMenuStrip.Items.Insert(0, items[i]);
			}
		}

		private List<ToolStripItem> ItemsMenu()
		{
			// With neither a brand nor a series set, dbType stays at the enum default, which the
			// switch handles.
			DatabaseTypes dbType = default(DatabaseTypes);
			if (CurrentDatabaseBrand != null)
			{
				dbType = CurrentDatabaseBrand.DatabaseType;
			}
			else if (CurrentDatabaseSeries != null)
			{
				dbType = CurrentDatabaseSeries.DatabaseType;
			}

			switch (dbType)
			{
				case DatabaseTypes.Project:
					return GetProjectMenuItems();
				case DatabaseTypes.ProjectMedia:
					return GetProjectMediaMenuItems();
				case DatabaseTypes.Material:
					// Material actions appear only inside the custom material database. Every
					// other material brand gets no extra items.
					if ((CurrentDatabaseSeries as MaterialDatabaseSeries)?.MaterialSeries?.Brand.BrandID == MaterialBrand.CUSTOM_DATABASE_ID)
					{
						return GetMaterialMenuItems();
					}

					return null;
				case DatabaseTypes.Tiles:
					return GetTilesMenuItems();
				case DatabaseTypes.Sanitary:
				case DatabaseTypes.SanitaryObject:
					return GetSanitaryMenuItems();
				case DatabaseTypes.Video:
				case DatabaseTypes.Presentation:
				case DatabaseTypes.PDFExportTemplate:
				case DatabaseTypes.WordExportTemplate:
					return GetTemplateMenuItems(dbType);
				case DatabaseTypes.Environment:
					return GetEnvironmentMenuItems();
				case DatabaseTypes.Viewpoint:
					return GetViewpointsMenuItems();
				default:
					return null;
			}
		}

		private void showProportionalThumbnailsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			menuItemProportionalThumbs.Checked = !menuItemProportionalThumbs.Checked;
			Get.PritezaSettings.CurrentUserSettings.ShowProportionalTileThumbs = menuItemProportionalThumbs.Checked;
			imageListView.Refresh();
		}

		private void showInfoSymbolsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			menuItemShowInfoSymbols.Checked = !menuItemShowInfoSymbols.Checked;
			Get.PritezaSettings.CurrentUserSettings.ShowTileInfoSymbols = menuItemShowInfoSymbols.Checked;
			imageListView.Refresh();
		}

#if OTHER_VERSION // another version's delete, rename and add-on items; this menu has none of them
		private void m_delete_Click(object sender, EventArgs e)
		{
			// The loop stops at the first selected item that is not a database object. Items
			// before it stay deleted, and no refresh follows.
			IDatabaseObject lastObject = null;
			foreach (ImageListViewItem selectedItem in imageListView.SelectedItems)
			{
				lastObject = (selectedItem as ListViewItem)?.Tag as IDatabaseObject;
				if (lastObject == null)
				{
					return;
				}

				DatabaseItemActionHelper.DatabaseObjectDeleted(lastObject);
			}

			DatabaseItemActionHelper.RefreshComponentAndFo(lastObject);
		}

		private void m_rename_Click(object sender, EventArgs e)
		{
			// As with delete, the loop stops without a refresh at the first selected item that is
			// not a database object.
			IDatabaseObject curObject = null;
			foreach (ImageListViewItem selectedItem in imageListView.SelectedItems)
			{
				curObject = (selectedItem as ListViewItem)?.Tag as IDatabaseObject;
				if (curObject == null)
				{
					return;
				}

				DatabaseItemActionHelper.RenameItem(curObject);
			}

			DatabaseItemActionHelper.RefreshComponentAndFo(curObject);
		}

		private void m_addAddOnToolStrip_Click(object sender, EventArgs e)
		{
			if (imageListView.SelectedItems.Count > 0)
			{
				IDatabaseObject curObject = (imageListView.SelectedItems[0] as ListViewItem)?.Tag as IDatabaseObject;
				if (curObject == null)
				{
					return;
				}

				DatabaseItemActionHelper.AddAddonProperties(curObject);
			}
		}
#endif

		private void ButtonAddToFavoritesClick(object sender, EventArgs e)
		{
			foreach (IDatabaseObject dbObject in SelectedItems)
			{
				DatabaseItemActionHelper.AddDatabaseObjectToFavorites(dbObject);
			}
		}

		private void ButtonClickRemoveFromFavorites(object sender, EventArgs e)
		{
			foreach (IDatabaseObject dbObject in SelectedItems)
			{
				DatabaseItemActionHelper.RemoveDatabaseObjectFromFavorites(dbObject);
			}
		}

		private void m_showInBrowser_Click(object sender, EventArgs e)
		{
			if (imageListView.SelectedItems.Count > 0)
			{
				IDatabaseObject curObject = (imageListView.SelectedItems[0] as ListViewItem)?.Tag as IDatabaseObject;
				if (curObject != null)
				{
					DatabaseItemActionHelper.ShowItemInBrowser(curObject, default(DatabaseTypes));
				}
			}
		}

		private List<ToolStripItem> GetTilesMenuItems()
		{
			Tile tile = (SelectedItem as TileDatabaseObject)?.Tile;
			if (tile == null)
			{
				return null;
			}

			// The list is built once and cached, so later calls return the same instances. The
			// tile check above still runs on every call.
			if (m_tilesItemActionItems != null)
			{
				return m_tilesItemActionItems;
			}

			m_tilesItemActionItems = new List<ToolStripItem>();

			AdvancedToolStripMenuItem mi_setTileFilters = new AdvancedToolStripMenuItem(FrameworkStrings.SET_TILE_FILTERS, null, itemSetTileFiltersToolstrip_Click) { Name = "itemSetTileFilters", AccessibleDescription = nameof(DatabaseObjectListView) };
			// The QR item is shared with the sanitary menu. Whichever builder runs first creates
			// it.
			if (m_generateQrCodeForTilesMenuItem == null)
			{
				m_generateQrCodeForTilesMenuItem = new AdvancedToolStripMenuItem(FrameworkStrings.PRINT_QR_CODE, null, m_printQrCodeMenuItem_Click) { Image = Get.SkinManager.GetIconById("\\Menu\\QRBasket.ico", 16).ToBitmap() };
			}
			m_generateQrCodeForTilesMenuItem.Name = "m_PrintQrCodeMenuItem";
			m_generateQrCodeForTilesMenuItem.AccessibleDescription = nameof(DatabaseObjectListView);

			m_tilesItemActionItems.Add(mi_setTileFilters);
			m_tilesItemActionItems.Add(m_generateQrCodeForTilesMenuItem);
			return m_tilesItemActionItems;
		}

		private List<ToolStripItem> GetSanitaryMenuItems()
		{
			ISanitaryDatabaseObject sanitaryDatabaseObject = SelectedItem as ISanitaryDatabaseObject;
			// Recently selected entries may not have their sanitary object loaded yet. It is
			// fetched here, before the null check below.
			if (sanitaryDatabaseObject is RecentlySelectedSanitaryDatabaseObject recentlySelectedObject && recentlySelectedObject.SanitaryObject == null)
			{
				recentlySelectedObject.SanitaryObject = SanitaryDatabaseManager.Instance.GetSanitaryObject(recentlySelectedObject.RecentlySelectedSanitaryObject);
			}

			if (sanitaryDatabaseObject?.SanitaryObject == null)
			{
				return null;
			}

			// Unlike the tiles list, this list is rebuilt on every call, because whether the
			// filter item is included depends on the current selection.
			this.m_sanitaryObjectsMenu = new List<ToolStripItem>();
			if (this.m_advancedToolStripMenuItemFiltersSanitaryObjects == null)
			{
				this.m_advancedToolStripMenuItemFiltersSanitaryObjects = new AdvancedToolStripMenuItem(FrameworkStrings.SET_FILTERS, null, setFiltersToolStrip_Click);
				this.m_advancedToolStripMenuItemFiltersSanitaryObjects.Name = "m_setFiltersMenuItem";
				this.m_advancedToolStripMenuItemFiltersSanitaryObjects.AccessibleDescription = nameof(DatabaseObjectListView);
			}

			if (m_generateQrCodeForTilesMenuItem == null)
			{
				m_generateQrCodeForTilesMenuItem = new AdvancedToolStripMenuItem(FrameworkStrings.PRINT_QR_CODE, null, m_printQrCodeMenuItem_Click);
				m_generateQrCodeForTilesMenuItem.Image = Get.SkinManager.GetIconById("\\Menu\\QRBasket.ico", 16).ToBitmap();
				m_generateQrCodeForTilesMenuItem.Name = "m_PrintQrCodeMenuItem";
				m_generateQrCodeForTilesMenuItem.AccessibleDescription = nameof(DatabaseObjectListView);
			}

			// Recently selected sanitary objects get no filter action, only QR printing.
			if (!(sanitaryDatabaseObject is RecentlySelectedSanitaryDatabaseObject))
			{
				m_sanitaryObjectsMenu.Add(this.m_advancedToolStripMenuItemFiltersSanitaryObjects);
			}

			m_sanitaryObjectsMenu.Add(m_generateQrCodeForTilesMenuItem);
			return m_sanitaryObjectsMenu;
		}

		private void itemSetTileFiltersToolstrip_Click(object sender, EventArgs e)
		{
			Tile selectedTile = (SelectedItem as TileDatabaseObject)?.Tile;
			if (selectedTile == null)
			{
				return;
			}

			TileFiltersSelector.Instance.SideBrowser.TileSurface = selectedTile.MaterialTemplateType;
			TileFiltersSelector.Instance.SideBrowser.Format = selectedTile.Format;
			TileFiltersSelector.Instance.SideBrowser.TileColor = selectedTile.TileColor;
			FilterChanged();
		}
		private void setFiltersToolStrip_Click(object sender, EventArgs e)
		{
			if (GetCurrentDatabaseType() == DatabaseTypes.SanitaryObject)
			{
				_sideBrowserHelperPanelsController.SetIDMObjectFilter(SelectedItem as ISanitaryDatabaseObject);
			}
			else
			{
				_sideBrowserHelperPanelsController.SetSaniFilter(SelectedItem);
			}
			FilterChanged();
		}

		private void m_printQrCodeMenuItem_Click(object sender, EventArgs e)
		{
			// Tiles and sanitary objects in one selection lead to two separate dialogs, tiles
			// first.
			var items = new TileCollection();
			List<ISanitary> sanitaryObjects = new List<ISanitary>();
			foreach (var dbitem in this.SelectedItems)
			{
				var itm = dbitem as TileDatabaseObject;
				if (itm?.Tile != null)
				{
					items.Add(itm.Tile);
				}

				var itmSanitary = dbitem as ISanitaryDatabaseObject;
				if (itmSanitary?.SanitaryObject != null)
				{
					sanitaryObjects.Add(itmSanitary.SanitaryObject);
				}
			}
			if (items.Count > 0)
			{
				SystemDialogController.Instance.GenerateQrCodeForm.Init(items);
				SystemDialogController.Instance.GenerateQrCodeForm.ShowDialog(this);
			}

			if (sanitaryObjects.Count > 0)
			{
				SystemDialogController.Instance.GenerateQrCodeForm.Init(sanitaryObjects);
				SystemDialogController.Instance.GenerateQrCodeForm.ShowDialog(this);
			}
		}

		public List<ToolStripItem> GetMaterialMenuItems()
		{
			if (m_andAddMaterialMenuItems != null)
			{
				return m_andAddMaterialMenuItems;
			}

			m_andAddMaterialMenuItems = new List<ToolStripItem>();

			AdvancedToolStripMenuItem mi_addMaterialFromImage = new AdvancedToolStripMenuItem(FrameworkStrings.CREATE_MATERIAL_FROM_IMAGE, null, addMaterialFromImageToolStripMenuItem_Click) { Name = "itemAddMaterialFromImage", AccessibleDescription = nameof(DatabaseObjectListView) };
			AdvancedToolStripMenuItem mi_addMaterial = new AdvancedToolStripMenuItem(FrameworkStrings.CREATE_MATERIAL, null, addMaterialToolStripMenuItem_Click) { Name = "itemAddMaterial", AccessibleDescription = nameof(DatabaseObjectListView) };

			m_andAddMaterialMenuItems.Add(mi_addMaterialFromImage);
			m_andAddMaterialMenuItems.Add(mi_addMaterial);
			return m_andAddMaterialMenuItems;
		}

		public List<ToolStripItem> GetViewpointsMenuItems()
		{
			// The items are built once, and only their Enabled state is updated on each opening.
			if (m_viewpointsMenuActionItems == null)
			{
				m_viewpointsMenuActionItems = new List<ToolStripItem>();
				m_deleteViewpointItem = new AdvancedToolStripMenuItem(FrameworkStrings.DELETE, null, deleVButton_Click) { Name = "m_menuItemViewpointDelete", AccessibleDescription = nameof(DatabaseObjectListView), Image = Get.SkinManager.GetIconById("\\Menu\\delete_small.ico", 32).ToBitmap() };
				m_renameViewpointItem = new AdvancedToolStripMenuItem(FrameworkStrings.RENAME, null, renameVButton_Click) { Name = "m_menuItemViewpointRename", AccessibleDescription = nameof(DatabaseObjectListView) };
				m_refreshViewpointsItem = new AdvancedToolStripMenuItem(FrameworkStrings.REFRESH, null, refreshViewpointsToolStripMenuItem_Click) { Name = "m_menuItemViewpointRefresh", AccessibleDescription = nameof(DatabaseObjectListView), Image = Get.SkinManager.GetIconById("Menu\\b_refresh.ico", 32).ToBitmap() };

				m_viewpointsMenuActionItems.Add(m_renameViewpointItem);
				m_viewpointsMenuActionItems.Add(m_deleteViewpointItem);
				m_viewpointsMenuActionItems.Add(m_refreshViewpointsItem);
			}
			// Rename and delete are disabled if any selected viewpoint is automatic. The refresh
			// item stays enabled.
			bool isAutoVP = false;
			if (SelectedItems != null)
			{
				foreach (var item in SelectedItems)
				{
					if (item is ViewpointDatabaseObject viewpointDatabaseObject)
					{
						if ((viewpointDatabaseObject.Viewpoint is AutoViewpoint) || (viewpointDatabaseObject.Viewpoint is AutoViewpointEx))
						{
							isAutoVP = true;
						}
					}
				}
			}
			
			m_renameViewpointItem.Enabled = !isAutoVP;
			m_deleteViewpointItem.Enabled = !isAutoVP;
			return m_viewpointsMenuActionItems;
		}

		private void deleVButton_Click(object sender, EventArgs e)
		{
			DeleteViewpoints();
		}

		public void DeleteViewpoints()
		{
			List<Viewpoint> viewpoints = new List<Viewpoint>();
			foreach (var item in SelectedItems)
			{
				if (item is ViewpointDatabaseObject viewpointDatabaseObject)
				{
					viewpoints.Add(viewpointDatabaseObject.Viewpoint);
				}
			}
			DeleteOnViewpointButtons(viewpoints);
			UpdateListViewItems();
		}

		public void SetAnimateViewpoints(bool animate)
		{
			ModuleProperties.Instance.AnimateViewpointsInSidebrowser = animate;
		}

		/// <summary>
		/// Viewpoints are deleted only when they are a CustomViewpoint present in the document. A
		/// deleted viewpoint in one of the first ten slots is swapped for an EmptyViewpoint, which
		/// keeps the list positions of the others. Past slot ten it is removed outright, so the
		/// later entries move up. The update event fires once after the whole batch.
		/// </summary>
		private void DeleteOnViewpointButtons(List<Viewpoint> viewpoints)
		{
			foreach (var vp in viewpoints)
			{
				if (Get.Document.Viewpoints.Contains(vp) && vp is CustomViewpoint)
				{
					int index = Get.Document.Viewpoints.IndexOf(vp);
					if (index < 10)
					{
						Get.Document.Viewpoints[index] = new EmptyViewpoint();
					}
					else
					{
						Get.Document.Viewpoints.Remove(vp);
					}
				}
			}
			Get.DocumentManager.PerformUpdateViewPointsEvent();
		}

		private void renameVButton_Click(object sender, EventArgs e)
		{
			RenameViewpoint();
		}

		/// <summary>
		/// Rename selected viewpoint event handler
		/// </summary>
		public void RenameViewpoint()
		{
			if (SelectedItems.Count > 0)
			{
				if (SelectedItems[0] is ViewpointDatabaseObject viwpointDbObject)
				{
					// The dialog runs through the operation manager by signature string. Only a
					// DialogResult of OK marks the document modified.
					object renameResult = Get.OperationManager.Execute("void MiroTo::ShowRenameElementDialog(string name, object curObject)",
						new object[] { viwpointDbObject.Viewpoint.Description, viwpointDbObject.Viewpoint });
					if (renameResult is DialogResult)
					{
						DialogResult result = (DialogResult)renameResult;

						if (result == DialogResult.OK)
						{
							Get.DocumentManager.IsModified = true;
							UpdateListViewItems();
						}
					}
				}
			}
		}

		private void refreshViewpointsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			UpdateListViewItems();
		}

		//==================================================================================
		/// <summary>
		/// Create new viewpoint and update environment manager
		/// </summary>
		public void CreateNewViewpoint()
		{
			// Nothing is created until the camera is initialized, because the new viewpoint copies
			// its state from Get.Camera.
			if (Get.Camera.Initialized)
			{
				int index = GetIndexForNewViewpoint(out int assignNewViewpoin);
				CustomViewpoint newViewpoint = new CustomViewpoint(string.Empty, index);
				newViewpoint.Description = ViewpointShell.GetName(index);
				newViewpoint.Assign(Get.Camera);
				newViewpoint.SaveInvisibleObjects(Get.CurLevel);
				newViewpoint.Favorite = true;
				newViewpoint.IsChecked = true;
				// Reuses an EmptyViewpoint placeholder when the target slot is one of the first
				// ones; otherwise the new viewpoint is inserted, which shifts the later entries.
				// The index is read before the || short-circuits, so assignNewViewpoin must be
				// below Get.Document.Viewpoints.Count whenever it is 10 or less.
				if (assignNewViewpoin <= 10 && Get.Document.Viewpoints[assignNewViewpoin] is EmptyViewpoint)
				{
					Get.Document.Viewpoints[assignNewViewpoin] = newViewpoint;
				}
				else
				{
					Get.Document.Viewpoints.Insert(assignNewViewpoin, newViewpoint);
				}

				Get.DocumentManager.PerformUpdateViewPointsEvent();
				ViewpointButton.LastSelectedButton = newViewpoint;
				UpdateListViewItems();
			}
		}

		/// <summary>
		/// Returns the lowest CustomViewpointIndex not yet in use, and sets assignIndex to the list
		/// position right after the custom viewpoint holding the previous index. With an empty
		/// list, both results are 0. With indices 0, 1 and 3, the result is 2, and assignIndex is
		/// the position of index 1 plus one.
		/// </summary>
		private int GetIndexForNewViewpoint(out int assignIndex)
		{
			int maxDefValue = -1;

			//exclude EmptyViewpoint and AutomaticViewpoint
			foreach (var item in Get.Document.Viewpoints.OfType<CustomViewpoint>())
			{
				if (item.CustomViewpointIndex > maxDefValue)
				{
					maxDefValue = item.CustomViewpointIndex;
				}
			}

			CustomViewpoint customVp = null;
			assignIndex = -1;
			// Walks the indices 0 to maxDefValue in order, so the first gap wins. With no gap, the
			// next free index is maxDefValue + 1, and assignIndex points after the custom
			// viewpoint holding maxDefValue.
			for (int i = 0; i <= maxDefValue; i++)
			{
				//find the last CustomViewpoint
				customVp = Get.Document.Viewpoints.OfType<CustomViewpoint>().FirstOrDefault(e => e.CustomViewpointIndex == i);
				if (customVp != null)
				{
					assignIndex = Get.Document.Viewpoints.IndexOf(customVp) + 1;
				}

				// find index
				if (customVp == null)
				{
					if (assignIndex == -1)
					{
						assignIndex = 0;
					}

					return i;
				}
			}
			// No custom viewpoint exists yet, so the new one goes to the front of the list.
			if (assignIndex == -1)
			{
				assignIndex = 0;
			}
			return maxDefValue + 1;
		}

		public List<ToolStripItem> GetTemplateMenuItems(DatabaseTypes dType)
		{
			// Cached items are matched by their Text to refresh their Enabled state. Delete needs
			// a selection, and Rename needs exactly one selected item.
			if (m_templateMenuActionItems != null)
			{
				bool selectedItem = SelectedItem != null;
				bool selectedItems = imageListView.SelectedItems.Count > 1;
				foreach (ToolStripItem item in m_templateMenuActionItems)
				{
					if (item.Text == FrameworkStrings.DELETE)
					{
						item.Enabled = selectedItem;
					}
					else if (item.Text == FrameworkStrings.RENAME)
					{
						item.Enabled = selectedItem && !selectedItems;
					}
				}

				return m_templateMenuActionItems;
			}

			m_templateMenuActionItems = new List<ToolStripItem>();
			Bitmap bmp = Get.SkinManager.GetIconById("Menu\\newItem.ico", 16).ToBitmap();
			m_templateMenuActionItems.Add(new AdvancedToolStripMenuItem(FrameworkStrings.CREATE, bmp, m_createToolStrip_Click) { Name = "createMenuItem", AccessibleDescription = nameof(DatabaseObjectListView) });

			bmp = Get.SkinManager.GetIconById("Menu\\delete_small.ico", 16).ToBitmap();
			m_templateMenuActionItems.Add(new AdvancedToolStripMenuItem(FrameworkStrings.DELETE, bmp, OnDeleteToolStripMenuItemClick) { Name = "deleteMenuItem", AccessibleDescription = nameof(DatabaseObjectListView) });
			m_templateMenuActionItems.Add(new AdvancedToolStripMenuItem(FrameworkStrings.RENAME, null, OnRenameToolStripMenuItemClick) { Name = "remaneMenuItem", AccessibleDescription = nameof(DatabaseObjectListView) });
			m_templateMenuActionItems.Add(new ToolStripSeparator());
			bmp = Get.SkinManager.GetIconById("Menu\\b_refresh.ico", 16).ToBitmap();
			m_templateMenuActionItems.Add(new AdvancedToolStripMenuItem(FrameworkStrings.REFRESH, bmp, OnRefreshToolStripMenuItemClick) { Name = "refreshMenuItem", AccessibleDescription = nameof(DatabaseObjectListView) });

			return m_templateMenuActionItems;
		}

		private void m_createToolStrip_Click(object sender, EventArgs e)
		{
			AddItem();
		}
	}
}
