/*
 * Singleton that holds the filter state of the side and main tile browsers and the display names
 * for tile surface and quality filters. Both name tables are built lazily on first use and rebuilt
 * whenever an edition finishes loading, through the handler subscribed in the constructor. The
 * lookup methods translate between enum values and display strings in both directions.
 * GetTileQualityType and the filter methods classify tiles from their quality setting and the
 * TileImageManager image and map checks. A filter that has nothing to apply returns the input
 * collection itself, and otherwise it returns a new collection.
 */
using Microsoft.VisualBasic;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Sanitary;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework.Command;
using Priteza.Framework.DB;
using Priteza.Framework.DB.Sani;
using Priteza.Framework.Document;
using Priteza.Framework.Document.Selectors;
using Priteza.Framework.Edition;
using Priteza.Framework.Materials.Selection;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Settings;
using GalmeRel;
using Priteza.Utils;
namespace Priteza.Framework.Document.Selectors
{
    public class TileFiltersSelector
    {
        /// <summary>
        /// Cached keys of SurfaceNames, filled on the first read of AvailableSurfacesTypes and
        /// built again only if it is empty.
        /// </summary>
        private List<Tile.MaterialTemplateTypes> availableSurfacesTypes;

        /// <summary>
        /// Surface display names keyed by template type; null until first read or until an edition
        /// loads.
        /// </summary>
        private Dictionary<Tile.MaterialTemplateTypes, string> surfaceNames;

        private Dictionary<TileFilterQualityTypes, string> tileQualityTypes;


        public TileDatabaseFilters SideBrowser { get; set; } = new TileDatabaseFilters();


        public TileDatabaseFilters MainBrowser { get; set; } = new TileDatabaseFilters();


        /// <summary>
        /// The static initializer runs the private constructor once, so Get.EditionManager must be
        /// usable when this type is first touched.
        /// </summary>
        private static readonly TileFiltersSelector instance = new TileFiltersSelector();

        private TileFiltersSelector()
        {
            Get.EditionManager.EditionLoadedEvent += OnEditionLoaded;
        }

        public static TileFiltersSelector Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Rebuilding both tables lets their display strings be read again from FrameworkStrings
        /// after the edition changes.
        /// </summary>
        private void OnEditionLoaded()
        {
            InitSurfaceNames();
            InitQualityNames();
        }

        /// <summary>
        /// Values are copied field by field instead of replacing the object, so code holding the
        /// SideBrowser reference sees the new filters.
        /// </summary>
        public void SetSeletctedFiltersInSideBrowser(TileDatabaseFilters filters)
        {
            SideBrowser.Format = filters.Format;
            SideBrowser.Material = filters.Material;
            SideBrowser.TileColor = filters.TileColor;
            SideBrowser.Destination = filters.Destination;
            SideBrowser.TileStyle = filters.TileStyle;
            SideBrowser.TileType = filters.TileType;
            SideBrowser.UsageArea = filters.UsageArea;
            SideBrowser.TileQuality = filters.TileQuality;
            SideBrowser.TileSurface = filters.TileSurface;
            SideBrowser.SearchText = filters.SearchText;
        }

        /// <summary>
        /// Same copy as for the side browser except that SearchText is not copied, so the main
        /// browser keeps its current search text.
        /// </summary>
        public void SetSeletctedFiltersInMainBrowser(TileDatabaseFilters filters)
        {
            MainBrowser.Format = filters.Format;
            MainBrowser.Material = filters.Material;
            MainBrowser.TileColor = filters.TileColor;
            MainBrowser.Destination = filters.Destination;
            MainBrowser.TileStyle = filters.TileStyle;
            MainBrowser.TileType = filters.TileType;
            MainBrowser.UsageArea = filters.UsageArea;
            MainBrowser.TileQuality = filters.TileQuality;
            MainBrowser.TileSurface = filters.TileSurface;
        }

        public List<string> AvailableSurfaces
        {
            get
            {
                // OfType<string> drops any null display name, so the list can be shorter than the
                // table.
                return SurfaceNames.Values.OfType<string>().ToList();
            }
        }

        public List<string> AvailableQualities
        {
            get
            {
                return QualityNames.Values.OfType<string>().ToList();
            }
        }

        public List<Tile.MaterialTemplateTypes> AvailableSurfacesTypes
        {
            get
            {
                // The list is rebuilt when it is null or empty. Once filled, it is not refreshed
                // when SurfaceNames is rebuilt.
                if (availableSurfacesTypes == null || availableSurfacesTypes.Count == 0)
                {
                    availableSurfacesTypes = new List<Tile.MaterialTemplateTypes>();
                    foreach (KeyValuePair<Tile.MaterialTemplateTypes, string> keyValuePair in SurfaceNames)
                    {
                        availableSurfacesTypes.Add(keyValuePair.Key);
                    }
                }
                return availableSurfacesTypes;
            }
        }

