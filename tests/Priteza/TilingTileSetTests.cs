/*
 * Exercises TileSet and its collections with tiles built in memory: 300 x 300, with a type short
 * name and a destination. Sets are round-tripped through BinaryFormatter under different streaming
 * contexts. The File context keeps only tile IDs, and designated tiles are matched again once
 * tiles with those IDs are added back. Other tests cover TilingComposition's choice of main,
 * accent and floor tiles, destinations and the subsets filtered by them, matching brands and
 * series by ID, duplicate tiles in a set, and the favourites' filters.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling;
using Xunit;

namespace Program.Tests.Priteza
{
    /// <summary>
    /// Tile sets: kept in files by tile ID (the framework's TilesetManager reloads the tiles from the
    /// tile database), their designated main/accent/floor tiles, and the favourites' filters.
    /// </summary>
    public class TilingTileSetTests
    {
        /// <summary>
        /// The destination is stored as the Destinations value cast to uint.
        /// </summary>
        private static Tile NewTile(uint id, string type, Destinations destination)
        {
            return new Tile(id)
            {
                Width = 300,
                Height = 300,
                TileType = new TileType { ShortName = type },
                Destination = new Destination((uint)destination)
            };
        }

        /// <summary>
        /// Each tile is wrapped in a TSetTileContainer, because the set holds containers.
        /// </summary>
        private static TileSet NewSet(params Tile[] tiles)
        {
            var set = new TileSet { Name = "Set" };
            foreach (Tile tile in tiles)
                set.AddTile(new TSetTileContainer(tile));
            return set;
        }

        /// <summary>
        /// The set is serialized with the given context state, so each test chooses what the round
        /// trip keeps.
        /// </summary>
        private static TileSet RoundTrip(TileSet set, StreamingContextStates state)
        {
            var formatter = new BinaryFormatter { Context = new StreamingContext(state) };
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, set);
                // The stream is rewound so that deserialization reads from the start.
                stream.Position = 0;
                return (TileSet)formatter.Deserialize(stream);
            }
        }

        [Fact]
        public void FileKeepsTileIDsOnly_OtherContextsKeepTheTiles()
        {
            TileSet set = NewSet(NewTile(7, "UNI", Destinations.Wall), NewTile(9, "DEK", Destinations.Wall));
            set.SetWallMainTile(new TileCollection { set.Tiles[0].Tile });
            // UpdateTileID is called before serializing. The File round trip then gives back IDs 7
            // and 9.
            set.UpdateTileID();

            TileSet fromFile = RoundTrip(set, StreamingContextStates.File);
            // The file copy holds no tiles at all.
            Assert.Empty(fromFile.Tiles);
            Assert.Equal(new uint[] { 7, 9 }, fromFile.GetTileIDs());
            // The designated tiles are found again once the tiles are back.
            Assert.Empty(fromFile.GetWallMainTile());
            // The tiles are added back in reverse order, and the main tile is still found as ID 7,
            // so matching goes by ID rather than by position.
            fromFile.AddTile(new TSetTileContainer(NewTile(9, "DEK", Destinations.Wall)));
            fromFile.AddTile(new TSetTileContainer(NewTile(7, "UNI", Destinations.Wall)));
            Assert.Equal(7u, fromFile.GetWallMainTile().Single().TileID);

            // Any other context, here All, carries the tiles themselves.
            TileSet exported = RoundTrip(set, StreamingContextStates.All);
            Assert.Equal(new uint[] { 7, 9 }, exported.Tiles.Tiles.Select(t => t.TileID));
        }

        [Fact]
        public void TilesFromSet_UseDesignatedTilesOnlyWhenAllThreeAreSet()
        {
            Tile uni1 = NewTile(1, "UNI", Destinations.Wall), uni2 = NewTile(2, "UNI", Destinations.Wall);
            Tile dek = NewTile(3, "DEK", Destinations.Wall), floor = NewTile(4, "UNI", Destinations.Floor);
            TileSet set = NewSet(uni1, uni2, dek, floor);

            // With nothing designated, the first UNI tile becomes main and the DEK tile becomes
            // accent.
            var fallback = TilingComposition.GetTilesFormSet(set);
            Assert.Same(uni1, fallback.mainTile);
            Assert.Same(dek, fallback.accentTile);

            // The designation swaps main and accent relative to the fallback, so the next result
            // shows the designated tiles are used once all three are set.
            set.SetWallMainTile(new TileCollection { uni2 });
            set.SetWallAccentTile(new TileCollection { uni1 });
            set.SetFloorTile(new TileCollection { floor });
            var designated = TilingComposition.GetTilesFormSet(set);
            Assert.Equal(new[] { uni2, uni1, floor }, new[] { designated.mainTile, designated.accentTile, designated.floorTile });
        }

        [Fact]
        public void Destination_FollowsTheTiles_AndFiltersFavourites()
        {
            TileSet wall = NewSet(NewTile(1, "UNI", Destinations.Wall));
            TileSet both = NewSet(NewTile(2, "UNI", Destinations.Wall), NewTile(3, "UNI", Destinations.Floor));
            // A set's destination comes from its tiles: wall only gives Wall, and wall plus floor
            // gives WallFloor.
            Assert.Equal(Destinations.Wall, wall.CalculateDestination());
            Assert.Equal(Destinations.WallFloor, both.CalculateDestination());

            // GetSubset filters by the stored Destination, so the computed value is stored first.
            wall.Destination = new Destination((uint)wall.CalculateDestination());
            both.Destination = new Destination((uint)both.CalculateDestination());
            var sets = new TileSetCollection { wall, both, NewSet() };
            // Floor matches only the WallFloor set, Wall matches both sets, and the empty set
            // matches neither.
            Assert.Equal(new[] { both }, sets.GetSubset(Destinations.Floor));
            Assert.Equal(new[] { wall, both }, sets.GetSubset(Destinations.Wall));
        }

        [Fact]
        public void Subsets_MatchBrandAndSeriesByID()
        {
            var brand = new Brand(5) { FolderName = "B" };
            var series = new Series(8) { Brand = brand };
            TileSet set = NewSet();
            set.MainSeries = series;
            var sets = new TileSetCollection { set, NewSet() };

            // New Series and Brand objects with the same IDs match, so the comparison is by ID and
            // not by reference.
            Assert.Equal(new[] { set }, sets.GetSubset(new Series(8)));
            Assert.Equal(new[] { set }, sets.GetSubset(new Brand(5)));
            set.FileName = "Set 1";
            set.IsCustom = true;
            // A custom set's ID joins CustomSets, the brand's folder name and the file name.
            Assert.Equal(Path.Combine("CustomSets", "B", "Set 1"), set.ID);
        }

        [Fact]
        public void Container_DropsRepeatedTile_AndSortsByPriority()
        {
            // Tile 1 is added twice. The second copy is dropped, so two containers remain.
            TileSet set = NewSet(NewTile(1, "UNI", Destinations.Wall), NewTile(2, "UNI", Destinations.Wall), NewTile(1, "UNI", Destinations.Wall));
            Assert.Equal(2, set.Tiles.Count);
            // Tile 1 gets priority 5 and sorts after tile 2, so a higher priority comes later.
            set.Tiles[0].Priority = 5;
            set.Tiles.SortByPriority(null);
            Assert.Equal(new uint[] { 2, 1 }, set.Tiles.Tiles.Select(t => t.TileID));
        }

        [Fact]
        public void FavouriteFilters_SkipTilesWithoutTypeOrUsageArea()
        {
            Tile typed = new Tile(1) { TileType = new TileType(4), UsageArea = new UsageArea(2) };
            // Tile 2 has neither a type nor a usage area, and every filter leaves it out.
            var tiles = new TileCollection { new Tile(2), typed };

            Assert.Equal(new[] { typed }, tiles.GetSubset(new TileType(4)));
            Assert.Equal(new[] { typed }, tiles.GetSubset(new UsageArea(2)));
            Assert.Equal(new[] { typed }, tiles.GetSubset(new TileTypeCollection { new TileType(4) }));
        }
    }
}
