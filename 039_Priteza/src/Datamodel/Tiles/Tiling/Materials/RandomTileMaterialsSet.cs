/*
 * Holds the materials a tiling chooses among and picks one per tile position in a repeatable way.
 * The public constructor fills the list from the tile's explicit variation materials, or else from
 * image files named with a _V1, _V2, ... suffix next to the base diffuse image. For each such
 * image it builds one material, with matching bump, reflection, glossiness, displacement, normal
 * and preview maps. GetMaterial seeds a Random from the tile's grid position, so a given cell gets
 * the same material on every call. The list is copied by Clone, by deep cloning or through
 * ISerializable, which stores a count followed by one entry per index.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;

using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Priteza.Datamodel.Tiles.Tiling.Materials;
using IOUtils = Priteza.Framework.Util.FileUtils.IOUtils;

namespace Priteza.Datamodel.Tiles.Tiling.Materials
{
	using Material = global::Priteza.Datamodel.Materials.Material;

	/// <summary>
	/// Collection of materials, one of which is assigned to each cell of the tiling.
	/// </summary>
	[Serializable]
	public sealed class RandomTileMaterialsSet : DeepCloneable, ISerializable
	{
		/// <summary>
		/// Materials in selection order, with entry 0 derived from the base material; positions
		/// without coordinates receive entry 0. The public constructor leaves at least one entry.
		/// </summary>
		readonly List<Material> m_materials;

		/// <summary>
		/// Return the material per each tile.
		/// </summary>
		/// <returns>List with the materials.</returns>
		public IList<Material> GetMaterials()
		{
			// A new list is returned, so callers can add or remove entries without changing this
			// set, though the Material objects themselves are shared.
			return new List<Material>(m_materials);
		}

		/// <summary>
		/// Creates an instance of RandomTileMaterialsSet.
		/// </summary>
		public RandomTileMaterialsSet(Material baseMaterial, Tile tile)
		{
			m_materials = new List<Material>();

			// Explicit variation materials take precedence: the base copy goes first, then a copy
			// of each variation in order, so a tile with two variations yields three materials.
			if (tile.VariationMaterials != null)
			{
				AddMaterial(baseMaterial.Copy());
				foreach (Material variation in tile.VariationMaterials)
				{
					AddMaterial(variation.Copy());
				}
			}
			else
			{
				ConstructsOldMultiMaterials(baseMaterial, tile);
			}
		}

		private void ConstructsOldMultiMaterials(Material baseMaterial, Tile tile)
		{
			// Image-based variations need a file path, so a diffuse map that is not a
			// FileTextureSource, or is null, gives a single-material set.
			if (!(baseMaterial.DiffuseMap is FileTextureSource))
			{
				AddMaterial(baseMaterial.Copy());
				return;
			}

			foreach (Material variation in ConstructsOldVariationMaterials(baseMaterial, tile))
			{
				AddMaterial(variation);
			}
		}

		/// <summary>
		/// Builds one material per image in the base image's _V series. The diffuse map must be a
		/// FileTextureSource: another type makes the casts below throw InvalidCastException, and a
		/// null map throws NullReferenceException. With skipBaseMaterial true, the entry for the
		/// base image itself is left out.
		/// </summary>
		public static List<Material> ConstructsOldVariationMaterials(Material baseMaterial, Tile tile, bool skipBaseMaterial = false)
		{
			var variations = new List<Material>();
			var tileImage = string.Empty;

			tileImage = ((FileTextureSource)baseMaterial.DiffuseMap).FullPath;
			IList<string> images = GetTileImagesNames(((FileTextureSource)baseMaterial.DiffuseMap).RelativeFilename, tileImage, tile);

			// This material has only one image, does not have variations.
			if (images.Count == 1)
			{
				variations.Add(baseMaterial.Copy());
				return variations;
			}

			var basefileName = Path.GetFileName(tileImage);
			foreach (string imageFile in images)
			{
				// createMaterial marks the base image, whose file name matches the base diffuse
				// file name ignoring case; only that entry passes the tile's own map file names
				// and can get the preview image.
				var createMaterial = !string.IsNullOrEmpty(basefileName) && basefileName.ToLowerInvariant() == Path.GetFileName(imageFile).ToLowerInvariant();
				if (skipBaseMaterial && createMaterial)
					continue;

				Material variationMaterial = baseMaterial.Copy();
				variationMaterial.DiffuseMap = null;

				//File specific images
				string sourceTileImageFile = imageFile;

				var diffuseFile = new TileImageTextureSource(sourceTileImageFile);
				// Map file extensions follow the base material's maps; when the base lacks a map,
				// the extension stays empty.
				var extBump = string.Empty;
				if (baseMaterial.BumpMap != null)
				{
					extBump = Path.GetExtension(baseMaterial.BumpMap.GetPreferredExportFilename());
				}

				var bumpFile = new TileImageTextureSource(TileMapUtil.GetRelativeTileMapFileName(tile, sourceTileImageFile, createMaterial ? tile.BumpFileName : string.Empty, "_map_bump", extBump));

				var extRef = string.Empty;
				if (baseMaterial.ReflectionMap != null)
				{
					extRef = Path.GetExtension(baseMaterial.ReflectionMap.GetPreferredExportFilename());
				}

				var reflectionFile = new TileImageTextureSource(TileMapUtil.GetRelativeTileMapFileName(tile, sourceTileImageFile, createMaterial ? tile.ReflectionFileName : string.Empty, "_map_refl", extRef));

				var extGloss = string.Empty;
				if (baseMaterial.GlossinessMap != null)
				{
					extGloss = Path.GetExtension(baseMaterial.GlossinessMap.GetPreferredExportFilename());
				}

				var glossFile = new TileImageTextureSource(TileMapUtil.GetRelativeTileMapFileName(tile, sourceTileImageFile, createMaterial ? tile.GlossinessFileName : string.Empty, "_map_glossy", extGloss));

				var extDisp = string.Empty;
				if (baseMaterial.DisplacementMap != null)
				{
					extDisp = Path.GetExtension(baseMaterial.DisplacementMap.GetPreferredExportFilename());
				}

				var displacementFile = new TileImageTextureSource(TileMapUtil.GetRelativeTileMapFileName(tile, sourceTileImageFile, createMaterial ? tile.DisplacementFileName : string.Empty, "_map_displ", extDisp));

				var extNormal = string.Empty;
				if (baseMaterial.NormalMap != null)
				{
					extNormal = Path.GetExtension(baseMaterial.NormalMap.GetPreferredExportFilename());
				}

				var normalFile = new TileImageTextureSource(TileMapUtil.GetRelativeTileMapFileName(tile, sourceTileImageFile, createMaterial ? tile.NormalMapFileName : string.Empty, "_map_normal", extNormal));

				var previewFile = new TileImageTextureSource(IOUtils.AddPostfixToFilename(sourceTileImageFile, "_preview"));

				FileTextureSource diffuseMap = diffuseFile;
				FileTextureSource bumpMap = bumpFile;
				FileTextureSource reflMap = reflectionFile;
				FileTextureSource glossMap = glossFile;
				FileTextureSource displMap = displacementFile;
				FileTextureSource normalMap = normalFile;
				FileTextureSource previewImageMap = previewFile;

				// For the base image, the tile's basket file name is the stem for basket map
				// names; for other versions, the version's own image name is.
				var tileImageFile = tile.BasketImageFilename;
				if (!createMaterial)
					tileImageFile = sourceTileImageFile;

				// Resources specific maps
				switch (tile.Location)
				{
					case Tile.TileLocation.Basket:
						diffuseMap = new StaticBasketFolderTextureSource(sourceTileImageFile, diffuseFile);
						bumpMap = new StaticBasketFolderTextureSource(IOUtils.AddPostfixToFilename(tileImageFile, "_map_bump"), bumpFile);
						reflMap = new StaticBasketFolderTextureSource(IOUtils.AddPostfixToFilename(tileImageFile, "_map_refl"), reflectionFile);
						glossMap = new StaticBasketFolderTextureSource(IOUtils.AddPostfixToFilename(tileImageFile, "_map_glossy"), glossFile);
						displMap = new StaticBasketFolderTextureSource(IOUtils.AddPostfixToFilename(tileImageFile, "_map_displ"), displacementFile);
						normalMap = new StaticBasketFolderTextureSource(IOUtils.AddPostfixToFilename(tileImageFile, "_map_normal"), normalFile);
						previewImageMap = new StaticBasketFolderTextureSource(IOUtils.AddPostfixToFilename(tileImageFile, "_preview"), previewFile);
						break;

					case Tile.TileLocation.ProjectBasket:
						diffuseMap = new ProjectBasketFolderTextureSource(tileImageFile, diffuseFile);
						bumpMap = new ProjectBasketFolderTextureSource(IOUtils.AddPostfixToFilename(tileImageFile, "_map_bump"), bumpFile);
						reflMap = new ProjectBasketFolderTextureSource(IOUtils.AddPostfixToFilename(tileImageFile, "_map_refl"), reflectionFile);
						glossMap = new ProjectBasketFolderTextureSource(IOUtils.AddPostfixToFilename(tileImageFile, "_map_glossy"), glossFile);
						displMap = new StaticBasketFolderTextureSource(IOUtils.AddPostfixToFilename(tileImageFile, "_map_displ"), displacementFile);
						normalMap = new StaticBasketFolderTextureSource(IOUtils.AddPostfixToFilename(tileImageFile, "_map_normal"), normalFile);
						previewImageMap = new StaticBasketFolderTextureSource(IOUtils.AddPostfixToFilename(tileImageFile, "_preview"), previewFile);
						break;
				}

				variationMaterial.DiffuseMap = diffuseMap;
				// A map is set only when its file exists on disk; otherwise the material keeps
				// whatever the base copy carried.
				if (File.Exists(bumpMap.FullPath))
					variationMaterial.BumpMap = bumpMap;
				if (File.Exists(reflMap.FullPath))
					variationMaterial.ReflectionMap = reflMap;
				if (File.Exists(glossMap.FullPath))
					variationMaterial.GlossinessMap = glossMap;
				if (File.Exists(displMap.FullPath))
					variationMaterial.DisplacementMap = displMap;
				if (File.Exists(normalMap.FullPath))
					variationMaterial.NormalMap = normalMap;

				if (createMaterial && File.Exists(previewImageMap.FullPath))
				{
					variationMaterial.PreviewImage = previewImageMap;
				}

				// For variation material, take at least proper maps from base material, not null them
				if (!createMaterial)
				{
					// Version entries take any map that is still null from the base material,
					// sharing those map instances with it.
					if (variationMaterial.BumpMap == null && baseMaterial.BumpMap != null)
						variationMaterial.BumpMap = baseMaterial.BumpMap;
					if (variationMaterial.ReflectionMap == null && baseMaterial.ReflectionMap != null)
						variationMaterial.ReflectionMap = baseMaterial.ReflectionMap;
					if (variationMaterial.GlossinessMap == null && baseMaterial.GlossinessMap != null)
						variationMaterial.GlossinessMap = baseMaterial.GlossinessMap;
					if (variationMaterial.DisplacementMap == null && baseMaterial.DisplacementMap != null)
						variationMaterial.DisplacementMap = baseMaterial.DisplacementMap;
					if (variationMaterial.NormalMap == null && baseMaterial.NormalMap != null)
						variationMaterial.NormalMap = baseMaterial.NormalMap;
				}

				ITextureSource tsrc;
				// The diffuse map is replaced once more by a source for the exact image path. The
				// base image wraps the base material's diffuse map, and other versions wrap the
				// one assigned above, so that assignment must come first.
				switch (tile.Location)
				{
					case Tile.TileLocation.Basket:
						if (createMaterial)
						{
							tsrc = new StaticBasketFolderTextureSource(imageFile, (FileTextureSource)baseMaterial.DiffuseMap);
						}
						else
						{
							tsrc = new StaticBasketFolderTextureSource(imageFile, (FileTextureSource)variationMaterial.DiffuseMap);
						}
						break;

					case Tile.TileLocation.ProjectBasket:
						if (createMaterial)
						{
							tsrc = new ProjectBasketFolderTextureSource(imageFile, (FileTextureSource)baseMaterial.DiffuseMap);
						}
						else
						{
							tsrc = new ProjectBasketFolderTextureSource(imageFile, (FileTextureSource)variationMaterial.DiffuseMap);
						}
						break;

					default:
						tsrc = new TileImageTextureSource(imageFile);
						break;
				}

				variationMaterial.DiffuseMap = tsrc;
				variations.Add(variationMaterial);
			}

			return variations;
		}
		private void AddMaterial(Material material)
		{
			material.PropertyChanged += OnMaterialPropertyChanged;
			m_materials.Add(material);
		}

		private void OnMaterialPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
		}

		internal Material GetMaterial(int? tilePositionX, int? tilePositionY)
		{
			// Random.Next(maxImages) excludes maxImages, so the index stays within [0, Count) for
			// a non-empty list.
			int index = GetPseudoRandomTileImageIndex(tilePositionX, tilePositionY, m_materials.Count);
			return m_materials[index];
		}


		private static int GetPseudoRandomTileImageIndex(int? tilePositionX, int? tilePositionY, int maxImages)
		{
			// A missing coordinate selects entry 0.
			if (!tilePositionX.HasValue || !tilePositionY.HasValue)
			{
				return 0;
			}

			int seed1 = tilePositionX.Value;
			int seed2 = tilePositionY.Value;
			// A zero coordinate maps to 1. Example: x = 2, y = 0 gives seed 30 + 1 = 31, which is
			// odd, so a second Next call replaces the first draw; x = 0, y = 0 gives seed 2 and a
			// single draw.
			seed1 = seed1 == 0 ? 1 : seed1 * 15;
			seed2 = seed2 == 0 ? 1 : seed2 * 20;
			int seed = seed1 + seed2;
			// A fixed seed makes the pick repeatable, so the same cell gets the same index on
			// every call.
			var rand = new Random(seed);
			int index = rand.Next(maxImages);
			if ((seed % 2) == 1)
			{
				index = rand.Next(maxImages);
			}
			return index;
		}

		private static IList<string> GetTileImagesNames(string relativeTileImageFile, string fullTileImageFile, Tile tile)
		{
			var files = new List<string> { relativeTileImageFile };
			// Only a full path containing _V1. starts a series; otherwise the list holds just the
			// relative name.
			if (!fullTileImageFile.Contains("_V1."))
				return files;

			// The probe limit is 500 unless the tile sets a positive NumberOfVariations.
			int maxVariations = 500;

			if ((tile != null) && (tile.NumberOfVariations > 0))
			{
				maxVariations = tile.NumberOfVariations;
			}

			// Versions are probed upward from 2 and the scan stops at the first missing file. With
			// Stone_V1.png, Stone_V2.png and Stone_V4.png present, only V1 and V2 are listed.
			for (int version = 2; version <= maxVariations; version++)
			{
				string ver = version.ToString();
				// we need relative full path to substitute variation image name
				string relativeVersionImageFile = Path.GetDirectoryName(relativeTileImageFile) + "\\"+
					Path.GetFileName(relativeTileImageFile).Replace("_V1", "_V" + ver);
				// we need full path to check if variation image exists
				if (!File.Exists(Path.GetDirectoryName(fullTileImageFile) + "\\" +
					Path.GetFileName(fullTileImageFile).Replace("_V1.", "_V" + ver + ".")))
					break;

				files.Add(relativeVersionImageFile);
			}
			return files;
		}

		/// <summary>
		/// Starts with an empty list for Clone to fill.
		/// </summary>
		private RandomTileMaterialsSet()
		{
			m_materials = new List<Material>();
		}

		/// <summary>
		/// Clones this instance.
		/// </summary>
		/// <returns></returns>
		public RandomTileMaterialsSet Clone()
		{
			var cloned = new RandomTileMaterialsSet();
			// Each cloned material is registered through AddMaterial in the original order.
			for (int i = 0; i < this.m_materials.Count; i++)
				cloned.AddMaterial((Material)this.m_materials[i].Clone());
			return cloned;
		}

		/// <summary>
		/// Serialization constructor
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public RandomTileMaterialsSet(SerializationInfo info, StreamingContext context)
		{
			m_materials = new List<Material>();

			// Entries are read back by the index keys that GetObjectData writes, and count gives
			// how many there are.
			int count = info.GetInt32("count");
			for (int i = 0; i < count; i++)
			{
				var material = (Material)info.GetValue(i.ToString(CultureInfo.InvariantCulture), typeof(Material));
				m_materials.Add(material);
			}
		}

		/// <summary>
		/// ISerializable implementation.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Layout is a count entry, then one entry per material keyed by its index in invariant
			// culture. For example, three materials are stored under count, 0, 1 and 2.
			info.AddValue("count", m_materials.Count);
			for (int i = 0; i < m_materials.Count; i++)
				info.AddValue(i.ToString(CultureInfo.InvariantCulture), m_materials[i]);
		}

		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new RandomTileMaterialsSet(this, mapDict);
		}

		/// <summary>
		/// Deep-clone copy: each material is copied with Copy, keeping the order.
		/// </summary>
		private RandomTileMaterialsSet(RandomTileMaterialsSet s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			if (s.m_materials != null)
			{
				m_materials = new List<Material>(s.m_materials.Count);
				foreach (Material item in s.m_materials)
					m_materials.Add(item.Copy());
			}
		}
	}
}