        private Dictionary<Tile.MaterialTemplateTypes, string> SurfaceNames
        {
            get
            {
                if (surfaceNames == null)
                {
                    InitSurfaceNames();
                }
                return this.surfaceNames;
            }
        }

        private Dictionary<TileFilterQualityTypes, string> QualityNames
        {
            get
            {
                if (tileQualityTypes == null)
                {
                    InitQualityNames();
                }
                return tileQualityTypes;
            }
        }

        private void InitSurfaceNames()
        {
            surfaceNames = new Dictionary<Tile.MaterialTemplateTypes, string>();
            this.surfaceNames.Add(Tile.MaterialTemplateTypes.Undefined, FrameworkStrings.UNDEFINED);
            this.surfaceNames.Add(Tile.MaterialTemplateTypes.Matt, FrameworkStrings.MATERIAL_TEMPLATE_VARIATION_TILE_MATTE);
            this.surfaceNames.Add(Tile.MaterialTemplateTypes.SemiMatt, FrameworkStrings.MATERIAL_TEMPLATE_VARIATION_TILE_SEMI_MATTE);
            this.surfaceNames.Add(Tile.MaterialTemplateTypes.SemiPolished, FrameworkStrings.MATERIAL_TEMPLATE_VARIATION_TILE_SEMI_POLISHED);
            this.surfaceNames.Add(Tile.MaterialTemplateTypes.Polished, FrameworkStrings.MATERIAL_TEMPLATE_VARIATION_TILE_POLISHED);
            this.surfaceNames.Add(Tile.MaterialTemplateTypes.Glossy, FrameworkStrings.MATERIAL_TEMPLATE_VARIATION_TILE_GLOSSY);
            this.surfaceNames.Add(Tile.MaterialTemplateTypes.Glazed, FrameworkStrings.MATERIAL_TEMPLATE_VARIATION_TILE_GLAZED);
            this.surfaceNames.Add(Tile.MaterialTemplateTypes.Metallic, FrameworkStrings.MATERIAL_TEMPLATE_VARIATION_TILE_METALLIC);
            this.surfaceNames.Add(Tile.MaterialTemplateTypes.MetallicMatte, FrameworkStrings.MATERIAL_TEMPLATE_VARIATION_TILE_METALLIC_MATTE);
            this.surfaceNames.Add(Tile.MaterialTemplateTypes.MetallicPolished, FrameworkStrings.MATERIAL_TEMPLATE_VARIATION_TILE_METALLIC_POLISHED);
            this.surfaceNames.Add(Tile.MaterialTemplateTypes.Structured, FrameworkStrings.MATERIAL_TEMPLATE_VARIATION_TILE_STRUCTURED);
            this.surfaceNames.Add(Tile.MaterialTemplateTypes.Lappato, FrameworkStrings.MATERIAL_TEMPLATE_VARIATION_TILE_LAPPATO);
        }

        private void InitQualityNames()
        {
            tileQualityTypes = new Dictionary<TileFilterQualityTypes, string>();
            this.tileQualityTypes.Add(TileFilterQualityTypes.Hight, FrameworkStrings.TILE_QUALITY_TYPE_HIGH);
            this.tileQualityTypes.Add(TileFilterQualityTypes.MultiTiles, FrameworkStrings.TILE_QUALITY_TYPE_MULTI_TILES);
            // The combined entry joins the two display names with " + ", and
            // GetTileQualityTypeByName must receive exactly that string to map back to this value.
            this.tileQualityTypes.Add(TileFilterQualityTypes.Hight_And_MultiTiles, FrameworkStrings.TILE_QUALITY_TYPE_HIGH + " + " + FrameworkStrings.TILE_QUALITY_TYPE_MULTI_TILES);
        }

        /// <summary>
        /// Null, empty or unknown names all give the enum's default value. If two types share a
        /// display name, the first matching entry wins.
        /// </summary>
        public Tile.MaterialTemplateTypes GetTileSurfaceTypeByName(string surfaceName)
        {
            if (string.IsNullOrEmpty(surfaceName))
            {
                return default(Tile.MaterialTemplateTypes);
            }
            if (!SurfaceNames.ContainsValue(surfaceName))
            {
                return default(Tile.MaterialTemplateTypes);
            }

            return (from entry in SurfaceNames
                    where entry.Value == surfaceName
                    select entry.Key).FirstOrDefault();
        }

