using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Viewpoints;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework.Document;
using Priteza.Framework.Document.Selectors;
using Priteza.Framework.DB.Managers;
using Priteza.Framework.Diagnostics;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;
using Priteza.MiroTo.SelectionBasket;
using ImageListView = Priteza.Framework.Skin.Controls.ImageListView;
using ImageListViewItem = Priteza.Framework.Skin.Controls.ImageListViewItem;
using Serializer = Priteza.Framework.Document.Serializer;
using WallTileBoardDatabaseObject = Priteza.Datamodel.Priteza.Datamodel.Database.WallTileBoardDatabaseObject;

namespace Priteza.MiroTo.BasketBrowser
{
	public partial class DatabaseObjectListView : UserControl
    {
        private void OnListViewObjectsg_ItemDrop(object sender, ItemDragEventArgs e)
        {

            try
            {

				if (imageListView.SelectedItem == null)
				{
					return;

				}
				// Blocks switching the database map while a catalogue item is being dragged. The
				// finally block always clears the flag, including on every early return below.
				SystemDialogController.Instance.BasketBrowserControl.DisableChangeDatabaseMode = true;
				//For Stop changing database map when dragging database object

				if (((System.Collections.CollectionBase)imageListView.SelectedItems).Count == 0)
				{
					return;
				}

                IDatabaseObject tag = null;

				var currentItem = e.Item as ListViewItem;
				// When the dragged row is already selected, the selection is narrowed to that row
				// alone. ReactOnSelectedIndexChanged is switched off around the change so that
				// side-browser mode does not apply the item as a side effect of the drag.
				if (currentItem != null && imageListView.SelectedItems.Contains(currentItem.Tag))
				{
					ReactOnSelectedIndexChanged = false;
					imageListView.ClearSelection();
					imageListView.SetSelectedItem(currentItem.Tag as ImageListViewItem);
					ReactOnSelectedIndexChanged = true;
				}

				// Takes the last entry of the selection as the dragged object. After the narrowing
				// above, that is the item under the drag.
				tag = ((ListViewItem)imageListView.SelectedItems[((System.Collections.CollectionBase)imageListView.SelectedItems).Count - 1]).Tag as IDatabaseObject;
				if (tag == null)
				{
					return;
				}
                if (tag.DatabaseType == DatabaseTypes.Tile)
                {
                    // A tile without its maps is not dragged at all. Only a tile that passes this
                    // check is saved to the tile history, and that happens before the drag starts.
                    if (!IsTileMapsExists(tag))
                    {
                        return;
                    }
                    TileDatabaseObject tileDatabase = tag as TileDatabaseObject;
                    Tile tile = tileDatabase?.Tile;
                    Serializer.SaveTileHistory(tile);
                }

                // Plain database objects are always dragged as the object alone, with no image or
                // file, so the recent-aperture step below never runs for them.
                if (tag.DatabaseType == DatabaseTypes.DatabaseObject)
                {
                    PictureDragDrop.DoDragDrop(tag, DragDropEffects.Link);
                    return;
                }

                string path = tag.ThumbnailFileName;

                // With no thumbnail file, a preview image is built for each type that can have
                // one. A tile gets an image only in the 2D view, so in other views it falls
                // through to the file or object drag below.
                if (!File.Exists(path))
                {
                    Image image = null;
                    if (tag.DatabaseType == DatabaseTypes.Tile)
                    {
                        if (UIManager.ViewMode == Priteza.Framework.UI.ViewModes.View2D)
                            image = TileImageManager.GetTileImage(((TileDatabaseObject)tag).Tile, true);
                    }
                    else if (tag.DatabaseType == DatabaseTypes.Ceiling ||
                        tag.DatabaseType == DatabaseTypes.Grout ||
                        tag.DatabaseType == DatabaseTypes.SanitarySet ||
                        tag.DatabaseType == DatabaseTypes.ArmatureSet ||
                        tag.DatabaseType == DatabaseTypes.AccessorySet ||
                        tag.DatabaseType == DatabaseTypes.DatabaseObject
                        )
                    {
                        image = imageListView.SelectedItem.GetImage();
                    }
                    else if (tag.DatabaseType == DatabaseTypes.LightsTemplates)
                    {
                        Priteza.Datamodel.Database.LightTemplateDatabaseObject temp = (Priteza.Datamodel.Database.LightTemplateDatabaseObject)tag;
                        // The preview is read back from temp after generation, so a template whose
                        // preview is still null after GenerateImage is dragged without an image.
                        if (temp.Preview == null)
                        {
                            LightsTemplatesDatabaseManager.GenerateImage(temp.Properties);
                        }

                        image = temp.Preview;
                    }
                    else if (tag.DatabaseType == DatabaseTypes.TileOptimization)
                    {
                        image = ((TileOptimizationDatabaseObject)tag).Preview;
                    }
                    else if (tag.DatabaseType == DatabaseTypes.SanitaryLayout)
                    {
                        image = ((Priteza.Datamodel.Database.SanitaryLayoutDatabaseObject)tag).Preview;
                    }
                    else if (tag.DatabaseType == DatabaseTypes.TileSet)
                    {
                        image = TileSetsDatabaseManager.GetImage(((TileSetDatabaseObject)tag).TileSet);
                    }
                    else if (tag.DatabaseType == DatabaseTypes.WallTileBoard)
                    {
                        WallTileBoardDatabaseObject wall = (WallTileBoardDatabaseObject)tag;
                        // Board thumbnails are created once and cached on the object, so later
                        // drags of the same board reuse the cached thumbnail.
                        if (wall.Thumbnail == null)
                        {
                            wall.Thumbnail = OperationManager.Execute(
                            "Image TilingFunctionality::CreateThumbnailFromWallTileBoard()",
                            ((WallTileBoardDatabaseObject)tag).TileBoard) as Image;
                        }

                        image = wall.Thumbnail;
                    }
                    else if (tag.DatabaseType == DatabaseTypes.FloorTileBoard)
                    {
                        FloorTileBoardDatabaseObject floor = (FloorTileBoardDatabaseObject)tag;
                        if (floor.Thumbnail == null)
                        {
                            floor.Thumbnail = OperationManager.Execute(
                            "Image TilingFunctionality::CreateThumbnailFromFloorTileBoard()",
                            ((FloorTileBoardDatabaseObject)tag).TileBoard) as Image;
                        }

                        image = floor.Thumbnail;
                    }

                    // A null image is not an error. The code falls through and drags the object or
                    // the file instead.
                    if (image != null)
                    {
                        PictureDragDrop.DoDragDrop(image, tag, DragDropEffects.Link);
                        return;
                    }
                }

                // The file path is dragged only for types outside this exclusion list. Excluded
                // types, and any item whose thumbnail file is missing, are dragged as the database
                // object.
                if (File.Exists(path) &&
                    tag.DatabaseType != DatabaseTypes.GonasBrowser &&
                    tag.DatabaseType != DatabaseTypes.TileBorder &&
                    tag.DatabaseType != DatabaseTypes.Floor &&
                    tag.DatabaseType != DatabaseTypes.BasketBrowser &&
                    tag.DatabaseType != DatabaseTypes.TobeUpdate &&
                    tag.DatabaseType != DatabaseTypes.Furniture &&
                    tag.DatabaseType != DatabaseTypes.Technics &&
                    tag.DatabaseType != DatabaseTypes.LightsTemplates &&
                    tag.DatabaseType != DatabaseTypes.Wall &&
                    tag.DatabaseType != DatabaseTypes.Aperture &&
                    tag.DatabaseType != DatabaseTypes.DatabaseObject &&
                    tag.DatabaseType != DatabaseTypes.SanitaryLayout
                    )
                {
                    PictureDragDrop.DoDragDrop(path, tag, DragDropEffects.Link);
                }
                else
                {
                    PictureDragDrop.DoDragDrop(tag, DragDropEffects.Link);
                }

                // Apertures are recorded as recent openings only after the drag call returns.
                if (tag.DatabaseType == DatabaseTypes.Aperture)
                {
                    ApertureDatabaseObject apertureDatabaseObject = (ApertureDatabaseObject)tag;
                    Priteza.Framework.Get.DocumentManager.RecentApertures.AddToRecent(apertureDatabaseObject.ApertureType,
                        apertureDatabaseObject.Path);
                }
			}
			finally
			{
				SystemDialogController.Instance.BasketBrowserControl.DisableChangeDatabaseMode = false;
			}
        }
        public void SetBackColorListView(DatabaseTypes databaseType)
        {
            if (databaseType == DatabaseTypes.Floor)
            {
                imageListView.BackColor = ColorSchema.ListViewBackColor;
            }
            else if (databaseType == DatabaseTypes.Tile)
            {
                imageListView.BackColor = ColorSchema.ListViewBackColor;
            }
            else if (databaseType == DatabaseTypes.Wall)
            {
                imageListView.BackColor = ColorSchema.ListViewBackColor;
            }
            else if (databaseType == DatabaseTypes.Aperture)
            {
                imageListView.BackColor = ColorSchema.ListViewBackColor;
            }
            else if (databaseType == DatabaseTypes.TileBorder)
            {
                // The TileBorder background is white in every skin except "Dark", which keeps the
                // schema colour. Every other type uses the schema colour.
                imageListView.BackColor = PritezaSettings.CurrentUserSettings.CurrentSkin.URL != "Dark"
                                ? Color.White
                                : ColorSchema.ListViewBackColor;
            }
            else
            {
                imageListView.BackColor = ColorSchema.ListViewBackColor;
            }

            // Runs after every colour change so the loading image matches the new background.
            imageListView.RefreshLoadingImage();
        }
        private void OnListViewObjects_Click(object sender, EventArgs e)
        {
            var tag = ((ListViewItem)imageListView.SelectedItem)?.Tag as IDatabaseObject;
            if (tag == null)
            {
                return;
            }

            if (tag.DatabaseType == DatabaseTypes.Grout)
            {

                GroutDatabaseObject groutDatabase = tag as GroutDatabaseObject;
                if (groutDatabase != null)
                {
                    Priteza.Framework.Get.JointSelector.SelectedGrout = groutDatabase.Grout;
#if OTHER_VERSION // another version's tiling schema selector; the joint selector above holds the grout
                    TilingSchemaSelector.Instance.SetSelectedGrout(groutDatabase.Grout, false);
#endif
                }
            }
            else if (tag.DatabaseType == DatabaseTypes.Viewpoint && Visible)
            {
                // Turns off hover highlighting for the viewpoint list.
                imageListView.DissableDrawHighlightHovered = true;
                ViewpointDatabaseObject viewpointDatabase = tag as ViewpointDatabaseObject;
                Viewpoint oldviewpoint = ApertureCommands.ViewpointManager.Instance.CaptureViewpoint();
                ApertureCommands.ViewpointManager.Instance.ActivateViewpoint(oldviewpoint,
                viewpointDatabase.Viewpoint, CurRoom,
                ModuleProperties.Instance.AnimateViewpointsInSidebrowser);
            }
        }
        private void OnListViewObjects_MouseWheel(object sender, MouseEventArgs e)
		{
            // Without Ctrl the wheel is left unhandled and scrolls the list as normal.
            if (!ModifierKeys.HasFlag(Keys.Control))
			{
				return;
			}

			// A positive delta means the wheel moved away from the user, which zooms in. Zero
			// counts as zooming out.
			if (e.Delta > 0)
			{
                IncreaseIconSize();
			}
			else
			{
                DecreaseIconSize();
            }

			HandledMouseEventArgs ee = e as HandledMouseEventArgs;
			// Marking the event handled keeps the list from also scrolling during a Ctrl+wheel
			// zoom. The cast assumes the event arguments are HandledMouseEventArgs.
			ee.Handled = true;
		}

