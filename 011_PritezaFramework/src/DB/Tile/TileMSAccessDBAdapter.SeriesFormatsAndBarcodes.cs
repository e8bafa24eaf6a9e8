/*
 * Reads tile catalogue reference data (series, series groups, price groups, packings, formats and
 * tile colours) from the database into fresh collections. It also deletes formats and price
 * groups, reads and writes tile barcodes, and fetches tile sets. Most members follow one pattern:
 * call TryOpenConnection(true), run a command, read rows in a loop, close the reader in a finally
 * block, wrap OleDbException in TileDBException, and call DecreaseLoadingCounter in an outer
 * finally. Each loader builds its collection locally and assigns the field only after reading
 * finishes, so a skipped or failed load leaves the previous collection in place. Series and series
 * groups resolve their brand, info and group by looking up IDs in Brands, Infos and SeriesGroups,
 * so those need to be loaded first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data;
using System.Data.Common;
using System.Text;
using Priteza.Datamodel.Tiles;
using Priteza.Framework.Diagnostics;
using TileDatamodel = Priteza.Datamodel.Tiles;
using Priteza.Utils;

namespace Priteza.Framework.DB.Tile
{
    // Method to read the main information about the Tiles (brands, source, etc)

    public partial class TileMSAccessDBAdapter : DatabaseEncoder, ITileDBAdapter, IDBAdapter
    {
        // Provate methods

        private void LoadSeries(string query)
        {
            // An empty query returns before the try block, so DecreaseLoadingCounter is not
            // reached on this path. The connection-failure return below differs: its finally block
            // still runs.
            if (query.Length==0) return;

            TileDatamodel.SeriesCollection seriesList = new TileDatamodel.SeriesCollection();
            try
            {
                // When the connection cannot be opened the method returns early, the finally block
                // still calls DecreaseLoadingCounter, and this.series keeps its earlier value.
                if (TryOpenConnection(true) == false)  return;
                DbCommand command = connection.CreateCommand();
                command.CommandText = query;
                DbDataReader reader = command.ExecuteReader();
                try
                {
                    while (reader.Read())
                    {
                        // Required columns are converted without a DBNull check; Convert.ToUInt32
                        // or Convert.ToBoolean on DBNull throws InvalidCastException, which the
                        // OleDbException handler below does not catch.
                        TileDatamodel.Series series = new TileDatamodel.Series(Convert.ToUInt32(reader[Field("Series", "SeriesID")]));
                        series.Name = Convert.ToString(reader[Field("Series", "Name")]);
                        series.Description = Convert.ToString(reader[Field("Series", "Description")]);
                        // The brand comes from the already loaded Brands collection rather than
                        // from a join, so Brands must be filled before series are loaded.
                        series.Brand = Brands.GetByID(Convert.ToUInt32(reader[Field("Series", "BrandID")]));
                        series.Actual = Convert.ToBoolean(reader[Field("Series", "isActual")]);
                        series.IsNew = Convert.ToBoolean(reader[Field("Series", "IsNew")]);
                        // Only the folder name has trailing whitespace trimmed; Convert.ToString
                        // turns a DBNull column into an empty string.
                        series.FolderName = Convert.ToString(reader[Field("Series", "FolderName")])?.TrimEnd();
                        // InfoID, NewDate, DeleteDate and SeriesGroupID are optional columns: each
                        // is compared with DBNull and the property is left unset when the column
                        // is empty.
                        object value = reader[Field("Series", "InfoID")];
                        
                        if (value != System.DBNull.Value)
                        {
                            series.Info = Infos.GetByID(Convert.ToUInt32(value));
                        }
                        value = reader[Field("Series", "NewDate")];
                        if (value != System.DBNull.Value)
                        {
                            series.NewDate = Convert.ToDateTime(value);
                        }
                        value = reader[Field("Series", "DeleteDate")];
                        if (value != System.DBNull.Value)
                        {
                            series.DeleteDate = Convert.ToDateTime(value);
                        }
                        // SeriesGroups must already be loaded for this reference to resolve, so
                        // LoadSeriesGroups has to run before LoadSeries.
                        if(reader[Field("Series", "SeriesGroupID")]!=System.DBNull.Value)
                        {
                            series.SeriesGroup = SeriesGroups.GetByID(Convert.ToUInt32(reader[Field("Series", "SeriesGroupID")]));
                        }



                        seriesList.Add(series);

                    }
                }
                finally
                {
                    reader.Close();
                }
            }
            catch (OleDbException ex)
            {
                throw new TileDBException(ex);
            }
            finally
            {
                DecreaseLoadingCounter();
            }
            // Reached only when reading finished without an exception, so callers never see a
            // half-filled collection.
            this.series = seriesList;
        }

        

        /// <summary>
        /// Loads every SeriesGroup row; the row mapping lives in the overload below, which this
        /// method calls between opening and closing the reader.
        /// </summary>
        private void LoadSeriesGroups()
        {
            TileDatamodel.SeriesGroupCollection seriesGroups = new TileDatamodel.SeriesGroupCollection();
            try
            {
                if (TryOpenConnection(true) == false)  return;
                DbCommand command = connection.CreateCommand();
                
                    // No filter is applied, so groups of every brand are loaded, active or not.
                    command.CommandText = "SELECT * FROM " + Table("SeriesGroup");
                DbDataReader reader = command.ExecuteReader();
                try
                {
                    LoadSeriesGroups(reader, seriesGroups);
                }
                finally
                {
                    reader.Close();
                }
            }
            catch (OleDbException ex)
            {
                throw new TileDBException(ex);
            }
            finally
            {
                DecreaseLoadingCounter();
            }
            this.seriesGroups = seriesGroups;
        }
        /// <summary>
        /// Consumes the reader until Read returns false and appends one SeriesGroup per row to the
        /// caller's collection; it neither opens nor closes the reader.
        /// </summary>
        private void LoadSeriesGroups(DbDataReader reader, TileDatamodel.SeriesGroupCollection seriesGroups)
        {
            while (reader.Read())
            {
                TileDatamodel.SeriesGroup seriesGroup = new SeriesGroup(Convert.ToUInt32(reader[Field("SeriesGroup", "SeriesGroupID")]));
                seriesGroup.Name = Convert.ToString(reader[Field("SeriesGroup", "Name")]);
                seriesGroup.Description = Convert.ToString(reader[Field("SeriesGroup", "Description")]);
                // BrandID has no DBNull check, so a row without a brand throws; Brands must
                // already be loaded.
                seriesGroup.Brand = Brands.GetByID(Convert.ToUInt32(reader[Field("SeriesGroup", "BrandID")]));
                // InfoID is fetched before isActual is read but tested after; the order has no
                // effect because value is only a local holder.
                object value = reader[Field("SeriesGroup", "InfoID")];
                seriesGroup.Actual = Convert.ToBoolean(reader[Field("SeriesGroup", "isActual")]);
                
                if (value != System.DBNull.Value)
                {
                    seriesGroup.Info = Infos.GetByID(Convert.ToUInt32(value));
                }
                value = reader[Field("SeriesGroup", "NewDate")];
                if (value != System.DBNull.Value)
                {
                    seriesGroup.NewDate = Convert.ToDateTime(value);
                }
                value = reader[Field("SeriesGroup", "DeleteDate")];
                if (value != System.DBNull.Value)
                {
                    seriesGroup.DeleteDate = Convert.ToDateTime(value);
                }

       
                seriesGroups.Add(seriesGroup);
            }
        }

        //PriceGroup
        public void DeletePriceGroups(uint brandId, bool exceptBrand)
        {
            // Deletes price groups relative to one brand. With exceptBrand false it removes every
            // price group referenced by a tile of that brand's series. With exceptBrand true it
            // removes every other price group, including groups no tile references at all. For
            // example, brandId 4 with exceptBrand true keeps only price groups used by tiles of
            // brand 4.
            try
            {
                if (TryOpenConnection(true) == false) return;
                DbCommand command = connection.CreateCommand();
                // The surrounding spaces let the keyword sit directly between the field name and
                // the subquery text.
                string inClause = exceptBrand ? " NOT IN " : " IN ";
                // The nested parentheses around the INNER JOINs follow the Access/Jet rule that
                // chained joins be grouped; DISTINCT keeps each ID once in the subquery.
                string sql = "DELETE  FROM " + Table("PriceGroup") +
                " WHERE " + TableDotField("PriceGroup.PriceGroupID") + inClause + "(SELECT DISTINCT " + TableDotField("PriceGroup.PriceGroupID") +
                " FROM " + Table("Brand") + " INNER JOIN (" + Table("Series") + " INNER JOIN (" + Table("PriceGroup") +
                " INNER JOIN " + Table("Tile") + " ON " + TableDotField("PriceGroup.PriceGroupID") + " = " + TableDotField("Tile.PriceGroupID") +
                        ") ON " + TableDotField("Series.SeriesID") + " = " + TableDotField("Tile.SeriesID") +
                ") ON " + TableDotField("Brand.BrandID") + " = " + TableDotField("Series.BrandID") +
                " WHERE " + TableDotField("Brand.BrandID") + " = " + brandId +
                ")";

                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
            catch (OleDbException ex)
            {
                throw new TileDBException(ex);
            }
            finally
            {
                // DecreaseLoadingCounter runs here too, even though this method only writes.
                DecreaseLoadingCounter();
            }
        }
        
        
        /// <summary>
        /// Loads all price groups with no brand filter and replaces this.priceGroups once reading
        /// succeeds.
        /// </summary>
        private void LoadPriceGroups()
        {
            TileDatamodel.PriceGroupCollection priceGroups = new TileDatamodel.PriceGroupCollection();
            try
            {
                if (TryOpenConnection(true) == false)  return;
                DbCommand command = connection.CreateCommand();
                command.CommandText = "SELECT * FROM " + Table("PriceGroup");
                DbDataReader reader = command.ExecuteReader();
                try
                {
                    LoadPriceGroups(reader, priceGroups);
                }
                finally
                {
                    reader.Close();
                }
            }
            catch (OleDbException ex)
            {
                throw new TileDBException(ex);
            }
            finally
            {
                DecreaseLoadingCounter();
            }
            this.priceGroups = priceGroups;
        }
        /// <summary>
        /// Maps each row to a PriceGroup: Price is read as single precision, and BrandID is
        /// optional, left unset when the column is null.
        /// </summary>
        private void LoadPriceGroups(DbDataReader reader, TileDatamodel.PriceGroupCollection priceGroups)
        {
            while (reader.Read())
            {
                TileDatamodel.PriceGroup priceGroup = new TileDatamodel.PriceGroup(Convert.ToUInt32(reader[Field("PriceGroup", "PriceGroupID")]));
                priceGroup.PriceGroupCode = Convert.ToString(reader[Field("PriceGroup", "PriceGroupCode")]);
                priceGroup.Price = Convert.ToSingle(reader[Field("PriceGroup", "Price")]);

                object value = reader[Field("PriceGroup", "BrandID")];
               
                if (value != System.DBNull.Value)
                {
                    priceGroup.BrandID = Convert.ToUInt32(value);
                }

                priceGroups.Add(priceGroup);
            }
        }

        /// <summary>
        /// Loads every Packing row, with the same connection, error and counter handling as the
        /// other loaders.
        /// </summary>
        private void LoadPackings()
        {
            PackingCollection packings = new PackingCollection();
            try
            {
                if (TryOpenConnection(true) == false) return;
                DbCommand command = connection.CreateCommand();
                command.CommandText = "SELECT * FROM " + Table("Packing");
                DbDataReader reader = command.ExecuteReader();
                try
                {
                    LoadPackings(reader, packings);
                }
                finally
                {
                    reader.Close();
                }
            }
            catch (OleDbException ex)
            {
                throw new TileDBException(ex);
            }
            finally
            {
                DecreaseLoadingCounter();
            }
            this.packings = packings;
        }
        private void LoadPackings(DbDataReader dataReader, PackingCollection packings)
        {
             // Column ordinals are looked up once before the loop so each row can use typed
             // getters by index; those getters need the stored types to match, such as a 16-bit
             // integer for BoxPerPalette and single precision for the per-box values.
             int idPosition = dataReader.GetOrdinal(Field("Packing", "PackingID"));
            int piecesPerBoxPosition = dataReader.GetOrdinal(Field("Packing", "PiecesPerBox"));
            int kgPerBoxPosition = dataReader.GetOrdinal(Field("Packing", "KgPerBox"));
            int m2PerBoxPosition = dataReader.GetOrdinal(Field("Packing", "M2PerBox"));
            int boxPerPalettePosition = dataReader.GetOrdinal(Field("Packing", "BoxPerPalette"));

            while (dataReader.Read())
            {
                Packing pack = new Packing((uint)dataReader.GetInt32(idPosition));
                // PiecesPerBox is stored as a float and rounded by Convert.ToUInt32 to the nearest
                // integer, with halves going to the even neighbour: 12.0 becomes 12 and 12.5 also
                // becomes 12.
                pack.PiecesPerBox = Convert.ToUInt32(dataReader.GetFloat(piecesPerBoxPosition));
                pack.KgPerBox = dataReader.GetFloat(kgPerBoxPosition);
                pack.M2PerBox = dataReader.GetFloat(m2PerBoxPosition);
                pack.BoxPerPalette = (uint)(dataReader.GetInt16(boxPerPalettePosition));

                // Per-square-metre values are derived only when M2PerBox is non-zero; otherwise
                // PiecesPerM2 and KgPerM2 keep whatever the Packing constructor gave them.
                // Example: 12 pieces, 25.2 kg and 1.44 m² per box give about 8.33 pieces and 17.5
                // kg per m².
                if (pack.M2PerBox != 0)
                {
                    pack.PiecesPerM2 = pack.PiecesPerBox / pack.M2PerBox;
                    pack.KgPerM2 = pack.KgPerBox / pack.M2PerBox;
                }
                
                packings.Add(pack);
            }
        }

        /// <summary>
        /// Delegates to Form, which replaces this.formats with the filtered result.
        /// </summary>
        public void ReadFormats()
        {
            // Only formats used by at least one tile of a brand whose IsActual equals isTrue are
            // loaded. DISTINCT removes the repeats caused by the joins.
            string query = "SELECT DISTINCT " + Table("Format") + ".* FROM " + Table("Format") + " INNER JOIN ((" + Table("Brand") + " INNER JOIN " + Table("Series") + " ON " + TableDotField("Brand.BrandID") + "=" + TableDotField("Series.BrandID") + ") INNER JOIN " + Table("Tile") + " ON " + TableDotField("Series.SeriesID") + "=" + TableDotField("Tile.SeriesID") + ") ON " + TableDotField("Format.FormatID") + "=" + TableDotField("Tile.FormatID") + " WHERE (((" + TableDotField("Brand.IsActual") + ")=" + isTrue + "))";
            // Whichever of ReadFormats or ReadAllFormats ran last decides the contents of
            // this.formats, because Form overwrites the field.
            Form(query);
        }
        /// <summary>
        /// Loads every Format row regardless of brand or use.
        /// </summary>
        public void ReadAllFormats()
        {
            string query = "SELECT * FROM " + Table("Format");
            Form(query);
        }
        private void Form(string query)
        {
            // Same empty-query guard as LoadSeries: it returns before the try block, so
            // DecreaseLoadingCounter is skipped on this path.
            if (query.Length==0) return;

            TileDatamodel.FormatCollection formats = new TileDatamodel.FormatCollection();
            try
            {
                if (TryOpenConnection(true) == false)  return;
                DbCommand command = connection.CreateCommand();
                command.CommandText = query;
                DbDataReader reader = command.ExecuteReader();
                try
                {
                    while (reader.Read())
                    {
                        TileDatamodel.Format format = new Format(Convert.ToUInt32(reader[Field("Format", "FormatID")]));
                        format.Name = Convert.ToString(reader[Field("Format", "Name")]);
                        // Width and Height are converted to single precision; a DBNull in either
                        // throws InvalidCastException rather than defaulting.
                        format.Width = Convert.ToSingle(reader[Field("Format", "Width")]);
                        format.Height = Convert.ToSingle(reader[Field("Format", "Height")]);
                        formats.Add(format);

                    }
                }
                finally
                {
                    reader.Close();
                }
            }
            catch (OleDbException ex)
            {
                throw new TileDBException(ex);
            }
            finally
            {
                DecreaseLoadingCounter();
            }
            this.formats = formats;
        }

        /// <summary>
        /// Returns each distinct FormatID used by any tile, or an empty list when the connection
        /// cannot be opened. The list is created after ExecuteReader, but every path that reaches
        /// the return has assigned it, because failures throw.
        /// </summary>
        public List<uint> GetTilesFormatsIds()
        {
            List<uint> formatIdList;

            try
            {
                if (TryOpenConnection(true) == false) return new List<uint>();
                string sqlText = "SELECT DISTINCT " + TableDotField("Tile", "FormatID") + " FROM " + Table("Tile");

                DbCommand command = connection.CreateCommand();
                command.CommandText = sqlText;

                DbDataReader dataReader = command.ExecuteReader();
                formatIdList = new List<uint>();

                try
                {
                    while (dataReader.Read())
                    {
                        // With DISTINCT each ID appears once; a tile with a null FormatID would
                        // make Convert.ToUInt32 throw here.
                        uint formatId = Convert.ToUInt32(dataReader[Field("Tile", "FormatID")]);
                        formatIdList.Add(formatId);

                    }
                }
                finally
                {
                    dataReader.Close();
                }

            }
            catch (OleDbException objError)
            {
                throw new TileDBException(objError);
            }
            finally
            {
                DecreaseLoadingCounter();
            }

            return formatIdList;
        }

        /// <summary>
        /// Deletes the formats whose IDs are given, in one DELETE with an IN list. This method has
        /// no OleDbException handler, so database errors reach the caller unwrapped rather than as
        /// TileDBException.
        /// </summary>
        public void DeleteFormats(List<uint> formatIds)
        {
            try
            {
                if (TryOpenConnection(true) == false) return;
                StringBuilder sIds = new StringBuilder();
                // The counter detects the final element so no trailing comma is written: IDs 3, 7
                // and 9 become the text 3,7,9.
                int count = 0;
                foreach (uint id in formatIds)
                {
                    count++;
                    if (count != formatIds.Count)
                        sIds.Append(id + ",");
                    else
                        sIds.Append(id);
                }

                DbCommand command = connection.CreateCommand();
                command.CommandText = "DELETE FROM " + Table("Format") + " WHERE " + TableDotField("Format","FormatID") + " IN (" + sIds + ")";
                command.ExecuteNonQuery();
            }
            finally
            {
                DecreaseLoadingCounter();
            }

        }

        /// <summary>
        /// Removes formats relative to one brand with the same IN/NOT IN switch as
        /// DeletePriceGroups. With exceptBrand false it deletes formats used by that brand's tiles.
        /// With exceptBrand true it deletes all other formats, including those no tile uses.
        /// </summary>
        public void DeleteFormats(uint brandId, bool exceptBrand)
        {
            try
            {
                if (TryOpenConnection(true) == false) return;
                DbCommand command = connection.CreateCommand();
                string inClause = exceptBrand ? " NOT IN " : " IN ";

                string sql = "DELETE  FROM " + Table("Format") +
                " WHERE " + TableDotField("Format.FormatID") + inClause + "(SELECT DISTINCT " + TableDotField("Format.FormatID") +
                " FROM " + Table("Brand") + " INNER JOIN (" + Table("Series") + " INNER JOIN (" + Table("Format") +
                " INNER JOIN " + Table("Tile") + " ON " + TableDotField("Format.FormatID") + " = " + TableDotField("Tile.FormatID") +
                        ") ON " + TableDotField("Series.SeriesID") + " = " + TableDotField("Tile.SeriesID") +
                ") ON " + TableDotField("Brand.BrandID") + " = " + TableDotField("Series.BrandID") +
                " WHERE " + TableDotField("Brand.BrandID") + " = " + brandId +
                ")";

                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
            catch (OleDbException ex)
            {
                throw new TileDBException(ex);
            }
            finally
            {
                DecreaseLoadingCounter();
            }


        }

        /// <summary>
        /// Reports whether at least one tile uses the format. When the connection cannot be opened
        /// it answers true, so the format is then treated as in use.
        /// </summary>
        public bool IsActualFormat(uint formatId)
        {
            uint tileId = 0;
            try
            {
                if (TryOpenConnection(true) == false) return true;
                DbCommand command = connection.CreateCommand();
                command.CommandText = "SELECT TOP 1 " + TableDotField("Tile", "TileID") + " FROM " + Table("Tile") +
                                  " WHERE " +
                                  TableDotField("Tile", "FormatID") + " = " + formatId;
                DbDataReader reader = command.ExecuteReader();
                try
                {
                    // TOP 1 already limits the result to one row; the break ends the loop after
                    // the first row in any case.
                    while (reader.Read())
                    {
                        tileId = Convert.ToUInt32(reader[Field("Tile", "TileID")]);
                        break;
                    }
                }
                finally
                {
                    reader.Close();
                }
            }
            catch (OleDbException ex)
            {
                throw new TileDBException(ex);
            }
            finally
            {
                DecreaseLoadingCounter();
            }
            // tileId stays 0 when no row matched, so a tile whose TileID is 0 would also count as
            // no match.
            return tileId!= 0;
        }

        /// <summary>
        /// Returns true when the tile's stored dominant colours differ from the given list. An
        /// empty stored list always counts as changed, even when the given list is empty too.
        /// Comparison is positional on ColorRgb, so the same colours in another order also count as
        /// changed: stored [A, B] against given [B, A] returns true at index 0.
        /// </summary>
        public bool IsDominantColorsChanged(List<DominantColor> dominantColors, uint tileID)
        {
            var tileDominantColors = GetTileDominantColors(tileID);
            if (tileDominantColors.Count == 0) return true;

            if (dominantColors.Count != tileDominantColors.Count) return true;

            for (int i = 0; i < tileDominantColors.Count; i++)
            {
                if (tileDominantColors[i].ColorRgb != dominantColors[i].ColorRgb) return true;
            }

            return false;
        }

        #region SalesManagers

        /// <summary>
        /// Returns one Hashtable per Managers row with keys ID, Login, Password and Image holding
        /// the raw reader values, so DBNull can appear as a value. The result of TryOpenConnection
        /// is not checked, so the command runs in whatever state the connection is in.
        /// </summary>
        public ArrayList GetSalesManagers()
        {
            ArrayList managers = null;

            try
            {
                TryOpenConnection(true);

                DbCommand command = connection.CreateCommand();
                command.CommandText = "SELECT * FROM " + Table("Managers");
                DbDataReader reader = command.ExecuteReader();

                // managers is created only after ExecuteReader returns, but any exception before
                // that point propagates, so the null initial value is never returned.
                managers = new ArrayList();
                try
                {
                    while (reader.Read())
                    {
                        Hashtable manager = new Hashtable();
                        
                        manager.Add("ID", reader[Field("Managers", "ManagerID")]);
                        manager.Add("Login", reader[Field("Managers", "ManagerLogin")]);
                        manager.Add("Password", reader[Field("Managers", "ManagerPassword")]);
                        manager.Add("Image", reader[Field("Managers", "ManagerImage")]);

                        managers.Add(manager);
                    }
                }
                finally
                {
                    reader.Close();
                }
            }
            catch (OleDbException ex)
            {
                throw new TileDBException(ex);
            }
            finally
            {
                DecreaseLoadingCounter();
            }
            return managers;
        }

        #endregion

        //TileColorCollection

        public void ReadAllTileColors()
        {
            // Loads every colour row with no brand filter, replacing this.tileColors through
            // LoadTileColors.
            string query = "SELECT * FROM " + Table("TileColor");
            LoadTileColors(query);
        }

        /// <summary>
        /// Here we will search the TileColor and translations as well
        /// </summary>
        public uint GetTileColorIDByName(string name)
        {
            // The emptiness check runs before trimming, so a name made only of spaces passes it
            // and reaches the queries as an empty string.
            if (name.Length == 0) return 0;
            // Apostrophes are removed rather than escaped so the name can sit between single
            // quotes: dark 'blue becomes dark blue.
            name = name.Replace("'", "").Trim();
            string query = "";

            // Stage one is a case-insensitive exact match on TileColor.Name, comparing UCase in
            // SQL against the name upper-cased with the invariant culture. Each stage returns as
            // soon as ExtractNewID yields a non-zero ID from the column aliased MaxID.
            query = "SELECT TOP 1 " + TableDotField("TileColor.TileColorID") + " AS MaxID FROM " + Table("TileColor")
                + " WHERE (UCase([" + Table("TileColor") + "]." + Field("TileColor", "Name") + ") = '" + name.ToUpper(System.Globalization.CultureInfo.InvariantCulture) + "')";
            uint colorId = ExtractNewID(query);
            if (colorId > 0) return colorId;

            // Stage two is an exact, case-insensitive match on any translation linked to the
            // colour through WordID.
            query = "SELECT TOP 1 " + TableDotField("TileColor.TileColorID") + " AS MaxID FROM " + Table("TileColor")
                + " INNER JOIN [" + Table("Translation") + "] ON " + TableDotField("TileColor.WordID") + "=[" + Table("Translation") + "]." + Field("Translation", "WordID")
                + " WHERE (UCase([" + Table("Translation") + "]." + Field("Translation", "Translated") + ") = '" + name.ToUpper(System.Globalization.CultureInfo.InvariantCulture) + "')";
           colorId = ExtractNewID(query);
            if (colorId > 0) return colorId;

            // Stage three accepts a translation that contains the whole name anywhere within it.
            query = "SELECT TOP 1 " + TableDotField("TileColor.TileColorID") + " AS MaxID FROM " + Table("TileColor")
              + " INNER JOIN [" + Table("Translation") + "] ON " + TableDotField("TileColor.WordID") + "=[" + Table("Translation") + "]." + Field("Translation", "WordID")
              + " WHERE (UCase([" + Table("Translation") + "]." + Field("Translation", "Translated") + ") Like '%" + name.ToUpper(System.Globalization.CultureInfo.InvariantCulture) + "%')";
            colorId = ExtractNewID(query);
            if (colorId > 0) return colorId;

            // Stage four applies only when a space follows at least one character. It tries the
            // first word, then everything after the first space. For Light Grey it searches
            // %LIGHT% and then %GREY%; for Light Warm Grey the second search is %WARM GREY%.
            int spacePos = name.IndexOf(" ");
            if (spacePos > 0)
            {
                string newName = name.Substring(0, spacePos);
                query = "SELECT TOP 1 " + TableDotField("TileColor.TileColorID") + " AS MaxID FROM " + Table("TileColor")
                + " INNER JOIN [" + Table("Translation") + "] ON " + TableDotField("TileColor.WordID") + "=[" + Table("Translation") + "]." + Field("Translation", "WordID")
                + " WHERE (UCase([" + Table("Translation") + "]." + Field("Translation", "Translated") + ") Like '%" + newName.ToUpper(System.Globalization.CultureInfo.InvariantCulture) + "%')";
                colorId = ExtractNewID(query);
                if (colorId > 0) return colorId;
                newName = name.Substring(spacePos + 1, name.Length - spacePos - 1);
                query = "SELECT TOP 1 " + TableDotField("TileColor.TileColorID") + " AS MaxID FROM " + Table("TileColor")
                + " INNER JOIN [" + Table("Translation") + "] ON " + TableDotField("TileColor.WordID") + "=[" + Table("Translation") + "]." + Field("Translation", "WordID")
                + " WHERE (UCase([" + Table("Translation") + "]." + Field("Translation", "Translated") + ") Like '%" + newName.ToUpper(System.Globalization.CultureInfo.InvariantCulture) + "%')";
                // The last stage's result is returned as is, so 0 means no stage matched.
                return ExtractNewID(query);
            }
            return 0;
        }

        #region TileColor section (read and save methods)

        public void ReadTileColors()
        {
            // Same filter as ReadFormats, applied to colours: only colours used by tiles of brands
            // matching isTrue.
            string query = "SELECT DISTINCT " + Table("TileColor") + ".* FROM " + Table("TileColor") + " INNER JOIN ((" + Table("Brand") + " INNER JOIN " + Table("Series") + " ON " + TableDotField("Brand.BrandID") + "=" + TableDotField("Series.BrandID") + ") INNER JOIN " + Table("Tile") + " ON " + TableDotField("Series.SeriesID") + "=" + TableDotField("Tile.SeriesID") + ") ON " + TableDotField("TileColor.TileColorID") + "=" + TableDotField("Tile.TileColorID") + " WHERE (((" + TableDotField("Brand.IsActual") + ")=" + isTrue + "))";
            // LoadTileColors replaces this.tileColors, so ReadTileColors and ReadAllTileColors
            // overwrite each other's result.
            LoadTileColors(query);
        }

        /// <summary>
        /// Counts tiles with this ID through GetCountQuery and answers true for any non-zero count.
        /// The bare field name in WHERE is unambiguous because only one table is queried.
        /// </summary>
        public bool ExistTile(uint tileID)
        {
            string sql = "SELECT Count(*) AS CountResult FROM " + Table("Tile") + " WHERE "+Field("Tile", "TileID")+"=" + tileID;
            if (GetCountQuery(sql) == 0) return false;
            return true;
        }
        /// <summary>
        /// Loads colours from the given query and replaces this.tileColors after a successful read.
        /// An empty query returns before the try block, as in LoadSeries.
        /// </summary>
        private void LoadTileColors(string query)
        {
            if (query.Length==0) return;
            TileDatamodel.TileColorCollection tileColors = new TileDatamodel.TileColorCollection();
            try
            {
                if (TryOpenConnection(true) == false)  return;
                DbCommand command = connection.CreateCommand();
                command.CommandText = query;
                DbDataReader reader = command.ExecuteReader();
                try
                {
                    while (reader.Read())
                    {
                        TileDatamodel.TileColor tileColor = new TileColor(Convert.ToUInt32(reader[Field("TileColor", "TileColorID")]));
                        tileColor.Name = Convert.ToString(reader[Field("TileColor", "Name")]);
                        tileColor.WordID = Convert.ToUInt32(reader[Field("TileColor", "WordID")]);
                        // Rows with an empty name are skipped; Convert.ToString maps a DBNull name
                        // to an empty string, so null names are skipped too. WordID has no DBNull
                        // check and is converted before this test.
                        if (tileColor.Name != "") tileColors.Add(tileColor);

                    }
                }
                finally
                {
                    reader.Close();
                }
            }
            catch (OleDbException ex)
            {
                throw new TileDBException(ex);
            }
            finally
            {
                DecreaseLoadingCounter();
            }
            this.tileColors = tileColors;
        }

        #endregion


        #region Barcodes

        /// <summary>
        /// Returns the tile's barcode, or null when the connection cannot be opened, no row exists,
        /// or every matching Barcode is null. If several rows match, the last non-null one read
        /// wins because the loop keeps overwriting valueName.
        /// </summary>
        public string GetTileBarcode(uint tileID)
        {
            string valueName = null;
            try
            {
                if (TryOpenConnection(true) == false)  return valueName;
                DbCommand command = connection.CreateCommand();
                command.CommandText = "Select * FROM " + Table("TileBarcode") + "  WHERE " + TableDotField("TileBarcode.TileID") + " = " + tileID;
                DbDataReader reader = command.ExecuteReader();
                try
                {
                    while (reader.Read())
                    {
                        object value = reader[Field("TileBarcode", "Barcode")];
                        if (value != System.DBNull.Value)
                        {
                            valueName = Convert.ToString(value);
                        }
                    }
                }
                finally
                {
                    reader.Close();
                }
            }
            catch (OleDbException ex)
            {
                throw new TileDBException(ex);
            }
            finally
            {
                DecreaseLoadingCounter();
            }
            return valueName;

        }

        /// <summary>
        /// Builds a map from TileID to barcode over the whole TileBarcode table. Keys are boxed
        /// uint values; a null TileID becomes key 0 and a null Barcode an empty string.
        /// </summary>
        public Hashtable GetTileBarcodes()
        {
            Hashtable barcodes = new Hashtable();
            try
            {
                if (TryOpenConnection(true) == false)  return barcodes;
                DbCommand command = connection.CreateCommand();
                command.CommandText = "Select * FROM " + Table("TileBarcode");
                DbDataReader reader = command.ExecuteReader();
                try
                {
                    while (reader.Read())
                    {
                        object value = reader[Field("TileBarcode", "TileID")];
                        uint tileId = 0;
                        if (value != System.DBNull.Value)
                        {
                            tileId = Convert.ToUInt32(value);
                        }
                        value = reader[Field("TileBarcode", "Barcode")];
                        string barcode = string.Empty;
                        if (value != System.DBNull.Value)
                        {
                            barcode = Convert.ToString(value);
                        }
                        // The first row for a tile is added; a later row for the same tile
                        // replaces it only when its own barcode is empty. Rows (5, A) then (5, B)
                        // leave A, while rows (5, A) then (5, null) leave an empty string.
                        if (barcodes.ContainsKey(tileId))
                        {
                            if (string.IsNullOrEmpty(barcode))
                            {
                               barcodes[tileId] = barcode;
                            }
                        }
                        else
                        {
                            barcodes.Add(tileId, barcode);
                        }
                    }
                }
                finally
                {
                    reader.Close();
                }
            }
            catch (OleDbException ex)
            {
                throw new TileDBException(ex);
            }
            finally
            {
                DecreaseLoadingCounter();
            }
            return barcodes;

        }


        /// <summary>
        /// Same mapping and duplicate rule as the overload above, restricted to tiles of series
        /// belonging to brandID and returned as a typed dictionary.
        /// </summary>
        public Dictionary<uint, string> GetTileBarcodes(uint brandID)
        {
            Dictionary<uint, string> barcodes = new Dictionary<uint, string>();
            try
            {
                if (TryOpenConnection(true) == false)  return barcodes;
                DbCommand command = connection.CreateCommand();
                // Chained joins are parenthesised for Jet; tiles without a barcode row drop out
                // because every join is INNER.
                string sql = "SELECT " + Table("TileBarcode") + ".* FROM ((" + Table("Brand") +
                " INNER JOIN " + Table("Series") + " ON " + TableDotField("Brand.BrandID") + "=" + TableDotField("Series.BrandID") +
                ") INNER JOIN " + Table("Tile") + " ON " + TableDotField("Series.SeriesID") + "=" + TableDotField("Tile.SeriesID") +
                " )  INNER JOIN " + Table("TileBarcode") + " ON " + TableDotField("TileBarcode.TileID") + " = " + TableDotField("Tile.TileID") +
                " WHERE " + TableDotField("Brand.BrandID") + "=" + brandID;
                command.CommandText = sql;
                DbDataReader reader = command.ExecuteReader();
                try
                {
                    while (reader.Read())
                    {
                        object value = reader[Field("TileBarcode", "TileID")];
                        uint tileId = 0;
                        if (value != System.DBNull.Value)
                        {
                            tileId = Convert.ToUInt32(value);
                        }
                        value = reader[Field("TileBarcode", "Barcode")];
                        string barcode = string.Empty;
                        if (value != System.DBNull.Value)
                        {
                            barcode = Convert.ToString(value);
                        }
                        if (barcodes.ContainsKey(tileId))
                        {
                            if (string.IsNullOrEmpty(barcode))
                            {
                                barcodes[tileId] = barcode;
                            }
                        }
                        else
                        {
                            barcodes.Add(tileId, barcode);
                        }
                    }
                }
                finally
                {
                    reader.Close();
                }
            }
            catch (OleDbException ex)
            {
                throw new TileDBException(ex);
            }
            finally
            {
                DecreaseLoadingCounter();
            }
            return barcodes;

        }

        /// <summary>
        /// Inserts a new TileBarcode row. The inner catch handles every exception from building and
        /// running the INSERT, including OleDbException, and reports it through ErrorManager
        /// instead of throwing. The outer OleDbException handler therefore sees only errors from
        /// TryOpenConnection or CreateCommand.
        /// </summary>
        public void AppendTileBarcode(uint tileID, string barcode, int typeBarcode)
        {
            try
            {
                if (TryOpenConnection(true) == false)  return;
                DbCommand command = connection.CreateCommand();
                try
                {
                    string sql = "INSERT INTO " + Table("TileBarcode") + " (" + Field("TileBarcode", "TileID") + ","+
                        Field("TileBarcode", "TypeBarcode") + "," + Field("TileBarcode", "Barcode") + ") "+
                        "VALUES (" + tileID.ToString() + ", " + typeBarcode.ToString() + ", " + "'" + (barcode ?? string.Empty).Replace("'", "''") + "')";
                    command.CommandText = sql;
                    command.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    ErrorManager.Report("AppendTileBarcode(Datamodel.Tiles.Tile tile, string barcode, int typeBarcode)", "Cannot appent tile barcode", ex, "", true);
                }

            }
            catch (OleDbException ex)
            {
                throw new TileDBException(ex);
            }
            finally
            {
                DecreaseLoadingCounter();
            }
        }

        /// <summary>
        /// Sets the type and barcode on every TileBarcode row of the tile; when none exists nothing
        /// is written, since UPDATE does not insert. Errors are reported through ErrorManager as in
        /// AppendTileBarcode.
        /// </summary>
        public void UpdateTileBarcode(uint tileID, string barcode, int typeBarcode)
        {
            try
            {
                if (TryOpenConnection(true) == false)  return;

                DbCommand command = connection.CreateCommand();
                try
                {
                    string sql = "UPDATE " + Table("TileBarcode") + " SET " + Field("TileBarcode", "TypeBarcode") + " = " + typeBarcode.ToString()
                        + ", " + Field("TileBarcode", "Barcode") + " = '" + barcode.Replace("'", "''") + "'";
                    sql += " WHERE " + Field("TileBarcode", "TileID") + "=" + tileID;
                    command.CommandText = sql;
                    command.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    ErrorManager.Report("UpdateTileBarcode(uint tileID,  string barcode, int typeBarcode)", "Error updating the tile barcode", ex, "", true);
                }

            }
            catch (OleDbException ex)
            {
                throw new TileDBException(ex);
            }
            finally
            {
                DecreaseLoadingCounter();
            }
        }
        /// <summary>
        /// Finds the tile owning a barcode by joining Tile to TileBarcode and passing the query to
        /// GetTiles with false and 0. It returns null when GetTiles returns null or no tiles. If
        /// several tiles share the barcode, the first one in GetTiles' result is returned.
        /// </summary>
        public Priteza.Datamodel.Tiles.Tile GetTileByBarcode(string barcode)
        {

            string sql = "";
            sql = "SELECT " + Table("Tile") + ".*" +
                "  FROM " + Table("Tile") + " INNER JOIN " + Table("TileBarcode") + " ON " + TableDotField("Tile.TileID") + "=" + TableDotField("TileBarcode.TileID") +
                " WHERE " + TableDotField("TileBarcode.Barcode") + "= '" + (barcode ?? string.Empty).Replace("'", "''") + "'";

            TileDatamodel.TileCollection tiles = GetTiles(sql, false,0);

            if (tiles == null)
            {
                return null;
            }
            else
            {
                if (tiles.Count == 0)
                {
                    return null;
                }
                else
                {
                    return tiles[0];
                }
            }
        }


        #endregion


        #region TileSets functionality section


        /// <summary>
        /// Get the TileSet by its ID
        /// </summary>
        public TileDatamodel.TileSet GetTileSetByID(uint TilesetID)
        {
            // If no row matches, the freshly constructed TileSet is returned rather than null; if
            // any exception occurs while reading rows, null is returned. The result of
            // TryOpenConnection is not checked.
            try
            {
                Priteza.Datamodel.Tiles.TileSet tileSet = new Priteza.Datamodel.Tiles.TileSet();
                TryOpenConnection(true);
                DbCommand command = connection.CreateCommand();
                string sql = "SELECT * FROM " + Table("TileSet") + " WHERE " + Field("TileSet", "TileSetID")+"=" + TilesetID.ToString();
                command.CommandText = sql;
                DbDataReader reader = command.ExecuteReader();
                try
                {
                    try
                    {
                        // When several rows match, the last one read is kept.
                        while (reader.Read())
                        {
                            TileSet readSet = new Priteza.Datamodel.Tiles.TileSet();
                            object value = reader[Field("TileSet", "TileSetID")];
                            if (value != System.DBNull.Value)
                            {
                                readSet.TileSetID = Convert.ToUInt32(value);
                            }
                            value = reader[Field("TileSet", "Name")];
                            if (value != System.DBNull.Value)
                            {
                                readSet.Name = Convert.ToString(value);
                            }
                            value = reader[Field("TileSet", "BaseSize")];
                            if (value != System.DBNull.Value)
                            {
                                readSet.Size = Convert.ToSingle(value);
                            }
                            value = reader[Field("TileSet", "StyleID")];
                            if (value != System.DBNull.Value)
                            {
                                readSet.Style = Convert.ToUInt32(value);
                            }
                            value = reader[Field("TileSet", "Description")];
                            if (value != System.DBNull.Value)
                            {
                                readSet.Description = Convert.ToString(value);
                            }
                            value = reader[Field("TileSet", "SeriesID")];
                            if (value != System.DBNull.Value)
                            {
                                // MainSeries is resolved from the loaded Series collection, so
                                // series should be loaded before tile sets are read.
                                readSet.MainSeries = Series.GetByID(Convert.ToUInt32(value));
                            }
                            tileSet = readSet;
                        }
                    }
                    catch
                    {
                        tileSet = null;
                    }
                }
                finally
                {
                    reader.Close();
                }
                return tileSet;
            }
            catch (OleDbException ex)
            {
                throw new TileDBException(ex);
            }
            finally
            {
                DecreaseLoadingCounter();
            }
        }

        /// <summary>
        /// Get all the tilesets
        /// </summary>
        public TileDatamodel.TileSetCollection GetTileSets()
        {
            // Reads all tile sets through ExtractTileSets with true; this method itself does no
            // connection handling.
            string query = "SELECT * FROM " + Table("TileSet");

            return ExtractTileSets(query, true);
        }
        /// <summary>
        /// Get all the tilesets of tile t
        /// </summary>
        /// <param name="tile"></param>
        public TileDatamodel.TileSetCollection GetTileSets(Priteza.Datamodel.Tiles.Tile tile)
        {
            // Joins through TileSetToTileRef so only sets referencing tile.TileID are returned; a
            // tile in several sets yields all of them.
            string query = "SELECT " + Table("TileSet") + ".* FROM " +
                        Table("TileSet") + " INNER JOIN " + Table("TileSetToTileRef") +
                        " ON " + TableDotField("TileSet.TileSetID") + "=" + TableDotField("TileSetToTileRef.TileSetID") +
                        " WHERE " + TableDotField("TileSetToTileRef.TileID") + "=" + tile.TileID;
            return ExtractTileSets(query, true);
        }

        #endregion

    }
}
