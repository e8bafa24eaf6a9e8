/*
 * Stores configurator settings as delimited strings on ModuleProperties and turns them back into
 * typed values. Column visibility is kept as "id,flag" pairs joined by ';'. These pairs are read
 * into an ordered observable list for the settings view, or into the checked columns alone, and
 * are written back in list order. Column widths ("id|width") and list item sizes ("id|w, h") are
 * kept the same way: every getter and setter reloads the whole string into a dictionary, and
 * setters write the whole dictionary back. Pixel values are divided by a DPI factor when saved and
 * scaled back when loaded.
 */
using System.Drawing;
using System.Linq;
using Priteza.Framework;
using Priteza.Framework.Util;

using Strings = Priteza.MiroTo.ControlsStrings;
namespace Priteza.MiroTo.Configurator
{
    public class ConfiguratorPropertyHelper
    {
        /// <summary>
        /// Parses VisibleConfiguratorColumns in stored order: for example, "3,True;5,False" gives
        /// column 3 checked, then column 5 unchecked. Entries that do not split into exactly two
        /// parts are skipped, including the single empty entry produced by an empty string.
        /// </summary>
        public static System.Collections.ObjectModel.ObservableCollection<ConfiguratorPropertyItem> GetConfiguratorPropertyItems()
        {
            string[] entries = ModuleProperties.Instance.VisibleConfiguratorColumns.Split(new char[] { ';' });
            var items = new System.Collections.ObjectModel.ObservableCollection<ConfiguratorPropertyItem>();
            foreach (string entry in entries)
            {
                string[] parts = entry.Split(new char[] { ',' });
                if (parts.Count() == 2)
                {
                    int columnId = 0;
                    // An unreadable id becomes 0, because TryParse writes 0 on failure; the enum
                    // cast accepts any number, defined or not.
                    int.TryParse(parts[0], out columnId);
                    bool isChecked = true;
                    // bool.TryParse writes false when it fails, so an unreadable flag ends as
                    // false, not as the initial true.
                    bool.TryParse(parts[1], out isChecked);
                    var column = (ConfiguratorColumns)columnId;
                    // FloorTileFilters is never offered in the list, whatever its stored flag.
                    if (column != ConfiguratorColumns.

FloorTileFilters)
                    {
                        string name = GetTranslation(column);
                        items.Add(new ConfiguratorPropertyItem(column, name, isChecked));
                    }
                }
            }
            return items;
        }

        /// <summary>
        /// Maps a column to its display text from the string tables. Columns without a case fall
        /// back to the enum's ToString, which gives the bare number for an undefined value.
        /// </summary>
        public static string GetTranslation(ConfiguratorColumns configuratorColumn)
        {
            switch (configuratorColumn)
            {
                case ConfiguratorColumns.Properties:
                    return FrameworkStrings.LAYOUT_OPTIONS;
                case ConfiguratorColumns.Styles:
                    return Strings.STYLE;
                case ConfiguratorColumns.SanitarySetsAndBaskets:
                    return FrameworkStrings.SANITARY_SETS;
                case ConfiguratorColumns.SanitaryLayout:
                    return FrameworkStrings.SANITARY_LAYOUT;
                case ConfiguratorColumns.ArmatureSets:
                    return FrameworkStrings.ARMATURE_SETS;
                case ConfiguratorColumns.AccessorySets:
                    return FrameworkStrings.ACCESSORY_SETS;
                case ConfiguratorColumns.LightTemplates:
                    return FrameworkStrings.LIGHT_TEMPLATES;
                case ConfiguratorColumns.WallTileSets:
                    return FrameworkStrings.TILESETS;
                case ConfiguratorColumns.WallTileBoards:
                    return FrameworkStrings.WALL_TILE_BOARDS;
                case ConfiguratorColumns.FloorTileSets:
                    return FrameworkStrings.FLOOR_TILESETS;
                case ConfiguratorColumns.FloorTileBoards:
                    return FrameworkStrings.FLOOR_TILE_BOARDS;
                case ConfiguratorColumns.FloorTiles:
                    return FrameworkStrings.FLOOR_TILES;
                case ConfiguratorColumns.TilingOptimization:
                    return FrameworkStrings.TILING_OPTIMIZATION;
                case ConfiguratorColumns.ShowerDrainGroups:
                    return FrameworkStrings.SHOWER;
                case ConfiguratorColumns.Furniture:
                    return FrameworkStrings.FURNITURE;
                case ConfiguratorColumns.MainWallTiles:
                    return FrameworkStrings.WALL_MAIN_TILES;
                case ConfiguratorColumns.AccentWallTile:
                    return FrameworkStrings.WALL_ACCENT_TILES;
                case ConfiguratorColumns.WallTileCompositions:
                    return FrameworkStrings.WALL_TILE_COMPOSITIONS;
                default:
                    return configuratorColumn.ToString();
            }
        }