        public event EventHandler ListViewMouseEnter;
        private void OnListViewObjects_MouseEnter(object sender, EventArgs e)
		{
            ListViewMouseEnter?.Invoke(sender, e);
        }
		public event EventHandler ListViewMouseLeave;
        private void OnListViewObjects_MouseLeave(object sender, EventArgs e)
		{
            ListViewMouseLeave?.Invoke(sender, e);
		}
		public event EventHandler ListViewNCAreaMouseLeave;
        private void OnListViewObjects_NCAreaMouseLeave(object sender, EventArgs e)
		{
            ListViewNCAreaMouseLeave?.Invoke(sender, e);
		}
		public event EventHandler ListViewEmptySpaceMouseUp;
        private void OnListViewObjects_EmptySpaceMouseUp(object sender, EventArgs e)
        {
            ListViewEmptySpaceMouseUp?.Invoke(sender, e);
        }
        public event EventHandler ListViewEmptySpaceMouseDown;
        private void OnListViewObjects_EmptySpaceMouseDown(object sender, EventArgs e)
		{
            ListViewEmptySpaceMouseDown?.Invoke(sender, e);
        }

        /// <summary>
        /// Selects the first item and expects the list to hold at least one item.
        /// </summary>
        public void SetSelectedItem()
        {
            ((ListViewItem)imageListView.Items[0]).Selected = true;
        }

