/*
 * Upgrades the schema of an Access tile database one structure version at a time, from the version
 * it records up to the newest. ConvertDBStructureToLastVersion compares the in-memory
 * VersionStructure with each target version in ascending order and calls the matching step. Each
 * step opens the connection, runs its DDL and data statements through one reused DbCommand, writes
 * the new version text into DBInfo and then raises VersionStructure, so the next comparison sees
 * the previous step's result. Most steps rethrow OleDb failures as TileDBException. The top-level
 * method reports any exception and returns false instead of passing it on.
 */
#region "Using directives"
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
#endregion

namespace Priteza.Framework.DB.Tile
{
    public partial class TileMSAccessDBAdapter : DatabaseEncoder, ITileDBAdapter, IDBAdapter
    {
        #region "Methods"
        #region "Preset methods"
        // ******************************************************************
        //	Conversion to last structure version
        //
        // ******************************************************************
        public Boolean ConvertDBStructureToLastVersion()
        {
            // Stays false unless every needed step runs without throwing; it becomes true only
            // after the last version check has passed.
            Boolean retVal = false;

            try
            {
                // Each check reads VersionStructure afresh, and each step raises it on success, so
                // the checks form a chain. Example: a database at 2.5 skips the first six checks,
                // then runs 2.6, 2.7 and every later step in turn up to 4.0. Keep the blocks in
                // ascending order, because later steps rely on objects that earlier ones create,
                // such as DBInfo, which 2.0 creates and every later step updates.
                if (VersionStructure < new Version(2, 0))
                    ConvertDBStructureToVersion_2_0();

                if (VersionStructure < new Version(2, 1))
                    ConvertDBStructureToVersion_2_1();

                if (VersionStructure < new Version(2, 2))
                    ConvertDBStructureToVersion_2_2();

                if (VersionStructure < new Version(2, 3))
                    ConvertDBStructureToVersion_2_3();

                if (VersionStructure < new Version(2, 4))
                    ConvertDBStructureToVersion_2_4();

                if (VersionStructure < new Version(2, 5))
                    ConvertDBStructureToVersion_2_5();

                if (VersionStructure < new Version(2, 6))
                    ConvertDBStructureToVersion_2_6();

                if (VersionStructure < new Version(2, 7))
                    ConvertDBStructureToVersion_2_7();

                if (VersionStructure < new Version(2, 8))
                    ConvertDBStructureToVersion_2_8();

                if (VersionStructure < new Version(2, 9))
                    ConvertDBStructureToVersion_2_9();

                if (VersionStructure < new Version(3, 0))
                    ConvertDBStructureToVersion_3_0();

                // There is no 3.1 step. A database at 3.0, or at any version from 3.0 up to below
                // 3.2, goes straight to ConvertDBStructureToVersion_3_2, which leaves
                // VersionStructure at 3.2.
                if (VersionStructure < new Version(3, 2))
                    ConvertDBStructureToVersion_3_2();

                if (VersionStructure < new Version(3, 3))
                    ConvertDBStructureToVersion_3_3();

                if (VersionStructure < new Version(3, 4))
                    ConvertDBStructureToVersion_3_4();

                if (VersionStructure < new Version(3, 5))
                    ConvertDBStructureToVersion_3_5();

                if (VersionStructure < new Version(3, 6))
                    ConvertDBStructureToVersion_3_6();

                if (VersionStructure < new Version(3, 7))
                    ConvertDBStructureToVersion_3_7();

                // This is the only step called with an argument, and the value is fixed to true on
                // this path.
                if (VersionStructure < new Version(3, 8))
                    this.ConvertDBStructureToVersion_3_8(true) ;

                if (VersionStructure < new Version(3, 9))
                    ConvertDBStructureToVersion_3_9();

                if (VersionStructure < new Version(4, 0))
                    ConvertDBStructureToVersion_4_0();

                // Reached only when no step threw. Steps that absorb their own OleDb errors, such
                // as 2.7 and 2.9, still let the chain get here.
                retVal = true;
            }
            catch (Exception ex)
            {
                // Any exception from a step is reported here and turned into a false result. That
                // covers a TileDBException wrapping an OleDb error, an unwrapped exception, and a
                // failure while filling the palette after the 2.1 changes.
                Priteza.Framework.Diagnostics.ErrorManager.Report("TileMSAccessAdapter::ConvertDBStructureToLastVersion()", ex);
                // Steps finished before the failure are not rolled back. Their schema changes and
                // DBInfo text stay in the file, and VersionStructure keeps the last version
                // reached, so a later call resumes the chain at the step that failed.
                return (false);
            }
            finally
            {
                // Cleared in finally, so the reset happens after success, after the false return
                // from the catch, and on every other way out of the method.
                this.tempRestoreDirectories = null;
            }

            return (retVal);
        }

        #endregion