        /// <summary>
        /// Writes the items in collection order, so reordering in the view changes the stored
        /// order. bool's ToString gives "True" or "False", which bool.TryParse reads back. An empty
        /// collection stores an empty string.
        /// </summary>
        internal static void SaveConfiguratorPropertyItems(System.Collections.ObjectModel.ObservableCollection<ConfiguratorPropertyItem> items)
        {
            string value = string.Empty;
            foreach (var item in items)
            {
                // value is non-empty after the first item, so ';' appears only between entries.
                if (!string.IsNullOrEmpty(value))
                {
                    value += ";";
                }
                value += (int)item.DatabaseType + "," + item.IsChecked;
            }
            ModuleProperties.Instance.VisibleConfiguratorColumns = value;
        }

        /// <summary>
        /// Uses the same parsing as GetConfiguratorPropertyItems, but returns only checked columns,
        /// in stored order and without FloorTileFilters. With "3,True;5,False" the result is just
        /// column 3.
        /// </summary>
        public static System.Collections.Generic.List<ConfiguratorColumns> GetVisibleTypes()
        {
            string[] entries = ModuleProperties.Instance.VisibleConfiguratorColumns.Split(new char[] { ';' });
            var types = new System.Collections.Generic.List<ConfiguratorColumns>();
            foreach (string entry in entries)
            {
                string[] parts = entry.Split(new char[] { ',' });
                if (parts.Count() == 2)
                {
                    int columnId = 0;
                    int.TryParse(parts[0], out columnId);
                    bool isChecked = true;
                    bool.TryParse(parts[1], out isChecked);
                    ConfiguratorColumns column = (ConfiguratorColumns)columnId;
                    if (column != ConfiguratorColumns.

FloorTileFilters)
                    {
                        if (isChecked)
                        {
                            types.Add(column);
                        }
                    }
                }
            }
            return types;
        }

        /// <summary>
        /// Reads the whole stored size table on each call; a column without an entry gives
        /// Size.Empty.
        /// </summary>
        public static Size GetListItemSize(ConfiguratorColumns databaseType)
        {
            System.Collections.Generic.Dictionary<ConfiguratorColumns, Size> sizes = LoadListItemSizes();
            if (sizes.ContainsKey(databaseType))
            {
                return sizes[databaseType];
            }
            return Size.Empty;
        }

        /// <summary>
        /// Returns null rather than 0 for a column with no stored width. A stored entry whose width
        /// failed to parse comes back as 0.
        /// </summary>
        public static int? GetColumnWidth(ConfiguratorColumns databaseType)
        {
            System.Collections.Generic.Dictionary<ConfiguratorColumns, int> widths = LoadColumnWidths();
            if (widths.ContainsKey(databaseType))
            {
                return widths[databaseType];
            }
            return null;
        }

        /// <summary>
        /// Loads the table, changes one entry and writes the whole table back, so the widths of
        /// other columns are kept. Widths pass through the DPI factor on the way; see
        /// SaveColumnWidths.
        /// </summary>
        public static void SetColumnWidth(ConfiguratorColumns databaseType, int size)
        {
            System.Collections.Generic.Dictionary<ConfiguratorColumns, int> widths = LoadColumnWidths();
            if (!widths.ContainsKey(databaseType))
            {
                widths.Add(databaseType, 0);
            }
            widths[databaseType] = size;
            SaveColumnWidths(widths);
        }

        private static void SaveColumnWidths(System.Collections.Generic.Dictionary<ConfiguratorColumns, int> widths)
        {
            string value = string.Empty;
            // Widths are stored divided by this factor and truncated, and LoadColumnWidths
            // multiplies and rounds them. With a factor of 1.5, width 300 is stored as 200 and
            // loads as 300, but 301 (200.67) also stores as 200 and loads back as 300.
            double dpiFactor = DpiCompensateHelper.CompensateDpi(1.0);
            foreach (var pair in widths)
            {
                if (!string.IsNullOrEmpty(value))
                {
                    value += ";";
                }
                value += (int)pair.Key + "|" + (int)(pair.Value / dpiFactor);
            }
            ModuleProperties.Instance.ConfiguratorColumnWidth = value;
        }

