using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Drawing.Imaging;

using System.Collections.Generic;
using System.Net;
using System.Diagnostics;
using System.Text;
using System.Linq;
using System.Threading.Tasks;

using Cursors = System.Windows.Forms.Cursors;

using DralaVan;

using Priteza.CommonInternet.TransferData;

using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Database;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Document.Variations;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Datamodel.Priteza.Datamodel.Document.Variations;
using Priteza.Datamodel.Viewpoints;

using Priteza.Framework;
using Priteza.Framework.AddOn;
using Priteza.Framework.Coding;
using Priteza.Framework.DB;
using Priteza.Framework.DB.Sani;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document;
using Priteza.Framework.Document.Thumbnails;
using static Priteza.Framework.Forms.CommonForms;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Properties;
using Priteza.Framework.Settings;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Messages;
using Priteza.Framework.Util;
using Priteza.Framework.Util.DXF;
using Priteza.Framework.Util.FileUtils;
using Priteza.Framework.Util.JSON;
using Priteza.Framework.Util.SendMail;
using Priteza.Framework.Util.Web;
using Priteza.Framework.Util.ZipCompression.Zip;
using Priteza.Framework.XmlSerializers;
using Priteza.Framework.XmlSerializers.SanitaryLayout;

using Priteza.Utils;


using Priteza.MiroTo.BasketBrowser;
using Priteza.MiroTo.Explorers;
using Priteza.MiroTo.Export;
using Priteza.MiroTo.OnlineServices;
using Priteza.MiroTo.OnlineServices.ServerProtection;
using Priteza.MiroTo.ProjectBrowser;
using Priteza.MiroTo.ProjectVariations;
using Priteza.MiroTo.SelectionBasket;

using Priteza.Web.Services.Helper;
using Priteza.Web.Services.Model;

namespace Priteza.MiroTo
{
    public static partial class MainPritezaOperations
    {

        const string doSaveEdit1 = "void ExportToDXF3D(string filename, GroupObject group)";
		const string doSaveEdit = "void ExportToDXF2D(string filename, GroupObject group)";

        public static string ZipFileFilter = "Zip file (*.zip) | *.zip";
        public static string ProjectTemplateFileFilter = "PriteZa Project Template (*.vprt) | *.vprt";
        public static string ZipExtension = "zip";

        #region Project
        internal static DialogResult AskUserToSaveProjectIfNeeded(Form owner)
        {
            #region Check
            if (Get.Document == null)
                return DialogResult.None;
            #endregion

            #region Check
            if (!Get.DocumentManager.IsModified && !HasUnsavedVariantionChanges() && !Get.DocumentManager.IsMainDocumentCameraChanged())
                return DialogResult.None;
            #endregion

            #region Check
            if (Get.CurRoom == null)
                return DialogResult.None;
            #endregion

            DialogResult result = PritezaMessageBox.Show(owner, ControlsStrings.DO_YOU_WANT_TO_SAVE_YOUR_CHANGES, PritezaMessageBoxTypes.QuestionEx, false, true);

            if (result == DialogResult.Yes || result == DialogResult.OK)
            {
                DialogResult saveResult = SaveProject(owner);
                return saveResult;
            }

            return result;
        }

        public static bool AskUserToNameUntitledProjectIfNeeded(Form form)
        {
            if (Get.Document.FileName.Equals("Untitled", StringComparison.OrdinalIgnoreCase))
            {
                DialogResult dialogResult = PritezaMessageBox.Show(ControlsStrings.YOU_NEED_TO_SAVE_YOUR_PROJECT_FIRST_SAVE_IT_NOW, PritezaMessageBoxTypes.YesNo, true);

                if (dialogResult == DialogResult.Yes)
                {
                    DialogResult saveResult = SaveProjectAs(form);
                    if (saveResult == DialogResult.OK)
                    {
                        return true;
                    }
                }
            }
            else
            {
                return true;
            }
            return false;
        }

        private static bool HasUnsavedVariantionChanges()
        {
            return !(Get.Document.VariationsManager.ProjectIsSavedAfterApplyingVariation || Get.Document.VariationsCount <= 1);
        }

        internal static DialogResult SaveProjectAs(Form owner)
        {
            #region Check
            if (Get.CurRoom == null)
                return DialogResult.None;
            #endregion

            DialogResult result = SystemDialogController.Instance.SaveProjectForm.ShowDialog(owner);

            if (result == DialogResult.OK)
            {
                var mainForm = Get.EditionManager.CurrentEdtion.MainForm as MainPritezaForm;
                mainForm?.UpdateProjectNameLabel();

                Get.OperationManager.Execute("void VraySceneRenderer::ChangeRenderFileName(string)", mainForm?.m_labelProjectName.Text);

                #region Check
                Get.Document.AskSaveAs = false;
                #endregion

                DocumentReadOnlyManager.Instance.StartWorkingWithProject(Get.Document);
            }

            return result;
        }

        internal static DialogResult SaveProject(Form owner)
        {
            #region Check
            if (Get.CurRoom == null)
                return DialogResult.None;
            #endregion

            CheckProjectPath();

            if (Priteza.Framework.Get.PritezaSettings.EnableUseNetworkUpdateServer &&
                NetworkProjectOperation.IsNetworkProject(Get.DocumentManager.CurrentProjectFolder) &&
                !NetworkProjectOperation.CanSaveProject(Get.DocumentManager.CurrentProjectFolder, owner))
            {
                return DialogResult.None;
            }

            if (Get.Document.FileName == null ||
                Get.Document.FileName == string.Empty ||
                Get.Document.FileName == "Untitled" ||
                Get.Document.AskSaveAs ||
                Get.Document.IsReadOnly ||
                DocumentReadOnlyManager.CheckDirectoryIsReadOnly(Get.DocumentManager.CurrentProjectFolder))
            {
                DialogResult result = SaveProjectAs(owner);
                return result;
            }

            SaveProjectWithoutDlg();

            return DialogResult.None;
        }