		public void SetContextMenu(ContextMenuStrip contextMenu)
		{
            imageListView.ContextMenuStrip = contextMenu;
		}
		public event EventHandler SelectedIndexChanged;
        private void OnListViewObjects_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns early while the selection is being changed from code, such as during a drag,
            // so subscribers and side-browser apply logic see only user selections.
            if (!ReactOnSelectedIndexChanged)
            {
                return;
            }

            SelectedIndexChanged?.Invoke(sender, new EventArgs());

			// In side-browser mode, selecting an item applies it at once. Floor items are ignored
			// here.
			if (SideBrowserMode)
			{
                _sideBrowserHelperPanelsController.UpdatePanel(m_HelperPanelHost);
				var tag = ((ListViewItem)imageListView.SelectedItem)?.Tag as IDatabaseObject;

				if (tag == null)
				{
					return;
				}
				if (tag.DatabaseType == DatabaseTypes.Floor)
				{
				}
				else if (tag.DatabaseType == DatabaseTypes.Tile)
				{
					Tile tile = (tag as TileDatabaseObject).Tile;

					if (tile != null)
					{
						// When this call returns true, the tile is not applied and its maps are
						// not downloaded.
						if (Convert.ToBoolean(OperationManager.Execute("bool TilingFunctionality::ReactOnTileBrowerClosed(void)", Array.Empty<object>())))
						{
							return;
						}

						if (CurrentTileMapsListViewDownloader != null)
						{
							// Downloads the maps for the chosen tile straight away, ahead of the
							// background download, before the tile is applied.
							CurrentTileMapsListViewDownloader.DownloadTileMapsImmediatly(imageListView.SelectedItem);
						}

						EventProcessor.OnSelectTile(tile);

					}
				}
				else if (tag.DatabaseType == DatabaseTypes.TilePattern)
				{
					var TilePatternDatabaseObject = tag as TilePatternDatabaseObject;
					if (TilePatternDatabaseObject != null && TilePatternDatabaseObject.TilingSchemaConfiguration != null)
					{
						//Apply tiling schema on selected region or general
						Priteza.Framework.UI.DragDropHandler.PlaceTilePattern(TilePatternDatabaseObject.TilingSchemaConfiguration);
					}
				}
				else if (tag.DatabaseType == DatabaseTypes.EdgesGroutsColorScheme)
				{
					var edgeDatabaseObject = tag as EdgeDatabaseObject;
					EventProcessor.OnSelectEdge(edgeDatabaseObject, false);
				}
				else if (tag.DatabaseType == DatabaseTypes.SanitarySet)
				{
					var sanitarySetDatabaseObject = tag as SanitarySetDatabaseObject;
					if (sanitarySetDatabaseObject != null)
					{
						ObjectSetSelector.Instance.SetCurrentSanitarySetExplicitly(sanitarySetDatabaseObject.SanitarySet);
					}
				}
				else if (tag.DatabaseType == DatabaseTypes.ArmatureSet)
				{
					var armatureSetDatabaseObject = tag as ArmatureSetDatabaseObject;
					if (armatureSetDatabaseObject != null)
					{
						ObjectSetSelector.Instance.SetCurrentArmatureSetExplicitly(armatureSetDatabaseObject.ArmatureSet);
					}
				}
				else if (tag.DatabaseType == DatabaseTypes.AccessorySet)
				{
					var accessorySetDatabaseObject = tag as AccessorySetDatabaseObject;
					if (accessorySetDatabaseObject != null)
					{
						ObjectSetSelector.Instance.SetCurrentAccessorySetExplicitly(accessorySetDatabaseObject.AccessorySet);
					}
				}
                else if (tag.DatabaseType == DatabaseTypes.ShowerGroup)
                {
                    Priteza.Datamodel.Database.ShowerDrainGroupDatabaseObject showerGroupDatabaseObject = tag as Priteza.Datamodel.Database.ShowerDrainGroupDatabaseObject;
                    if (showerGroupDatabaseObject != null)
                    {
                        Priteza.Framework.Get.GroupObjectSelector.ShowerGroup =
                            showerGroupDatabaseObject.Properties.Group;
                    }
                }
            }
		}
		public void OnListViewObjectsImagesLoaded(object sender, EventArgs e)
        {
            if (!SideBrowserMode)
            {
                return;
            }

            if (CurrentDatabaseBrand == null)
            {
                return;
            }

            if (CurrentDatabaseBrand.DatabaseType == DatabaseTypes.Viewpoint)
            {
                // Posts an empty action to the list's message queue, so it runs after the current
                // message has been handled.
                imageListView.BeginInvoke(new Action(() =>
                {
                }));
            }
        }

