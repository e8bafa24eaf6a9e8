/*
 * Targets a Microsoft SQL Server tiles database by inheriting TileMSAccessDBAdapter and overriding
 * only the boolean literal text, connection creation, connection closing, the loading flag and the
 * translation routine. CreateConnection wraps the path in a SqlConnection and reads the schema
 * version. TranslateDBInternal later uses that version to decide whether series and tile texts are
 * translated as well. TranslateDBInternal rewrites display names in place from the translation
 * tables for one language and then rereads the static tables.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using Priteza.Framework.Diagnostics;
using System.Xml.Serialization;
using System.Data.OleDb;

using Type = System.Type;
using Priteza.Framework.Settings;

namespace Priteza.Framework.DB.Tile
{
    /// <summary>
    /// Database adapter for brand (tiles) microsoft sql database.
    /// </summary>
    public class TileSQLDBAdapter : TileMSAccessDBAdapter
    {
        /// <summary>
        /// SQL Server compares boolean columns with quoted 'True'/'False' literals. The base class
        /// uses isTrue/isFalse when it builds query text.
        /// </summary>
        public TileSQLDBAdapter()
        {
            isTrue = "'True'";
            isFalse = "'False'";
        }

        /// <summary>
        /// Empty override: the base close is not run, so the SqlConnection keeps whatever state it
        /// had after each operation.
        /// </summary>
        public override void CloseConnection()
        {
        }

        /// <summary>
        /// Reports 1 on every read and discards any assigned value, so this adapter never shows
        /// LoadingIsRunning as 0.
        /// </summary>
        public override int LoadingIsRunning
        {
            get => 1;
            set { }
        }

		public override void CreateConnection(string path, bool useResourcePooling = true)
		{
			// The path argument is used as the SqlConnection connection string; the connection is
			// created here but not opened.
			connection = new SqlConnection(path);
		    // The schema version is read once per CreateConnection and kept in VersionStructure,
		    // which gates the version-4 steps in TranslateDBInternal.
		    VersionStructure = GetVersionStructure();
        }

		protected override void TranslateDBInternal(Datamodel.Tiles.Language language)
        {
            try
            {

                // Opens the connection before any command is built; an OleDbException from here
                // reaches the outer catch and becomes a TileDBException.
                TryOpenConnection(true);
                
                // One command and one @LanguageID parameter are reused for every UPDATE below;
                // only CommandText changes between executions.
                DbCommand command = connection.CreateCommand();

                try
                {
                    DbParameter languageParameter = command.CreateParameter();
                    languageParameter.ParameterName = "@LanguageID";
                    languageParameter.Value = language.LanguageID;
                    command.Parameters.Add(languageParameter);

                    // SQL Server UPDATE ... FROM join: each Destination row whose WordID matches a
                    // Translation row for the language gets that row's Translated text as its
                    // Name, and rows without a match keep their Name. The same pattern repeats for
                    // Material, PriceUnit, Style, TileColor, TileType and UsageArea.
                    command.CommandText = "UPDATE " + Table("Destination") + " SET " + TableDotField("Destination.Name") +
                    "=" + TableDotField("Translation.Translated") +
                    " FROM [" + Table("Translation") + "], " +
                    Table("Destination") + " WHERE " + TableDotField("Destination.WordID") + "=" + TableDotField("Translation.WordID") + 
                    " AND " + TableDotField("Translation.LanguageID") + " = @LanguageID";
                    
                    command.ExecuteNonQuery();

                    command.CommandText = "UPDATE " + Table("Material") + " SET " + TableDotField("Material.Name") +
                    "=" + TableDotField("Translation.Translated") +
                    " FROM [" + Table("Translation") + "], " +
                    Table("Material") + " WHERE " + TableDotField("Material.WordID") + "=" +
                    TableDotField("Translation.WordID") + " AND " + TableDotField("Translation.LanguageID") + " = @LanguageID";

                    command.ExecuteNonQuery();

                    command.CommandText = "UPDATE " + Table("PriceUnit") + " SET " + TableDotField("PriceUnit.Name") +
                    "=" + TableDotField("Translation.Translated") +
                    " FROM [" + Table("Translation") + "], " +
                    Table("PriceUnit") + " WHERE " + TableDotField("PriceUnit.WordID") + "=" + 
                    TableDotField("Translation.WordID") + " AND " + TableDotField("Translation.LanguageID") + " = @LanguageID";

                    command.ExecuteNonQuery();

                    command.CommandText = "UPDATE " + Table("Style") + " SET " + TableDotField("Style.Name") +
                    "=" + TableDotField("Translation.Translated") +
                    " FROM [" + Table("Translation") + "], " +
                    Table("Style") + " WHERE " + TableDotField("Style.WordID") + "=" + 
                    TableDotField("Translation.WordID") + " AND " + TableDotField("Translation.LanguageID") + " = @LanguageID";

                    command.ExecuteNonQuery();

                    command.CommandText = "UPDATE " + Table("TileColor") + " SET " + TableDotField("TileColor.Name") +
                    "=" + TableDotField("Translation.Translated") +
                    " FROM [" + Table("Translation") + "], " +
                    Table("TileColor") + " WHERE " + TableDotField("TileColor.WordID") + "=" +
                    TableDotField("Translation.WordID") + " AND " + TableDotField("Translation.LanguageID") + " = @LanguageID";

                    command.ExecuteNonQuery();

                    command.CommandText = "UPDATE " + Table("TileType") + " SET " + TableDotField("TileType.Name") +
                    "=" + TableDotField("Translation.Translated") +
                    " FROM [" + Table("Translation") + "], " + Table("TileType") + " WHERE " +
                    TableDotField("TileType.WordID") + "=" + TableDotField("Translation.WordID") + 
                    " AND " + TableDotField("Translation.LanguageID") + " = @LanguageID";

                    command.ExecuteNonQuery();

                    command.CommandText = "UPDATE " + Table("UsageArea") + " SET " + TableDotField("UsageArea.Name") +
                    "=" + TableDotField("Translation.Translated") + 
                    " FROM [" + Table("Translation") + "], " +
                    Table("UsageArea") + " WHERE " + TableDotField("UsageArea.WordID") + "=" + 
                    TableDotField("Translation.WordID") + " AND " + TableDotField("Translation.LanguageID") + 
                    " = @LanguageID";

                    command.ExecuteNonQuery();

                    // Series and tile texts are translated only when the schema version is 4.0 or
                    // higher: a database reporting 3.9 stops after UsageArea, while one reporting
                    // 4.0 or 4.1 runs both statements.
                    if (VersionStructure >= new Version(4, 0))
                    {
                        // Series are matched by SeriesID rather than WordID, and tiles below by
                        // TileID, using the per-object translation tables.
                        command.CommandText = "UPDATE " + Table("Series") + " SET " + TableDotField("Series.Name") +
                        "=" + TableDotField("SeriesTranslation.NameTranslated") +
                        " FROM [" + Table("SeriesTranslation") + "], " +
                        Table("Series") + " WHERE " + TableDotField("Series.SeriesID") + "=" + 
                        TableDotField("SeriesTranslation.SeriesID") + " AND " + TableDotField("SeriesTranslation.LanguageID") + " = @LanguageID";
                        
                        command.ExecuteNonQuery();

                        command.CommandText = "UPDATE " + Table("Tile") + " SET " + TableDotField("Tile.Description") +
                        "=" + TableDotField("TileTranslation.DescriptionTranslated") +
                        " FROM [" + Table("TileTranslation") + "], " +
                        Table("Tile") + " WHERE " + TableDotField("Tile.TileID") + "=" +
                        TableDotField("TileTranslation.TileID") + " AND " + TableDotField("TileTranslation.LanguageID") + " = @LanguageID";

                        command.ExecuteNonQuery();
                    }
                }
                catch (Exception e)
                {
                    // Any failure inside the command block is reported and not rethrown;
                    // statements already executed stay applied, later ones are skipped, and the
                    // method still goes on to ReadStaticTables.
                    ErrorManager.Report("TranslateDB(Language language)", "Error translating tiles database", e);
                }
            }
            catch (OleDbException oleEx)
            {
                throw new TileDBException(oleEx);
            }
            finally
            {
                // Runs on every exit path, including when a TileDBException is thrown.
                DecreaseLoadingCounter();
            }

            // Runs only when no exception left the try block, so a TileDBException skips the
            // reread.
            ReadStaticTables();
        }
    }
}
