/*
 * Upgrades the structure of an Access tile database one version at a time, from 3.6 through 4.0,
 * and changes the database password. Each conversion method follows the same steps. It opens the
 * shared connection with TryOpenConnection(true) and runs its ALTER, CREATE or UPDATE statements
 * on one command. It then writes its own version text into DBInfo.VersionStructure and sets the
 * VersionStructure property to match. The connection is closed in a finally block. An
 * OleDbException from any statement comes back as a TileDBException, and the version row is then
 * left unchanged. Each step expects the structure left by the step before it.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.OleDb;
using System.Linq;

namespace Priteza.Framework.DB.Tile
{
    public partial class TileMSAccessDBAdapter : DatabaseEncoder,  ITileDBAdapter
    {
        /// <summary>
        /// The structure version the last step in this file produces; it equals the version that
        /// ConvertDBStructureToVersion_4_0 writes.
        /// </summary>
        public static readonly Version SupportedVersionStructure = new Version(4, 0);

        /// <summary>
        /// Adds OriginalTileID and OriginalTileBrandName to both Tile and TileImport, skipping a
        /// pair whose column already exists, so this step can run again without failing on those
        /// columns.
        /// </summary>
        private bool ConvertDBStructureToVersion_3_6()
        {
            TryOpenConnection(true);
            try
            {
                DbCommand command = connection.CreateCommand();

                //ceva informatii suplimentare despre tile

                List<string> columns = GetTableColumns("Tile", connection);
                string q = string.Empty;

                // Only the Tile table's columns are checked. When a column is already in Tile,
                // TileImport is not altered either, so the two tables are expected to gain these
                // columns together.
                if (!columns.Contains(GetField("Tile", "OriginalTileID")))
                {
                    q = "ALTER TABLE " + Table("Tile") + " ADD " +
                           Field("Tile", "OriginalTileID") + " VarChar(255) ";
                    command.CommandText = q;
                    command.ExecuteNonQuery();

                    q = "ALTER TABLE " + Table("TileImport") + " ADD " +
                           Field("TileImport", "OriginalTileID") + " VarChar(255) ";
                    command.CommandText = q;
                    command.ExecuteNonQuery();
                }

                if (!columns.Contains(GetField("Tile", "OriginalTileBrandName")))
                {
                    q = "ALTER TABLE " + Table("Tile") + " ADD " +
                           Field("Tile", "OriginalTileBrandName") + " VarChar(255) ";
                    command.CommandText = q;
                    command.ExecuteNonQuery();

                    q = "ALTER TABLE " + Table("TileImport") + " ADD " +
                           Field("TileImport", "OriginalTileBrandName") + " VarChar(255) ";
                    command.CommandText = q;
                    command.ExecuteNonQuery();
                }

                //update structure version

                command.CommandText = "UPDATE " + Table("DBInfo") + " SET " +
                        Field("DBInfo", "VersionStructure") + " = '" + "3.6" + "'";
                // The version row is updated only after every ALTER above has succeeded. If one
                // throws, control jumps to the catch and the stored version keeps its old value.
                command.ExecuteNonQuery();
                // The in-memory version is set after the database row, so the two agree whenever
                // the method returns normally.
                VersionStructure = new Version(3, 6);
            }
            catch (OleDbException ex)
            {
                // The OleDbException is passed on inside a TileDBException, so callers see a
                // single exception type for database failures.
                throw new TileDBException(ex);
            }
            finally
            {
                // The connection is closed on success and on failure alike, which is why each step
                // opens its own connection at the start.
                CloseConnection();
            }
            // True is the only return value; a failure reaches the caller only as an exception.
            return true;
        }

        /// <summary>
        /// Creates an index on TileDominantColors.TileID. There is no existence check, so running
        /// this against a database that already has the index throws, and the version is then not
        /// written.
        /// </summary>
        private bool ConvertDBStructureToVersion_3_7()
        {
            TryOpenConnection(true);
            try
            {
                DbCommand command = connection.CreateCommand();

                string tableName = Table("TileDominantColors");
                string fieldName =  Field("TileDominantColors", "TileID");

                // The index name joins the strings returned by Table and Field; for a table string
                // T and field string F it is Ind_T_F.
                string indexName = "Ind_" + tableName + "_" + fieldName;
                command.CommandText = "CREATE INDEX " + indexName + " " +
                           "ON " + tableName + "(" + fieldName + ")";
                command.ExecuteNonQuery();

                //update structure version

                command.CommandText = "UPDATE " + Table("DBInfo") + " SET " +
                        Field("DBInfo", "VersionStructure") + " = '" + "3.7" + "'";
                command.ExecuteNonQuery();
                VersionStructure = new Version(3, 7);
            }
            catch (OleDbException ex)
            {
                throw new TileDBException(ex);
            }
            finally
            {
                CloseConnection();
            }
            return true;
        }

        /// <summary>
        /// Rewrites one deleted-date value to another. With updateDatabaseVersion false, only that
        /// data update runs, and DBInfo and VersionStructure are left untouched.
        /// </summary>
        public bool ConvertDBStructureToVersion_3_8(bool updateDatabaseVersion = true)
        {
            TryOpenConnection(true);
            try
            {
                DbCommand command = connection.CreateCommand();

                //this is just a fix, set old integration deleted date value to Tile.INTEGRATION_DELETED_DATE
                command.CommandText = "UPDATE " + Table("Tile") + " " +
                       "SET " + Field("Tile", "DeletedDate") + " = #" + FormatDate(Datamodel.Tiles.Tile.INTEGRATION_DELETED_DATE) + "# " +
                       "WHERE  " + Field("Tile", "DeletedDate") + " = #" + FormatDate(Datamodel.Tiles.Tile.PROBLEM_DELETED_DATE_2025) + "#";
                // Only rows whose DeletedDate equals PROBLEM_DELETED_DATE_2025 are changed. Both
                // dates go through FormatDate and are wrapped in # as Access date literals.
                command.ExecuteNonQuery();

                if (updateDatabaseVersion)
                {
                    //update structure version
                    command.CommandText = "UPDATE " + Table("DBInfo") + " SET " +
                            Field("DBInfo", "VersionStructure") + " = '" + "3.8" + "'";
                    command.ExecuteNonQuery();
                    VersionStructure = new Version(3, 8);
                }
            }
            catch (OleDbException ex)
            {
                throw new TileDBException(ex);
            }
            finally
            {
                CloseConnection();
            }
            return true;
        }

        /// <summary>
        /// Adds AmbientOcclusionMap to Tile and TileImport with no column check, so a second run
        /// fails at the first ALTER.
        /// </summary>
        private bool ConvertDBStructureToVersion_3_9()
        {
            TryOpenConnection(true);
            try
            {
                DbCommand command = connection.CreateCommand();

                //ambient occlusion map column

                string q = "ALTER TABLE " + Table("Tile") + " ADD " +
                        Field("Tile", "AmbientOcclusionMap") + " VarChar(255) ";
                command.CommandText = q;
                command.ExecuteNonQuery();

                q = "ALTER TABLE " + Table("TileImport") + " ADD " +
                        Field("TileImport", "AmbientOcclusionMap") + " VarChar(255) ";
                command.CommandText = q;
                command.ExecuteNonQuery();

                //update structure version

                command.CommandText = "UPDATE " + Table("DBInfo") + " SET " +
                        Field("DBInfo", "VersionStructure") + " = '" + "3.9" + "'";
                command.ExecuteNonQuery();
                VersionStructure = new Version(3, 9);
            }
            catch (OleDbException ex)
            {
                throw new TileDBException(ex);
            }
            finally
            {
                CloseConnection();
            }
            return true;
        }

        /// <summary>
        /// Creates the TileTranslation and SeriesTranslation tables. Each has an autoincrement ID
        /// key, a required BrandID and owner ID, translated text of up to 255 characters, and a
        /// LanguageID.
        /// </summary>
        private bool ConvertDBStructureToVersion_4_0()
        {
            TryOpenConnection(true);
            try
            {
                DbCommand command = connection.CreateCommand();

                //Tile Translation table
                string q = "CREATE TABLE " + Table("TileTranslation") + " ( " +
                            Field("TileTranslation", "ID") + " AUTOINCREMENT PRIMARY KEY, " +
                            Field("TileTranslation", "BrandID") + " INTEGER NOT NULL, " +
                            Field("TileTranslation", "TileID") + " INTEGER NOT NULL, " +
                            Field("TileTranslation", "DescriptionTranslated") + " VarChar(255), " +
                            Field("TileTranslation", "LanguageID") + " Number" +
                            " ) ";
                command.CommandText = q;
                command.ExecuteNonQuery();

                //Series Translation table
                q = "CREATE TABLE " + Table("SeriesTranslation") + " ( " +
                            Field("SeriesTranslation", "ID") + " AUTOINCREMENT PRIMARY KEY, " +
                            Field("SeriesTranslation", "BrandID") + " INTEGER NOT NULL, " +
                            Field("SeriesTranslation", "SeriesID") + " INTEGER NOT NULL, " +
                            Field("SeriesTranslation", "NameTranslated") + " VarChar(255), " +
                            Field("SeriesTranslation", "LanguageID") + " Number" +
                            " ) ";
                command.CommandText = q;
                // If either table already exists, CREATE TABLE throws. When the second CREATE
                // fails, the first table stays created while the stored version keeps its old
                // value.
                command.ExecuteNonQuery();

                //update structure version
                command.CommandText = "UPDATE " + Table("DBInfo") + " SET " +
                        Field("DBInfo", "VersionStructure") + " = '" + "4.0" + "'";
                command.ExecuteNonQuery();
                VersionStructure = new Version(4, 0);
            }
            catch (OleDbException ex)
            {
                throw new TileDBException(ex);
            }
            finally
            {
                CloseConnection();
            }
            return true;
        }

        /// <summary>
        /// Unlike the conversion steps, this neither opens nor closes the connection, so the caller
        /// manages it. Access expects the new password first and the old one second, which is the
        /// order of the format arguments.
        /// </summary>
        public bool SetPassword(string oldPassword, string newPassword)
        {
            try
            {
                DbCommand command = connection.CreateCommand();
                string q = string.Format("ALTER DATABASE PASSWORD [{0}] [{1}]", newPassword, oldPassword);
                command.CommandText = q;
                command.ExecuteNonQuery();
            }
            catch (OleDbException ex)
            {
                throw new TileDBException(ex);
            }
            return true;
        }

    }
}