        internal static void SaveProjectWithoutDlg()
        {
            #region Check
            if (Get.CurRoom == null)
                return;
            #endregion

            using (new WaitCursor())
            {
                string fileName = Get.Document.FileName;

                #region Check
                if (Get.CurRoom != null)
                {
                    try
                    {
                        string folderPath = Get.DocumentManager.CurrentProjectFolder;
                        var projectRecord = new ProjectRecord(fileName)
                        {
                            ProjectFolder = folderPath
                        };

                        SaveProject(projectRecord);

                        if(Get.PritezaSettings.EnableUseNetworkUpdateServer && NetworkProjectOperation.IsNetworkProject(folderPath))
                        {
                            NetworkProjectOperation.UploadProject(projectRecord);
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorManager.Report(nameof(MainPritezaForm) + "::" + nameof(SaveProjectWithoutDlg), "", ex, "", true);
                    }
                }
                #endregion
            }
        }

        internal static void SaveProject(ProjectRecord projectRecord, bool saveThumbnailOnly = false)
        {
            Get.Document.ModifiedDate = DateTime.Now;

            Priteza.Framework.Util.ApplicationSession.RegisterNewProject(projectRecord);

            Get.DocumentManager.CreateProjectFolders(projectRecord);
            Get.DocumentManager.SaveToFile(projectRecord, saveThumbnailOnly);
            Get.DocumentManager.IsModified = false;
            Get.Document.VariationsManager.ProjectIsSavedAfterApplyingVariation = true;

            System.Drawing.Image thumbnail = ProjectThumbnailMaker.GetThumbnail(ModuleProperties.Instance.ProjectPreviewThumbnailSize);
            thumbnail.Save(projectRecord.ThumbnailFilename, ImageFormat.Jpeg);

            SaveSanitaryLayout(projectRecord);
        }

        private static void SaveSanitaryLayout(ProjectRecord projectRecord)
        {
            try
            {
                string path = projectRecord.DataFolder;
                string fixturesConfigFileName = Path.GetFileNameWithoutExtension(projectRecord.ProjectFileName);

                string layoutFileName = Path.Combine(path, fixturesConfigFileName + SanitaryLayoutXmlSerializer.FileExtension);
                SanitaryLayoutXmlSerializer.Instance.SaveLayout(layoutFileName);

                if (Get.Document != null)
                {
                    JSONRoomDataBuilder.Instance.Save(Path.Combine(path, fixturesConfigFileName + JSONRoomDataBuilder.FileExtension), Get.Document);
                }

                //Save 3D Preview
                if (File.Exists(projectRecord.ThumbnailFilename))
                {
                    layoutFileName = layoutFileName = Path.Combine(path, fixturesConfigFileName + ".jpg");
                    File.Copy(projectRecord.ThumbnailFilename, layoutFileName, true);
                }
            }
            catch (Exception ex)
            {
                ErrorManager.Report("MainPritezaOperations::SaveSanitaryLayout()", "Can't save sanitary layout", ex, "", true);
            }
        }
        #endregion

        #region Project Manager
        internal static void ShowProjectBrowser(Form owner)
        {
            #region Check
            if (SystemDialogController.Instance.ProjectBrowserForm.Visible == true)
                return;
            #endregion

            DialogResult result = AskUserToSaveProjectIfNeeded(owner);
            if (result != DialogResult.Cancel)
            {
                SystemDialogController.Instance.ProjectBrowserForm.BrowserMode = ProjectBrowserModes.Projects;
                SystemDialogController.Instance.ProjectBrowserForm.ShowDialog(owner);
            }
        }

        internal static DialogResult NewProject(Form owner)
        {
            DialogResult result = AskUserToSaveProjectIfNeeded(owner);
            CheckProjectPath();

            if (result != DialogResult.Cancel)
            {
                Get.DocumentManager.NewMainDocument();
                UpdateCurrentProjectVariationInfo();
            }

            return result;
        }

        internal static void RunProject(Form owner)
        {
            owner.Cursor = Cursors.WaitCursor;

            Get.UIManager.SendMessageUrgent(new ChangeUIModeMessage(owner, WorkModes.Presentation));

            Get.ViewPanelManager.DeactivateAllPanels();
            WorkModes prevWorkMode = Get.UIManager.WorkMode;
            Get.UIManager.WorkMode = WorkModes.Presentation;

            try
            {
                Get.DocumentManager.PresentationDialog?.ShowDialog();
            }
            catch (Exception ex)
            {
                ErrorManager.Report("MainPritezaOperations::RunPritezaEmotion", "", ex, "", true);
                PritezaMessageBox.Show("Error on starting Emotion.", PritezaMessageBoxTypes.Error);
            }
            finally
            {
                Get.UIManager.WorkMode = prevWorkMode;
                Get.ViewPanelManager.ActivateAllPanels();

                owner.Cursor = Cursors.Arrow;
            }
        }
        #endregion

        #region Archivation
#if OTHER_VERSION_PROJECT_ID // another version's method (inch bounds, Get.CommonStringsService); nothing calls it
        internal static string GetProjectID(bool hideValue)
        {
            if (hideValue is true)
            {
                return "*****";
            }

            if (Get.Document == null || Get.CurRoom == null)
            {
                return "0.0 " + Get.CommonStringsService.VQUOTE;
            }

            Get.Document.RecalculateBounds();
            float widthInInches = InchesConverter.ConvertInchesToMetricUnits(Get.Document.RoomBounds.Width());
            Get.Document.BoundsX.RecalculateBounds();
            float lengthInInches = InchesConverter.ConvertInchesToMetricUnits(Get.Document.BoundsX.Length());
            Get.Document.FloorBounds.RecalculateBounds();
            float heightInInches = InchesConverter.ConvertInchesToMetricUnits(Get.Document.FloorBounds.Height());
            float doorsCountInInches = 0;
            Get.Document.CurrentRoom.GetArchitectObjects(Get.Document.RoomObjects);
            doorsCountInInches = Get.Document.RoomObjects.ArchitectObjectsList.Count(x => x.IsDoor);
            return Get.MathHelperService.FormatDistanceDefault(widthInInches + lengthInInches + heightInInches + doorsCountInInches) + " " + Get.CommonStringsService.VQUOTE;
        }
#endif

        internal static void ExportViewerFile()
        {
            try
            {
                Get.OperationManager.Execute("void ExportViewerFile()", null);
            }
            catch (Exception ex)
            {
                ErrorManager.Report("MainPritezaOperations::SCNExport", "Error exporting to SCN", ex, "", true);
                PritezaMessageBox.Show("Error exporting to SCN", PritezaMessageBoxTypes.Error);
            }
        }
        #endregion

        #region Import Export
        internal static void ExportToVpr(Form owner, bool hideSan, bool archive = false)
        {
            #region Check statements
            if (Get.Document == null || Get.CurRoom == null)
                return;

            var result = AskUserToSaveProjectIfNeeded(owner);
            if (result == DialogResult.Cancel) return;
            if (result == DialogResult.No && Get.Document.FileName == "Untitled") return;

            #endregion

            var projectRecord = new ProjectRecord(Get.Document.FileName);
            projectRecord.ProjectFolder = Get.DocumentManager.CurrentProjectFolder;
            var saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = ZipFileFilter;
            saveFileDialog.DefaultExt = ZipExtension;
            saveFileDialog.FileName = projectRecord.Name;

            if (saveFileDialog.ShowDialog(owner) == DialogResult.OK)
            {
                if (archive)
                {
                    Get.OperationManager.Execute("void Output::GAEBExportToArchive()",
                        projectRecord.ProjectFolder);
                }

                ExportToVpr(saveFileDialog.FileName, projectRecord.ProjectFolder, hideSan);
            }
        }

        internal static void ExportToVpr(string zipFile, string projectFolder, bool hideSan)
        {
            var zipHelper = new ZipCompressionHelper();
            zipHelper.CreateEmptyDirectories = true;

            using (new WaitCursor())
            {
                try
                {
                    zipHelper.CreateZip(zipFile, projectFolder, true, ".temp", string.Empty, true);

                    if (hideSan)
                    {
                        var lst = new List<string>() { zipFile };

                        SendByMail(lst, "PriteZa project", "Archive of PriteZa project");
                    }
                }
                catch (ICSharpCode.SharpZipLib.Zip.ZipException)
                {
                    PritezaMessageBox.Show(ControlsStrings.ZIP_EXPORT_FAILED_MESSAGE, PritezaMessageBoxTypes.Error);
                }
            }
        }

        internal static void ImportProject(Form owner)
        {
            DialogResult result = AskUserToSaveProjectIfNeeded(owner);

            if (result != DialogResult.Cancel)
            {
                OpenFileDialog ofd = new OpenFileDialog();
                string roomExtension = JSONRoomDataBuilder.FileExtension;
                ofd.Filter = ZipFileFilter + "|Light project (*" + roomExtension + ") | *" + roomExtension;
                if (ofd.ShowDialog(owner) == DialogResult.OK)
                {
                    if (ofd.FileName.EndsWith(roomExtension))
                    {
                        Get.DocumentManager.NewMainDocument();
                        UpdateCurrentProjectVariationInfo();

                        using (new WaitCursor())
                        {
                            ApertureCommands.JsonRoomImporter.ProcessJSON(ofd.FileName);
                        }
                    }
                    else
                    {
                        // Extracting project folder(s)
                        var folderDlg = SystemDialogController.Instance.ImportedProjectPathForm;
                        if (folderDlg.ShowDialog(owner) == DialogResult.OK)
                        {
                            ProjectRecord pr = ExtractProject(ofd.FileName, folderDlg.FolderPath);

                            #region Check
                            if (pr != null)
                            {
                                Get.DocumentManager.NewMainDocument();
                                ChangeManager.PerformUpdate();
                                Get.DocumentManager.LoadFromFile(pr, true, true, owner);
                            }
                            #endregion
                        }
                    }
                }
            }
        }
        public static void CreateProjectFromTemplate(Form form)
        {
            var result = AskUserToSaveProjectIfNeeded(form);
            if (result != DialogResult.Cancel)
            {
                var dlg = new OpenFileDialog() { Filter = ProjectTemplateFileFilter };

                if (dlg.ShowDialog(form) == DialogResult.OK)
                {
                    Get.DocumentManager.CommandLineProjectPath = string.Empty;
                    CreateProjectFromTemplate(form, dlg.FileName);
                }
            }
        }

        /// <summary>
        /// A project template (.vprt) is a project archive: it is unpacked into the projects
        /// folder and the project it holds is opened.
        /// </summary>
        internal static void CreateProjectFromTemplate(Form form, string templateFile)
        {
            try
            {
                ProjectRecord projectRecord = ExtractProject(templateFile, Get.PritezaSettings.ProjectsPath);
                if (projectRecord == null)
                {
                    return;
                }
                ChangeManager.PerformUpdate();
                Get.DocumentManager.LoadFromFile(projectRecord, true, true, form);
            }
            catch (Exception ex)
            {
                ErrorManager.Report("MainPritezaOperations::CreateProjectFromTemplate", ex);
            }
        }

        private static void OpenTemplateProject(string url, string userName, string password)
        {
            try
            {
                var credential = new NetworkCredential(userName, password);
                string projectArchivePath = WebDownloader.DownloadFile(new Uri(url), true, credential);
                if (string.IsNullOrEmpty(projectArchivePath))
                {
                    return;
                }

                string templatesPath = Path.Combine(Get.PritezaSettings.ProjectsPath, "Template Projects");
                ProjectRecord projectRecord = ExtractProject(projectArchivePath, templatesPath);
                ChangeManager.PerformUpdate();
                Get.DocumentManager.LoadFromFile(projectRecord, true, true, null);
            }
            catch (Exception ex)
            {
                ErrorManager.Report("MainPritezaOperations::OpenTemplateProject", ex);
            }
        }

        internal static string GetProjectInfo(string projectDescriptionPath, bool showProjectTemplateInfo = true)
        {
            var d = System.Xml.Linq.XDocument.Load(projectDescriptionPath);

            string verbose = "";
            string prefix = "//priteza/";
            var projectId = d.XPathSelectElement(prefix + "ProjectId").Value;
            var projectGuid = d.XPathSelectElement(prefix + "ProjectGuid").Value;
            var customer = d.XPathSelectElement(prefix + "Customer").Value;
            var roomType = d.XPathSelectElement(prefix + "RoomType").Value;
            var roomTypeRef = d.XPathSelectElement(prefix + "RoomTypeRef").Value;
            var roomID = d.XPathSelectElement(prefix + "RoomId").Value;
            var author = d.XPathSelectElement(prefix + "Author").Value;
            var projectStyle = d.XPathSelectElement(prefix + "ProjectStyle").Value;

            var tilesSelectedItems = d.XPathSelectElements(prefix + "TileArticles/row/ArticleRef");
            var sanitarySelectedItems = d.XPathSelectElements(prefix + "SaniArticles/row/ArticleRef");
            var materialSelectedItems = d.XPathSelectElements(prefix + "MaterialArticles/row/ArticleRef");

            if (showProjectTemplateInfo)
            {
                verbose += ControlsStrings.IMPORTING_PROJECT_TEMPLATE;
            }
            verbose = verbose + ControlsStrings.UID + ": " + projectGuid + "\n";
            verbose = verbose + ControlsStrings.PROJECTID + ": " + projectId + "\n";
            verbose = verbose + ControlsStrings.CUSTOMER + ": " + customer + "\n";
            verbose = verbose + ControlsStrings.ROOMTYPE+ ": " + roomType + "\n";
            verbose = verbose + ControlsStrings.ROOMTYPE_REF + ": " + roomTypeRef + "\n";
            verbose = verbose + ControlsStrings.ROOM_ID + ": " + roomID + "\n";
            verbose = verbose + ControlsStrings.AUTHOR + ": " + author + "\n";
            verbose = verbose + ControlsStrings.STYLE + ": " + projectStyle + "\n";
            verbose = verbose + ControlsStrings.TILE_ARTICLES + ": " + tilesSelectedItems.Count() + "\n";
            verbose = verbose + ControlsStrings.SANI_ARTICLES + ": " + sanitarySelectedItems.Count() + "\n";
            verbose = verbose + ControlsStrings.MATERIAL_ARTICLES + ": " + materialSelectedItems.Count() + "\n";

            return verbose;
        }
        internal static void LoadProjectDescription(string projectDescriptionPath)
        {
            var document = Get.Document;

            #region Check
            if (document.ProjectInfo == null)
            {
                document.ProjectInfo = new Priteza.Datamodel.Priteza.Datamodel.Document.ProjectInfo();
            }
            #endregion

            var d = System.Xml.Linq.XDocument.Load(projectDescriptionPath);

            string prefix = "//priteza/";
            var projectId = d.XPathSelectElement(prefix + "ProjectId").Value;
            document.ProjectInfo.Id = projectId;
            var projectGuid = d.XPathSelectElement(prefix + "ProjectGuid").Value;
            document.ProjectInfo.Description = projectGuid;
            var customer = d.XPathSelectElement(prefix + "Customer").Value;
            document.CustomerInfo.LastName = customer;
            var roomType = d.XPathSelectElement(prefix + "RoomType").Value;
            document.ProjectInfo.RoomTypeDescription = roomType;
            var roomTypeRef = d.XPathSelectElement(prefix + "RoomTypeRef").Value;
            document.ProjectInfo.RoomTypeRef = roomTypeRef;
            var roomID = d.XPathSelectElement(prefix + "RoomId").Value;
            int roomId = 0;
            int.TryParse(roomID, out roomId);
            document.ProjectInfo.RoomId = roomId;
            var author = d.XPathSelectElement(prefix + "Author").Value;
            document.ProjectInfo.Author = author;
            var projectStyle = d.XPathSelectElement(prefix + "ProjectStyle").Value;
            document.ProjectInfo.StyleDescription = projectStyle;
            var tilesSelectedItems = d.XPathSelectElements(prefix + "TileArticles/row/ArticleRef");
            var sanitarySelectedItems = d.XPathSelectElements(prefix + "SaniArticles/row/ArticleRef");
            var materialSelectedItems = d.XPathSelectElements(prefix + "MaterialArticles/row/ArticleRef");

            foreach (var tile in tilesSelectedItems)
            {
                var targetTile = Get.TileDBManager.GetTileByDescription(tile.Value);

                if (targetTile != null)
                {
                    SelectionBasketManager.Instance.AddItem(Priteza.Framework.Get.Document.ProjectSelectionBasketItems, targetTile, true);
                }
            }

            string sanitaryManufacturer = "Braverex";

            var currentCustomerId = Get.PritezaSettings.CurrentUserSettings.CurrentCustomerID;
            if (currentCustomerId == "42353")
                sanitaryManufacturer = "Welrirel";

            var dbManager = SaniDBManager.Instance.GetManufacturerDBManager(sanitaryManufacturer);
            if (dbManager != null)
            {
                foreach (var sanitary in sanitarySelectedItems)
                {
                    var targetSan = dbManager.GetSaniObjectByDescription(sanitary.Value);
                    if (targetSan != null)
                    {
                        var archObject = new RoomObject(targetSan);
                        archObject.ReloadSanitaryObjectFromDatabase();
                        SelectionBasketManager.Instance.AddItem(Priteza.Framework.Get.Document.ProjectSelectionBasketItems, archObject, false, true, "");
                    }
                }
            }


            if (document.CustomerInfo != null && String.IsNullOrEmpty(document.CustomerInfo.Comment))
            {
                document.CustomerInfo.Comment = GetProjectInfo(projectDescriptionPath, false);
            }
        }

        public static ProjectRecord ExtractProject(string archivePath, string path)
        {
            ProjectRecord projectRecord;

            using (new WaitCursor())
            {
                var zipHelper = new ZipCompressionHelper
                {
                    CreateEmptyDirectories = true
                };

                string dest = Path.Combine(path, "temp");
                try
                {
                    //check if path already exist
                    if (Directory.Exists(dest))
                    {
                        dest = FileNameGenerator.GenerateNextFolderName(dest + "##", '#');
                    }
                    //unzip project to temporary dir
                    zipHelper.ExtractZip(archivePath, dest, "", "*");
                    var unpackedPathDir = Directory.GetDirectories(dest);
                    if (unpackedPathDir.Length != 1)
                    {
                        PritezaMessageBox.Show(ControlsStrings.ARCHIVE_CONTAINS_INCORRECT_DATA, PritezaMessageBoxTypes.Error);
                        return null;
                    }
                    var projectPath = unpackedPathDir[0];
                    var projectName = Path.GetFileName(projectPath);
                    var projectFile = Directory.GetFiles(projectPath, "*.vpr");
                    if (projectFile.Length != 1 || projectName.ToLowerInvariant() != Path.GetFileNameWithoutExtension(projectFile[0]).ToLowerInvariant())
                    {
                        PritezaMessageBox.Show(ControlsStrings.ARCHIVE_CONTAINS_INCORRECT_DATA, PritezaMessageBoxTypes.Error);
                        return null;
                    }
                    //check if project folder exist
                    var resultPath = Path.Combine(path, projectName);
                    if (Directory.Exists(resultPath))
                    {
                        string msg = projectFile.Length != 0 ? ControlsStrings.PROJECT_ALREADY_EXISTS : ControlsStrings.FOLDER_ALREADY_EXISTS;
                        if (PritezaMessageBox.Show(string.Format(msg, "\"" + projectName + "\""), PritezaMessageBoxTypes.YesNo) ==
                            DialogResult.Yes)
                        {
                            //unlock data files
                            UnlockFiles(resultPath);
                            //delete folder with project and all data files
                            Directory.Delete(resultPath, true);
                            Directory.Move(projectPath, resultPath);
                            projectRecord = new ProjectRecord(projectName) { ProjectFolder = resultPath };
                            return projectRecord;
                        }

                        return null;
                    }

                    //move temporary folder
                    if (projectPath != resultPath)
                        Directory.Move(projectPath, resultPath);
                    projectRecord = new ProjectRecord(projectName) { ProjectFolder = resultPath };
                }
                catch (ICSharpCode.SharpZipLib.Zip.ZipException)
                {
                    PritezaMessageBox.Show(ControlsStrings.ZIP_IMPORT_FAILED_MESSAGE, PritezaMessageBoxTypes.Error);
                    return null;
                }
                catch (Exception exc)
                {
                    PritezaMessageBox.Show(ControlsStrings.IMPORT_FAILED_MESSAGE, PritezaMessageBoxTypes.Error);
                    ErrorManager.Report("MainPriteZaOperations::ExtractProject()", "Some error occured while import projects", exc, "", true);
                    return null;
                }
                finally
                {
                    // removing temporary folder
                    try
                    {
                        Directory.Delete(dest, true);
                    }
                    catch (Exception ignore) { }
                }
            }

            return projectRecord;
        }

        public static string DownloadProject(string link)
        {
            if (!link.ToLower().StartsWith("http"))
            {
                link = "http://" + link;
            }
            Uri uri = new Uri(link);
            string projectArchivePath = WebDownloader.DownloadFile(uri, true, null);
            if (string.IsNullOrEmpty(projectArchivePath))
            {
                return null;
            }
            string extension = Path.GetExtension(projectArchivePath).ToLower();
            if (extension == ".vprt")
            {
                return projectArchivePath;
            }
            if (extension == ".vwp")
            {
                return projectArchivePath;
            }
            if (extension == ".veltaza")
            {
                return projectArchivePath;
            }

            #region Check
            var path = Path.Combine(Get.PritezaSettings.ProjectsPath, "_Temp360");
            #endregion

            try
            {
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }
            }
            catch (IOException) { }

            ProjectRecord pr = ExtractProject(projectArchivePath, path);

            return pr?.ProjectFileName;
        }

