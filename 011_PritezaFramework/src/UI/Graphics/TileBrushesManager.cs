using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

using Priteza.Datamodel;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;


using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document;
namespace Priteza.Framework.UI.Graphics
{
	/// <summary>
	/// This class is meant to manage textures (TextureBrush objects) used as tiles on surfaces in the editor. 
	/// The main purpose of this class is to avoid recreating TileBrush objects thus being less performance consuming and faster.
	/// </summary>
	public class TileBrushesManager
	{
		//Not instantiable: all members are static
		private TileBrushesManager()
		{
		}

		//Dictionaries used to cache TileDrawingInformations (TextureBrushes, ImageWith and ImageHeight)
		//Brushes that are temporary (such as the ones used by the tiling schema previewer) are cached in this dictionary (TemporaryCachedBrushes)
		private static readonly Dictionary<string, TileDrawingInfo> CachedBrushes = new Dictionary<string, TileDrawingInfo>();
		private static readonly Dictionary<string, TileDrawingInfo> TemporaryCachedBrushes = new Dictionary<string, TileDrawingInfo>();

		private static Dictionary<string, TileDrawingInfo> brushes
		{
			get
			{
				return CachedBrushes;
			}
		}
		private static Dictionary<string, TileDrawingInfo> temporaryBrushes
		{
			get
			{
				return TemporaryCachedBrushes;
			}
		}