        #region "Database conversion methods"
        //version 1.0 (only "Tile" and "TileImport" Table)
        //version 2.0 (new TileStyle structure with original attributes "Tile" and "TileImport" Table)
        //version 2.1 (new PritezaPalette and TileDominantColors structure with VariationMaterials attribute "Tile")
        //version 2.2 (added in TileImport the attribute VariationMaterials)
        //version 2.3 (added in DBInfo the attribute SystemData, added in Tile/TileImport Table the attribute MaterialTemplateID)
        //version 2.4 (added in Tile/TileImport Table the attribute DisplacementMap, NumberOfVariations, UpdateMapsNeeded)
        //version 2.5 (added in Tile/TileImport Table the attribute ChamferTypeID, ChamferHeight)
        //version 2.6 (added in Tile/TileImport Table the attribute NormalMap)
        //version 2.7 (added 'Edge' as type for new three dimensional tiles on OSF Server)
        //version 2.8 (added attributes EAN, BumpFactor, Glossiness, DisplacementFactor, PricePerBox in Tile/TileImport Table)
        //version 2.9 (added 'Box' as price unit on OSF Server)
        //version 3.0 (added 'Mosaic' as type for new mosaic tiles on OSF Server)
        //version 3.2 (added 'Ceiling' as destination for new ceiling tiles)
        //version 3.3 (added attributes QualityTypeID, ApplicationAreaID in Tile/TileImport Table)
        //version 3.4 (added attribute DeepLink in Tile/TileImport Table)
        //version 3.5 (added attribute TileOrientation in Tile/TileImport Table)
        //version 3.6 (Creation of all needed auxiliary tables and fields in order to save in the exactly the same was
        //              than XML-Format DataFormat )
        // ******************************************************************
        //	Changes from version 1.0 to version 2.0
        //      - added Table "TileStyle" including addition of neccessary fields and data
        //      - added Style to Tile Table
        //      - added styles to each tile as default 15001
        //      - replaced old textField materials by static image fields of same semantic and
        //        new image fields "TileImport" with same extension
        //      - update version
        //
        // ******************************************************************
        private bool ConvertDBStructureToVersion_2_0()
        {
            // Called before the try. If opening throws, no DecreaseLoadingCounter call follows.
            // Once it succeeds, the finally block pairs it with exactly one DecreaseLoadingCounter
            // call, whether the step completes or throws.
            TryOpenConnection(true);

            try
            {
                // One command object is reused for every statement of the step, and only
                // CommandText changes between executions. No transaction is attached, so each
                // statement takes effect on its own, and a failure midway leaves the earlier
                // statements applied.
                DbCommand dbCommand = connection.CreateCommand();

                // DBInfo stores the structure version as text, with an AUTOINCREMENT id so the
                // version row needs no explicit key. This CREATE fails if DBInfo already exists,
                // so the step is only meant for databases below 2.0.
                String szSql = "Create Table " + Table("DBInfo")
                                                + " ( " + Field("DBInfo", "DBInfoID")
                                                + "  AUTOINCREMENT, " + Field("DBInfo", "VersionStructure")
                                                + " VarChar )";

                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                // TileStyle declares no primary key. Every id comes from the explicit values in
                // the inserts that follow.
                szSql = "Create Table " + Table("TileStyle") + " ( " + Field("TileStyle", "TileStyleID")
                                                               + "  Number, " + Field("TileStyle", "Name")
                                                               + " VarChar, " + Field("TileStyle", "Description")
                                                               + " VarChar, " + Field("TileStyle", "WordID")
                                                               + " Number )";

                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                // The four seasonal styles get fixed ids 1 to 4 with a name and a WordID each;
                // their Description column is not set.
                dbCommand.CommandText = "INSERT INTO " + Table("TileStyle") + "(" + Field("TileStyle", "TileStyleID") + "," + Field("TileStyle", "Name") + "," + Field("TileStyle", "WordID")
                                                       + ") VALUES (1, 'Summer', 371) ";
                dbCommand.ExecuteNonQuery();

                dbCommand.CommandText = "INSERT INTO " + Table("TileStyle") + "(" + Field("TileStyle", "TileStyleID") + "," + Field("TileStyle", "Name") + "," + Field("TileStyle", "WordID")
                                                       + ") VALUES (2, 'Autumn', 372) ";
                dbCommand.ExecuteNonQuery();

                dbCommand.CommandText = "INSERT INTO " + Table("TileStyle") + "(" + Field("TileStyle", "TileStyleID") + "," + Field("TileStyle", "Name") + "," + Field("TileStyle", "WordID")
                                                       + ") VALUES (3, 'Winter', 373) ";
                dbCommand.ExecuteNonQuery();

                dbCommand.CommandText = "INSERT INTO " + Table("TileStyle") + "(" + Field("TileStyle", "TileStyleID") + "," + Field("TileStyle", "Name") + "," + Field("TileStyle", "WordID")
                                                       + ") VALUES (4, 'Spring', 374) ";
                dbCommand.ExecuteNonQuery();

                // Style 15001 is inserted with only its id, so its Name, Description and WordID
                // are not set. Nothing in this step assigns it to existing tiles.
                dbCommand.CommandText = "INSERT INTO " + Table("TileStyle") + "(" + Field("TileStyle", "TileStyleID") + ") VALUES (15001) ";
                dbCommand.ExecuteNonQuery();

                // The same set of columns is added to Tile here and then to TileImport further
                // down, so the two tables keep matching layouts. The types are VarChar(255) for
                // the map columns, Image for the binary material data, Number and Double for the
                // chamfer and thickness values, and YESNO for the geometry flag.
                szSql = "ALTER TABLE " + Table("Tile") + " ADD " + Field("Tile", "TileStyleID") + " Number ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                szSql = "ALTER TABLE " + Table("Tile") + " ADD " + Field("Tile", "DiffuseMap") + " VarChar(255) ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                szSql = "ALTER TABLE " + Table("Tile") + " ADD " + Field("Tile", "ReflectionMap") + " VarChar(255) ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                szSql = "ALTER TABLE " + Table("Tile") + " ADD " + Field("Tile", "GlossinessMap") + " VarChar(255) ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                szSql = "ALTER TABLE " + Table("Tile") + " ADD " + Field("Tile", "TransparencyMap") + " VarChar(255) ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                szSql = "ALTER TABLE " + Table("Tile") + " ADD " + Field("Tile", "BumpMap") + " VarChar(255) ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                // MaterialData is an Image column, which Access treats as binary data rather than
                // text.
                szSql = "ALTER TABLE " + Table("Tile") + " ADD " + Field("Tile", "MaterialData") + " Image ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                szSql = "ALTER TABLE " + Table("Tile") + " ADD " + Field("Tile", "ChamferEdgeSegments") + " Number ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                szSql = "ALTER TABLE " + Table("Tile") + " ADD " + Field("Tile", "ChamferAmount") + " Double ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                szSql = "ALTER TABLE " + Table("Tile") + " ADD " + Field("Tile", "Thickness2") + " Double ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                // HasGeometry is YESNO, the Access Boolean type. Existing rows receive no explicit
                // value from this step.
                szSql = "ALTER TABLE " + Table("Tile") + " ADD " + Field("Tile", "HasGeometry") + " YESNO ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                // Mirrors the Tile additions above, in the same order and with the same types. Any
                // code that reads both tables with one column layout depends on this match.
                szSql = "ALTER TABLE " + Table("TileImport") + " ADD " + Field("TileImport", "TileStyleID") + " Number ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                szSql = "ALTER TABLE " + Table("TileImport") + " ADD " + Field("TileImport", "DiffuseMap") + " VarChar(255) ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                szSql = "ALTER TABLE " + Table("TileImport") + " ADD " + Field("TileImport", "ReflectionMap") + " VarChar(255)  ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                szSql = "ALTER TABLE " + Table("TileImport") + " ADD " + Field("TileImport", "GlossinessMap") + " VarChar(255)  ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                szSql = "ALTER TABLE " + Table("TileImport") + " ADD " + Field("TileImport", "TransparencyMap") + " VarChar(255)  ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                szSql = "ALTER TABLE " + Table("TileImport") + " ADD " + Field("TileImport", "BumpMap") + " VarChar(255)  ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                szSql = "ALTER TABLE " + Table("TileImport") + " ADD " + Field("TileImport", "MaterialData") + " Image ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                szSql = "ALTER TABLE " + Table("TileImport") + " ADD " + Field("TileImport", "ChamferEdgeSegments") + " Number ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                szSql = "ALTER TABLE " + Table("TileImport") + " ADD " + Field("TileImport", "ChamferAmount") + " Double ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                szSql = "ALTER TABLE " + Table("TileImport") + " ADD " + Field("TileImport", "Thickness2") + " Double ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                szSql = "ALTER TABLE " + Table("TileImport") + " ADD " + Field("TileImport", "HasGeometry") + " YESNO ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                // DBInfo is created empty above, so this insert creates its version row. Every
                // later step changes the version with an UPDATE that has no WHERE clause, which
                // writes every row of the table.
                dbCommand.CommandText = "INSERT INTO " + Table("DBInfo") + "(" + Field("DBInfo", "VersionStructure") + ") VALUES ('2.0') ";
                dbCommand.ExecuteNonQuery();

                // Raised only after every statement has run. If an OleDb error occurs, this line
                // is skipped and the exception is rethrown wrapped, so the caller's chain stops
                // below 2.0.
                VersionStructure = new Version(2, 0);
            }
            catch (System.Data.OleDb.OleDbException ex)
            {
                // Only OleDbException is wrapped. Any other exception leaves the step as it is and
                // reaches the catch in ConvertDBStructureToLastVersion.
                throw new TileDBException(ex);
            }
            finally
            {
                DecreaseLoadingCounter();
            }

            // The step never returns false. Failure shows only as an exception, and the caller
            // does not use the return value.
            return (true);
        }
        // ******************************************************************
        //	Changes from version 2.0 to version 2.1
        //      - added Table "PritezaPalette" and "TileDominantColors" including addition of neccessary fields and data
        //      - added VariationMaterials image for the material variation view
        //      - update version
        //
        // ******************************************************************
        private bool ConvertDBStructureToVersion_2_1()
        {
            // Opens the connection like every step, paired with the DecreaseLoadingCounter call in
            // the finally block below.
            TryOpenConnection(true);

            try
            {
                DbCommand dbCommand = connection.CreateCommand();

                // PaletteID is declared INTEGER PRIMARY KEY rather than AUTOINCREMENT, so every
                // row inserted into PritezaPalette must supply its own distinct id.
                String szSql = "Create table " + Table("PritezaPalette")
                                                + " ( " + Field("PritezaPalette", "PaletteID")
                                                + " INTEGER PRIMARY KEY, " + Field("PritezaPalette", "ColorRgb")
                                                + " INTEGER NOT NULL )";

                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                // Nothing in this step fills TileDominantColors. Its TileID and PritezaPaletteID
                // columns hold the ids of a tile and a palette colour, but no foreign keys are
                // declared for them.
                szSql = "Create table " + Table("TileDominantColors")
                                                + " ( " + Field("TileDominantColors", "ID")
                                                + " AUTOINCREMENT PRIMARY KEY, " + Field("TileDominantColors", "TileID")
                                                + " INTEGER NOT NULL, " + Field("TileDominantColors", "ColorRgb")
                                                + " INTEGER NOT NULL, " + Field("TileDominantColors", "ColorWeight")
                                                + " SINGLE NOT NULL, " + Field("TileDominantColors", "PritezaPaletteID")
                                                + " INTEGER NOT NULL " + " )";

                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                // Only Tile receives VariationMaterials here. TileImport gets the column in the
                // 2.2 step.
                szSql = "ALTER TABLE " + Table("Tile") + " ADD " + Field("Tile", "VariationMaterials") + " Image ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                // From this step on, the version is changed with an UPDATE, which relies on the
                // DBInfo row inserted by the 2.0 step.
                dbCommand.CommandText = "UPDATE " + Table("DBInfo") + " SET " + Field("DBInfo", "VersionStructure") + " = '2.1'";
                dbCommand.ExecuteNonQuery();

                // Set before the palette is filled below. If filling fails, both DBInfo and memory
                // already say 2.1, so a later run does not repeat this step or the fill.
                VersionStructure = new Version(2, 1);
            }
            catch (System.Data.OleDb.OleDbException ex)
            {
                // Converting the OleDb error here means the palette loop below is skipped entirely
                // when the schema part fails.
                throw new TileDBException(ex);
            }
            finally
            {
                // Runs before the palette loop, so the colour inserts below happen after this
                // step's counter decrease and outside its OleDb wrapping.
                DecreaseLoadingCounter();
            }

            //put settet Tiles into db and save Palette
            Priteza.Framework.Util.PictureColorProcessing.PritezaPaletteIntegrator pritezaPaletteIntegrator = new Priteza.Framework.Util.PictureColorProcessing.PritezaPaletteIntegrator();
            // Each colour returned by the integrator's GetPalette is written through
            // AppendPaletteColor. An exception here is not converted to TileDBException; it goes
            // straight to ConvertDBStructureToLastVersion, which reports it and returns false.
            foreach (Priteza.Datamodel.Tiles.PaletteColor nextColor in pritezaPaletteIntegrator.GetPalette())
            {
                AppendPaletteColor(nextColor);
            }

            return (true);
        }
        // ******************************************************************
        //	Changes from version 2.1 to version 2.2
        //      - added VariationMaterials image for the material variation view
        //      - update version
        //
        // ******************************************************************
        private bool ConvertDBStructureToVersion_2_2()
        {
            // Opens the connection before the try, paired with the DecreaseLoadingCounter call in
            // finally.
            TryOpenConnection(true);
            //db inconsistent: old DBs already containing the attribute VariationMaterials in TableImport, so updating these would lead to the exception 'attribute already present'
            try
            {
                DbCommand dbCommand = connection.CreateCommand();

                // Uses the one-argument GetTableColumns overload, and its names are matched
                // against the table-qualified form from TableDotField, not the plain GetField form
                // that later steps compare with.
                List<String> tmpTableColumns = GetTableColumns("TileImport");
                bool containsField = false;
                foreach (String nextTableColumn in tmpTableColumns)
                {
                    // Both sides are lowercased with the invariant culture, so a column stored in
                    // a different case still counts as present. The loop stops at the first match.
                    if (nextTableColumn.ToLowerInvariant() == TableDotField("TileImport", "VariationMaterials").ToLowerInvariant())
                    {
                        containsField = true;
                        break;
                    }
                }

                String szSql = "";
                // When the column exists, it is dropped and then re-added, so any values it held
                // in TileImport are discarded. When it does not exist, only the add runs. Either
                // way, TileImport ends with one VariationMaterials column of type Image.
                if (containsField)
                {
                    //remove unused Field if already existing
                    szSql = "ALTER TABLE " + Table("TileImport") + " DROP COLUMN " + Field("TileImport", "VariationMaterials");
                    dbCommand.CommandText = szSql;
                    dbCommand.ExecuteNonQuery();
                }
                //add attribute properly
                szSql = "ALTER TABLE " + Table("TileImport") + " ADD " + Field("TileImport", "VariationMaterials") + " Image ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                dbCommand.CommandText = "UPDATE " + Table("DBInfo") + " SET " + Field("DBInfo", "VersionStructure") + " = '2.2'";
                dbCommand.ExecuteNonQuery();

                // Reached only if the drop, the add and the DBInfo update all succeeded.
                VersionStructure = new Version(2, 2);
            }
            catch (System.Data.OleDb.OleDbException ex)
            {
                throw new TileDBException(ex);
            }
            finally
            {
                DecreaseLoadingCounter();
            }

            return (true);
        }
        // ******************************************************************
        //	Changes from version 2.2 to version 2.3
        //      - added attribute SystemData for the material system data in the database (catalogFilePath)
        //      - added MaterialTemplateID attribute to select a Priteza ModelShaderFramework material template
        //      - update version
        //
        // ******************************************************************
        private bool ConvertDBStructureToVersion_2_3()
        {
            TryOpenConnection(true);

            try
            {
                DbCommand dbCommand = connection.CreateCommand();

                // SystemData is added to DBInfo itself as an Image column, so the single info row
                // can carry binary data beside the version text.
                String szSql = "ALTER TABLE " + Table("DBInfo") + " ADD " + Field("DBInfo", "SystemData") + " Image ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                // MaterialTemplateID is added to Tile and TileImport as INTEGER without a default,
                // so existing rows get no value.
                szSql = "ALTER TABLE " + Table("Tile") + " ADD " + Field("Tile", "MaterialTemplateID") + " INTEGER ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                szSql = "ALTER TABLE " + Table("TileImport") + " ADD " + Field("TileImport", "MaterialTemplateID") + " INTEGER ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                // This step does not check for existing columns, unlike 2.8 and later. Running it
                // on a database that already has any of these columns raises an OleDb error, which
                // is rethrown as TileDBException and stops the chain.
                dbCommand.CommandText = "UPDATE " + Table("DBInfo") + " SET " + Field("DBInfo", "VersionStructure") + " = '2.3'";
                dbCommand.ExecuteNonQuery();

                VersionStructure = new Version(2, 3);
            }
            catch (System.Data.OleDb.OleDbException ex)
            {
                throw new TileDBException(ex);
            }
            finally
            {
                DecreaseLoadingCounter();
            }

            return (true);
        }
        #region ConvertDBStructureToVersion_2_4
        // ******************************************************************
        //	Changes from version 2.3 to version 2.4
        //      - added attribute DisplacementMap for the displacement material map in the database
        //      - added attribute NumberOfVariations to store the actual count of material variations of a tile
        //      - added attribute UpdateMapsNeeded to store the flag if material maps need be updated for a specific tile
        //      - update version
        //
        // ******************************************************************
        #endregion
        private bool ConvertDBStructureToVersion_2_4()
        {
            TryOpenConnection(true);

            try
            {
                DbCommand dbCommand = connection.CreateCommand();

                // Each attribute is added to Tile and then to TileImport before the next
                // attribute, keeping both tables in step. None of them is checked for existence
                // first.
                String szSql = "ALTER TABLE " + Table("Tile") + " ADD " + Field("Tile", "DisplacementMap") + " VarChar(255) ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                szSql = "ALTER TABLE " + Table("TileImport") + " ADD " + Field("TileImport", "DisplacementMap") + " VarChar(255) ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                // NumberOfVariations is a plain INTEGER. The step fills in no count for existing
                // rows.
                szSql = "ALTER TABLE " + Table("Tile") + " ADD " + Field("Tile", "NumberOfVariations") + " INTEGER ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                szSql = "ALTER TABLE " + Table("TileImport") + " ADD " + Field("TileImport", "NumberOfVariations") + " INTEGER ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                // UpdateMapsNeeded is a YESNO (Boolean) column, and the step sets no value for
                // existing rows.
                szSql = "ALTER TABLE " + Table("Tile") + " ADD " + Field("Tile", "UpdateMapsNeeded") + " YESNO ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                szSql = "ALTER TABLE " + Table("TileImport") + " ADD " + Field("TileImport", "UpdateMapsNeeded") + " YESNO ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                dbCommand.CommandText = "UPDATE " + Table("DBInfo") + " SET " + Field("DBInfo", "VersionStructure") + " = '2.4'";
                dbCommand.ExecuteNonQuery();

                // Set only after all six column additions and the DBInfo update have succeeded.
                VersionStructure = new Version(2, 4);
            }
            catch (System.Data.OleDb.OleDbException ex)
            {
                throw new TileDBException(ex);
            }
            finally
            {
                DecreaseLoadingCounter();
            }

            return (true);
        }
        #region ConvertDBStructureToVersion_2_5
        // ******************************************************************
        //	Changes from version 2.4 to version 2.5
        //      - added attribute ChamferTypeID to select the chamfer type (DIN, HIDACON)
        //      - added attribute ChamferHeight to set the chamfer height
        //      - update version
        //
        // ******************************************************************
        #endregion
        private bool ConvertDBStructureToVersion_2_5()
        {
            TryOpenConnection(true);

            try
            {
                DbCommand dbCommand = connection.CreateCommand();

                // ChamferHeight is stored as SINGLE, a single-precision float, while the chamfer
                // and thickness columns from 2.0 are Double.
                String szSql = "ALTER TABLE " + Table("Tile") + " ADD " + Field("Tile", "ChamferHeight") + " SINGLE ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                szSql = "ALTER TABLE " + Table("TileImport") + " ADD " + Field("TileImport", "ChamferHeight") + " SINGLE ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                // ChamferTypeID is an INTEGER added without a default, so existing tiles carry no
                // chamfer type until one is written.
                szSql = "ALTER TABLE " + Table("Tile") + " ADD " + Field("Tile", "ChamferTypeID") + " INTEGER ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                szSql = "ALTER TABLE " + Table("TileImport") + " ADD " + Field("TileImport", "ChamferTypeID") + " INTEGER ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                dbCommand.CommandText = "UPDATE " + Table("DBInfo") + " SET " + Field("DBInfo", "VersionStructure") + " = '2.5'";
                dbCommand.ExecuteNonQuery();

                VersionStructure = new Version(2, 5);
            }
            catch (System.Data.OleDb.OleDbException ex)
            {
                throw new TileDBException(ex);
            }
            finally
            {
                DecreaseLoadingCounter();
            }

            return (true);
        }
        #region ConvertDBStructureToVersion_2_6
        // ******************************************************************
        //	Changes from version 2.5 to version 2.6
        //      - added attribute NormalMap for the normal material map in the database
        //      - update version
        //
        // ******************************************************************
        #endregion
        private bool ConvertDBStructureToVersion_2_6()
        {
            TryOpenConnection(true);

            try
            {
                DbCommand dbCommand = connection.CreateCommand();

                // NormalMap uses the same VarChar(255) type as the other map columns added in 2.0
                // and 2.4.
                String szSql = "ALTER TABLE " + Table("Tile") + " ADD " + Field("Tile", "NormalMap") + " VarChar(255) ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                szSql = "ALTER TABLE " + Table("TileImport") + " ADD " + Field("TileImport", "NormalMap") + " VarChar(255) ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                // No existence check is made, so the two ALTER statements above must both succeed
                // before this update runs.
                dbCommand.CommandText = "UPDATE " + Table("DBInfo") + " SET " + Field("DBInfo", "VersionStructure") + " = '2.6'";
                dbCommand.ExecuteNonQuery();

                VersionStructure = new Version(2, 6);
            }
            catch (System.Data.OleDb.OleDbException ex)
            {
                throw new TileDBException(ex);
            }
            finally
            {
                DecreaseLoadingCounter();
            }

            return (true);
        }
        #region ConvertDBStructureToVersion_2_7
        // ******************************************************************
        //	Changes from version 2.6 to version 2.7
        //      - added new place type 'Edge' for new three dimensional tiles (definition as OSF object for new always 3D models on OSF Server instead of showcase models)
        //      - update version
        //
        // ******************************************************************
        #endregion
        private bool ConvertDBStructureToVersion_2_7()
        {
            TryOpenConnection(true);

            try
            {
                DbCommand dbCommand = connection.CreateCommand();

                // The insert names no TileTypeID, so the row's id comes from however TileType
                // defines that column. The values are name 'Edge', ShortName and Description both
                // 'EDG', and WordID 38.
                String szSql = "INSERT INTO " + Table("TileType") + " ( " + Field("TileType", "Name") + "," + Field("TileType", "ShortName") + "," + Field("TileType", "Description") + "," + Field("TileType", "WordID") + ") VALUES ( 'Edge', 'EDG' , 'EDG', 38 )";
                dbCommand.CommandText = szSql;
                // DBInfo is moved to 2.7 only when the insert reports at least one affected row.
                // If it reports none, DBInfo keeps its old text, while the line after this block
                // still sets VersionStructure to 2.7 in memory.
                if (dbCommand.ExecuteNonQuery() > 0)
                {
                    dbCommand.CommandText = "UPDATE " + Table("DBInfo") + " SET " + Field("DBInfo", "VersionStructure") + " = '2.7'";
                    dbCommand.ExecuteNonQuery();
                }

                // If the insert throws an OleDbException, this line is skipped, the empty catch
                // below absorbs the error, and the step returns true with VersionStructure still
                // below 2.7. The chain then moves on to the 2.8 check.
                VersionStructure = new Version(2, 7);
            }
            catch (System.Data.OleDb.OleDbException ex)
            {
            }
            finally
            {
                DecreaseLoadingCounter();
            }

            return (true);
        }
        #region ConvertDBStructureToVersion_2_8
        // ******************************************************************
        //	Changes from version 2.7 to version 2.8
        //      - added attributes EAN, BumpFactor, Glossiness, DisplacementFactor, PricePerBox in Tile/TileImport Table
        //
        // ******************************************************************
        #endregion
        private bool ConvertDBStructureToVersion_2_8()
        {
            TryOpenConnection(true);

            try
            {
                DbCommand dbCommand = connection.CreateCommand();

                // Only the columns of Tile are read. Each check below then adds the attribute to
                // both Tile and TileImport, so the step assumes the two tables either both have or
                // both lack each attribute.
                List<String> tmpTableColumns = GetTableColumns("Tile", connection);
                String szSql = String.Empty;

                // List.Contains uses case-sensitive ordinal string equality, so the name from
                // GetField must match the reported column name exactly for the additions to be
                // skipped. On a database that already has all five columns, only the version text
                // changes.
                if (!tmpTableColumns.Contains(GetField("Tile", "EAN")))
                {
                    szSql = "ALTER TABLE " + Table("Tile") + " ADD " + Field("Tile", "EAN") + " VarChar(128) ";
                    dbCommand.CommandText = szSql;
                    dbCommand.ExecuteNonQuery();

                    szSql = "ALTER TABLE " + Table("TileImport") + " ADD " + Field("TileImport", "EAN") + " VarChar(128) ";
                    dbCommand.CommandText = szSql;
                    dbCommand.ExecuteNonQuery();
                }

                // BumpFactor and the two factor columns below are SINGLE. Each is guarded
                // separately, so a partly upgraded table gets only the attributes it lacks.
                if (!tmpTableColumns.Contains(GetField("Tile", "BumpFactor")))
                {
                    szSql = "ALTER TABLE " + Table("Tile") + " ADD " + Field("Tile", "BumpFactor") + " SINGLE ";
                    dbCommand.CommandText = szSql;
                    dbCommand.ExecuteNonQuery();

                    szSql = "ALTER TABLE " + Table("TileImport") + " ADD " + Field("TileImport", "BumpFactor") + " SINGLE ";
                    dbCommand.CommandText = szSql;
                    dbCommand.ExecuteNonQuery();
                }

                if (!tmpTableColumns.Contains(GetField("Tile", "Glossiness")))
                {
                    szSql = "ALTER TABLE " + Table("Tile") + " ADD " + Field("Tile", "Glossiness") + " SINGLE ";
                    dbCommand.CommandText = szSql;
                    dbCommand.ExecuteNonQuery();

                    szSql = "ALTER TABLE " + Table("TileImport") + " ADD " + Field("TileImport", "Glossiness") + " SINGLE ";
                    dbCommand.CommandText = szSql;
                    dbCommand.ExecuteNonQuery();
                }

                if (!tmpTableColumns.Contains(GetField("Tile", "DisplacementFactor")))
                {
                    szSql = "ALTER TABLE " + Table("Tile") + " ADD " + Field("Tile", "DisplacementFactor") + " SINGLE ";
                    dbCommand.CommandText = szSql;
                    dbCommand.ExecuteNonQuery();

                    szSql = "ALTER TABLE " + Table("TileImport") + " ADD " + Field("TileImport", "DisplacementFactor") + " SINGLE ";
                    dbCommand.CommandText = szSql;
                    dbCommand.ExecuteNonQuery();
                }

                // PricePerBox is SINGLE like the factor columns. EAN above is the only text column
                // of this step, at VarChar(128).
                if (!tmpTableColumns.Contains(GetField("Tile", "PricePerBox")))
                {
                    szSql = "ALTER TABLE " + Table("Tile") + " ADD " + Field("Tile", "PricePerBox") + " SINGLE ";
                    dbCommand.CommandText = szSql;
                    dbCommand.ExecuteNonQuery();

                    szSql = "ALTER TABLE " + Table("TileImport") + " ADD " + Field("TileImport", "PricePerBox") + " SINGLE ";
                    dbCommand.CommandText = szSql;
                    dbCommand.ExecuteNonQuery();
                }

                // Runs whether or not any column was added, so the step can be run again on an
                // up-to-date table without error.
                dbCommand.CommandText = "UPDATE " + Table("DBInfo") + " SET " + Field("DBInfo", "VersionStructure") + " = '2.8'";
                dbCommand.ExecuteNonQuery();

                VersionStructure = new Version(2, 8);
            }
            catch (System.Data.OleDb.OleDbException ex)
            {
                throw new TileDBException(ex);
            }
            finally
            {
                DecreaseLoadingCounter();
            }

            return (true);
        }
        #region ConvertDBStructureToVersion_2_9
        // ******************************************************************
        //	Changes from version 2.8 to version 2.9
        //      - added new price unit 'Box' for new tiles (definition as OSF object)
        //      - update version
        //
        // ******************************************************************
        #endregion
        private bool ConvertDBStructureToVersion_2_9()
        {
            TryOpenConnection(true);

            try
            {
                DbCommand dbCommand = connection.CreateCommand();

                // Unlike the Edge tile type in 2.7, this price unit gets an explicit id, 8, with
                // name 'Box', description 'BOX' and WordID 58. If the insert throws an
                // OleDbException, the empty catch below absorbs it, DBInfo and VersionStructure
                // both stay below 2.9, and the step still returns true.
                String szSql = "INSERT INTO " + Table("PriceUnit") + " ( " + Field("PriceUnit", "PriceUnitID") + "," + Field("PriceUnit", "Name") + "," + Field("PriceUnit", "Description") + "," + Field("PriceUnit", "WordID") + ") VALUES (8, 'Box', 'BOX' , 58 )";
                dbCommand.CommandText = szSql;
                // As in 2.7, DBInfo gets the new text only if the insert reports an affected row.
                if (dbCommand.ExecuteNonQuery() > 0)
                {
                    dbCommand.CommandText = "UPDATE " + Table("DBInfo") + " SET " + Field("DBInfo", "VersionStructure") + " = '2.9'";
                    dbCommand.ExecuteNonQuery();
                }

                VersionStructure = new Version(2, 9);
            }
            catch (System.Data.OleDb.OleDbException ex)
            {
            }
            finally
            {
                DecreaseLoadingCounter();
            }

            return (true);
        }
        #region ConvertDBStructureToVersion_3_0
        // ******************************************************************
        //	Changes from version 2.9 to version 3.0
        //      - added new place type 'Mosaic' for new mosaic tiles (definition as OSF object for new always mosaic models on OSF Server instead of showcase models)
        //      - update version
        //
        // ******************************************************************
        #endregion
        private bool ConvertDBStructureToVersion_3_0()
        {
            TryOpenConnection(true);

            try
            {
                DbCommand dbCommand = connection.CreateCommand();

                String szSql = String.Empty;

                // TileType is rebuilt through a scratch table. Every row is copied into
                // TileTypeCopy, the copy is edited, and TileType is dropped and recreated with
                // TileTypeID as INTEGER PRIMARY KEY. The rows are then copied back and the scratch
                // table dropped. If TileTypeCopy remains from an interrupted run, this CREATE
                // fails and the error is rethrown as TileDBException.
                szSql = "CREATE TABLE " + Table("TileTypeCopy") + " ( " + Field("TileTypeCopy", "TileTypeID") + " INTEGER PRIMARY KEY, " + Field("TileTypeCopy", "Name") + " VarChar, " + Field("TileTypeCopy", "ShortName") + " VarChar, " + Field("TileTypeCopy", "Description") + " VarChar, " + Field("TileTypeCopy", "WordID") + " Number ) ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                // SELECT * copies by column position, so TileType must have exactly these five
                // columns in this order for the values to land in the right fields.
                szSql = "INSERT INTO " + Table("TileTypeCopy") + " SELECT * FROM " + Table("TileType");
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                // Rows 10 and 11 are removed from the copy; 10 is not put back, and 11 is
                // re-inserted below as Mosaic. Example: with ids 1 to 11 before, the rebuilt table
                // holds 1 to 9 unchanged plus 11 'Mosaic'.
                szSql = "DELETE FROM " + Table("TileTypeCopy") + " WHERE " + Field("TileTypeCopy", "TileTypeID") + " = 10 ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                szSql = "DELETE FROM " + Table("TileTypeCopy") + " WHERE " + Field("TileTypeCopy", "TileTypeID") + " = 11 ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                // Mosaic gets id 11, ShortName and Description 'MOS', and WordID 39, written with
                // an explicit id because the copy's key is not generated.
                szSql = "INSERT INTO " + Table("TileTypeCopy") + "(" + Field("TileTypeCopy", "TileTypeID") + "," + Field("TileTypeCopy", "Name") + "," + Field("TileTypeCopy", "ShortName") + "," + Field("TileTypeCopy", "Description") + "," + Field("TileTypeCopy", "WordID") + ") VALUES (11, 'Mosaic', 'MOS', 'MOS', 39) ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                // From this drop until the copy-back below, the rows exist only in TileTypeCopy.
                // No transaction is used, so a failure in between leaves TileType missing and the
                // data in the scratch table.
                szSql = "DROP TABLE " + Table("TileType");
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                // The recreated table declares TileTypeID as INTEGER PRIMARY KEY with no
                // autoincrement, so later inserts into TileType must supply an id themselves.
                szSql = "CREATE TABLE " + Table("TileType") + " ( " + Field("TileType", "TileTypeID") + " INTEGER PRIMARY KEY, " + Field("TileType", "Name") + " VarChar, " + Field("TileType", "ShortName") + " VarChar, " + Field("TileType", "Description") + " VarChar, " + Field("TileType", "WordID") + " Number ) ";
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                // The column list matches the scratch table one to one, so SELECT * restores every
                // field in place.
                szSql = "INSERT INTO " + Table("TileType") + " SELECT * FROM " + Table("TileTypeCopy");
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();

                szSql = "DROP TABLE " + Table("TileTypeCopy");
                dbCommand.CommandText = szSql;
                dbCommand.ExecuteNonQuery();
                
                dbCommand.CommandText = "UPDATE " + Table("DBInfo") + " SET " + Field("DBInfo", "VersionStructure") + " = '3.0'";
                dbCommand.ExecuteNonQuery();

                VersionStructure = new Version(3, 0);
            }
            catch (System.Data.OleDb.OleDbException ex)
            {
                throw new TileDBException(ex);
            }
            finally
            {
                DecreaseLoadingCounter();
            }

            return (true);
        }
        #region ConvertDBStructureToVersion_3_2
        // ******************************************************************
        //	Changes from version 3.0 to version 3.2
        //      - added new place type 'Ceiling' for new ceiling tiles (definition as destination)
        //      - update version
        //
        // ******************************************************************
        #endregion
        private bool ConvertDBStructureToVersion_3_2()
        {
            TryOpenConnection(true);

            try
            {
                DbCommand dbCommand = connection.CreateCommand();

                // The column list is read before any change, so the TileShapeType check below sees
                // Tile as it was when the step began.
                List<String> tmpTblColumns = GetTableColumns("Tile", connection);
                String szSql = String.Empty;

                try
                {
                    // Destination 7 is named 'Ceiling' with description 'C' and WordID 372. The
                    // inner try lets this insert fail on its own without aborting the step, so the
                    // column work and version update still run.
                    szSql = "INSERT INTO " + Table("Destination") + "(" + Field("Destination", "DestinationID") + "," + Field("Destination", "Name") + "," + Field("Destination", "Description") + "," + Field("Destination", "WordID") + ") VALUES (7, 'Ceiling', 'C', 372)";
                    dbCommand.CommandText = szSql;
                    dbCommand.ExecuteNonQuery();
                }
                catch (System.Data.OleDb.OleDbException ex) { /*Perhapes it already exists... so ignore Exception*/ }

                // TileShapeType is added to Tile and TileImport together as INTEGER, guarded only
                // by its presence in Tile.
                if (!tmpTblColumns.Contains(GetField("Tile", "TileShapeType")))
                {
                    szSql = "ALTER TABLE " + Table("Tile") + " ADD " + Field("Tile", "TileShapeType") + " INTEGER ";
                    dbCommand.CommandText = szSql;
                    dbCommand.ExecuteNonQuery();

                    szSql = "ALTER TABLE " + Table("TileImport") + " ADD " + Field("TileImport", "TileShapeType") + " INTEGER ";
                    dbCommand.CommandText = szSql;
                    dbCommand.ExecuteNonQuery();
                }

                dbCommand.CommandText = "UPDATE " + Table("DBInfo") + " SET " + Field("DBInfo", "VersionStructure") + " = '3.2'";
                dbCommand.ExecuteNonQuery();

                VersionStructure = new Version(3, 2);
            }
            catch (System.Data.OleDb.OleDbException ex)
            {
                throw new TileDBException(ex);
            }
            finally
            {
                DecreaseLoadingCounter();
            }

            return (true);
        }
        #region ConvertDBStructureToVersion_3_3
        // ******************************************************************
        //	Changes from version 3.2 to version 3.3
        //      - added attributes QualityTypeID, ApplicationAreaID in Tile/TileImport Table
        //
        // ******************************************************************
        #endregion
        private bool ConvertDBStructureToVersion_3_3()
        {
            TryOpenConnection(true);

            try
            {
                DbCommand dbCommand = connection.CreateCommand();

                // Same pattern as 2.8: each attribute's presence is checked in Tile only, and a
                // missing one is added to both Tile and TileImport.
                List<String> tmpTableColumns = GetTableColumns("Tile", connection);
                String szSql = String.Empty;

                if (!tmpTableColumns.Contains(GetField("Tile", "QualityTypeID")))
                {
                    szSql = "ALTER TABLE " + Table("Tile") + " ADD " + Field("Tile", "QualityTypeID") + " INTEGER ";
                    dbCommand.CommandText = szSql;
                    dbCommand.ExecuteNonQuery();

                    szSql = "ALTER TABLE " + Table("TileImport") + " ADD " + Field("TileImport", "QualityTypeID") + " INTEGER ";
                    dbCommand.CommandText = szSql;
                    dbCommand.ExecuteNonQuery();
                }
                if (!tmpTableColumns.Contains(GetField("Tile", "ApplicationAreaID")))
                {
                    szSql = "ALTER TABLE " + Table("Tile") + " ADD " + Field("Tile", "ApplicationAreaID") + " INTEGER ";
                    dbCommand.CommandText = szSql;
                    dbCommand.ExecuteNonQuery();

                    szSql = "ALTER TABLE " + Table("TileImport") + " ADD " + Field("TileImport", "ApplicationAreaID") + " INTEGER ";
                    dbCommand.CommandText = szSql;
                    dbCommand.ExecuteNonQuery();
                }

                try
                {
                    // Sets QualityTypeID to 0 on every Tile row, existing ones included, because
                    // the UPDATE has no WHERE clause; TileImport rows are not touched. An error
                    // here is absorbed by the inner catch, so the version still moves to 3.3.
                    szSql = "UPDATE " + Table("Tile") + " SET " + Field("Tile", "QualityTypeID") + " = 0 ";
                    dbCommand.CommandText = szSql;
                    dbCommand.ExecuteNonQuery();
                }catch(System.Data.OleDb.OleDbException) { /*just skip: QualityType not available */ }

                dbCommand.CommandText = "UPDATE " + Table("DBInfo") + " SET " + Field("DBInfo", "VersionStructure") + " = '3.3'";
                dbCommand.ExecuteNonQuery();

                // Reached even when the QualityTypeID reset above failed, as long as the column
                // additions and the DBInfo update succeeded.
                VersionStructure = new Version(3, 3);
            }
            catch (System.Data.OleDb.OleDbException ex)
            {
                throw new TileDBException(ex);
            }
            finally
            {
                DecreaseLoadingCounter();
            }

            return (true);
        }
        #region ConvertDBStructureToVersion_3_4
        // ******************************************************************
        //	Changes from version 3.3 to version 3.4
        //      - added attribute DeepLink in Tile/TileImport Table
        //
        // ******************************************************************
        #endregion
        private bool ConvertDBStructureToVersion_3_4()
        {
            TryOpenConnection(true);

            try
            {
                DbCommand dbCommand = connection.CreateCommand();
                // The column list is read once, and the single DeepLink check below is made
                // against it.
                List<String> tmpTableColumns = GetTableColumns("Tile", connection);
                String szSql = String.Empty;

                // DeepLink is VarChar(255). If Tile already has it, neither table is altered and
                // only the version changes.
                if (!tmpTableColumns.Contains(GetField("Tile", "DeepLink")))
                {
                    szSql = "ALTER TABLE " + Table("Tile") + " ADD " + Field("Tile", "DeepLink") + " VarChar(255) ";
                    dbCommand.CommandText = szSql;
                    dbCommand.ExecuteNonQuery();

                    szSql = "ALTER TABLE " + Table("TileImport") + " ADD " + Field("TileImport", "DeepLink") + " VarChar(255) ";
                    dbCommand.CommandText = szSql;
                    dbCommand.ExecuteNonQuery();
                }

                dbCommand.CommandText = "UPDATE " + Table("DBInfo") + " SET " + Field("DBInfo", "VersionStructure") + " = '3.4'";
                dbCommand.ExecuteNonQuery();

                VersionStructure = new Version(3, 4);
            }
            catch (System.Data.OleDb.OleDbException ex)
            {
                throw new TileDBException(ex);
            }
            finally
            {
                DecreaseLoadingCounter();
            }

            return (true);
        }
        #region ConvertDBStructureToVersion_3_5
        // ******************************************************************
        //	Changes from version 3.4 to version 3.5
        //      - added attribute TileOrientation in Tile/TileImport Table
        //
        // ******************************************************************
        #endregion
        private bool ConvertDBStructureToVersion_3_5()
        {
            TryOpenConnection(true);

            try
            {
                DbCommand dbCommand = connection.CreateCommand();
                List<String> tmpTableColumns = GetTableColumns("Tile", connection);
                String szSql = String.Empty;

                // TileOrientation is INTEGER and added without a default, so existing rows hold no
                // value until one is written.
                if (!tmpTableColumns.Contains(GetField("Tile", "TileOrientation")))
                {
                    szSql = "ALTER TABLE " + Table("Tile") + " ADD " + Field("Tile", "TileOrientation") + " INTEGER ";
                    dbCommand.CommandText = szSql;
                    dbCommand.ExecuteNonQuery();

                    szSql = "ALTER TABLE " + Table("TileImport") + " ADD " + Field("TileImport", "TileOrientation") + " INTEGER ";
                    dbCommand.CommandText = szSql;
                    dbCommand.ExecuteNonQuery();
                }

                // The DBInfo text reads '3.5' after this update, and
                // ConvertDBStructureToLastVersion moves on to its 3.6 check.
                dbCommand.CommandText = "UPDATE " + Table("DBInfo") + " SET " + Field("DBInfo", "VersionStructure") + " = '3.5'";
                dbCommand.ExecuteNonQuery();

                // The next check in ConvertDBStructureToLastVersion compares against this value,
                // so it must be set only after the DBInfo update has succeeded.
                VersionStructure = new Version(3, 5);
            }
            catch (System.Data.OleDb.OleDbException ex)
            {
                throw new TileDBException(ex);
            }
            finally
            {
                DecreaseLoadingCounter();
            }

            return (true);
        }
        #endregion
        #endregion
    }
}
