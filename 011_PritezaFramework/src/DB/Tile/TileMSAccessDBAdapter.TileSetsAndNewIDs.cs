/*
 * Reads and writes the tile catalogue held in an Access database through OLE DB: tile sets and the
 * tiles in them, brands and brand groups, the links between tile sets and tiles, translated names,
 * and the next free ID for many tables. Each method that touches the database opens the shared
 * connection with TryOpenConnection, builds its SQL by joining names from Table, Field and
 * TableDotField with the argument values, runs it, and closes the connection in a finally block.
 * Because of that, a method never hands an open connection back to its caller. Tile-set reads go
 * through ExtractTileSets, which can fill each set with its tiles in a second pass. ID requests go
 * through ExtractNewID, which returns the MaxID column or 0. Most methods rewrap OleDbException in
 * TileDBException, while a few report errors to ErrorManager or swallow them and return what they
 * have.
 */
using System;
using System.Runtime;
using System.Data.OleDb;
using System.Collections.Generic;
using Priteza.Datamodel.Tiles;
using Priteza.Framework.Diagnostics;

namespace Priteza.Framework.DB.Tile {
    public partial class TileMSAccessDBAdapter : DatabaseEncoder , ITileDBAdapter, IDBAdapter
    {
        /// <summary>
        /// Gets the TileSet with the given ID from the Database
        /// </summary>
        /// <param name="tilesetID">The ID of the TileSet to get</param>
        /// <returns>The TileSet with the given ID</returns>
        public TileSet GetTileSet(int tilesetID)
        {
            // The ID is a number, so it is concatenated without quotes. The result is at most one
            // row when TileSetID is unique.
            string query = "SELECT * FROM " + Table("TileSet") + " WHERE " + Field("TileSet", "TileSetID") + "=" + tilesetID;
            // Passing true means the returned set already carries its tiles. That costs one extra
            // query for the set.
            TileSetCollection tilesetColl = ExtractTileSets(query, true);
            // ExtractTileSets returns an empty collection both when no row matches and when the
            // read failed and was reported. Both cases end in null here.
            if (tilesetColl.Count > 0)
                return tilesetColl[0];
            return null;
        }

        /// <summary>
        /// Gets the TileSetCollection of all TileSets
        /// </summary>
        /// <returns>A TileSetCollection with all the tilesets inside</returns>
        public TileSetCollection GetTileSets(bool withinTiles)
        {
            // There is no WHERE clause, so every tile set is read. With withinTiles set, that adds
            // one tile query per set.
            string query = "SELECT * FROM " + Table("TileSet");
            return ExtractTileSets(query, withinTiles);
        }

        /// <summary>
        /// Gets the TileSetCollection of all TileSets in a Series
        /// </summary>
        /// <returns>A TileSetCollection with all the tilesets inside</returns>
        public TileSetCollection GetTileSets(Series series)
        {
            // A null series gives null rather than an empty collection. Callers must handle both
            // results.
            if (series == null)
                return null;
            // This overload always loads the tiles. The two-argument Series overload builds the
            // same query but lets the caller skip them.
            string query = "SELECT * FROM " + Table("TileSet") + " WHERE " + Field("TileSet", "SeriesID") + "=" + series.SeriesID;
            return ExtractTileSets(query, true);
        }

        /// <summary>
        /// Gets the TileSetCollection of all TileSets in a BrandGroup
        /// </summary>
        /// <param name="brandGroup">The BrandGroup to get the TileSets of</param>
        /// <param name="withinTiles">Wheter of not to include all tiles in each TileSet or not</param>
        /// <returns>A TileSetCollection with all the tilesets inside</returns>
        public TileSetCollection GetTileSets(BrandGroup brandGroup, bool withinTiles)
        {
            // A null brand group returns null before any SQL is built. Otherwise the BrandGroupID
            // property would be read from null.
            if (brandGroup == null) return null;

            // Only the TileSet columns are selected, so the reader's column names match what
            // ExtractTileSets looks up. The joins are nested in parentheses as Access SQL requires
            // when a query has more than one join. The chain is BrandGroup to Brand to Series to
            // TileSet.
            string query = "SELECT " + Table("TileSet") + ".* FROM " +
                Table("BrandGroup") + " INNER JOIN ((" + Table("Brand") + " INNER JOIN " + Table("Series") + " ON " +
                 TableDotField("Brand.BrandID") + "=" + TableDotField("Series.BrandID") + ") INNER JOIN " + Table("TileSet") +
                  " ON " + TableDotField("Series.SeriesID") + "=" + TableDotField("TileSet.SeriesID") + ") ON " + TableDotField("BrandGroup.BrandGroupID") + "=" +
                  TableDotField("Brand.BrandGroupID") + " WHERE (((" + TableDotField("BrandGroup.BrandGroupID") + ")=" + brandGroup.BrandGroupID + "))";
            // Each tile set appears once for each matching chain of rows. With one series per set,
            // each set comes back once.
            return ExtractTileSets(query, withinTiles);
        }

        /// <summary>
        /// Gets the TileSetCollection of all TileSets of a brand
        /// </summary>
        /// <param name="Brand">The brand to get the TileSets of</param>
        /// <param name="withinTiles">Wheter of not to include all tiles in each TileSet or not</param>
        /// <returns>A TileSetCollection with all the tilesets inside</returns>
        public TileSetCollection GetTileSets(Brand brand, bool withinTiles)
        {
            // A null brand returns null, the same as the brand-group overload.
            if (brand == null) return null;

            // The chain is one join shorter than the brand-group query: Brand to Series to
            // TileSet, filtered on Brand.BrandID. For example, brand 12 returns every tile set
            // whose series has BrandID 12.
            string query = "SELECT " + Table("TileSet") + ".* FROM (" +
                Table("Brand") + " INNER JOIN " + Table("Series") + " ON " +
                 TableDotField("Brand.BrandID") + "=" + TableDotField("Series.BrandID") + ") INNER JOIN " + Table("TileSet") +
                  " ON " + TableDotField("Series.SeriesID") + "=" + TableDotField("TileSet.SeriesID") + " WHERE (((" +
                  TableDotField("Brand.BrandID") + ")=" + brand.BrandID + "))";
            return ExtractTileSets(query, withinTiles);
        }