		public static TileDrawingInfo GetTileBrush(TileRegion tileRegion)
		{
			var filename = TileImageManager.GetTileRegionFileName(tileRegion);

			//File name is null: Tile region without image

			if (filename == null)
			{
				//No material - Error

				if (tileRegion.Material == null)
				{
					// A region without an image or a material has nothing to draw, so callers get
					// null.
					return null;
				}

				//Create new brush from material

				return new TileDrawingInfo(new SolidBrush(tileRegion.Material.Diffuse));

            }

            //Image already cached: We return it

            if (brushes.ContainsKey(filename))
            {
                return brushes[filename];
            }

            //Empty the cache when it gets big

            if (brushes.Count > 50)
            {
                // Clearing at more than 50 entries disposes every cached brush and also empties
                // the temporary cache, so callers must not hold brushes across calls.
                ClearCache();
            }

			var texture = GetTileTexture(tileRegion);

			//Tile without texture gets a drawing info of width and height 1

			if (texture == null)
			{
				ErrorManager.Report("TileBrushesManager::GetTileBrush","Error getting image for tile with ID: " + tileRegion.Tile.TileID);
			}
			// When no texture could be built, the info carries a null brush with width and height
			// 1, so any size derived from it stays above zero.
			int width = texture == null ? 1 : texture.Image.Width;
			int height = texture == null ? 1 : texture.Image.Height;
			var info = new TileDrawingInfo(texture, width, height);
			// Only the first brush built for a file name is stored; the shared cache is keyed by
			// file name, so tile regions that share an image share one brush.
			if (!brushes.ContainsKey(filename))
			{
				brushes.Add(filename, info);
			}
			return info;
		}
		public static TileDrawingInfo GetTileBrushTemporary(TileRegion tileRegion)
		{
			//Retrieve image filename

			var filename = TileImageManager.GetTileRegionFileName(tileRegion);

			//File name is not null: Tile region with image

			if (filename != null)
			{
				//Image already cached (non-temporary): We return it

				if (brushes.ContainsKey(filename))
				{
					// A brush already in the shared cache is reused here, so previews never create
					// a second copy of an image the editor already drew.
					return brushes[filename];
				}

				//Image already cached (temporary): We return it

				if (temporaryBrushes.ContainsKey(filename))
				{
					return temporaryBrushes[filename];
				}

				//Clean cache if it starts taking too much memory

				if (temporaryBrushes.Count > 20)
				{
					// At more than 20 entries the whole temporary cache is disposed and emptied,
					// not just the oldest entries, so any temporary brush handed out earlier must
					// no longer be drawn with.
					ClearTemporaryCache(true);
				}

                //Create a new texture brush from the image

				var texture = GetTileTexture(tileRegion);

				//Tile without texture gets a drawing info of width and height 1

				if (texture == null)
				{
					ErrorManager.Report("TileBrushesManager::GetTileBrushTemporary", "Error getting image for tile with ID: " + tileRegion.Tile.TileID);
				}
				int width = texture == null ? 1 : texture.Image.Width;
				int height = texture == null ? 1 : texture.Image.Height;

                //Create drawing info and cache it

				var info = new TileDrawingInfo(texture, width, height);
				// No separate key check is needed: both caches were checked above and nothing is
				// added between those checks and this line.
				temporaryBrushes.Add(filename, info);

				return info;
            }

            //File name is null: Tile region without image

            else
			{
                //No material - Error

                if (tileRegion.Material == null)
                {
                    return null;
                }

                //Create new brush from material

                return new TileDrawingInfo(new SolidBrush(tileRegion.Material.Diffuse));
            }
		}
		public static void ClearCache()
		{
			foreach (var tileDrawingInfo in brushes)
			{
				if (tileDrawingInfo.Value.TextureBrush != null) tileDrawingInfo.Value.TextureBrush.Dispose();
			}
			brushes.Clear();
            ClearTemporaryCache();
		}
		/// <summary>
		/// The flag is accepted but not read; every call disposes all temporary brushes.
		/// </summary>
		public static void ClearTemporaryCache(bool doNotClearBrushesFromCurTilingSchema = false)
		{
			// Returning early on an empty cache leaves nothing to dispose or clear.
			if (temporaryBrushes.Count == 0)
			{
				return;
			}
			foreach (var tileDrawingInfo in temporaryBrushes)
			{
				if (tileDrawingInfo.Value.TextureBrush != null) tileDrawingInfo.Value.TextureBrush.Dispose();
			}
			temporaryBrushes.Clear();
		}
		public static TextureBrush GetTileTexture(TileRegion tileRegion)
		{
			Image img = null;

			//Try to get tile region image

			try
			{
				img = TileImageManager.GetTileRegionImage(tileRegion);
			}
			catch (Exception)
			{
				//Use default image for missing image

				if (tileRegion.Tile.GetTileType() == TileTypes.UNI)
				{
					// The default tile image is used only when the tile type reports the default
					// type as not found; for other failures img stays null and falls through to
					// the placeholder.
					img = TileImageManager.GetTileImage(Get.TileSelector.DefaultTile);
				}

				//Use default border image for missing border images

				if (tileRegion.Tile.GetTileType() == TileTypes.BOR)
				{
					img = TileImageManager.GetTileImage(Get.TileSelector.DefaultBorderTile);
				}
			}

            //No image found - Use image "NothingFound.png" instead
			
            if (img == null)
			{				
				img = Get.SkinManager.GetImageById("NothingFound.png");
			}

			//No backup image found - Return null

			if (img == null)
			{
				// Callers receive null when neither the tile image nor the placeholder is
				// available, and GetTileBrush then caches that null-brush info under the file
				// name.
				return null;
			}

            //Create and return texture brush

            try
            {
                return new TextureBrush(img);
            }
			//TextureBrush throws OutOfMemoryException for image formats it cannot handle
			catch (OutOfMemoryException ex)
            {
				string message = "OutOfMemoryException caused by strange image format.";
				
                ErrorManager.Report("TileBrushesManager::GetTileTexture", message, ex,"Tile with ID: " + tileRegion.Tile.TileID, true);
                // The placeholder is the last fallback for an image format that TextureBrush
                // cannot handle; this second construction is not guarded.
                img = Get.SkinManager.GetImageById("NothingFound.png");
                return new TextureBrush(img);
            }
		}
	}
}