        public static string DownloadViplanProjectOrModel3D(string link, string expectExtesion)
        {
            if (!link.ToLower().StartsWith("http"))
            {
                link = "http://" + link;
            }
            Uri uri = new Uri(link);
            string projectArchivePath = WebDownloader.DownloadFile(uri, true, null);
            if (string.IsNullOrEmpty(projectArchivePath))
            {
                return null;
            }

            string extension = Path.GetExtension(projectArchivePath).ToLower();

            if (extension == ".vprt" ||
                (string.IsNullOrEmpty(extension)
                    && expectExtesion == ".vprt"))
            {
                string fileName = projectArchivePath;
                if (string.IsNullOrEmpty(extension))
                {
                    fileName = projectArchivePath + expectExtesion;
                    File.Move(projectArchivePath, fileName);
                }

                return fileName;
            }

            if (extension == ".vwp" ||
                           (string.IsNullOrEmpty(extension)
                               && expectExtesion == ".vwp"))
            {
                string fileName = projectArchivePath;
                if (string.IsNullOrEmpty(extension))
                {
                    fileName = projectArchivePath + expectExtesion;
                    File.Move(projectArchivePath, fileName);
                }

                return fileName;
            }
            if (extension == ".veltaza" ||
                          (string.IsNullOrEmpty(extension)
                              && expectExtesion == ".veltaza"))
            {
                string fileName = projectArchivePath;
                if (string.IsNullOrEmpty(extension))
                {
                    fileName = projectArchivePath + expectExtesion;
                    File.Move(projectArchivePath, fileName);
                }

                return fileName;
            }

            return null;
        }
        private static void UnlockFiles(string path)
        {
            string[] files = Directory.GetFiles(path);
            foreach (var file in files)
            {
                if (File.Exists(file))
                {
                    File.SetAttributes(file, FileAttributes.Normal);
                }
            }
            var dirs = Directory.GetDirectories(path);
            foreach (var dir in dirs)
            {
                UnlockFiles(dir);
            }
        }
        /// <returns> true is ok , false is cancelled</returns>
        public static bool OpenProjectFromQuickRoomTemplate(string projectPath)
        {
            var mainForm = Get.EditionManager.CurrentEdtion.MainForm as MainPritezaForm;

            DialogResult result = AskUserToSaveProjectIfNeeded(mainForm);
            if (result == DialogResult.Cancel)
            {
                return false;
            }
            Get.DocumentManager.NewMainDocument();
            ChangeManager.PerformUpdate();
            string projectFolder = Path.GetDirectoryName(projectPath);
            Get.DocumentManager.LoadFromFile(new ProjectRecord(Path.GetFileNameWithoutExtension(projectPath))
            {
                ProjectFolder = projectFolder
            },false, true);
            string name = "Untitled";
            Get.DocumentManager.MainDocument.FileName = name;
            Get.DocumentManager.MainDocument.FolderPath = Path.Combine(Get.PritezaSettings.ProjectsPath, name);
            Get.DocumentManager.IsModified = true;
            Get.DocumentManager.MainDocument.AskSaveAs =  true;
            if (Get.Camera != null)
            {
                Get.Camera.Initialized = false;
            }
            mainForm?.UpdateProjectNameLabel();

            return true;
        }
        #endregion

