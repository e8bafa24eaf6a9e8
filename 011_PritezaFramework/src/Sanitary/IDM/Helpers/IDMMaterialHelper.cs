/*
 * Copies texture images into database folders and points materials at the copies. IDM materials
 * are written to an "images" folder under DrametroDatabasePath and the database ID, either by
 * copying a file or by saving an Image as PNG, and each time the material's TextureFileName is set
 * to the written file's name. Tile and parquet materials are cloned, and each texture map present
 * is written under the brand and series folders of the tile or parquet images path. The copy then
 * points to that map through a TileImageTextureSource holding the relative path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Materials;
using System.Drawing.Imaging;
using Priteza.Framework.Util.FileUtils;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Framework.Util;
using Priteza.Datamodel.Tiles;
using Material = Priteza.Datamodel.Materials.Material;

namespace Priteza.Framework.Sanitary.IDM.Helpers
{
    public class IDMMaterialHelper
    {
		public static Material CopyTexturesToDatabaseFolder(IDMMaterial material, IDMDatabaseInfo databaseInfo)
		{
			return null;
		}

		/// <summary>
		/// The destination name comes from material.TextureFileName, so it must be set before the
		/// call. False is returned only when that file exists and overrideTexture is false;
		/// otherwise File.Copy overwrites any existing file.
		/// </summary>
		public static bool CopyTexturesToDatabaseFolder(string sourceFilePath, IDMMaterial material, IDMDatabaseInfo databaseInfo, bool overrideTexture = true)
		{

			string imagesPath = System.IO.Path.Combine(Get.PritezaSettings.DrametroDatabasePath, databaseInfo.ID, "images");
			string destinationFilePath = System.IO.Path.Combine(imagesPath, material.TextureFileName);

			if (!System.IO.Directory.Exists(imagesPath))
				System.IO.Directory.CreateDirectory(imagesPath);

			if (System.IO.File.Exists(destinationFilePath) && !overrideTexture)
				return false;

			System.IO.File.Copy(sourceFilePath, destinationFilePath, true);

			// Only the bare file name is stored, not the database folder path.
			material.TextureFileName = Path.GetFileName(destinationFilePath);
			return true;
		}

		/// <summary>
		/// Returns the full written path, or null when an existing file is kept because
		/// overrideTexture is false.
		/// </summary>
		public static string CopyTexturesToDatabaseFolder(Image sourceImage, IDMMaterial material, IDMDatabaseInfo databaseInfo, bool overrideTexture = true)
		{

			string imagesPath = System.IO.Path.Combine(Get.PritezaSettings.DrametroDatabasePath, databaseInfo.ID, "images");
			string destinationFilePath = System.IO.Path.Combine(imagesPath, material.TextureFileName);

			if (!Directory.Exists(imagesPath))
				Directory.CreateDirectory(imagesPath);

			if (File.Exists(destinationFilePath) && !overrideTexture)
				return null;

			// A name without an extension gets ".png", so "oak" becomes "oak.png". A name with
			// another extension keeps it, but the data is still PNG encoded.
			if (string.IsNullOrEmpty(Path.GetExtension(destinationFilePath)))
				destinationFilePath += ".png";

			sourceImage.Save(destinationFilePath, ImageFormat.Png);

			material.TextureFileName = Path.GetFileName(destinationFilePath);

			return destinationFilePath;
		}

		#region Fliesen und Parquet

		public static Material CopyTexturesToDatabaseFolder(Tile tile, Material material)
		{
			// Works on the clone returned by Clone, and each map is replaced on that clone.
			Material m = (Material)material.Clone();
			// A material without HasTexture comes back as the unchanged clone.
			if (m.HasTexture)
			{

				if (m.DiffuseMap != null)
				{
					string newTextureSource = CopyTextureToDatabaseFolder(tile, m.DiffuseMap);
					// An empty result means nothing was written, so the clone keeps the original
					// map source.
					if (!string.IsNullOrEmpty(newTextureSource))
						m.DiffuseMap = new TileImageTextureSource(newTextureSource);
				}
				if (m.BumpMap != null)
				{
					string newTextureSource = CopyTextureToDatabaseFolder(tile, m.BumpMap);
					if (!string.IsNullOrEmpty(newTextureSource))
						m.BumpMap = new TileImageTextureSource(newTextureSource);
				}
				if (m.ReflectionMap != null)
				{
					string newTextureSource = CopyTextureToDatabaseFolder(tile, m.ReflectionMap);
					if (!string.IsNullOrEmpty(newTextureSource))
						m.ReflectionMap = new TileImageTextureSource(newTextureSource);
				}
				if (m.GlossinessMap != null)
				{
					string newTextureSource = CopyTextureToDatabaseFolder(tile, m.GlossinessMap);
					if (!string.IsNullOrEmpty(newTextureSource))
						m.GlossinessMap = new TileImageTextureSource(newTextureSource);
				}
				if (m.DisplacementMap != null)
				{
					string newTextureSource = CopyTextureToDatabaseFolder(tile, m.DisplacementMap);
					if (!string.IsNullOrEmpty(newTextureSource))
						m.DisplacementMap = new TileImageTextureSource(newTextureSource);
				}
				if (m.NormalMap != null)
				{
					string newTextureSource = CopyTextureToDatabaseFolder(tile, m.NormalMap);
					if (!string.IsNullOrEmpty(newTextureSource))
						m.NormalMap = new TileImageTextureSource(newTextureSource);
				}
				if (m.AmbientOcclusionMap != null)
				{
					string newTextureSource = CopyTextureToDatabaseFolder(tile, m.AmbientOcclusionMap);
					if (!string.IsNullOrEmpty(newTextureSource))
						m.AmbientOcclusionMap = new TileImageTextureSource(newTextureSource);
				}
			}

			return m;
		}

		/// <summary>
		/// Kopiert ein Texture einer Material in den zugehörigen Datenbankordner.
		/// Idr. in den Ordner DrametroDatabases\_Textures\TileImages wo die Tiles ihre Texturen speichern.
		/// </summary>
		/// <param name="tile"></param>
		/// <param name="textureSource"></param>
		/// <returns></returns>
		public static string CopyTextureToDatabaseFolder(Tile tile, ITextureSource textureSource)
		{

			string fileName = Path.GetFileName(textureSource.GetPreferredExportFilename());

			string baseImagesPath = Get.PritezaSettings.TileImagesPath;
			// Parquet tiles use ParquetImagesPath, and every other tile uses TileImagesPath.
			if (tile is Parquet)
				baseImagesPath = Get.PritezaSettings.ParquetImagesPath;

			string imagesPath = Path.Combine(baseImagesPath, tile.Brand.FolderName, tile.Series.FolderName, fileName);
			var stream = textureSource.GetStream();

			// Without a stream nothing can be written, and the empty result tells the caller to
			// keep the original map.
			if (stream == null)
				return string.Empty;

			if (File.Exists(imagesPath))
			{
				FileInfo fi = new FileInfo(imagesPath);
				// An existing file with the same byte length is taken as the same texture and
				// reused without writing. A different length gets a new name from
				// FileNameGenerator instead of overwriting.
				if (stream.Length == fi.Length)
					return Path.Combine(tile.Series.Brand.FolderName, tile.Series.FolderName, Path.GetFileName(imagesPath));
				else
					imagesPath = FileNameGenerator.GenerateNextFileName(imagesPath);
			}

			// Prohibited characters are removed from the file name only; the directory part is
			// kept as built.
			string textureFileName = IOUtils.RemoveProhibitedChars(Path.GetFileName(imagesPath));
			imagesPath = Path.Combine(Path.GetDirectoryName(imagesPath), textureFileName);

			try
			{
				string dir = Path.GetDirectoryName(imagesPath);
				if (!Directory.Exists(dir))
					Directory.CreateDirectory(dir);

				using (FileStream file = new FileStream(imagesPath, FileMode.Create))
				{
					// Rewinds to the start, because the stream may already have been read, so the
					// whole texture is copied.
					stream.Seek(0, SeekOrigin.Begin);
					stream.CopyTo(file);
				}
			}
			catch (Exception)
			{
				// Any failure while creating the folder or writing the file yields an empty
				// string, which callers treat as "keep the original".
				return string.Empty;
			}

			// The result is relative to the images root: brand folder, series folder, file name,
			// such as "Brand\Series\oak.png".
			return Path.Combine(tile.Series.Brand.FolderName, tile.Series.FolderName, Path.GetFileName(imagesPath));
		}
		

		#endregion
	}
}