        public string GetTileSurfaceName(Tile.MaterialTemplateTypes type)
        {
            // The default value gets an empty string without a table lookup, even if the table
            // holds a name for it.
            if (type == default(Tile.MaterialTemplateTypes))
            {
                return string.Empty;
            }
            if (SurfaceNames.ContainsKey(type))
            {
                return SurfaceNames[type];
            }
            return string.Empty;
        }

        public string GetTileQualityName(TileFilterQualityTypes type)
        {
            if (type == TileFilterQualityTypes.None)
            {
                return string.Empty;
            }
            if (QualityNames.ContainsKey(type))
            {
                return QualityNames[type];
            }
            return string.Empty;
        }

        /// <summary>
        /// Null, empty or unknown names give None, which the filter methods treat as no quality
        /// filter.
        /// </summary>
        public TileFilterQualityTypes GetTileQualityTypeByName(string quality)
        {
            if (string.IsNullOrEmpty(quality))
            {
                return TileFilterQualityTypes.None;
            }
            if (!QualityNames.ContainsValue(quality))
            {
                return TileFilterQualityTypes.None;
            }

            return (from entry in QualityNames
                    where entry.Value == quality
                    select entry.Key).FirstOrDefault();
        }

        /// <summary>
        /// Both checks are combined into one value: a High tile with multiple images gives
        /// Hight_And_MultiTiles, and a Low tile with multiple images gives MultiTiles.
        /// </summary>
        public TileFilterQualityTypes GetTileQualityType(Tile tile)
        {
            bool flag = TileImageManager.IsMultipleTileImages(tile);
            if (IsHighQuality(tile))
            {
                if (flag)
                {
                    return TileFilterQualityTypes.Hight_And_MultiTiles;
                }
                return TileFilterQualityTypes.Hight;
            }
            else
            {
                if (flag)
                {
                    return TileFilterQualityTypes.MultiTiles;
                }
                return TileFilterQualityTypes.None;
            }
        }

        /// <summary>
        /// Low is always false and High is always true. Any other quality setting counts as high
        /// only if the tile has at least one bump, reflection, displacement, normal or glossiness
        /// map.
        /// </summary>
        private bool IsHighQuality(Tile tile)
        {
            Tile.TileQualityTypes qualityType = tile.QualityType;
            if (qualityType != Tile.TileQualityTypes.Low)
            {
                if (qualityType == Tile.TileQualityTypes.High)
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
            return TileImageManager.HasBumpMap(tile) || TileImageManager.HasReflectionMap(tile) || TileImageManager.HasDisplacementMap(tile) || TileImageManager.HasNormalMap(tile) || TileImageManager.HasGlossinessMap(tile);
        }

        public TileCollection FilterSelectedTileQuality(TileCollection tileCollection, TileFilterQualityTypes qualityType)
        {
            // None and any type missing from QualityNames have no display name, so the same
            // collection instance is returned unfiltered.
            if (string.IsNullOrEmpty(GetTileQualityName(qualityType)))
            {
                return tileCollection;
            }
            TileCollection tilecollection = new TileCollection();
            // The three checks test different qualityType values, so each tile is added at most
            // once. Under Hight, high-quality tiles that also have multiple images are kept too.
            foreach (Tile tile in tileCollection)
            {
                if (qualityType == TileFilterQualityTypes.Hight && IsHighQuality(tile))
                {
                    tilecollection.Add(tile);
                }
                if (qualityType == TileFilterQualityTypes.MultiTiles && TileImageManager.IsMultipleTileImages(tile))
                {
                    tilecollection.Add(tile);
                }
                if (qualityType == TileFilterQualityTypes.Hight_And_MultiTiles && TileImageManager.IsMultipleTileImages(tile) && IsHighQuality(tile))
                {
                    tilecollection.Add(tile);
                }
            }
            return tilecollection;
        }

        /// <summary>
        /// A null thickness means no filter, and the input collection itself is returned.
        /// </summary>
        public TileCollection FilterSelectedTileThickness(TileCollection tileCollection, double? thickness)
        {
            if (thickness == null)
            {
                return tileCollection;
            }
            TileCollection tilecollection = new TileCollection();
            foreach (Tile tile in tileCollection)
            {
                double thickness2 = tile.Thickness;
                double? num = thickness;
                // The match uses exact double equality, so a tile thickness of 0.8000001 does not
                // match a requested thickness of 0.8.
                if (thickness2 == num.GetValueOrDefault() && num != null)
                {
                    tilecollection.Add(tile);
                }
            }
            return tilecollection;
        }
    }
}