        /// <summary>
        /// Gets the TileSetCollection of all TileSets in a series
        /// </summary>
        /// <param name="series">The series to get the TileSets of</param>
        /// <param name="withinTiles">Wheter of not to include all tiles in each TileSet or not</param>
        /// <returns>A TileSetCollection with all the tilesets inside</returns>
        public TileSetCollection GetTileSets(Series series, bool withinTiles)
        {
            // A null series gives null, not an empty collection.
            if (series == null)
                return null;

            // This is the same query as the one-argument Series overload. Only the withinTiles
            // choice differs.
            string query = "SELECT * FROM " + Table("TileSet") +
                  " WHERE " + Field("TileSet", "SeriesID") + "=" + series.SeriesID;
            return ExtractTileSets(query, withinTiles);
        }

        /// <summary>
        /// Runs any query that returns TileSet columns and turns each row into a TileSet. When
        /// withinTiles is set, it loads each set's tile list afterwards. It never throws: any
        /// failure is reported to ErrorManager and the collection built so far is returned.
        /// </summary>
        private TileSetCollection ExtractTileSets(string query, bool withinTiles)
        {
            // The collection is created before the try block, so every early return and the catch
            // hand back a valid collection, possibly empty, and never null.
            TileSetCollection tilesetColl = new TileSetCollection();
            try
            {
                // If the connection cannot be opened, the result is an empty collection and no
                // error is reported. The finally block still calls CloseConnection.
                if (!TryOpenConnection(true))
                    return tilesetColl;

                // The command reuses the shared connection field that TryOpenConnection has just
                // opened.
                System.Data.Common.DbCommand command = connection.CreateCommand();
                command.CommandText = query;
                System.Data.Common.DbDataReader reader = command.ExecuteReader();
                try
                {

                    while (reader.Read())
                    {
                        // Convert.ToUInt32 throws on a NULL TileSetID. That throw ends the read,
                        // and the catch below reports it while keeping the sets already added.
                        uint tileSetID = Convert.ToUInt32(reader[Field("TileSet", "TileSetID")]);
                        TileSet tileset = new TileSet();

                        // Each optional column is checked against DBNull before it is converted. A
                        // NULL therefore leaves that TileSet property at whatever value the
                        // TileSet constructor set.
                        object databaseData = reader[Field("TileSet", "Name")];
                        if (databaseData != DBNull.Value)
                            tileset.Name = Convert.ToString(databaseData);
                        databaseData = reader[Field("TileSet", "BaseSize")];
                        if (databaseData != DBNull.Value)
                            tileset.Size = Convert.ToSingle(databaseData);
                        databaseData = reader[Field("TileSet", "StyleID")];
                        if (databaseData != DBNull.Value)
                            tileset.Style = Convert.ToUInt32(databaseData);
                        databaseData = reader[Field("TileSet", "Description")];
                        if (databaseData != DBNull.Value)
                            tileset.Description = Convert.ToString(databaseData);
                        // Series, destination and info are resolved by ID through Series.GetByID,
                        // Destinations.GetByID and Infos.GetByID rather than read from this query.
                        // Their results depend on what those lookups already hold.
                        databaseData = reader[Field("TileSet", "SeriesID")];
                        if (databaseData != DBNull.Value)
                            tileset.MainSeries = Series.GetByID(Convert.ToUInt32(databaseData));
                        databaseData = reader[Field("TileSet", "DestinationID")];
                        if (databaseData != DBNull.Value)
                            tileset.Destination = Destinations.GetByID(Convert.ToUInt32(databaseData));
                        databaseData = reader[Field("TileSet", "TileSetID")];
                        if (databaseData != DBNull.Value)
                            tileset.TileSetID = Convert.ToUInt32(databaseData);
                        databaseData = reader[Field("TileSet", "InfoID")];
                        if (databaseData != DBNull.Value)
                            tileset.Info = Infos.GetByID(Convert.ToUInt32(databaseData));

                        // A set is added only after all its columns have been read. A conversion
                        // error part way through a row drops that row.
                        tilesetColl.Add(tileset);
                    }
                }
                finally
                {
                    reader.Close();
                }
                if (tilesetColl == null) return tilesetColl;
            }
            catch (Exception e)
            {
                // The report names the query text, so the failing SQL can be seen. The partial
                // collection is returned, and the finally block still closes the connection.
                ErrorManager.Report("TileMSAccessDBAdapter::GetTileSets(string query, bool withinTiles)", "query = " + query, e, "", true);
                return tilesetColl;
            }
            finally
            {
                // The connection is closed before the tile pass. This is needed because
                // GetTileSetTiles opens and closes the same connection for each set.
                CloseConnection();
            }

            // This runs only after a successful read. For N sets it issues N more queries, each
            // ordered by TilePriority. SetTiles replaces the tile list of the set.
            if (withinTiles && tilesetColl != null)
            {
                foreach (TileSet tilset in tilesetColl)
                    tilset.SetTiles(GetTileSetTiles(tilset));
            }
            return tilesetColl;
        }

        /// <summary>
        /// Gets a new ID for the specified brand
        /// </summary>
        /// <param name="brand">The brand to make the new id for</param>
        /// <returns>A valid BrandId</returns>
        public uint GetNewID(Brand brand)
        {
            // The Brand argument is used only to choose this overload. The next ID is the
            // table-wide maximum plus one. An empty table or a failed connection gives 0 + 1 = 1.
            string query = "SELECT Max(" + TableDotField("Brand.BrandID") + ") AS MaxID FROM " + Table("Brand");
            // The new ID is not written anywhere. Calling this twice before inserting returns the
            // same value.
            return ExtractNewID(query) + 1;
        }

        /// <summary>
        /// Gets a new ID for the specified profile3D
        /// </summary>
        /// <param name="profile3D">The profile3D to make the new id for</param>
        /// <returns>A valid Profile3DId</returns>
        public uint GetNewID(Profile3D profile3D)
        {
            string query = "SELECT Max(" + TableDotField("Profile3D.Profile3DID") + ") AS MaxID FROM " + Table("Profile3D");
            return ExtractNewID(query) + 1;
        }