        /// <summary>
        /// Follows the same load, modify and save cycle as SetColumnWidth, for the list item size
        /// table.
        /// </summary>
        public static void SetListItemSize(ConfiguratorColumns databaseType, Size size)
        {
            System.Collections.Generic.Dictionary<ConfiguratorColumns, Size> sizes = LoadListItemSizes();
            if (!sizes.ContainsKey(databaseType))
            {
                sizes.Add(databaseType, Size.Empty);
            }
            sizes[databaseType] = size;
            SaveListItemSizes(sizes);
        }

        private static void SaveListItemSizes(

System.Collections.Generic.Dictionary<ConfiguratorColumns, Size> sizes)
        {
            string value = string.Empty;
            double dpiFactor = DpiCompensateHelper.CompensateDpi(1.0);
            foreach (var pair in sizes)
            {
                if (!string.IsNullOrEmpty(value))
                {
                    value += ";";
                }
                // Each entry is "id|w, h", so the part after '|' is the "w, h" form that
                // SizeConverter reads in LoadListItemSizes. Both sides are divided by the DPI
                // factor and truncated.
                value += (int)pair.Key + "|" + (int)(pair.Value.Width / dpiFactor) + ", " + (int)(pair.Value.Height / dpiFactor);
            }
            ModuleProperties.Instance.ProductionListItemsSizes = value;
        }

        /// <summary>
        /// Returns an empty table when nothing is stored. Entries lacking '|' or not splitting into
        /// exactly two parts are skipped, and for a repeated column only the first entry is kept.
        /// </summary>
        private static System.Collections.Generic.Dictionary<ConfiguratorColumns, Size> LoadListItemSizes()
        {
            var sizes = new System.Collections.Generic.Dictionary<ConfiguratorColumns, Size>();
            string value = ModuleProperties.Instance.ProductionListItemsSizes;
            if (string.IsNullOrEmpty(value))
            {
                return sizes;
            }
            string[] entries = value.Split(new char[] { ';' });
            foreach (string entry in entries)
            {
                if (entry.Contains('|'))
                {
                    string[] parts = entry.Split(new char[] { '|' });
                    if (parts.Count() == 2)
                    {
                        int columnId = 0;
                        int.TryParse(parts[0], out columnId);
                        Size size = Size.Empty;
                        // A size the converter cannot read throws; the empty catch leaves size as
                        // Size.Empty, so the entry is dropped below.
                        try
                        {
                            var converter = System.ComponentModel.TypeDescriptor.GetConverter(typeof(Size));
                            size = (Size)converter.ConvertFromInvariantString(parts[1]);
                            size = DpiCompensateHelper.CompensateDpi(size);
                        }
                        catch
                        {
                        }
                        // This also drops a stored size of 0, 0, because that equals Size.Empty.
                        if (size == Size.Empty) continue;
                        var column = (ConfiguratorColumns)columnId;
                        if (!sizes.ContainsKey(column))
                        {
                            sizes.Add(column, size);
                        }
                    }
                }
            }
            return sizes;
        }

        /// <summary>
        /// Parses "id|width" entries. The rules for empty input and for malformed or repeated
        /// entries match LoadListItemSizes, except that an unreadable width is kept as 0 rather
        /// than dropped.
        /// </summary>
        private static System.Collections.Generic.Dictionary<ConfiguratorColumns, int> LoadColumnWidths()
        {
            var widths = new System.Collections.Generic.Dictionary<ConfiguratorColumns, int>();
            string value = ModuleProperties.Instance.ConfiguratorColumnWidth;
            if (string.IsNullOrEmpty(value))
            {
                return widths;
            }
            string[] entries = value.Split(new char[] { ';' });
            foreach (string entry in entries)
            {
                if (entry.Contains('|'))
                {
                    string[] parts = entry.Split(new char[] { '|' });
                    if (parts.Count() == 2)
                    {
                        int columnId = 0;
                        int.TryParse(parts[0], out columnId);
                        int width = 0;
                        int.TryParse(parts[1], out width);
                        // Undoes the division in SaveColumnWidths, rounding to the nearest pixel:
                        // a stored 200 with a factor of 1.5 gives 300.
                        width = (int)System.Math.Round(width * DpiCompensateHelper.CompensateDpi(1.0));
                        var column = (ConfiguratorColumns)columnId;
                        if (!widths.ContainsKey(column))
                        {
                            widths.Add(column, width);
                        }
                    }
                }
            }
            return widths;
        }
    }
}
