/*
 * Maintains the tile catalogue database by deleting a brand's data in dependency order, syncing
 * tiles from an import table, clearing dominant-colour rows, reading and writing word,
 * tile-description and series-name translations, listing tables and columns, and reading the
 * structure version and system-data blob. The methods share the adapter's connection. Each call to
 * TryOpenConnection sits inside a try whose finally calls DecreaseLoadingCounter, and any early
 * return placed before that try skips both. VersionStructure decides which columns and features
 * are used: 2.0 adds TileStyleID, 2.1 enables dominant-colour deletes, 2.3 enables system data and
 * 2.4 adds DisplacementMap. OleDbException is mostly rethrown wrapped in TileDBException.
 */
namespace Priteza.Framework.DB.Tile
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Data.OleDb;
    using System.Globalization;
    using System.IO;
    using Priteza.Datamodel;
    using Priteza.Datamodel.Tiles;
    using Priteza.Framework.Diagnostics;

    public partial class TileMSAccessDBAdapter : DatabaseEncoder, ITileDBAdapter, IDBAdapter
    {
        /// <summary>
        /// Deletes the brand's tiles, its tile-set links and tile sets, its series and series
        /// groups, and optionally the brand row, then removes the matching entries from the
        /// in-memory Series, SeriesGroups and Brands collections. Only the tile, series and brand
        /// statements decide the result. It is false if any of them returned -1, which
        /// ExecuteNonQuery reports when a command fails. A 0, including the 0 returned when the
        /// connection does not open, still counts as success.
        /// </summary>
        public bool DeleteAllDataOfBrand(Brand brand, bool deleteBrandInfo)
        {
            // A null brand returns false before any SQL runs, so neither the database nor the
            // in-memory collections change.
            if (brand == null)
            {
                return false;
            }
            // A brand whose ID is 333 is refused: the attempt is reported through ErrorManager and
            // false is returned before anything is deleted.
            if (brand.BrandID == 333)
            {
                ErrorManager.Report("TileMSAccessDBAdapter::DeleteAllDataOfBrand",
                    "Try to delete data Of Brand Custom Brand !!!");
                return false;
            }
            // Tiles are found through Brand, Series and Tile joins. This statement must run while
            // the brand's Series rows still exist, because once they are deleted the join matches
            // nothing and the tiles would stay.
            string sql = "DELETE " + this.Table("Tile") + ".* FROM (" + this.Table("Brand") + " INNER JOIN " +
                         this.Table("Series") + " ON " + this.TableDotField("Brand.BrandID") + " = " +
                         this.TableDotField("Series.BrandID") + " )INNER JOIN " + this.Table("Tile") + " ON " +
                         this.TableDotField("Series.SeriesID") + " = " + this.TableDotField("Tile.SeriesID") +
                         " WHERE (((" + this.TableDotField("Brand.BrandID") + ")=" + brand.BrandID + "))";
            int tileResult = this.ExecuteNonQuery(sql);
            // Removes link rows only where TileSetID is below 500001. For example, a link for
            // TileSetID 500000 is deleted, while one for 500001 is kept even when its set belongs
            // to this brand.
            string query = "DELETE " + this.Table("TileSetToTileRef") + ".* FROM ((" + this.Table("Brand") +
                           " INNER JOIN " + this.Table("Series") + " ON " + this.TableDotField("Brand.BrandID") +
                           " = " + this.TableDotField("Series.BrandID") + " )INNER JOIN " + this.Table("TileSet") +
                           " ON " + this.TableDotField("Series.SeriesID") + " = " + this.TableDotField("TileSet.SeriesID") +
                           " )INNER JOIN " + this.Table("TileSetToTileRef") + " ON " +
                           this.TableDotField("TileSet.TileSetID") + " = " + this.TableDotField("TileSetToTileRef.TileSetID") +
                           " WHERE " + this.TableDotField("Brand.BrandID") + "=" + brand.BrandID + " AND " +
                           this.TableDotField("TileSetToTileRef.TileSetID") + " < 500001";
            this.ExecuteNonQuery(query);
            // Tile sets are deleted after their link rows and with the same bound, so any set kept
            // at 500001 or above still has its link rows.
            sql = "DELETE " + this.Table("TileSet") + ".* FROM (" + this.Table("Brand") + " INNER JOIN " +
                  this.Table("Series") + " ON " + this.TableDotField("Brand.BrandID") + " = " +
                  this.TableDotField("Series.BrandID") + " )INNER JOIN " + this.Table("TileSet") + " ON " +
                  this.TableDotField("Series.SeriesID") + " = " + this.TableDotField("TileSet.SeriesID") + " WHERE " +
                  this.TableDotField("Brand.BrandID") + " = " + brand.BrandID + " AND " +
                  this.TableDotField("TileSet.TileSetID") + " < 500001";
            this.ExecuteNonQuery(sql);
            // Series rows go only after every join through Series.BrandID above has run.
            sql = "DELETE * FROM " + this.Table("Series") + " WHERE " + this.TableDotField("Series.BrandID") + " = " +
                  brand.BrandID;
            int seriesResult = this.ExecuteNonQuery(sql);
            sql = "DELETE * FROM " + this.Table("SeriesGroup") + " WHERE " + this.TableDotField("SeriesGroup.BrandID") +
                  " = " + brand.BrandID;
            this.ExecuteNonQuery(sql);
            // Starts at 0 so that skipping the brand delete cannot turn the return value false.
            int brandResult = 0;
            if (deleteBrandInfo)
            {
                sql = "DELETE * FROM " + this.Table("Brand") + " WHERE " + this.TableDotField("Brand.BrandID") + " = " +
                      brand.BrandID;
                brandResult = this.ExecuteNonQuery(sql);
            }
            // Each entry's Value is cast with 'as'. Entries whose value is not a Series are
            // skipped rather than throwing.
            foreach (DictionaryEntry entry in new SeriesCollection(this.Series.GetSubset(brand)))
            {
                Series series = entry.Value as Series;
                if (series != null)
                {
                    this.Series?.Remove(series);
                }
            }
            // SeriesGroups is cast to List<SeriesGroup> to call Remove. If the collection is any
            // other type, the cast throws InvalidCastException.
            foreach (SeriesGroup group in this.SeriesGroups.GetSubsetByBrandID(brand.BrandID))
            {
                if (group != null)
                {
                    ((List<SeriesGroup>) this.SeriesGroups).Remove(group);
                }
            }
            // The cached brand is looked up by ID and that stored instance is removed, so the
            // result does not depend on the caller passing the same object that the collection
            // holds.
            if (deleteBrandInfo)
            {
                Brand storedBrand = this.Brands.GetByID(brand.BrandID);
                if (storedBrand != null)
                {
                    this.Brands.Remove(storedBrand);
                }
            }
            // Example: deleteBrandInfo false, tiles 12, series 3 gives 12, 3 and 0, none of them
            // -1, so the method returns true.
            return ((((tileResult != -1) && (seriesResult != -1)) && (brandResult != -1)));
        }

        /// <summary>
        /// Copies Modified, NewDate, DeletedDate, Price, PriceUnitID, PackingID, Thickness and
        /// JointSize from TileImport into Tile for each matching TileID. Tile rows without a match
        /// are left alone, and TileImport rows without a Tile are not inserted. The return value is
        /// the ExecuteNonQuery result: the rows affected, -1 when the command fails, or 0 when the
        /// connection does not open.
        /// </summary>
        public int UpdateTileTableFromImportTileTable()
        {
            string str = "UPDATE " + this.Table("Tile") + " INNER JOIN " + this.Table("TileImport") + " ON " +
                this.TableDotField("Tile.TileID") + " = " + this.TableDotField("TileImport.TileID") + " SET " +
                this.TableDotField("Tile.Modified") + " = " + this.TableDotField("TileImport.Modified") + ", " +
                this.TableDotField("Tile.NewDate") + " = " + this.TableDotField("TileImport.NewDate") + ", " +
                this.TableDotField("Tile.DeletedDate") + " = " + this.TableDotField("TileImport.DeletedDate") + ", " +
                this.TableDotField("Tile.Price") + " = " + this.TableDotField("TileImport.Price") + ", " +
                this.TableDotField("Tile.PriceUnitID") + " = " + this.TableDotField("TileImport.PriceUnitID") + ", " +
                this.TableDotField("Tile.PackingID") + " = " + this.TableDotField("TileImport.PackingID") + ", " +
                this.TableDotField("Tile.Thickness") + " = " + this.TableDotField("TileImport.Thickness") + ", " +
                this.TableDotField("Tile.JointSize") + " = " + this.TableDotField("TileImport.Jointsize");
            // TileStyleID is copied only when the structure is at least 2.0. A database at 1.0
            // gets the eight-column update.
            if (this.VersionStructure >= new System.Version(2, 0))
            {
                str = str + ", " + this.TableDotField("Tile.TileStyleID") + " = " +
                      this.TableDotField("TileImport.TileStyleID");
            }
            return this.ExecuteNonQuery(str);
        }

        /// <summary>
        /// Deletes every dominant-colour row for one tile. Unlike the brand variants below, it has
        /// no structure-version check.
        /// </summary>
        public void DeleteTileDominantColors(uint tileID)
        {
            try
            {
                // Returning here still passes through the finally block, so DecreaseLoadingCounter
                // runs even when the connection did not open.
                if (!this.TryOpenConnection(true))
                {
                    return;
                }
                DbCommand command = this.connection.CreateCommand();
                command.CommandText = "DELETE " + this.Table("TileDominantColors") + ".* FROM " +
                                      this.Table("TileDominantColors") + " WHERE " +
                                      this.TableDotField("TileDominantColors", "TileID") + " = " + tileID;
                command.ExecuteNonQuery();
            }
            catch (OleDbException exception)
            {
                throw new TileDBException(exception);
            }
            finally
            {
                this.DecreaseLoadingCounter();
            }
        }

        /// <summary>
        /// Deletes dominant-colour rows for tiles reachable through the Brand, Series and Tile
        /// joins, either for one brand or for every brand except that one. Structures below 2.1
        /// return before the try, so neither the connection nor the loading counter is touched.
        /// </summary>
        public void DeleteBrandTilesDominantColors(uint brandID, bool exceptBrand)
        {
            if (this.VersionStructure < new System.Version(2, 1))
            {
                return;
            }
            try
            {
                if (!this.TryOpenConnection(true))
                {
                    return;
                }
                DbCommand command = this.connection.CreateCommand();
                // exceptBrand picks the operator. For example, brandID 7 with exceptBrand true
                // gives "BrandID<>7", which clears the colours of every other brand's tiles and
                // keeps brand 7's.
                string comparison = !exceptBrand ? "=" : "<>";
                string sql = "DELETE " + this.Table("TileDominantColors") + ".* FROM ((" + this.Table("Brand") +
                              " INNER JOIN " + this.Table("Series") + " ON " + this.TableDotField("Brand.BrandID") +
                              " = " + this.TableDotField("Series.BrandID") + ")  INNER JOIN " + this.Table("Tile") +
                              " ON " + this.TableDotField("Series.SeriesID") + " = " +
                              this.TableDotField("Tile.SeriesID") + ")  INNER JOIN " + this.Table("TileDominantColors") +
                              " ON " + this.TableDotField("Tile.TileID") + " = " +
                              this.TableDotField("TileDominantColors.TileID") + " WHERE " +
                              this.TableDotField("Brand.BrandID") + comparison + brandID;
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
            catch (OleDbException exception)
            {
                throw new TileDBException(exception);
            }
            finally
            {
                this.DecreaseLoadingCounter();
            }
        }

        /// <summary>
        /// Builds the same statement as DeleteBrandTilesDominantColors(brandID, true), with the
        /// operator fixed to "&lt;&gt;", and follows the same 2.1 version gate.
        /// </summary>
        public void DeleteTilesDominantColorsExceptBrand(uint brandID)
        {
            if (this.VersionStructure < new System.Version(2, 1))
            {
                return;
            }
            try
            {
                if (!this.TryOpenConnection(true))
                {
                    return;
                }
                DbCommand command = this.connection.CreateCommand();
                string str = "DELETE " + this.Table("TileDominantColors") + ".* FROM ((" + this.Table("Brand") +
                             " INNER JOIN " + this.Table("Series") + " ON " + this.TableDotField("Brand.BrandID") +
                             " = " + this.TableDotField("Series.BrandID") + ")  INNER JOIN " + this.Table("Tile") +
                             " ON " + this.TableDotField("Series.SeriesID") + " = " + this.TableDotField("Tile.SeriesID") +
                             ")  INNER JOIN " + this.Table("TileDominantColors") + " ON " +
                             this.TableDotField("Tile.TileID") + " = " + this.TableDotField("TileDominantColors.TileID") +
                             " WHERE " + this.TableDotField("Brand.BrandID") + "<>" + brandID;
                command.CommandText = str;
                command.ExecuteNonQuery();
            }
            catch (OleDbException exception)
            {
                throw new TileDBException(exception);
            }
            finally
            {
                this.DecreaseLoadingCounter();
            }
        }

        /// <summary>
        /// Central runner used by the brand delete and the import sync. It returns 0 for null or
        /// blank text, 0 when the connection does not open, -1 when the command throws, and
        /// otherwise the affected row count.
        /// </summary>
        public int ExecuteNonQuery(string query)
        {
            int result = 0;
            // Null or whitespace-only text returns 0 before the try, so DecreaseLoadingCounter is
            // not called on this path.
            if (query == null)
            {
                return result;
            }
            if (query.Trim().Length == 0)
            {
                return result;
            }
            try
            {
                if (!this.TryOpenConnection(true))
                {
                    return 0;
                }
                DbCommand command = this.connection.CreateCommand();
                try
                {
                    command.CommandText = query;
                    result = command.ExecuteNonQuery();
                }
                catch (Exception exception)
                {
                    Console.WriteLine(exception.ToString());
                    result = -1;
                }
            }
            catch (OleDbException exception2)
            {
                throw new TileDBException(exception2);
            }
            finally
            {
                this.DecreaseLoadingCounter();
            }
            return result;
        }

        /// <summary>
        /// Reads every row of the Translation table into TileTranslation objects, in the order the
        /// reader returns them.
        /// </summary>
        public List<TileTranslation> GetTranstations()
        {
            List<TileTranslation> list = new List<TileTranslation>();
            try
            {
                this.TryOpenConnection(true);
                DbCommand command = this.connection.CreateCommand();
                command.CommandText = "SELECT * FROM [" + this.Table("Translation") + "]";
                DbDataReader reader = command.ExecuteReader();
                // Any exception while reading ends the loop silently. The rows read before it stay
                // in the list, which is still returned.
                try
                {
                    while (reader.Read())
                    {
                        TileTranslation item = new TileTranslation();
                        // Each column is checked against DBNull, so a null column leaves that
                        // property at the new object's default.
                        if (reader[this.Field("Translation", "WordID")] != DBNull.Value)
                        {
                            item.WortID = Convert.ToUInt32(reader[this.Field("Translation", "WordID")]);
                        }
                        if (reader[this.Field("Translation", "Translated")] != DBNull.Value)
                        {
                            item.Translated = Convert.ToString(reader[this.Field("Translation", "Translated")]);
                        }
                        if (reader[this.Field("Translation", "LanguageID")] != DBNull.Value)
                        {
                            item.LanguageID = Convert.ToUInt32(reader[this.Field("Translation", "LanguageID")]);
                        }
                        list.Add(item);
                    }
                }
                catch
                {
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }
            }
            catch (OleDbException exception2)
            {
                throw new TileDBException(exception2);
            }
            finally
            {
                this.DecreaseLoadingCounter();
            }
            return list;
        }

        /// <summary>
        /// Returns all tile-description translations for one brand. Columns are converted without
        /// DBNull checks. A conversion exception is not an OleDbException, so it passes out
        /// unwrapped after the reader is closed and the counter is decreased.
        /// </summary>
        public List<TileObjectTranslation> GetTileObjectTranstations(uint brandID)
        {
            List<TileObjectTranslation> list = new List<TileObjectTranslation>();
            try
            {
                this.TryOpenConnection(true);
                DbCommand command = this.connection.CreateCommand();
                command.CommandText = "SELECT * FROM [" + this.Table("TileTranslation") + "] WHERE " +
                                      this.Field("TileTranslation", "BrandID") + " = " + brandID;
                DbDataReader reader = command.ExecuteReader();
                try
                {
                    while (reader.Read())
                    {
                        TileObjectTranslation item = new TileObjectTranslation();
                        item.ID = Convert.ToUInt32(reader[this.Field("TileTranslation", "ID")]);
                        item.BrandID = Convert.ToUInt32(reader[this.Field("TileTranslation", "BrandID")]);
                        item.TileID = Convert.ToUInt32(reader[this.Field("TileTranslation", "TileID")]);
                        item.DescriptionTranslated =
                            Convert.ToString(reader[this.Field("TileTranslation", "DescriptionTranslated")]);
                        item.LanguageID = Convert.ToUInt32(reader[this.Field("TileTranslation", "LanguageID")]);
                        list.Add(item);
                    }
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }
            }
            catch (OleDbException exception2)
            {
                throw new TileDBException(exception2);
            }
            finally
            {
                this.DecreaseLoadingCounter();
            }
            return list;
        }

        /// <summary>
        /// Looks up the description translation for one brand, tile and language. The result is
        /// null when no row matches. If several rows match, each overwrites the last, so the final
        /// row read wins.
        /// </summary>
        public TileObjectTranslation GetTileObjectTranstation(uint brandID, uint tileID, uint languageID)
        {
            TileObjectTranslation translation = null;
            try
            {
                this.TryOpenConnection(true);
                DbCommand command = this.connection.CreateCommand();
                command.CommandText = "SELECT * FROM [" + this.Table("TileTranslation") + "] WHERE " +
                                      this.Field("TileTranslation", "BrandID") + " = " + brandID + " AND " +
                                      this.Field("TileTranslation", "TileID") + " = " + tileID + " AND " +
                                      this.Field("TileTranslation", "LanguageID") + " = " + languageID;
                DbDataReader reader = command.ExecuteReader();
                try
                {
                    while (reader.Read())
                    {
                        translation = new TileObjectTranslation();
                        translation.ID = Convert.ToUInt32(reader[this.Field("TileTranslation", "ID")]);
                        translation.BrandID = Convert.ToUInt32(reader[this.Field("TileTranslation", "BrandID")]);
                        translation.TileID = Convert.ToUInt32(reader[this.Field("TileTranslation", "TileID")]);
                        translation.DescriptionTranslated =
                            Convert.ToString(reader[this.Field("TileTranslation", "DescriptionTranslated")]);
                        translation.LanguageID = Convert.ToUInt32(reader[this.Field("TileTranslation", "LanguageID")]);
                    }
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }
            }
            catch (OleDbException exception2)
            {
                throw new TileDBException(exception2);
            }
            finally
            {
                this.DecreaseLoadingCounter();
            }
            return translation;
        }

        /// <summary>
        /// Rewrites only DescriptionTranslated on the row whose ID equals translation.ID. The text
        /// goes through the single '?' parameter, and a null description is stored as an empty
        /// string.
        /// </summary>
        public void UpdateTileObjectTranstation(TileObjectTranslation translation)
        {
            try
            {
                this.TryOpenConnection(true);
                DbCommand command = this.connection.CreateCommand();
                command.CommandText = "UPDATE " + this.Table("TileTranslation") + " SET " +
                                      this.Field("TileTranslation", "DescriptionTranslated") + " = ? WHERE " +
                                      this.Field("TileTranslation", "ID") + "=" + translation.ID;
                AddTextParameter(command, translation.DescriptionTranslated);
                command.ExecuteNonQuery();
            }
            catch (OleDbException exception)
            {
                throw new TileDBException(exception);
            }
            finally
            {
                this.DecreaseLoadingCounter();
            }
        }

        /// <summary>
        /// Inserts a description translation with BrandID, TileID, text and LanguageID. The ID
        /// column is not supplied. Failures while running the insert are reported through
        /// ErrorManager and not thrown, so the caller gets no signal that the row is missing.
        /// </summary>
        public void AppendTileObjectTranstation(TileObjectTranslation translation)
        {
            try
            {
                if (!this.TryOpenConnection(true))
                {
                    return;
                }
                DbCommand command = this.connection.CreateCommand();
                try
                {
                    string str = "INSERT INTO " + this.Table("TileTranslation") + " (" + this.Field("TileTranslation", "BrandID") + "," +
                                 this.Field("TileTranslation", "TileID") + "," + this.Field("TileTranslation", "DescriptionTranslated") + "," +
                                 this.Field("TileTranslation", "LanguageID") + ") VALUES (" + translation.BrandID + ", " + translation.TileID + ", ?, " +
                                 translation.LanguageID + ")";
                    command.CommandText = str;
                    AddTextParameter(command, translation.DescriptionTranslated);
                    command.ExecuteNonQuery();
                }
                catch (Exception exception)
                {
                    ErrorManager.Report("AppendTileObjectTranstation(TileObjectTranslation translation)", exception);
                }
            }
            catch (OleDbException exception2)
            {
                throw new TileDBException(exception2);
            }
            finally
            {
                this.DecreaseLoadingCounter();
            }
        }

        /// <summary>
        /// Returns all series-name translations for one brand, converted without DBNull checks in
        /// the same way as the tile-description list.
        /// </summary>
        public List<TileSeriesTranslation> GetTileSeriesTranstations(uint brandID)
        {
            List<TileSeriesTranslation> list = new List<TileSeriesTranslation>();
            try
            {
                this.TryOpenConnection(true);
                DbCommand command = this.connection.CreateCommand();
                command.CommandText = "SELECT * FROM [" + this.Table("SeriesTranslation") + "] WHERE " +
                                      this.Field("SeriesTranslation", "BrandID") + " = " + brandID;
                DbDataReader reader = command.ExecuteReader();
                try
                {
                    while (reader.Read())
                    {
                        TileSeriesTranslation item = new TileSeriesTranslation();
                        item.ID = Convert.ToUInt32(reader[this.Field("SeriesTranslation", "ID")]);
                        item.BrandID = Convert.ToUInt32(reader[this.Field("SeriesTranslation", "BrandID")]);
                        item.SeriesID = Convert.ToUInt32(reader[this.Field("SeriesTranslation", "SeriesID")]);
                        item.NameTranslated =
                            Convert.ToString(reader[this.Field("SeriesTranslation", "NameTranslated")]);
                        item.LanguageID = Convert.ToUInt32(reader[this.Field("SeriesTranslation", "LanguageID")]);
                        list.Add(item);
                    }
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }
            }
            catch (OleDbException exception2)
            {
                throw new TileDBException(exception2);
            }
            finally
            {
                this.DecreaseLoadingCounter();
            }
            return list;
        }

        /// <summary>
        /// Looks up the name translation for one brand, series and language. The result is null
        /// when nothing matches, and the last row read wins when several match.
        /// </summary>
        public TileSeriesTranslation GetTileSeriesTranstation(uint brandID, uint seriesID, uint languageID)
        {
            TileSeriesTranslation translation = null;
            try
            {
                this.TryOpenConnection(true);
                DbCommand command = this.connection.CreateCommand();
                command.CommandText = "SELECT * FROM [" + this.Table("SeriesTranslation") + "] WHERE " +
                                      this.Field("SeriesTranslation", "BrandID") + " = " + brandID + " AND " +
                                      this.Field("SeriesTranslation", "SeriesID") + " = " + seriesID + " AND " +
                                      this.Field("SeriesTranslation", "LanguageID") + " = " + languageID;
                DbDataReader reader = command.ExecuteReader();
                try
                {
                    while (reader.Read())
                    {
                        translation = new TileSeriesTranslation();
                        translation.ID = Convert.ToUInt32(reader[this.Field("SeriesTranslation", "ID")]);
                        translation.BrandID = Convert.ToUInt32(reader[this.Field("SeriesTranslation", "BrandID")]);
                        translation.SeriesID = Convert.ToUInt32(reader[this.Field("SeriesTranslation", "SeriesID")]);
                        translation.NameTranslated =
                            Convert.ToString(reader[this.Field("SeriesTranslation", "NameTranslated")]);
                        translation.LanguageID = Convert.ToUInt32(reader[this.Field("SeriesTranslation", "LanguageID")]);
                    }
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }
            }
            catch (OleDbException exception2)
            {
                throw new TileDBException(exception2);
            }
            finally
            {
                this.DecreaseLoadingCounter();
            }
            return translation;
        }

        /// <summary>
        /// Rewrites only NameTranslated on the row whose ID equals translation.ID, passing the text
        /// as a parameter in which null becomes an empty string.
        /// </summary>
        public void UpdateTileSeriesTranstation(TileSeriesTranslation translation)
        {
            try
            {
                this.TryOpenConnection(true);
                DbCommand command = this.connection.CreateCommand();
                command.CommandText = "UPDATE " + this.Table("SeriesTranslation") + " SET " +
                                      this.Field("SeriesTranslation", "NameTranslated") + " = ? WHERE " +
                                      this.Field("SeriesTranslation", "ID") + "=" + translation.ID;
                AddTextParameter(command, translation.NameTranslated);
                command.ExecuteNonQuery();
            }
            catch (OleDbException exception)
            {
                throw new TileDBException(exception);
            }
            finally
            {
                this.DecreaseLoadingCounter();
            }
        }

        /// <summary>
        /// Looks up a word translation by WordID and LanguageID. The result is null when absent,
        /// and the last row wins when duplicates exist.
        /// </summary>
        public TileTranslation GetTranstation(uint wordID, uint languageID)
        {
            TileTranslation translation = null;
            try
            {
                this.TryOpenConnection(true);
                DbCommand command = this.connection.CreateCommand();
                command.CommandText = "SELECT * FROM [" + this.Table("translation") + "] WHERE " +
                                      this.Field("translation", "WordID") + " = " + wordID + " AND " +
                                      this.Field("translation", "LanguageID") + " = " + languageID;
                DbDataReader reader = command.ExecuteReader();
                try
                {
                    while (reader.Read())
                    {
                        translation = new TileTranslation();
                        translation.WortID = Convert.ToUInt32(reader[this.Field("translation", "WordID")]);
                        translation.Translated = Convert.ToString(reader[this.Field("translation", "Translated")]);
                        translation.LanguageID = Convert.ToUInt32(reader[this.Field("translation", "LanguageID")]);
                    }
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }
            }
            catch (OleDbException exception2)
            {
                throw new TileDBException(exception2);
            }
            finally
            {
                this.DecreaseLoadingCounter();
            }
            return translation;
        }

        /// <summary>
        /// Keys the update on the WordID and LanguageID pair rather than on a row ID, so every row
        /// sharing that pair gets the new text.
        /// </summary>
        public void UpdateTranstation(TileTranslation translation)
        {
            try
            {
                this.TryOpenConnection(true);
                DbCommand command = this.connection.CreateCommand();
                command.CommandText = "UPDATE [" + this.Table("translation") + "] SET " +
                                      this.Field("translation", "Translated") + " = ? WHERE " +
                                      this.Field("translation", "WordID") + "=" + translation.WortID +
                                      " AND " + this.Field("translation", "LanguageID") + "=" + translation.LanguageID;
                AddTextParameter(command, translation.Translated);
                command.ExecuteNonQuery();
            }
            catch (OleDbException exception)
            {
                throw new TileDBException(exception);
            }
            finally
            {
                this.DecreaseLoadingCounter();
            }
        }

        /// <summary>
        /// Inserts a series-name translation. Unlike the tile-description append, there is no inner
        /// catch, so an OleDbException from the insert reaches the caller as TileDBException.
        /// </summary>
        public void AppendTileSeriesTranstation(TileSeriesTranslation translation)
        {
            try
            {
                if (!this.TryOpenConnection(true))
                {
                    return;
                }
                DbCommand command = this.connection.CreateCommand();
                string str = "INSERT INTO " + this.Table("SeriesTranslation") + " (" + this.Field("SeriesTranslation", "BrandID") + "," + this.Field("SeriesTranslation", "SeriesID") +
                             "," + this.Field("SeriesTranslation", "NameTranslated") + "," + this.Field("SeriesTranslation", "LanguageID") + ") VALUES (" +
                             translation.BrandID + ", " + translation.SeriesID + ", ?, " + translation.LanguageID + ")";
                command.CommandText = str;
                AddTextParameter(command, translation.NameTranslated);
                command.ExecuteNonQuery();
            }
            catch (OleDbException exception)
            {
                throw new TileDBException(exception);
            }
            finally
            {
                this.DecreaseLoadingCounter();
            }
        }

        /// <summary>
        /// Caches the table list in tempRestoreDirectories on the first call. When tables() returns
        /// null because the connection did not open, the cache stays null and the next call
        /// retries. Tables created after the first successful call are not seen.
        /// GetVersionStructure relies on this list.
        /// </summary>
        public List<string> GetTables()
        {
            if (this.tempRestoreDirectories == null)
            {
                this.tempRestoreDirectories = this.tables();
            }
            return this.tempRestoreDirectories;
        }

        /// <summary>
        /// Collects TABLE_NAME from every row of the connection's "tables" schema collection. It
        /// returns null when the connection does not open and an empty list when the schema has no
        /// rows.
        /// </summary>
        private List<string> tables()
        {
            List<string> list = new List<string>();
            try
            {
                if (!this.TryOpenConnection(true))
                {
                    return null;
                }
                DataRowCollection rows = this.connection.GetSchema("tables").Rows;
                foreach (DataRow row in rows)
                {
                    if (this.UseCoding)
                    {
                        list.Add(row["TABLE_NAME"].ToString());
                    }
                    else
                    {
                        list.Add(row["TABLE_NAME"].ToString());
                    }
                }
            }
            catch (OleDbException exception)
            {
                throw new TileDBException(exception);
            }
            finally
            {
                this.DecreaseLoadingCounter();
            }
            return list;
        }

        /// <summary>
        /// Caches column lists in realTables, keyed by the name as passed in. Each entry has the
        /// form "PhysicalTable.Column", with the physical name taken from Table(table). On a cache
        /// miss with a null connection it returns null and caches nothing. An unknown table caches
        /// an empty list, so later calls do not query the schema again.
        /// </summary>
        public List<string> GetTableColumns(string table, DbConnection connection)
        {
            List<string> list;
            if (!this.realTables.TryGetValue(table, out list))
            {
                list = new List<string>();
                if (connection == null)
                {
                    return null;
                }
                foreach (DataRow row in
                    connection.GetSchema("columns").Select("TABLE_NAME = '" + this.Table(table) + "'"))
                {
                    list.Add(this.Table(table) + "." + row["COLUMN_NAME"].ToString());
                }
                this.realTables.Add(table, list);
            }
            return list;
        }

        /// <summary>
        /// Opens the adapter's own connection and delegates to the overload above. The connection
        /// is opened and the counter decreased even when the cache already holds the list.
        /// </summary>
        public List<string> GetTableColumns(string table)
        {
            List<string> columns = new List<string>();
            try
            {
                if (!this.TryOpenConnection(true))
                {
                    return null;
                }
                columns = this.GetTableColumns(table, this.connection);
            }
            catch (OleDbException exception)
            {
                throw new TileDBException(exception);
            }
            finally
            {
                this.DecreaseLoadingCounter();
            }
            return columns;
        }

        /// <summary>
        /// Counts tiles in the same series that refer to the texture, and is true when the count is
        /// non-zero. tile and tile.Series must not be null. With skipThis, the tile itself is left
        /// out so that only other references count.
        /// </summary>
        public bool HasTextureRefence(string textureName, Tile tile, bool skipThis = true)
        {
            string escapedName = EscapeSqlText(textureName);
            string query = "SELECT Count(*) as CountResult FROM " + this.Table("Tile") + " WHERE " +
                           this.Field("Tile", "SeriesID") + "=" + tile.Series.SeriesID;
            if (skipThis)
            {
                query = query + " AND " + this.Field("Tile", "TileID") + " <> " + tile.TileID.ToString();
            }
            // FileName is compared with the name without its extension, while the map columns are
            // compared with the full name. For example, "oak.jpg" matches FileName 'oak' or
            // DiffuseMap 'oak.jpg'. The opening parenthesis groups all the OR terms so that the
            // series and TileID filters apply to each of them.
            query += " AND (" + this.Field("Tile", "FileName") + " = '" + EscapeSqlText(Path.GetFileNameWithoutExtension(textureName)) +
                     "'  OR " +
                     this.Field("Tile", "DiffuseMap") + " = '" + escapedName + "'  OR " +
                     this.Field("Tile", "ReflectionMap") + " = '" + escapedName + "'  OR " +
                     this.Field("Tile", "GlossinessMap") + " = '" + escapedName + "' ";
            // DisplacementMap is only queried from structure 2.4 on.
            if (this.VersionStructure >= new Version(2, 4))
            {
                query += " OR " + this.Field("Tile", "DisplacementMap") + " = '" + escapedName + "' ";
            }
            query += " OR " + this.Field("Tile", "BumpMap") + " = '" + escapedName + "' ) ";
            return (this.GetCountQuery(query) != 0);
        }

        /// <summary>
        /// Returns 1.0 when no DBInfo table is listed. Otherwise it parses VersionStructure from
        /// the first DBInfo row, so "2.3" gives version 2.3.
        /// </summary>
        public Version GetVersionStructure()
        {
            Version version = new Version(1, 0);
            if (!this.GetTables().Contains(this.Table("DBInfo")))
            {
                return version;
            }
            try
            {
                this.TryOpenConnection(true);
                DbCommand command = this.connection.CreateCommand();
                command.CommandText = "SELECT * FROM " + this.Table("DBInfo");
                using (DbDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        version =
                            Version.Parse(Convert.ToString(reader[this.Field("DBInfo", "VersionStructure")]));
                        break;
                    }
                }
            }
            catch (OleDbException)
            {
            }
            finally
            {
                this.DecreaseLoadingCounter();
            }
            return version;
        }

        /// <summary>
        /// Returns the SystemData blob from the first DBInfo row. The result is null for structures
        /// below 2.3, when the table has no rows, when the column is DBNull, or when an
        /// OleDbException occurs.
        /// </summary>
        public byte[] GetSystemData()
        {
            byte[] dst = null;
            if (this.VersionStructure < new Version(2, 3))
            {
                return null;
            }
            try
            {
                this.TryOpenConnection(true);
                DbCommand command = this.connection.CreateCommand();
                command.CommandText = "SELECT * FROM " + this.Table("DBInfo");
                using (DbDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        object systemData = reader[this.Field("DBInfo", "SystemData")];
                        if (systemData == DBNull.Value)
                        {
                            break;
                        }
                        dst = (byte[]) systemData;
                        break;
                    }
                }
            }
            catch (OleDbException)
            {
            }
            finally
            {
                this.DecreaseLoadingCounter();
            }
            return dst;
        }

        /// <summary>
        /// Writes the blob into SystemData on every DBInfo row, since the update has no WHERE
        /// clause. Structures below 2.3 return before the try.
        /// </summary>
        public void UpdateSystemData(byte[] bytes)
        {
            if (this.VersionStructure < new Version(2, 3))
            {
                return;
            }
            try
            {
                if (!this.TryOpenConnection(true))
                {
                    return;
                }
                DbCommand command = this.connection.CreateCommand();
                // Any exception from building or running the update, including the
                // NullReferenceException a null bytes array causes at bytes.Length, is caught by
                // the empty catch below, so the caller gets no signal.
                try
                {
                    OleDbParameter parameter = new OleDbParameter("@SystemData", OleDbType.VarBinary, bytes.Length);
                    parameter.Value = bytes;
                    command.Parameters.Add(parameter);
                    command.CommandText = "UPDATE " + this.Table("DBInfo") + " SET " + this.Field("DBInfo", "SystemData") +
                                          " = " + parameter;
                    command.ExecuteNonQuery();
                }
                catch
                {
                }
            }
            catch (OleDbException exception)
            {
                throw new TileDBException(exception);
            }
            finally
            {
                this.DecreaseLoadingCounter();
            }
        }

        /// <summary>
        /// Replaces the adapter's references to the fourteen collections it is given. The arguments
        /// are stored as passed with no null checks, so a null argument clears that collection
        /// reference.
        /// </summary>
        public void SetStaticData(LanguageCollection languages, MaterialCollection materials,
            TileTypeCollection tileTypes, DestinationCollection destinations, InfoCollection infos, SeriesCollection series, FormatCollection formats,
            TileColorCollection tileColors, PriceUnitCollection priceUnits, PriceGroupCollection priceGroups,
            PackingCollection packings, UsageAreaCollection usageAreas, Profile3DCollection profiles3D,
            BrandCollection brands)
        {
            this.languages = languages;
            this.materials = materials;
            this.tileTypes = tileTypes;
            this.destinations = destinations;
            this.infos = infos;
            this.series = series;
            this.formats = formats;
            this.tileColors = tileColors;
            this.priceUnits = priceUnits;
            this.priceGroups = priceGroups;
            this.packings = packings;
            this.usageAreas = usageAreas;
            this.profiles = profiles3D;
            this.brands = brands;
        }

        /// <summary>
        /// Formats a date with the invariant culture, giving the pattern "MM/dd/yyyy HH:mm:ss".
        /// When the current culture is th-TH it returns that culture's short date instead, which
        /// has no time part.
        /// </summary>
        private string FormatDate(DateTime date)
        {
            string formatted = Convert.ToString(date, CultureInfo.InvariantCulture);
            if (CultureInfo.CurrentCulture.Name == "th-TH")
            {
                formatted = date.ToShortDateString();
            }
            return formatted;
        }

        /// <summary>
        /// Appends one string parameter to the command. OleDb matches '?' placeholders by position,
        /// and each caller in this file has exactly one '?' and adds one parameter. Null is stored
        /// as an empty string.
        /// </summary>
        private static void AddTextParameter(DbCommand command, string value)
        {
            DbParameter parameter = command.CreateParameter();
            parameter.DbType = DbType.String;
            parameter.Value = value ?? string.Empty;
            command.Parameters.Add(parameter);
        }
    }
}