        /// <summary>
        /// Gets a new ID for the specified tile style
        /// </summary>
        /// <param name="style">The tilestyle to make the new id for</param>
        /// <returns>A valid TileStyleID</returns>
        public uint GetNewID(TileStyle style)
        {
            string query = "SELECT Max(" + TableDotField("TileStyle.TileStyleID") + ") AS MaxID FROM " + Table("TileStyle");
            return ExtractNewID(query) + 1;
        }

        

        /// <summary>
        /// Gets a new ID for the specified language
        /// </summary>
        /// <param name="language">The language to make the new id for</param>
        /// <returns>A valid LanguageID</returns>
        public uint GetNewID(Language language)
        {
            string query = "SELECT Max(" + TableDotField("Languages.LanguageID") + ") AS MaxID FROM " + Table("Languages");
            return ExtractNewID(query) + 1;
        }

        /// <summary>
        /// Gets a new ID for the specified series
        /// </summary>
        /// <param name="series">The series to make the new id for</param>
        /// <returns>A valid seriesID</returns>
        public uint GetNewID(Series series)
        {
            // The Series argument must have a non-null Brand. The maximum is taken only over that
            // brand's series, so each brand numbers its series separately.
            string query = "SELECT Max(" + TableDotField("Series.SeriesID") + ") AS MaxID FROM " + Table("Series") +
                " WHERE " + TableDotField("Series.BrandID") + "=" + series.Brand.BrandID;
            // ExtractNewID returns 0 when the brand has no series, so newPossibleID is 1 in that
            // case.
            uint newPossibleID = ExtractNewID(query) + 1;
            // This special case applies to brand 333 only. When its next ID would be 334001, the
            // value jumps to 333000001. This check runs before the general rollover check below.
            if (series.Brand.BrandID == 333 && newPossibleID == 334001)
                newPossibleID = 333000001;
            // This handles a brand with no series yet. For brand 12, the result is 12 * 1000 + 1 =
            // 12001.
            if (newPossibleID == 1)
                newPossibleID = series.Brand.BrandID * 1000 + 1;
            // This is the rollover case: when brand 12 reaches 12999, the next value 13000 equals
            // (12 + 1) * 1000 and becomes 12 * 1000 * 1000 + 1 = 12000001. After that jump, later
            // calls return 12000002 and onwards, and this check no longer matches. The products
            // are uint arithmetic, so a large BrandID would wrap around.
            if (newPossibleID == (series.Brand.BrandID + 1) * 1000)
                newPossibleID = series.Brand.BrandID * 1000 * 1000 + 1;
            return newPossibleID;
        }


        /// <summary>
        /// Gets a new ID for the specified seriesGroup
        /// </summary>
        /// <param name="seriesGroup">The seriesGroup to make the new id for</param>
        /// <returns>A valid seriesGroupID</returns>
        public uint GetNewID(SeriesGroup seriesGroup)
        {
            // Like the series case, the maximum is taken per brand, and seriesGroup.Brand must not
            // be null.
            string query = "SELECT Max(" + TableDotField("SeriesGroup.SeriesGroupID") + ") AS MaxID FROM " + Table("SeriesGroup") + 
                " WHERE " + TableDotField("SeriesGroup.BrandID") + "=" + seriesGroup.Brand.BrandID;
            uint newPossibleID = ExtractNewID(query) + 1;
            // A brand with no series groups starts at BrandID * 1000 + 1, for example 7001 for
            // brand 7. There is no rollover check here, so 7999 is followed by 8000.
            if (newPossibleID == 1)
                newPossibleID = seriesGroup.Brand.BrandID * 1000 + 1;
            return newPossibleID;
        }

        /// <summary>
        /// Gets a new ID for the specified format
        /// </summary>
        /// <param name="format">The format to make the new id for</param>
        /// <returns>A valid formatID</returns>
        public uint GetNewID(Format format)
        {
            string query = "SELECT Max(" + TableDotField("Format.FormatID") + ") AS MaxID FROM " + Table("Format");
            return ExtractNewID(query) + 1;

        }


        /// <summary>
        /// Gets a new ID for the specified tileset
        /// </summary>
        /// <param name="tileset">The tileset to make the new id for</param>
        /// <returns>A valid tilesetID</returns>
        public uint GetNewID(TileSet tileset)
        {
            string query = "SELECT Max(" + TableDotField("TileSet.TileSetID") + ") AS MaxID FROM " + Table("TileSet");
            return ExtractNewID(query) + 1;
        }

        /// <summary>
        /// Gets a new ID for the specified tile color
        /// </summary>
        /// <param name="tileColor">The tile color to make the new id for</param>
        /// <returns>A valid TileColor</returns>
        public uint GetNewID(TileColor tileColor)
        {
            string query = "SELECT Max(" + TableDotField("TileColor.TileColorID") + ") AS MaxID FROM " + Table("TileColor");
            return ExtractNewID(query) + 1;
        }

        /// <summary>
        /// Gets a new ID for the specified price group
        /// </summary>
        /// <param name="priceGroup">The priceGroup to make the new id for</param>
        /// <returns>A valid priceGroup</returns>
        public uint GetNewID(PriceGroup priceGroup)
        {
            string query = "SELECT Max(" + TableDotField("PriceGroup.PriceGroupID") + ") AS MaxID FROM " + Table("PriceGroup");
            return ExtractNewID(query) + 1;
        }


        /// <summary>
        /// Gets a new ID for the specified packing
        /// </summary>
        /// <param name="packing">The pcaking to make the new id for</param>
        /// <returns>A valid PackingID</returns>
        public uint GetNewID(Packing packing)
        {
            string query = "SELECT Max(" + TableDotField("Packing.PackingID") + ") AS MaxID FROM " + Table("Packing");
            return ExtractNewID(query) + 1;
        }

