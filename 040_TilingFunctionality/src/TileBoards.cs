/*
 * Finds and reads the wall and floor boards that belong to a tile set. Boards enumerates, lazily
 * and afresh on every call, the board files in each series folder of the set, reads each with Read
 * and ties it to the set. GetWallBoards and GetFloorBoards filter that stream by type, and the
 * lookups by name, index and floor type, as well as RebuildCompositionBoards, all go through these
 * two lists. CreateTileSet builds a new set from loose tiles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document;
using Priteza.Framework.Document.Selectors;

namespace TilingFunctionality
{
    /// <summary>
    /// The tile boards of a tile set: the board files (.brd, .wboard) in the boards folder of the set's brand
    /// and series (where the boards library lists them), each holding a wall or a floor board. A set's board
    /// is named by its file; the set's id becomes its source tile set.
    /// </summary>
    public static class TileBoards
    {
        private static IEnumerable<Tuple<string, TilingBoard>> Boards(TileSet set)
        {
            if (set == null)
                yield break;
            // The main series is visited first; the others come from the Series dictionary's
            // values, skipping nulls and any series already listed, so the main series is not read
            // twice.
            var seriesList = new List<Series>();
            if (set.MainSeries != null)
                seriesList.Add(set.MainSeries);
            if (set.Series != null)
                seriesList.AddRange(set.Series.Cast<DictionaryEntry>().Select(e => e.Value as Series).Where(s => s != null && !seriesList.Contains(s)));
            foreach (Series series in seriesList)
            {
                // Path.Combine skips empty parts, so a series without brand or folder name is
                // looked up higher in the tree; e.g. BoardsPath, no brand and folder S1 give
                // BoardsPath\S1.
                string folder = Path.Combine(Get.PritezaSettings.BoardsPath, series.Brand?.FolderName ?? string.Empty, series.FolderName ?? string.Empty);
                if (!Directory.Exists(folder))
                    continue;
                // Sorting by path keeps the order stable, which the index lookups below depend on.
                foreach (string file in FileFormatManager.EnumerateWallboards(folder, SearchOption.TopDirectoryOnly).OrderBy(f => f))
                {
                    TilingBoard board = Read(file);
                    if (board == null)
                        continue;
                    string name = Path.GetFileNameWithoutExtension(file);
                    // The tuple's name is always the file name; the board's own Name is only
                    // filled from it when empty.
                    if (string.IsNullOrEmpty(board.Name))
                        board.SetName(name);
                    if (board is WallTileBoard wall)
                    {
                        // Wall boards get both the set's id and the set; floor boards get only the
                        // id.
                        wall.SourceTileSetId = (int)set.TileSetID;
                        wall.TileSet = set;
                    }
                    else if (board is FloorTileBoard floor)
                        floor.SourceTileSetId = (int)set.TileSetID;
                    yield return Tuple.Create(name, board);
                }
            }
        }

        private static TilingBoard Read(string file)
        {
            try
            {
                // The wall loader is tried first and the floor loader only if it returns null; an
                // exception from either ends the attempt, and the file is reported and skipped.
                return (TilingBoard)Serializer.LoadWallTileBoard(file) ?? Serializer.LoadFloorTileBoard(file);
            }
            catch (Exception e)
            {
                ErrorManager.Report("TilingFunctionality::ReadBoard", "Cannot read the board", e, file);
                return null;
            }
        }

        public static List<Tuple<string, WallTileBoard>> GetWallBoards(TileSet set)
        {
            return Boards(set).Where(b => b.Item2 is WallTileBoard).Select(b => Tuple.Create(b.Item1, (WallTileBoard)b.Item2)).ToList();
        }

        public static List<Tuple<string, FloorTileBoard>> GetFloorBoards(TileSet set)
        {
            return Boards(set).Where(b => b.Item2 is FloorTileBoard).Select(b => Tuple.Create(b.Item1, (FloorTileBoard)b.Item2)).ToList();
        }

        /// <summary>The set by its number in the tile database or by its file id.</summary>
        private static TileSet FindSet(string id)
        {
            if (string.IsNullOrEmpty(id))
                return null;
            int number;
            // E.g. "12" looks up set number 12 in the database, while "B12" is looked up as a file
            // id.
            return int.TryParse(id, out number) ? TilesetManager.Instance.GetTileSet(number) : TilesetManager.Instance.GetTileSetByID(id);
        }

        public static WallTileBoard GetWallBoard(string tileSetId, string name)
        {
            // The file name matches ignoring case, the board's Name only exactly; the first match
            // in file order wins, and no match gives null.
            return GetWallBoards(FindSet(tileSetId)).FirstOrDefault(b => string.Equals(b.Item1, name, StringComparison.OrdinalIgnoreCase) || b.Item2.Name == name)?.Item2;
        }

        public static WallTileBoard GetWallBoard(int tileSetId, int index)
        {
            var boards = GetWallBoards(TilesetManager.Instance.GetTileSet(tileSetId));
            // An index below 0 or past the last board gives null.
            return index >= 0 && index < boards.Count ? boards[index].Item2 : null;
        }

        public static FloorTileBoard GetFloorBoardAt(int tileSetId, int index)
        {
            var boards = GetFloorBoards(TilesetManager.Instance.GetTileSet(tileSetId));
            return index >= 0 && index < boards.Count ? boards[index].Item2 : null;
        }

        /// <summary>The set's floor board of the given type (FloorBoardTypes).</summary>
        public static FloorTileBoard GetFloorBoard(int tileSetId, int floorBoardType)
        {
            // The type is compared as an int; the first board of that type in file order is
            // returned, or null.
            return GetFloorBoards(TilesetManager.Instance.GetTileSet(tileSetId)).Select(b => b.Item2).FirstOrDefault(b => (int)b.GetFloorBoardType() == floorBoardType);
        }

        /// <summary>
        /// The composition's wall boards are read again from its tile set, so that they carry the set's
        /// current tiles.
        /// </summary>
        public static void RebuildCompositionBoards(TilingComposition composition)
        {
            if (composition?.TileSet == null)
                return;
            var boards = GetWallBoards(composition.TileSet);
            foreach (SanitaryAreaTilingProperties area in composition.GetAreaProperties())
            {
                // Only wall-board areas that already have a base board are refreshed; an area
                // whose board name no longer appears in the set keeps its old board.
                if (area.TilingType != TilingTypes.Wallboard || area.BaseBoard == null)
                    continue;
                WallTileBoard fresh = boards.FirstOrDefault(b => b.Item2.Name == area.BaseBoard.Name)?.Item2;
                if (fresh != null)
                    composition.SetPropertiesWallBoard(area.RegionType, fresh);
            }
        }

        /// <summary>A new tile set of the tiles, its main series that of the first.</summary>
        public static TileSet CreateTileSet(IEnumerable<Tile> tiles)
        {
            var set = new TileSet();
            foreach (Tile tile in tiles ?? Enumerable.Empty<Tile>())
            {
                if (tile == null)
                    continue;
                set.AddTile(new TSetTileContainer(tile));
                if (tile.Series != null && !set.Series.Contains(tile.Series))
                    set.Series.Add(tile.Series);
                // MainSeries takes the series of the first tile that has one; e.g. a tile without
                // series followed by one of series S gives S, and the set is named after it, or
                // gets a null name when no tile has a series.
                if (set.MainSeries == null)
                    set.MainSeries = tile.Series;
            }
            set.Name = set.MainSeries?.Name;
            return set;
        }
    }
}