        private void OnListViewObjects_DoubleClick(object sender, EventArgs e)
        {
            // ReactOnMouseClick also controls keyboard applying, so switching it off turns off
            // double-click, Enter and Ctrl+F together.
            if (!ReactOnMouseClick)
            {
                return;
            }

            using (new WaitCursor())
            {
                try
                {
                    // Errors are reported rather than thrown, so a failed apply does not end the
                    // UI event.
                    HandleDatabaseObjectDoubleClick(sender);
                }
                catch (Exception ex)
                {
                    ErrorManager.Report("DatabaseObjectListView::OnListViewObjects_DoubleClick", ex);
                }
            }
        }
        private void OnListViewObjects_KeyPress(object sender, KeyEventArgs e)
        {
            if (!ReactOnMouseClick)
            {
                return;
            }

            // Ctrl+F moves focus to the search control instead of applying the item.
            if (e.Control && e.KeyCode == Keys.F)
            {
                searchTextBox.Focus();
                return;
            }

            if (e.KeyData == Keys.Enter)
            {
                try
                {
                    HandleDatabaseObjectDoubleClick(sender);
                }
                catch (Exception ex)
                {
                    ErrorManager.Report("DatabaseObjectListView::OnListViewObjects_KeyPress", ex);
                }

                // Focus returns to the list after Enter, even when applying failed.
                imageListView.Focus();
            }
        }
    }
}