        /// <summary>
        /// Gets a new ID for the specified tile
        /// </summary>
        /// <param name="tile">The tile to make the new id for</param>
        /// <returns>A valid TileID</returns>
        public uint GetNewID(Priteza.Datamodel.Tiles.Tile tile)
        {
            // Finds the highest tile ID among tiles whose series belongs to the tile's brand.
            // tile.Series and its Brand must both be set.
            string query = "SELECT Max(" + TableDotField("Tile.TileID") + ") AS MaxID FROM (" +
                Table("Brand") + " INNER JOIN " + Table("Series") + " ON " + TableDotField("Brand.BrandID") + "=" +
                TableDotField("Series.BrandID") + ") INNER JOIN " + Table("Tile") + " ON " + TableDotField("Series.SeriesID") +
                "=" + TableDotField("Tile.SeriesID") + " WHERE " + TableDotField("Brand.BrandID") + "=" + tile.Series.Brand.BrandID;
            // If the brand has no tiles, this gives 0 + 1 = 1, which the next check replaces.
            uint newPossibleID = ExtractNewID(query) + 1;
            bool breakLoop = false; ;
            // A brand's first tile gets BrandID * 100000 + 1, for example 1200001 for brand 12.
            if (newPossibleID == 1)
                newPossibleID = tile.Series.Brand.BrandID * 100000 + 1;

            // This is the upper bound for the probe loop below. For brand 12 it is 1300000.
            uint maxID = (tile.Series.Brand.BrandID + 1) * 100000 ;
            // The do-while runs at least once. It checks whether the candidate ID already exists
            // anywhere in the Tile table, not only in this brand. It then counts upward until it
            // finds a free ID or reaches maxID.
            do
            {
                query = "SELECT Count(*) as CountResult" + " FROM " + Table("Tile") + "  WHERE " +
                         TableDotField("Tile.TileID") + " = " + newPossibleID;

                // Each probe runs a separate COUNT query through GetCountQuery. For example, if
                // 1200001 and 1200002 are taken and 1200003 is free, there are three probes and
                // the result is 1200003.
                if (GetCountQuery(query) > 0)
                {
                    ++newPossibleID;
                    breakLoop = true;
                }
                else
                    breakLoop = false;

            } while (breakLoop && newPossibleID < maxID);
            // The loop also stops once the value reaches maxID. The candidate is then returned as
            // it stands, without a further count.
            return newPossibleID;
        }

        /// <summary>
        /// Gets the date of the last update from the database where all brands
        /// except brand 333 are considered
        /// </summary>
        /// <returns>A DateTime reprsenting the last update</returns>
        public DateTime GetLastBrandUpdate()
        {
            try
            {
                // Today's date is the fallback. It is returned when the Brand table has no row
                // other than 333, because MAX then gives NULL.
                DateTime date = DateTime.Today;
                // The result of TryOpenConnection is not checked here. If opening fails, the
                // command is still created on the connection field, and any OleDbException is
                // rewrapped below.
                TryOpenConnection(true);
                System.Data.Common.DbCommand command = connection.CreateCommand();
                command.CommandText = "SELECT MAX(" + TableDotField("Brand.LastUpdate") + ") AS DateValue FROM " + Table("Brand") +
                    " WHERE " + TableDotField("Brand.BrandID") + "<> 333";
                System.Data.Common.DbDataReader reader = command.ExecuteReader();
                try
                {

                    // MAX returns a single row. The loop keeps the last non-NULL value it sees.
                    while (reader.Read())
                    {
                        if (reader["DateValue"] != DBNull.Value)
                            date = Convert.ToDateTime(reader["DateValue"]);
                    }
                }
                finally
                {
                    reader.Close();
                }

                return date;
            }
            catch (OleDbException e)
            {
                // Only OleDbException is rewrapped. Other exceptions pass through unchanged, and
                // the connection is still closed in finally.
                throw new TileDBException(e);
            }
            finally
            {

                CloseConnection();
            }
        }

