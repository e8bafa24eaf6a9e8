/*
 * Builds and looks up rendering materials for tiles, edges and database entries, and checks
 * whether texture images hold transparent pixels. Named templates come from two template stores
 * that are created lazily under the material folder. GetAssociativeMaterial and
 * GetTileMaterialTemplate turn enum values into template names that GetPredefinedMaterial
 * resolves, and the tile and edge builders start from those results before adding maps and
 * parameters. Tile texture maps are found by adding postfixes such as "_map_bump" to the tile
 * image name and are kept only when they exist. Database materials are cached per setting string
 * and edge materials per document, so repeated requests reuse one lookup.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Priteza.Datamodel.Tiles.Tiling.Materials;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Datamodel.ExternalManagment;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Details;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Priteza.Datamodel.Tiles.Tiling.Materials;
using Priteza.Framework.DB.MaterialLibrary;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document;
using Priteza.Utils;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Tiles;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Util.FileUtils;
using Material = Priteza.Datamodel.Materials.Material;

namespace Priteza.Framework.Materials
{
    public class MaterialsManager : IMaterialsManager
    {
        /// <summary>
        /// Same text as the "_preview" postfix literal that CreateTileMaterialFromTemplate and
        /// RefreshTilePreview add to a tile image name to find its preview image.
        /// </summary>
        public const string TILE_PREVIEW_IMAGE_POSTFIX = "_preview";

        public const string TILE_CHAMFER_MATERIAL_PARAMETER = "intr_tile_chamfer_value";

        private static readonly object staticLock = new object();

        /// <summary>
        /// Folder given to the second constructor. When it is null, or the parameterless
        /// constructor was used, PathToMaterialFolder falls back to the global settings on every
        /// read.
        /// </summary>
        private readonly string pathToMaterialFolder;

        /// <summary>
        /// Prefix that GetLocalizedName passes with a parameter name to FrameworkStrings to build
        /// the key of a localized string.
        /// </summary>
        private const string MaterialParameterStringPrefix = "MATERIAL_PARAMETER";

        /// <summary>
        /// Separates the brand-or-database UID from the global unique ID in the setting strings
        /// that GetMaterialFromDb reads.
        /// </summary>
        private const string SettingSeparator = ":";

        /// <summary>
        /// Created on the first read of TemplatesStorage. IsLoadedTileMaterialTemplate tests this
        /// field directly so that it does not force the storage to be created.
        /// </summary>
        private MaterialTemplatesStorage templatesStorage;

        /// <summary>
        /// Created on the first read of DrametroTemplatesStorage, from the material folder as it is
        /// at that moment.
        /// </summary>
        private DrametroMaterialTemplatesStorage drametroTemplatesStorage;

        /// <summary>
        /// Holds one lock object per texture source. DetermineTextureSourceContainsTransparency
        /// adds the entry while it decodes that source and removes it in its finally block.
        /// Concurrent checks of the same source therefore decode one at a time, while checks of
        /// different sources do not block each other.
        /// </summary>
        private readonly ConcurrentDictionary<ITextureSource, object> textureLocks = new ConcurrentDictionary<ITextureSource, object>();

        /// <summary>
        /// Registry used for auto-detection that maps a material name and manufacturer to a
        /// template name and holds temporary materials. Both constructors create it.
        /// </summary>
        private readonly CommonClasses.Materials.AutoApplyListRegistry drametroAutoApplyList;

        /// <summary>
        /// Maps an edge's base material name and surface type name to a template name for
        /// CreateEdgeMaterial.
        /// </summary>
        private readonly TextureTemplatesSelector edgeMaterialTemplateMap;

        /// <summary>
        /// Keyed by the full setting string given to GetMaterialFromDb. It holds either the loaded
        /// MaterialObject or a placeholder, and callers only ever receive materials built from
        /// copies of it.
        /// </summary>
        private Dictionary<string, MaterialObject> materialObjectCache = new Dictionary<string, MaterialObject>();

        /// <summary>
        /// Created on the first read of DescriptorLibrary, from PathToMaterialFolder.
        /// </summary>
        private Priteza.Datamodel.Materials.MaterialParameterDescriptorLibrary descriptorLibrary;

        public string PathToMaterialTemplatesTextures => Path.Combine(PathToMaterialFolder, "Textures");

        public string PathToMaterialFolder => pathToMaterialFolder ?? Get.PritezaSettings.PathToMaterialFolder;

        /// <summary>
        /// Decides whether a texture image has any pixel or palette entry whose alpha is below
        /// full. A null source, a missing decoded stream or a pixel format without alpha all give
        /// false.
        /// </summary>
        public unsafe bool DetermineTextureSourceContainsTransparency(ITextureSource textureSource)
        {
            if (textureSource == null)
            {
                return false;
            }

            // Declared outside the try so that the finally block can dispose whatever was created
            // before a failure or an early return.
            System.IO.Stream stream = null;
            MemoryStream memoryStream = null;
            Bitmap bitmap = null;
            try
            {
                // The per-source lock covers only decoding and copying. The pixel scan below runs
                // outside the lock on this call's own bitmap.
                lock (textureLocks.GetOrAdd(textureSource, source => new object()))
                {
                    stream = Priteza.Datamodel.ExternalManagment.ExternalManagers.TextureImageLoader.GetDecodedTextureStream(textureSource, true, true);
                    if (stream == null)
                    {
                        return false;
                    }

                    // The decoded data is copied into a MemoryStream that lives until the finally
                    // block, because GDI+ needs the stream behind an Image to stay open for the
                    // image's lifetime.
                    memoryStream = new MemoryStream();
                    // Rewinds first, so the copy starts at the first byte whatever position the
                    // loader left the stream at.
                    stream.Seek(0L, System.IO.SeekOrigin.Begin);
                    stream.CopyTo(memoryStream);
                    memoryStream.Seek(0L, System.IO.SeekOrigin.Begin);
                    bitmap = (Bitmap)System.Drawing.Image.FromStream(memoryStream);
                }

                PixelFormat pixelFormat = bitmap.PixelFormat;
                // Only formats that can carry alpha are scanned: per pixel in 32 and 64 bpp
                // ARGB/PARGB, or through the palette in 1, 4 and 8 bpp indexed. For example,
                // Format24bppRgb returns false here without any pixel being read.
                if (pixelFormat != PixelFormat.Format32bppArgb && pixelFormat != PixelFormat.Format32bppPArgb && pixelFormat != PixelFormat.Format64bppArgb && pixelFormat != PixelFormat.Format64bppPArgb && pixelFormat != PixelFormat.Format8bppIndexed && pixelFormat != PixelFormat.Format4bppIndexed && pixelFormat != PixelFormat.Format1bppIndexed)
                {
                    return false;
                }

                // Indexed bitmaps keep their colours in the palette, so the palette is checked
                // instead of the pixel bytes.
                if (IsIndexedPixelFormat(bitmap.PixelFormat))
                {
                    return PaletteContainsTransparency(bitmap);
                }

                // Every format that passes the filter above gets an offset of 3 or 6 here, so the
                // -1 guard is not reached with the current filter.
                int alphaOffset = GetAlphaOffset(pixelFormat);
                if (alphaOffset < 0)
                {
                    return false;
                }

                using (BitmapDataLock bitmapDataLock = new BitmapDataLock(bitmap))
                {
                    // GetPixelFormatSize returns bits, so 32 bpp gives 4 bytes per pixel and 64
                    // bpp gives 8.
                    int bytesPerPixel = System.Drawing.Image.GetPixelFormatSize(pixelFormat) / 8;
                    int height = bitmapDataLock.Data.Height;
                    int widthInPixels = bitmapDataLock.Data.Width;
                    // Rows are addressed through Stride rather than width times bytes per pixel,
                    // because a row in memory can carry padding. Pixel (x, y) starts at Scan0 + y
                    // * Stride + x * bytesPerPixel. For example, x = 10, y = 2, Stride 4000 at 32
                    // bpp gives Scan0 + 8040, with alpha at Scan0 + 8043.
                    byte* ptrFirstPixel = (byte*)bitmapDataLock.Data.Scan0;
                    int stride = bitmapDataLock.Data.Stride;
                    // Images of more than 250,000 pixels are scanned with one parallel iteration
                    // per row. A 500 x 500 image, exactly 250,000 pixels, still takes the
                    // sequential loop; 501 x 500 goes parallel.
                    if (widthInPixels * height > 250000)
                    {
                        bool found = false;
                        // Any row that finds a transparent pixel sets found and calls Stop. Rows
                        // that have not started yet then return at once through the IsStopped
                        // check. The flag only ever changes from false to true.
                        Parallel.For(0, height, (y, state) =>
                        {
                            if (state.IsStopped)
                            {
                                return;
                            }

                            byte* row = ptrFirstPixel + y * stride;
                            for (int x = 0; x < widthInPixels; x++)
                            {
                                // A pixel counts as transparent when its alpha value is below its
                                // maximum. A single such pixel decides the result.
                                if (IsAlphaBelowMax(row + x * bytesPerPixel, alphaOffset, bytesPerPixel))
                                {
                                    found = true;
                                    state.Stop();
                                    return;
                                }
                            }
                        });
                        return found;
                    }

                    // The sequential scan walks row by row and returns on the first transparent
                    // pixel it meets.
                    for (int i = 0; i < height; i++)
                    {
                        byte* ptr = ptrFirstPixel + i * stride;
                        for (int j = 0; j < widthInPixels; j++)
                        {
                            if (IsAlphaBelowMax(ptr + j * bytesPerPixel, alphaOffset, bytesPerPixel))
                            {
                                return true;
                            }
                        }
                    }

                    return false;
                }
            }
            finally
            {
                // The bitmap is disposed before the stream it was read from. The lock entry is
                // removed even when decoding throws, so textureLocks keeps no entries for finished
                // calls.
                bitmap?.Dispose();
                memoryStream?.Dispose();
                textureLocks.TryRemove(textureSource, out var _);
            }
        }

        /// <summary>
        /// Returns the byte offset of the alpha channel inside one pixel. GDI+ stores a 32 bpp
        /// pixel in memory as blue, green, red, alpha, so alpha is the fourth byte, at offset 3.
        /// </summary>
        private int GetAlphaOffset(PixelFormat a)
        {
            switch (a)
            {
                case PixelFormat.Format32bppPArgb:
                case PixelFormat.Format32bppArgb:
                    return 3;
                case PixelFormat.Format64bppPArgb:
                case PixelFormat.Format64bppArgb:
                    // For 64bpp formats, offset 6 is where the alpha channel starts. The scan
                    // reads the whole 16-bit channel from there and compares it against GDI+'s
                    // full scale of 8192.
                    return 6;
                case PixelFormat.Format16bppArgb1555:
                    return -1;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Compares one pixel's alpha with full opacity. An 8-byte pixel is read as the 16-bit
        /// channel at the offset; any other size is read as a single byte, so an alpha byte of 254
        /// gives true and 255 gives false.
        /// </summary>
        private static unsafe bool IsAlphaBelowMax(byte* pixel, int alphaOffset, int bytesPerPixel)
        {
            if (bytesPerPixel == 8)
            {
                return *(ushort*)(pixel + alphaOffset) < 8192;
            }

            return pixel[alphaOffset] < byte.MaxValue;
        }

        private bool IsIndexedPixelFormat(PixelFormat a)
        {
            if (a == PixelFormat.Format8bppIndexed || a == PixelFormat.Format4bppIndexed || a == PixelFormat.Format1bppIndexed)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only palette entries are examined, so one entry with A below 255 makes the result true
        /// whether or not any pixel refers to it. A null palette or a null entry array gives false.
        /// </summary>
        private bool PaletteContainsTransparency(Bitmap a)
        {
            ColorPalette palette = a.Palette;
            if (palette?.Entries == null)
            {
                return false;
            }

            System.Drawing.Color[] entries = palette.Entries;
            foreach (System.Drawing.Color color in entries)
            {
                if (color.A < byte.MaxValue)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Scans every pixel in parallel by building a Color for each one. A 4-byte pixel takes its
        /// alpha from the fourth byte. A 3-byte or 1-byte pixel uses the three-argument FromArgb,
        /// whose alpha is always 255, so it never counts as transparent.
        /// </summary>
        public unsafe bool DetermineTextureSourceContainsTransparencyOld(ITextureSource textureSource)
        {
            System.IO.Stream decodedTextureStream = Priteza.Datamodel.ExternalManagment.ExternalManagers.TextureImageLoader.GetDecodedTextureStream(textureSource, true, true);
            decodedTextureStream.Seek(0L, System.IO.SeekOrigin.Begin);
            using (Bitmap bitmap = (Bitmap)System.Drawing.Image.FromStream(decodedTextureStream))
            {
                bool found = false;
                using (BitmapDataLock bitmapData = new BitmapDataLock(bitmap))
                {
                    int bytesPerPixel = System.Drawing.Image.GetPixelFormatSize(bitmap.PixelFormat) / 8;
                    int height = bitmapData.Data.Height;
                    int widthInBytes = bitmapData.Data.Width * bytesPerPixel;
                    byte* ptrFirstPixel = (byte*)bitmapData.Data.Scan0;
                    // The inner loop steps x by bytesPerPixel, so x is the byte offset of a pixel
                    // within its row rather than its pixel index.
                    Parallel.For(0, height, (y, state) =>
                    {
                        System.Drawing.Color color = System.Drawing.Color.Empty;
                        byte* row = ptrFirstPixel + y * bitmapData.Data.Stride;
                        for (int x = 0; x < widthInBytes; x += bytesPerPixel)
                        {
                            switch (bytesPerPixel)
                            {
                                case 4:
                                    color = System.Drawing.Color.FromArgb(row[x + 3], row[x + 2], row[x + 1], row[x]);
                                    break;
                                case 3:
                                    color = System.Drawing.Color.FromArgb(row[x + 2], row[x + 1], row[x]);
                                    break;
                                case 1:
                                    color = System.Drawing.Color.FromArgb(row[x], row[x], row[x]);
                                    break;
                            }

                            if (color.A < byte.MaxValue)
                            {
                                found = true;
                                // Break keeps the loop from starting rows after this one, while
                                // rows before it still run. found is read only after Parallel.For
                                // has returned.
                                state.Break();
                            }
                        }
                    });
                }

                return found;
            }
        }

        /// <summary>
        /// These four methods forward to the auto-apply registry and do nothing when it is null.
        /// </summary>
        public void RefreshAutoApplyList()
        {
            if (drametroAutoApplyList == null)
            {
                return;
            }

            drametroAutoApplyList.Refresh();
        }

        public void SetTemporaryMaterial(string templateName, string dbName, string materialName)
        {
            if (drametroAutoApplyList == null)
            {
                return;
            }

            drametroAutoApplyList.SetTemporaryMaterial(templateName, dbName, materialName);
        }

        public void SetTemporaryMaterialAsDeleted(string dbName, string materialName)
        {
            if (drametroAutoApplyList == null)
            {
                return;
            }

            drametroAutoApplyList.SetTemporaryMaterialAsDeleted(dbName, materialName);
        }

        public void ClearTemporaryMaterials()
        {
            if (drametroAutoApplyList != null)
            {
                drametroAutoApplyList.ClearTemporaryMaterials();
            }
        }

        public TextureImageLoader TextureImageLoader { get; set; }

        /// <summary>
        /// Leaves pathToMaterialFolder null, so the material folder comes from the global settings.
        /// </summary>
        public MaterialsManager()
        {
            drametroAutoApplyList = new CommonClasses.Materials.AutoApplyListRegistry();
            edgeMaterialTemplateMap = new TextureTemplatesSelector();
        }

        /// <summary>
        /// Passing null here behaves the same as the parameterless constructor.
        /// </summary>
        public MaterialsManager(string pathToMaterialFolder)
        {
            this.pathToMaterialFolder = pathToMaterialFolder;
            drametroAutoApplyList = new CommonClasses.Materials.AutoApplyListRegistry();
            edgeMaterialTemplateMap = new TextureTemplatesSelector();
        }

        /// <summary>
        /// Built from the folder path current at first use, and later reads return that same
        /// instance. DrametroTemplatesStorage below works the same way.
        /// </summary>
        public MaterialTemplatesStorage TemplatesStorage => templatesStorage ?? (templatesStorage = new MaterialTemplatesStorage(PathToMaterialFolder));

        public DrametroMaterialTemplatesStorage DrametroTemplatesStorage => drametroTemplatesStorage ?? (drametroTemplatesStorage = new DrametroMaterialTemplatesStorage(PathToMaterialFolder));

        /// <summary>
        /// Gets a template name for the material and manufacturer from the auto-apply registry,
        /// upper-cases it, and tries the general templates first and then the Drametro templates.
        /// The diffuse-override flag from the second lookup is discarded. The result is false with
        /// a null material when the registry has no entry or neither store has the template.
        /// </summary>
        public bool TryAutoDetectDrametroMaterial(string drametroMaterialName, string manufacturerName, out Material result)
        {
            if (drametroAutoApplyList.TryGetTemplateName(drametroMaterialName, manufacturerName, out var value))
            {
                if (GetPredefinedMaterial(value.ToUpperInvariant(), out result))
                {
                    return true;
                }

                if (GetPredefinedDrametroMaterial(value.ToUpperInvariant(), out result, out var _))
                {
                    return true;
                }
            }

            result = null;
            return false;
        }

        /// <summary>
        /// Turns the name into a template key by replacing spaces with underscores and
        /// upper-casing, so "Oak wood" becomes "OAK_WOOD", and looks it up only in the Drametro
        /// templates. changeDiffuse is false when nothing is found.
        /// </summary>
        public bool TryAutoDetectDrametroTemplateMaterial(string drametroMaterialName, out Material result, out bool changeDiffuse)
        {
            string name = drametroMaterialName.Replace(' ', '_').ToUpperInvariant();
            if (GetPredefinedDrametroMaterial(name, out result, out changeDiffuse))
            {
                return true;
            }

            result = null;
            return false;
        }

        public IMaterialAvatarGenerator AvatarGenerator { get; set; }

        /// <summary>
        /// Looks for each extra map next to the given file, naming it by adding a postfix such as
        /// "_map_bump" to that file's relative filename. A map is assigned only when its source
        /// returns a stream; a map that is not found keeps its previous value on the material.
        /// </summary>
        internal void ApplyTileMaps(Material a, FileTextureSource b)
        {
            string relativeFilename = b.RelativeFilename;
            TileImageTextureSource bumpMap = new TileImageTextureSource(IOUtils.AddPostfixToFilename(relativeFilename, "_map_bump"));
            TileImageTextureSource reflectionMap = new TileImageTextureSource(IOUtils.AddPostfixToFilename(relativeFilename, "_map_refl"));
            TileImageTextureSource glossinessMap = new TileImageTextureSource(IOUtils.AddPostfixToFilename(relativeFilename, "_map_glossy"));
            TileImageTextureSource displacementMap = new TileImageTextureSource(IOUtils.AddPostfixToFilename(relativeFilename, "_map_displ"));
            TileImageTextureSource normalMap = new TileImageTextureSource(IOUtils.AddPostfixToFilename(relativeFilename, "_map_normal"));
            TileImageTextureSource ambientOcclusionMap = new TileImageTextureSource(IOUtils.AddPostfixToFilename(relativeFilename, "_map_ao"));
            if (bumpMap.GetStream() != null)
            {
                a.BumpMap = bumpMap;
            }

            if (reflectionMap.GetStream() != null)
            {
                a.ReflectionMap = reflectionMap;
            }

            if (glossinessMap.GetStream() != null)
            {
                a.GlossinessMap = glossinessMap;
            }

            if (displacementMap.GetStream() != null)
            {
                a.DisplacementMap = displacementMap;
            }

            if (normalMap.GetStream() != null)
            {
                a.NormalMap = normalMap;
            }

            if (ambientOcclusionMap.GetStream() != null)
            {
                a.AmbientOcclusionMap = ambientOcclusionMap;
            }
        }

        /// <summary>
        /// A tile that has its own material gets Copy() of it, so the caller is not handed the
        /// tile's own instance. Otherwise a material is built from a template and the tile's image
        /// files.
        /// </summary>
        public Material CreateDefaultMaterialForTile(Tile tile)
        {
            Material material = tile.AdvancedMaterial;
            if (material != null)
            {
                return material.Copy();
            }

            return CreateTileMaterialFromTemplate(tile);
        }

        /// <summary>
        /// Builds a tile material in four steps. It chooses a template, then names the diffuse map,
        /// the extra maps and the preview after the tile's image. For a basket tile it moves these
        /// sources to the basket folder. Finally it attaches the maps whose files exist and applies
        /// the tile's factors.
        /// </summary>
        private Material CreateTileMaterialFromTemplate(Tile a)
        {
            // The template is chosen by priority: the tile's explicit template type first, then
            // ParquetUndefined for a Parquet, then a type derived from the reflection. The
            // reflection is passed along in every case, but GetTileMaterialTemplate applies it
            // only for ParquetUndefined and its default case.
            Material tileMaterialTemplate = ((a.MaterialTemplateType != Tile.MaterialTemplateTypes.None) ? GetTileMaterialTemplate(a.MaterialTemplateType, (float)a.Reflection) : ((!(a is Parquet)) ? GetTileMaterialTemplate(Tile.GetMaterilaTemplateTypeByReflection((float)a.Reflection), (float)a.Reflection) : GetTileMaterialTemplate(Tile.MaterialTemplateTypes.ParquetUndefined, (float)a.Reflection)));
            string relativeTileFileName = TileImageManager.GetRelativeTileFileName(a);
            TileImageTextureSource tileDiffuseMap = new TileImageTextureSource(relativeTileFileName);
            // A tile image name without an extension gets one from
            // TileMapUtil.DetectTileMapFileExtension, for the diffuse source only. The map names
            // below still start from the name without an extension.
            if (string.IsNullOrEmpty(Path.GetExtension(relativeTileFileName)))
            {
                tileDiffuseMap = new TileImageTextureSource(TileMapUtil.DetectTileMapFileExtension(relativeTileFileName));
            }

            // Each map name comes from TileMapUtil using the tile, its image name, the file name
            // stored on the tile for that map, and the postfix for that kind of map.
            TileImageTextureSource tileBumpMap = new TileImageTextureSource(TileMapUtil.GetRelativeTileMapFileName(a, relativeTileFileName, a.BumpFileName, "_map_bump"));
            TileImageTextureSource tileReflectionMap = new TileImageTextureSource(TileMapUtil.GetRelativeTileMapFileName(a, relativeTileFileName, a.ReflectionFileName, "_map_refl"));
            TileImageTextureSource tileGlossinessMap = new TileImageTextureSource(TileMapUtil.GetRelativeTileMapFileName(a, relativeTileFileName, a.GlossinessFileName, "_map_glossy"));
            TileImageTextureSource tileDisplacementMap = new TileImageTextureSource(TileMapUtil.GetRelativeTileMapFileName(a, relativeTileFileName, a.DisplacementFileName, "_map_displ"));
            TileImageTextureSource tileNormalMap = new TileImageTextureSource(TileMapUtil.GetRelativeTileMapFileName(a, relativeTileFileName, a.NormalMapFileName, "_map_normal"));
            TileImageTextureSource tileAmbientOcclusionMap = new TileImageTextureSource(TileMapUtil.GetRelativeTileMapFileName(a, relativeTileFileName, a.AmbientOcclusionMapFileName, "_map_ao"));
            TileImageTextureSource tilePreviewImage = new TileImageTextureSource(IOUtils.AddPostfixToFilename(relativeTileFileName, "_preview"));
            FileTextureSource diffuseMap = tileDiffuseMap;
            FileTextureSource bumpMap = tileBumpMap;
            FileTextureSource reflectionMap = tileReflectionMap;
            FileTextureSource glossinessMap = tileGlossinessMap;
            FileTextureSource displacementMap = tileDisplacementMap;
            FileTextureSource normalMap = tileNormalMap;
            FileTextureSource ambientOcclusionMap = tileAmbientOcclusionMap;
            FileTextureSource previewImage = tilePreviewImage;
            // For tiles kept in the static or project basket, every source is rebuilt from
            // BasketImageFilename with the same postfixes, and the tile-folder source made above
            // is passed as the second argument. Tiles at other locations keep the tile-folder
            // sources.
            switch (a.Location)
            {
                case Tile.TileLocation.Basket:
                    diffuseMap = new StaticBasketFolderTextureSource(a.BasketImageFilename, tileDiffuseMap);
                    bumpMap = new StaticBasketFolderTextureSource(IOUtils.AddPostfixToFilename(a.BasketImageFilename, "_map_bump"), tileBumpMap);
                    reflectionMap = new StaticBasketFolderTextureSource(IOUtils.AddPostfixToFilename(a.BasketImageFilename, "_map_refl"), tileReflectionMap);
                    glossinessMap = new StaticBasketFolderTextureSource(IOUtils.AddPostfixToFilename(a.BasketImageFilename, "_map_glossy"), tileGlossinessMap);
                    displacementMap = new StaticBasketFolderTextureSource(IOUtils.AddPostfixToFilename(a.BasketImageFilename, "_map_displ"), tileDisplacementMap);
                    normalMap = new StaticBasketFolderTextureSource(IOUtils.AddPostfixToFilename(a.BasketImageFilename, "_map_normal"), tileNormalMap);
                    ambientOcclusionMap = new StaticBasketFolderTextureSource(IOUtils.AddPostfixToFilename(a.BasketImageFilename, "_map_ao"), tileAmbientOcclusionMap);
                    previewImage = new StaticBasketFolderTextureSource(IOUtils.AddPostfixToFilename(a.BasketImageFilename, "_preview"), tilePreviewImage);
                    break;
                case Tile.TileLocation.ProjectBasket:
                    diffuseMap = new ProjectBasketFolderTextureSource(a.BasketImageFilename, tileDiffuseMap);
                    bumpMap = new ProjectBasketFolderTextureSource(IOUtils.AddPostfixToFilename(a.BasketImageFilename, "_map_bump"), tileBumpMap);
                    reflectionMap = new ProjectBasketFolderTextureSource(IOUtils.AddPostfixToFilename(a.BasketImageFilename, "_map_refl"), tileReflectionMap);
                    glossinessMap = new ProjectBasketFolderTextureSource(IOUtils.AddPostfixToFilename(a.BasketImageFilename, "_map_glossy"), tileGlossinessMap);
                    displacementMap = new ProjectBasketFolderTextureSource(IOUtils.AddPostfixToFilename(a.BasketImageFilename, "_map_displ"), tileDisplacementMap);
                    normalMap = new ProjectBasketFolderTextureSource(IOUtils.AddPostfixToFilename(a.BasketImageFilename, "_map_normal"), tileNormalMap);
                    ambientOcclusionMap = new ProjectBasketFolderTextureSource(IOUtils.AddPostfixToFilename(a.BasketImageFilename, "_map_ao"), tileAmbientOcclusionMap);
                    previewImage = new ProjectBasketFolderTextureSource(IOUtils.AddPostfixToFilename(a.BasketImageFilename, "_preview"), tilePreviewImage);
                    break;
            }

            // The diffuse map is set without checking for its file. Every other map, and the
            // preview, is set only when its FullPath exists, so a missing optional map leaves the
            // template's own value in place.
            tileMaterialTemplate.DiffuseMap = diffuseMap;
            if (File.Exists(bumpMap.FullPath))
            {
                tileMaterialTemplate.BumpMap = bumpMap;
            }

            if (File.Exists(reflectionMap.FullPath))
            {
                tileMaterialTemplate.ReflectionMap = reflectionMap;
            }

            if (File.Exists(glossinessMap.FullPath))
            {
                tileMaterialTemplate.GlossinessMap = glossinessMap;
            }

            if (File.Exists(displacementMap.FullPath))
            {
                tileMaterialTemplate.DisplacementMap = displacementMap;
            }

            if (File.Exists(normalMap.FullPath))
            {
                tileMaterialTemplate.NormalMap = normalMap;
            }

            if (File.Exists(ambientOcclusionMap.FullPath))
            {
                tileMaterialTemplate.AmbientOcclusionMap = ambientOcclusionMap;
            }

            if (File.Exists(previewImage.FullPath))
            {
                tileMaterialTemplate.PreviewImage = previewImage;
            }

            tileMaterialTemplate = SetDefaultTileMaterialParameters(tileMaterialTemplate, a);
            return tileMaterialTemplate;
        }

        /// <summary>
        /// Writes back to the tile the bare file names, with the directory removed by
        /// Path.GetFileName, of those maps that are TileImageTextureSource instances with an
        /// existing file. Other source types give null from the as cast and leave the tile's field
        /// unchanged, as does a missing file. A tile without a material is left alone.
        /// </summary>
        public static void FillTileMaterialMapsName(Tile tile)
        {
            Material advancedMaterial = tile.AdvancedMaterial;
            if (advancedMaterial == null)
            {
                return;
            }

            TileImageTextureSource diffuseMap = advancedMaterial.DiffuseMap as TileImageTextureSource;
            TileImageTextureSource reflectionMap = advancedMaterial.ReflectionMap as TileImageTextureSource;
            TileImageTextureSource glossinessMap = advancedMaterial.GlossinessMap as TileImageTextureSource;
            TileImageTextureSource bumpMap = advancedMaterial.BumpMap as TileImageTextureSource;
            TileImageTextureSource displacementMap = advancedMaterial.DisplacementMap as TileImageTextureSource;
            TileImageTextureSource normalMap = advancedMaterial.NormalMap as TileImageTextureSource;
            TileImageTextureSource ambientOcclusionMap = advancedMaterial.AmbientOcclusionMap as TileImageTextureSource;
            if (diffuseMap != null && File.Exists(diffuseMap.FullPath))
            {
                tile.DiffuseFileName = Path.GetFileName(diffuseMap.RelativeFilename);
            }

            if (bumpMap != null && File.Exists(bumpMap.FullPath))
            {
                tile.BumpFileName = Path.GetFileName(bumpMap.RelativeFilename);
            }

            if (reflectionMap != null && File.Exists(reflectionMap.FullPath))
            {
                tile.ReflectionFileName = Path.GetFileName(reflectionMap.RelativeFilename);
            }

            if (glossinessMap != null && File.Exists(glossinessMap.FullPath))
            {
                tile.GlossinessFileName = Path.GetFileName(glossinessMap.RelativeFilename);
            }

            if (displacementMap != null && File.Exists(displacementMap.FullPath))
            {
                tile.DisplacementFileName = Path.GetFileName(displacementMap.RelativeFilename);
            }

            if (normalMap != null && File.Exists(normalMap.FullPath))
            {
                tile.NormalMapFileName = Path.GetFileName(normalMap.RelativeFilename);
            }

            if (ambientOcclusionMap != null && File.Exists(ambientOcclusionMap.FullPath))
            {
                tile.AmbientOcclusionMapFileName = Path.GetFileName(ambientOcclusionMap.RelativeFilename);
            }
        }

        /// <summary>
        /// Changes the given material in place and returns the same instance. A reflection map sets
        /// reflectivity to 1, and a glossiness map sets glossiness to 1. The tile's factors
        /// override only when above 0.0001, so 0 keeps the template's value, and a tile glossiness
        /// above that threshold replaces the 1 set for a map.
        /// </summary>
        public static Material SetDefaultTileMaterialParameters(Material material, Tile tile)
        {
            if (material.ReflectionMap != null)
            {
                material.SetParameter(Material.ReflectivityParameterName, 1f);
            }

            if (material.GlossinessMap != null)
            {
                material.Glossiness = 1f;
            }

            double num = 0.0001;
            if (tile.BumpFactor > num)
            {
                material.BumpFactor = tile.BumpFactor;
                // Parallax follows the bump at 70 percent, so a BumpFactor of 2 gives a
                // ParallaxFactor of 1.4.
                material.SetParameter("ParallaxFactor", tile.BumpFactor * 0.7f);
            }

            if (tile.DisplacementFactor > num)
            {
                material.DisplacementFactor = tile.DisplacementFactor;
            }

            if (tile.Glossiness > num)
            {
                material.Glossiness = tile.Glossiness;
            }

            return material;
        }

        /// <summary>
        /// Merges a newly chosen region material with the material it replaces, according to the
        /// mode in its details. With ResetAllParameters, or with no details, the new material is
        /// returned as it is. ResetAllExceptMaps copies the old material's texture parameters into
        /// the new one. NoReset overlays the new parameters on a copy of the old material.
        /// </summary>
        public static RegionMaterial AssignMaterialParametersByMode(RegionMaterial newMaterial, Material materialToChange)
        {
            if (newMaterial.Details == null || newMaterial.Details.AssignMaterialMode == MaterialObject.AssignModes.ResetAllParameters)
            {
                return newMaterial;
            }

            if (newMaterial.Details.AssignMaterialMode == MaterialObject.AssignModes.ResetAllExceptMaps)
            {
                // Only parameters whose value is a MaterialTexture are carried over, and each
                // replaces the same-named value in the new material. The new material keeps its
                // own non-texture values.
                foreach (MaterialParameter parameter in materialToChange.Parameters)
                {
                    if (parameter.Value is MaterialTexture)
                    {
                        ((Material)newMaterial).Parameters[parameter.Name] = parameter.Value;
                    }
                }
            }
            else if (newMaterial.Details.AssignMaterialMode == MaterialObject.AssignModes.NoReset)
            {
                // Working on a copy leaves materialToChange untouched, and the new parameters win
                // wherever both materials set the same name.
                Material material = materialToChange.Copy();
                foreach (MaterialParameter parameter2 in ((Material)newMaterial).Parameters)
                {
                    material.SetParameter(parameter2.Name, parameter2.Value);
                }

                newMaterial = new RegionMaterial(material);
            }

            // The returned material carries ResetAllParameters, so passing it through this method
            // again returns it unchanged.
            newMaterial.Details.AssignMaterialMode = MaterialObject.AssignModes.ResetAllParameters;
            return newMaterial;
        }

        /// <summary>
        /// Throws ArgumentNullException when the edge or its first material is null. The material
        /// itself comes from the EMaterial overload.
        /// </summary>
        public Material GetMaterialForEdge(EdgeObject edgeObject)
        {
            if (edgeObject == null)
            {
                throw new ArgumentNullException("edgeObject");
            }

            if (edgeObject.EMaterial == null)
            {
                throw new ArgumentNullException("edgeObject.EMaterial");
            }

            return GetMaterialForEdge(edgeObject.EMaterial);
        }

        /// <summary>
        /// Unlike the first material, a missing second material is not an error: a plain material
        /// built from the edge's LightColor is returned instead.
        /// </summary>
        public Material GetMaterial2ForEdge(EdgeObject edgeObject)
        {
            if (edgeObject == null)
            {
                throw new ArgumentNullException("edgeObject");
            }

            if (edgeObject.EMaterial2 == null)
            {
                return new Material(edgeObject.LightColor);
            }

            return GetMaterialForEdge(edgeObject.EMaterial2);
        }

        /// <summary>
        /// With an open document, materials are kept in the document's "edge-materials-map" setting
        /// under EMaterialID. The first request creates and stores one, and later requests for the
        /// same ID return that same instance, so a change to it shows on every edge that shares the
        /// ID. Without a document, a new material is built on every call.
        /// </summary>
        public Material GetMaterialForEdge(EMaterial eMaterial)
        {
            if (eMaterial == null)
            {
                throw new ArgumentNullException("edgeObject.EMaterial");
            }

            if (Get.Document != null)
            {
                EdgeMaterialsMap eu = Get.Document.AdditionalSettings.Get<EdgeMaterialsMap>("edge-materials-map");
                if (!eu.ContainsKey(eMaterial.EMaterialID))
                {
                    Material material = CreateEdgeMaterial(eMaterial);
                    eu[eMaterial.EMaterialID] = material;
                }

                return eu[eMaterial.EMaterialID];
            }

            return CreateEdgeMaterial(eMaterial);
        }

        /// <summary>
        /// Starts from the template mapped to the base material and surface type names. It falls
        /// back to CHROME when there is no mapping or no template with the mapped name. Diffuse
        /// colour, reflectivity and the diffuse texture are then taken from the surface type.
        /// </summary>
        private Material CreateEdgeMaterial(EMaterial a)
        {
            if (!edgeMaterialTemplateMap.TryGetTemplateName(a.EBaseMaterial.Name, a.ESurfaceType.Name, out var value) || !GetPredefinedMaterial(value, out var result))
            {
                result = GetAssociativeMaterial(MaterialAssociation.Chrome);
            }

            result.Diffuse = a.ESurfaceType.Color;
            // Surface reflection is a percentage, so 80 gives a reflectivity of 0.8.
            result.Reflectivity = (float)a.ESurfaceType.Reflection / 100f;
            if (!string.IsNullOrEmpty(a.ESurfaceType.TextureFileName))
            {
                // The texture is read from the application data folder. Without a texture file
                // name, the template's diffuse map stays.
                result.DiffuseMap = new ApplicationDataFileTextureSource(a.ESurfaceType.TextureFileName);
            }

            return result;
        }

        public Priteza.Datamodel.Materials.MaterialParameterDescriptorLibrary DescriptorLibrary => descriptorLibrary ?? (descriptorLibrary = new Priteza.Datamodel.Materials.MaterialParameterDescriptorLibrary(PathToMaterialFolder));

        public void InvalidateMaterial(Material material)
        {
            ChangeManager.Invalidate(material, ChangeAspect.Refresh);
        }

        /// <summary>
        /// Maps a tile template type to its predefined material. The reflectivity override is a
        /// percentage divided by 100, so 35 gives 0.35. It is applied only for ParquetUndefined and
        /// for the default case, which also sets glossiness to 0.7; every named finish keeps its
        /// template's values.
        /// </summary>
        public Material GetTileMaterialTemplate(Tile.MaterialTemplateTypes materialTemplateType, float? overriteReflectivity = null)
        {
            Material material;
            switch (materialTemplateType)
            {
                case Tile.MaterialTemplateTypes.Matt:
                    material = GetAssociativeMaterial(MaterialAssociation.TileMatte);
                    break;
                case Tile.MaterialTemplateTypes.SemiMatt:
                    material = GetAssociativeMaterial(MaterialAssociation.TileSemiMatte);
                    break;
                case Tile.MaterialTemplateTypes.SemiPolished:
                    material = GetAssociativeMaterial(MaterialAssociation.TileSemiPolished);
                    break;
                case Tile.MaterialTemplateTypes.Glossy:
                    material = GetAssociativeMaterial(MaterialAssociation.TileGlossy);
                    break;
                case Tile.MaterialTemplateTypes.Polished:
                    material = GetAssociativeMaterial(MaterialAssociation.TilePolished);
                    break;
                case Tile.MaterialTemplateTypes.Metallic:
                    material = GetAssociativeMaterial(MaterialAssociation.TileMetallic);
                    break;
                case Tile.MaterialTemplateTypes.MetallicPolished:
                    material = GetAssociativeMaterial(MaterialAssociation.TileMetallicPolished);
                    break;
                case Tile.MaterialTemplateTypes.MetallicMatte:
                    material = GetAssociativeMaterial(MaterialAssociation.TileMetallicMatte);
                    break;
                case Tile.MaterialTemplateTypes.Glazed:
                    material = GetAssociativeMaterial(MaterialAssociation.TileGlazed);
                    break;
                case Tile.MaterialTemplateTypes.Lappato:
                    material = GetAssociativeMaterial(MaterialAssociation.TileLappato);
                    break;
                case Tile.MaterialTemplateTypes.Structured:
                    material = GetAssociativeMaterial(MaterialAssociation.TileStructured);
                    break;
                case Tile.MaterialTemplateTypes.ParquetMatt:
                    material = GetAssociativeMaterial(MaterialAssociation.ParquetMatte);
                    break;
                case Tile.MaterialTemplateTypes.ParquetSemiMatt:
                    material = GetAssociativeMaterial(MaterialAssociation.ParquetSemiMatte);
                    break;
                case Tile.MaterialTemplateTypes.ParquetGlossy:
                    material = GetAssociativeMaterial(MaterialAssociation.ParquetGlossy);
                    break;
                case Tile.MaterialTemplateTypes.ParquetUndefined:
                    material = GetAssociativeMaterial(MaterialAssociation.Parquet);
                    if (overriteReflectivity.HasValue)
                    {
                        material.Reflectivity = overriteReflectivity.Value / 100f;
                    }

                    break;
                default:
                    material = GetAssociativeMaterial(MaterialAssociation.Tile);
                    if (overriteReflectivity.HasValue)
                    {
                        material.Reflectivity = overriteReflectivity.Value / 100f;
                    }

                    material.Glossiness = 0.7f;
                    break;
            }

            return material;
        }

        /// <summary>
        /// Each association maps to an upper-case template name resolved through
        /// GetPredefinedMaterial(string). That method returns an empty Material when the template
        /// is missing, so this one never returns null. An association without a case also gives an
        /// empty Material.
        /// </summary>
        public Material GetAssociativeMaterial(MaterialAssociation association)
        {
            switch (association)
            {
                case MaterialAssociation.Bronze:
                    return GetPredefinedMaterial("BRONZE");
                case MaterialAssociation.BronzeMatte:
                    return GetPredefinedMaterial("BRONZE_MATTE");
                case MaterialAssociation.BronzeBrushed:
                    return GetPredefinedMaterial("BRONZE_BRUSHED");
                case MaterialAssociation.Ceramics:
                    return GetPredefinedMaterial("CERAMICS");
                case MaterialAssociation.CeramicsWhite:
                    return GetPredefinedMaterial("CERAMICS_WHITE");
                case MaterialAssociation.CeramicsBlack:
                    return GetPredefinedMaterial("CERAMICS_BLACK");
                case MaterialAssociation.CeramicsGlossy:
                    return GetPredefinedMaterial("CERAMICS_GLOSSY");
                case MaterialAssociation.CeramicsSemiGlossy:
                    return GetPredefinedMaterial("CERAMICS_SEMI_GLOSSY");
                case MaterialAssociation.Chrome:
                    return GetPredefinedMaterial("CHROME");
                case MaterialAssociation.ChromeMatte:
                    return GetPredefinedMaterial("CHROME_MATTE");
                case MaterialAssociation.ChromeBlack:
                    return GetPredefinedMaterial("CHROME_BLACK");
                case MaterialAssociation.ChromeBlackMatte:
                    return GetPredefinedMaterial("CHROME_BLACK_MATTE");
                case MaterialAssociation.Copper:
                    return GetPredefinedMaterial("COPPER");
                case MaterialAssociation.CopperMatte:
                    return GetPredefinedMaterial("COPPER_MATTE");
                case MaterialAssociation.CopperBrushed:
                    return GetPredefinedMaterial("COPPER_BRUSHED");
                case MaterialAssociation.Gold:
                    return GetPredefinedMaterial("GOLD");
                case MaterialAssociation.GoldMatte:
                    return GetPredefinedMaterial("GOLD_MATTE");
                case MaterialAssociation.Glass:
                    return GetPredefinedMaterial("GLASS");
                case MaterialAssociation.GlassFrosted:
                    return GetPredefinedMaterial("GLASS_FROSTED");
                case MaterialAssociation.GlassGreen:
                    return GetPredefinedMaterial("GLASS_GREEN");
                case MaterialAssociation.GlassWindow:
                    return GetPredefinedMaterial("WINDOW_GLASS");
                case MaterialAssociation.Mirror:
                    return GetPredefinedMaterial("MIRROR");
                case MaterialAssociation.Plastic:
                    return GetPredefinedMaterial("PLASTIC");
                case MaterialAssociation.PlasticGray:
                    return GetPredefinedMaterial("PLASTIC_GRAY");
                case MaterialAssociation.PlasticBlack:
                    return GetPredefinedMaterial("PLASTIC_BLACK");
                case MaterialAssociation.Silk:
                    return GetPredefinedMaterial("SILK");
                case MaterialAssociation.Steel:
                    return GetPredefinedMaterial("STEEL");
                case MaterialAssociation.Tile:
                    return GetPredefinedMaterial("TILE");
                case MaterialAssociation.TileMatte:
                    return GetPredefinedMaterial("TILE_MATTE");
                case MaterialAssociation.TileSemiMatte:
                    return GetPredefinedMaterial("TILE_SEMI_MATTE");
                case MaterialAssociation.TileGlossy:
                    return GetPredefinedMaterial("TILE_GLOSSY");
                case MaterialAssociation.TileSemiPolished:
                    return GetPredefinedMaterial("TILE_SEMI_POLISHED");
                case MaterialAssociation.TilePolished:
                    return GetPredefinedMaterial("TILE_POLISHED");
                case MaterialAssociation.TileMetallic:
                    return GetPredefinedMaterial("TILE_METALLIC");
                case MaterialAssociation.TileMetallicPolished:
                    return GetPredefinedMaterial("TILE_METALLIC_POLISHED");
                case MaterialAssociation.TileMetallicMatte:
                    return GetPredefinedMaterial("TILE_METALLIC_MATTE");
                case MaterialAssociation.TileGlazed:
                    return GetPredefinedMaterial("TILE_GLAZED");
                case MaterialAssociation.TileLappato:
                    return GetPredefinedMaterial("TILE_LAPPATO");
                case MaterialAssociation.TileStructured:
                    return GetPredefinedMaterial("TILE_STRUCTURED");
                case MaterialAssociation.Parquet:
                    return GetPredefinedMaterial("PARQUET");
                case MaterialAssociation.ParquetMatte:
                    return GetPredefinedMaterial("PARQUET_MATTE");
                case MaterialAssociation.ParquetSemiMatte:
                    return GetPredefinedMaterial("PARQUET_SEMI_MATTE");
                case MaterialAssociation.ParquetGlossy:
                    return GetPredefinedMaterial("PARQUET_GLOSSY");
                case MaterialAssociation.Water:
                    return GetPredefinedMaterial("WATER");
                case MaterialAssociation.Travertine:
                    return GetPredefinedMaterial("TRAVERTINE");
                case MaterialAssociation.Grout:
                    return GetPredefinedMaterial("GROUT");
                default:
                    return new Material();
            }
        }

        public Material GetMaterialFromDb(string setting)
        {
            // A null or empty setting gives an empty Material without touching the cache or the
            // database.
            if (string.IsNullOrEmpty(setting))
            {
                return new Material();
            }

            // A cache hit returns a RegionMaterial built from Copy() of the cached object, so
            // callers never share the cached instance.
            if (materialObjectCache.ContainsKey(setting))
            {
                MaterialObject materialObject = materialObjectCache[setting].Copy();
                return CreateRegionMaterial(materialObject);
            }

            // The setting is split at the first separator, so "A:B:C" gives brand-or-DB UID "A"
            // and global ID "B:C". A setting without ':' makes IndexOf return -1, and Substring
            // then throws ArgumentOutOfRangeException.
            int num = setting.IndexOf(SettingSeparator, StringComparison.Ordinal);
            string brandOrDBUID = setting.Substring(0, num);
            string globalUniqueID = setting.Substring(num + 1, setting.Length - num - 1);
            MaterialObject materialObject2 = null;
            // Without an initialised database the error is reported, and the method goes on as if
            // nothing had been found.
            if (MaterialLibraryDBManager.IsInitialised())
            {
                materialObject2 = MaterialLibraryDBManager.Instance.GetMaterialObject(brandOrDBUID, globalUniqueID);
            }
            else
            {
                ErrorManager.Report("MaterialsManager::GetMaterialFromDb()", "material manager is not initialised");
            }

            // A missing material is replaced by the GROUT template wrapped in a MaterialObject
            // with ID 0. That placeholder is cached under the setting, so later calls with the
            // same setting return it without asking the database again.
            if (materialObject2 == null)
            {
                Material material = GetAssociativeMaterial(MaterialAssociation.Grout);
                materialObject2 = new MaterialObject(0u);
                materialObject2.Material = material;
                materialObjectCache.Add(setting, materialObject2);
                return CreateRegionMaterial(materialObject2.Copy());
            }

            // Stores texture size and identity on the material itself. The unique ID takes the
            // form "BrandID#GlobalUniqueID" and the name "BrandName_MaterialName", and
            // EnvironmentMap is set to an empty string.
            materialObject2.Material.SetParameter("TextureWidth", (float)materialObject2.TextureWidth);
            materialObject2.Material.SetParameter("TextureHeight", (float)materialObject2.TextureHeight);
            materialObject2.Material.SetParameter("Global_UniqueID", materialObject2.Brand.BrandID + "#" + materialObject2.GlobalUniqueID);
            materialObject2.Material.Name = materialObject2.Brand.Name + "_" + materialObject2.Name;
            materialObject2.Material.SetParameter("EnvironmentMap", string.Empty);
            // The object is cached only after these parameters are set, so copies made from the
            // cache carry them as well.
            if (!materialObjectCache.ContainsKey(setting))
            {
                materialObjectCache.Add(setting, materialObject2);
            }

            return CreateRegionMaterial(materialObject2.Copy());
        }

        /// <summary>
        /// Fills the region material's details from the database object, and a null object gives
        /// null. Manufacturer and brand ID are filled only when a brand is present, and series only
        /// when a series is present.
        /// </summary>
        private RegionMaterial CreateRegionMaterial(MaterialObject a)
        {
            if (a == null)
            {
                return null;
            }

            RegionMaterial regionMaterial = new RegionMaterial(a.Material);
            ((ObjectDetails)regionMaterial.Details).OrderNumber = a.OrderNumber;
            ((ObjectDetails)regionMaterial.Details).Name = a.Name;
            ((ObjectDetails)regionMaterial.Details).Description = a.Description;
            regionMaterial.Details.GlobalUniqueID = a.GlobalUniqueID;
            regionMaterial.Details.MaterialObjectID = a.ObjectID;
            regionMaterial.Details.ThumbnailFileName = a.ThumbnailFileName;
            ((ObjectDetails)regionMaterial.Details).Price = new Price(a.Price);
            if (a.Brand != null)
            {
                ((ObjectDetails)regionMaterial.Details).Manufacturer = a.Brand.Name;
                regionMaterial.Details.BrandID = a.Brand.BrandID;
            }

            if (a.Series != null)
            {
                ((ObjectDetails)regionMaterial.Details).Series = a.Series.Name;
            }

            // A texture size of 0 on either axis falls back to 500, so 0 x 300 becomes 500 x 300.
            float width = (float)a.TextureWidth;
            float height = (float)a.TextureHeight;
            if (width == 0f)
            {
                width = 500f;
            }

            if (height == 0f)
            {
                height = 500f;
            }

            regionMaterial.Details.Size = new SizeF(width, height);
            return regionMaterial;
        }

        /// <summary>
        /// Returns false when the template storage has not been created yet, instead of creating it
        /// through TemplatesStorage. Otherwise it returns true when a template or variation named
        /// TILE exists.
        /// </summary>
        public bool IsLoadedTileMaterialTemplate()
        {
            if (templatesStorage == null)
            {
                return false;
            }

            return GetPredefinedMaterial("TILE", out var _);
        }

        public string GetLocalizedName(string name)
        {
            return FrameworkStrings.GetStringByFieldNameParts(MaterialParameterStringPrefix, name);
        }

        public Material GetPredefinedMaterial(string name)
        {
            if (!GetPredefinedMaterial(name, out var result))
            {
                result = new Material();
            }

            return result;
        }

        /// <summary>
        /// Searches templates in storage order, case-insensitively, so "tile" finds "TILE". Within
        /// each template its own name is tested before its variations, and the first match wins. A
        /// template match applies that template whole. No match leaves result null and returns
        /// false.
        /// </summary>
        public bool GetPredefinedMaterial(string name, out Material result)
        {
            result = null;
            foreach (MaterialTemplate item in TemplatesStorage)
            {
                if (item.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                {
                    result = new Material();
                    item.Apply(result);
                    break;
                }

                bool flag = false;
                foreach (MaterialTemplateVariation variation in item.Variations)
                {
                    if (variation.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                    {
                        result = new Material();
                        variation.Apply(result);
                        flag = true;
                        break;
                    }
                }

                if (flag)
                {
                    // Only a variation match removes default-valued parameters. A match on a whole
                    // template keeps them.
                    result.Parameters.RemoveDefault();
                    break;
                }
            }

            return result != null;
        }

        /// <summary>
        /// Looks up the name exactly as given in the Drametro store. changeDiffuse reports the
        /// template's OverrideDiffuseColor and is false when no template matches.
        /// </summary>
        public bool GetPredefinedDrametroMaterial(string name, out Material result, out bool changeDiffuse)
        {
            result = null;
            MaterialTemplate materialTemplate = DrametroTemplatesStorage.GetTemplate(name);
            if (materialTemplate != null)
            {
                result = new Material();
                materialTemplate.Apply(result);
                changeDiffuse = materialTemplate.OverrideDiffuseColor;
            }
            else
            {
                changeDiffuse = false;
            }

            return result != null;
        }

        public List<string> GetPredefinedDrametroMaterialNames()
        {
            return DrametroTemplatesStorage.GetTemplateNames();
        }

        /// <summary>
        /// Returns a decoded copy of a texture together with an ID for it. The ID is "null" for a
        /// null source, the full path for a file source, and the source's hash code otherwise,
        /// including when decoding gives no stream. The copy is a new MemoryStream rewound to 0
        /// that the caller must dispose. Without a decoded stream the method returns false and
        /// stream stays null.
        /// </summary>
        public static bool GetMapIdAndStream(ITextureSource source, out System.IO.Stream stream, out string id)
        {
            stream = null;
            id = "null";
            if (source == null)
            {
                return false;
            }

            id = source.GetHashCode().ToString();
            System.IO.Stream stream2 = Priteza.Datamodel.ExternalManagment.ExternalManagers.TextureImageLoader.GetDecodedTextureStream(source, true, true);
            if (stream2 != null)
            {
                id = source.GetHashCode().ToString();
                if (source is FileTextureSource fileTextureSource)
                {
                    id = fileTextureSource.FullPath;
                }

                System.IO.Stream stream3 = new MemoryStream();
                stream2.Seek(0L, System.IO.SeekOrigin.Begin);
                stream2.CopyTo(stream3);
                stream3.Seek(0L, System.IO.SeekOrigin.Begin);
                stream = stream3;
                return true;
            }

            return false;
        }

        public static bool GetTileBumpMap(Tile tile, ITextureSource source, out System.IO.Stream stream)
        {
            stream = null;
            return false;
        }

        /// <summary>
        /// Builds the texture source for a tile image with postfix b. The extension is cut from the
        /// tile image name before AddPostfixToFilename adds b, so "tiles/x.jpg" becomes "tiles/x"
        /// plus b. Basket tiles use BasketImageFilename with b instead and pass the tile-folder
        /// source along. Throws when the tile has no material.
        /// </summary>
        private FileTextureSource GetTileTextureSource(Tile a, string b)
        {
            if (a.AdvancedMaterial == null)
            {
                throw new NullReferenceException("Tile`s material == null");
            }

            string relativeTileFileName = TileImageManager.GetRelativeTileFileName(a);
            string extension = Path.GetExtension(relativeTileFileName);
            string text = relativeTileFileName;
            if (!string.IsNullOrEmpty(extension))
            {
                text = relativeTileFileName.Replace(extension, "");
            }

            TileImageTextureSource tileImageTextureSource = new TileImageTextureSource(IOUtils.AddPostfixToFilename(text, b));
            FileTextureSource result = tileImageTextureSource;
            switch (a.Location)
            {
                case Tile.TileLocation.Basket:
                    result = new StaticBasketFolderTextureSource(IOUtils.AddPostfixToFilename(a.BasketImageFilename, b), tileImageTextureSource);
                    break;
                case Tile.TileLocation.ProjectBasket:
                    result = new ProjectBasketFolderTextureSource(IOUtils.AddPostfixToFilename(a.BasketImageFilename, b), tileImageTextureSource);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Sets the material's preview to the tile's "_preview" image only when that file exists;
        /// otherwise the current preview stays. Throws NullReferenceException when the tile has no
        /// material.
        /// </summary>
        public void RefreshTilePreview(Tile tile)
        {
            if (tile.AdvancedMaterial == null)
            {
                throw new NullReferenceException("Tile`s material == null");
            }

            FileTextureSource fileTextureSource = GetTileTextureSource(tile, "_preview");
            if (File.Exists(fileTextureSource.FullPath))
            {
                tile.AdvancedMaterial.PreviewImage = fileTextureSource;
            }
        }
    }
}
