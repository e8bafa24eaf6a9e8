/*
 * Turns a drop onto a selection basket into additions to that basket, choosing the handler by
 * which data format the drag carries, and turns a drag that started in a basket into a move unless
 * Ctrl is held. A drag out of a basket is recorded with StoreDragItems, and that pair stays in
 * static fields shared by every call until ClearItems resets it. PerformDrop tests formats in a
 * fixed order, so the first match wins, adds the items through the shared SelectionBasketManager
 * and returns which kind it handled. The MoveOrCopy methods then remove the recorded source item
 * when the key state is not exactly the Ctrl value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Document.Basket;
using Priteza.Datamodel.Materials;
using Material = Priteza.Datamodel.Materials.Material;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiling;
using Priteza.Framework;
using Priteza.Framework.DB.Tile.Tools;
using Priteza.Framework.Document;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Framework.Util.Web;
using Priteza.Geom3D.Objects3d;
using Priteza.MiroTo;

namespace Priteza.MiroTo.SelectionBasket
{
	internal static class SelectionBasketDragDropHelper
	{
		/// <summary>
		/// 8 is the Ctrl bit of DragEventArgs.KeyState; only a key state equal to 8 alone keeps the
		/// source item, so any other value, including 8 combined with other bits, removes it.
		/// </summary>
		private const int CtrlKeyState = 8;

		/// <summary>
		/// Drag source basket and item, set by StoreDragItems; while either is null the drop is
		/// treated as coming from outside any basket and nothing is removed.
		/// </summary>
		private static SelectionBasketItems itemsBasket;
		private static BasketItem basketItem;

		private static SelectionBasketManager BasketManager => SelectionBasketManager.Instance;

		public static bool HasItemFromBasket()
		{
			return itemsBasket != null && basketItem != null;
		}

		public static void StoreDragItems(SelectionBasketItems basket, BasketItem basketItem)
		{
			itemsBasket = basket;
			SelectionBasketDragDropHelper.basketItem = basketItem;
		}

		/// <summary>
		/// The recorded item is cast to the tile item type, so calling this when a different kind
		/// of item was recorded throws InvalidCastException.
		/// </summary>
		public static void MoveOrCopyTile(int keyState)
		{
			if (keyState != CtrlKeyState)
			{
				TileBasketItem tileItem = (TileBasketItem)basketItem;
				SelectionBasketManager.Instance.RemoveItem(itemsBasket, tileItem, true);
			}
		}

		public static void MoveOrCopySani(int keyState)
		{
			if (keyState != CtrlKeyState)
			{
				SanitaryBasketItem saniItem = (SanitaryBasketItem)basketItem;
				BasketManager.RemoveItem(itemsBasket, saniItem, true);
			}
		}

		/// <summary>
		/// Same rule as the tile case, with the material item type and no third argument to
		/// RemoveItem.
		/// </summary>
		public static void MoveOrCopyMaterial(int keyState)
		{
			if (keyState != CtrlKeyState)
			{
				var materialItem = (TextureBasketItem)basketItem;
				BasketManager.RemoveItem(itemsBasket, materialItem);
			}
		}

		public static void MoveOrCopyGroup(int keyState)
		{
			if (keyState != CtrlKeyState)
			{
				GroupBasketItem groupItem = (GroupBasketItem)basketItem;
				BasketManager.RemoveItem(itemsBasket, groupItem);
			}
		}

		public static void ClearItems()
		{
			itemsBasket = null;
			basketItem = null;
		}

		/// <summary>
		/// Returns Unknown when no format matches or when the matched data is rejected; branches
		/// that find nothing to add after matching may still return their own type.
		/// </summary>
		public static DragDropDataType PerformDrop(DragEventArgs e, SelectionBasketItems basket)
		{
			// A tile may arrive under the Tile format or the Parquet format; the Tile format is
			// tried first.
			if (e.Data.GetData(typeof(Tile)) is Tile ||
				e.Data.GetData(typeof(Parquet)) is Tile)
			{
				Tile tile = e.Data.GetData(typeof(Tile)) as Tile;
				tile ??= e.Data.GetData(typeof(Parquet)) as Tile;
				if (tile == null)
				{
					return DragDropDataType.Unknown;
				}

				// A tile already in the target basket is neither added nor removed from its
				// source, and the result is Unknown, so dropping a basket's tile back onto it
				// changes nothing.
				if (!basket.ContainsTile(tile))
				{
					BasketManager.AddItem(basket, tile);

					// In this branch the source item is removed only after the add has been made.
					if (HasItemFromBasket())
					{
						MoveOrCopyTile(e.KeyState);
					}

					if (!(tile is Parquet))
					{
						TileQuickSeriesHistoryManager.Instance.AddToQuickHistory(tile.Series);
					}

					return DragDropDataType.Tile;
				}

				return DragDropDataType.Unknown;
			} 
			else if (e.Data.GetData(typeof(TileCollection)) is TileCollection tileCollection)
			{
				// An empty collection yields Unknown; collections are never removed from a source
				// basket.
				if (tileCollection != null && tileCollection.Count > 0)
				{
					BasketManager.AddItem(basket, tileCollection, false);
					return DragDropDataType.TileCollection;
				}

				return DragDropDataType.Unknown;
			}

			if (e.Data.GetData(typeof(RoomObject)) is RoomObject roomObj)
			{
				if (roomObj != null)
				{
					// Containment is checked before the add, so when the basket already held this
					// sanitary the source item is kept even without Ctrl.
					var hadSaniItem = BasketManager.ContainSanitary(basket, roomObj);
					BasketManager.AddItem(basket, roomObj);

					if (HasItemFromBasket() && !hadSaniItem)
					{
						MoveOrCopySani(e.KeyState);
					}
				}

				return DragDropDataType.RoomObject;
			}

			if (e.Data.GetData(typeof(GroupObject)) is GroupObject groupObj)
			{
				if (groupObj != null)
				{
					BasketManager.AddItem(basket, groupObj);
					if (HasItemFromBasket())
					{
						MoveOrCopyGroup(e.KeyState);
					}
				}

				return DragDropDataType.GroupObject;
			}

			if (IsSanitaryData(e.Data))
			{

				// Sanitary data is read from the Drametro format first, then from the Sani format.
				if (e.Data.GetData(typeof(DrametroObjectData)) is not ISanitary sani)
				{
					sani = e.Data.GetData(typeof(SaniObjectData)) as ISanitary;
				}

				if (sani == null)
				{
					return DragDropDataType.Unknown;
				}

				// Unlike the tile branch, the source item is removed before the new room object is
				// added.
				if (HasItemFromBasket())
				{
					MoveOrCopySani(e.KeyState);
				}

				// The sanitary is wrapped in a new room object and reloaded from the database
				// before it goes into the basket.
				var roomObject = new RoomObject(sani);
				roomObject.ReloadSanitaryObjectFromDatabase();
				BasketManager.AddItem(basket, roomObject);

				return DragDropDataType.ISanitary;
			}

			if (e.Data.GetData(typeof(List<ISanitary>)) is List<ISanitary> sanitaries && sanitaries.Count > 0)
			{
				List<RoomObject> roomObjects = new List<RoomObject>();

				foreach (var sanitary in sanitaries)
				{
					// One null entry aborts the whole list with Unknown; because the add follows
					// the loop, nothing from the list is added.
					if (sanitary == null)
					{
						return DragDropDataType.Unknown;
					}

					var roomObject = new RoomObject(sanitary);
					roomObject.ReloadSanitaryObjectFromDatabase();
					roomObjects.Add(roomObject);
				}

				BasketManager.AddItem(basket, roomObjects, false);

				return DragDropDataType.ListISanitary;
			}

			if (e.Data.GetData(typeof(RegionMaterialCollection)) is RegionMaterialCollection matCollection)
			{
				if (matCollection == null || matCollection.Count == 0)
				{
					return DragDropDataType.Unknown;
				}

				// Every material of the collection is added on its own, and no source item is
				// removed.
				foreach (var item in matCollection)
				{
					BasketManager.AddItem(basket, item);
				}

				return DragDropDataType.RegionMaterialCollection;
			}
			else if (e.Data.GetData(typeof(RegionMaterial)) is RegionMaterial mat)
			{
				if (mat == null)
				{
					return DragDropDataType.Unknown;
				}

				if (HasItemFromBasket())
				{
					MoveOrCopyMaterial(e.KeyState);
				}

				BasketManager.AddItem(basket, mat);

				return DragDropDataType.RegionMaterial;
			}

			if (IsCustomMural(e.Data))
			{
				string content = e.Data.GetData(typeof(string)) as string;
				if (content == null)
				{
					return DragDropDataType.Unknown;
				}

				// The dropped string is loaded as a group object; a missing string or a failed
				// load yields Unknown before anything is removed or added.
				GroupObject groupObject = GroupObjectUtil.LoadGroupObject(content);
				if (groupObject == null)
				{
					return DragDropDataType.Unknown;
				}

				if (HasItemFromBasket())
				{
					MoveOrCopyGroup(e.KeyState);
				}

				BasketManager.AddItem(basket, groupObject);
				return DragDropDataType.CustomMural;
			}

			// The VeltaZa and tile file branches return their type even when no file in the drop
			// could be loaded.
			if (DragDropHandler.IsVeltaZaFile(e.Data))
			{
				AddVeltaZaFiles(basket, e.Data);

				return DragDropDataType.VeltaZaFile;
			}

			if (DragDropHandler.IsTileFileFormat(e.Data))
			{
				AddTileFiles(basket, e.Data);

				return DragDropDataType.TileFileFormat;
			}

			if (HasGeometryFiles(e.Data))
			{
				AddGeometryFiles(basket, e.Data);
				return DragDropDataType.CompatibleGeometryFiles;
			}

			if (HasTextureFiles(e.Data))
			{
				AddTextureFiles(basket, e.Data);
				return DragDropDataType.CompatibleTextuteFiles;
			}
			return DragDropDataType.Unknown;
		}

		internal static bool IsSanitaryData(IDataObject data)
		{
			if (data.GetData(typeof(DrametroObjectData)) is DrametroObjectData)
			{
				return true;
			}
			if (data.GetData(typeof(SaniObjectData)) is SaniObjectData)
			{
				return true;
			}

			return false;
		}

		internal static bool IsGroupObject(IDataObject data)
		{
			return data.GetData(typeof(GroupObject)) is GroupObject;
		}

		internal static bool IsCustomMural(IDataObject data)
		{
			return DragDropHandler.IsCustomMuralFilePath(data);
		}

		/// <summary>
		/// True as soon as any single dropped file has a supported geometry format.
		/// </summary>
		internal static bool HasGeometryFiles(IDataObject data)
		{
			if (!data.GetDataPresent(DataFormats.FileDrop))
			{
				return false;
			}

			string[] files = DragDropHandler.GetFilesFromDragDataObject(data);
			if (files != null)
			{
				foreach (string file in files)
				{
					if (DragDropHandler.IsSupportedGeometryFileFormat(file))
					{
						return true;
					}
				}
			}

			return false;
		}

		internal static bool HasTextureFiles(IDataObject data)
		{
			if (data.GetDataPresent(DataFormats.FileDrop))
			{
				string[] files = DragDropHandler.GetFilesFromDragDataObject(data);
				if (files != null)
				{
					foreach (string file in files)
					{
						if (DragDropHandler.IsCompatibleTextureFile(file))
						{
							return true;
						}
					}
				}
			}
			if (data.GetDataPresent(DataFormats.Html))
			{
				object html = data.GetData(DataFormats.Html);
				List<Uri> list = WebDownloader.FetchIMGLinksFromHtmlSource(html as string);
				// For HTML data only the first image link is checked.
				if (list.Count > 0 && DragDropHandler.IsCompatibleTextureFile(list[0].LocalPath))
				{
					return true;
				}
			}

			return false;
		}

		internal static void AddVeltaZaFiles(SelectionBasketItems basket, IDataObject data)
		{
			string[] files = DragDropHandler.GetFilesFromDragDataObject(data);
			if (files != null)
			{
				foreach (string text in files)
				{
					if (File.Exists(text) && DragDropHandler.IsVeltaZaFile(text))
					{
						List<GroupObject> list = GroupObjectUtil.LoadVeltaZaFiles(text, true);
						// Only the first group object loaded from each file is added.
						GroupObject groupObject = ((list.Count > 0) ? list[0] : null);
						if (groupObject != null)
						{
							BasketManager.AddItem(basket, groupObject);
						}
					}
				}
			}
			if (data.GetDataPresent(DataFormats.Html))
			{
				string html = data.GetData(DataFormats.Html) as string;
				// Every group object found in the HTML payload is added.
				List<GroupObject> groupObjects = Framework.UI.DragDropHandler.LoadGroupObjects(html);
				foreach (GroupObject item in groupObjects)
				{
					BasketManager.AddItem(basket, item);
				}
			}
		}

		private static void AddTileFiles(SelectionBasketItems basket, IDataObject data)
		{
			// Reads the FileDrop data directly rather than through the helper used by the other
			// file methods.
			string[] files = (string[])data.GetData(DataFormats.FileDrop);
			if (files != null)
			{
				foreach (string text in files)
				{
					if (File.Exists(text) && DragDropHandler.IsTileFileFormat(text))
					{
						Tile tile = TileUtil.LoadFromFile(text);
						if (tile != null)
						{
							BasketManager.AddItem(basket, tile);
						}
					}
				}
			}
			if (data.GetDataPresent(DataFormats.Html))
			{
				string html = data.GetData(DataFormats.Html) as string;
				List<Tile> tiles = Framework.UI.DragDropHandler.LoadTiles(html);
				foreach (Tile item in tiles)
				{
					BasketManager.AddItem(basket, item);
				}
			}
		}

		internal static void AddGeometryFiles(SelectionBasketItems basket, IDataObject data)
		{
			string[] files = DragDropHandler.GetFilesFromDragDataObject(data);
			if (files == null) return;
			foreach (string text in files)
			{
				if (DragDropHandler.IsSupportedGeometryFileFormat(text))
				{
					// The import runs through the operation manager; a result that is not an
					// Object3D is skipped, and the file name without extension becomes the order
					// number.
					var loder = Get.OperationManager.Execute("void Irrlicht3DView::ImportObject3D(bool)", false, text) as Object3D;
					if (loder != null)
					{
						RoomObject roomObject = new RoomObject(loder);
						roomObject.OrderNumber = Path.GetFileNameWithoutExtension(text);
						BasketManager.AddItem(basket, roomObject);
					}
				}
			}
		}

		internal static void AddTextureFiles(SelectionBasketItems basket, IDataObject data)
		{
			// Local files and images downloaded from HTML links are merged into one list and
			// filtered together below.
			List<string> list = new List<string>();
			string[] files = DragDropHandler.GetFilesFromDragDataObject(data);
			if (files != null)
			{
				list.AddRange(files);
			}

			if (data.GetDataPresent(DataFormats.Html))
			{
				object html = data.GetData(DataFormats.Html);
				List<Uri> imageLinks = WebDownloader.FetchIMGLinksFromHtmlSource(html as string);

				foreach (var uri in imageLinks)
				{
					var filename = WebDownloader.DownloadFile(uri, false);
					list.Add(filename);
				}
			}

			foreach (string text in list)
			{
				// A candidate needs a compatible texture format, an existing file and a valid
				// image size; anything else is skipped silently.
				if (DragDropHandler.IsCompatibleTextureFile(text) && File.Exists(text) && ImageUtil.IsValidImageSize(text))
				{
					// Each texture gets its own material from the room skeleton association with
					// the image as diffuse map.
					Material mat = Get.MaterialsManager.GetAssociativeMaterial(MaterialAssociation.RoomSkeleton);
					mat.DiffuseMap = new UserImageTextureSource(text);
					RegionMaterial regionMaterial = new RegionMaterial(mat);
					regionMaterial.SetParameter("hl_vs_refl_balance", 0.1f);
					regionMaterial.Details.Name = Path.GetFileNameWithoutExtension(text);
					Image image = ImageUtil.ReadImageFromTextureSource(mat.DiffuseMap);
					if (image != null)
					{
						// Width is at least 200 and height keeps the image's aspect ratio: a 100
						// by 50 image becomes 200 by 100, while a 400 by 300 image stays 400 by
						// 300.
						float width = image.Width;
						if (width < 200f)
						{
							width = 200f;
						}
						float height = (width * image.Height) / image.Width;
						regionMaterial.Details.Size = new SizeF(width, height);
						// The image is needed only for its dimensions and is disposed once the
						// size is set.
						image.Dispose();
					}
					BasketManager.AddItem(basket, regionMaterial);
				}
			}
		}
	}
}