        /// <summary>
        /// Runs a query whose result has a column named MaxID and returns it as uint. When no value
        /// is available it returns 0, so the GetNewID callers' "+ 1" turns an empty table into ID
        /// 1.
        /// </summary>
        private uint ExtractNewID(string query)
        {
            try
            {
                // id starts at 0 and keeps that value when the connection fails or MaxID is NULL.
                uint id = 0;
                // A failed open returns 0 without raising an error. The caller then proposes ID 1
                // even if the table holds rows.
                if (!TryOpenConnection(true))
                    return id;

                System.Data.Common.DbCommand command = connection.CreateCommand();
                command.CommandText = query;

                System.Data.Common.DbDataReader reader = command.ExecuteReader();
                try
                {

                    while (reader.Read())
                    {
                        // The column must be named MaxID, which every GetNewID query sets with "AS
                        // MaxID". Convert.ToUInt32 throws on a negative maximum, and that
                        // exception is not rewrapped.
                        if (reader["MaxID"] != DBNull.Value)
                            id = Convert.ToUInt32(reader["MaxID"]);
                    }
                }
                finally
                {
                    reader.Close();
                }

                return id;

            }
            catch (OleDbException e)
            {
                // Callers see TileDBException for provider errors. Conversion errors from the
                // reader reach them unwrapped.
                throw new TileDBException(e);
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Gets a collection of tilesettotile container for the tileset specified
        /// </summary>
        public TSetTileContainerCollection GetTileSetTiles(TileSet tileset)
        {
            // Selects every Tile column plus TilePriority from the link table. The rows are
            // ordered by TilePriority, so the returned containers follow the set's priority order.
            string query = "SELECT " + Table("Tile") + ".*, " + TableDotField("TileSetToTileRef.TilePriority") +
                " FROM " + Table("Tile") +
                " INNER JOIN " + Table("TileSetToTileRef") + " ON " + TableDotField("Tile.TileID") + "=" +
                TableDotField("TileSetToTileRef.TileID") +
                " WHERE (" + TableDotField("TileSetToTileRef.TileSetID") + "=" + tileset.TileSetID + ")" +
                " ORDER BY " + TableDotField("TileSetToTileRef.TilePriority");
            // The tileset must be non-null, because TileSetID is read while the SQL is built.
            return GetTileSetTiles(query);
        }

         /// <summary>
        /// Gets a collection of tilesettotile container for the tilesets of the brand specified
        /// </summary>
        public TSetTileContainerCollection GetTileSetTiles(Brand brand)
        {
            // Only tiles linked to tilesets with TileSetID below 500001 are returned.
            string query = "SELECT " + Table("Tile") + ".*, " + TableDotField("TileSetToTileRef.TilePriority") + " FROM (((" +
                Table("Brand") + " INNER JOIN " + Table("Series") + " ON " +
                 TableDotField("Brand.BrandID") + " = " + TableDotField("Series.BrandID") + ") INNER JOIN " + Table("TileSet") +
                  " ON " + TableDotField("Series.SeriesID") + " = " + TableDotField("TileSet.SeriesID") + ") INNER JOIN " +
                  Table("TileSetToTileRef") + " ON " + TableDotField("TileSet.TileSetID") + " = " +
                  TableDotField("TileSetToTileRef.TileSetID") + ") INNER JOIN " + Table("Tile") + " ON " +
                  TableDotField("TileSetToTileRef.TileID") + " = " + TableDotField("Tile.TileID") +
                  " WHERE " + TableDotField("Brand.BrandID") + "=" + brand.BrandID +
                  " AND " + TableDotField("TileSetToTileRef.TileSetID") + " < 500001";
            // brand must be non-null. Unlike the TileSet overload, no ORDER BY is added, so the
            // row order is whatever the database returns.
            return GetTileSetTiles(query);
        }

        /// <summary>
        /// Gets a collection of tilesettotile container with the given query
        /// </summary>
        /// <param name="query">The query to get the tiles</param>
        /// <returns>A tilesettotilecontainer collection with the tiles</returns>
        public TSetTileContainerCollection GetTileSetTiles(string query)
        {
            // Runs a query that returns Tile columns and a TilePriority column, and wraps each
            // tile with its priority. Read errors are swallowed, and the rows read up to that
            // point are returned.
            TSetTileContainerCollection tilesetTiles = new TSetTileContainerCollection();
            try
            {
                // If the connection cannot be opened, an empty collection is returned with no
                // error.
                if (!TryOpenConnection(true))
                    return tilesetTiles;

                System.Data.Common.DbCommand command = connection.CreateCommand();
                command.CommandText = query;
                // The Tile column list is fetched on the open connection before the reader runs.
                // It is passed to CreateTile so CreateTile knows which Tile columns to read.
                List<string> tileColumns = GetTableColumns("Tile", connection);
                System.Data.Common.DbDataReader reader = command.ExecuteReader();
                try
                {

                    // The inner catch takes any exception thrown while rows are read, including a
                    // missing TilePriority column. The method then still returns the containers
                    // built so far instead of throwing.
                    try
                    {
                        while (reader.Read())
                        {
                            // CreateTile reads the Tile part of the current row. The false
                            // argument is passed on as it stands.
                            TSetTileContainer tileRef = new TSetTileContainer(CreateTile(reader, tileColumns, false));
                            // A NULL priority leaves the container's Priority at the value its
                            // constructor set.
                            object databaseData = reader[Field("TileSetToTileRef", "TilePriority")];
                            if (databaseData != DBNull.Value)
                                tileRef.Priority = Convert.ToInt32(databaseData);
                            tilesetTiles.Add(tileRef);
                        }
                    }
                    catch
                    {
                        // The catch closes the reader and the connection, and the finally block
                        // below closes both again. Both run on this path.
                        reader.Close();
                        CloseConnection();
                    }
                }
                finally
                {
                    // The connection closes here and again in the outer finally, so it is closed
                    // whether or not reading succeeded.
                    reader.Close();
                    CloseConnection();
                }

                return tilesetTiles;
            }
            catch (OleDbException e)
            {
                throw new TileDBException(e);
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Gets a collection of tilesettotilecontainer for the tilesets in the given
        /// brand.
        /// </summary>
        public List<TileSetToTiteRef> GetTileSetToTileRef(Brand brand)
        {
             // The list is created before the connection opens, but a failed open returns null
             // below, not this empty list.
             List<TileSetToTiteRef> tilesetTileRefColl = new  List<TileSetToTiteRef>();
            try
            {
                // This method differs from the other reads: a connection that cannot be opened
                // gives null rather than an empty collection.
                if (!TryOpenConnection(true))
                    return null;

                // Reads only the link-table columns, for tile sets of the given brand. The cutoff
                // matches the one in GetTileSetTiles(Brand), so both return the same links. brand
                // must be non-null.
                string query = "SELECT " + Table("TilesetToTileRef") + ".* FROM ((" +
                    Table("Brand") + " INNER JOIN " + Table("Series") + " ON " +
                     TableDotField("Brand.BrandID") + " = " + TableDotField("Series.BrandID") + ") INNER JOIN " + Table("TileSet") +
                      " ON " + TableDotField("Series.SeriesID") + " = " + TableDotField("TileSet.SeriesID") + ") INNER JOIN " +
                      Table("TileSetToTileRef") + " ON " + TableDotField("TileSet.TileSetID") + " = " +
                      TableDotField("TileSetToTileRef.TileSetID") + " WHERE " + TableDotField("Brand.BrandID") + "=" + brand.BrandID +
                      " AND " + TableDotField("TileSetToTileRef.TileSetID") + " < 500001";
                System.Data.Common.DbCommand command = connection.CreateCommand();
                command.CommandText = query;
               
                System.Data.Common.DbDataReader reader = command.ExecuteReader();
                try
                {

                    try
                    {
                        while (reader.Read())
                        {

                            // All three columns go through Convert.ToUInt32, so a NULL or negative
                            // value throws. The catch below then stops reading and keeps the links
                            // gathered so far.
                            uint tileID = Convert.ToUInt32(reader[Field("TilesetToTileRef", "TileID")]);
                            uint tilesetID = Convert.ToUInt32(reader[Field("TilesetToTileRef", "TileSetID")]);
                            uint tileRefPriority = Convert.ToUInt32(reader[Field("TilesetToTileRef", "TilePriority")]);
                            TileSetToTiteRef tileRef = new TileSetToTiteRef(tilesetID, tileID, tileRefPriority);
                            tilesetTileRefColl.Add(tileRef);
                        }
                    }
                    catch
                    {
                        // The error is not reported. The partial list reaches the caller as if it
                        // were complete.
                        reader.Close();
                    }
                }
                finally
                {
                    reader.Close();
                }
                
                // The reader is closed by the catch and by finally. The connection is closed by
                // the outer finally.
                return tilesetTileRefColl;
            }
            catch (OleDbException e)
            {
                throw new TileDBException(e);
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Rereads the static tables of the tile database
        /// </summary>
        /// <param name="language">The language to use on the database</param>
        public void TranslateDB1(Language language)
        {
            // Only the static tables are reread here. No translation UPDATE runs, so the names in
            // the database stay as they are.
            ReadStaticTables();
            
        }
        
            /// <summary>
        /// Translate the tile database into the specified language
        /// </summary>
        /// <param name="language">The language to use on the database</param>
        public virtual void TranslateDB(Language language)
        {
            // A Language is built with the argument 1 and English names and code page 1252. It is
            // passed to the first pass only through its LanguageID.
            Language englishLang = new Language(1);
            englishLang.NativeName = "English";
            englishLang.Name = "English";
            englishLang.CodePage = 1252;
                                  
            // The English pass runs first. Each UPDATE changes only rows that have a translation
            // in the given language, so rows missing from the target language keep their English
            // text instead of a previous language's.
            this.TranslateDBInternal(englishLang);
            
            // The target language is applied second, on top of the English text. Because each pass
            // ends with ReadStaticTables, the static tables are reread twice.
            this.TranslateDBInternal(language);
        }
        
      
        
        /// <summary>
        /// Overwrites name columns in place with the translation for the given language. Each
        /// UPDATE joins a table to a translation table by WordID or by ID and sets Name, or
        /// Tile.Description, from the translated text. Any later reads return the translated
        /// values.
        /// </summary>
        protected virtual void TranslateDBInternal(Language language)
        {
            try
            {
                // The open result is not checked. If the connection fails, the first
                // ExecuteNonQuery throws, and the catch below reports it.
                TryOpenConnection(true);
                System.Data.Common.DbCommand command = connection.CreateCommand();
                try
                {
                    // Translation is written in square brackets around the value Table returns, as
                    // Access needs for some names. A row whose WordID has no entry for this
                    // LanguageID is left unchanged by the inner join.
                    command.CommandText = "UPDATE " + Table("Destination") + " INNER JOIN [" + Table("Translation") + "] ON " +
                        TableDotField("Destination.WordID") + "=" + TableDotField("Translation.WordID") +
                        " SET " + TableDotField("Destination.Name") + "=" + TableDotField("Translation.Translated") +
                        " WHERE (((" + TableDotField("Translation.LanguageID") + ")=" + language.LanguageID + "))";
                    // The same command object is reused for each statement. Only CommandText
                    // changes between runs.
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE " + Table("Material") + " INNER JOIN [" + Table("Translation") + "] ON " +
                        TableDotField("Material.WordID") + "=" + TableDotField("Translation.WordID") +
                        " SET " + TableDotField("Material.Name") + "= " + TableDotField("Translation.Translated") +
                        " WHERE (((" + TableDotField("Translation.LanguageID") + ")=" + language.LanguageID + "))";
                    command.ExecuteNonQuery();
                    command.CommandText = "UPDATE " + Table("PriceUnit") + " INNER JOIN [" + Table("Translation") + "] ON " +
                        TableDotField("PriceUnit.WordID") + "=" + TableDotField("Translation.WordID") +
                        " SET " + TableDotField("PriceUnit.Name") + "= " + TableDotField("Translation.Translated") +
                        " WHERE (((" + TableDotField("Translation.LanguageID") + ")=" + language.LanguageID + "))";
                    command.ExecuteNonQuery();

                    command.CommandText = "UPDATE " + Table("Style") + " INNER JOIN [" + Table("Translation") + "] ON " +
                          TableDotField("Style.WordID") + "=" + TableDotField("Translation.WordID") +
                          " SET " + TableDotField("Style.Name") + "= " + TableDotField("Translation.Translated") +
                          " WHERE (((" + TableDotField("Translation.LanguageID") + ")=" + language.LanguageID + "))";
                    command.ExecuteNonQuery();

                    command.CommandText = "UPDATE " + Table("TileColor") + " INNER JOIN [" + Table("Translation") + "] ON " +
                          TableDotField("TileColor.WordID") + "=" + TableDotField("Translation.WordID") +
                          " SET " + TableDotField("TileColor.Name") + "= " + TableDotField("Translation.Translated") +
                          " WHERE (((" + TableDotField("Translation.LanguageID") + ")=" + language.LanguageID + "))";
                    command.ExecuteNonQuery();



                    command.CommandText = "UPDATE " + Table("TileType") + " INNER JOIN [" + Table("Translation") + "] ON " +
                          TableDotField("TileType.WordID") + "=" + TableDotField("Translation.WordID") +
                          " SET " + TableDotField("TileType.Name") + "= " + TableDotField("Translation.Translated") +
                          " WHERE (((" + TableDotField("Translation.LanguageID") + ")=" + language.LanguageID + "))";
                    command.ExecuteNonQuery();

                    command.CommandText = "UPDATE " + Table("UsageArea") + " INNER JOIN [" + Table("Translation") + "] ON " +
                      TableDotField("UsageArea.WordID") + "=" + TableDotField("Translation.WordID") +
                      " SET " + TableDotField("UsageArea.Name") + "= " + TableDotField("Translation.Translated") +
                      " WHERE (((" + TableDotField("Translation.LanguageID") + ")=" + language.LanguageID + "))";
                    command.ExecuteNonQuery();

                    // Series names and tile descriptions come from separate per-entity translation
                    // tables. Those tables are used only when the database structure version is
                    // 4.0 or higher. Older structures keep series and tile text untranslated.
                    if (VersionStructure >= new Version(4, 0))
                    {
                        command.CommandText = "UPDATE " + Table("Series") + " INNER JOIN [" + Table("SeriesTranslation") + "] ON " +
                             TableDotField("Series.SeriesID") + "=" + TableDotField("SeriesTranslation.SeriesID") +
                             " SET " + TableDotField("Series.Name") + "= " + TableDotField("SeriesTranslation.NameTranslated") +
                             " WHERE (((" + TableDotField("SeriesTranslation.LanguageID") + ")=" + language.LanguageID + "))";
                        command.ExecuteNonQuery();


                        command.CommandText = "UPDATE " + Table("Tile") + " INNER JOIN [" + Table("TileTranslation") + "] ON " +
                          TableDotField("Tile.TileID") + "=" + TableDotField("TileTranslation.TileID") +
                          " SET " + TableDotField("Tile.Description") + "= " + TableDotField("TileTranslation.DescriptionTranslated") +
                          " WHERE (((" + TableDotField("TileTranslation.LanguageID") + ")=" + language.LanguageID + "))";
                        command.ExecuteNonQuery();
                    }
                }
                catch (Exception e)
                {
                    // An error in any UPDATE is reported, and the remaining statements are
                    // skipped. The tables updated before the error keep their new text, because
                    // the statements are not wrapped in a transaction.
                    ErrorManager.Report("TranslateDB(Language language)", "Error translating tiles database", e, "", true);
                }
                              
            }
            catch (OleDbException e)
            {
                throw new TileDBException(e);
            }
            finally
            {
                CloseConnection();
            }
            // This runs after the connection is closed, even when an update failed and was
            // reported. It does not run when TileDBException is thrown.
            ReadStaticTables();
            
        }

        /// <summary>
        /// Adds a new Tileset to the database
        /// </summary>
        /// <param name="tileset">The tileset to be added</param>
        public void AppendTileSet(TileSet tileset)
        {
            try
            {
                if (!TryOpenConnection(true))
                    return;

                System.Data.Common.DbCommand command = connection.CreateCommand();
                try
                {
                    // The insert writes TileSetID, DestinationID, Name, BaseSize, StyleID,
                    // Description and SeriesID. Info is not written. The tileset's TileSetID must
                    // already be set, for example from GetNewID(TileSet).
                    string query = "INSERT INTO " + Table("TileSet") + " (" + Field("TileSet", "TileSetID") + "," +
                    Field("TileSet", "DestinationID") + "," + Field("TileSet", "Name") + "," + Field("TileSet", "BaseSize") + "," +
                    Field("TileSet", "StyleID") + "," + Field("TileSet", "Description") + "," + Field("TileSet", "SeriesID") +
                    ") VALUES (" + tileset.TileSetID + ",";
                    // A missing destination is stored as DestinationID 0.
                    if (tileset.Destination == null)
                        query += "0,'";
                    else
                        query += tileset.Destination.DestinationID + ",'";

                    // Single quotes are doubled so names such as O'Neil stay inside the SQL string
                    // literal. Name, Description and MainSeries must be non-null. Math.Round
                    // rounds halves to even, so a Size of 2.5 is stored as 2 and 3.5 as 4.
                    query += tileset.Name.Replace("'", "''") + "'," + Math.Round(tileset.Size) + "," + tileset.Style +
                    ",'" + tileset.Description.Replace("'", "''") + "'," + tileset.MainSeries.SeriesID + ")";
                    command.CommandText = query;
                    command.ExecuteNonQuery();
                }
                catch
                {
                    // Rethrowing keeps OleDbException intact, so the outer catch can wrap it in
                    // TileDBException. Other exceptions, such as a null Name, reach the caller
                    // unchanged.
                    throw;
                }
            }
            catch (OleDbException e)
            {
                throw new TileDBException(e);
            }
            finally
            {

                CloseConnection();
            }
        }

        /// <summary>
        /// Inserts one palette row with its ID and RGB value. Any failure in the insert itself is
        /// swallowed without a report.
        /// </summary>
        private void AppendPaletteColor(PaletteColor paletteColor)
        {
            try
            {
                if (!TryOpenConnection(true))
                    return;

                System.Data.Common.DbCommand command = connection.CreateCommand();
                try
                {

                    // Both values are concatenated as numbers, so ColorRgb is stored as whatever
                    // its ToString produces.
                    command.CommandText = "INSERT INTO " + Table("PritezaPalette") + "(" + Field("PritezaPalette", "PaletteID") +
                    "," + Field("PritezaPalette", "ColorRgb") + ") VALUES ( " +
                    paletteColor.PaletteColorID + "," + paletteColor.ColorRgb + ")";
                    command.ExecuteNonQuery();
                }
                catch
                {
                }
            }
            catch (OleDbException e)
            {
                throw new TileDBException(e);
            }
            finally
            {

                CloseConnection();
            }
        }

        /// <summary>
        /// Adds a brand to the database
        /// </summary>
        /// <param name="brand">The brand to add to the database</param>
        public void AppendBrand(Brand brand)
        {
            try
            {
                if (!TryOpenConnection(true))
                    return;

                System.Data.Common.DbCommand command = connection.CreateCommand();
                try
                {
                    // A brand without a group is stored with BrandGroupID 0.
                    uint brandGroupID;
                    if (brand.BrandGroup == null)
                        brandGroupID = 0;
                    else
                        brandGroupID = brand.BrandGroup.BrandGroupID;

                    // LastUpdate goes in as a date parameter, not as text, so no date format has
                    // to be written into the SQL. OLE DB binds parameters by position, and this is
                    // the only one in the statement.
                    OleDbParameter lastUpdateTerm = new OleDbParameter("@LastUpdate", OleDbType.Date);
                    lastUpdateTerm.Value = brand.LastUpdate;
                    command.Parameters.Add(lastUpdateTerm);

                    // The string fields must all be non-null, because Replace is called on each.
                    // Booleans are written through bool.ToString as True or False, which Access
                    // SQL reads as boolean literals. BrandID must already be set by the caller.
                    command.CommandText = "INSERT INTO " + Table("Brand") + "(" + Field("Brand", "BrandID") + "," +
                        Field("Brand", "BrandGroupID") + "," + Field("Brand", "Name") + "," + Field("Brand", "ShortName") + "," + Field("Brand", "FolderName") + "," +
                        Field("Brand", "Description") + "," + Field("Brand", "Country") + "," +
                         Field("Brand", "HomePage") + "," + Field("Brand", "LastUpdate") + "," + Field("Brand", "IsNew") +
                        "," + Field("Brand", "IsActual") + "," + Field("Brand", "ReadOnly") + "," + Field("Brand", "Priority") +
                        ") VALUES ( " +
                        brand.BrandID + "," + brandGroupID + ",'" + brand.Name.Replace("'", "''") +
                        "','" + brand.ShortName.Replace("'", "''") + "','" + brand.FolderName.Replace("'", "''") + "','" + brand.Description.Replace("'", "''") +
                        "','" + brand.Country.Replace("'", "''") + "','" + brand.HomePage.Replace("'", "''") +
                        "', @LastUpdate, " + brand.IsNew.ToString() + ","
                        + brand.IsActual.ToString() + "," + brand.ReadOnly.ToString() + "," + brand.Priority + ")";
                    command.ExecuteNonQuery();
                }
                catch
                {
                    // Rethrowing lets an OleDbException reach the outer catch and become
                    // TileDBException.
                    throw;
                }
            }
            catch (OleDbException e)
            {
                // The connection is closed by finally whether the insert succeeded or not.
                throw new TileDBException(e);
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Adds a brand group to the database
        /// </summary>
        /// <param name="brandGroup">The brand group to add to the database</param>
        public void AppendBrandGroup(BrandGroup brandGroup)
        {
            try
            {
                if (!TryOpenConnection(true))
                    return;

                System.Data.Common.DbCommand command = connection.CreateCommand();
                try
                {
                    // The group's ID must already be set by the caller, and Name, Description and
                    // HomePage must be non-null. Each of them has its quotes doubled.
                    command.CommandText = "INSERT INTO " + Table("BrandGroup") + "(" + Field("BrandGroup", "BrandGroupID") + "," +
                        Field("BrandGroup", "Name") + "," + Field("BrandGroup", "Description") + "," +
                        Field("BrandGroup", "HomePage") +
                        ") VALUES ( " +
                        brandGroup.BrandGroupID + ",'" + brandGroup.Name.Replace("'", "''") +
                        "','" + brandGroup.Description.Replace("'", "''") + "','" + brandGroup.HomePage.Replace("'", "''") + "' )";
                    command.ExecuteNonQuery();
                }
                catch (Exception)
                {
                    throw;
                }
            }
            catch (OleDbException e)
            {
                throw new TileDBException(e);
            }
            finally
            {
                CloseConnection();
            }
        }


        /// <summary>
        /// Updates a brand in the database with the info in the given Brand object
        /// </summary>
        /// <param name="brand">The brand with the new infomation</param>
        public void UpdateBrand(Brand brand)
        {
            try
            {
                if (!TryOpenConnection(true))
                    return;

                System.Data.Common.DbCommand command = connection.CreateCommand();
                try
                {
                    // A null BrandGroup is written as BrandGroupID 0, the same as in AppendBrand.
                    uint brandGroupID;
                    if (brand.BrandGroup == null)
                        brandGroupID = 0;
                    else
                        brandGroupID = brand.BrandGroup.BrandGroupID;

                    // The date parameter must be added before the command runs. Its single
                    // positional placeholder is the only parameter in this UPDATE.
                    OleDbParameter lastUpdateTerm = new OleDbParameter("@LastUpdate", OleDbType.Date);
                    lastUpdateTerm.Value = brand.LastUpdate;
                    command.Parameters.Add(lastUpdateTerm);

                    // Every column except BrandID is overwritten from the object, so fields left
                    // empty on the object overwrite stored values. The WHERE clause matches on
                    // BrandID. If no row matches, nothing changes and no error is raised.
                    command.CommandText = "UPDATE " + Table("Brand") + " SET " + Field("Brand", "Name") + "='" + brand.Name.Replace("'", "''") +
                        "', " + Field("Brand", "ShortName") + "='" + brand.ShortName.Replace("'", "''") + "', " + Field("Brand", "FolderName") + "='" + brand.FolderName.Replace("'", "''") +
                        "', " + Field("Brand", "Description") + "='" + brand.Description.Replace("'", "''") + "', " + Field("Brand", "BrandGroupID") + "=" + brandGroupID +
                        ", " + Field("Brand", "Country") + "='" + brand.Country.Replace("'", "''") + "', " + Field("Brand", "HomePage") + "='" + brand.HomePage.Replace("'", "''") +
                        "', " + Field("Brand", "LastUpdate") + " = @LastUpdate" + ", " + Field("Brand", "IsNew") + "=" + brand.IsNew.ToString() +
                        ", " + Field("Brand", "IsActual") + "=" + brand.IsActual.ToString() + ", " + Field("Brand", "ReadOnly") + "=" + brand.ReadOnly.ToString() +
                        ", " + Field("Brand", "Priority") + "=" + brand.Priority + " WHERE " + Field("Brand", "BrandID") + "=" + brand.BrandID;

                    command.ExecuteNonQuery();
                }
                catch
                {
                    throw;
                }
            }
            catch (OleDbException e)
            {
                throw new TileDBException(e);
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Sets the read only value of a brand in the database
        /// </summary>
        /// <param name="brandID">The ID of the brand to change the read only value on</param>
        /// <param name="readOnly">The new read only value</param>
        public void SetBrandReadOnly(uint brandID, bool readOnly)
        {
            try
            {
                if (!TryOpenConnection(true))
                    return;

                System.Data.Common.DbCommand command = connection.CreateCommand();
                try
                {
                   
                    // Only the ReadOnly flag changes, written as True or False. If BrandID matches
                    // no row, nothing is updated.
                    command.CommandText = "UPDATE " + Table("Brand") + " SET " + Field("Brand", "ReadOnly") + "=" + readOnly.ToString() + " WHERE "
                       + Field("Brand", "BrandID") + "=" + brandID;

                    // The empty catch below swallows every failure of this UPDATE, including
                    // OleDbException. The outer TileDBException wrap therefore applies only to
                    // errors raised before the command runs.
                    command.ExecuteNonQuery();
                }
                catch
                {
                }
            }
            catch (OleDbException e)
            {
                throw new TileDBException(e);
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Deletes a brand from the database.
        /// </summary>
        /// <param name="brand">The brand to delete</param>
        public void DeleteBrand(Brand brand)
        {
            try
            {
                if (!TryOpenConnection(true))
                    return;

                System.Data.Common.DbCommand command = connection.CreateCommand();
                // This statement deletes only the Brand row. Series, tile sets and tiles that
                // point at the brand are not touched by this method. brand must be non-null.
                command.CommandText = "DELETE FROM " + Table("Brand") + " WHERE " + Field("Brand", "BrandID") + "=" + brand.BrandID;
                command.ExecuteNonQuery();
            }
            catch (OleDbException e)
            {
                throw new TileDBException(e);
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Hides the Brand in the database
        /// </summary>
        /// <param name="brand">The brand to hide</param>
        public void HideBrand(Brand brand)
        {
            // Hiding and unhiding share HideUnhideBrand. This method passes the isFalse field as
            // the second argument.
            HideUnhideBrand(brand, isFalse);
        }
    }
}