        #region Export
        internal static void SendByMail(List<string> files, string subject, string body)
        {
            try
            {
                var args = new MailArgumentsCreator();
                foreach (var file in files)
                {
                    args.AddAttachment(file);
                }
                //need space to correct usage outlook
                args.SetRecipient(" ");
                args.SetSubject(subject);
                args.SetBody(body);
                args.ShowMailClient = true;

                MailSender.SendEmail(args);

            }
            catch (Exception exception)
            {
                ErrorManager.Report(nameof(MainPritezaOperations) + ":" + nameof(SendByMail), "Failed send files by e-mail", exception, "", true);
            }
        }
        #endregion
        #region Render
        internal static void DXFExport2D()
        {
            DXFExport(DXFExportMode.Mode2D);
        }

        internal static void DXFExport3D()
        {
            DXFExport(DXFExportMode.Mode3D);
        }

        enum DXFExportMode
        {
            Mode2D,
            Mode3D
        }

        private static void DXFExport(DXFExportMode mode)
        {
            var saveFileDialog = new SaveFileDialog()
            {
                Filter = GetCADFilesFilter(),
                RestoreDirectory = true
            };

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    Get.UIManager.SetDefaultToolType();

                    if (mode == DXFExportMode.Mode3D)
                    {
                        Get.OperationManager.Execute(doSaveEdit1, saveFileDialog.FileName, null);
                    }
                    else if (mode == DXFExportMode.Mode2D)
                    {
                        DXFExporter2D.Instance.Export(saveFileDialog.FileName, Get.Document);
                    }

                }
                catch (Exception exception)
                {
                    ErrorManager.Report("MainPritezaOperations::DXFExport", "Error exporting to DXF", exception, "", true);
                    PritezaMessageBox.Show(CommandsStrings.ERROR_EXPORT_DXF, PritezaMessageBoxTypes.Error);
                }
            }
        }

        public static string GetCADFilesFilter()
        {
            var fileFilter = new StringBuilder();

            fileFilter.Append("DXF files (*.dxf) |*.dxf|DWG (*.dwg)|*.dwg");

            return fileFilter.ToString();
        }

        #endregion

        internal static void CustomerInfo()
        {
            Priteza.Datamodel.Document.CustomerInfo info;
            if (Get.Document.CustomerInfo == null)
            {
                info = new Priteza.Datamodel.Document.CustomerInfo();
            }
            else
            {
                info = Get.Document.CustomerInfo;
            }
            var dlg = SystemDialogController.Instance.CustomerInfoDialog;
            dlg.Initialize(true, info);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                Get.Document.CustomerInfo = dlg.CustomerInfo;
                Get.DocumentManager.IsModified = true;
            }
        }

        public static void SwitchViewMode(string viewName, AssociatedMode associatedMode)
        {
            if (associatedMode == null)
                throw new System.ArgumentNullException(nameof(associatedMode));

            Get.ViewPanelManager.DeactivateRoot("MAINVIEW");

            Get.UIManager.ViewMode = (ViewModes)associatedMode.ViewMode;
            Priteza.Framework.DraftElements.DraftElementManager.SetCurrentAssociatedMode(associatedMode);

            Get.ViewPanelManager.ShowViewPanel(viewName);

            Get.ViewPanelManager.ActivateRoot("MAINVIEW");
            Get.UIManager.SetDefaultToolType();
        }

        /// <summary>
        /// The main view's switch to the view mode (the "void ChangeViewMode(ViewMode)" operation): the work area shows
        /// the panel of the current work mode's view, "MAINVIEW/3DVIEW" for the 3D view. A mode made current for another
        /// view (the configurator's 3D) is not this view's.
        /// </summary>
        internal static void SwitchViewMode(ViewModes viewMode)
        {
            Get.UIManager.ViewMode = viewMode;
            Priteza.Framework.DraftElements.DraftElementManager.SetCurrentAssociatedMode(null);
            AssociatedMode mode = Priteza.Framework.DraftElements.DraftElementManager.GetAssociatedMode();
            if (mode != null)
            {
                SwitchViewMode(viewMode == ViewModes.View3D ? "MAINVIEW/3DVIEW" : Priteza.Framework.DraftElements.AssociatedModeShells.AssociatedModeShell.GetMainViewPath(mode), mode);
            }
        }

        internal static void CheckForUpdates()
        {
            if (Priteza.Framework.Get.PritezaSettings.EnableUseNetworkUpdateServer && Priteza.Framework.Get.PritezaSettings.NetworkCheckUpdates)
            {
                const string checkUpdatesCmd = "void PritezaClient::CheckUpdates()";
                if (Get.OperationManager.Exist(checkUpdatesCmd))
                {
                    Get.OperationManager.Execute(checkUpdatesCmd, null);
                }
            }
        }

        public static void SingOutOnlineVersion(Form form)
        {
            OnlineVersionOperation.Logout();

            var ownerForm = form ?? Get.EditionManager.CurrentEdtion.MainForm;
            try
            {
                if (AddOnsManager.IsPhototuningActivated())
                {
                    Get.OperationManager.Execute("object VraySceneRenderer::CancelRendering(void)", null);
                }
            }
            catch
            {

            }

            if (ownerForm != null)
            {
                ownerForm.BeginInvoke(new System.Action(() =>
                {
                    bool logged;
                    DialogResult dialogResult;
                    do
                    {
                        logged = OnlineVersionOperation.ShowLoginOrWelcomeDialog(string.Empty, string.Empty);
                        if (logged)
                        {
                            break;
                        }

                        dialogResult = AskUserToSaveProjectIfNeeded(ownerForm);
                    } while (dialogResult == DialogResult.Cancel);

                    if (!logged)
                    {
                        Get.DocumentManager.NewMainDocument();
                        ownerForm.Close();
                        return;
                    }

                    var activationCode = Get.PritezaSettings.ActivationCode;
                    if (!StringCoderHelper.CheckActivationCode(activationCode, false))
                    {
                        PritezaMessageBox.Show(FrameworkStrings.THERE_WERE_PROBLEMS_WHILE_GETTING_ACTIVATION_CODE, PritezaMessageBoxTypes.Error, true);
                        ownerForm.Close();
                    }
                }));
            }
        }
        internal static void StartSendingPublishedItemsToSplashScreenThread()
        {
            Task loadPublishedItems = new Task(() =>
            {
                LoadPublishedItemsForSplashScreen();
            });

            loadPublishedItems.Start();
        }

        private static void LoadPublishedItemsForSplashScreen()
        {
            try
            {
                List<PublishingInfo> publishedItems = Priteza360Helper.GetSharedElementForSplashScreen();
                if (publishedItems == null)
                {
                    return;
                }

                var splashImageChanger = new SplashImageChanger(Get.PritezaSettings.UserDataPath);
                foreach (var publishedItem in publishedItems)
                {
                    string pictureUrl = "http://" + Get.PritezaSettings.PritezaPublishingHost + "/Picture/GetPictureSource?userId=0&pictureId=" + publishedItem.PublishedId;
                    string imagePath = Path.Combine(splashImageChanger.PathToImageFolder, publishedItem.PublishedId.ToString() + ".png");
                    if (!splashImageChanger.IsImageExist(publishedItem.PublishedId))
                    {
                        try
                        {
                            bool downloaded = WebDownloader.DownloadImageFile(pictureUrl, imagePath);
                            if (downloaded)
                            {
                                splashImageChanger.AddNewImage(publishedItem.PublishedId, imagePath, "https://gallery360.example/item/" + publishedItem.PublishedId.ToString(), "", publishedItem.IsPublic);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }
        }

        internal static void CheckProjectPath()
        {
            using (new WaitCursor())
            {
                Priteza.Framework.Framework.CheckProjectPath(Get.PritezaSettings, null);
            }
        }

        internal static void ShowMentalRayExporter()
        {
            Get.OperationManager.Execute("void MentalRayExporter::ShowDialog(void)");
        }

        internal static bool SaveProjectCameraState(bool aboutToExit = false)
        {
            bool mainDocumentIsModified = Get.DocumentManager.IsModified;

            #region Search and remove modified source projects variations
            DialogResult saveCurrentChangesResult;
            #region Check
            if (mainDocumentIsModified || ((Get.Document.CurrentProjectVariationInfo.IsDefault) && !Get.Document.VariationsManager.ProjectIsSavedAfterApplyingVariation))
            #endregion
            {
                Priteza.Datamodel.Document.Document doc = Get.Document;
                var projectRecord = new ProjectRecord(doc.FileName) { ProjectFolder = doc.FolderPath };
                saveCurrentChangesResult = AskUserToSaveProjectIfNeeded(null);

                #region Check
                if (saveCurrentChangesResult == DialogResult.Cancel)
                #endregion
                {
                    return false;
                }

                #region Check
                if (!Get.DocumentManager.IsModified)
                #endregion
                {
                    #region Check
                    if (!mainDocumentIsModified && Priteza.Framework.Get.Document.CurrentProjectVariationInfo.IsDefault && saveCurrentChangesResult == DialogResult.No)
                    #endregion
                    {
                        return true;
                    }

                    SaveCurrentSnapshot();
                    return true;
                }
                else
                {

                    #region Check
                    if (saveCurrentChangesResult == DialogResult.No)
                    #endregion
                    {
                        #region Check
                        if (aboutToExit || Get.Document.VariationsManager.ProjectIsSavedAfterApplyingVariation)
                        #endregion
                        {
                            #region Check
                            if (!Get.Document.VariationsManager.ProjectIsSavedAfterApplyingVariation)
                            #endregion
                            {
                                return true;
                            }
                            bool projectIsBroken = false;
                            string tempFileName = projectRecord.ProjectFileName;
                            string tempPath = Framework.Get.PritezaSettings.TempPath;
                            string secondVariantTempName = Path.Combine(tempPath, Path.GetFileName(tempFileName));
                            try
                            {
                                tempFileName = IOUtils.FixPathSlashes(tempFileName);
                                if (File.Exists(tempFileName))
                                    File.Copy(tempFileName, secondVariantTempName, true);
                                else
                                    projectIsBroken = true;
                            }
                            catch (Exception)
                            {
                                secondVariantTempName = tempFileName;
                            }
                            #region Check
                            if (projectIsBroken)
                            #endregion
                            {
                                return true;
                            }

                            var logger = default(Priteza.Datamodel.Document.Logger);
                            Priteza.Datamodel.Document.Document secondVariantDocument = Priteza.Framework.Document.Serializer.LoadDocument(secondVariantTempName, out logger);

                            SnapshotInfo camInfo = Get.Document.CurrentProjectVariationInfo;
                            DeleteLastSnapshot(secondVariantDocument, camInfo.Thumbnail);
                            return true;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else
            {
                if (Get.Document.VariationsManager.ProjectIsSavedAfterApplyingVariation)
                {
                    SaveCurrentSnapshot();
                }
            }
            #endregion

            return true;
        }

        public static void SaveCurrentSnapshot()
        {
            var document = Priteza.Framework.Get.Document;

            #region Check
            if (document?.CurrentRoom == null)
            #endregion
            {
                return;
            }

            using (new WaitCursor())
            {
                System.Drawing.Image image = Priteza.MiroTo.ProjectVariations.NewSnapshotDialog.GetThumbnail(Get.Document.CurrentProjectVariationInfo.ThumbnailViewpoint);
                if (image != null)
                {
                    document.CurrentProjectVariationInfo.SetThumbnail(image);
                }

                DeleteLastSnapshot(Priteza.Framework.Get.Document, document.CurrentProjectVariationInfo.Thumbnail);
            }
        }

        private static void DeleteLastSnapshot(Priteza.Datamodel.Document.Document sourceDoc, System.Drawing.Image projectImage)
        {
            #region Check
            if (sourceDoc == null || sourceDoc.CurrentRoom == null)
            #endregion
            {
                return;
            }

            string currentSnapshotName = Get.Document.CurrentProjectVariationInfo.Name;
            if (string.IsNullOrEmpty(currentSnapshotName) && sourceDoc.CurrentProjectVariationInfo.IsDefault)
            {
                currentSnapshotName = $"{ControlsStrings.VARIATION} 1";
            }

            #region Check
            if (projectImage == null)
            #endregion
            {
                projectImage = MiroTo.ProjectVariations.NewSnapshotDialog.GetThumbnail(Get.Document.CurrentProjectVariationInfo.ThumbnailViewpoint);
            }
            int existingSnapshotIndex = Get.Document.VariationsManager.GetSnapshotIndexByName(currentSnapshotName);
            RoomSnapshot existingSnapshot = (existingSnapshotIndex == -1) ? null : Get.Document.VariationsManager.RoomSnapshots[existingSnapshotIndex];
            #region Check
            if (existingSnapshot != null)
            #endregion
            {
                Get.Document.VariationsManager.DeleteVariation(existingSnapshot);
            }
            existingSnapshotIndex = Get.Document.VariationsManager.InsertSnapshot(existingSnapshotIndex, sourceDoc, currentSnapshotName, projectImage, false);
            RoomSnapshot newSnapshot = Get.Document.VariationsManager.RoomSnapshots[existingSnapshotIndex];
            newSnapshot.Info.IsDefault = false;
            Get.Document.VariationsManager.SetCurrentProjectVariationInfo(Get.Document, newSnapshot.Info);
        }
        public static void UpdateCurrentProjectVariationInfo()
        {
            if (!Get.Document.CurrentProjectVariationInfo.IsDefault)
            {
                RoomSnapshot sn = Get.Document.VariationsManager.GetSnapshotByName(Get.Document.CurrentProjectVariationInfo.Name);
                SnapshotInfo shInfo = sn?.Info;
                #region Check
                if (shInfo == null)
                #endregion
                {
                    Viewpoint snViewPoint = Get.Document.CurrentProjectVariationInfo.ThumbnailViewpoint;
                    shInfo = new SnapshotInfo(Priteza.MiroTo.ProjectVariations.NewSnapshotDialog.GetVariationName(), null);
                    shInfo.ThumbnailViewpoint = snViewPoint;
                }
                Get.Document.VariationsManager.SetCurrentProjectVariationInfo(Get.Document, shInfo);
            }
            else
            {
                SnapshotInfo defSnInfo = Get.Document.CurrentProjectVariationInfo;
                defSnInfo = new SnapshotInfo(Priteza.MiroTo.ProjectVariations.NewSnapshotDialog.GetVariationName(), defSnInfo.Thumbnail) { ThumbnailViewpoint = defSnInfo.ThumbnailViewpoint };
                Get.Document.VariationsManager.SetCurrentProjectVariationInfo(Get.Document, defSnInfo);
            }
        }

        internal static void RunLiveView(Form owner)
        {
            uint liveViewAddonId = 10000012;
            var operationName = "void LivingWall::Start(Form parent)";
            if (TryRunAddonOperation(liveViewAddonId, operationName, owner) == true)
            {
                Task.Run(() => { Priteza360Helper.ReportProgramAction(ActionType.RunPritezaLive, string.Empty); });
            }
        }

        internal static void RunPhototuning()
        {
            uint addonId = 10000025u;

            string operationName = "void MentalRayExporter::ShowDialog(void)";
            TryRunAddonOperation(addonId, operationName, null, null);
        }

        internal static void RunVraySceneRenderer()
        {
            uint addonId = 10000025u;

            string operationName = "void VraySceneRenderer::ShowVRayPreviewForm(void)";
            TryRunAddonOperation(addonId, operationName, null, null);
        }

        private static bool TryRunAddonOperation(uint addon, string operationName, params object[] args)
        {
            if (AddOnsManager.IsAddonRegistered(addon) && AddOnsManager.IsAllowed(addon))
            {
                Get.OperationManager.Execute(operationName, args);
                return true;
            }

            var _activationCode = ActivationHelper.GetActivationCodeSilent(addon, "Start AddOn");
            if (!string.IsNullOrEmpty(_activationCode))
            {
                AddOnsManager.AddOns[addon].ActivationCode = _activationCode;
                if (AddOnsManager.IsAllowed(addon))
                {
                    Get.PritezaSettings.SaveSettings(true);
                    Get.OperationManager.Execute(operationName, args);
                    return true;
                }
            }

            Get.UIManager.RaiseDialogShown();
            ActivationCodeForm.Refill();
            ActivationCodeForm.SelectByID(addon);
            if (!ActivationCodeForm.Visible)
            {
                ActivationCodeForm.ShowDialog();
            }

            Get.PritezaSettings.SaveSettings(true);
            return false;
        }

        public static bool ActivateModuleLiveIfNecessary()
        {
            bool module_liveActiveted = false;
            uint _liveViewAddonId = 10000012u;
            if (AddOnsManager.IsAddonRegistered(_liveViewAddonId) && AddOnsManager.IsAllowed(_liveViewAddonId))
            {
                module_liveActiveted = true;
            }
            else
            {
                module_liveActiveted = ActivateAddOn(_liveViewAddonId);
            }

            return module_liveActiveted;
        }
        public static bool ActivateAddOn(uint addonID)
        {
            if (AddOnsManager.IsAddonRegistered(addonID) && AddOnsManager.IsAllowed(addonID))
            {
                return true;
            }

            var activationCode = ActivationHelper.GetActivationCodeSilent(addonID, "Start AddOn");
            if (!string.IsNullOrEmpty(activationCode))
            {
                AddOnsManager.AddOns[addonID].ActivationCode = activationCode;
                if (AddOnsManager.IsAllowed(addonID))
                {
                    return true;
                }
            }

            Get.UIManager.RaiseDialogShown();
            ActivationCodeForm.Refill();
            ActivationCodeForm.SelectByID(addonID);
            if (!ActivationCodeForm.Visible)
            {
                ActivationCodeForm.ShowDialog();
            }

            Get.PritezaSettings.SaveSettings(true);
            AddOnsManager.AddOns[addonID].ActivationCode = activationCode;
            if (AddOnsManager.IsAllowed(addonID))
            {
                return true;
            }

            return false;
        }

        public static void Publish3DProjectToPriteZa360(Form form)
        {
            if (ActivateModuleLiveIfNecessary() == true)
            {
                string fileName = Path.GetFileNameWithoutExtension(Get.Document.FileName) + ".glb";
                Get.OperationManager.Execute(@"void ShowOnlineFileUploadingDialog(Form, List<object>)", form, fileName);
            }
        }

        internal static void ActivateExplorer()
        {
            MoveExplorerToLeftPanel();
            if (!SystemDialogController.Instance.ExplorerControl.IsExplorerActiveInLeftPanel)
            {
                SystemDialogController.Instance.ExplorerControl.IsExplorerActiveInLeftPanel = true;
                SystemDialogController.Instance.ExplorerControl.UpdateExplorerControl();
            }

            ModuleImpl.WindowManager.BringToFront();
        }
        /// <summary>
        /// If module explorer moved to side panel than show him in form
        /// If module explorer moved to form than push him back in side panel
        /// </summary>
        /// <returns>is side panel</returns>
        public static bool SwitchExplorerBetweenFormAndLeftPanel()
        {
            if (ModuleImpl.WindowManager.ContainExplorer(SystemDialogController.Instance.ExplorerControl))
            {
                ShowExplorerInForm();
                return true;
            }
            else
            {
                MoveExplorerToLeftPanel();
                HideExplorerForm();
                return false;
            }

        }

        public static void ShowBasketBrowser(object obj)
        {
            if (ModuleImpl.WindowManager.SidePanel.IsMinimized() == true &&
                ModuleProperties.Instance.BasketBrowserIsUndocked == false)
            {
                return;
            }

            if (obj is IDatabaseFilters)
            {
                SystemDialogController.Instance.BasketBrowserControl.SetCorrespondingDBToDatabaseFilters(obj as IDatabaseFilters, true, false);
            }
            else if (obj is Tile)
            {
                SystemDialogController.Instance.BasketBrowserControl.SetBrowserData(new TileDatabaseObject(obj as Tile, false));
            }
            else if (obj is ISanitary)
            {
                SystemDialogController.Instance.BasketBrowserControl.SetBrowserData(new SanitaryDatabaseObject(obj as ISanitary));
            }
        }

        public static void ShowBasketBrowser()
        {
            if (ModuleImpl.WindowManager.ShowInTaskbar == true)
            {
                //Performance issues with Explorer elements
                SystemDialogController.Instance.BasketBrowserControl.InitControlIfNeed();
            }

            MoveBasketBrowserToLeftPanel();
            ModuleImpl.WindowManager.BringToFront();
        }
        /// <summary>
        /// If module explorer moved to side panel than show it in form
        /// If module explorer moved to form than push it back in side panel
        /// </summary>
        /// <returns>is side panel</returns>
        public static bool SwitchBasketBrowserBetweenFormAndLeftPanel()
        {
            if (ModuleImpl.WindowManager.ContainBasketBrowser(SystemDialogController.Instance.BasketBrowserControl))
            {
                ShowBasketBrowserInForm();
                return true;
            }
            else
            {
                MoveBasketBrowserToLeftPanel();
                HideBasketBrowserForm();
                return false;
            }
        }

        // The explorer and the basket browser are each one control that lives either in the main
        // form's side panel or in its own floating form; these move it between the two.
        internal static void MoveExplorerToLeftPanel()
        {
            ExplorerControl explorer = SystemDialogController.Instance.ExplorerControl;
            SystemDialogController.Instance.ExplorerForm.RemoveExplorer(explorer);
            ModuleImpl.WindowManager.AddExplorerToBasketControl(explorer);
        }

        internal static void ShowExplorerInForm()
        {
            ExplorerControl explorer = SystemDialogController.Instance.ExplorerControl;
            ModuleImpl.WindowManager.RemoveExplorerFromBasketControl(explorer);
            SystemDialogController.Instance.ExplorerForm.AddExplorer(explorer);
            SystemDialogController.Instance.ExplorerForm.Show(ModuleImpl.WindowManager);
        }

        internal static void HideExplorerForm()
        {
            if (SystemDialogController.Instance.ExplorerForm.Visible)
            {
                SystemDialogController.Instance.ExplorerForm.Hide();
            }
        }

        internal static void MoveBasketBrowserToLeftPanel()
        {
            BasketBrowserControl browser = SystemDialogController.Instance.BasketBrowserControl;
            SystemDialogController.Instance.BasketBrowserForm.RemoveBasketBrowser(browser);
            ModuleImpl.WindowManager.AddBasketBrowserToBasketControl(browser);
        }

        internal static void ShowBasketBrowserInForm()
        {
            BasketBrowserControl browser = SystemDialogController.Instance.BasketBrowserControl;
            ModuleImpl.WindowManager.RemoveBasketBrowserFromBasketControl(browser);
            SystemDialogController.Instance.BasketBrowserForm.AddBasketBrowser(browser);
            SystemDialogController.Instance.BasketBrowserForm.Show(ModuleImpl.WindowManager);
        }

        internal static void HideBasketBrowserForm()
        {
            if (SystemDialogController.Instance.BasketBrowserForm.Visible)
            {
                SystemDialogController.Instance.BasketBrowserForm.Hide();
            }
        }

        public static void ShowCorrespondingSidePanelMode()
        {
            switch (Get.UIManager.WorkMode)
            {
                case WorkModes.MaterialsShowClasses:
                case WorkModes.MaterialsAndProducts:

                    if (ModuleProperties.Instance.ExplorerIsUndocked == false &&
                        Get.UIManager.OverrideOutputWorkMode == true)
                    {
                        ActivateExplorer();
                        return;
                    }
                    break;
                case WorkModes.Frieze:
                    if (ModuleProperties.Instance.BasketBrowserIsUndocked == false &&
                        Get.UIManager.OverrideMaterialWorkMode == true)
                    {
                        ShowBasketBrowser();
                        SystemDialogController.Instance.BasketBrowserControl.SetCorrespondingDatabaseToWorkMode(true);
                        return;
                    }
                    break;
                default:
                    ShowCorrespondingSidePanelMode(Get.UIManager.SidePanelWorkMode);
                    break;
            }
        }

        private static void ShowCorrespondingSidePanelMode(SidePanelWorkModes sidePanelWorkMode)
        {
            if (sidePanelWorkMode == SidePanelWorkModes.Explorer &&
                ModuleProperties.Instance.ExplorerIsUndocked == false)
            {
                ActivateExplorer();
                return;
            }
            else if (sidePanelWorkMode == SidePanelWorkModes.BasketBrowser &&
                ModuleProperties.Instance.BasketBrowserIsUndocked == false)
            {
                ShowBasketBrowser();
                return;
            }
            else if (sidePanelWorkMode == SidePanelWorkModes.Basket)
            {
                ModuleImpl.WindowManager.SetBasketOnLeft();
                ModuleImpl.WindowManager.SidePanel.MarkExplorerButtonIsDeactive();
                ModuleImpl.WindowManager.SidePanel.MarkBrowserButtonIsDeactive();
                return;
            }
        }

        public static void SaveSidePanelWorkMode(SidePanelWorkModes sidePanelWorkMode)
        {
            if (Get.UIManager.WorkMode == WorkModes.Frieze)
            {
                if (sidePanelWorkMode == SidePanelWorkModes.BasketBrowser)
                {
                    Get.UIManager.OverrideMaterialWorkMode = true;
                }
                else
                {
                    Get.UIManager.OverrideMaterialWorkMode = false;
                }
            }
            if (Get.UIManager.WorkMode == WorkModes.MaterialsAndProducts)
            {
                if (sidePanelWorkMode == SidePanelWorkModes.Explorer)
                {
                    Get.UIManager.OverrideOutputWorkMode = true;
                }
                else
                {
                    Get.UIManager.OverrideOutputWorkMode = false;
                }
            }

            Get.UIManager.SidePanelWorkMode = sidePanelWorkMode;
            Get.PritezaSettings.CurrentUserSettings.SidePanelWorkMode = sidePanelWorkMode;
            Get.PritezaSettings.CurrentUserSettings.OverrideMaterialWorkMode = Get.UIManager.OverrideMaterialWorkMode;
        }
        public static SidePanelWorkModes GetSelectedSidePanelWorkMode
        {
            get
            {
                foreach (var control in ModuleImpl.WindowManager.SelectionBasketContainer.Controls)
                {
                    if (control is Control == true)
                    {
                        if (control is BasketBrowserControl == true && (control as Control).Visible == true)
                        {
                            return SidePanelWorkModes.BasketBrowser;
                        }
                        else if (control is SelectionBasketControl == true && (control as Control).Visible == true)
                        {
                            return SidePanelWorkModes.Basket;
                        }
                        else if (control is ExplorerControl == true && (control as Control).Visible == true)
                        {
                            return SidePanelWorkModes.Explorer;
                        }
                    }

                }

                return SidePanelWorkModes.Basket;
            }
        }

        public static void LoadCommandLineProject(string path)
        {
            ModuleImpl.WindowManager.LoadCommandLineProject(path);
        }

        public static void UploadProjectItemsInfoToBraverex(Form form)
        {
            bool uploadSuccesfull = false;
            string errorMessage = string.Empty;
            try
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    StreamWriter sw = new StreamWriter(stream);
                    Get.OperationManager.Execute("void Output::GAEBExportToStream(void)", sw);
                    sw.Flush();
                    stream.Seek(0, System.IO.SeekOrigin.Begin);
                    StreamReader reader = new StreamReader(stream);
                    string GAEBContent = reader.ReadToEnd();
                    uploadSuccesfull = BraverexServiceManager.Instance.UploadDesignProjectItems(GAEBContent);
                }
            }
            catch (Exception ex)
            {
                uploadSuccesfull = false;
                errorMessage = ex.Message;
            }

            if (uploadSuccesfull == false)
            {
                string message = ControlsStrings.CANNOT_UPLOAD_PROJECT_ITEMS_TO_SERVER;
                message += "\n" + errorMessage;
                PritezaMessageBox.Show(form, message, PritezaMessageBoxTypes.Error);
                return;
            }
            else
            {
                PritezaMessageBox.Show(form, ControlsStrings.UPLOAD_PROJECT_ITEMS_SUCCESSFUL, PritezaMessageBoxTypes.Confirmation);
            }
        }

        public static void ShowPreferences(int tabPageIndex = -1)
        {
            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia() && Get.PritezaSettings.CurrentUserSettings.DevelopersMode == false)
            {
                return;
            }

            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsPelvabex() && Get.PritezaSettings.CurrentUserSettings.DevelopersMode == false)
            {
                return;
            }

            TimeProfiler.Start("ShowPreferences");

            if (tabPageIndex != -1)
            {
                SystemDialogController.Instance.PreferencesForm.TabIndex = tabPageIndex;
            }

            var dlgResult = SystemDialogController.Instance.PreferencesForm.ShowDialog(ModuleImpl.WindowManager);
            if (dlgResult == DialogResult.OK)
            {
                Get.PritezaSettings.SaveSettings(true);
                if (SystemDialogController.Instance.PreferencesForm.DoReset)
                {
                    Get.Framework.ResetLanguage();
                    ModuleImpl.WindowManager.ResetLanguage();
                }

                if (SystemDialogController.Instance.PreferencesForm.CurrentUnitChanged)
                {
                    Get.UIManager.RaiseMeasurementSystemUnitChanged();
                }

                RecoverTimer.Instance.RestartTimer();
            }
        }

        public static void StartLorleRel()
        {
            using (new WaitCursor())
            {
                string viewerPath = Priteza.Framework.Get.PritezaSettings.PritezaPath + "\\LorleRel.exe";
                System.Diagnostics.Process process = new System.Diagnostics.Process();
                string args = string.Empty;
                if (Get.Document.FileName != "Untitled")
                {
                    args = string.Format("\"{0}\\{1}.vpr\"", Get.Document.FolderPath, Get.Document.FileName);
                }

                args = args + " IsReflectionEnabled:" + Get.PritezaSettings.CurrentUserSettings.IsReflectionEnabled;
                args = args + " IsShadowEnabled:" + Get.PritezaSettings.CurrentUserSettings.IsShadowEnabled;
                args = args + " ShadowDensity:" + Get.Document?.ShadowDensity;
                args = args + " AnimationSpeed:" + Get.PritezaSettings.CurrentUserSettings.AnimationSpeed;
                args = args + " IsGlobalIlluminationEnabled:" + Get.PritezaSettings.CurrentUserSettings.IsGlobalIlluminationEnabled;
                args = args + " ImageQuality:" + Get.PritezaSettings.CurrentUserSettings.ImageQuality;
                args = args + " RenderingMode:" + Get.PritezaSettings.CurrentUserSettings.RenderingMode;
                args = args + " GlobalIllumination:" + Get.Document?.GlobalIllumination;
                args = args + " ExposureCorrection:" + Get.Document?.ExposureCorrection;
                args = args + " PritezaScreenNumber:" + Get.PritezaSettings.MainFormStartScreenIndex;

                process.StartInfo = new System.Diagnostics.ProcessStartInfo(viewerPath, args);
                var name = Path.GetFileNameWithoutExtension(viewerPath);
                var processes = System.Diagnostics.Process.GetProcessesByName(name);
                if (processes.Length != 0)
                {
                    foreach (var p in processes)
                    {
                        p.Kill();
                    }
                }
                process.Start();
            }
        }

        public static void StartPriteZaUnrealViewer(Form form)
        {
            using (new WaitCursor())
            {
                ViMotionHelper.StartViMotionViewer(form);
            }
        }

        public static void StartBackUpTool()
        {
            using (new WaitCursor())
            {
                string viewerPath = Priteza.Framework.Get.PritezaSettings.PritezaPath + "\\BackUpTool.exe";
                System.Diagnostics.Process process = new System.Diagnostics.Process();
                process.StartInfo = new System.Diagnostics.ProcessStartInfo(viewerPath);
                var name = Path.GetFileNameWithoutExtension(viewerPath);
                var processes = System.Diagnostics.Process.GetProcessesByName(name);
                if (processes.Length != 0)
                {
                    PritezaMessageBox.Show("BackUpTool already run!");
                    return;
                }
                process.Start();
            }
        }

        public static bool CheckIfCurrentProjectAllowToPublish(Form form)
        {

            if (Get.Document == null || Get.CurRoom == null)
            {
                PritezaMessageBox.Show(ControlsStrings.YOUR_PROJECT_IS_EMPTY, PritezaMessageBoxTypes.Warning, true);
                return false;
            }



            if (Get.DocumentManager.IsModified == false && HasUnsavedVariantionChanges() == false)
            {
                return true;
            }

            if (PritezaMessageBox.Show(ControlsStrings.YOU_NEED_TO_SAVE_YOUR_PROJECT_FIRST_SAVE_IT_NOW, PritezaMessageBoxTypes.YesNo, true) == DialogResult.Yes)
            {
                object result = Get.OperationManager.Execute("DialogResult MiroTo::SaveProjectAs(Form form)", form);
                if (result is DialogResult && (DialogResult)result == DialogResult.OK)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
