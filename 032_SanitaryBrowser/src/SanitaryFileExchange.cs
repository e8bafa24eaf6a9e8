/*
 * Moves sanitary catalog data between the live databases and exchange files, using file dialogs
 * and static helpers. Exports ask for a target path, and the chosen extension picks the output: an
 * HTML catalog, a JSON scene, single-object files or a zipped database archive. The archive path
 * builds a temporary folder under the sanitary database path. It fills a copy of a template .mdb
 * with the chosen series or objects, zips the folder and deletes it. Import reverses this: it
 * extracts the archive into the same folder name, matches its series to the target database or
 * creates them, and copies every object across.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.Util;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.UI;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework.DB.Sani;
using Priteza.Framework.Util.FileUtils;
using Priteza.Framework.Util.ZipCompression.Zip;

namespace SanitaryBrowser
{
    internal class SanitaryFileExchange 
    {
		#region Public Static Merthod
        /// <summary>
        /// Asks for a target file and writes either an HTML catalog or a zipped database archive;
        /// any extension other than .html, including one typed under "All files", takes the archive
        /// branch. With aSeries null, ExportToSaniDB gets neither a series nor a list, so it copies
        /// the brand's whole folder. Failures are reported and shown, not rethrown.
        /// </summary>
        public static void ExportDatabase(ISanitaryDatabase aDatabase, ISanitarySeries aSeries)
        {

            SaveFileDialog aSaveFile = new SaveFileDialog();
            aSaveFile.InitialDirectory = ".";
            aSaveFile.Filter = "Files v3db (*.v3db)|*.v3db|" +
                          "Web Pages (*.html)|*.html|" +
                          "All files (*.*)|*.*";
            // The default name takes the current date's text with dots removed, keeps its first
            // eight characters and then strips slashes, so the result depends on culture: a
            // day.month.year form leaves eight digits, while a slashed month/day/year form is cut
            // while still holding its slashes and so keeps fewer digits.
            string default_name = DateTime.Now.Date.ToString().
                    Replace(".", "").Substring(0, 8).Replace("/", "") + "_Sani";
            if (aSeries != null)
            {
                default_name += "_" + aSeries.Name;
            }
            // The existence check uses the dialog's initial directory, the process's current
            // directory, with .v3db appended. When such a file exists, the dialog is seeded with
            // the result of GenerateNextFileName for that full path instead.
            string file_name = aSaveFile.InitialDirectory + "\\" + default_name + ".v3db";
            if (File.Exists(file_name))
            {
                default_name = FileNameGenerator.GenerateNextFileName(file_name);
            }
            aSaveFile.FileName = default_name;
            

            if (aSaveFile.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            try
            {

                // The wait cursor covers only the export call; leaving the using block, also by an
                // exception, ends it before the error box appears.
                using (WaitCursor aWaitCursor = new WaitCursor())
                {
                    if (Path.GetExtension(aSaveFile.FileName).ToLowerInvariant() == ".html")
                    {
                        SanitaryCatalogExporter.ExportDatabase(aDatabase, aSeries, aSaveFile.FileName );
                    }
                    else
                    {
                        ExportToSaniDB(aDatabase, aSeries, null, aSaveFile.FileName);

                    }
                }
            }
            catch (Exception execpt)
            {
                ErrorManager.Report("SaniFileExporter::Export", execpt);
                PritezaMessageBox.Show(string.Format(FrameworkStrings.BT_ERROR_EXPORT_FAILED, execpt.Message), PritezaMessageBoxTypes.Error);
            }

        }

        /// <summary>
        /// Exports a selection of objects to a path chosen by the user, and the typed extension
        /// picks the writer. The JSON scene filter is only offered in developer mode, but a typed
        /// .3djson name is honored either way. The archive branch reads the database from aList[0],
        /// so that branch needs at least one item.
        /// </summary>
        public static void ExportObjects(IList<ISanitary> aList, bool alsoLumens)
        {
            SaveFileDialog aSaveFile = new SaveFileDialog();
            aSaveFile.InitialDirectory = ".";
            string filters = "PriteZa database files (*.v3db)|*.v3db|VeltaZa files (*.VeltaZa)|*.VeltaZa|";
            if (PritezaSettings.CurrentUserSettings.DevelopersMode)
            {
                filters += "Json 3D files (*.3Djson)|*.3Djson|";
            }
            filters += "All files (*.*)|*.*" ;

            aSaveFile.Filter = filters;
                
            string default_name = DateTime.Now.Date.ToString().Replace(".", "").Substring(0, 8).Replace("/", "") + "_Sani";
            string file_name = aSaveFile.InitialDirectory + "\\" + default_name + ".v3db";
            if (File.Exists(file_name))
            {
                default_name = FileNameGenerator.GenerateNextFileName(file_name);
            }
            aSaveFile.FileName = default_name;
            
            

            if (aSaveFile.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            try
            {

                using (WaitCursor aWaitCursor = new WaitCursor())
                {
                    // Both sides are lowercased, so "X.VELTAZA" and "x.veltaza" both take
                    // this branch.
                    if ( Path.GetExtension(aSaveFile.FileName).ToLowerInvariant() == (".VeltaZa").ToLowerInvariant()  )
                    {
                        // Per-item output with thumbnails is used when developer mode is on or the
                        // caller asked for lumens; this flag decides how ExportObjectFiles names
                        // and pairs its files.
                        bool bShowLight = PritezaSettings.CurrentUserSettings.DevelopersMode | alsoLumens;
                        ExportObjectFiles(aSaveFile.FileName, aList, bShowLight);
                    }
                    else
                    if (Path.GetExtension(aSaveFile.FileName).ToLowerInvariant() == (".glb").ToLowerInvariant())
                    {
                    }
                    else
                     if (Path.GetExtension(aSaveFile.FileName).ToLowerInvariant() == (".3djson").ToLowerInvariant())
                    {
                        // Only the first object is written; for an empty list FirstOrDefault
                        // passes null.
                        SceneExporter.ExportSceneToJson(aSaveFile.FileName, aList.FirstOrDefault());

                    }
                    else
                    {
                        // Every other extension falls to the archive, built from the first item's
                        // database with no series, so ExportToSaniDB takes its object-list branch.
                        ExportToSaniDB(aList[0].Series.Database, null, aList , aSaveFile.FileName);
                    }
                }
            }
            catch (Exception execpt)
            {
                ErrorManager.Report("SaniFileExporter::Export", execpt);
                PritezaMessageBox.Show(string.Format(FrameworkStrings.BT_ERROR_EXPORT_FAILED, execpt.Message), PritezaMessageBoxTypes.Error);
            }
        }

        /// <summary>
        /// Without aShowLight, a single item is saved to aFileName and several items are each saved
        /// to their own generated path.
        /// </summary>
        public static void ExportObjectFiles(string aFileName, IList<ISanitary> aList, bool aShowLight = false)
        {
            // Each item is named by its order number, else by its name followed by its object ID.
            // For example, an empty order number, name "Basin" and ID 12 give "Basin12". A list of
            // one item uses the chosen file's own base name instead.
            foreach (var item in aList)
            {
                string name = item.OrderNumber;
                if (string.IsNullOrEmpty(name))
                {
                    name = item.Name + item.ObjectID;
                }
                if (aList.Count == 1)
                {
                    name = Path.GetFileNameWithoutExtension(aFileName);
                }
                // Prohibited characters are stripped after the name is chosen. The path lands in
                // the chosen file's directory with the single-object extension, whatever extension
                // the user typed.
                name = IOUtils.RemoveProhibitedChars(name);
                string full_name = Path.GetDirectoryName(aFileName) + "\\" + name + ".VeltaZa";
                // When the built path already exists, the path returned by GenerateNextFileName is
                // used instead.
                if (File.Exists(full_name))
                {
                    full_name = FileNameGenerator.GenerateNextFileName(full_name);
                }

                // With aShowLight the built path is used even for a single item, and the item's
                // thumbnail is copied next to it as a .png with the same base name.
                if (aShowLight)
                {
                    SaveObjectToVeltaZa(full_name, item);
                    string thumb = Path.ChangeExtension(full_name, ".png");
                    // A missing or failing thumbnail copy is ignored, so the .VeltaZa file is
                    // kept without a .png.
                    try
                    {
                        File.Copy(item.ThumbnailFileName, thumb);
                    }catch (Exception)
                    {
                        //Empty
                    }
                }
                else
                {
                    // Without aShowLight, a single item is written directly to aFileName, skipping
                    // the existence check above; several items use their built paths.
                    SaveObjectToVeltaZa(aList.Count == 1 ? aFileName : full_name, item);
                }
            }

        }

        /// <summary>
        /// Converts the object to a group object and saves it; the returned string is the aFileName
        /// passed in.
        /// </summary>
        public static string SaveObjectToVeltaZa(string aFileName, ISanitary aSanitary)
        {
            GroupObject group = GroupObjectUtil.ConvertISanitaryToGroupObject(aSanitary);
            GroupObjectUtil.SaveToVeltaZaFile(aFileName,  group);
            return aFileName;
        }

		#endregion

		#region ExportToSaniDB

        /// <summary>
        /// Builds a zipped database archive at aZipFileName. With a series or an object list, it
        /// creates a fresh database from the template and copies the objects into it; with neither,
        /// it copies the brand's database folder as it is. The work folder is cleared first and
        /// deleted in the outer finally, so it does not outlast a call, even a failing one.
        /// </summary>
        private static void ExportToSaniDB(ISanitaryDatabase aDatabase, ISanitarySeries series,
            IList<ISanitary> aList, string aZipFileName)
        {
            // The work folder is named after the shared exchange database ID under the sanitary
            // database path; ImportFromSaniDB extracts into the same folder.
            string ExportDirectory = Path.Combine(PritezaSettings.SaniDatabasePath,
                 SaniDBInfo.IMPORT_EXPORT_DATABASE_ID);
            try
            {
                // Remove previous directory
                if (Directory.Exists(ExportDirectory))
                {
                    // Leftovers from an earlier run are removed so the archive holds only this
                    // export.
                    Directory.Delete(ExportDirectory, true);
                }
                // Create export directory
                if (!Directory.Exists(ExportDirectory))
                {
                    Directory.CreateDirectory(ExportDirectory);
                }
                // A series or an object list selects a newly built database; otherwise the else
                // branch copies the existing folder.
                if (series != null || aList != null)
                {
                    SaniManufacturerDBManager aExportDBManager = null;
                    SaniManufacturerDBManager aActualDBManager = null;
                    SaniMSAccessAdapter aAdapter = null;
                    try
                    {
                        // Create export database
                        SaniSanitarySeries aSaniSerie = series as SaniSanitarySeries;
                        
                        // The template is copied only when no export .mdb exists, which holds
                        // every time after the folder was just recreated. The attribute reset
                        // clears a read-only flag the copy may carry over from the template.
                        string save_db = Path.Combine (PritezaSettings.PritezaDataPath, "Sani",
                         "DBTemplate", "CustomObjects.mdb");
                        string export_db = Path.Combine(ExportDirectory, "ExportSaniDB.mdb");
                        if (!File.Exists(export_db))
                        {
                            File.Copy(save_db, export_db, true);
                        }
                        File.SetAttributes(export_db, FileAttributes.Normal);
                        aAdapter = new SaniMSAccessAdapter();
                        // The order matters: the file is opened, upgraded to the current
                        // structure, and its info is stamped with the upper-cased exchange ID as
                        // brand. The static tables are loaded again after that update.
                        aAdapter.CreateConnection(export_db,
                            PritezaSettings.CurrentUserSettings.CurrentLanguage, false);
                        aAdapter.LoadStaticTables();
                        aAdapter.ConvertDBStructureToLastVersion();
                        aAdapter.DBInfo.SetBrandID(SaniDBInfo.IMPORT_EXPORT_DATABASE_ID.ToUpperInvariant());
                        aAdapter.UpdateDBInfo(aAdapter.DBInfo);
                        aAdapter.LoadStaticTables();
                        aExportDBManager = new SaniManufacturerDBManager();
                        aExportDBManager.InitializeAdapter(aAdapter);
                        // The export manager is registered before objects are copied into its
                        // series; the finally block unregisters it.
                        SaniDBManager.Instance.RegisterDBManager(aExportDBManager);
                        aExportDBManager.OpenConnection();

                        // Starts as an unsaved series with ID 0 and an empty name; its fields are
                        // filled below before InsertSeries.
                        SaniSeries aExportSeries = new SaniSeries(0, "", aExportDBManager.DBInfo);
                        if (aSaniSerie != null)
                        {
                            aActualDBManager = SaniDBManager.Instance.GetManufacturerDBManager(aSaniSerie.Series.DBInfo);
                        }
                        else
                        {
                            aActualDBManager = SaniDBManager.Instance.GetManufacturerDBManager(aList[0].BrandID);
                        }
                        aActualDBManager.OpenConnection();

                        List<SaniObject> objects = new List<SaniObject>();
                        if (aList != null)
                        {
                            // An object-list archive is marked by a series named "None" with
                            // folder "None"; ImportFromSaniDB treats a lone series with that
                            // folder as loose objects for a chosen or default series. Items that
                            // are not SaniObjectData are skipped without notice.
                            aExportSeries.Name = "None";
                            aExportSeries.FolderName = "None";

                            foreach (ISanitary var in aList)
                            {
                                SaniObjectData sn = var as SaniObjectData;
                                if (sn != null)
                                {
                                    objects.Add(sn.SaniObject);
                                }
                            }

                        }
                        else
                        {
                            // For a series export, the archive series takes the source's name and
                            // description, and all its objects are read through the source
                            // manager.
                            aExportSeries.Name = aSaniSerie.Name;
                            aExportSeries.Description = aSaniSerie.Description;
                            objects = aActualDBManager.GetSaniObjects(aSaniSerie.Series);
                        }
                        // Export serie
                        aExportDBManager.InsertSeries(aExportSeries);
                        foreach (SaniObject aSaniObject in objects)
                        {
                            // Export object
                            SaniObjectCopier.CopyObjectWithConnection(aExportSeries, aSaniObject, true);
                        }
                         
                    }
                    finally
                    {
                        // Cleanup unregisters and closes the export side and disposes its adapter
                        // before closing the source connection. The null checks cover a failure
                        // that happened before these objects were created.
                        SaniDBManager.Instance.UnRegisterDBManager(aExportDBManager);
                        if (aExportDBManager != null)
                        {
                            aExportDBManager.CloseConnectionImmediately();
                        }
                        if (aAdapter != null)
                        {
                            aAdapter.Dispose();
                        }
                        if (aActualDBManager != null)
                        {
                            aActualDBManager.CloseConnection();
                        }
                    }
                    try
                    {
                        // Forces a full collection and waits for finalizers before the folder is
                        // zipped and deleted; any exception here is swallowed.
                        GC.Collect(GC.MaxGeneration);
                        GC.WaitForPendingFinalizers();
                    }
                    catch 
                    {
                        // Puede dar error si no tiene permisos
                    }
                     
                }
                else
                {
                    // With neither a series nor a list, the brand's whole database folder is
                    // copied into the work folder.
                    CopyDirectoryOperation aOperation =
                        new CopyDirectoryOperation(Path.Combine(PritezaSettings.SaniDatabasePath, aDatabase.BrandID), ExportDirectory);
                    aOperation.Run();
                }

                // Create zip
                ZipCompressionHelper aZipExtensionHelper = new ZipCompressionHelper();
                // The whole work folder is zipped into the chosen file; the outer finally removes
                // the folder whether or not zipping succeeded.
                aZipExtensionHelper.CreateZip(aZipFileName, ExportDirectory, true, "", "*", false);
            }
            finally
            {
                if (Directory.Exists(ExportDirectory))
                {
                    Directory.Delete(ExportDirectory, true);
                }
            }
        }

		#endregion

		#region Private Methods

        /// <summary>
        /// Packs a brand's database folder into a zip, working in a per-brand folder under
        /// _TempSetups that is cleared before and deleted after. While the folder is copied, the
        /// database info is saved as read-only.
        /// </summary>
        public static void ExportSetupArchive(ISanitaryDatabase aDatabase, string aZipFileName)
        {
            string ExportDirectory = Path.Combine(PritezaSettings.SaniDatabasePath,
                                                  "_TempSetups", aDatabase.BrandID);
            try
            {
                // Remove previous directory
                if (Directory.Exists(ExportDirectory))
                {
                    Directory.Delete(ExportDirectory, true);
                }
                // Create export directory
                if (!Directory.Exists(ExportDirectory))
                {
                    Directory.CreateDirectory(ExportDirectory);
                }
                SaniManufacturerDBManager aManager = null;
                // The cast expects a SaniDatabase, and its Database info object is what gets
                // toggled and saved.
                SaniDatabase aSaniDatabase = aDatabase as SaniDatabase;
                bool aWasReadOnly = false;
                try
                {
                    aWasReadOnly = aSaniDatabase.Database.ReadOnly;
                    aManager =
                        SaniDBManager.Instance.GetManufacturerDBManager(aDatabase.BrandID);
                    aManager.OpenConnection();
                    // The copied database info is stamped read-only so the packed setup ships
                    // read-only. The finally block restores the live flag to the value it had
                    // before.
                    if (!aSaniDatabase.Database.ReadOnly)
                    {
                        aSaniDatabase.Database.ReadOnly = true;
                    }
                    aManager.UpdateDBInfo(aSaniDatabase.Database);
                    CopyDirectoryOperation aOperation =
                        new CopyDirectoryOperation(Path.Combine(PritezaSettings.SaniDatabasePath, aDatabase.BrandID), ExportDirectory, ExistingFilesBehavior.CreateNewDestinationName);
                    aOperation.Run();
                }
                finally
                {
                    aSaniDatabase.Database.ReadOnly = aWasReadOnly;
                    aManager.UpdateDBInfo(aSaniDatabase.Database);
                    if (aManager != null)
                    {
                        aManager.CloseConnection();
                    }
                }
                // Create zip
                ZipCompressionHelper aZipExtensionHelper = new ZipCompressionHelper();
                // The zip is written from the temporary per-brand copy, so the live folder is only
                // read.
                aZipExtensionHelper.CreateZip(aZipFileName, ExportDirectory, true, null, null, true);
            }
            finally
            {
                if (Directory.Exists(ExportDirectory))
                {
                    Directory.Delete(ExportDirectory, true);
                }
            }
        }

		#endregion

		#region Public Methods
		 
		#region ImportFromSaniDB

        /// <summary>
        /// Lets the user pick a .v3db archive and imports it into aDatabase. Loose objects go into
        /// aSeries; errors are shown in a message box.
        /// </summary>
        public static void ImportDatabase(ISanitaryDatabase aDatabase, ISanitarySeries series)
        {
            OpenFileDialog aOpenFile = new OpenFileDialog();
            aOpenFile.Filter = "PriteZa database files (*.v3db)|*.v3db";
            if (aOpenFile.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            ImportDatabaseFile(aDatabase, series, aOpenFile.FileName, true);
        }

        /// <summary>
        /// With aManageError false, failures are reported and then passed to the caller; with true,
        /// they are shown and null is returned. The result is non-null only when a default series
        /// had to be created.
        /// </summary>
        public static ISanitarySeries ImportDatabaseFile(ISanitaryDatabase aDatabase, ISanitarySeries aSeries, 
            string aFileName, bool aManageError = true)
        {
            ISanitarySeries result = null;
            try
            {
                using (WaitCursor aWaitCursor = new WaitCursor())
                {
                    result = ImportFromSaniDB(aDatabase, aSeries, aFileName);
                }
            }
            catch (Exception execpt)
            {
                ErrorManager.Report("SaniFileExporter::Import", execpt);
                if (aManageError)
                {
                    PritezaMessageBox.Show(string.Format(FrameworkStrings.BT_ERROR_IMPORT_FAILED, execpt.Message)
                        , PritezaMessageBoxTypes.Error);
                }
                else
                {
                    throw execpt;
                }
            }
            return result;
        }

        /// <summary>
        /// Extracts the archive into the shared exchange folder and opens its .mdb as a registered
        /// temporary database. It maps every imported series to a target series, then copies each
        /// object into its mapped series. The target connection opens before the try, so a failure
        /// there skips the cleanup below.
        /// </summary>
        private static ISanitarySeries ImportFromSaniDB(ISanitaryDatabase aDatabase, ISanitarySeries aSeries, 
            string aFileName)
        {
            string ImportDirectory = Path.Combine(PritezaSettings.SaniDatabasePath,
                 SaniDBInfo.IMPORT_EXPORT_DATABASE_ID);
            SaniManufacturerDBManager aImportDBManager = null;
            SaniManufacturerDBManager aManager =
                SaniDBManager.Instance.GetManufacturerDBManager(aDatabase.BrandID);
            aManager.OpenConnection();
            ISanitarySeries result = null;
            try
            {
                if (Directory.Exists(ImportDirectory))
                {
                    DeleteDirectory(ImportDirectory);
                }
                ZipCompressionHelper aZipExtensionHelper = new ZipCompressionHelper();
                aZipExtensionHelper.ExtractZip(aFileName, ImportDirectory, "", "*");
                
                // Only the first .mdb in the extracted top folder is used. An archive without one
                // throws an index exception, which ImportDatabaseFile reports.
                string mdb = Directory.GetFiles(ImportDirectory, "*.mdb")[0];

                SaniMSAccessAdapter aAdapter = new SaniMSAccessAdapter();
                aAdapter.CreateConnection(mdb, PritezaSettings.CurrentUserSettings.CurrentLanguage, false);
                aAdapter.LoadStaticTables();
                // The imported copy is re-branded with the exchange ID before its manager is
                // registered, mirroring ExportToSaniDB.
                aAdapter.DBInfo.SetBrandID(SaniDBInfo.IMPORT_EXPORT_DATABASE_ID.ToUpperInvariant());
                aAdapter.UpdateDBInfo(aAdapter.DBInfo);
                aAdapter.LoadStaticTables();
                aImportDBManager = new SaniManufacturerDBManager();
                aImportDBManager.InitializeAdapter(aAdapter);
                SaniDBManager.Instance.RegisterDBManager(aImportDBManager);
                aImportDBManager.OpenConnection();


                List<SaniSeries> aImportSeries = aImportDBManager.GetSeries(); 
                List<SaniSeries> aOriginalSeries = aManager.GetSeries();
                Dictionary<SaniSeries, SaniSeries> importedSeriesHash = new Dictionary<SaniSeries, SaniSeries>();

                // An object-list archive holds exactly one series with folder "None". Its objects
                // go into aSeries, or into the database's default series when none was given. That
                // is the only case that sets result.
                if (aImportSeries.Count == 1 && aImportSeries[0].FolderName == "None")
                {
                    if (aSeries == null)
                    {
                        aSeries = result = SanitaryObjectOperations.GetOrCreateDefaultSeries(aDatabase);
                    }

                    // aSeries must be a SaniSanitarySeries here, since its inner Series is the
                    // mapping target.
                    SaniSeries to = (aSeries as SaniSanitarySeries).Series;
                    importedSeriesHash.Add(aImportSeries[0], to);
                }
                else
                {
                    List<SaniSeries> copySeries = new List<SaniSeries>();

                    foreach (SaniSeries varImportSerie in aImportSeries)
                    {
                        bool aExist = false;

                        foreach (SaniSeries varOriginalSeries in aOriginalSeries)
                        {
                            // Series match by case-insensitive name, and only the first match
                            // counts. For example, an imported "Basins" maps onto an existing
                            // "BASINS", so its objects join that series and no new one is made.
                            if (varImportSerie.Name.ToLowerInvariant() == varOriginalSeries.Name.ToLowerInvariant())
                            {
                                aExist = true;
                                importedSeriesHash.Add(varImportSerie, varOriginalSeries);

                                break;
                            }
                        }
                        if (!aExist)
                        {
                            copySeries.Add(varImportSerie);
                        }
                    }
                    // Export series
                    foreach (SaniSeries varSerie in copySeries)
                    {
                        // Each unmatched series is inserted into the target with ID 0 and the
                        // imported name, folder and description, then mapped to the new series.
                        SaniSeries svarSerie = new SaniSeries(0, varSerie.Name, aManager.DBInfo);
                        svarSerie.FolderName = varSerie.FolderName;
                        svarSerie.Description = varSerie.Description;
                        aManager.InsertSeries(svarSerie);

                        importedSeriesHash.Add(varSerie, svarSerie);
                    }
                }


				// Export objet
				foreach ( SaniSeries aSerieToCopy in aImportSeries )
				{
					// Every imported series has a mapping by this point in both branches, so the
					// dictionary lookup below always finds a target.
					List<SaniObject> objects = aImportDBManager.GetSaniObjects( aSerieToCopy );

					foreach (SaniObject aSaniObject in objects)
					{
                        SaniObjectCopier.CopyObjectWithConnection(importedSeriesHash[aSerieToCopy], aSaniObject, true);
					}
				}
				 
            }
            finally
            {
                // Cleanup closes the target, closes and unregisters the temporary manager, and
                // deletes the extracted folder, also after a failure.
                aManager.CloseConnection();
                if (aImportDBManager != null)
                {
                    aImportDBManager.CloseConnectionImmediately();
                    SaniDBManager.Instance.UnRegisterDBManager(aImportDBManager);
                }
                if (Directory.Exists(ImportDirectory))
                {
                    DeleteDirectory(ImportDirectory);
                }
            }

            return result;
        }

        /// <summary>
        /// Deletes a folder recursively and reports an IOException instead of throwing it, so a
        /// locked leftover does not abort the import; other exception types still propagate.
        /// </summary>
        private static void DeleteDirectory(string ImportDirectory)
        {
            try
            {
                Directory.Delete(ImportDirectory, true);
            }
            catch (IOException execpt)
            {
                ErrorManager.Report("SaniFileExporter::DeleteDirectory()", execpt);
            }
        }
		#endregion

		#endregion
    }
}
