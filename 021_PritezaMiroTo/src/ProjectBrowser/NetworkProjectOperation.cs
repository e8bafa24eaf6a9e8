using System;
using System.Threading;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Framework.UI;

using Priteza.Framework.Util;
using Priteza.Framework.Util.FileUtils;

namespace Priteza.MiroTo.ProjectBrowser
{
    /// <summary>
    /// Handles and stores operations with network projects on server.
    /// </summary>
    public class NetworkProjectOperation
    {
        #region Public methods

        /// <summary>
        /// Returns true if specified path is a network projects folder or sub folder.
        /// </summary>
        /// <param name="projectFolder"></param>
        /// <returns></returns>
        public static bool IsNetworkProject(string projectFolder)
        {
            // Without a network projects folder in the settings no project is a network one (the
            // full path of an empty setting cannot be taken).
            if (string.IsNullOrEmpty(Get.PritezaSettings.NetworkProjectsPath))
                return false;
            // The trailing backslash lets a path that equals the network projects root still match
            // when that setting ends with a separator. The match is a plain substring test, so the
            // root may appear anywhere in the path.
            string path = System.IO.Path.GetFullPath(projectFolder) + "\\";

            if (path.Contains(System.IO.Path.GetFullPath(Get.PritezaSettings.NetworkProjectsPath)))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// This method checks will you be able to save project with specified path or not. 
        /// If project hasn't been modified by another user, true will be returned, false -- otherwise.
        /// </summary>
        /// <param name="projectPath"></param>
        /// <returns></returns>
        public static bool CanSaveProject(string projectPath, Form form)
        {
            if (!CanModifyProject(projectPath, form))
            {
                return false;
            }

            // A null result means the server could not answer, and false means the server holds a
            // newer version; both block the save, with different messages.
            bool? isLastVersion = IsLastVersionOfProject(GetProjectRecordByProjectPath(projectPath));

            if ((!isLastVersion.HasValue) || (!isLastVersion.Value))
            {
                if (!isLastVersion.HasValue)
                {
                    PritezaMessageBox.Show(FrameworkStrings.ERROR, PritezaMessageBoxTypes.ERROR);
                }
                else
                {
                    PritezaMessageBox.Show(FrameworkStrings.CANNOT_SAVE_PROJECT_BECAUSE_SERVER_HAS_NEW_VERSION_OF_PROJECT, PritezaMessageBoxTypes.WARNING);
                }
                return false;
            }

            // The open call runs on a background thread, so this method returns true before the
            // server has answered it, and that answer is never seen here.
            OpenProjectInSeparateThread(GetProjectRecordByProjectPath(projectPath));

            return true;
        }

        /// <summary>
        /// Returns true if client can modify project, false -- otherwise.
        /// </summary>
        /// <param name="projectPath"></param>
        /// <param name="form"></param>
        /// <returns></returns>
        public static bool CanModifyProject(string projectPath, Form form)
        {
            // 1) Client should be connected to server.
            if (!CheckPermissionForModifyProject(form))
            {
                return false;
            }

            // The record is built from the path alone, with the folder name as project name, not
            // looked up on the server.
            ProjectRecord projRecord = GetProjectRecordByProjectPath(projectPath);

            // 2) Check whether current client has permission for modifying current project and project is actual.
            bool? canModify = CanModifyProject(projRecord);

            // if CanModifyProject returned null, server is unaccessible.
            if ((!canModify.HasValue) || (!canModify.Value))
            {
                if (!canModify.HasValue)
                {
                    PritezaMessageBox.Show(FrameworkStrings.ERROR, PritezaMessageBoxTypes.ERROR);
                }
                else
                {
                    PritezaMessageBox.Show(FrameworkStrings.CANNOT_SAVE_PROJECT_BECAUSE_IT_IS_OPENED_BY_ANOTHE_USER, PritezaMessageBoxTypes.WARNING);
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true if client already connected to server and authorized through windows account with write permission, false -- otherwise.
        /// This method also can request and wait connection if client haven't already request, but shall.
        /// </summary>
        /// <param name="form"></param>
        /// <returns></returns>
        public static bool CheckPermissionForModifyProject(Form form)
        {
            // The result is cast straight to bool, so the operation must always return a boolean
            // and never null.
            bool ret = (bool)Get.OperationManager.Execute("void PritezaClient::ConnectToServerWithWritePermission(Form)", form);

            return ret;
        }

        /// <summary>
        /// Copy all project files to the server from you local machine.
        /// </summary>
        /// <param name="pRecord"></param>
        public static bool UploadProject(ProjectRecord pRecord)
        {
            string sourceProj = System.IO.Path.GetFullPath(pRecord.ProjectFolder);
            // Drops the last path component, leaving the parent folder with a trailing separator.
            // For example "N:\Net\A\Proj" becomes "N:\Net\A\".
            string[] folders = sourceProj.Split('\\', '/');
            sourceProj = string.Empty;
            for (int i = 0; i < folders.Length - 1; i++)
            {
                sourceProj += folders[i] + System.IO.Path.DirectorySeparatorChar;
            }

            // Stripping the network root leaves the subfolder relative to it. A project outside
            // the root keeps its full parent path.
            string subFolder = sourceProj.Replace(System.IO.Path.GetFullPath(Get.PritezaSettings.NetworkProjectsPath), "");

            if (CurrentOpenedProject != null)
            {
                // Refreshes the opened project's date so that the later close reports the upload
                // time.
                CurrentOpenedProject.Date = DateTime.Now;
            }

            return UploadProject(subFolder, pRecord);
        }

        public static bool UploadProject(string subFolder, ProjectRecord pRecord)
        {
            return (bool)Get.OperationManager.Execute("void PritezaClient::UploadProjectToServer(string, string, string)", pRecord.Name, pRecord.ProjectFolder, subFolder);
        }

        /// <summary>
        /// Copy all project files to the local machine from server.
        /// </summary>
        /// <param name="pRecord"></param>
        public static bool DownloadProject(ProjectRecord pRecord)
        {
            string name = System.IO.Path.GetFullPath(pRecord.ProjectFolder);
            // Every occurrence of the root text is removed, not just a leading prefix.
            string subFolder = name.Replace(System.IO.Path.GetFullPath(Get.PritezaSettings.NetworkProjectsPath), "");

            return (bool)Get.OperationManager.Execute("void PritezaClient::DownloadProject(string)", subFolder);
        }

        public static void SynchronizeProjectPreviews(string projectPath)
        {
            string relativeProjectFolder = GetRelativeProjectFolder(projectPath);

            SynchronizeProjectPreviewsByRelativePath(relativeProjectFolder);
        }

        public static void SynchronizeDeletedProjects()
        {
            // "Deleted" is passed as a relative path, the same as a project folder would be.
            SynchronizeProjectPreviewsByRelativePath("Deleted");
        }

        private static void SynchronizeProjectPreviewsByRelativePath(string relLocalPathToProjectToSynchronize)
        {
            Get.OperationManager.Execute("void PritezaClient::SynchronizeProjectPreviews(string)", relLocalPathToProjectToSynchronize);
        }

        #endregion

        #region Checking project state

        /// <summary>
        /// Holds at most one opened project. SetOpenedProject sets it and CloseCurrentProject
        /// clears it.
        /// </summary>
        static OpenedProjectInfo CurrentOpenedProject { get; set; }

        /// <summary>
        /// Tries load project. Returns true if project was successfully loaded and false -- otherwise.
        /// </summary>
        /// <param name="prRec"></param>
        /// <returns></returns>
        public static bool TryLoadProject(ProjectRecord prRec)
        {
            // if project has not been loaded yet -- download it.
            if (!IsLoadedProject(prRec))
            {
                // A missing project file, or one of zero length, counts as not loaded, so a full
                // download is done.
                if (!DownloadProject(prRec))
                {
                    return false;
                }
            }
            else
            {
                // loaded project could have another version than version on server. In this case we need to download last version of project.
                bool? isVersionActual = IsLastVersionOfProject(prRec);

                // server is accessible
                if (isVersionActual != null)
                {
                    // Local version is outdated
                    if (isVersionActual == false)
                    {
                        if (DownloadProject(prRec) == false)
                        {
                            return false; // download error.
                        }
                    }
                }
                // server is unaccessible.
                else
                {
                    // If the server cannot be reached, the local copy is not opened even when one
                    // exists.
                    return false;
                }
            }

            // Project already up-to-date on local machine: open it.
            bool? isReadablenessReceived = NetworkProjectOperation.OpenProject(prRec);
            // Opening also fails when the server gives no answer (null).
            if (isReadablenessReceived == null || isReadablenessReceived == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sets project as opened in client application.
        /// </summary>
        /// <param name="prRec"></param>
        public static void SetOpenedProject(ProjectRecord prRec)
        {
            CurrentOpenedProject = new OpenedProjectInfo(prRec, DateTime.Now);
        }

        /// <summary>
        /// Returns true if project is at local machine, false -- otherwise.
        /// </summary>
        /// <param name="prRec"></param>
        /// <returns></returns>
        public static bool IsLoadedProject(ProjectRecord prRec)
        {
            System.IO.FileInfo pSetingsFile = new System.IO.FileInfo(prRec.ProjectFileName);

            if (!pSetingsFile.Exists)
            {
                return false;
            }

            // An empty settings file is treated the same as a missing one, as a project that has
            // not been loaded.
            if (pSetingsFile.Length == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Closes current open project on client.
        /// </summary>
        public static void CloseCurrentProject()
        {
            // The field is cleared before any early return, so the opened state is always reset
            // even when nothing gets sent to the server.
            OpenedProjectInfo anyOpenedProject = CurrentOpenedProject;

            CurrentOpenedProject = null;

            if (string.IsNullOrEmpty(Get.DocumentManager.CurrentProjectFolder))
            {
                return;
            }

            // We shouldn't upload temporary project
            if (Get.DocumentManager.MainDocument.FileName.ToLowerInvariant() == "Untitled".ToLowerInvariant())
            {
                return;
            }

            // We should call this method only for network projects
            if (!IsNetworkProject(Get.DocumentManager.CurrentProjectFolder))
            {
                return;
            }

            if (anyOpenedProject != null)
            {
                Get.OperationManager.Execute("void PritezaClient::CloseProject(ProjectRecord, DateTime)", anyOpenedProject.ProjectRecord, anyOpenedProject.Date);
            }
            else
            {
                // project that is opened on client
                ProjectRecord clientOpenedProject = GetProjectRecordByProjectPath(Get.DocumentManager.CurrentProjectFolder);

                // With no recorded open, the close is sent with the current time as its date.
                Get.OperationManager.Execute("void PritezaClient::CloseProject(ProjectRecord, DateTime)", clientOpenedProject, DateTime.Now);
            }
        }

        /// <summary>
        /// Checks whether project project is a lastest version of server.
        /// </summary>
        /// <param name="pRecord"></param>
        /// <returns></returns>
        private static bool? IsLastVersionOfProject(ProjectRecord pRecord)
        {
            string subFolder = GetRelSubfolderFromMasterFolder(pRecord);

            object ret = Get.OperationManager.Execute("void PritezaClient::IsLastVersionOfProject(string)", subFolder);
            // The cast throws if the operation returns a non-bool object. Null passes through and
            // means the server is unreachable.
            return (bool?)ret;
        }

        #endregion
        #region Open/Close project

        /// <summary>
        /// Use this method for opening project in many thread in background
        /// </summary>
        /// <param name="pRecord"></param>
        public static void OpenProjectInSeparateThread(ProjectRecord pRecord)
        {
            // Background thread, so it does not keep the process alive on exit.
            Thread t = new Thread(delegate () { OpenProject(pRecord); });
            t.IsBackground = true;
            t.Start();
        }

        /// <summary>
        /// Call this method for "start" editing project files
        /// </summary>
        /// <param name="pRecord"></param>
        /// <returns></returns>
        public static bool? OpenProject(ProjectRecord pRecord)
        {
            string subFolder = GetRelSubfolderFromMasterFolder(pRecord);

            object ret = Get.OperationManager.Execute("void PritezaClient::OpenProject(string)", subFolder);
            return (bool?)ret;
        }

        public static void CloseProject(ProjectRecord pRecord)
        {
            string subFolder = GetRelSubfolderFromMasterFolder(pRecord);

            Get.OperationManager.Execute("void PritezaClient::CloseProject(string)", subFolder);
        }

        /// <summary>
        /// Check, is it possible to modify selected project on server (maybe another user already open this project for writing).
        /// </summary>
        /// <returns></returns>
        public static bool? CanModifyProject(ProjectRecord pRecord)
        {
            string subFolder = GetRelSubfolderFromMasterFolder(pRecord);

            object ret = Get.OperationManager.Execute("void PritezaClient::CanModifyProject(string)", subFolder);
            return (bool?)ret;
        }

        #endregion
        #region Delete project

        /// <summary>
        /// It returns true if project was deleted (or we ignored errors).
        /// False, if can't delete, because project is opened now!
        /// </summary>
        /// <param name="prRec"></param>
        /// <returns></returns>
        public static bool DeleteProject(ProjectRecord prRec)
        {
            bool? canDelete = CanModifyProject(prRec);            

            // Deletion goes ahead only on an explicit true. Null means the server gave no answer.
            if (canDelete != null && (bool)canDelete)
            {
                string subFolder = GetRelSubfolderFromMasterFolder(prRec);

                Get.OperationManager.Execute("void PritezaClient::DeleteProject(string)", subFolder);
            }
            else
            {
                if (canDelete == null)
                {
                    PritezaMessageBox.Show(FrameworkStrings.ERROR, PritezaMessageBoxTypes.ERROR);
                }
                else
                {
                    PritezaMessageBox.Show(FrameworkStrings.CANNOT_DELETE_PROJECT_BECAUSE_IT_IS_OPENED_BY_ANOTHE_USER, PritezaMessageBoxTypes.WARNING);
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Try to delete folder with projects. (If somebody uses projects from this folder -- we cannot delete it).
        /// </summary>        
        public static bool DeleteProjectFolder(string projectFolderToDelete)
        {
            string folder = GetRelativeProjectFolder(projectFolderToDelete);

            // The relative folder keeps a trailing backslash, which comes from
            // GetRelativeProjectFolder.
            bool? canDelete = (bool?)Get.OperationManager.Execute("void PritezaClient::CanDeleteProjectFolder(string)", folder);            

            if (canDelete != null && (bool)canDelete)
            {
                bool ret = (bool)Get.OperationManager.Execute("void PritezaClient::DeleteProjectFolder(string)", folder);
                if (!ret)
                {
                    return false;
                }

                // The Deleted previews are refreshed only after the server reports that the folder
                // was deleted.
                SynchronizeDeletedProjects();
            }
            else
            {
                if (canDelete == null)
                {
                    PritezaMessageBox.Show(FrameworkStrings.ERROR, PritezaMessageBoxTypes.ERROR);
                }
                else
                {
                    PritezaMessageBox.Show(FrameworkStrings.CANNOT_DELETE_FOLDER_BECAUSE_SOME_PROJECT_FROM_THIS_FOLDER_IS_OPENED_BY_USER, PritezaMessageBoxTypes.WARNING);
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Folder created on client machine, now call server to create the same one
        /// </summary>
        /// <param name="projectFolder"></param>
        public static void AddProjectFolder(string projectFolder)
        {
            string folder = GetRelativeProjectFolder(projectFolder);
            Get.OperationManager.Execute("void PritezaClient::AddProjectFolder(string)", folder);
        }

        #endregion

        /// <summary>
        /// Copy project resources to server.
        /// </summary>
        /// <param name="prRec"></param>
        /// <param name="form"></param>
        /// <param name="destSubFolder"></param>
        /// <param name="copyLocal"></param>
        public static void SendProjectToServer(ProjectRecord prRec, Form form, string destSubFolder, bool copyLocal = true)
        {
            if (!CheckPermissionForModifyProject(form))
            {
                return;
            }

            // The server lookup uses the relative path, while existingOnNetFolder below is the
            // full local path under the network root.
            string pathToProjectFolderAtNetwork = destSubFolder + "\\" + prRec.Name;

            // 1) Check whether project with the same name exists on network.
            bool? existsOnServer = (bool?)Get.OperationManager.Execute("void PritezaClient::ExistsProjectOnServer(string)", pathToProjectFolderAtNetwork);

            string existingOnNetFolder = Get.PritezaSettings.NetworkProjectsPath + "\\" + destSubFolder + "\\" + prRec.Name;

            if (existsOnServer == null || (bool)existsOnServer == true)
            {
                if (existsOnServer == null)
                {
                    PritezaMessageBox.Show(FrameworkStrings.ERROR, PritezaMessageBoxTypes.ERROR);
                    return;
                }
                else
                {
                    // prompt a user intention 
                    DialogResult resType = PritezaMessageBox.Show(ControlsStrings.PROJECT_WITH_THE_SAME_NAME_ALREADY_EXISTS, PritezaMessageBoxTypes.YES_NO);
                    if (resType != DialogResult.Yes)
                    {
                        return;
                    }

                    // check permission for modifying project on server.
                    if (!CanModifyProject(existingOnNetFolder, form))
                    {
                        return;
                    }
                }
            }

            // 2) Upload project files to server.
            bool ret = UploadProject(destSubFolder, prRec);

            // 3) We need to copy resources from common locations to project folder, because project access to paths, which started from PritezaGeneral folder.
            if (ret && copyLocal)
            {
                // Delete previously project folder if it exist.
                try
                {
                    // Delete failures are ignored, so the copy below may merge into leftover
                    // files.
                    if (System.IO.Directory.Exists(existingOnNetFolder))
                    {
                        System.IO.Directory.Delete(existingOnNetFolder, true);
                    }
                }
                catch { }


                // Last step: copy project folder to network projects folder.
                CopyDirectoryOperation copy = new CopyDirectoryOperation(prRec.ProjectFolder, existingOnNetFolder);
                copy.Run();
            }
        }

        private static string GetRelSubfolderFromMasterFolder(ProjectRecord pRecord)
        {
            string project = System.IO.Path.GetFullPath(pRecord.ProjectFolder);
            return project.Replace(System.IO.Path.GetFullPath(Get.PritezaSettings.NetworkProjectsPath), "");
        }

        private static ProjectRecord GetProjectRecordByProjectPath(string projPath)
        {
            System.IO.DirectoryInfo dirInfo = new System.IO.DirectoryInfo(projPath);
            ProjectRecord projRecord = new ProjectRecord(dirInfo.Name);
            projRecord.ProjectFolder = projPath;

            return projRecord;
        }

        /// <summary>
        /// If project inside network projects, return part of it. Otherwise return full path
        /// </summary>
        /// <param name="pathToProjectFolder"></param>
        /// <returns></returns>
        public static string GetRelativeProjectFolder(string pathToProjectFolder)
        {
            // The trailing backslash means the root folder itself maps to "" and subfolders keep a
            // trailing separator. For example "N:\Net\A" becomes "A\".
            string path = System.IO.Path.GetFullPath(pathToProjectFolder) + "\\";

            path = path.Replace(System.IO.Path.GetFullPath(Get.PritezaSettings.NetworkProjectsPath), "");

            return path;
        }
    }

    /// <summary>
    /// Pairs a project record with the time it was opened or last uploaded. CloseCurrentProject
    /// sends that time to the server.
    /// </summary>
    class OpenedProjectInfo
    {
        public OpenedProjectInfo(ProjectRecord projectRecord, DateTime dateOpen)
        {
            ProjectRecord = projectRecord;
            Date          = dateOpen;
        }

        public ProjectRecord ProjectRecord { get; set; }

        public DateTime Date { get; set; }
    }
}
